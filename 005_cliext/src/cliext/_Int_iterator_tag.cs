/*
 * Empty marker class; neither constructor, including the one taking another instance, does
 * anything.
 */
namespace cliext
{
    internal class _Int_iterator_tag
    {
        public _Int_iterator_tag(_Int_iterator_tag other)
        {
        }

        public _Int_iterator_tag()
        {
        }
    }
}

/*
 * Empty marker class; neither constructor, including the one taking another instance, does
 * anything.
 */
namespace cliext
{
    internal class input_iterator_tag
    {
        public input_iterator_tag(input_iterator_tag other)
        {
        }

        public input_iterator_tag()
        {
        }
    }
}

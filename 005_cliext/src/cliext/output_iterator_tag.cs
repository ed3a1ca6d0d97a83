/*
 * Empty marker class; neither constructor, including the one taking another instance, does
 * anything.
 */
namespace cliext
{
    internal class output_iterator_tag
    {
        public output_iterator_tag(output_iterator_tag other)
        {
        }

        public output_iterator_tag()
        {
        }
    }
}

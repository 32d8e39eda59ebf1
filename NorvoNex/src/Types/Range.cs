/*
 * An immutable pair of bounds of any type, with no check that From comes before To.
 */
namespace NorvoNex.Types
{
    public struct Range<T>
    {
        public T From { get; }
        public T To { get; }

        public Range(T from, T to)
        {
            From = from;
            To = to;
        }
    }
}

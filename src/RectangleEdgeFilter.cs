/*
 * Corner values are powers of two, so All, 15, is all four combined.
 */
namespace AlleLix.ControlCollection
{
    public enum RectangleEdgeFilter
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 4,
        BottomRight = 8,
        All = 15
    }
}

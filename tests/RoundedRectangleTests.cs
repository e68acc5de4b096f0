/*
 * Checks the rounded-rectangle helpers by hit-testing the returned path or region near each corner
 * and in the middle of a 40 by 40 rectangle.
 */
using System.Drawing;
using Xunit;

namespace AlleLix.ControlCollection.Tests
{
    public class RoundedRectangleTests
    {
        [Fact]
        public void CreateRoundsOnlyTheCornersItIsTold()
        {
            var path = RoundedRectangle.Create(new Rectangle(0, 0, 40, 40), 10, RoundedRectangle.RectangleCorners.TopLeft | RoundedRectangle.RectangleCorners.BottomRight);

            // With radius 10 only the top-left and bottom-right corners are cut, so the other two
            // corner points stay inside.
            Assert.False(path.IsVisible(1, 1));
            Assert.False(path.IsVisible(38, 38));
            Assert.True(path.IsVisible(38, 1));
            Assert.True(path.IsVisible(1, 38));
            Assert.True(path.IsVisible(20, 20));
        }

        [Fact]
        public void RoundedRectRoundsEveryCornerUnlessTheRadiusIsZero()
        {
            Assert.False(RoundedRectangle.RoundedRect(new Rectangle(0, 0, 40, 40), 10).IsVisible(1, 38));
            // Radius 0 leaves square corners.
            Assert.True(RoundedRectangle.RoundedRect(new Rectangle(0, 0, 40, 40), 0).IsVisible(1, 38));
        }

        [Fact]
        public void CreateExactGivesARoundedRegion()
        {
            var region = RoundedRectangle.CreateExact(new Rectangle(0, 0, 40, 40), new Size(20, 20));

            Assert.True(region.IsVisible(20, 20));
            // (20, 1) lies on the straight top edge, while both corner points fall outside the
            // 20-by-20 curve.
            Assert.True(region.IsVisible(20, 1));
            Assert.False(region.IsVisible(1, 1));
            Assert.False(region.IsVisible(39, 39));
        }
    }
}

/*
 * Tests the borderless FormBorder window: its painted frame, header, title and caption buttons,
 * its maximize, restore, minimize and close actions, and switching OldVersion to the system frame
 * and back. It also covers moving and resizing by drags. Drags call the form's protected mouse
 * handlers through Ui.Call and also move Cursor.Position to the screen point of the drag's end.
 * Every form starts at 300,300, so bounds are checked as exact numbers.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlleLix.ControlCollection.Tests
{
    public class FormBorderTests
    {
        static FormBorder NewForm()
        {
            // A manual start position keeps Location at 300,300, the origin of every expected
            // bounds below.
            return new FormBorder { StartPosition = FormStartPosition.Manual, Location = new Point(300, 300) };
        }

        /// <summary>
        /// Points the mouse at from, presses, moves to to (client coordinates at the press) and
        /// releases, as a user's drag does.
        /// </summary>
        static void Drag(FormBorder fb, Point from, Point to)
        {
            var origin = fb.Location;
            // A move without a button comes first, as a hover would, so the press sees the
            // pointer's place.
            Ui.Call(fb, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, from.X, from.Y, 0));
            Ui.Call(fb, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            // The cursor is set from the location held before the press, so to stays in the client
            // coordinates of the press.
            Cursor.Position = new Point(origin.X + to.X, origin.Y + to.Y);
            Ui.Call(fb, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            Ui.Call(fb, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
        }

        [Fact]
        public void PaintsItsFrameWithHeaderTitleAndCaptionButtons()
        {
            using (var fb = NewForm())
            {
                fb.Text = "Title";
                fb.Show();
                var shot = Ui.Render(fb);

                // Column 0 is expected on the outer border line, column 2 in the border band, row
                // 15 in the header, and the centre in the client BackColor.
                Ui.AssertColor(fb.BorderLineColor, shot.GetPixel(0, fb.Height / 2));
                Ui.AssertColor(fb.BorderColor, shot.GetPixel(2, fb.Height / 2));
                Ui.AssertColor(fb.BorderColor, shot.GetPixel(fb.Width / 2, 15));
                Ui.AssertColor(fb.BackColor, shot.GetPixel(fb.Width / 2, fb.Height / 2));
                // The title is expected as white text in the header area at x 30..69, y 8..23.
                var title = Enumerable.Range(30, 40).SelectMany(x => Enumerable.Range(8, 16).Select(y => shot.GetPixel(x, y)));
                Assert.Contains(title, c => c.ToArgb() == Color.White.ToArgb());
                // The caption buttons are right-aligned 7 pixels from the edge in 23-pixel steps:
                // close at Width - 7, maximize 23 further left, minimize 46.
                Assert.Equal(3, fb.Controls.OfType<FormButton>().Count(b => b.Visible && b.Right == fb.Width - 7 - (b is MinimizeButton ? 46 : b is MaximizeButton ? 23 : 0)));
            }
        }

        [Fact]
        public void CaptionButtonsCloseMaximizeRestoreAndMinimize()
        {
            using (var fb = NewForm())
            {
                var maxb = fb.Controls.OfType<MaximizeButton>().Single();
                // Each click on maximize toggles the window state and the button's next action
                // between Maximize and Restore.
                Ui.Click(maxb);
                Assert.Equal(FormWindowState.Maximized, fb.WindowState);
                Assert.Equal(MaximizeButton.State.Restore, maxb.ButtonState);
                Ui.Click(maxb);
                Assert.Equal(FormWindowState.Normal, fb.WindowState);
                Assert.Equal(MaximizeButton.State.Maximize, maxb.ButtonState);
                Ui.Click(fb.Controls.OfType<MinimizeButton>().Single());
                Assert.Equal(FormWindowState.Minimized, fb.WindowState);
            }
            var shown = NewForm();
            bool closed = false;
            shown.FormClosed += (s, e) => closed = true;
            shown.Show();
            // OfType<FormButton> also returns the two subclasses, so the close button is picked by
            // its exact type.
            shown.Controls.OfType<FormButton>().Single(b => b.GetType() == typeof(FormButton)).PerformClick();
            Assert.True(closed);
        }

        [Fact]
        public void OldVersionSwitchesToTheSystemFrameAndBack()
        {
            using (var fb = NewForm())
            {
                fb.Show();
                // With OldVersion on, the system frame takes over: a sizable border, a container
                // that fills the form, and caption buttons that are all hidden and disabled.
                fb.OldVersion = true;
                Assert.Equal(FormBorderStyle.Sizable, fb.FormBorderStyle);
                Assert.Equal(DockStyle.Fill, fb.ClientContainer.Dock);
                Assert.DoesNotContain(fb.Controls.OfType<FormButton>(), b => b.Visible || b.Enabled);

                fb.OldVersion = false;
                Assert.Equal(FormBorderStyle.None, fb.FormBorderStyle);
                Assert.Equal(DockStyle.None, fb.ClientContainer.Dock);
                // Back on the custom frame, the container sits inside the 6-pixel left border and
                // the 31-pixel header, leaving 7 pixels to the right and to the bottom.
                Assert.Equal(new Rectangle(6, 31, fb.Width - 13, fb.Height - 38), fb.ClientContainer.Bounds);
                Assert.All(fb.Controls.OfType<FormButton>(), b => Assert.True(b.Visible && b.Enabled));
            }
        }

        [Fact]
        public void DraggingTheHeaderMovesTheWindowAndItsEdgesResizeIt()
        {
            using (var fb = NewForm())
            {
                Size size = fb.Size;
                // A drag from (100, 15) in the header by +30,+20 moves the window from 300,300 to
                // 330,320 with its size unchanged.
                Drag(fb, new Point(100, 15), new Point(130, 35));
                Assert.Equal(new Rectangle(330, 320, size.Width, size.Height), fb.Bounds);

                // Presses 2 pixels inside the right and bottom edges add the drag distances, 40 to
                // the width and 25 to the height, and leave the location as it is.
                Drag(fb, new Point(fb.Width - 2, 100), new Point(fb.Width + 38, 100));
                Drag(fb, new Point(100, fb.Height - 2), new Point(100, fb.Height + 23));
                Assert.Equal(new Rectangle(330, 320, size.Width + 40, size.Height + 25), fb.Bounds);

                // Left and top edges end at the pointer's position. The left edge moves from 330
                // to 330 - 18 = 312, adding 18 to the width. The top edge moves from 320 to 320 -
                // 8 = 312, adding 8 to the height.
                Drag(fb, new Point(2, 100), new Point(-18, 100));
                Drag(fb, new Point(100, 2), new Point(100, -8));
                Assert.Equal(new Rectangle(312, 312, size.Width + 58, size.Height + 33), fb.Bounds);
            }
        }

        [Fact]
        public void EveryCornerResizesBothWaysWithTheOppositeCornerInPlace()
        {
            using (var fb = NewForm())
            {
                Rectangle start = fb.Bounds;
                // Each corner moves the two edges it touches. Here the top-right corner is dragged
                // 30 right and 20 up, so the width grows by 30, and the top rises by 20 while the
                // bottom stays.
                Drag(fb, new Point(fb.Width - 2, 0), new Point(fb.Width + 28, -20));
                Assert.Equal(new Rectangle(start.X, start.Y - 20, start.Width + 30, start.Height + 20), fb.Bounds);

                start = fb.Bounds;
                Drag(fb, new Point(0, fb.Height - 2), new Point(-30, fb.Height + 18));
                Assert.Equal(new Rectangle(start.X - 30, start.Y, start.Width + 30, start.Height + 20), fb.Bounds);

                start = fb.Bounds;
                // Pulling the top-left corner in by 10 and then the bottom-right out by 10 shifts
                // the window by 10,10 and restores its size.
                Drag(fb, new Point(0, 0), new Point(10, 10));
                Drag(fb, new Point(fb.Width - 2, fb.Height - 2), new Point(fb.Width + 8, fb.Height + 8));
                Assert.Equal(new Rectangle(start.X + 10, start.Y + 10, start.Width, start.Height), fb.Bounds);
            }
        }

        [Fact]
        public void EdgesDoNotResizeWhenResizeableIsFalse()
        {
            using (var fb = NewForm())
            {
                // With Resizeable false, the right-edge drag changes nothing. The press at (100,
                // 2) still counts as the header, so it moves the window by 10,10 to 310,310.
                fb.Resizeable = false;
                Size size = fb.Size;
                Drag(fb, new Point(fb.Width - 2, 100), new Point(fb.Width + 38, 100));
                Drag(fb, new Point(100, 2), new Point(110, 12));
                Assert.Equal(new Rectangle(310, 310, size.Width, size.Height), fb.Bounds);
            }
        }
    }
}

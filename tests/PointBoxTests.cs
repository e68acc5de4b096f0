/*
 * Exercises the point and size input boxes through their child text boxes. Index 0 is a combined
 * box that takes a pair typed as "a;b". For PointBoxF, indexes 1 and 2 edit one coordinate each
 * and are laid out below it once the box is clicked open. The tests check how typed text becomes
 * Value, when ValueChanged fires, and how the integer boxes round the pair.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace AlleLix.ControlCollection.Tests
{
    public class PointBoxTests
    {
        [Fact]
        public void TypedPointSetsValueAndTheExpandedRowsEditOneCoordinateEach()
        {
            var box = new PointBoxF { Width = 150 };
            int changed = 0;
            box.ValueChanged += s => changed++;
            var full = (TextBox)box.Controls[0];
            var x = (TextBox)box.Controls[1];
            var y = (TextBox)box.Controls[2];
            // The box is hosted on a shown form so that the later Focus call can take effect.
            var host = new Form();
            host.Controls.Add(box);
            host.Show();

            full.Text = "3;4";
            Assert.Equal(new PointF(3, 4), box.Value);
            Assert.Equal(1, changed);
            // Neither a non-number nor a third part changes Value or raises ValueChanged.
            full.Text = "3;x";
            full.Text = "3;4;5";
            Assert.Equal(new PointF(3, 4), box.Value);
            Assert.Equal(1, changed);

            var enter = new KeyEventArgs(Keys.Return);
            // Return is expected to be swallowed and to raise ValueChanged again even though Value
            // is unchanged.
            Ui.Call(full, "OnKeyDown", enter);
            Assert.True(enter.SuppressKeyPress);
            Assert.Equal(2, changed);

            int collapsed = box.Height;
            Ui.Render(box);
            // A left click near the top-left corner is expected to open the per-coordinate rows.
            Ui.Call(box, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Ui.Render(box);
            Assert.True(box.Height > collapsed * 2);
            Assert.True(x.Top > full.Bottom && y.Top > x.Bottom);

            x.Text = "7";
            y.Text = "8.5";
            Assert.Equal(new PointF(7, 8.5f), box.Value);

            x.Focus();
            // While x has focus its text stays as typed ("7."), but the combined box shows the
            // pair joined with "; ".
            x.Text = "7.";
            Ui.Render(box);
            Assert.Equal("7.", x.Text);
            Assert.Equal("7; 8.5", full.Text);
            host.Close();
        }

        [Fact]
        public void PointBoxAndSizeBoxesMapTheTypedPair()
        {
            var point = new PointBox();
            var sizeF = new SizeBoxF();
            var size = new SizeBox();
            ((TextBox)point.Controls[0]).Text = "2.6;3.4";
            ((TextBox)sizeF.Controls[0]).Text = "5;6.5";
            ((TextBox)size.Controls[0]).Text = "5;6";

            // 2.6 and 3.4 both round to 3 in the integer PointBox.
            Assert.Equal(new Point(3, 3), point.Value);
            Assert.Equal(new SizeF(5, 6.5f), sizeF.Value);
            Assert.Equal(new Size(5, 6), size.Value);
        }
    }
}

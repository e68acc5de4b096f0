/*
 * Checks the themed controls by the pixels of rendered shots. The check box must show its box, its
 * mark and its wrapped text. The combo box must show its button in the normal and hover colour,
 * its selected entry, and rewritten entry text. EnumBox must list an enum's values.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlleLix.ControlCollection.Tests
{
    public class ColorControlTests
    {
        [Fact]
        public void ColorCheckBoxPaintsItsBoxTheCheckMarkWhenCheckedAndTheText()
        {
            var box = new ColorCheckBox { Text = "Check", ForeColor = Color.Red, BackColor = Color.Black };
            var shot = Ui.Render(box);
            // Half the height puts the point (middle, middle) at the centre of the square box on
            // the left, while column 3 falls on the box's border in ForeColor.
            int middle = box.Height / 2;
            Ui.AssertColor(Color.Red, shot.GetPixel(3, middle));
            // While unchecked the centre of the box is expected in BackColor; Checked must turn it
            // to ForeColor.
            Ui.AssertColor(Color.Black, shot.GetPixel(middle, middle));
            // Some red pixel must lie right of the first Height columns, where the text follows
            // the box.
            Assert.Contains(Enumerable.Range(box.Height, box.Width - box.Height), x => Enumerable.Range(0, box.Height).Any(y => shot.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()));

            box.Checked = true;
            Ui.AssertColor(Color.Red, Ui.Render(box).GetPixel(middle, middle));

            // With a fixed 100 x 60 size the text must wrap: red is expected in rows 40..59
            // between x 60 and 89, and none in the last five columns, 95..99.
            box.AutoSize = false;
            box.Size = new Size(100, 60);
            box.Text = "wrap wrap wrap wrap";
            shot = Ui.Render(box);
            Assert.Contains(Enumerable.Range(60, 30), x => Enumerable.Range(40, 20).Any(y => shot.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()));
            Assert.DoesNotContain(Enumerable.Range(95, 5), x => Enumerable.Range(0, 60).Any(y => shot.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()));
        }

        [Fact]
        public void ColorComboBoxPaintsItsBoxButtonHoverAndEntries()
        {
            var box = new ColorComboBox { Size = new Size(120, 24) };
            box.Items.AddRange(new object[] { "one", "two" });
            box.SelectedIndex = 1;
            // Point (105, 4) lies at the right end of the 120-wide box, where the drop button is
            // expected.
            Ui.AssertColor(box.ButtonColor, Ui.Render(box).GetPixel(105, 4));

            // A move to x 110 puts the pointer over the button, so it takes ButtonHoverColor;
            // leaving restores ButtonColor.
            Ui.Call(box, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 110, 10, 0));
            Ui.AssertColor(box.ButtonHoverColor, Ui.Render(box).GetPixel(105, 4));
            Ui.Call(box, "OnMouseLeave", System.EventArgs.Empty);
            Ui.AssertColor(box.ButtonColor, Ui.Render(box).GetPixel(105, 4));

            // OnDrawItem is driven directly on a 120 x 20 bitmap in the Selected state, so the
            // entry background must be SelectedColor.
            var entry = new Bitmap(120, 20);
            using (var g = Graphics.FromImage(entry))
                Ui.Call(box, "OnDrawItem", new DrawItemEventArgs(g, box.Font, new Rectangle(0, 0, 120, 20), 0, DrawItemState.Selected));
            Ui.AssertColor(box.SelectedColor, entry.GetPixel(100, 10));
        }

        [Fact]
        public void ColorComboBoxChangeEntryTextRewritesTheShownText()
        {
            var box = new ColorComboBox { Size = new Size(120, 24) };
            box.Items.Add("entry");
            box.SelectedIndex = 0;
            string asked = null;
            // The handler records the text it is given and returns an empty string.
            box.ChangeEntryText += t => { asked = t; return ""; };

            var shot = Ui.Render(box);

            // The handler sees the item's own text, and the item stays unchanged. Row 12 across x
            // 2..91 must be all BackColor, so the empty text returned is what is shown.
            Assert.Equal("entry", asked);
            Assert.Equal("entry", box.Items[0]);
            Assert.All(Enumerable.Range(2, 90), x => Ui.AssertColor(box.BackColor, shot.GetPixel(x, 12)));
        }

        [Fact]
        public void EnumBoxListsTheValuesOfTheEnumWithTheGivenOneSelected()
        {
            var box = new EnumBox(Extensions.PointLocation.Bottom);

            // The items follow the enum's declaration order, and the selected item is the value
            // passed in.
            Assert.Equal(new object[] { Extensions.PointLocation.LeftTop, Extensions.PointLocation.Right, Extensions.PointLocation.Bottom, Extensions.PointLocation.BottomRight }, box.Items.Cast<object>());
            Assert.Equal(Extensions.PointLocation.Bottom, box.SelectedItem);
        }
    }
}

/*
 * Checks the circular and linear progress bars by rendering them to bitmaps and sampling pixels,
 * and by reading back clamped property values. Ring turns an angle into a pixel on the circular
 * bar's arc, so the tests can say which parts of the circle are filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace AlleLix.ControlCollection.Tests
{
    public class ProgressBarTests
    {
        /// <summary>
        /// Ring colour the tests expect when the progress colours are left unset.
        /// </summary>
        static readonly Color Progress = Color.FromArgb(92, 92, 92);

        /// <summary>
        /// The pixel on the middle of the arc's ring at the given angle, measured as GDI+ does.
        /// </summary>
        static Color Ring(Bitmap shot, double degrees)
        {
            // Angles use screen coordinates with y pointing down, so -90 is the top and positive
            // angles turn clockwise; for a 100-pixel-wide shot r is 31.5 and c is 49.5, so 0
            // degrees samples (81, 50).
            double r = (shot.Width - 37) / 2.0, c = 18 + r, a = degrees * Math.PI / 180;
            return shot.GetPixel((int)Math.Round(c + r * Math.Cos(a)), (int)Math.Round(c + r * Math.Sin(a)));
        }

        [Fact]
        public void CircularProgressBarPaintsTheArcForValueOfMaximum()
        {
            var bar = new CircularProgressBar { Value = 25, BackColor = Color.Black };
            var shot = Ui.Render(bar);
            // The arc is expected to start at the top and run clockwise, so -45 is filled while 45
            // and -135 are not.
            Ui.AssertColor(Progress, Ring(shot, -45));
            Ui.AssertColor(Color.Black, Ring(shot, 45));
            Ui.AssertColor(Color.Black, Ring(shot, -135));

            bar.InvertCircle = true;
            shot = Ui.Render(bar);
            // Inverted, the arc runs the other way from the top.
            Ui.AssertColor(Progress, Ring(shot, -135));
            Ui.AssertColor(Color.Black, Ring(shot, -45));

            bar.InvertType = CircularProgressBar._InvertType.Linear;
            shot = Ui.Render(bar);
            Ui.AssertColor(Progress, Ring(shot, 45));
            Ui.AssertColor(Color.Black, Ring(shot, -45));
        }

        [Fact]
        public void CircularProgressBarShowsPercentImageAndGrayedOut()
        {
            var bar = new CircularProgressBar { Value = 50, BackColor = Color.Black, ProgressColor1 = Color.Red, ProgressColor2 = Color.Red };
            var shot = Ui.Render(bar);
            Ui.AssertColor(Color.Red, Ring(shot, 0));
            int white = 0;
            // More than 20 white pixels in the centre square count as the percentage text having
            // been drawn.
            for (int x = 45; x < 85; x++)
                for (int y = 45; y < 85; y++)
                    if (shot.GetPixel(x, y).ToArgb() == Color.White.ToArgb()) white++;
            Assert.True(white > 20);

            bar.GrayedOut = true;
            shot = Ui.Render(bar);
            // Grayed out, the ring is drawn in a fixed gray instead of the red progress colours.
            Ui.AssertColor(Color.FromArgb(85, 85, 85), Ring(shot, 0));

            var image = new Bitmap(10, 10);
            using (var g = Graphics.FromImage(image)) g.Clear(Color.Blue);
            bar.GrayedOut = false;
            bar.ShowText = false;
            bar.Image = image;
            shot = Ui.Render(bar);
            Ui.AssertColor(Color.Blue, shot.GetPixel(64, 64));
        }

        [Fact]
        public void CircularProgressBarClampsValueAndAnimateRotatesTheArc()
        {
            // A Maximum of 0 is raised to 1, and neither Value nor Increment goes past it.
            var bar = new CircularProgressBar { Maximum = 0, Value = 5 };
            Assert.Equal(1, bar.Maximum);
            Assert.Equal(1, bar.Value);
            bar.Increment(3);
            Assert.Equal(1, bar.Value);

            bar.AnimationInterval = 10;
            bar.AnimationStep = 5;
            bar.Animate = true;
            var until = DateTime.Now.AddSeconds(2);
            while (bar.Angle == -90 && DateTime.Now < until) Application.DoEvents();
            Assert.NotEqual(-90, bar.Angle);
            bar.Animate = false;
            Assert.Equal(-90, bar.Angle);
        }

        [Fact]
        public void ColorProgressBarFillsTheValueBetweenMinimumAndMaximum()
        {
            var bar = new ColorProgressBar { Size = new Size(201, 20), Minimum = 100, Maximum = 300, Value = 150, ProgressColorFrom = Color.Red, ProgressColorTo = Color.Red };
            var shot = Ui.Render(bar);
            // (150 - 100) / (300 - 100) is a quarter of the 201-pixel width, about 50 pixels, so x
            // = 40 lies inside the fill and x = 60 past it.
            Ui.AssertColor(Color.Black, shot.GetPixel(0, 10));
            Ui.AssertColor(Color.Red, shot.GetPixel(40, 10));
            Ui.AssertColor(Color.LightGray, shot.GetPixel(60, 10));
        }

        [Fact]
        public void ColorProgressBarKeepsMinimumBelowMaximumAndValueBetween()
        {
            // A crossing bound is pushed one past the other: Maximum 5 below Minimum 10 becomes
            // 11, and Minimum 150 above Maximum 100 becomes 99.
            var bar = new ColorProgressBar { Minimum = 10, Maximum = 5 };
            Assert.Equal(11, bar.Maximum);
            bar.Maximum = 100;
            bar.Minimum = 150;
            Assert.Equal(99, bar.Minimum);
            bar.Value = 200;
            Assert.Equal(100, bar.Value);
            bar.Value = 0;
            Assert.Equal(99, bar.Value);
            bar.Minimum = 0;
            bar.Maximum = 50;
            // Lowering Maximum to 50 pulls the earlier Value of 99 down to it; raising Minimum to
            // 20 later pulls Value 10 up.
            Assert.Equal(50, bar.Value);
            bar.Value = 10;
            bar.Minimum = 20;
            Assert.Equal(20, bar.Value);
        }
    }
}

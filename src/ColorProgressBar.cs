/*
 * Draws a horizontal progress bar whose filled part is a left-to-right gradient, sized by where
 * Value lies between Minimum and Maximum. Every property setter stores its value and calls
 * Refresh, which is marshalled onto the UI thread when needed, so the bar can be updated from
 * worker threads. All drawing happens in OnPaintBackground. The bar is rendered into an off-screen
 * bitmap, which is copied to the screen only when IsEquals reports it differs from what
 * GraphicsBitmapConverter captures from the current surface.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    public class ColorProgressBar : UserControl
    {

        Color bordercolor = Color.Black;
        int bordersize = 1;

        [Browsable(true)]
        [Category("Progress Bar")]
        public Color BorderColor
        {
            get => bordercolor;
            set { bordercolor = value; Refresh(); }
        }

        /// <summary>
        /// Zero or negative sizes fall back to 1.
        /// </summary>
        public int BorderSize
        {
            get => bordersize;
            set
            {
                if (value > 0) bordersize = value;
                else bordersize = 1;
                Refresh();
            }
        }

        Color progresscolorfrom = Color.White;

        [Browsable(true)]
        [Category("Progress Bar")]
        public Color ProgressColorFrom
        {
            get => progresscolorfrom;
            set
            {
                progresscolorfrom = value;
                Refresh();
            }
        }

        Color progresscolorto = Color.Blue;

        [Browsable(true)]
        [Category("Progress Bar")]
        public Color ProgressColorTo
        {
            get => progresscolorto;
            set
            {
                progresscolorto = value;
                Refresh();
            }
        }

        Color emptycolor = Color.LightGray;

        [Browsable(true)]
        [Category("Progress Bar")]
        public Color EmptyColor
        {
            get => emptycolor;
            set
            {
                emptycolor = value;
                Refresh();
            }
        }

        int maximum = 100;

        [Browsable(true)]
        [Category("Progress Bar")]
        public int Maximum
        {
            get => maximum;
            set
            {
                // Keeps Maximum above Minimum. With Minimum 0, setting -5 gives Maximum 1, and
                // Value is pulled down to the new Maximum.
                if (value > minimum) maximum = value;
                else maximum = minimum + 1;
                if (this.value > maximum) this.value = maximum;
            Refresh();
            }
        }

        int minimum = 0;

        [Browsable(true)]
        [Category("Progress Bar")]
        public int Minimum
        {
            get => minimum;
            set
            {
                // The same rule in reverse. With Maximum 100, setting 200 gives Minimum 99 and
                // raises Value to 99.
                if (value < maximum) minimum = value;
                else minimum = maximum - 1;
                if (this.value < minimum) this.value = minimum;

                Refresh();
            }
        }

        int value = 0;

        [Browsable(true)]
        [Category("Progress Bar")]
        public int Value
        {
            get => value;
            set
            {
                // Clamps into the Minimum to Maximum range. The setter's implicit value parameter
                // shadows the field, so this.value names the field.
                if (value > maximum) this.value = maximum;
                else if (value < minimum) this.value = minimum;
                else this.value = value;

                Refresh();
            }
        }

        public override void Refresh()
        {

            // Off the UI thread, Refresh re-enters itself through Invoke, which blocks until the
            // UI thread has run the repaint.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {

                    Refresh();
                }));
            }
            else
            {
                base.Refresh();
            }

        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Image oldImage = GraphicsBitmapConverter.GraphicsToBitmap(e.Graphics, new Rectangle(0, 0, Width, Height));

            Image newImage = new Bitmap(Width, Height);
            Graphics graphics = Graphics.FromImage(newImage);
            Rectangle rectangleBorders = new Rectangle(new Point(0, 0), new Size(this.Size.Width - 1, this.Size.Height - 1));
            // Fraction of the range reached. Value 25 in 0 to 100 on a control 200 pixels wide
            // gives 0.25 times 199, truncated to 49 pixels of fill.
            float percentage = (float)(value - minimum) / (maximum - minimum);
            Rectangle progress = new Rectangle(rectangleBorders.Location, new Size((int)(rectangleBorders.Width * percentage), rectangleBorders.Height));

            using (SolidBrush brush = new SolidBrush(emptycolor)) graphics.FillRectangle(brush, rectangleBorders);

            // LinearGradientBrush cannot be built from an empty rectangle, so at zero progress
            // only the empty colour shows.
            if (progress.Width != 0 && progress.Height != 0)
                using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                progress, progresscolorfrom, progresscolorto,
                System.Drawing.Drawing2D.LinearGradientMode.Horizontal)) graphics.FillRectangle(brush, progress);
            using (Pen pen = new Pen(bordercolor, bordersize)) graphics.DrawRectangle(pen, rectangleBorders);
            
            // Skips the copy when the freshly rendered bitmap matches the captured surface.
            if (!oldImage.IsEquals(newImage))
            {
                e.Graphics.DrawImage(newImage, 0, 0);
            }
            
            oldImage.Dispose();
            graphics.Dispose();
            newImage.Dispose();
        }
    }
}

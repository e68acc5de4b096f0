using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    /// <summary>
    /// Extension methods shared by the controls and dialogs of this collection
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// A named point of a rectangle
        /// </summary>
        public enum PointLocation
        {
            LeftTop,
            Right,
            Bottom,
            BottomRight
        }

        /// <summary>
        /// Right is the top-right corner and Bottom the bottom-left corner.
        /// </summary>
        public static Point GetPoint(this Rectangle rect, PointLocation location)
        {
            return Point.Round(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height).GetPoint(location));
        }

        public static PointF GetPoint(this RectangleF rect, PointLocation location)
        {
            switch (location)
            {
                case PointLocation.Right:
                    return new PointF(rect.Right, rect.Y);
                case PointLocation.Bottom:
                    return new PointF(rect.X, rect.Bottom);
                case PointLocation.BottomRight:
                    return new PointF(rect.Right, rect.Bottom);
                default:
                    return rect.Location;
            }
        }

        /// <summary>
        /// Insets the rectangle by n on every side; a negative n grows it.
        /// </summary>
        public static RectangleF SubBorder(this RectangleF rect, float n)
        {
            return new RectangleF(rect.X + n, rect.Y + n, rect.Width - n * 2, rect.Height - n * 2);
        }

        public static Point Addition(this Point p, Point other)
        {
            return new Point(p.X + other.X, p.Y + other.Y);
        }

        /// <summary>
        /// Gives every pixel the colour and keeps its alpha. The bitmap is changed in place and
        /// returned.
        /// </summary>
        public static Bitmap Recolor(this Bitmap bmp, Color color)
        {
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                    bmp.SetPixel(x, y, Color.FromArgb(bmp.GetPixel(x, y).A, color));
            return bmp;
        }

        /// <summary>
        /// True only when both images exist, have the same size and every pixel is equal.
        /// </summary>
        public static bool IsEquals(this Image image, Image other)
        {
            if (image == null || other == null || image.Size != other.Size) return false;
            int[] a = Pixels(image), b = Pixels(other);
            for (int i = 0; i < a.Length; i++)
                if (a[i] != b[i]) return false;
            return true;
        }

        private static int[] Pixels(Image image)
        {
            using (Bitmap bmp = new Bitmap(image))
            {
                BitmapData data = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                int[] pixels = new int[bmp.Width * bmp.Height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                bmp.UnlockBits(data);
                return pixels;
            }
        }

        /// <summary>
        /// The collection's dark theme, as FormBorder and ColorComboBox use it
        /// </summary>
        public static void Setup(this Control control)
        {
            control.BackColor = Color.FromArgb(45, 45, 45);
            control.ForeColor = Color.White;
        }

        public static void Setup(this Button button, string text, EventHandler click, Point location, Size size, Font font)
        {
            button.Setup();
            button.FlatStyle = FlatStyle.Flat;
            button.Text = text;
            button.Click += click;
            button.Location = location;
            button.Size = size;
            button.Font = font;
        }
    }
}

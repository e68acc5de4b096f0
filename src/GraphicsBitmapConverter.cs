/*
 * Copies the part of a Graphics surface inside a rectangle into a new Bitmap of the rectangle's
 * size. It takes the device context of both the source and the bitmap and lets GDI's BitBlt copy
 * the pixels between them.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace AlleLix.ControlCollection
{
    /// <summary>
    /// Copies what a Graphics shows into a Bitmap
    /// </summary>
    public static class GraphicsBitmapConverter
    {
        /// <summary>
        /// The standard GDI raster operation that copies source pixels to the destination
        /// unchanged.
        /// </summary>
        private const int SRCCOPY = 0x00CC0020;

        [DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, int rop);

        public static Bitmap GraphicsToBitmap(this Graphics graphics, Rectangle rect)
        {
            Bitmap bmp = new Bitmap(rect.Width, rect.Height);
            using (Graphics target = Graphics.FromImage(bmp))
            {
                IntPtr source = graphics.GetHdc();
                IntPtr dest = target.GetHdc();
                // The rectangle's corner is the read offset in the source, and the copy lands at
                // 0,0 of the bitmap.
                BitBlt(dest, 0, 0, rect.Width, rect.Height, source, rect.X, rect.Y, SRCCOPY);
                target.ReleaseHdc(dest);
                graphics.ReleaseHdc(source);
            }
            return bmp;
        }
    }
}

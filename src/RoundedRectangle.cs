using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    /// <summary>
    /// Class with Static Methods for Rounded Rectangles
    /// </summary>
    public abstract class RoundedRectangle
    {
        /// <summary>
        /// Corners to round
        /// </summary>
        [Flags]
        public enum RectangleCorners
        {
            /// <summary>
            /// No corners will be rounded
            /// </summary>
            None = 0,
            /// <summary>
            /// Top Left Corner
            /// </summary>
            TopLeft = 1,
            /// <summary>
            /// Top Right Corner
            /// </summary>
            TopRight = 2,
            /// <summary>
            /// Bottom Left Corner
            /// </summary>
            BottomLeft = 4,
            /// <summary>
            /// Bottom Right Corner
            /// </summary>
            BottomRight = 8,
            /// <summary>
            /// All Corners
            /// </summary>
            All = 15
        }

        /// <summary>
        /// Create a Rounded Rectangle
        /// </summary>
        /// <param name="bounds"> Absoulute Position of the coordinates</param>
        /// <param name="radius"> Radius of the corners</param>
        /// <returns></returns>
        public static GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            // With radius 0, the early return below draws a plain rectangle instead of zero-size
            // arcs.
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            GraphicsPath path = new GraphicsPath();

            if (radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            path.AddArc(arc, 180, 90);

            // top right arc  
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);

            // bottom right arc  
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left arc 
            arc.X = bounds.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Imports CreatRoundRectRgn from Gdi32.dll
        /// </summary>
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        static extern IntPtr CreateRoundRectRgn
        (
          int nLeftRect,     // x-coordinate of upper-left corner
          int nTopRect,      // y-coordinate of upper-left corner
          int nRightRect,    // x-coordinate of lower-right corner
          int nBottomRect,   // y-coordinate of lower-right corner
          int nWidthEllipse, // width of ellipse
          int nHeightEllipse // height of ellipse
        );

        [DllImport("Gdi32.dll", EntryPoint = "DeleteObject")]
        static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Create a Rounded Rectangle using the ExtendedRegion
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="ellipse"></param>
        /// <returns></returns>
        public static Region CreateExact(Rectangle rect, Size ellipse)
        {
            // CreateRoundRectRgn takes corner coordinates, not a size, so both corners are taken
            // from rect.
            Point leftTop = rect.GetPoint(Extensions.PointLocation.LeftTop);
            Point bottomRight = rect.GetPoint(Extensions.PointLocation.BottomRight);
            // Region.FromHrgn copies the handle's region, so the handle itself is deleted here.
            IntPtr hrgn = CreateRoundRectRgn(leftTop.X, leftTop.Y, bottomRight.X, bottomRight.Y, ellipse.Width, ellipse.Height);
            Region region = Region.FromHrgn(hrgn);
            DeleteObject(hrgn);
            return region;
        }


        /// <summary>
        /// Create a Rounded Rectangle
        /// </summary>
        /// <param name="x">X Coordinate</param>
        /// <param name="y">Y Coordinate</param>
        /// <param name="width">Width of the rectangle</param>
        /// <param name="height">Height of the rectangle</param>
        /// <param name="radius">Radius of the rounded corners</param>
        /// <param name="corners">The corners to round</param>
        /// <returns></returns>
        public static GraphicsPath Create(int x, int y, int width, int height, int radius, RectangleCorners corners)
        {
            int xw = x + width;
            int yh = y + height;
            int xrw = xw - radius;
            int yrh = yh - radius;
            int xr = x + radius;
            int yr = y + radius;
            int wx = radius * 2;
            int hy = radius * 2;
            int xwx = xw - wx;
            int yhy = yh - hy;

            GraphicsPath p = new GraphicsPath();

            p.StartFigure();

            // Each flag is checked by masking, so All (15) rounds every corner.
            if ((RectangleCorners.TopLeft & corners) == RectangleCorners.TopLeft)
                p.AddArc(x, y, wx, hy, 180, 90);
            else
            {
                p.AddLine(x, yr, x, y);
                p.AddLine(x, y, xr, y);
            }
            p.AddLine(xr, y, xrw, y);

            if ((RectangleCorners.TopRight & corners) == RectangleCorners.TopRight)
                p.AddArc(xwx, y, wx, hy, 270, 90);
            else
            {
                p.AddLine(xrw, y, xw, y);
                p.AddLine(xw, y, xw, yr);
            }
            p.AddLine(xw, yr, xw, yrh);

            if ((RectangleCorners.BottomRight & corners) == RectangleCorners.BottomRight)
                p.AddArc(xwx, yhy, wx, hy, 0, 90);
            else
            {
                p.AddLine(xw, yrh, xw, yh);
                p.AddLine(xw, yh, xrw, yh);
            }
            p.AddLine(xrw, yh, xr, yh);

            if ((RectangleCorners.BottomLeft & corners) == RectangleCorners.BottomLeft)
                p.AddArc(x, yhy, wx, hy, 90, 90);
            else
            {
                p.AddLine(xr, yh, x, yh);
                p.AddLine(x, yh, x, yrh);
            }
            p.AddLine(x, yrh, x, yr);

            p.CloseFigure();

            return p;
        }
        /// <summary>
        /// Create a Rounded Rectangle
        /// </summary>
        /// <param name="rect">Rectangle to round</param>
        /// <param name="radius">Radius of the rounded corners</param>
        /// <param name="c">The corners to round</param>
        /// <returns></returns>
        public static GraphicsPath Create(Rectangle rect, int radius, RectangleCorners c)
        {
            return Create(rect.X, rect.Y, rect.Width, rect.Height, radius, c);
        }
        /// <summary>
        /// Create a Rounded Rectangle
        /// </summary>
        /// <param name="x">X Coordinate</param>
        /// <param name="y">Y Coordinate</param>
        /// <param name="width">Width of the rectangle</param>
        /// <param name="height">Height of the rectangle</param>
        /// <param name="radius">Radius of the rounded corners</param>
        /// <returns></returns>
        public static GraphicsPath Create(int x, int y, int width, int height, int radius)
        {
            return Create(x, y, width, height, radius, RectangleCorners.All);
        }
        /// <summary>
        /// Create a Rounded Rectangle
        /// </summary>
        /// <param name="rect">The Rectangle</param>
        /// <param name="radius">Radius of the rounded corners</param>
        /// <returns></returns>
        public static GraphicsPath Create(Rectangle rect, int radius)
        {
            return Create(rect.X, rect.Y, rect.Width, rect.Height, radius);
        }
        /// <summary>
        /// Create a Rounded Rectangle with a radius of 5
        /// </summary>
        /// <param name="x">X Coordinate</param>
        /// <param name="y">Y Coordinate</param>
        /// <param name="width">Width of the rectangle</param>
        /// <param name="height">Height of the rectangle</param>
        /// <returns></returns>
        public static GraphicsPath Create(int x, int y, int width, int height)
        {
            return Create(x,y,width,height,5);
        }

        /// <summary>
        /// Create a Rounded Rectangle with a radius of 5
        /// </summary>
        /// <param name="rect">The Rectangle</param>
        /// <returns></returns>
        public static GraphicsPath Create(Rectangle rect)
        {
            return Create(rect.X, rect.Y, rect.Width, rect.Height);
        }
    }
}

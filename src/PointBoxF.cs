/*
 * Edits a PointF through three borderless text boxes. The first takes both coordinates as "X;Y";
 * the other two take X and Y alone and sit on rows shown only when the control is expanded. All
 * three boxes share one set of handlers, which parse the sender's text into _Point through the
 * Value setter; that setter repaints and raises ValueChanged. Each background paint also does the
 * layout: it refills the unfocused boxes from Value, moves and sizes them, sets Height for the
 * collapsed or expanded state, and draws the frames, the plus/minus toggle and the row letters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    /// <summary>
    /// A TextBox-Like Control in which a PointF can be written in
    /// </summary>
    public class PointBoxF : UserControl, IObjectFormControl
    {
        /// <summary>
        /// Occures when the Value property changes
        /// </summary>
        public event ValueChangedDelegate ValueChanged;
        /// <summary>
        /// Handlers get only the sender, so they read the new point from its Value.
        /// </summary>
        public delegate void ValueChangedDelegate(object sender);

        /// <summary>
        /// FullPoint holds both coordinates in one string; XPoint and YPoint each hold one
        /// coordinate on the expanded rows.
        /// </summary>
        private TextBox FullPoint;
        private TextBox XPoint;
        private TextBox YPoint;
        /// <summary>
        /// Error message for an invalid string format
        /// </summary>
        public static string ERROR_InvalidStringFormat = "The entered String has an invalid format";
        /// <summary>
        /// Char displayed at the X Point
        /// </summary>
        protected char XLetter = 'X';
        /// <summary>
        /// Char displayed at the Y Point
        /// </summary>
        protected char YLetter = 'Y';
        /// <summary>
        /// Set while a text change is being parsed, so a nested TextChanged raised during the parse
        /// returns at once, for example one from a ValueChanged handler that edits a box.
        /// </summary>
        private bool savingtbtxt = false;
        private bool invalid = false;
        /// <summary>
        /// Hit area of the plus/minus toggle square. It stays empty until the first paint sizes it,
        /// so clicks before then toggle nothing.
        /// </summary>
        private RectangleF Ellapse = new RectangleF(0, 0, 0, 0);
        /// <summary>
        /// True when the X and Y rows are shown below the combined row.
        /// </summary>
        private bool Ellapsed = false;
        private Color _BorderColor = Color.White;
        /// <summary>
        /// Pixel widths: border is the frame line, tbpadding the gap around each text box, and
        /// ocpadding the margin around the toggle square.
        /// </summary>
        private int border = 1;
        private int tbpadding = 3;
        private int ocpadding = 3;
        /// <summary>
        /// _Point holds the value; FullPoint, XPoint and YPoint only show it and are rewritten from
        /// it on every background paint, all but the one that has the focus.
        /// </summary>
        private PointF _Point = new Point(0, 0);
        private PointF __Point = new Point(0, 0);
        public PointBoxF()
        {
            // Starts at one row. With border 1 and tbpadding 3, a font line height of 15 gives 15
            // + 2 + 3 = 20 pixels; each paint then sets Height from the laid-out rows.
            Height = (int)Font.GetHeight() + border * 2 + tbpadding;
            FullPoint = new TextBox();
            XPoint = new TextBox();
            YPoint = new TextBox();
            Controls.Add(FullPoint);
            Controls.Add(XPoint);
            Controls.Add(YPoint);
            // All three boxes share these handlers, and each handler tells the boxes apart by
            // sender.
            FullPoint.LostFocus += FullPoint_LostFocus;
            FullPoint.KeyDown += FullPoint_KeyDown;
            FullPoint.TextChanged += FullPoint_TextChanged;

            XPoint.LostFocus += FullPoint_LostFocus;
            XPoint.KeyDown += FullPoint_KeyDown;
            XPoint.TextChanged += FullPoint_TextChanged;

            YPoint.LostFocus += FullPoint_LostFocus;
            YPoint.KeyDown += FullPoint_KeyDown;
            YPoint.TextChanged += FullPoint_TextChanged;


            // This empty handler gives the event a delegate from construction on, so the direct
            // ValueChanged(this) calls in Value and FullPoint_LostFocus have something to invoke
            // even when nothing else subscribes.
            ValueChanged += PointBoxF_ValueChanged;
            
        }
        private void FullPoint_TextChanged(object sender, EventArgs e)
        {
            // A call that arrives while a parse is running is dropped; the flag is cleared at the
            // end so the next edit parses again.
            if (savingtbtxt) return;
            savingtbtxt = true;
            TextBox tb = (TextBox)sender;
            if (tb.Equals(FullPoint))
            {
                string txt = tb.Text;
                bool failed = false;
                // The combined text must split on ';' into exactly two numbers, parsed with the
                // current culture. "1.5; 2" gives (1.5, 2) where '.' is the decimal separator,
                // because the leading space is accepted. "1;2;3" or "a;2" leave Value unchanged.
                string[] points = txt.Split(';');
                if (points.Length == 2)
                {
                    float X;
                    float Y;
                    if (float.TryParse(points[0], out X) && float.TryParse(points[1], out Y))
                    {
                        Value = new PointF(X, Y);
                    }
                    else failed = true;
                }
                else failed = true;

                if (failed)
                {

                    failed = true;
                }
            }
            else if (tb.Equals(XPoint))
            {
                float X = Value.X;
                // PointF is a struct, so the parsed coordinate is written into the field and then
                // assigned back through Value, which invalidates and raises ValueChanged. Text
                // that fails to parse leaves Value as it was.
                if (!float.TryParse(tb.Text, out X))
                {
                    invalid = true;
                    
                }
                else
                {
                    _Point.X = X;
                    Value = _Point;
                }
            }
            else if (tb.Equals(YPoint))
            {
                float Y = Value.Y;
                if (!float.TryParse(tb.Text, out Y))
                {
                    invalid = true;

                }
                else
                {
                    _Point.Y = Y;
                    Value = _Point;
                }
            }
                savingtbtxt = false;
        }

        private void PointBoxF_ValueChanged(object sender)
        {
            
        }

        private void FullPoint_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                // Enter commits the same way as leaving the box, and SuppressKeyPress keeps the
                // key from reaching the text box.
                FullPoint_LostFocus(sender, e);
                e.SuppressKeyPress = true;
            }
        }

        private void FullPoint_LostFocus(object sender, EventArgs e)
        {
            // Reparses the box, then raises ValueChanged even if nothing changed; after a
            // successful parse, that makes two raises, the first from the Value setter.
            FullPoint_TextChanged(sender, e);
            ValueChanged(this);
            this.Invalidate();
            
        }

        /// <summary>
        /// Colors are set after the default constructor has built the boxes, and they reach the
        /// boxes on the next paint through StandartisateTextBox.
        /// </summary>
        public PointBoxF(Color ForeColor, Color BackColor) : this()
        {
            this.ForeColor = ForeColor;
            this.BackColor = BackColor;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Toggles only inside the square laid out by the last paint; the repaint that follows
            // sets the collapsed or expanded Height.
            if (Ellapse.Contains(e.Location)) Ellapsed = !Ellapsed;
            this.Invalidate();
        }

        /// <summary>
        /// The Border Color of the Control
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return _BorderColor;
            }
            set
            {
                _BorderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Makes a box borderless in the control's colors and sets its width; the paint draws the
        /// frame instead.
        /// </summary>
        private void StandartisateTextBox(TextBox tb, int Width)
        {
            tb.BorderStyle = BorderStyle.None;
            tb.BackColor = this.BackColor;
            tb.ForeColor = this.ForeColor;
            tb.Width = Width;
        }

        /// <summary>
        /// Layout and drawing both happen here, so every Invalidate also rechecks the expanded
        /// state, box positions and widths.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            Image back = pevent.Graphics.GraphicsToBitmap(new Rectangle(0, 0, Width, Height));

            FullPoint.Font = this.Font;
            // The boxes are refilled from Value on every paint, so text that failed to parse is
            // replaced by the last valid value. The box being typed in keeps its text and caret
            // until it loses focus, so "1." can go on to "1.5".
            if (!FullPoint.Focused) FullPoint.Text = Value.X + "; " + Value.Y;

            XPoint.Font = this.Font;
            if (!XPoint.Focused) XPoint.Text = Value.X.ToString();
            YPoint.Font = this.Font;
            if (!YPoint.Focused) YPoint.Text = Value.Y.ToString();

            // These first rectangles, measured at the boxes' current places, only supply row
            // heights for the toggle square and the box positions.
            RectangleF FullPointRect = new RectangleF(FullPoint.Location, FullPoint.Size);
            FullPointRect = FullPointRect.SubBorder(-tbpadding);
            RectangleF XPointRect = new RectangleF(XPoint.Location, XPoint.Size);
            XPointRect = XPointRect.SubBorder(-tbpadding);
            RectangleF YPointRect = new RectangleF(YPoint.Location, YPoint.Size);
            YPointRect = YPointRect.SubBorder(-tbpadding);

            // Square toggle placed at (ocpadding, ocpadding), with a side equal to the padded
            // combined-row height minus ocpadding. For example, a padded height of 26 with
            // ocpadding 3 gives a 23-pixel square.
            Ellapse = new RectangleF(ocpadding, ocpadding, FullPointRect.Height - ocpadding, FullPointRect.Height - ocpadding);

            // The boxes and the divider start ocpadding past the X of the square's Right point.
            // Each row's box sits one border line below the previous row, offset by tbpadding in
            // both directions.
            float tbleft = Ellapse.GetPoint(Extensions.PointLocation.Right).X + ocpadding;
            FullPoint.Location = new Point((int)tbleft, border).Addition(new Point(tbpadding, tbpadding));
            XPoint.Location = new Point((int)tbleft, border * 2 + (int)FullPointRect.Height).Addition(new Point(tbpadding, tbpadding));
            YPoint.Location = new Point((int)tbleft, border * 3 + (int)FullPointRect.Height + (int)XPointRect.Height).Addition(new Point(tbpadding, tbpadding));

            // The boxes fill the remaining width: with Width 200 and tbleft 26, the width is 200 -
            // 26 - 1 - 6 = 167 pixels.
            int TextBoxWidth = Width - (int)tbleft - border - tbpadding * 2;
            //Now Resize SO Errybody can see

            StandartisateTextBox(FullPoint, TextBoxWidth);
            StandartisateTextBox(XPoint, TextBoxWidth);
            StandartisateTextBox(YPoint, TextBoxWidth);

            // Get Rects

            FullPointRect = new RectangleF(FullPoint.Location, FullPoint.Size);
            // Measured again after the boxes were moved and resized, so the heights and frames
            // below match the new layout.
            FullPointRect = FullPointRect.SubBorder(tbpadding * -1);
            XPointRect = new RectangleF(XPoint.Location, XPoint.Size);
            XPointRect = XPointRect.SubBorder(tbpadding * -1);
            YPointRect = new RectangleF(YPoint.Location, YPoint.Size);
            YPointRect = YPointRect.SubBorder(tbpadding * -1);


            //Calculate Conditions
            if (Ellapsed)
            {
                // Setting Height inside paint causes a resize, which raises Resize and invalidates.
                // Expanded, the height covers three rows plus four border lines; collapsed, one
                // row plus two.
                Height = (border * 4) + (int)FullPointRect.Height + (int)XPointRect.Height + (int)YPointRect.Height;
            }
            else
            {
                Height = (border * 2) + (int)FullPointRect.Height;
            }


            //Generate new Bitmap

            Image i = new Bitmap(Width, Height);
            // Everything is drawn into an offscreen bitmap of the new size and copied to the
            // screen in one DrawImage at the end.
            Graphics g = Graphics.FromImage(i); //Graphics

            // Each frame is a border-colored fill with a back-colored fill inset by border on top,
            // leaving a border-wide outline; border0 frames the combined row.
            RectangleF border0 = new RectangleF(0, 0, Width, FullPointRect.Height + border * 2);
            using (SolidBrush brush = new SolidBrush(BorderColor)) g.FillRectangle(brush, border0);
            using (SolidBrush brush = new SolidBrush(BackColor)) g.FillRectangle(brush, border0.SubBorder(border));

            using (SolidBrush brush = new SolidBrush(BorderColor)) g.FillRectangle(brush, Ellapse);
            using (SolidBrush brush = new SolidBrush(BackColor)) g.FillRectangle(brush, Ellapse.SubBorder(border));

            if (!Ellapsed)
            {
                // A plus is drawn when collapsed and a minus when expanded, inset by three border
                // widths inside the toggle square.
                using (Bitmap icon = AlleLix.ControlCollection.Properties.Resources.plus_26x26.Recolor(BorderColor)) g.DrawImage(icon, Ellapse.SubBorder(border * 3));
            }
            else
            {
                using (Bitmap icon = AlleLix.ControlCollection.Properties.Resources.minus_26x26.Recolor(BorderColor)) g.DrawImage(icon, Ellapse.SubBorder(border * 3));
            }
            if (Ellapsed)
            {
                // The X row frame starts one border below the combined row's bottom edge and
                // shares its last line. That sharing is why three rows need only four border lines
                // in Height. The row letter is centered in a square left of tbleft.
                RectangleF Subborder = new RectangleF(0, border + FullPointRect.Height, Width, XPointRect.Height + border * 2);
                using (SolidBrush brush = new SolidBrush(BorderColor)) g.FillRectangle(brush, Subborder);
                using (SolidBrush brush = new SolidBrush(BackColor)) g.FillRectangle(brush, Subborder.SubBorder(border));

                

                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.Alignment = StringAlignment.Center;
                // Row letters use a font one unit smaller than the control's font; it is disposed
                // after both rows are drawn.
                Font f = new Font(Font.FontFamily, Font.Size-1f);
                using (SolidBrush brush = new SolidBrush(ForeColor)) g.DrawString(XLetter.ToString(), f, brush, new RectangleF(new PointF(border, Subborder.Location.Y), new SizeF(tbleft - border * 2, tbleft - border*2 )), sf);

                Subborder = new RectangleF(0, border * 2 + FullPointRect.Height + XPointRect.Height, Width, YPointRect.Height + border * 2);
                using (SolidBrush brush = new SolidBrush(BorderColor)) g.FillRectangle(brush, Subborder);
                using (SolidBrush brush = new SolidBrush(BackColor)) g.FillRectangle(brush, Subborder.SubBorder(1));

                using (SolidBrush brush = new SolidBrush(ForeColor)) g.DrawString(YLetter.ToString(), f, brush, new RectangleF(new PointF(border, Subborder.Location.Y), new SizeF(tbleft - border * 2, tbleft - border * 2)), sf);
                f.Dispose();
                sf.Dispose();
            }

            // Vertical divider at tbleft over the full height, separating the toggle and letter
            // column from the boxes.
            using (Pen pen = new Pen(BorderColor)) g.DrawLine(pen, new PointF(tbleft, 0), new PointF(tbleft, Height));

            pevent.Graphics.DrawImage(i, 0, 0);
            g.Dispose();
            i.Dispose();
            back.Dispose();
        }
        /// <summary>
        /// The current Value of the PointBoxF
        /// </summary>
        public PointF Value
        {
            get
            {
                return _Point;
            }
            set
            {
                
                // Always repaints and raises ValueChanged, even when the new point equals the old
                // one.
                _Point = value;
                this.Invalidate();
                ValueChanged(this);
            }
        }

        /// <summary>
        /// The resize also triggers a repaint, which lays the children out again.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }


        /// <summary>
        /// Name of the Default Property of this Control
        /// </summary>
        public string DefaultProperty => "Value";
    }
}

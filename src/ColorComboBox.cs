/*
 * Turns the standard combo box into a flat drop-down list that paints itself. The constructor
 * switches on user painting and owner-drawn items. OnPaint draws the closed box (text area,
 * button, arrow and borders), and OnDrawItem draws each row of the open list. Mouse movement and
 * leaving update a hover flag that OnPaint reads to pick the button colour, and an open list
 * overrides it with the pressed colour. Handlers of ChangeEntryText can rewrite the text shown for
 * each item, both in the closed box and in the list, without changing the items themselves. The
 * style properties only store values, so a change shows at the next repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    public class ColorComboBox : ComboBox
    {
        /// <summary>
        /// Background of the highlighted row in the open list, used by OnDrawItem when the row's
        /// state includes Selected.
        /// </summary>
        [Browsable(true)]
        [Category("Style")]
        public Color SelectedColor
        {
            get => _SelectedColor;
            set => _SelectedColor = value;
        }

        [Browsable(true)]
        [Category("Style")]
        public Color ButtonColor
        {
            get => _ButtonColor;
            set => _ButtonColor = value;
        }

        [Browsable(true)]
        [Category("Style")]
        public Color ButtonArrowColor
        {
            get => _ButtonArrowColor;
            set => _ButtonArrowColor = value;
        }

        [Browsable(true)]
        [Category("Style")]
        public Color BorderColor
        {
            get => _BorderColor;
            set => _BorderColor = value;
        }

        [Browsable(true)]
        [Category("Style")]
        public float BorderWidth
        {
            get => _BorderWidth;
            set => _BorderWidth = value;
        }

        [Browsable(true)]
        [Category("Style")]
        public Color ButtonHoverColor
        {
            get => _ButtonHoverColor;
            set => _ButtonHoverColor = value;
        }

        [Browsable(true)]
        [Category("Style")]
        public Color ButtonPressedColor
        {
            get => _ButtonPressedColor;
            set => _ButtonPressedColor = value;
        }

        /// <summary>
        /// Width in pixels of the button strip at the right edge. OnPaint and OnMouseMove both
        /// build the button rectangle from it, so the hover test matches what is drawn.
        /// </summary>
        [Browsable(true)]
        [Category("Style")]
        public int ButtonWidth
        {
            get => _ButtonWidth;
            set => _ButtonWidth = value;
        }

        /// <summary>
        /// Forwards to the base DrawMode; the constructor sets owner drawing through it.
        /// </summary>
        [Browsable(false)]
        [Category("Style")]
        private DrawMode DrawMode
        {
            get => base.DrawMode;
            set => base.DrawMode = value;
        }

        [Browsable(false)]
        [Category("Style")]
        private ComboBoxStyle DropDownStyle
        {
            get => base.DropDownStyle;
            set => base.DropDownStyle = value;
        }

        /// <summary>
        /// Hover flag for the button. OnMouseMove sets Hovered while the pointer is inside the
        /// button rectangle and None otherwise, OnMouseLeave resets it, and OnPaint reads it.
        /// </summary>
        private ButtonState ButtonState;

        private Color _SelectedColor = Color.Lime;
        private Color _ButtonColor = Color.FromArgb(35, 35, 35);
        private Color _ButtonArrowColor = Color.White;
        private Color _BorderColor = Color.White;
        private float _BorderWidth = 1f;
        private Color _ButtonHoverColor = Color.FromArgb(65, 65, 65);
        private Color _ButtonPressedColor = Color.Black;
        private int _ButtonWidth = 20;

        /// <summary>
        /// UserPaint sends the closed box to OnPaint instead of native rendering, and
        /// OwnerDrawVariable sends the list rows through OnDrawItem. DropDownList leaves no
        /// editable text box to paint around.
        /// </summary>
        public ColorComboBox()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.FixedHeight, false);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            DrawMode = DrawMode.OwnerDrawVariable;
            DropDownStyle = ComboBoxStyle.DropDownList;
            BackColor = Color.FromArgb(45, 45, 45);
            ForeColor = Color.White;
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
        }

        /// <summary>
        /// Returns the item at SelectedIndex, or an empty string when nothing is selected. The
        /// setter replaces the selected entry in Items with the new value and does nothing when
        /// SelectedIndex is negative.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return SelectedIndex >= 0 ? Items[SelectedIndex] : "";
            }
            set
            {
                if (SelectedIndex >= 0)
                    Items[SelectedIndex] = value;
            }
        }

        /// <summary>
        /// Same lookup and replacement as SelectedItem.
        /// </summary>
        public object SelectedValue
        {
            get
            {
                return SelectedIndex >= 0 ? Items[SelectedIndex] : "";
            }
            set
            {
                if (SelectedIndex >= 0)
                    Items[SelectedIndex] = value;
            }
        }

        /// <summary>
        /// Like SelectedItem, but returns the entry's ToString text; an assigned string replaces
        /// the entry itself.
        /// </summary>
        public string SelectedText
        {
            get
            {
                return SelectedIndex >= 0 ? Items[SelectedIndex].ToString() : "";
            }
            set
            {
                if (SelectedIndex >= 0)
                    Items[SelectedIndex] = value;
            }
        }

        /// <summary>
        /// Example with Width 120, Height 24 and ButtonWidth 20: the button spans x 100 to 119, the
        /// text area is the first 100 pixels, and the outline rectangle is 119 by 23.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle controlRect = new Rectangle(0, 0, Width, Height);
            Rectangle buttonRect = new Rectangle(Width - ButtonWidth, 0, ButtonWidth, Height);
            RectangleF textRect = new RectangleF(0, 0, Width - ButtonWidth, Height);

            // DrawRectangle paints one pixel past the given width and height, so shrinking by one
            // keeps the right and bottom border lines inside the control. The clamp avoids
            // negative sizes on a zero-sized control.
            controlRect.Width -= 1;
            if (controlRect.Width < 0)
                controlRect.Width = 0;

            controlRect.Height -= 1;
            if (controlRect.Height < 0)
                controlRect.Height = 0;

            using (SolidBrush brush = new SolidBrush(BackColor)) e.Graphics.FillRectangle(brush, textRect);

            Color buttonBackColorBrush = ButtonColor;

            if (ButtonState == ButtonState.Hovered)
                buttonBackColorBrush = ButtonHoverColor;

            // Checked after hover, so an open list shows the pressed colour even while the pointer
            // is over the button.
            if (DroppedDown)
                buttonBackColorBrush = ButtonPressedColor;

            using (SolidBrush brush = new SolidBrush(buttonBackColorBrush)) e.Graphics.FillRectangle(brush, buttonRect);

            if (SelectedIndex >= 0)
            {
                string text = Items[SelectedIndex].ToString();

                // The multicast event is invoked as a function, so with several handlers only the
                // last handler's return value is kept.
                if (ChangeEntryText != null)
                    text = ChangeEntryText?.Invoke(text);

                SizeF textSize = e.Graphics.MeasureString(text, Font);
                // Centres the text vertically and reuses that offset as the left inset. With
                // Height 24 and a string 15 pixels tall, Y and X are both 4.5.
                textRect.Y = (textRect.Height - textSize.Height) / 2;
                textRect.X = textRect.Y;
                using (SolidBrush brush = new SolidBrush(ForeColor)) e.Graphics.DrawString(text, Font, brush, textRect);
            }


            // The arrow font is created on every paint and disposed after the glyph is drawn. The
            // extra 2 pixels move the glyph slightly below exact centre.
            Font arrowFont = new Font("Courier New", 8, FontStyle.Regular);
            SizeF arrowSize = e.Graphics.MeasureString("▼", arrowFont);

            RectangleF arrowRect = new RectangleF
            {
                X = buttonRect.X + ((buttonRect.Width - arrowSize.Width) / 2),
                Y = buttonRect.Y + ((buttonRect.Height - arrowSize.Height) / 2) + 2,
                Width = arrowSize.Width,
                Height = arrowSize.Height
            };

            using (SolidBrush brush = new SolidBrush(ButtonArrowColor)) e.Graphics.DrawString("▼", arrowFont, brush, arrowRect);
            arrowFont.Dispose();

            //Outline
            using (Pen pen = new Pen(BorderColor, BorderWidth)) e.Graphics.DrawRectangle(pen, buttonRect);
            using (Pen pen = new Pen(BorderColor, BorderWidth)) e.Graphics.DrawRectangle(pen, controlRect);
        }

        /// <summary>
        /// Clears hover and repaints at once, so the button drops its hover colour when the pointer
        /// leaves.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            ButtonState = ButtonState.None;
            Refresh();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Rectangle controlRect = new Rectangle(0, 0, Width, Height);
            Rectangle buttonRect = new Rectangle(Width - ButtonWidth, 0, ButtonWidth, Height);

            // Hit test relative to the button's top-left corner, inclusive on every edge. With
            // Width 120 and ButtonWidth 20, a pointer at X 105 gives mouseX 5 and counts as
            // hovered.
            int mouseX = e.X - buttonRect.X;
            int mouseY = e.Y - buttonRect.Y;

            ButtonState = mouseX >= 0 && mouseY >= 0 && mouseX <= buttonRect.Width && mouseY <= buttonRect.Height
                ? ButtonState.Hovered
                : ButtonState.None;

            // Repaints synchronously on every mouse move, even when the hover state did not
            // change.
            Refresh();
            base.OnMouseMove(e);
        }

        /// <summary>
        /// OnPaint fills the text area and button itself, so no separate background erase is done.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //do nothing
        }

        /// <summary>
        /// Fills the row before checking the index, so a row whose index lies outside Items still
        /// gets a background.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Color backgroundColorBrush=this.BackColor;

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                backgroundColorBrush = SelectedColor;

            Color textBackColor = backgroundColorBrush;
            using (SolidBrush brush = new SolidBrush(backgroundColorBrush)) e.Graphics.FillRectangle(brush, e.Bounds);

            Rectangle textRect = e.Bounds;

            if (e.Index < 0 || e.Index >= Items.Count)
                return;

            string text = Items[e.Index].ToString();

            if (ChangeEntryText != null)
                text = ChangeEntryText?.Invoke(text);

            SizeF textSize = e.Graphics.MeasureString(text, Font);
            // Centres the text in the row. Text taller than a row at the top of the list could
            // push Y below zero, and the clamp stops that.
            textRect.Y += (int)((textRect.Height - textSize.Height) / 2);

            if (textRect.Y < 0)
                textRect.Y = 0;

            using (SolidBrush brush = new SolidBrush(ForeColor)) e.Graphics.DrawString(text, Font, brush, textRect);
        }

        /// <summary>
        /// Text transform applied at display time in OnPaint and OnDrawItem; the stored items stay
        /// unchanged.
        /// </summary>
        public event ChangeEntryTextDelegate ChangeEntryText = null;
        public delegate string ChangeEntryTextDelegate(string prev);
    }
}

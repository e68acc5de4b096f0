/*
 * Builds a window with a custom-drawn title bar and border on a borderless WinForms form, which
 * can switch back to the native frame through OldVersion. The mouse handlers act as a small state
 * machine. OnMouseMove hit-tests the pointer while no drag is active and stores the region in
 * locationPart. OnMouseDown records the starting pointer, location and size and chooses Move or
 * Resize from that region. Later moves apply the drag until OnMouseUp clears it. OnPaintBackground
 * draws the frame, icon and title into a bitmap, and the Resize handler keeps ClientContainer
 * inside the frame that GetFormRectangle computes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    public class FormBorder : Form
    {
        /// <summary>
        /// Drag mode shared by the mouse handlers: NONE means moves only hit-test, while Move and
        /// Resize mean a drag started by OnMouseDown is in progress.
        /// </summary>
        private enum MouseAction
        {
            NONE,
            Move,
            Resize
        }

        /// <summary>
        /// Region under the pointer as found by the hit test in OnMouseMove. Corner values combine
        /// two edges so the resize code can change width and height together.
        /// </summary>
        private enum LocationPart
        {
            Header,
            Left,
            Right,
            Top,
            Bottom,
            LeftTop,
            TopRight,
            RightBottom,
            BottomLeft,
            NONE
        }

        private float _HeaderHeight = 30;
        private float _BorderWidth = 5;
        private Color _BorderColor = Color.FromArgb(25, 25, 25);
        private Color _BorderLineColor = Color.Blue;
        private bool _OldVersion = false;
        /// <summary>
        /// Set to Move or Resize in OnMouseDown and reset to NONE in OnMouseUp; OnMouseMove
        /// branches on it.
        /// </summary>
        private MouseAction mouseAction = MouseAction.NONE;
        /// <summary>
        /// Written only by the hit test while mouseAction is NONE, so during a drag it keeps the
        /// region where the drag began.
        /// </summary>
        private LocationPart locationPart = LocationPart.NONE;
        /// <summary>
        /// Guards against a second LockWindowUpdate call while a lock is already held.
        /// </summary>
        bool isLocked = false;

        private IContainer components = null;

        public bool OldVersion
        {
            get { return _OldVersion; }
            // Switches between the native Sizable frame and the custom frame. For the native frame
            // the panel fills the form and the three custom buttons are hidden and disabled.
            // Clearing PaintTempStorage drops the cached frame bitmap.
            set
            {
                _OldVersion = value;

                base.FormBorderStyle = _OldVersion ? 
                    System.Windows.Forms.FormBorderStyle.Sizable : System.Windows.Forms.FormBorderStyle.None;

                this.ClientContainer.Dock = _OldVersion ? DockStyle.Fill : DockStyle.None;
                this.ClientContainer.Location = _OldVersion ? new Point(0, 0) : Point.Round(GetFormRectangle().Location);
                this.ClientContainer.Size = _OldVersion ? this.Size : Size.Round(GetFormRectangle().Size);

                this.maxb.Enabled = !_OldVersion;
                this.maxb.Visible = !_OldVersion;

                this.minb.Enabled = !_OldVersion;
                this.minb.Visible = !_OldVersion;

                this.closeButton1.Enabled = !_OldVersion;
                this.closeButton1.Visible = !_OldVersion;

                this.PaintTempStorage = null;
                this.Refresh();
                this.Invalidate();
                this.Validate();
            }
        }

        MaximizeButton maxb;
        MinimizeButton minb;
        FormButton closeButton1;
        public Panel ClientContainer;

        /// <summary>
        /// Pointer position in client coordinates at mouse down; the Move and right/bottom resize
        /// paths measure from it.
        /// </summary>
        Point DownLocationMouse;
        /// <summary>
        /// Form position in screen coordinates at mouse down; the left/top resize paths use it with
        /// Cursor.Position.
        /// </summary>
        Point DownLocationForm;
        Size DownSizeForm;

        internal Image PaintTempStorage = null;
        internal Image ThisAsImage = null;

        /// <summary>
        /// The three caption buttons are laid out right to left from the close button with 3 px
        /// gaps. With defaults (header 30, border 5) each button is 20x20. On a 552-wide form,
        /// close sits at x = 552-20-5-2 = 525, y = 7, maximize at 502 and minimize at 479.
        /// </summary>
        public FormBorder()
        {
            // OptimizedDoubleBuffer reduces flicker while the frame is redrawn during drags.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();

            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.BackColor = Color.FromArgb(45, 45, 45);
            this.ForeColor = Color.White;

            this.closeButton1.ForeColor = Color.Red;
            this.closeButton1.Size = Size.Round(new SizeF(HeaderHeight - BorderWidth * 2, HeaderHeight - BorderWidth * 2));
            this.closeButton1.Location = new Point(this.Width - this.closeButton1.Width - (int)BorderWidth - 2, (int)BorderWidth + 2);

            maxb = new MaximizeButton();
            maxb.Click += Maxb_Click;
            maxb.Size = closeButton1.Size;
            maxb.Location = new Point(closeButton1.Location.X - maxb.Width - 3, closeButton1.Location.Y);
            this.Controls.Add(maxb);

            minb = new MinimizeButton();
            minb.Click += Minb_Click;
            minb.Size = closeButton1.Size;
            minb.Location = new Point(maxb.Location.X - minb.Width - 3, closeButton1.Location.Y);
            this.Controls.Add(minb);

            // ClientContainer is meant to hold the caller's content inside the drawn frame. It
            // takes the form's colours so it blends with the background painted around it.
            ClientContainer = new Panel();
            ClientContainer.Location = Point.Round(GetFormRectangle().Location);
            ClientContainer.Size = Size.Round(GetFormRectangle().Size);
            ClientContainer.BackColor = this.BackColor;
            ClientContainer.ForeColor = this.ForeColor;
            this.Controls.Add(ClientContainer);
        }

        /// <summary>
        /// Returns the client area inside the border and header. On a 552x399 form with defaults
        /// this gives x = 6, y = 31, width = 552-3-10 = 539 and height = 399-38 = 361.
        /// </summary>
        private RectangleF GetFormRectangle()
        {
            return new RectangleF(
                BorderWidth + 1,
                HeaderHeight + 1,
                this.Width - 3 - BorderWidth * 2,
                this.Height - (HeaderHeight + BorderWidth + 3));
        }

        #region Windows API

        [System.Runtime.InteropServices.DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn
                 (int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool LockWindowUpdate(IntPtr hWndLock);
        #endregion

        #region Lockieren der Aktualisierung

        /// <summary>
        /// LockWindowUpdate with the form handle stops its repainting until it is called again with
        /// IntPtr.Zero. The flag keeps Lock and Unlock paired.
        /// </summary>
        private void LockWindow()
        {
            if (!isLocked)
            {
                isLocked = true;
                LockWindowUpdate(this.Handle);
            }
        }

        /// <summary>
        /// Refresh runs even when no lock was held, so each drag step ends with a synchronous
        /// repaint.
        /// </summary>
        private void UnlockWindow()
        {
            if (isLocked)
            {
                isLocked = false;
                LockWindowUpdate(IntPtr.Zero);
            }
            this.Refresh();
        }

        #endregion

        #region OnMouseMove

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // With the native frame the system handles moving and resizing, so only the base event
            // is raised.
            if (_OldVersion)
            {
                base.OnMouseMove(e);
            }
            else
            {
                switch (mouseAction)
                {
                    // The form moves by the pointer's offset from the point where the drag began.
                    // For example, a press at (100,10) and a pointer now at (110,15) moves a form
                    // at (200,300) to (210,305). Because the form follows the pointer, e stays
                    // close to DownLocationMouse.
                    case MouseAction.Move:
                        LockWindow();
                        this.Location = new Point(e.X + this.Location.X - DownLocationMouse.X, e.Y + this.Location.Y - DownLocationMouse.Y);
                        UnlockWindow();
                        break;
                    case MouseAction.Resize:
                        LockWindow();
                        switch (locationPart)
                        {
                            // Left-edge resizes use screen coordinates, because the form's own
                            // origin moves. With a starting width of 500, a starting left of 200
                            // and the cursor at screen x 180, the width becomes 520 and the left
                            // edge 180.
                            case LocationPart.Left:
                            case LocationPart.LeftTop:
                            case LocationPart.BottomLeft:
                                this.Width = DownSizeForm.Width + DownLocationForm.X - Cursor.Position.X;
                                this.Location = new Point(Cursor.Position.X, this.Location.Y);
                                this.Invalidate();
                                break;
                            // Right-edge resizes add the client-space pointer delta to the
                            // starting width. For example, a press at x 498 and a move to 520 turn
                            // a width of 500 into 522.
                            case LocationPart.Right:
                            case LocationPart.RightBottom:
                            case LocationPart.TopRight:
                                this.Width = DownSizeForm.Width + (e.X - DownLocationMouse.X);
                                this.Invalidate();
                                break;
                        }
                        // Width and height are handled in separate switches so that each corner
                        // changes both dimensions.
                        switch (locationPart)
                        {
                            // Same approach as the left edge, using the starting top and the
                            // cursor's screen y.
                            case LocationPart.Top:
                            case LocationPart.LeftTop:
                            case LocationPart.TopRight:
                                this.Height = DownSizeForm.Height + DownLocationForm.Y - Cursor.Position.Y;
                                this.Location = new Point(this.Location.X, Cursor.Position.Y);
                                this.Invalidate();
                                break;
                            case LocationPart.Bottom:
                            case LocationPart.RightBottom:
                            case LocationPart.BottomLeft:
                                this.Height = DownSizeForm.Height + (e.Y - DownLocationMouse.Y);
                                this.Invalidate();
                                break;
                        }
                        UnlockWindow();
                        break;
                    // Idle hit test. Corners are checked before edges and edges before the header,
                    // so overlapping strips resolve to the most specific region. Each edge strip
                    // is BorderWidth+1 pixels wide. When Resizeable is false every edge test
                    // fails, and the header starts at y 0 so the top strip also drags the window.
                    default:
                        RectangleF headerLocation = new RectangleF(0, BorderWidth, this.Width, HeaderHeight);
                        if (!Resizeable) headerLocation = new RectangleF(0, 0, this.Width, HeaderHeight);
                        RectangleF leftLocation = new RectangleF(0, 0, BorderWidth + 1, this.Height);
                        RectangleF rightLocation = new RectangleF(this.Width - BorderWidth, 0, BorderWidth + 1, this.Height);
                        RectangleF topLocation = new RectangleF(0, 0, this.Width, BorderWidth + 1);
                        RectangleF bottomLocation = new RectangleF(0, this.Height - BorderWidth, this.Width, BorderWidth + 1);

                        bool inHeader = headerLocation.Contains(e.Location);
                        bool inLeft = leftLocation.Contains(e.Location);
                        bool inRight = rightLocation.Contains(e.Location);
                        bool inTop = topLocation.Contains(e.Location);
                        bool inBottom = bottomLocation.Contains(e.Location);

                        if (inLeft && inTop && Resizeable) locationPart = LocationPart.LeftTop;
                        else if (inTop && inRight && Resizeable) locationPart = LocationPart.TopRight;
                        else if (inRight && inBottom && Resizeable) locationPart = LocationPart.RightBottom;
                        else if (inBottom && inLeft && Resizeable) locationPart = LocationPart.BottomLeft;
                        else if (inLeft && Resizeable) locationPart = LocationPart.Left;
                        else if (inTop && Resizeable) locationPart = LocationPart.Top;
                        else if (inRight && Resizeable) locationPart = LocationPart.Right;
                        else if (inBottom && Resizeable) locationPart = LocationPart.Bottom;
                        else if (inHeader) locationPart = LocationPart.Header;
                        else locationPart = LocationPart.NONE;

                        // Header has no case, so the cursor stays as it was over the title bar.
                        switch (locationPart)
                        {
                            case LocationPart.NONE:
                                Cursor.Current = Cursors.Arrow;
                                break;
                            case LocationPart.LeftTop:
                            case LocationPart.RightBottom:
                                Cursor.Current = Cursors.SizeNWSE;
                                break;
                            case LocationPart.TopRight:
                            case LocationPart.BottomLeft:
                                Cursor.Current = Cursors.SizeNESW;
                                break;
                            case LocationPart.Top:
                            case LocationPart.Bottom:
                                Cursor.Current = Cursors.SizeNS;
                                break;
                            case LocationPart.Left:
                            case LocationPart.Right:
                                Cursor.Current = Cursors.SizeWE;
                                break;
                        }
                        base.OnMouseMove(e);
                        break;
                }
            }
        }

        /// <summary>
        /// InControls returns true when p falls in any child of c, using InControl, which tests a
        /// control's Bounds and then its descendants recursively.
        /// </summary>
        private bool InControls(Control c, Point p)
        {
            foreach (Control i in c.Controls)
            {
                if (this.InControl(i, p)) return true;
            }
            return false;
        }

        private bool InControl(Control c, Point p)
        {
            if (c.Bounds.Contains(p)) return true;
            else
            {
                foreach (Control i in c.Controls)
                {
                    if (this.InControl(i, p)) return true;
                }
                return false;
            }
        }

        #endregion

        #region OnMouseDown

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_OldVersion)
            {
                base.OnMouseDown(e);
            }
            else
            {
                // The start values are captured only when no drag is active, so a second press
                // during a drag keeps the original origin.
                if (mouseAction == MouseAction.NONE)
                {
                    DownLocationMouse = e.Location;
                    DownLocationForm = this.Location;
                    DownSizeForm = this.Size;

                }
                switch (locationPart)
                {
                    case LocationPart.Header:
                        {
                            // Pressing the header of a maximized window first restores it through
                            // the maximize button's handler, then starts a move.
                            if (this.WindowState == FormWindowState.Maximized)
                            {
                                Maxb_Click(null, e);
                            }
                            mouseAction = MouseAction.Move;
                        }
                        break;
                    case LocationPart.Left:
                    case LocationPart.Right:
                    case LocationPart.Top:
                    case LocationPart.Bottom:
                    case LocationPart.LeftTop:
                    case LocationPart.TopRight:
                    case LocationPart.RightBottom:
                    case LocationPart.BottomLeft:
                        {
                            mouseAction = MouseAction.Resize;
                        }
                        break;
                }
                base.OnMouseDown(e);
            }
        }

        #endregion

        #region OnMouseUp

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (_OldVersion)
            {
                base.OnMouseUp(e);
            }
            else
            {
                // Releasing any button ends the drag, and the next move goes back to hit-testing.
                if (mouseAction != MouseAction.NONE) mouseAction = MouseAction.NONE;
                base.OnMouseUp(e);
            }
        }

        #endregion

        /// <summary>
        /// Toggles between Maximized and Normal and sets the button's glyph state to the action the
        /// next click will perform.
        /// </summary>
        private void Maxb_Click(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
                maxb.ButtonState = MaximizeButton.State.Maximize;
            }
            else
            {
                this.WindowState = FormWindowState.Maximized;
                maxb.ButtonState = MaximizeButton.State.Restore;
            }

            this.Invalidate();
        }

        private void Minb_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
            this.Invalidate();
        }

        /// <summary>
        /// The setter only stores the value. Nothing is repositioned or repainted until the next
        /// paint or Resize.
        /// </summary>
        public float HeaderHeight
        {
            get { return _HeaderHeight; }
            set { _HeaderHeight = value; }
        }

        public float BorderWidth
        {
            get { return _BorderWidth; }
            set { _BorderWidth = value; }
        }

        public Color BorderColor
        {
            get { return _BorderColor; }
            set { _BorderColor = value; }
        }

        public Color BorderLineColor
        {
            get { return _BorderLineColor; }
            set { _BorderLineColor = value; }
        }

        /// <summary>
        /// The frame is composed off-screen and then copied to the screen in one DrawImage call.
        /// The layers are: a transparent fill, BorderLineColor over the clip area, BorderColor
        /// inset by one pixel (leaving a one-pixel line), and BackColor over the client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (_OldVersion)
            {
                base.OnPaintBackground(e);
            }
            else
            {

                Image prev = PaintTempStorage;

                Bitmap bmp = new Bitmap(this.Width, this.Height);
                Graphics g = Graphics.FromImage(bmp);
                using (SolidBrush brush = new SolidBrush(Color.Transparent)) g.FillRectangle(brush, new Rectangle(0, 0, this.Width, this.Height));
                using (SolidBrush brush = new SolidBrush(BorderLineColor)) g.FillRectangle(brush, e.ClipRectangle);
                try
                {
                    Rectangle mainRectangle = new Rectangle(1, 1, this.Width - 2, this.Height - 2);
                    Rectangle secRectangle = new Rectangle((int)BorderWidth + 1, (int)HeaderHeight + 1, (int)(this.Width - (BorderWidth * 2 + 2)), (int)(this.Height - (BorderWidth + HeaderHeight + 2)));
                    using (SolidBrush brush = new SolidBrush(BorderColor)) g.FillRectangle(brush, mainRectangle);
                    using (SolidBrush brush = new SolidBrush(this.BackColor)) g.FillRectangle(brush, secRectangle);
                }
                catch { }
                using (SolidBrush brush = new SolidBrush(this.BackColor)) g.FillRectangle(brush, GetFormRectangle());

                // The icon is a square of side HeaderHeight - 2*BorderWidth at (BorderWidth+1,
                // BorderWidth+1), which is (6,6,20,20) with defaults. The form's Icon is used, or
                // a resource image when Icon is null.
                Icon ico = Icon;
                if (ico == null) ico = AlleLix.ControlCollection.Properties.Resources.form_100x1001;
                Rectangle r = new Rectangle((int)BorderWidth + 1, (int)BorderWidth + 1, (int)HeaderHeight - (int)(BorderWidth * 2), (int)HeaderHeight - (int)(BorderWidth * 2));
                g.DrawIcon(ico, r);
                SizeF titleSize = g.MeasureString(Text, this.Font);
                // The title starts 3 px right of the icon and is centred vertically in the header,
                // shifted by half the border. With header 30, border 5 and text 13 high, y = 15 -
                // 6.5 + 2.5 + 0.5 = 11.5.
                RectangleF textSize = new RectangleF(r.X + r.Width + 3, HeaderHeight / 2 - titleSize.Height / 2 + BorderWidth / 2 + 0.5F, titleSize.Width, titleSize.Height);
                using (SolidBrush brush = new SolidBrush(this.ForeColor)) g.DrawString(Text, this.Font, brush, textSize);
                g.Dispose();

                // The caption buttons are re-anchored to the current width here, in the same
                // right-to-left order and spacing as in the constructor.
                if (!(closeButton1.Location.X == this.Width - this.closeButton1.Width - 2))
                {
                    this.closeButton1.Location = new Point(this.Width - this.closeButton1.Width - (int)BorderWidth - 2, (int)BorderWidth + 2);
                    this.maxb.Location = new Point(closeButton1.Location.X - maxb.Width - 3, closeButton1.Location.Y);
                    this.minb.Location = new Point(maxb.Location.X - minb.Width - 3, closeButton1.Location.Y);
                }

                e.Graphics.DrawImage(bmp, 0, 0);

                // When IsEquals reports that the new bitmap differs from the previous one, the old
                // image is disposed and the new one is kept as both PaintTempStorage and
                // ThisAsImage. Otherwise the new bitmap is disposed.
                if (!prev.IsEquals(bmp))
                {
                    if (PaintTempStorage != null) PaintTempStorage.Dispose();
                    PaintTempStorage = bmp;
                    ThisAsImage = PaintTempStorage;
                }
                else
                {
                    bmp.Dispose();
                }
            }
        }

        /// <summary>
        /// Garantiert den Rahmenstyl dieses Fensters
        /// </summary>
        public new FormBorderStyle FormBorderStyle
        {
            // Hides the inherited property with a get-only version, so callers can read the border
            // style but only OldVersion changes it.
            get { return base.FormBorderStyle; }
        }

        /// <summary>
        /// Setzt den Titel für dieses Fenster
        /// </summary>
        public new string Text
        {
            get { return base.Text; }
            // The title is drawn by OnPaintBackground rather than by the system frame, so changing
            // it must invalidate the form.
            set
            {
                base.Text = value;
                this.Invalidate();
            }
        }

        private bool _Resizeable = true;

        /// <summary>
        /// Read only by the hit test in OnMouseMove. When false, no edge or corner region is
        /// reported, so dragging can move the window but not resize it.
        /// </summary>
        public bool Resizeable
        {
            get { return _Resizeable; }
            set { _Resizeable = value; }
        }

        /// <summary>
        /// Keeps ClientContainer matched to GetFormRectangle after each size change. The null check
        /// covers any Resize raised after InitializeComponent attaches this handler and before the
        /// constructor creates the panel.
        /// </summary>
        private void FormBorder_Resize(object sender, EventArgs e)
        {
            if (_OldVersion)
            {

            } else if (this.ClientContainer != null)
            {
                this.ClientContainer.Location = Point.Round(GetFormRectangle().Location);
                this.ClientContainer.Size = Size.Round(GetFormRectangle().Size);
            }
        }

        private void closeButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Disposes the designer component container when disposing is true, then lets the base
        /// Form release the window and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. It creates the close button with a zoomed background image from
        /// resources, sets the initial client size and a borderless style, and wires the Resize
        /// handler used for the panel layout.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormBorder));
            this.closeButton1 = new FormButton();
            this.SuspendLayout();
            // 
            // closeButton1
            // 
            this.closeButton1.BackColor = Color.Transparent;
            this.closeButton1.BackgroundImage = ((Image)(resources.GetObject("closeButton1.BackgroundImage")));
            this.closeButton1.BackgroundImageLayout = ImageLayout.Zoom;
            this.closeButton1.Location = new Point(514, 12);
            this.closeButton1.Name = "closeButton1";
            this.closeButton1.Size = new Size(26, 26);
            this.closeButton1.TabIndex = 0;
            this.closeButton1.Click += new EventHandler(this.closeButton1_Click);
            // 
            // FormBorder
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(552, 399);
            this.Controls.Add(this.closeButton1);
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormBorder";
            this.Text = "FormBorder";
            this.Resize += new EventHandler(this.FormBorder_Resize);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Draws a ring-shaped progress indicator: a gradient arc whose sweep is Value/Maximum of a full
 * circle, around a dark inner disc that can hold an image and the percentage as text. Each
 * appearance property stores its value and calls Invalidate, so OnPaint rebuilds the whole picture
 * in an offscreen bitmap, can turn it gray, and copies it to the screen in one step. The resize
 * handlers keep the control square. When Animate is on, a Forms timer moves the arc's start angle
 * by AnimationStep on each tick and wraps it within ±180 degrees. The Safe getters and setters use
 * Invoke to run on the control's thread when called from another thread.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{

    public class CircularProgressBar : Control
    {

        /// <summary>
        /// Current progress. The setter only enforces an upper bound. Values below zero are stored
        /// as given.
        /// </summary>
        private long _Value;

        private _ProgressShape ProgressShapeVal;
        public long Value
        {
            get { return _Value; }
            set
            {
                // For example, with Maximum 100, setting 150 stores 100.
                if (value > _Maximum)
                    value = _Maximum;
                _Value = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Kept at 1 or more because OnPaint divides by it for both the arc sweep and the
        /// percentage text. Lowering it does not re-clamp a larger _Value that is already stored.
        /// </summary>
        private long _Maximum = 100L;
        public long Maximum
        {
            get { return _Maximum; }
            set
            {
                if (value < 1L)
                    value = 1L;
                _Maximum = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Start color of the arc's gradient. ProgressColor2 is the end color, and the gradient
        /// runs ForwardDiagonal across the client rectangle.
        /// </summary>
        private Color _ProgressColor1 = Color.FromArgb(92, 92, 92);
        public Color ProgressColor1
        {
            get { return _ProgressColor1; }
            set
            {
                _ProgressColor1 = value;
                Invalidate();
            }
        }

        private Color _ProgressColor2 = Color.FromArgb(92, 92, 92);
        public Color ProgressColor2
        {
            get { return _ProgressColor2; }
            set
            {
                _ProgressColor2 = value;
                Invalidate();
            }
        }

        public _ProgressShape ProgressShape
        {
            get { return ProgressShapeVal; }
            set
            {
                ProgressShapeVal = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Both handlers call SetStandardSize. Changing Size there re-enters them, and on that
        /// second pass width and height are already equal.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            SetStandardSize();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetStandardSize();
        }

        protected override void OnPaintBackground(PaintEventArgs p)
        {
            base.OnPaintBackground(p);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }


        protected bool _Animate = false;
        private float _AnimationStep = 1f;

        private bool animationrunning = false;

        /// <summary>
        /// A Forms timer, so Tick normally runs on the UI thread. It only runs while Animate is
        /// true.
        /// </summary>
        Timer rotater = new Timer();

        public CircularProgressBar()
        {
            // The default size is 130x130 and the size can never go below 100x100. DoubleBuffered
            // also cuts flicker on the real control surface.
            Size = new Size(130, 130);
            Font = new Font("Segoe UI", 15f);
            MinimumSize = new Size(100, 100);
            DoubleBuffered = true;
            rotater.Tick += Rotater_Tick;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) rotater.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Start angle in degrees for DrawArc. GDI+ measures angles clockwise from the positive x
        /// axis, so -90 is the top. _DefAngle is where a stopped animation returns to.
        /// </summary>
        private float _Angle = -90;
        private float _DefAngle = -90;

        private void Rotater_Tick(object sender, EventArgs e)
        {
            float angle = GetAngleSafe();
            float step = GetAnimationStepSafe();

            // Wraps before stepping. With step 1, an angle of 180 becomes -180 and then -179. A
            // negative step works the same way at the other end: -180 becomes 180 and then 179.
            if (angle >= 180)
                angle = -180;
            else if (angle <= -180f)
                angle = 180f;
            angle += step;
            SetAngleSafe(angle);
        }
        public int AnimationInterval
        {
            get => rotater.Interval;
            // In milliseconds, passed straight to the timer.
            set => rotater.Interval = value;
        }

        public bool Animate
        {
            get { return _Animate; }
            set
            {
                // After this block, _Animate matches whichever timer call last succeeded. If Start
                // throws, the timer is stopped and the flag is cleared. If Stop throws, the timer
                // is started again and the flag is set.
                _Animate = value;
                if (_Animate)
                {
                    try
                    {
                        rotater.Start();
                    }
                    catch
                    {
                        try
                        {
                            rotater.Stop();
                            _Animate = false;
                        }
                        catch
                        {
                            _Animate = true;
                        }
                    }
                }
                else
                {
                    try
                    {
                        rotater.Stop();
                    }
                    catch
                    {
                        try
                        {
                            rotater.Start();
                            _Animate = true;
                        }
                        catch
                        {
                            _Animate = false;
                        }
                    }
                }

                if (!_Animate)
                {
                    // Writes the field directly. The Invalidate below repaints the arc at its
                    // resting position.
                    _Angle = _DefAngle;
                }

                Invalidate();
            }
        }
        public float AnimationStep
        {
            get => _AnimationStep;
            set => _AnimationStep = value;
        }
        /// <summary>
        /// Off the UI thread, Invoke runs this method again on the control's thread and blocks
        /// until it returns the value.
        /// </summary>
        protected float GetAnimationStepSafe()
        {
            if (InvokeRequired)
            {
                return (float)Invoke(new System.Func<float>(() => { return GetAnimationStepSafe(); }));
            }
            else
            {
                return AnimationStep;
            }
        }

        /// <summary>
        /// Takes the larger side, so 130x100 becomes 130x130. Together with MinimumSize, the
        /// control stays square and at least 100 pixels per side.
        /// </summary>
        private void SetStandardSize()
        {
            int v = Math.Max(Width, Height);

            Size = new Size(v, v);
        }

        public void Increment(int Val)
        {
            // Goes through Value, so the clamp applies. Value 95 plus Increment(10) with Maximum
            // 100 gives 100.
            Value = _Value + Val;
        }

        public void Decrement(int Val)
        {
            // Writes the backing field directly, bypassing the Value setter, and then repaints.
            _Value -= Val;
            Invalidate();
        }

        public enum _ProgressShape
        {
            Round,
            Flat
        }

        public float Angle
        {
            get => _Angle;
            set
            {
                _Angle = value;
                // Invalidate(true) also invalidates any child controls.
                Invalidate(true);
            }
        }
        protected void SetAngleSafe(float value)
        {
            if (InvokeRequired)
            {
                // MethodInvoker re-runs the setter on the UI thread. Invoke waits until the new
                // angle has been applied.
                Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    SetAngleSafe(value);
                }));
            }
            else
            {
                Angle = value;
                Invalidate(true);
            }
        }
        protected float GetAngleSafe()
        {
            if (InvokeRequired)
            {
                return (float)Invoke(new System.Func<float>(() => { return GetAngleSafe(); } ));
            }
            else
            {
                return Angle;
            }
        }

        System.Drawing.Image _Image = null;
        private bool _ShowText = true;
        private bool _InvertCircle = false;
        public System.Drawing.Image Image
        {
            get => _Image; 
            set
            {
                _Image = value;
                Invalidate(true);
            }
        }
        public bool ShowText
        {
            get => _ShowText;
            set
            {
                _ShowText = value;
                Invalidate(true);
            }
        }
        /// <summary>
        /// When true, OnPaint moves the arc's start angle according to InvertType.
        /// </summary>
        public bool InvertCircle
        {
            get => _InvertCircle;
            set
            {
                _InvertCircle = value;
                Invalidate();
            }
        }
        _InvertType __InvertType = _InvertType.Addition;
        public _InvertType InvertType
        {
            get => __InvertType;
            set
            {
                __InvertType = value;
                Invalidate();
            }
        }
        bool _GrayedOut = false;
        public bool GrayedOut
        {
            get => _GrayedOut;
            set
            {
                _GrayedOut = value;
                Invalidate();
            }
        }
        public enum _InvertType
        {
            Diagonal,
            Linear,
            Addition
        }
        /// <summary>
        /// Replaces each pixel with the integer mean of its channels, for example (90,120,150)
        /// becomes 120. The bitmap is changed in place and the same instance is returned. FromArgb
        /// with three arguments gives full alpha.
        /// </summary>
        protected System.Drawing.Bitmap GrayScale(Bitmap Bmp)
        {
            int rgb;
            Color c;

            for (int y = 0; y < Bmp.Height; y++)
                for (int x = 0; x < Bmp.Width; x++)
                {
                    c = Bmp.GetPixel(x, y);
                    rgb = (int)((c.R + c.G + c.B) / 3);
                    Bmp.SetPixel(x, y, Color.FromArgb(rgb, rgb, rgb));
                }
            return Bmp;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // All drawing goes to this bitmap of the control's size first. The screen then
            // receives only one DrawImage call.
            using (System.Drawing.Bitmap Bitmap = new System.Drawing.Bitmap(Width, Height))
            {
                using (Graphics Graphics = Graphics.FromImage(Bitmap))
                {
                    Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    Graphics.Clear(BackColor);
                    System.Drawing.Bitmap SourceImage;

                    using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, _ProgressColor1, _ProgressColor2, LinearGradientMode.ForwardDiagonal))
                    {
                        using (Pen pen = new Pen(brush, 14))
                        {
                            switch (ProgressShapeVal)
                            {
                                case _ProgressShape.Round:
                                    pen.StartCap = LineCap.Round;
                                    pen.EndCap = LineCap.Round;
                                    break;
                                case _ProgressShape.Flat:
                                    pen.StartCap = LineCap.Flat;
                                    pen.EndCap = LineCap.Flat;
                                    break;
                            }

                            // Arc sweep in degrees. Value 25 with Maximum 100 gives 90.
                            double ProgressVal = (double)360 / _Maximum * _Value;
                            
                            double angle = _Angle;
                            // Using _Angle -90 and a sweep of 90 as the example: Diagonal starts
                            // at 90, so the arc is mirrored through the center. Linear starts at 0
                            // and ends at the bottom. Addition starts at -180 and ends at -90, so
                            // the arc grows counterclockwise from the start angle.
                            if (InvertCircle)
                            {
                                if (InvertType == _InvertType.Diagonal)

                                {
                                    angle += 180;
                                }
                                if (InvertType == _InvertType.Linear)

                                {
                                    angle += 180;
                                    angle -= ProgressVal;
                                }
                                if (InvertType == _InvertType.Addition)

                                {
                                    angle -= ProgressVal;
                                }
                            }
                            // The bounding box is inset 18 pixels and is 37 pixels smaller than
                            // the control, which keeps the 14-pixel pen inside the bitmap. Start
                            // and sweep are rounded to whole degrees.
                            Graphics.DrawArc(pen, 18, 18, Width - 35 - 2, Height - 35 - 2, (int)Math.Round( angle), (int)Math.Round( ProgressVal));

                        }
                    }

                    // Both gradient colors are the same, so this fills the disc with one solid
                    // color. The disc is inset 24 pixels, inside the arc.
                    using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, ColorTranslator.FromHtml("#343434"), ColorTranslator.FromHtml("#343434"), LinearGradientMode.Vertical))
                    {
                        int X = Width - 48 - 1;
                        int Y = Height - 48 - 1;
                        int X1 = 24;
                        int Y1 = 24;
                        Graphics.FillEllipse(brush, X1, Y1, X, Y);
                        if (Image !=null)
                        {
                            // The image is sized to the square inscribed in the disc, with side
                            // X/√2. For Width 130, X is 81 and the side is about 57.3 pixels,
                            // centered on X1 + X/2.
                            double hyp = Math.Pow(X, 2) / 2;
                            double w = Math.Sqrt( hyp);
                            double hyp1 = Math.Pow( Y, 2) / 2;
                            double h = Math.Sqrt(hyp1);
                            RectangleF r = new RectangleF(X1 + X / 2 - (float)w / 2, Y1 + Y / 2 - (float)h / 2, (float)w, (float)h);
                            Graphics.DrawImage(Image, r);
                        }
                    }




                    if (ShowText)
                    {
                        // The percentage is rounded by Convert.ToInt32, which rounds halves to
                        // even. Value 37 with Maximum 200 gives 18.5, shown as 18. The text is
                        // centered using its measured size.
                        SizeF MS = Graphics.MeasureString(Convert.ToString(Convert.ToInt32((float)_Value / (float)_Maximum * 100f)), Font);
                        Graphics.DrawString(Convert.ToString(Convert.ToInt32((float)_Value / (float)_Maximum * 100f)), Font, Brushes.White, Convert.ToInt32(Width / 2 - MS.Width / 2f), Convert.ToInt32(Height / 2 - MS.Height / 2f));
                    }
                    SourceImage = Bitmap;
                    // Turns the finished offscreen bitmap gray in place, just before it is copied
                    // to the screen.
                    if (GrayedOut)
                        SourceImage = GrayScale(SourceImage);
                    e.Graphics.DrawImage(SourceImage, 0, 0);

                    Graphics.Dispose();
                    Bitmap.Dispose();
                    SourceImage.Dispose();
                }
            }
        }




    }
}

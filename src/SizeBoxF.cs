namespace AlleLix.ControlCollection
{
    /// <summary>
    /// A TextBox-Like Control in which a SizeF can be written in
    /// </summary>
    public class SizeBoxF : PointBoxF, IObjectFormControl
    {
        /// <summary>
        /// Width and height are stored as the point's X and Y; only the displayed letters change.
        /// </summary>
        public SizeBoxF() : base()
        {
            XLetter = 'W';
            YLetter = 'H';
        }

        public SizeBoxF(System.Drawing.Color ForeColor, System.Drawing.Color BackColor) : base(ForeColor, BackColor)
        {
            XLetter = 'W';
            YLetter = 'H';
        }
        /// <summary>
        /// Name of the Default Property of this Control
        /// </summary>
        public new string DefaultProperty => "Value";
        /// <summary>
        /// The current Value of the SizeBoxF
        /// </summary>
        public new System.Drawing.SizeF Value
        {
            get
            {
                // The base point maps to the size as X to Width and Y to Height.
                return new System.Drawing.SizeF(base.Value.X, base.Value.Y);
            }
            set
            {
                base.Value = new System.Drawing.PointF(value.Width, value.Height);
            }
        }
    }
}

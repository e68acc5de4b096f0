namespace AlleLix.ControlCollection
{
    /// <summary>
    /// A TextBox-Like Control in which a Size can be written in
    /// </summary>
    public class SizeBox : SizeBoxF
    {
        /// <summary>
        /// Both constructors pass straight to SizeBoxF, so the W and H letters come from there.
        /// </summary>
        public SizeBox() : base() { }
        public SizeBox(System.Drawing.Color ForeColor, System.Drawing.Color BackColor) : base(ForeColor, BackColor) { }
        /// <summary>
        /// The current Value of the SizeBox
        /// </summary>
        public new System.Drawing.Size Value
        {
            get
            {
                // Size.Round rounds to the nearest whole number, so 2.5 can become 2 or 3 under
                // banker's rounding.
                return System.Drawing.Size.Round(base.Value);
            }
            set
            {
                base.Value = value;
            }
        }
    }
}

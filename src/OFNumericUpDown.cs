/*
 * Numeric up-down used as an ObjectForm editor, bound through Value and drawn with a single fixed
 * border.
 */
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    public class OFNumericUpDown : NumericUpDown,IObjectFormControl
    {
        public string DefaultProperty { get { return "Value"; } }

        public OFNumericUpDown() : base()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }
        /// <summary>
        /// Chains to the parameterless constructor, so the border is set before the colors.
        /// </summary>
        public OFNumericUpDown(System.Drawing.Color ForeColor, System.Drawing.Color BackColor) : this()
        {
            this.ForeColor = ForeColor;
            this.BackColor = BackColor;
        }
    }
}

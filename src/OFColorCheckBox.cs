/*
 * Check box used as an ObjectForm editor; a field row that names no control property binds its
 * Checked value, and the second constructor also sets its colors.
 */
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    public class OFColorCheckBox : ColorCheckBox,IObjectFormControl 
    {
        public string DefaultProperty { get { return "Checked"; } }

        public OFColorCheckBox(System.Drawing.Color ForeColor,System.Drawing.Color BackColor) : this()
        {
            this.ForeColor = ForeColor;
            this.BackColor = BackColor;
        }
        public OFColorCheckBox() { }
    }
}

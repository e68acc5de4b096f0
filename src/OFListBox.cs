/*
 * List box used as an ObjectForm editor, bound through OFItems. Reading copies the items into a
 * new object array, and writing replaces all items with the given ones.
 */
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    public class OFListBox<T> : ListBox,IObjectFormControl 
    {
        public string DefaultProperty { get { return "OFItems"; } }

        public OFListBox() : base()
        {
            // With IntegralHeight off, the list box can take any height the table cell gives it
            // instead of snapping to whole rows.
            IntegralHeight = false;
        }
        public OFListBox(System.Drawing.Color ForeColor, System.Drawing.Color BackColor) : this()
        {
            this.ForeColor = ForeColor;
            this.BackColor = BackColor;
        }
        public object[] OFItems { get {
                object[] o = new object[Items.Count];
                for (int i = 0; i < Items.Count; i++) o[i] = Items[i];
                return o;
            }
            set {
                // Clearing first means the list afterwards holds exactly the given elements, in
                // their order.
                Items.Clear();
                foreach (object obj in value) {
                    Items.Add(obj);
                }
            }
        }
    }
}

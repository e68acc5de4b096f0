/*
 * Combo box used as an ObjectForm editor, bound through OFSelectedText, which returns the selected
 * item, or an empty string when nothing is selected.
 */
using System;
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    public class OFColorComboBox : ColorComboBox,IObjectFormControl 
    {
        public string DefaultProperty { get { return "OFSelectedText"; } }
        public object OFSelectedText { get
            { if (SelectedIndex < 0) return ""; else return Items[SelectedIndex]; }
            set { foreach(object o in Items)
                {
                    if(o.Equals(value))
                    {
                        SelectedIndex = Items.IndexOf(o);
                        return;
                    }
                }
                // If no item equals the value, the first item is selected instead; an empty list
                // keeps its current selection.
                if (Items.Count > 0) SelectedIndex = 0;
            } 
        }
    }
}

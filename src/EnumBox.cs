using System;

namespace AlleLix.ControlCollection
{
    /// <summary>
    /// A ColorComboBox that lists every value of an enum, the given value selected
    /// </summary>
    public class EnumBox : ColorComboBox
    {
        public EnumBox(Enum value)
        {
            foreach (object o in Enum.GetValues(value.GetType()))
            {
                Items.Add(o);
            }
            SelectedIndex = Items.IndexOf(value);
        }
    }
}

/*
 * Integer-point variant of PointBoxF: Value is rounded from the base PointF on read, so (1.6, 2.4)
 * reads as (2, 2).
 */
using System.Drawing;

namespace AlleLix.ControlCollection
{
    public class PointBox : PointBoxF
    {
        public new Point Value { get
            {return Point.Round(base.Value); }
            set { base.Value = value; }
        }

        public PointBox() : base() { }
        public PointBox(System.Drawing.Color ForeColor, System.Drawing.Color BackColor) : base(ForeColor, BackColor) { }
    }
}

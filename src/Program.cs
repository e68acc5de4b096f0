/*
 * Test entry point: builds a FormBorder, adds an EnumBox to its ClientContainer and runs the
 * message loop, and the EnumBox's clicks flip OldVersion through the static field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlleLix.ControlCollection
{
    /// <summary>
    /// Class for testing the interface
    /// </summary>
    static class Program
    {
        static FormBorder fb;
        /// <summary>
        /// Visual Studio Start Method
        /// </summary>
        [STAThread]
        static void Main()
        {
            fb = new FormBorder();

            EnumBox cb = new EnumBox(Extensions.PointLocation.Bottom);
            cb.Click += Ccb_Click;
            fb.ClientContainer.Controls.Add(cb);
            Application.Run(fb);
            // Runs only after Application.Run returns, once the main window has closed.
            var C  = ColorInputBox.Show("xxx", "ooo");
        }

        private static void Ccb_Click(object sender, EventArgs e)
        {
            fb.OldVersion = !fb.OldVersion;
        }
    }
}

namespace AlleLix.ControlCollection
{
    using System.Drawing;
    using System.Windows.Forms;
    /// <summary>
    /// Message box in the collection's dark theme. Returns the pressed button.
    /// </summary>
    public class ColorMessageBox
    {
        /// <summary>
        /// The largest dialog; a longer message scrolls inside it.
        /// </summary>
        public static Size DialogMaxSize = new Size(600, 400);
        /// <summary>
        /// The smallest dialog; it leaves room for the widest three-button row.
        /// </summary>
        public static Size DialogMinSize = new Size(250, 100);

        public delegate string ChangeButtonTextDelegate(string text);
        /// <summary>
        /// Rewrites each button text before it is shown, e.g. to translate it.
        /// </summary>
        public static event ChangeButtonTextDelegate ChangeButtonText;

        public static DialogResult Show(string text) => Show(text, "MessageBox", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static DialogResult Show(string text, string caption) => Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => Show(text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        /// <summary>
        /// Measures the text at DialogMaxSize, less the 10 px side margins and the 38 px button
        /// row, and builds the dialog at the size found, kept within DialogMinSize.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            var panel = new Size(DialogMaxSize.Width - 10, DialogMaxSize.Height - 38);
            var lblSize = TextRenderer.MeasureText(text, SystemFonts.DefaultFont, panel, TextFormatFlags.WordBreak);
            int width = lblSize.Width < panel.Width ? lblSize.Width + 10 : DialogMaxSize.Width;
            int height = lblSize.Height < panel.Height ? lblSize.Height + 38 : DialogMaxSize.Height;
            if (width < DialogMinSize.Width) width = DialogMinSize.Width;
            if (height < DialogMinSize.Height) height = DialogMinSize.Height;
            return Show(text, caption, buttons, icon, defaultButton, new Size(width, height));
        }

        private static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, Size size)
        {
            var form = new Form();
            form.Setup();
            form.Text = caption;
            form.ClientSize = size;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            var pnlMessage = new Panel();
            pnlMessage.Setup();
            pnlMessage.Size = new Size(size.Width - 10, size.Height - 38);
            pnlMessage.AutoScroll = true;
            pnlMessage.Location = new Point(5, 5);
            form.Controls.Add(pnlMessage);
            var font = SystemFonts.DefaultFont;
            var lblText = new Label();
            lblText.Setup();
            lblText.Text = text;
            lblText.AutoSize = false;
            lblText.Width = pnlMessage.Width;
            lblText.Height = TextRenderer.MeasureText(text, font, pnlMessage.Size, TextFormatFlags.WordBreak).Height;
            if (lblText.Height < pnlMessage.Height) lblText.Height = pnlMessage.Height;
            pnlMessage.Controls.Add(lblText);
            if (pnlMessage.VerticalScroll.Enabled) lblText.Width = pnlMessage.Width - SystemInformation.VerticalScrollBarWidth;

            switch (icon)
            {
                case MessageBoxIcon.Asterisk:
                    form.Icon = SystemIcons.Asterisk;
                    break;
                case MessageBoxIcon.Error:
                    form.Icon = SystemIcons.Error;
                    break;
                case MessageBoxIcon.Warning:
                    form.Icon = SystemIcons.Exclamation;
                    break;
                case MessageBoxIcon.Question:
                    form.Icon = SystemIcons.Question;
                    break;
            }

            // Button1 sits at the right edge, the last button of a set at the left edge and the
            // middle one of three in the centre, as in ColorInputBox.
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.Cancel, DialogResult.No }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Retry, DialogResult.Ignore, DialogResult.Abort }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            for (int i = 0; i < results.Length; i++)
            {
                var result = results[i];
                var btnText = result.ToString();
                if (ChangeButtonText != null) btnText = ChangeButtonText(btnText);
                var width = TextRenderer.MeasureText(btnText, font).Width + 15;
                int x = i == 0 ? size.Width - (width + 5) : i == results.Length - 1 ? 5 : (size.Width - width) / 2;
                var btn = new Button();
                btn.Setup(btnText, (obj, e) =>
                {
                    form.DialogResult = result;
                    form.Close();
                }, new Point(x, size.Height - 28), new Size(width, 23), font);
                form.Controls.Add(btn);
                // MessageBoxDefaultButton counts in steps of 256: Button1 is 0, Button2 256. The
                // default button also takes the focus, so that Return reaches it.
                if ((int)defaultButton / 256 == i)
                {
                    form.AcceptButton = btn;
                    form.ActiveControl = btn;
                }
            }
            var pressed = form.ShowDialog();
            form.Dispose();
            return pressed;
        }
    }
}

/*
 * Shows a modal input dialog and returns the pressed button's DialogResult paired with the text
 * box's final text. The dialog has a scrolling panel holding the wrapped prompt, a single-line
 * text box under it that starts with a given value, and a row of buttons. The public overloads
 * fill in defaults and end at the six-argument Show. That Show measures the prompt on a throwaway
 * form at DialogMaxSize, shrinks the size to fit, clamps it to DialogMinSize and hands it to the
 * private Show. The private Show builds the real form at that size, picks the icon and adds
 * buttons whose captions pass through the static ChangeButtonText event, then blocks in
 * ShowDialog.
 */
namespace AlleLix.ControlCollection
{
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    /// <summary>
    /// Its members are static and hide the inherited ones with new, so a call through
    /// ColorInputBox.Show resolves here and returns the typed text along with the result, while the
    /// size limits DialogMaxSize and DialogMinSize come from ColorMessageBox.
    /// </summary>
    public class ColorInputBox : ColorMessageBox
    {
        /// <summary>
        /// Each shorter overload forwards to the six-argument one, filling in an empty starting
        /// value, the caption "MessageBox", a lone OK button, no icon and the first button as
        /// default.
        /// </summary>
        public static new KeyValuePair<DialogResult, string> Show(string text) => Show(text, "", "MessageBox", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static new KeyValuePair<DialogResult, string> Show(string text, string @default) => Show(text, @default, "MessageBox", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static new KeyValuePair<DialogResult, string> Show(string text, string @default, string caption) => Show(text, @default, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static new KeyValuePair<DialogResult, string> Show(string text, string @default, string caption, MessageBoxButtons buttons) => Show(text, @default, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        public static new KeyValuePair<DialogResult, string> Show(string text, string @default, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => Show(text, @default, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        /// <summary>
        /// Works out the client size before any dialog is shown, so the real form is built only
        /// once and at its final size.
        /// </summary>
        public static new KeyValuePair<DialogResult, string> Show(string text, string @default, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            #region Auto Find Size
            // This form is never shown; it only gives the panel the largest size the dialog may
            // take, 10 pixels narrower and 38 shorter, the same margins the real layout keeps
            // around the panel and the button row.
            var form = new Form();
            form.Setup();
            form.Text = caption;
            form.ClientSize = DialogMaxSize;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            var pnlMessage = new Panel();
            pnlMessage.Setup();
            pnlMessage.Size = new Size(form.ClientSize.Width - 10, form.ClientSize.Height - 38);
            pnlMessage.AutoScroll = true;
            pnlMessage.Location = new Point(5, 5);
            form.Controls.Add(pnlMessage);
            var lblText = new Label();
            lblText.Setup();
            lblText.Text = text;
            lblText.AutoSize = false;
            var font = SystemFonts.DefaultFont;
            // The measurement is bounded by the panel and breaks words, so long text wraps to the
            // panel width rather than growing one wide line.
            var lblSize = TextRenderer.MeasureText(text, font, new Size(pnlMessage.Width, pnlMessage.Height), TextFormatFlags.WordBreak);
            // A styled text box is created only to read its height, which is added to the measured
            // text height because the real dialog stacks the text box under the prompt.
            var txt = new TextBox();
            txt.Setup();
            txt.BorderStyle = BorderStyle.FixedSingle;
            lblSize.Height += txt.Height;
            int width_new = lblSize.Width, height_new = lblSize.Height;
            // If the text fills the panel in either direction, that side keeps the measuring
            // form's full client size. The panel then scrolls instead of the dialog growing.
            int height = form.ClientSize.Height, width = form.ClientSize.Width;
            // Example: a prompt measured at 200 by 40 with a 20-pixel text box gives height_new
            // 60; if the panel is larger, the client size becomes 210 by 98, and the private Show
            // then derives a panel of 200 by 98 - 20 - 38 = 40, exactly the prompt's height.
            if (width_new < pnlMessage.Width) width = width_new + 10;
            if (height_new < pnlMessage.Height) height = height_new + 38;
            // Disposing the form also disposes the panel it contains; the label and the text box
            // were never added to it, so they are disposed on their own.
            form.Dispose();
            lblText.Dispose();
            txt.Dispose();
            #endregion
            // The minimum is applied after the fit, so even a one-word prompt gets a dialog at
            // least as large as DialogMinSize in each direction.
            if (width < DialogMinSize.Width) width = DialogMinSize.Width;
            if (height < DialogMinSize.Height) height = DialogMinSize.Height;
            return Show(text, @default, caption, buttons, icon, defaultButton, new Size(width, height));
        }
        private static KeyValuePair<DialogResult, string> Show(string text, string @default, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, Size size)
        {

            #region Init local

            // The text box is made first because its height decides how much of the form the panel
            // may use; its width matches the panel's, both 10 less than the client width, and with
            // the panel's 5-pixel offset the two line up.
            var txt = new TextBox();
            txt.Setup();
            txt.Text = @default;
            txt.BorderStyle = BorderStyle.FixedSingle;
            txt.Width = size.Width - 10;

            var form = new Form();
            form.Setup();
            form.Text = caption;
            form.ClientSize = size;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            var pnlMessage = new Panel();
            pnlMessage.Setup();
            // The panel gets the client height minus the text box and 38 pixels, which leaves room
            // for the margins and for the button row placed at ClientSize.Height - 28.
            pnlMessage.Size = new Size(form.ClientSize.Width - 10, form.ClientSize.Height - txt.Height - 38);
            pnlMessage.AutoScroll = true;
            pnlMessage.Location = new Point(5, 5);
            form.Controls.Add(pnlMessage);
            var lblText = new Label();
            lblText.Setup();
            lblText.Text = text;
            lblText.AutoSize = false;
            var font = SystemFonts.DefaultFont;
            // The prompt is measured against the same panel width as in the sizing pass, so it
            // wraps at the same points that decided the form size.
            var lblSize = TextRenderer.MeasureText(text, font, new Size(pnlMessage.Width, pnlMessage.Height), TextFormatFlags.WordBreak);
            lblText.Width = pnlMessage.Width;
            lblText.Height = lblSize.Height;
            // The label is never shorter than the panel, so it fills the visible area; when the
            // text is taller, the label overflows the panel and AutoScroll gives the panel a
            // vertical scroll bar.
            if (lblText.Height < pnlMessage.Height) lblText.Height = pnlMessage.Height;
            lblText.TextAlign = ContentAlignment.TopLeft;
            pnlMessage.Controls.Add(lblText);
            // The text box is placed from the panel's rectangle with GetPoint and added to the
            // form rather than the panel, so it stays in view while the prompt scrolls.
            txt.Location = new Rectangle(pnlMessage.Location, pnlMessage.Size).GetPoint(Extensions.PointLocation.Bottom);
            form.Controls.Add(txt);
            var scrollV = pnlMessage.VerticalScroll;
            // When the panel scrolls vertically, the label is narrowed by the scroll bar's width
            // so its text is not drawn underneath the bar.
            if (scrollV.Enabled)
            {
                lblText.Width = pnlMessage.Width - SystemInformation.VerticalScrollBarWidth;
            }

            #endregion

            #region update icon

            // Hand and Stop share Error's enum value and Information shares Asterisk's, so they
            // land in the same cases; None and any other value leave form.Icon unchanged here.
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

            #endregion

            // Adding an identity handler when nobody has subscribed keeps the calls below from
            // throwing. Because the event is static, that handler stays for later dialogs; a
            // multicast delegate returns its last handler's result, so a handler added afterwards
            // still decides the text.
            if (ChangeButtonText == null) ChangeButtonText += buttonText => buttonText;
            // Button1 is always the rightmost, at ClientSize.Width minus its width minus 5;
            // Button2 sits at x 5 when there are two buttons and in the centre when there are
            // three, and Button3 sits at x 5. A defaultButton with no matching button sets no
            // AcceptButton, and an unlisted buttons value adds no buttons at all.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    /* Size txtSize to textSize */
                    var btnOk = new Button();
                    var txtOk = "OK";
                    // The caption passes through the event before it is measured, so the button is
                    // sized to the renamed text; for example, text measured at 20 pixels gives a
                    // 35-pixel button at ClientSize.Width - 40, 23 pixels high.
                    txtOk = ChangeButtonText(txtOk);
                    var size_txtOk = TextRenderer.MeasureText(txtOk, font);
                    var width_txtOk = size_txtOk.Width + 15;
                    btnOk.Setup(txtOk, (obj, e) =>
                    {
                        // Setting DialogResult on the form is what makes ShowDialog return this
                        // value to the caller.
                        form.DialogResult = DialogResult.OK;
                        form.Close();
                    }, new Point(form.ClientSize.Width - (width_txtOk + 5), form.ClientSize.Height - 28), new Size(width_txtOk, 23), font);
                    form.Controls.Add(btnOk);
                    if (defaultButton == MessageBoxDefaultButton.Button1)
                    {
                        form.AcceptButton = btnOk;
                    }
                    break;
                case MessageBoxButtons.OKCancel:
                    /* Size txtSize to textSize */
                    var btnOk2 = new Button();
                    var txtOk2 = "OK";
                    txtOk2 = ChangeButtonText(txtOk2);
                    var size_txtOk2 = TextRenderer.MeasureText(txtOk2, font);
                    var width_txtOk2 = size_txtOk2.Width + 15;
                    btnOk2.Setup(txtOk2, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.OK;
                        form.Close();
                    }, new Point(form.ClientSize.Width - (width_txtOk2 + 5), form.ClientSize.Height - 28), new Size(width_txtOk2, 23), font);
                    form.Controls.Add(btnOk2);
                    // The OK button on the right is Button1 and Cancel on the left is Button2,
                    // matching the order of the enum's name.
                    if (defaultButton == MessageBoxDefaultButton.Button1)
                    {
                        form.AcceptButton = btnOk2;
                    }
                    /* Size txtSize to textSize */
                    var btnCancel2 = new Button();
                    var txtCancel2 = "Cancel";
                    txtCancel2 = ChangeButtonText(txtCancel2);
                    var size_txtCancel2 = TextRenderer.MeasureText(txtCancel2, font);
                    var width_txtCancel2 = size_txtCancel2.Width + 15;
                    btnCancel2.Setup(txtCancel2, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.Cancel;
                        form.Close();
                    }, new Point(5, form.ClientSize.Height - 28), new Size(width_txtCancel2, 23), font);
                    form.Controls.Add(btnCancel2);
                    if (defaultButton == MessageBoxDefaultButton.Button2)
                    {
                        form.AcceptButton = btnCancel2;
                    }
                    break;
                case MessageBoxButtons.RetryCancel:
                    /* Size txtSize to textSize */
                    var btnRetry = new Button();
                    var txtRetry = "Retry";
                    txtRetry = ChangeButtonText(txtRetry);
                    var size_txtRetry = TextRenderer.MeasureText(txtRetry, font);
                    var width_txtRetry = size_txtRetry.Width + 15;
                    btnRetry.Setup(txtRetry, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.Retry;
                        form.Close();
                    }, new Point(form.ClientSize.Width - (width_txtRetry + 5), form.ClientSize.Height - 28), new Size(width_txtRetry, 23), font);
                    form.Controls.Add(btnRetry);
                    if (defaultButton == MessageBoxDefaultButton.Button1)
                    {
                        form.AcceptButton = btnRetry;
                    }
                    /* Size txtSize to textSize */
                    var btnCancel3 = new Button();
                    var txtCancel3 = "Cancel";
                    txtCancel3 = ChangeButtonText(txtCancel3);
                    var size_txtCancel3 = TextRenderer.MeasureText(txtCancel3, font);
                    var width_txtCancel3 = size_txtCancel3.Width + 15;
                    btnCancel3.Setup(txtCancel3, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.Cancel;
                        form.Close();
                    }, new Point(5, form.ClientSize.Height - 28), new Size(width_txtCancel3, 23), font);
                    form.Controls.Add(btnCancel3);
                    if (defaultButton == MessageBoxDefaultButton.Button2)
                    {
                        form.AcceptButton = btnCancel3;
                    }
                    break;
                // In this case No on the left is Button2, while in YesNoCancel the left-hand No is
                // Button3.
                case MessageBoxButtons.YesNo:
                    /* Size txtSize to textSize */
                    var btnYes2 = new Button();
                    var txtYes2 = "Yes";
                    txtYes2 = ChangeButtonText(txtYes2);
                    var size_txtYes2 = TextRenderer.MeasureText(txtYes2, font);
                    var width_txtYes2 = size_txtYes2.Width + 15;
                    btnYes2.Setup(txtYes2, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.Yes;
                        form.Close();
                    }, new Point(form.ClientSize.Width - (width_txtYes2 + 5), form.ClientSize.Height - 28), new Size(width_txtYes2, 23), font);
                    form.Controls.Add(btnYes2);
                    if (defaultButton == MessageBoxDefaultButton.Button1)
                    {
                        form.AcceptButton = btnYes2;
                    }
                    /* Size txtSize to textSize */
                    var btnNo2 = new Button();
                    var txtNo2 = "No";
                    txtNo2 = ChangeButtonText(txtNo2);
                    var size_txtNo2 = TextRenderer.MeasureText(txtNo2, font);
                    var width_txtNo2 = size_txtNo2.Width + 15;
                    btnNo2.Setup(txtNo2, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.No;
                        form.Close();
                    }, new Point(5, form.ClientSize.Height - 28), new Size(width_txtNo2, 23), font);
                    form.Controls.Add(btnNo2);
                    if (defaultButton == MessageBoxDefaultButton.Button2)
                    {
                        form.AcceptButton = btnNo2;
                    }
                    break;
                case MessageBoxButtons.YesNoCancel:
                    /* Size txtSize to textSize */
                    var btnYes3 = new Button();
                    var txtYes3 = "Yes";
                    txtYes3 = ChangeButtonText(txtYes3);
                    var size_txtYes3 = TextRenderer.MeasureText(txtYes3, font);
                    var width_txtYes3 = size_txtYes3.Width + 15;
                    btnYes3.Setup(txtYes3, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.Yes;
                        form.Close();
                    }, new Point(form.ClientSize.Width - (width_txtYes3 + 5), form.ClientSize.Height - 28), new Size(width_txtYes3, 23), font);
                    form.Controls.Add(btnYes3);
                    if (defaultButton == MessageBoxDefaultButton.Button1)
                    {
                        form.AcceptButton = btnYes3;
                    }
                    /* Size txtSize to textSize */
                    var btnCancel = new Button();
                    var txtCancel = "Cancel";
                    txtCancel = ChangeButtonText(txtCancel);
                    var size_txtCancel = TextRenderer.MeasureText(txtCancel, font);
                    var width_txtCancel = size_txtCancel.Width + 15;
                    btnCancel.Setup(txtCancel, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.Cancel;
                        form.Close();
                    }, new Point((form.ClientSize.Width / 2) - ((width_txtCancel + 5) / 2), form.ClientSize.Height - 28), new Size(width_txtCancel, 23), font);
                    form.Controls.Add(btnCancel);
                    if (defaultButton == MessageBoxDefaultButton.Button2)
                    {
                        form.AcceptButton = btnCancel;
                    }
                    /* Size txtSize to textSize */
                    var btnNo3 = new Button();
                    var txtNo3 = "No";
                    txtNo3 = ChangeButtonText(txtNo3);
                    var size_txtNo3 = TextRenderer.MeasureText(txtNo3, font);
                    var width_txtNo3 = size_txtNo3.Width + 15;
                    btnNo3.Setup(txtNo3, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.No;
                        form.Close();
                    }, new Point(5, form.ClientSize.Height - 28), new Size(width_txtNo3, 23), font);
                    form.Controls.Add(btnNo3);
                    // Here the left-hand No is Button3 and the centred Cancel is Button2, so the
                    // default-button numbers run right to left, not in the order of the enum's
                    // name.
                    if (defaultButton == MessageBoxDefaultButton.Button3)
                    {
                        form.AcceptButton = btnNo3;
                    }
                    break;
                // The buttons run right to left against the enum's name: Retry on the right is
                // Button1, Ignore in the centre is Button2 and Abort on the left is Button3.
                case MessageBoxButtons.AbortRetryIgnore:
                    /* Size txtSize to textSize */
                    var btnRetry2 = new Button();
                    var txtRetry2 = "Retry";
                    txtRetry2 = ChangeButtonText(txtRetry2);
                    var size_txtRetry2 = TextRenderer.MeasureText(txtRetry2, font);
                    var width_txtRetry2 = size_txtRetry2.Width + 15;
                    btnRetry2.Setup(txtRetry2, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.Retry;
                        form.Close();
                    }, new Point(form.ClientSize.Width - (width_txtRetry2 + 5), form.ClientSize.Height - 28), new Size(width_txtRetry2, 23), font);
                    form.Controls.Add(btnRetry2);
                    if (defaultButton == MessageBoxDefaultButton.Button1)
                    {
                        form.AcceptButton = btnRetry2;
                    }
                    /* Size txtSize to textSize */
                    var btnIgnore = new Button();
                    var txtIgnore = "Ignore";
                    txtIgnore = ChangeButtonText(txtIgnore);
                    var size_txtIgnore = TextRenderer.MeasureText(txtIgnore, font);
                    var width_txtIgnore = size_txtIgnore.Width + 15;
                    btnIgnore.Setup(txtIgnore, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.Ignore;
                        form.Close();
                    }, new Point((form.ClientSize.Width / 2) - ((width_txtIgnore + 5) / 2), form.ClientSize.Height - 28), new Size(width_txtIgnore, 23), font);
                    form.Controls.Add(btnIgnore);
                    if (defaultButton == MessageBoxDefaultButton.Button2)
                    {
                        form.AcceptButton = btnIgnore;
                    }
                    /* Size txtSize to textSize */
                    var btnAbort = new Button();
                    var txtAbort = "Abort";
                    txtAbort = ChangeButtonText(txtAbort);
                    var size_txtAbort = TextRenderer.MeasureText(txtAbort, font);
                    var width_txtAbort = size_txtAbort.Width + 15;
                    btnAbort.Setup(txtAbort, (obj, e) =>
                    {
                        form.DialogResult = DialogResult.Abort;
                        form.Close();
                    }, new Point(5, form.ClientSize.Height - 28), new Size(width_txtAbort, 23), font);
                    form.Controls.Add(btnAbort);
                    if (defaultButton == MessageBoxDefaultButton.Button3)
                    {
                        form.AcceptButton = btnAbort;
                    }
                    break;
            }
            // The text box is selected before the modal loop starts, so it rather than a button is
            // the control chosen for input when the dialog opens.
            txt.Select();
            // Arguments are evaluated left to right, so txt.Text is read only after ShowDialog
            // returns and holds whatever the user left in the box. Closing with the title-bar
            // button makes ShowDialog return Cancel. The form is disposed only after that read.
            var result = new KeyValuePair<DialogResult, string>(form.ShowDialog(), txt.Text);
            form.Dispose();
            return result;
        }

        /// <summary>
        /// Declared with new, this static event is separate from the base class's event of the same
        /// name, so only handlers attached through ColorInputBox rename these buttons. Each handler
        /// receives the English caption and returns the text to display.
        /// </summary>
        public new static event ChangeButtonTextDelegate ChangeButtonText;
    }
}

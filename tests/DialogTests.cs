/*
 * Drives the message box and input box dialogs through Ui.WhenOpen. It is given a match on the
 * form caption and an action to run on the open form. The action reads the buttons and presses
 * one. The test then checks the returned result, the button order and texts, the default button,
 * the icon and the dialog's size.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlleLix.ControlCollection.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// The dialog's buttons from right to left, as Button1, Button2, Button3.
        /// </summary>
        static Button[] Buttons(Form dialog)
        {
            // ColorMessageBox puts the first result of a set at the right edge, so sorting by Left
            // descending returns the buttons in the order of its result array.
            return dialog.Controls.OfType<Button>().OrderByDescending(b => b.Left).ToArray();
        }

        [Fact]
        public void ColorMessageBoxReturnsThePressedButtonAndAcceptsTheDefaultOne()
        {
            string[] texts = null;
            string accepted = null, focused = null;
            Icon icon = null;
            Ui.WhenOpen(f => f.Text == "Caption", f =>
            {
                // For YesNoCancel the results are Yes, Cancel, No, so the third button from the
                // right is No. Button2 is 256, which divides to index 1, the Cancel button; it
                // must be both AcceptButton and active control.
                texts = Buttons(f).Select(b => b.Text).ToArray();
                accepted = ((Button)f.AcceptButton).Text;
                focused = f.ActiveControl.Text;
                icon = f.Icon;
                Buttons(f)[2].PerformClick();
            });

            var result = ColorMessageBox.Show("Message", "Caption", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            Assert.Equal(DialogResult.No, result);
            Assert.Equal(new[] { "Yes", "Cancel", "No" }, texts);
            Assert.Equal("Cancel", accepted);
            Assert.Equal("Cancel", focused);
            // Assert.Same requires the very SystemIcons.Question instance that the Question case
            // assigns.
            Assert.Same(SystemIcons.Question, icon);
        }

        [Fact]
        public void ColorMessageBoxButtonSetsAndChangeButtonText()
        {
            var sets = new[] { MessageBoxButtons.OK, MessageBoxButtons.OKCancel, MessageBoxButtons.RetryCancel, MessageBoxButtons.YesNo, MessageBoxButtons.AbortRetryIgnore };
            var expected = new[] { "<OK>", "<OK> <Cancel>", "<Retry> <Cancel>", "<Yes> <No>", "<Retry> <Ignore> <Abort>" };
            var results = new[] { DialogResult.OK, DialogResult.Cancel, DialogResult.Cancel, DialogResult.No, DialogResult.Abort };
            ColorMessageBox.ChangeButtonTextDelegate rewrite = t => "<" + t + ">";
            // The event is static, so the handler is removed in finally, which keeps it from
            // rewriting buttons in other tests.
            ColorMessageBox.ChangeButtonText += rewrite;
            try
            {
                for (int i = 0; i < sets.Length; i++)
                {
                    string texts = null;
                    Ui.WhenOpen(f => f.Text == "MessageBox", f =>
                    {
                        texts = string.Join(" ", Buttons(f).Select(b => b.Text));
                        // Last() is the left-most button, the last of each result array, so the
                        // sets return OK, Cancel, Cancel, No and Abort.
                        Buttons(f).Last().PerformClick();
                    });
                    Assert.Equal(results[i], ColorMessageBox.Show("Message", "MessageBox", sets[i]));
                    Assert.Equal(expected[i], texts);
                }
            }
            finally
            {
                ColorMessageBox.ChangeButtonText -= rewrite;
            }
        }

        [Fact]
        public void ColorMessageBoxSizeFollowsTheTextWithinMinimumAndMaximum()
        {
            Size shortText = Size.Empty, longText = Size.Empty;
            Ui.WhenOpen(f => f.Text == "Short", f => { shortText = f.ClientSize; f.Close(); });
            // One letter measures far below the minimum, so both sides are raised to
            // DialogMinSize, 250 x 100.
            ColorMessageBox.Show("a", "Short");
            Ui.WhenOpen(f => f.Text == "Long", f => { longText = f.ClientSize; f.Close(); });
            // Two thousand repeats overflow the 590 x 362 measuring area, so the height becomes
            // 400. The width is the measured line width plus 10, or 600 when the text fills 590
            // pixels. The test allows up to 40 pixels below the maximum.
            ColorMessageBox.Show(string.Join(" ", Enumerable.Repeat("many words", 2000)), "Long");

            Assert.Equal(ColorMessageBox.DialogMinSize, shortText);
            Assert.Equal(ColorMessageBox.DialogMaxSize.Height, longText.Height);
            Assert.InRange(longText.Width, ColorMessageBox.DialogMaxSize.Width - 40, ColorMessageBox.DialogMaxSize.Width);
        }

        [Fact]
        public void ColorInputBoxReturnsThePressedButtonAndTheText()
        {
            string start = null;
            Ui.WhenOpen(f => f.Text == "Caption", f =>
            {
                // The input box must hold a single TextBox, preset to the default text.
                var field = f.Controls.OfType<TextBox>().Single();
                start = field.Text;
                field.Text = "typed";
                Buttons(f).Last().PerformClick();
            });

            var result = ColorInputBox.Show("Question", "start", "Caption", MessageBoxButtons.OKCancel);

            Assert.Equal("start", start);
            // The left-most button is Cancel, and the result still pairs it with the typed text.
            Assert.Equal(DialogResult.Cancel, result.Key);
            Assert.Equal("typed", result.Value);
        }
    }
}

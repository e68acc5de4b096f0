/*
 * Runs the program's non-public Main end to end and drives it from timers. Ui.WhenOpen is armed
 * before Main enters its message loop, so its callback runs on that loop once the FormBorder is
 * visible. The callback reads the EnumBox, clicks it twice to toggle OldVersion and arms a second
 * watcher for a dialog with a text box. It then closes the form, and the captured values are
 * checked after Main returns.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace AlleLix.ControlCollection.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void ShowsFormBorderWhoseEnumBoxSwitchesOldVersionThenAsksWithColorInputBox()
        {
            bool? afterFirstClick = null, afterSecondClick = null;
            string question = null, answer = null, enumText = null;
            Ui.WhenOpen(f => f is FormBorder, f =>
            {
                var fb = (FormBorder)f;
                var box = fb.ClientContainer.Controls.OfType<EnumBox>().Single();
                enumText = box.SelectedText;
                Ui.Click(box);
                afterFirstClick = fb.OldVersion;
                Ui.Click(box);
                afterSecondClick = fb.OldVersion;
                // Armed before Close so that it is already ticking when the dialog opens; clicking
                // OK lets the loop end.
                Ui.WhenOpen(d => d.Controls.OfType<TextBox>().Any(), d =>
                {
                    question = d.Controls.OfType<Panel>().Single().Controls[0].Text;
                    answer = d.Controls.OfType<TextBox>().Single().Text;
                    d.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                });
                fb.Close();
            });

            typeof(FormBorder).Assembly.GetType("AlleLix.ControlCollection.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

            Assert.Equal("Bottom", enumText);
            Assert.True(afterFirstClick);
            Assert.False(afterSecondClick);
            Assert.Equal("xxx", question);
            Assert.Equal("ooo", answer);
        }
    }
}

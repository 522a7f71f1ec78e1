/*
 * Checks two UI library pieces: the message boxes, with and without a link, must return the
 * DialogResult of the button clicked, and ProgBar, used as IProgress<int>, must add reported steps
 * without passing its maximum.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Fenmelin.UI_Library;
using Xunit;

namespace RDE300iConfigMgr.Tests
{
    public class UILibraryTests
    {
        [Theory]
        [InlineData(false, "btnNo", DialogResult.No)]
        [InlineData(true, "btnYes", DialogResult.Yes)]
        public void MessageBoxReturnsTheButtonPressed(bool withLink, string button, DialogResult expected)
        {
            bool clicked = false;
            DialogResult result;
            // The Windows Forms timer ticks on the UI thread while Show runs its modal loop, so it
            // can click a button on the open box.
            using (var timer = new Timer { Interval = 300 })
            {
                // A box still open at the next tick is closed, so a dead button fails, not hangs.
                timer.Tick += (sender, e) =>
                {
                    // The box is taken to be the last open form.
                    Form box = Application.OpenForms.Cast<Form>().Last();
                    if (clicked)
                    {
                        box.Close();
                    }
                    else
                    {
                        ((Button)box.Controls[button]).PerformClick();
                    }
                    clicked = true;
                };
                timer.Start();
                // Show blocks until the box closes, and only then is the timer disposed.
                result = withLink
                    ? FenmelinMessageBoxLink.Show("Go on?", "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, "help", "https://example.invalid/")
                    : FenmelinMessageBox.Show("Go on?", "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            }
            Assert.Equal(expected, result);
        }

        [Fact]
        public void ProgBarReportsAddStepsUpToMax()
        {
            using (var bar = new ProgBar())
            {
                // Report adds to the current value, so set 2 followed by report 3 gives 5.
                IProgress<int> progress = bar;
                bar.setMax(10);
                bar.set(2);
                progress.Report(3);
                Assert.Equal(5, bar.Value);
                // Reporting 20 from 5 and one increment still leave 10, so neither passes the
                // maximum.
                progress.Report(20);
                bar.increment();
                Assert.Equal(10, bar.Value);
            }
        }
    }
}

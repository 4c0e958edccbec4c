/*
 * Tests the progress dialog's display gating, cancellation and automatic time estimate. xUnit
 * builds a new instance for every test, so each test gets its own dialog and disposes it
 * afterwards. SecondMessage reads the second message label directly by control name.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Vector.CANalyzer.Miscellaneous.Tests
{
    // Runs under an X display (xvfb-run), as the README's test command does.
    public class ProgressDialogTests : IDisposable
    {
        readonly ProgressDialog dialog = new ProgressDialog();

        public void Dispose()
        {
            dialog.Dispose();
        }

        string SecondMessage
        {
            get { return dialog.Controls["label2"].Text; }
        }

        [Fact]
        public void ReportProgressUpdatesTheDialogAndShowsItOnceBothThresholdsAreMet()
        {
            // A one-hour start delay keeps the dialog hidden while the bar and the second message
            // still update. Afterwards each threshold in turn is set to one hour, showing that
            // either alone keeps the dialog hidden.
            dialog.StartDelay = TimeSpan.FromHours(1);
            dialog.MinimumDisplayPeriod = TimeSpan.Zero;
            dialog.Start();

            Assert.False(dialog.ReportProgress(50, "half way"));
            Assert.Equal(50, dialog.Controls.OfType<ProgressBar>().Single().Value);
            Assert.Equal("half way", SecondMessage);
            Assert.False(dialog.Visible);

            dialog.StartDelay = TimeSpan.Zero;
            dialog.MinimumDisplayPeriod = TimeSpan.FromHours(1);
            dialog.ReportProgress(60, "more");
            Assert.False(dialog.Visible);

            dialog.MinimumDisplayPeriod = TimeSpan.Zero;
            // Both thresholds are now zero, so this report is the one that shows the dialog.
            dialog.ReportProgress(70, "most");
            Assert.True(dialog.Visible);

            dialog.Close();
            Assert.False(dialog.Visible);
        }

        [Fact]
        public void CancelButtonDisablesItselfAndMakesTheNextReportReturnTrue()
        {
            dialog.MinimumDisplayPeriod = TimeSpan.Zero;
            dialog.Start();
            Button cancel = dialog.Controls.OfType<Button>().Single();
            Assert.Equal("Cancel", cancel.Text);

            // The test expects the click to disable the button, so it cannot be clicked twice. The
            // next report must return true even though it passes new progress.
            cancel.PerformClick();

            Assert.False(cancel.Enabled);
            Assert.True(dialog.ReportProgress(10, "after cancel"));
            dialog.Close();
        }

        [Fact]
        public void AutoTimeWritesTheRemainingSecondsIntoTheSecondMessage()
        {
            dialog.AutoTime = true;
            DateTime before = DateTime.Now;
            dialog.Start();
            // Under AutoTime, Start leaves the second message empty. The format set afterwards is
            // the one used at report time, and it replaces the text passed to ReportProgress.
            Assert.Equal(string.Empty, SecondMessage);
            dialog.Message2 = "{0} s left";
            Thread.Sleep(1000);

            dialog.ReportProgress(25, "not shown");

            // 25 % done after at least one second: three times the elapsed time remains.
            int longest = (int)((DateTime.Now - before).TotalSeconds * 3);
            // Sleeping at least one second fixes the lower bound at 3. For example, 1.02 s elapsed
            // gives longest (int)3.06 = 3, so only 3 passes.
            Match match = Regex.Match(SecondMessage, @"^(\d+) s left$");
            Assert.True(match.Success, SecondMessage);
            Assert.InRange(int.Parse(match.Groups[1].Value), 3, longest);
        }
    }
}

using System;
using System.Windows.Forms;

namespace Vector.CANalyzer.Miscellaneous
{
    /// <summary>
    /// General usable dialog showing a progress bar plus two message fields.
    /// The progress bar is intended to display the progress of a certain
    /// operation.
    /// </summary>
    public partial class ProgressDialog : Form
    {
        #region Interface

        /// <summary>
        /// The period of time that must pass after Start is called before
        /// this dialog will appear.
        /// </summary>
        public TimeSpan StartDelay { get; set; }

        /// <summary>
        /// The minimum duration that the dialog must be displayed.
        /// </summary>
        public TimeSpan MinimumDisplayPeriod { get; set; }

        /// <summary>
        /// Whether the second message should be automatically calculated based
        /// on the time elapsed.
        /// </summary>
        public bool AutoTime { get; set; }

       
        public string Message1 { set { label1.Text = value; } }

       
        /// <summary>
        /// With AutoTime the value is kept as a format string for the remaining seconds and is not
        /// shown, so set AutoTime first.
        /// </summary>
        public string Message2 { set { if (!AutoTime) label2.Text = value; else timeMsg = value; } }

        
        public string CancelText { set { button1.Text = value; } }
  
        public void Start()
        {
            mStartTime = DateTime.Now;
            canceled = false;
            // With no start delay, 0 % is reported at once. Remaining time is then zero, so the
            // dialog shows only if MinimumDisplayPeriod is zero.
            if (StartDelay.Ticks == 0)
            {
                ReportProgress(0, string.Empty);
            }
        }

        /// <summary>
        /// Dismisses the dialog.
        /// </summary>
        public void Close()
        {
            // Only hides the window. Start can run the same instance again.
            if (Visible)
            {
                Visible = false;
            }
        }
        
        /// <summary>
        /// Apply progress changes to display.
        /// </summary>
        /// <param name="percent">Progress as a percentage.</param>
        /// <param name="message">String to display as secondary message.
        /// Only relevant if AutoTime is false.</param>
        /// <return>True if user requested cancelation.</return>
        public bool ReportProgress(int percent, string message)
        {
            // Determine elapsed and estimated time
            TimeSpan elapsedTime = DateTime.Now - mStartTime;
            // Extrapolates from the average time per percent: 10 s at 25 % gives 10 / 25 * 75 = 30
            // s. At 0 % it is zero to avoid dividing by zero. After a cancel, the next call
            // returns true before touching any control.
            TimeSpan remainingTime = (percent > 0) ?
                TimeSpan.FromTicks((long)((float)elapsedTime.Ticks / percent * (100 - percent))) :
                TimeSpan.Zero;

            // Stop report if user requested cancelation
            if (canceled) return true;

            // Update the progress bar and status message
            progressBar1.Value = percent;
            if (AutoTime)
            {
                // The seconds are truncated, so 29.9 s shows as 29.
                label2.Text = string.Format(timeMsg, (int)remainingTime.TotalSeconds);
            }
            else
            {
                label2.Text = message;
            }

            // Display this dialog if it isn't visible already and the time
            // thresholds for display have been met.
            if (!Visible &&
                elapsedTime >= StartDelay &&
                remainingTime >= MinimumDisplayPeriod)
            {
                // Both thresholds must hold, so operations expected to finish soon never flash the
                // dialog.
                Show();
            }

            return false;
        }

        #endregion // Interface

        #region Construction/Initialization

        public ProgressDialog()
        {
            InitializeComponent();

            StartDelay = TimeSpan.Zero;
            MinimumDisplayPeriod = TimeSpan.FromSeconds(2);
            AutoTime = false;
            // AutoTime is still false here, so this clears label2 and leaves timeMsg empty.
            Message2 = string.Empty;
        }
        
        /// <summary>
        /// The button can be clicked once. The cancel takes effect on the next ReportProgress.
        /// </summary>
        void button1_Click(object sender, EventArgs e)
        {
            button1.Enabled = false;
            canceled = true;
        }

        #endregion // Construction/Initialization

        #region Members

        DateTime mStartTime;
        bool canceled;
        string timeMsg = string.Empty;

        #endregion // Members
    }
}

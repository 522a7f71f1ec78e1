using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace Fenmelin.UI_Library
{
    /// <summary>
    /// Progress window with a header, a bar, a status line and a Cancel button. As IProgress, an
    /// int report adds that many steps and a string report sets the status line. Workers call it
    /// from their own threads, so every change is run on the window's thread.
    /// </summary>
    public class ProgBar : Form, IProgress<int>, IProgress<string>
    {
        private Label lblHeader;
        private ProgressBar progressBar;
        private Label lblText;
        private Button btnCancel;
        private CancellationTokenSource cancellationSource;
        private bool hideCancelButton = false;

        /// <summary>Constructor. </summary>
        public ProgBar()
        {
            InitializeComponent();
        }

        public int Value { get { return progressBar.Value; } }

        public int Max { get { return progressBar.Maximum; } }

        public bool HideCancelButton
        {
            get { return hideCancelButton; }
            set { hideCancelButton = value; onOwnThread(() => btnCancel.Visible = !value); }
        }

        /// <summary>
        /// Sets the value; like the bar itself, it throws for a value outside 0 to Max.
        /// </summary>
        public void set(int value)
        {
            onOwnThread(() => progressBar.Value = value);
        }

        /// <summary>
        /// A maximum below the value brings the value down to it.
        /// </summary>
        public void setMax(int max)
        {
            onOwnThread(() => progressBar.Maximum = max);
        }

        /// <summary>
        /// One step; a full bar stays full.
        /// </summary>
        public void increment()
        {
            onOwnThread(() => progressBar.Increment(1));
        }

        public void setHeaderLabel(string text)
        {
            onOwnThread(() => lblHeader.Text = text);
        }

        public void setLabelText(string text)
        {
            onOwnThread(() => lblText.Text = text);
        }

        public void setCancellationSource(CancellationTokenSource cts)
        {
            cancellationSource = cts;
        }

        /// <summary>
        /// Adds value steps, stopping at Max.
        /// </summary>
        public void Report(int value)
        {
            onOwnThread(() => progressBar.Increment(value));
        }

        public void Report(string value)
        {
            setLabelText(value);
        }

        private void onOwnThread(Action action)
        {
            // Invoke waits for the change, so a read of Value right after a report sees it.
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
            {
                action();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            cancellationSource?.Cancel();
        }

        private void InitializeComponent()
        {
            this.ClientSize = new Size(420, 136);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;

            this.lblHeader = new Label();
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 12, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblHeader.ForeColor = FenmelinColors.FenmelinBlue;
            this.lblHeader.Location = new Point(12, 10);

            this.progressBar = new ProgressBar();
            this.progressBar.Location = new Point(12, 40);
            this.progressBar.Size = new Size(396, 24);

            this.lblText = new Label();
            this.lblText.AutoSize = true;
            this.lblText.Location = new Point(12, 72);

            this.btnCancel = new Button();
            this.btnCancel.Location = new Point(333, 100);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.btnCancel);
        }
    }
}

/*
 * A small progress dialog that shows how far an operation has got and lets the user cancel it by
 * closing the window. The constructor fixes the bar's range, UpdateProgress advances it, and
 * cancelPending reports whether the form was closed before the bar was full.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fenmelin.ImportExportXML
{
    public class ImpExpProgress : Form
    {
        private ProgressBar progressBarImpExp;
        public bool cancelOp = false;
        private bool unknownTotal;
        private IContainer components = null;

        public ImpExpProgress(int max)
        {
            InitializeComponent();

            progressBarImpExp.Minimum = 0;
            // A max of 0 or 1 is an unknown total and becomes 100.
            unknownTotal = max <= 1;
            progressBarImpExp.Maximum = max > 1 ? max : 100;
            progressBarImpExp.Value = 0;

            this.FormClosing += cancelHandler;

            Application.EnableVisualStyles();
        }

        public void UpdateProgress()
        {
            if(unknownTotal)
            {
                // When the total is unknown, each update just shows the bar as full.
                progressBarImpExp.Value = 100;
                progressBarImpExp.Value = 99;
                progressBarImpExp.Value = 100;
            }
            else
            {
                progressBarImpExp.Increment(1);  //This just cannot have a delay.  So it resorts to this hackish trick :(
                // Net effect is one step, and the value never passes Maximum because Increment
                // stops there.
                progressBarImpExp.Value--;
                progressBarImpExp.Increment(1);
            }           
        }
        private void cancelHandler(object sender, FormClosingEventArgs e)
        {
            // A close at Maximum counts as completion, so with an unknown total any close after
            // the first update is never a cancel.
            if(progressBarImpExp.Value != progressBarImpExp.Maximum)
            {
                cancelOp = true;
            }
        }
        public bool cancelPending()
        {
            return cancelOp;
        }

        /// <summary>
        /// With an unknown total this is 0 or 100, not a count.
        /// </summary>
        public int getNodesImported()
        {
            return progressBarImpExp.Value;
        }

        public void progressBarImport_Click(object sender, EventArgs e)
        {

        }

        public void ImportProgress_Load(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBarImpExp = new ProgressBar();
            this.SuspendLayout();
            // 
            // progressBarImpExp
            // 
            this.progressBarImpExp.Location = new Point(12, 27);
            this.progressBarImpExp.Name = "progressBarImpExp";
            this.progressBarImpExp.Size = new Size(221, 29);
            this.progressBarImpExp.TabIndex = 0;
            this.progressBarImpExp.Click += new EventHandler(this.progressBarImport_Click);
            // 
            // ImpExpProgress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(244, 82);
            this.Controls.Add(this.progressBarImpExp);
            this.Name = "ImpExpProgress";
            this.Load += new EventHandler(this.ImportProgress_Load);
            this.ResumeLayout(false);
        }
    }
}

using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Fenmelin.UI_Library
{
    /// <summary>
    /// Window with the device's event code queue as a table and a legend of the codes beside it.
    /// runCtrlHandler is called with true when the window is shown and with false when it closes,
    /// so the caller can run its refresh timer only meanwhile.
    /// </summary>
    public class EventQueueViewer : Form
    {
        public Action<bool> runCtrlHandler;

        private Label lblLegend;
        private DataGridView dgvEvents;

        /// <summary>Constructor. </summary>
        public EventQueueViewer(string title)
        {
            this.Text = title;
            this.ClientSize = new Size(640, 480);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Shown += (sender, e) => runCtrlHandler?.Invoke(true);
            this.FormClosed += (sender, e) => runCtrlHandler?.Invoke(false);
        }

        /// <summary>
        /// Shows one "code - meaning" line per legend row.
        /// </summary>
        public void createEventCodeLegned(string[,] legend)
        {
            StringBuilder text = new StringBuilder("Event codes:\n\n");
            for (int i = 0; i < legend.GetLength(0); i++)
            {
                text.AppendLine(legend[i, 0] + " - " + legend[i, 1]);
            }

            lblLegend = new Label();
            lblLegend.AutoSize = true;
            lblLegend.Dock = DockStyle.Right;
            lblLegend.Padding = new Padding(10);
            lblLegend.Text = text.ToString();
            lblLegend.UseMnemonic = false;
            this.Controls.Add(lblLegend);
        }

        public void createEventTable()
        {
            dgvEvents = new DataGridView();
            dgvEvents.AllowUserToAddRows = false;
            dgvEvents.AllowUserToDeleteRows = false;
            dgvEvents.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvEvents.Columns.Add("Entry", "Entry");
            dgvEvents.Columns.Add("EventCode", "Event Code");
            dgvEvents.Dock = DockStyle.Fill;
            dgvEvents.ReadOnly = true;
            dgvEvents.RowHeadersVisible = false;
            this.Controls.Add(dgvEvents);
            // Docked last, so it fills what the legend leaves.
            dgvEvents.BringToFront();
        }

        /// <summary>
        /// One row per queue entry, numbered from 1, in the order given.
        /// </summary>
        public void UpdateEventCodes(float[] codes)
        {
            dgvEvents.RowCount = codes.Length;
            for (int i = 0; i < codes.Length; i++)
            {
                dgvEvents[0, i].Value = i + 1;
                dgvEvents[1, i].Value = codes[i];
            }
        }
    }
}

/*
 * A small WinForms window built in code: replies from the high side reach the log through a
 * Progress<string>, and the Send button builds and sends the selected command.
 * transferCommSettings has to be called before sending, since sendCommand is given whatever
 * commSettings holds at that moment.
 */
using Fenmelin.RDE300i_Library;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RDE300i_ConfigMgr
{
    /// <summary>
    /// Engineering window for the high side: sends the chosen command with its data and logs every
    /// reply. The high side is disconnected when the window closes.
    /// </summary>
    public class RDE300i_HighSideUI : Form
    {
        public RDE300i_HighSide RDE300HighSide;
        private CommSettings commSettings;
        private ComboBox comboBoxCommands = new ComboBox();
        private TextBox textBoxData = new TextBox();
        private TextBox textBoxLog = new TextBox();

        public RDE300i_HighSideUI()
        {
            // The field initialisers have already created textBoxLog. The Progress is built on the
            // UI thread, so replies are appended there even if they arrive from another thread.
            RDE300HighSide = new RDE300i_HighSide(new Progress<string>(reply => textBoxLog.AppendText(reply + Environment.NewLine)));

            comboBoxCommands.DropDownStyle = ComboBoxStyle.DropDownList;
            // Each list item is a Command, and the combo box shows its UiField property.
            comboBoxCommands.DisplayMember = "UiField";
            comboBoxCommands.Width = 260;
            comboBoxCommands.Items.AddRange(RDE300HighSide.getCommands().ToArray());
            // Throws if getCommands returned no commands, so at least one is required.
            comboBoxCommands.SelectedIndex = 0;
            textBoxData.Width = 160;
            Button buttonSend = new Button();
            buttonSend.Text = "Send";
            buttonSend.Click += buttonSend_Click;

            FlowLayoutPanel commandPanel = new FlowLayoutPanel();
            commandPanel.Dock = DockStyle.Top;
            commandPanel.Height = 32;
            commandPanel.Controls.AddRange(new Control[] { comboBoxCommands, textBoxData, buttonSend });

            textBoxLog.Multiline = true;
            textBoxLog.ReadOnly = true;
            textBoxLog.ScrollBars = ScrollBars.Vertical;
            textBoxLog.Dock = DockStyle.Fill;

            Text = "RDE300i High Side";
            ClientSize = new Size(560, 400);
            // The Fill control is added before the Top panel because WinForms docks later-added
            // controls first: the panel takes the top edge and the log fills the rest.
            Controls.Add(textBoxLog);
            Controls.Add(commandPanel);
        }

        public void transferCommSettings(CommSettings settings)
        {
            commSettings = settings;
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            // An empty string from BuildCommand, for a command that cannot be built from this
            // data, means nothing is sent.
            string cmd = RDE300i_HighSideCommand.BuildCommand((Command)comboBoxCommands.SelectedItem, textBoxData.Text);
            if (cmd != "")
                RDE300HighSide.sendCommand(cmd, commSettings);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Disconnects before the base method raises FormClosed to any handlers.
            RDE300HighSide.disconnect();
            base.OnFormClosed(e);
        }
    }
}

/*
 * xUnit tests that drive the main window's System tab against the device on DeviceFixture's port.
 * They reach private controls, handlers and aux-tree nodes by name and reflection. Tests that save
 * changes open a fresh DeviceFixture; the others share the class fixture. Each test starts from
 * OnSystemTab, which waits for the configuration and the tree to load. Modal dialogs are answered
 * by Answer timers, and results are waited for with window.Pump.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fenmelin.UI_Library;
using RDE300i_ConfigMgr;
using RDE300i_ConfigMgr.Configurations;
using Xunit;

namespace RDE300iConfigMgr.Tests
{
    // The System tab (index 2): configuration, aux-device tree and their dialogs.
    public class ConfigurationTests : IClassFixture<DeviceFixture>
    {
        /// <summary>
        /// Binding flags for reading private instance fields, properties and methods by reflection.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly DeviceFixture device;

        public ConfigurationTests(DeviceFixture device)
        {
            this.device = device;
        }

        [Fact]
        public void TheTabShowsTheDeviceConfigurationAndATreeThatRefreshes()
        {
            using (var window = OnSystemTab(device.PortName))
            {
                Assert.Equal("002: Leader", window.Control<ComboBox>("comboBoxConfigurations").Text);
                Assert.NotNull(window.Control<PictureBox>("pictureBoxCurrentConfig").Image);
                // A tree entry is "title|info", and this node's info starts with its part and
                // serial numbers on two lines.
                Assert.Contains(Tree(window), node => node.StartsWith("RC22 #1|PN: 500300-02\nSN: 22014"));
                // The leader's status register turns to a warning on the device.
                Presenter(window).UpdateSettings(new Dictionary<int, float> { { 1001, 1 } });
                // The presenter's new value reaches the tree only on a later rebuild, so the check
                // is polled.
                Assert.True(window.Pump(() => Tree(window).Any(node => node.StartsWith("Leader|") && node.EndsWith("Status: Warning (1)"))));

                // A node with children of its own shows them besides all other nodes.
                object rc22 = window.Control<Panel>("panelAuxNetwork").Controls.Cast<Control>().Select(panel => panel.Tag).First(node => "RC22 #1".Equals(Node(node, "nodeTitle")));
                // children is a list of rows, each itself a list of nodes.
                var rows = (System.Collections.IList)rc22.GetType().GetField("children", Hidden).GetValue(rc22);
                var row = (System.Collections.IList)Activator.CreateInstance(rows.GetType().GetGenericArguments()[0]);
                // The new node is made with the node type's three-argument constructor, from
                // rc22's own nodeDevice, the title "Spare" and an empty string.
                row.Add(Activator.CreateInstance(rc22.GetType(), rc22.GetType().GetField("nodeDevice", Hidden).GetValue(rc22), "Spare", ""));
                rows.Add(row);
                Assert.True(window.Pump(() => new[] { "Leader|", "RC22 #1|", "Spare|" }.All(title => Tree(window).Any(node => node.StartsWith(title)))));
            }
        }

        [Fact]
        public void SaveWritesTheChoicesAndRefusesALeaderWithoutFollowerOrRC22()
        {
            using (var fresh = new DeviceFixture())
            using (var window = OnSystemTab(fresh.PortName))
            {
                var messages = new List<string>();
                // Every message box is recorded and closed with OK, so messages.Single() below
                // also checks that exactly one was shown.
                using (Answer(form => form is FenmelinMessageForm, form => { messages.Add(TextOf(form)); form.DialogResult = DialogResult.OK; }))
                {
                    // Zero RC22 on a leader with no followers is the case that Save must refuse.
                    window.Control<ComboBox>("cbRC22").SelectedItem = "0";
                    Save(window);
                    Assert.Contains("Leader requires at least 1 RDE300i follower or RC22", messages.Single());

                    // Refresh asks about the unsaved change, Cancel does not; both show the device's 1.
                    window.Click("buttonCfgRefresh_Click");
                    // The second message is Refresh's question about the unsaved choice.
                    Assert.True(window.Pump(() => messages.Count == 2 && window.Control<ComboBox>("cbRC22").Text == "1"));
                    window.Control<ComboBox>("cbRC22").SelectedItem = "0";
                    // Cancel restores the device value at once, with no message.
                    window.Click("buttonCancelConfigChanges_Click");
                    Assert.Equal("1", window.Control<ComboBox>("cbRC22").Text);

                    window.Control<ComboBox>("cbRdeFwrs").SelectedItem = "2";
                    window.Control<CheckBox>("frontWashedCheckBox").Checked = true;
                    Save(window);
                    // Saving two followers adds two follower nodes to the tree after a rebuild.
                    Assert.True(window.Pump(() => Tree(window).Count(node => node.StartsWith("Follower #")) == 2));
                    Assert.Equal(2, Presenter(window).getRegisterResult(50127));
                    // Front washed (bit 7) with the one RC22 the cancelled choice did not remove.
                    Assert.Equal(0x81, Presenter(window).getRegisterResult(50131));

                    window.Control<ComboBox>("comboBoxConfigurations").Text = "001: Follower";
                    window.Control<ComboBox>("cbFollowerNum").SelectedItem = "2nd";
                    Save(window);
                    // Switching to "001: Follower" stores 1 in register 50123.
                    Assert.Equal(1, Presenter(window).getRegisterResult(50123));
                    // After saving as the 2nd follower, the window shows address 31 and stays
                    // connected.
                    Assert.Equal(31, window.Control<NumericUpDown>("nudModbusAddressCurrent").Value);
                    Assert.Equal("RDE300i Connected", window.Status);
                    // A 2 s wait after the follower save; the count check then shows it raised no
                    // message.
                    window.Pump(() => false, 2000);
                    Assert.Equal(2, messages.Count);
                }
            }
        }

        [Fact]
        public void TheTreeStaysWhereTheUserScrolledItAcrossRefreshes()
        {
            using (var fresh = new DeviceFixture())
            using (var window = OnSystemTab(fresh.PortName))
            {
                window.Control<ComboBox>("cbRdeFwrs").SelectedItem = "2";
                window.Control<ComboBox>("cbRC22").SelectedItem = "3";
                Save(window);
                window.Control<TabControl>("tabControlMain").SelectedIndex = 2;
                Assert.True(window.Pump(() => Tree(window).Any(node => node.StartsWith("RC22 #3|"))));
                var view = window.Control<Panel>("panelAuxNetworkScroll");
                var tree = window.Control<Panel>("panelAuxNetwork");
                // Scrolls the view to the bottom of the tree before the rebuilds.
                view.AutoScrollPosition = new Point(0, tree.Height);
                // The tree is rebuilt about every 1.5 s.
                window.Pump(() => false, 4000);
                var last = tree.Controls.Cast<Control>().Single(panel => "RC22 #3".Equals(Node(panel.Tag, "nodeTitle")));
                // With AutoScroll, tree.Top is minus the scroll offset. For example, a 900-high
                // tree in a 300-high view scrolled to the end has Top -600, so a 40-high node at
                // 850 sits at 250, inside 0..260.
                Assert.InRange(tree.Top + last.Top, 0, view.ClientSize.Height - last.Height);
            }
        }

        [Fact]
        public void AdvancedOptionIsWrittenOnSaveAndAnOutOfRangeOneRefused()
        {
            using (var fresh = new DeviceFixture())
            using (var window = OnSystemTab(fresh.PortName))
            {
                var messages = new List<string>();
                // The timer ticks every 300 ms, so edited makes the dialog be answered only once;
                // refused records whether the dialog blocked its own closing.
                bool edited = false, refused = false;
                object shown = null;
                using (Answer(form => form is FenmelinMessageForm, form => { messages.Add(TextOf(form)); form.DialogResult = DialogResult.OK; }))
                using (Answer(form => form is ConfigureOptionsDialog && !edited, form =>
                {
                    edited = true;
                    var grid = (DataGridView)form.GetType().GetField("dataGridViewConfigOptions", Hidden).GetValue(form);
                    // Finds the row whose value cell is tagged with the option for register 50155.
                    int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (int)((ConfigOptions)r.Cells[1].Tag).Register == 50155).Index;
                    foreach (string text in new[] { "700", "5000" })
                    {
                        // Each value is entered in the value cell and committed by moving the
                        // current cell away. This is what makes the dialog check it, and it
                        // refuses 5000 with a message.
                        grid.CurrentCell = grid[1, row];
                        grid[1, row].Value = text;
                        grid.CurrentCell = grid[0, row];
                    }
                    // Cancel drops the refused 5000 and shows the pending 700; the dialog then closes.
                    form.GetType().GetMethod("buttonCancelConfigChanges_Click", Hidden).Invoke(form, new object[] { null, EventArgs.Empty });
                    shown = grid[1, row].Value;
                    // Added last, this handler runs after the dialog's own FormClosing handlers,
                    // so e.Cancel holds their decision. It is recorded, then cleared so Close goes
                    // through.
                    form.FormClosing += (sender, e) => { refused = e.Cancel; e.Cancel = false; };
                    form.Close();
                }))
                {
                    // The dialog is modal, so Click returns only after the Answer above has closed
                    // it.
                    window.Click("buttonAdvdConfgSettings_Click");
                }
                Assert.False(refused);
                // The grid shows the pending value with two decimals.
                Assert.Equal("700.00", shown);
                Assert.Contains("Invalid setting 5000 for", messages.Single());
                Save(window);
                Assert.Equal(700, Presenter(window).getRegisterResult(50155));
            }
        }

        [Fact]
        public void DialogsHelpAuxComStatusAndTheModuleLink()
        {
            using (var window = OnSystemTab(device.PortName))
            {
                var seen = new List<string>();
                // Every form is answered: its type name plus either its list items, with the
                // selected one marked "*", or its control texts, and then it is closed.
                using (Answer(form => true, form =>
                {
                    var list = form.Controls.OfType<ListView>().FirstOrDefault();
                    seen.Add(form.GetType().Name + ":" + (list == null ? TextOf(form)
                        : string.Join(",", list.Items.Cast<ListViewItem>().Select(i => (i.Selected ? "*" : "") + i.Text))));
                    form.Close();
                }))
                {
                    window.Click("buttonConfigureSystem_Click");
                    window.Click("buttonCfgHelp_Click");
                }
                // The configurations appear in sorted order with the device's current one
                // selected.
                Assert.Equal("SelectConfigurationDialog:000: Solo,001: Follower,*002: Leader", seen[0]);
                Assert.StartsWith("FenmelinHelpBox:Use the Configuration dropdown box", seen[1]);

                // The box shows the RC22's count, and the new one once the device has counted more.
                var reports = new List<string>();
                // The box is read on every tick while it stays open, about every 300 ms. The first
                // reading pushes a count of 5 into the presenter. The box is closed once it shows
                // 5, or after 50 readings (about 15 s).
                using (Answer(form => form is FenmelinHelpBox, form =>
                {
                    reports.Add(TextOf(form));
                    if (reports.Count == 1) Presenter(window).UpdateSettings(new Dictionary<int, float> { { 53421, 5 } });
                    if (reports.Last().Contains("RC22 #1 COM Errors: 5") || reports.Count > 50) form.Close();
                }))
                {
                    window.Click("buttonAuxComStatus_Click");
                }
                Assert.Contains("RC22 #1 COM Errors: 2", reports.First());
                Assert.Contains("RC22 #1 COM Errors: 5", reports.Last());

                var link = window.Control<LinkLabel>("linkLabelModuleCalibration");
                // OnLinkClicked is protected, so the first link's click is raised through
                // reflection.
                typeof(LinkLabel).GetMethod("OnLinkClicked", Hidden).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                Assert.Equal(3, window.Control<TabControl>("tabControlMain").SelectedIndex);
            }
        }

        /// <summary>
        /// Connects, moves to the System tab, and waits until a configuration is selected and a
        /// tree node shows a serial number.
        /// </summary>
        private static MainWindow OnSystemTab(string port)
        {
            var window = MainWindow.Connected(port);
            window.Control<TabControl>("tabControlMain").SelectedIndex = 2;
            window.Pump(() => window.Control<ComboBox>("comboBoxConfigurations").SelectedItem != null && Tree(window).Any(node => node.Contains("SN: ")));
            // The loads started by the connection and by the tab end too.
            window.Pump(() => false, 2000);
            return window;
        }

        private static Rde300iPresenter Presenter(MainWindow window)
        {
            return window.Control<Rde300iPresenter>("presenter");
        }

        // Apply, then wait until the tab control is given back.
        private static void Save(MainWindow window)
        {
            window.Click("buttonSaveConfigChanges_ClickAsync");
            // Gives the save time to disable the tab control first; otherwise the Enabled check
            // below could pass before the save starts.
            window.Pump(() => false, 500);
            // Saving may take up to 60 s before the tab control is enabled again.
            Assert.True(window.Pump(() => window.Control<TabControl>("tabControlMain").Enabled, 60000));
        }

        // "title|info" of each node panel of the aux-device tree.
        private static string[] Tree(MainWindow window)
        {
            // Reads each node panel's Tag in the order of the panel's controls.
            return window.Control<Panel>("panelAuxNetwork").Controls.Cast<Control>()
                .Select(panel => Node(panel.Tag, "nodeTitle") + "|" + Node(panel.Tag, "nodeInfo")).ToArray();
        }

        private static object Node(object node, string property)
        {
            // Throws if the node type has no such private property, since GetProperty then returns
            // null.
            return node.GetType().GetProperty(property, Hidden).GetValue(node);
        }

        private static string TextOf(Form form)
        {
            // Only the form's top-level controls are read, one text per line.
            return string.Join("\n", form.Controls.Cast<Control>().Select(c => c.Text));
        }

        // While it lives, each open window that matches is answered as the user would (a modal
        // dialog blocks the handler that opened it), from its own message, not inside the tick.
        private static Timer Answer(Func<Form, bool> matches, Action<Form> answer)
        {
            // A WinForms timer ticks on the UI thread, and it keeps ticking while a modal dialog
            // runs its own message loop.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                // Copied first, so forms that open or close during the loop do not break the
                // enumeration.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // A form that stays open and still matches is answered again on every tick, so
                    // answers must close it or guard themselves with a flag.
                    if (!(form is RDE300i_ConfigMgr_Main) && form.Visible && matches(form)) form.BeginInvoke(answer, form);
                }
            };
            timer.Start();
            // Disposing the returned timer, as the tests' using blocks do, stops the answers.
            return timer;
        }
    }
}

/*
 * Drives the Module tab and the live Measurements tab of the main window against a device fixture:
 * reading and saving the module table, the live table's sections, IV chart, auto refresh and
 * trigger, exporting the IV curve as CSV, the performance-index reset and normalization commands
 * with their dialogs, and reading the normalization factors of a leader and its followers. Device
 * state is set either by writing registers before the window connects (Store) or through the
 * presenter's UpdateSettings while connected. Tests that change the device use a fresh fixture, so
 * the shared one stays as the others expect. Dialogs are captured and answered by Answer, and
 * OnTab waits for the connection's first reads before switching tabs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Fenmelin.Modbus;
using Fenmelin.UI_Library;
using RDE300i_ConfigMgr;
using Xunit;

namespace RDE300iConfigMgr.Tests
{
    // The Module tab (index 3) and the Measurements tab (4).
    public class OutputsTests : IClassFixture<DeviceFixture>
    {
        private readonly DeviceFixture device;

        public OutputsTests(DeviceFixture device)
        {
            this.device = device;
        }

        [Fact]
        public void ModuleTableIsReadAnEditSavedAndANonNumberRefused()
        {
            using (var window = OnTab(MainWindow.Connected(device.PortName), 3))
            {
                var grid = window.Control<DataGridView>("dataGridViewModule");
                // Table values are shown with six decimals.
                Assert.Equal("340.000000", Row(grid, "Pmax Ref (W)").Cells[1].Value);
                var seen = new List<string>();
                using (Answer(seen))
                {
                    Row(grid, "Pmax Ref (W)").Cells[1].Value = "350";
                    window.Click("buttonModSave_Click");
                    window.Click("buttonModRefresh_Click");
                    Assert.Equal("350.000000", Row(grid, "Pmax Ref (W)").Cells[1].Value);
                    Row(grid, "Isc Ref (A)").Cells[1].Value = "abc";
                    window.Click("buttonModSave_Click");
                }
                // seen[2] is the third dialog opened in the block; it must name the field that was
                // refused.
                Assert.Matches("(?s)^Input error: .*Invalid values for: \n\nIsc Ref \\(A\\)", seen[2]);
                // The register still reads 9.8 after the refused save.
                Assert.Equal(9.8f, Presenter(window).getRegisterResult(51307));
            }
        }

        [Fact]
        public void LiveTableHasSectionColoursAnIVChartAutoRefreshAndHelp()
        {
            using (var fresh = new DeviceFixture())
            using (var window = OnTab(MainWindow.Connected(Store(fresh.PortName, 50131, 2)), 4))
            {
                var grid = window.Control<DataGridView>("dataGridViewOutputs");
                // Waits until the sections are built and one chart exists.
                Assert.True(window.Pump(() => Row(grid, "RC22 1") != null && window.Form.chartList.Count == 1));
                Assert.Equal(FenmelinColors.FenmelinBlue, Row(grid, "Module 1").DefaultCellStyle.BackColor);
                Assert.Equal(FenmelinColors.FenmelinBlue, Row(grid, "RC22 1").DefaultCellStyle.BackColor);
                // The chart holds 40 points, the same count the CSV export writes for Module 1.
                Assert.Equal(40, window.Form.chartList[0].Series[0].Points.Count);
                // The trigger button is hidden unless 50141 is set, as the trigger test does.
                Assert.False(window.Control<Button>("buttonTrigger").Visible);
                // What the device reports now reaches the table without a click on Refresh.
                Presenter(window).UpdateSettings(new Dictionary<int, float> { { 1001, 1 } });
                // Only auto refresh can bring the new value in, since no Refresh is clicked.
                Assert.True(window.Pump(() => Row(grid, "Status").Cells[1].Value.ToString().StartsWith("1.000")));
                // Of two RC22s with the first one's flag (digit 0) set, the second shows OK.
                var write = Presenter(window).UpdateSettings(new Dictionary<int, float> { { 53433, 1 } });
                // Waits for the write to finish as well as for the status to change.
                Assert.True(window.Pump(() => write.IsCompleted && Status(grid, "RC22 1") == "2.000"));
                Assert.Equal("0.000", Status(grid, "RC22 2"));

                var seen = new List<string>();
                using (Answer(seen))
                {
                    window.Click("buttonOutputsHelp_Click");
                }
                // The help dialog is the only one opened in the block.
                Assert.StartsWith("Outputs Support: Monitor live data", seen.Single());
            }
        }

        [Fact]
        public void EngineeringShowsExportIVCurveWritingTheCurveAsCsv()
        {
            // A GUID name, so no other file is overwritten.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            using (var window = OnTab(MainWindow.Engineering(device.PortName), 4))
            {
                var grid = window.Control<DataGridView>("dataGridViewOutputs");
                Assert.True(window.Pump(() => Row(grid, "Module 1 Engineering") != null));
                Assert.True(window.Control<Button>("buttonSaveIV").Visible);
                Assert.Equal(FenmelinColors.FenmelinOrange, Row(grid, "Module 1 Engineering").DefaultCellStyle.BackColor);
                var seen = new List<string>();
                // Given a file, Answer fills the save dialog with this path.
                using (Answer(seen, file))
                {
                    window.Click("buttonSaveIV_Click");
                }
                string[] lines = File.ReadAllLines(file);
                File.Delete(file);
                Assert.Equal("CurveName, I, V", lines[0]);
                // Header first, then 40 rows for Module 1.
                Assert.Equal(40, lines.Count(line => line.StartsWith("Module 1,")));
                Assert.Matches("(?s)^File Saved: .*File has been saved!", seen.Last());
            }
        }

        [Fact]
        public void TriggerShownInTriggerModeTakesANewSweep()
        {
            using (var fresh = new DeviceFixture())
            using (var window = MainWindow.Connected(fresh.PortName))
            {
                // 50141 is EXTTRIGGER in the register map; setting it to 1 shows the trigger
                // button on the Measurements tab.
                var write = Presenter(window).UpdateSettings(new Dictionary<int, float> { { 50141, 1 } });
                window.Pump(() => write.IsCompleted);
                window.Control<TabControl>("tabControlMain").SelectedIndex = 4;
                Assert.True(window.Control<Button>("buttonTrigger").Visible);
                var grid = window.Control<DataGridView>("dataGridViewOutputs");
                object current = Row(grid, "Module Current (A)").Cells[1].Value;
                window.Click("buttonTrigger_Click");
                // A new sweep changes the module current.
                Assert.True(window.Pump(() => !Row(grid, "Module Current (A)").Cells[1].Value.Equals(current)));
            }
        }

        [Fact]
        public void PerformanceIndexResetEndsSuccessful()
        {
            using (var fresh = new DeviceFixture())
            using (var window = OnTab(MainWindow.Connected(fresh.PortName), 4))
            {
                window.Control<CheckBox>("checkBoxAutoRefresh").Checked = false;
                var seen = new List<string>();
                using (Answer(seen))
                {
                    window.Click("buttonPerfIdxRst_Click");
                    // The tab control is enabled again once the command has finished and its
                    // dialog is shown.
                    Assert.True(window.Pump(() => seen.Count == 1 && window.Control<TabControl>("tabControlMain").Enabled));
                }
                Assert.Matches("(?s)^Performance Index Reset: .*Reset Successful!", seen[0]);
                // 51329 is MEAS_LIM_NORM_FTOR_PMAX in the register map; after the reset it reads
                // 1.
                Assert.Equal(1, Presenter(window).getRegisterResult(51329));
                // A follower it cannot write (follower 1 answers at 30, this leader's address)
                // fails the reset, though the Mars reset that the reset also asks for succeeds.
                var write = Presenter(window).UpdateSettings(new Dictionary<int, float> { { 50127, 1 }, { 50129, 1 } });
                window.Pump(() => write.IsCompleted);
                window.Click("buttonDisconnect_Click");
                // Reconnecting makes the window read the follower counts just written.
                window.Click("buttonComUpdate_Click");
                OnTab(window, 4);
                // The writes at 50127 and 50129 give one follower and NumMars of one.
                Assert.True(window.Pump(() => window.Form.NumRDE300iFollowers == 1 && window.Form.NumMars == 1));
                using (Answer(seen))
                {
                    window.Click("buttonPerfIdxRst_Click");
                    Assert.True(window.Pump(() => seen.Count == 2 && window.Control<TabControl>("tabControlMain").Enabled));
                }
                Assert.Matches("(?s)^Performance Index Reset: .*Reset Failed", seen[1]);
                // Leaving the tab stops auto refresh, which would draw onto the Module tab.
                window.Control<TabControl>("tabControlMain").SelectedIndex = 3;
                // The refresh timer is off once another tab is chosen.
                Assert.False(window.Control<Timer>("autoUpdateValues").Enabled);
            }
        }

        [Fact]
        public void NormalizeFromALeaderSucceedsAndFromASoloUnitIsRefused()
        {
            using (var fresh = new DeviceFixture())
            using (var window = OnTab(MainWindow.Connected(fresh.PortName), 4))
            {
                var seen = new List<string>();
                using (Answer(seen))
                {
                    window.Click("normalizeTrigButton_Click");
                    // Normalization is slow, so the wait is 90 s; each run opens two dialogs,
                    // whose second is the result.
                    Assert.True(window.Pump(() => seen.Count == 2 && window.Control<TabControl>("tabControlMain").Enabled, 90000));
                    // Mono does not close a disabled form: the program's progress bar stays open.
                    foreach (ProgBar bar in Application.OpenForms.OfType<ProgBar>().ToArray()) bar.Dispose();
                    // A warning whose code can't be read is reported as lost communication.
                    window.Click("normalizeTrigButton_Click");
                    // Waits until register 50607 (normStatusLDR in the map) reads 4 before writing
                    // the warning.
                    window.Pump(() => Presenter(window).getRegisterResult(50607) == 4, 60000);
                    var write = Presenter(window).UpdateSettings(new Dictionary<int, float> { { 1701, 3 }, { 1703, float.NaN } });
                    Assert.True(window.Pump(() => seen.Count == 4 && write.IsCompleted && window.Control<TabControl>("tabControlMain").Enabled, 90000));
                    foreach (ProgBar bar in Application.OpenForms.OfType<ProgBar>().ToArray()) bar.Dispose();
                    // The unit made solo ignores the trigger; the program, still holding it a
                    // leader, reports that, and refuses it once connected to it again.
                    write = Presenter(window).UpdateSettings(new Dictionary<int, float> { { 50123, 0 } });
                    // 50123 is Configuration in the register map; 0 here makes the unit solo.
                    window.Pump(() => write.IsCompleted);
                    window.Click("normalizeTrigButton_Click");
                    Assert.True(window.Pump(() => seen.Count == 6 && window.Control<TabControl>("tabControlMain").Enabled));
                    foreach (ProgBar bar in Application.OpenForms.OfType<ProgBar>().ToArray()) bar.Dispose();
                    window.Click("buttonDisconnect_Click");
                    window.Click("buttonComUpdate_Click");
                    // After reconnecting, the program knows the unit is solo and refuses at once,
                    // with a single dialog.
                    window.Click("normalizeTrigButton_Click");
                }
                // Even indices are the dialogs opened first in each run and are not checked; odd
                // ones are the results, and seen[6] is the refusal.
                Assert.Matches("(?s)^Success: .*RDE300i has successfully normalized!", seen[1]);
                Assert.Matches("(?s)^Error: .*Could not communicate with RDE300i.", seen[3]);
                Assert.Matches("(?s)^Error: .*RDE300i normalization couldn't be triggered.", seen[5]);
                Assert.Matches("(?s)^Normalization: .*This unit is configured as Solo.", seen[6]);
            }
        }

        [Fact]
        public void NormalizationSavesTheFactorsOfTheLeaderAndOfEachFollower()
        {
            using (var fresh = new DeviceFixture())
            {
                // A leader at address 12 with factors of its own, its two followers at 30 and 31.
                Store(fresh.PortName, 50127, 2);
                Store(fresh.PortName, 51329, 0.5f, 0.25f);
                using (var window = MainWindow.Connected(Store(fresh.PortName, 50001, 12), 12))
                {
                    // getNormFtor is private, so it is called by reflection on the presenter with
                    // the argument 2.
                    var read = (Task<List<float>>)typeof(Rde300iPresenter).GetMethod("getNormFtor", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Presenter(window), new object[] { 2 });
                    Assert.True(window.Pump(() => read.IsCompleted));
                    // The leader's pair comes first, then one pair per follower, each pair read
                    // from the fixture's devices at 30 and 31.
                    Assert.Equal(new List<float> { 0.5f, 0.25f, 0.00306f, 0.115f, 0.00306f, 0.115f }, read.Result);
                }
            }
        }

        // Stores values from register on in the device stand-in on port, as a device set up before
        // the program connects; gives port.
        private static string Store(string port, int register, params float[] values)
        {
            // Written at address 30 before the window connects, then closed so the window can open
            // the port.
            var client = new ModbusRTUClient(30, port, 57600, ModbusRTUClient.RtuDataFormat.DF_8n1);
            client.Connect(30);
            client.WriteRegister((ushort)register, values);
            client.Disconnect();
            // The port is returned, so a call can sit inside the one that connects the window.
            return port;
        }

        // The Status row of the live table's section titled section.
        private static string Status(DataGridView grid, string section)
        {
            // Rows before the section's title row are skipped; the first Status row after it is
            // taken, so a section without its own Status row would give the next section's.
            var rows = grid.Rows.Cast<DataGridViewRow>().SkipWhile(row => !section.Equals(row.Cells[0].Value));
            // A missing section or Status row gives null.
            return rows.FirstOrDefault(row => "Status".Equals(row.Cells[0].Value))?.Cells[1].Value.ToString();
        }

        // Waits for the connected window's device values and the return to the first tab that
        // connecting queues, then opens the tab.
        private static MainWindow OnTab(MainWindow window, int tab)
        {
            // A register not read yet gives NaN, so this waits until the connection's reads have
            // come in.
            window.Pump(() => !float.IsNaN(Presenter(window).getRegisterResult(51331)));
            // A predicate that is never true makes Pump run for the full 500 ms, letting the
            // queued return to the first tab happen before the switch below.
            window.Pump(() => false, 500);
            window.Control<TabControl>("tabControlMain").SelectedIndex = tab;
            return window;
        }

        private static Rde300iPresenter Presenter(MainWindow window)
        {
            return window.Control<Rde300iPresenter>("presenter");
        }

        private static DataGridViewRow Row(DataGridView grid, string name)
        {
            // Exact match on the first column; the first matching row, or null.
            return grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(row => name.Equals(row.Cells[0].Value));
        }

        // While it lives, each dialog that opens is read into seen ("title: texts") and answered
        // as the user would: a file dialog with file, any other with OK.
        private static Timer Answer(List<string> seen, string file = null)
        {
            // The returned timer keeps capturing while it lives, so callers hold it in a using
            // block and dispose it to stop.
            return MainWindow.Answer(seen, form => MainWindow.Reply(form, file, DialogResult.OK));
        }
    }
}

/*
 * Drives the configuration manager's main window against a simulated device (DeviceFixture) to
 * check the support and engineering features: firmware update from a package, the CSV support
 * dump, help boxes, the event queue viewer, default reset and flash erase, pass-mode recovery, and
 * the engineering and high-side command windows. Each test opens a DeviceFixture, a connected or
 * engineering MainWindow, and an Answer hook that records the text of every dialog in a list and
 * replies to it from a callback. The hook must be in place before the click that opens its
 * dialogs. Pump takes a condition and an optional timeout in milliseconds and returns whether the
 * condition came true; given a condition that never holds, it serves as a timed wait that keeps
 * the window responsive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Fenmelin.RDE300i_Library;
using Fenmelin.UI_Library;
using RDE300i_ConfigMgr;
using Xunit;

namespace RDE300iConfigMgr.Tests
{
    public class SupportTests
    {
        // Reads register through the Engineering tab's Read button.
        private static string Read(MainWindow window, int register)
        {
            // The register goes in as text and the handler is fired by name. The value comes back
            // as the text box's string, so callers compare strings such as "600" or parse them as
            // float.
            window.Control<TextBox>("textBoxGetMbReg").Text = register.ToString();
            window.Click("buttonEngGetReg_Click");
            return window.Control<TextBox>("textBoxGetValue").Text;
        }

        // Writes values as the Engineering tab's Set button does and gives the write's result.
        private static bool Write(MainWindow window, Dictionary<int, float> values)
        {
            // Write skips the Set button and calls the presenter directly. Pumping until
            // IsCompleted lets work queued on the window thread run before Result is read.
            var write = window.Control<Rde300iPresenter>("presenter").UpdateSettings(values);
            window.Pump(() => write.IsCompleted);
            return write.Result;
        }

        /// <summary>
        /// The queued paths drive the flow. Two empty files are picked first and must each be
        /// refused with "Invalid Firmware file". Next comes the real package, and after the
        /// injected failure the bare efm8 path is picked for the retry.
        /// </summary>
        [Fact]
        public void FirmwareUpdateRefusesAnInvalidFileThenLoadsBothSidesOfAPackage()
        {
            var seen = new List<string>();
            string dir = Path.Combine(Path.GetTempPath(), "rde300i-support");
            string parts = Path.Combine(dir, "parts");
            // This deletes leftovers from an earlier run, so the zip is built from exactly the two
            // parts.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(parts);
            File.WriteAllBytes(Path.Combine(parts, "500101_v7700.bin"), new byte[] { 1, 2, 3, 4 });
            // EFM8 frames: '$', length, command, address, data: write two bytes at 0, then run.
            File.WriteAllBytes(Path.Combine(parts, "500102_v120.efm8"), new byte[] { 0x24, 5, 0x33, 0, 0, 0xAB, 0xCD, 0x24, 1, 0x36 });
            // A package that is no zip is refused as well, and keeps its name.
            string corrupt = Path.Combine(dir, "500108_v7699.RDE300i"), package = Path.Combine(dir, "500108_v7700.RDE300i"), efm8 = Path.Combine(parts, "500102_v120.efm8");
            // Every file dialog dequeues the next path, so the dialogs must appear in this order.
            var files = new Queue<string>(new[] { Path.Combine(dir, "notes.RDE300i"), corrupt, package, efm8 });
            File.WriteAllText(files.First(), "");
            File.WriteAllText(corrupt, "");
            // The package holds both part files at its root.
            ZipFile.CreateFromDirectory(parts, package);
            var loaded = new List<string>();
            // Message and help boxes are replied to with no path, and every other dialog takes the
            // next queued file. All of them are answered Yes.
            using (var device = new DeviceFixture())
            using (var window = MainWindow.Connected(device.PortName))
            using (MainWindow.Answer(seen, form => MainWindow.Reply(form, form is FenmelinMessageForm || form is FenmelinHelpBox ? null : files.Dequeue(), DialogResult.Yes)))
            {
                // The package's high side fails to load once; the retry picks that part alone.
                var load = window.Control<Func<BootloadEventArgs, Task<bool>>>("deviceBootloader");
                // The private deviceBootloader field is replaced with a wrapper that records each
                // boot file and passes it to the original delegate, captured in load beforehand.
                // The only exception is the second call, which returns false. Calls 1 (the
                // package's .bin) and 3 (the retried efm8) reach the device, and call 2 (the
                // package's efm8) fails.
                window.Form.GetType().GetField("deviceBootloader", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window.Form,
                    new Func<BootloadEventArgs, Task<bool>>(bea => { loaded.Add(bea.bootFile); return loaded.Count == 2 ? Task.FromResult(false) : load(bea); }));
                // BOOTLOAD is set only around the click and reset to null right after it.
                MainWindow.Setting("BOOTLOAD", "true");
                window.Click("buttonBoot_Click");
                MainWindow.Setting("BOOTLOAD", null);
                // This allows up to 120 s. If it fails, the collected dialog texts are the failure
                // message.
                Assert.True(window.Pump(() => seen.Any(s => s.Contains("Firmware successfully updated!")), 120000), string.Join("\n", seen));
                Assert.Equal(2, seen.Count(s => s.Contains("Invalid Firmware file")));
                // The refused non-zip package must still exist under its own name.
                Assert.True(File.Exists(corrupt));
                // The first two loads are compared by file name only, because they come from
                // wherever the package was unpacked. The retry must use the exact efm8 path chosen
                // in the dialog.
                Assert.Equal(new[] { "500101_v7700.bin", "500102_v120.efm8", efm8 }, loaded.Select((f, i) => i < 2 ? Path.GetFileName(f) : f));
                // The low side label must end up showing 7700, the version in the bin part's name.
                Assert.True(window.Pump(() => window.Control<Label>("lowSideFwLabel").Text == "7700"));
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SupportFileSavesTheFlashSectionsAsCsv()
        {
            var seen = new List<string>();
            string path = Path.Combine(Path.GetTempPath(), "rde300i-support.csv");
            // Deleting a missing file does not throw. Removing any earlier CSV means a stale file
            // cannot satisfy the checks.
            File.Delete(path);
            using (var device = new DeviceFixture())
            using (var window = MainWindow.Connected(device.PortName))
            using (MainWindow.Answer(seen, form => MainWindow.Reply(form, path, DialogResult.OK)))
            {
                // The Answer hook gives the save dialog the CSV path with OK and closes the
                // message boxes the same way.
                window.Click("buttonExport_Click");
                // Pumped without pauses: the dump awaits each byte on the window's thread.
                var clock = Stopwatch.StartNew();
                while (!seen.Any(s => s.Contains("File has been saved!")) && clock.ElapsedMilliseconds < 120000) Application.DoEvents();
                // The file is read once the save message appears or 120 s pass. If the save never
                // happened, ReadAllLines throws here.
                string[] lines = File.ReadAllLines(path);
                // Each section header must be present as a whole line.
                foreach (string section in new[] { "DATA,RECORDS:", "EVENT,MEM,SECTOR:", "USER,MEM,SECTOR:", "CONFIG,MEM,SECTOR:", "FIRMWARE LS,FIRMWARE HS" })
                {
                    Assert.Contains(section, lines);
                }
                // The event record starts with the same 4,100,7 codes that the event viewer test
                // sees in the device's queue.
                Assert.Contains(lines, l => l.StartsWith("4,100,7,0,"));
                Assert.Contains(lines, l => l.StartsWith("240115,500100,1,2,210345,"));
                // The file ends with the firmware row, low side then high side, and 112 is also
                // the high side version read in the terminal test.
                Assert.Equal("7612,112", lines.Last());
            }
            File.Delete(path);
        }

        /// <summary>
        /// This runs on a plain window with no device. Each handler must open a box whose text
        /// contains the phrase, and every box is closed as soon as it is handed to the callback.
        /// </summary>
        [Theory]
        [InlineData("supportHelpBtn_Click", "press the support file button")]
        [InlineData("buttonChkFwrUpdate_Click", "No internet connection")]
        public void SupportBoxesShowTheirText(string handler, string text)
        {
            var seen = new List<string>();
            using (var window = new MainWindow())
            using (MainWindow.Answer(seen, form => form.Close()))
            {
                window.Click(handler);
                Assert.True(window.Pump(() => seen.Any(s => s.Contains(text))), string.Join("\n", seen));
            }
        }

        [Fact]
        public void EventQueueViewerShowsTheDeviceCodesAndRefreshes()
        {
            // The callback can run many times for the same open viewer. It records each new string
            // of the first three codes and leaves repeats out.
            var codes = new List<string>();
            var clock = Stopwatch.StartNew();
            using (var device = new DeviceFixture())
            using (var window = MainWindow.Connected(device.PortName))
            using (MainWindow.Answer(new List<string>(), form =>
            {
                // The viewer must hold exactly one grid, and the code sits in the second cell of
                // each row.
                var rows = form.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>();
                string shown = string.Join(",", rows.Take(3).Select(r => r.Cells[1].Value));
                // Closing comes before the repeat check, so the form still closes when the same
                // codes are seen again. After 20 s it closes regardless, and the assertion then
                // reports what was seen.
                if (shown == "4,9,7" || clock.ElapsedMilliseconds > 20000) form.Close();
                if (codes.LastOrDefault() == shown) return;
                codes.Add(shown);
                // A new second code in the device's queue (register 53125) must show up.
                if (shown == "4,100,7") window.Control<Rde300iPresenter>("presenter").UpdateSettings(new Dictionary<int, float> { { 53125, 9 } });
            }))
            {
                window.Click("buttonEventLog_Click");
                // The codes must include the original queue and end with the changed one, proving
                // the open viewer picked up the new value.
                Assert.True(codes.Contains("4,100,7") && codes.Last() == "4,9,7", string.Join(" | ", codes));
            }
        }

        [Fact]
        public void DefaultSettingsResetAndFlashEraseKeepTheDeviceConnected()
        {
            var seen = new List<string>();
            using (var device = new DeviceFixture())
            using (var window = MainWindow.Connected(device.PortName))
            using (MainWindow.Answer(seen, form => MainWindow.Reply(form, null, DialogResult.Yes)))
            {
                // The address is moved off 30 first, so reading 30 back proves the reset changed
                // the control.
                window.Control<NumericUpDown>("currentModbusAddress").Value = 7;
                window.Click("buttonDefaultSettingsReset_Click");
                Assert.Contains(seen, s => s.Contains("Default settings restored!"));
                Assert.Equal(30, window.Control<NumericUpDown>("currentModbusAddress").Value);
                window.Click("buttonEraseExtFlash_Click");
                // The erase disables the tabs at once and shows a progress bar. Both are checked
                // before any pumping.
                Assert.False(window.Control<TabControl>("tabControlMain").Enabled);
                var bar = Application.OpenForms.OfType<ProgBar>().Single(b => b.Visible);
                Assert.True(window.Pump(() => window.Control<TabControl>("tabControlMain").Enabled));
                // Once the tabs are enabled again, the bar must have been disposed and the link
                // must still report connected.
                Assert.True(bar.IsDisposed);
                Assert.Equal("RDE300i Connected", window.Status);
            }
        }

        [Fact]
        public void InternalCommsResetAndModbusEnableBringTheDeviceBackToModbus()
        {
            using (var device = new DeviceFixture())
            using (var window = MainWindow.Engineering(device.PortName))
            {
                window.Click("buttonResetInternalComms_Click");
                // After the internal comms reset, the status must drop to not connected. A 2 s
                // wait follows before reconnecting with the Connect tab's update button.
                Assert.True(window.Pump(() => window.Status == "RDE300i Not Connected"));
                window.Pump(() => false, 2000);
                window.Click("buttonComUpdate_Click");
                Assert.True(window.Pump(() => window.Status == "RDE300i Connected"));
                // Left in pass mode the device answers no Modbus until Modbus mode is enabled.
                var settings = new CommSettings(device.PortName, 3, 0);
                // Task.Run keeps EnterPassModeLowSide off the window thread, and the test thread
                // blocks on its Result.
                Assert.True(Task.Run(() => window.Control<Rde300iPresenter>("presenter").EnterPassModeLowSide(settings)).Result);
                // Modbus enable, a 2 s wait and a reconnect must bring the status back to
                // connected.
                window.Click("buttonModbusEnable_Click");
                window.Pump(() => false, 2000);
                window.Click("buttonComUpdate_Click");
                Assert.True(window.Pump(() => window.Status == "RDE300i Connected"));
            }
        }

        [Fact]
        public void EngineeringTabOverridesReadsWritesAndTriggers()
        {
            using (var device = new DeviceFixture())
            using (var window = MainWindow.Engineering(device.PortName))
            {
                // An engineering window lists EngineeringPage, but the plain window made below
                // must not.
                Assert.Contains(window.Control<TabPage>("EngineeringPage"), window.Control<TabControl>("tabControlMain").TabPages.Cast<TabPage>());
                window.Click("buttonTestOvrEn_Click");
                Assert.True(window.Pump(() => window.Control<Label>("labelOverrideStatus").Text != ""));
                // 50903 reads back a fixed value held by the fixture.
                Assert.Equal("9753.247", Read(window, 50903));
                // The register is filled in but the value is left empty, so the next click is
                // refused.
                window.Control<TextBox>("textBoxEngReg").Text = "50155";
                // An empty value is refused with a message.
                var seen = new List<string>();
                // The Answer hook covers only this click; the later Set click runs with no hook.
                using (MainWindow.Answer(seen, form => form.Close()))
                {
                    window.Click("buttonEngSetReg_Click");
                }
                Assert.Contains(seen, s => s.Contains("Invalid register or value"));
                window.Control<TextBox>("textBoxEngValue").Text = "600";
                window.Click("buttonEngSetReg_Click");
                // The read is polled because the write completes asynchronously.
                Assert.True(window.Pump(() => Read(window, 50155) == "600"));
                // Each sweep numbers itself one on in register 1055.
                float sweep = float.Parse(Read(window, 1055));
                window.Click("buttonTrigger_Click");
                // The trigger must raise the sweep count by exactly one.
                Assert.True(window.Pump(() => float.Parse(Read(window, 1055)) == sweep + 1));
                // A negative value read back as written is a good write; a write that the device,
                // sent to pass mode by the one before, leaves unanswered is not.
                Assert.True(Write(window, new Dictionary<int, float> { { 51319, -0.29f } }));
                Assert.False(Write(window, new Dictionary<int, float> { { 50805, RDE300iKeys.LOCK_KEY }, { 60001, 1 } }));
            }
            using (var window = new MainWindow())
            {
                Assert.DoesNotContain(window.Control<TabPage>("EngineeringPage"), window.Control<TabControl>("tabControlMain").TabPages.Cast<TabPage>());
            }
        }

        [Fact]
        public void HighSideWindowSendsACommandAndShowsTheReply()
        {
            // reply and log are shared between the dialog callback and the test body.
            string reply = null;
            TextBox log = null;
            var clock = Stopwatch.StartNew();
            using (var device = new DeviceFixture())
            using (var window = MainWindow.Engineering(device.PortName))
            using (MainWindow.Answer(new List<string>(), form =>
            {
                // The first call sends the command and keeps its log. Later calls wait for a #VF
                // reply or 20 s, then save the log text and close the form.
                if (log == null)
                {
                    log = Send(form, "Firmware Version");
                }
                else if (log.Text.Contains("#VF") || clock.ElapsedMilliseconds > 20000)
                {
                    reply = log.Text;
                    form.Close();
                }
            }))
            {
                window.Click("buttonEngUI_Click");
                // The test also waits for buttonEngUI to be enabled again after the form closes.
                Assert.True(window.Pump(() => reply != null && window.Control<Button>("buttonEngUI").Enabled));
                Assert.Contains("#VF, 112", reply);
                // The version in the reply matches register 50113.
                Assert.Equal("112", Read(window, 50113));

                // High Side Terminal talks on the Connect tab's port to a device left in pass mode.
                window.Control<TextBox>("textBoxEngReg").Text = "50805";
                // This write leaves the device in pass mode. The window then disconnects before
                // the terminal opens on the same port.
                window.Control<TextBox>("textBoxEngValue").Text = "1800.18";
                window.Click("buttonEngSetReg_Click");
                window.Click("buttonDisconnect_Click");
                window.Click("buttonHighSideTerminal_Click");
                var terminal = Application.OpenForms.OfType<RDE300i_HighSideUI>().Single(f => f.Visible);
                log = Send(terminal, "Firmware Version");
                Assert.True(window.Pump(() => log.Text.Contains("#VF, 112"), 20000));
                terminal.Close();
                // Afterwards the device is returned to Modbus and reconnected, as in the comms
                // reset test.
                window.Click("buttonModbusEnable_Click");
                window.Pump(() => false, 2000);
                window.Click("buttonComUpdate_Click");
                Assert.True(window.Pump(() => window.Status == "RDE300i Connected"));
            }
        }

        // Sends command from the high-side window; its log, which the replies reach, is returned.
        private static TextBox Send(Form terminal, string command)
        {
            // The form must have exactly one flow panel holding one combo box and one button, plus
            // one text box. Otherwise Single throws. The command is chosen by its UiField text.
            var panel = terminal.Controls.OfType<FlowLayoutPanel>().Single().Controls;
            var commands = panel.OfType<ComboBox>().Single();
            commands.SelectedItem = commands.Items.Cast<Command>().Single(c => c.UiField == command);
            panel.OfType<Button>().Single().PerformClick();
            return terminal.Controls.OfType<TextBox>().Single();
        }
    }
}

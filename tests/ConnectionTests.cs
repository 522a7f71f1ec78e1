/*
 * Drives the main configuration window against a device fixture on a serial port, end to end
 * through the connection tab: the lists filled on start, connecting and reading the device
 * identity, port refresh and Find, the help text, applying new communication settings, the
 * firmware-update offer and the settings file written on close. The class shares one fixture
 * through IClassFixture, so what one test writes stays for the next. Tests that change the
 * device's address, speed or registers make a fresh fixture of their own instead. Results that
 * arrive later are awaited with Pump and a predicate, and Pump's result is asserted so a check
 * that never comes true fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fenmelin.Modbus;
using RDE300i_ConfigMgr;
using Xunit;

namespace RDE300iConfigMgr.Tests
{
    public class ConnectionTests : IClassFixture<DeviceFixture>
    {
        /// <summary>
        /// Made once by xunit for the whole class and handed to every test instance, so all tests
        /// here talk to the same device.
        /// </summary>
        private readonly DeviceFixture device;

        public ConnectionTests(DeviceFixture device)
        {
            this.device = device;
        }

        [Fact]
        public void MainWindowListsTheConfigurationsAndThePort()
        {
            using (var window = new MainWindow())
            {
                Assert.Equal(3, window.Control<ComboBox>("comboBoxConfigurations").Items.Count);
                // The port list holds objects, so each is turned into text before it is compared
                // with the fixture's port name.
                Assert.Contains(device.PortName, window.Control<ComboBox>("cbComPort").Items.Cast<object>().Select(x => x.ToString()));
                Assert.StartsWith("RDE300i Configuration Manager - Version", window.Form.Text);
            }
        }

        [Fact]
        public void ConnectShowsTheDeviceIdentityAndAWrongAddressDoesNot()
        {
            using (var window = MainWindow.Connected(device.PortName))
            {
                Assert.Equal("RDE300i Connected", window.Status);
                // Pump is used because the identity labels are filled after the status line; the
                // part number and high-side firmware are read with them.
                Assert.True(window.Pump(() => window.Control<Label>("serialNumberLabel").Text.Contains("210345")));
                Assert.Contains("500100", window.Control<Label>("partNumberLabel").Text);
                Assert.True(window.Pump(() => window.Control<Label>("lowSideFwLabel").Text == "7612"));
                Assert.Contains("112", window.Control<Label>("highSideFirmwareLabel").Text);
                // Click is given the handler's name, not the button's.
                window.Click("buttonDisconnect_Click");
                Assert.True(window.Pump(() => window.Status == "RDE300i Not Connected"));
            }
            // Nothing answers at address 5 (Find below locates the device at 30), so this window
            // stays disconnected.
            using (var window = MainWindow.Connected(device.PortName, 5))
            {
                Assert.Equal("RDE300i Not Connected", window.Status);
            }
        }

        [Fact]
        public void RefreshListsThePortFindConnectsAndHelpExplains()
        {
            using (var window = new MainWindow())
            {
                var ports = window.Control<ComboBox>("cbComPort");
                // Emptying the list first makes the selection below prove that Refresh filled it
                // again.
                ports.Items.Clear();
                window.Click("buttonRefreshComPort_Click");
                ports.SelectedItem = device.PortName;
                Assert.Equal(device.PortName, ports.SelectedItem);
                // Wrong address, speed and format are set on purpose, so the asserted 30 and 57600
                // 8-N-1 can only come from Find.
                window.Control<NumericUpDown>("nudModbusAddressCurrent").Value = 5;
                window.Control<ComboBox>("cbBaudRateCurrent").SelectedIndex = 0;
                window.Control<ComboBox>("cbDataFormat").SelectedIndex = 1;
                window.Click("Findbutton_Click");
                Assert.True(window.Form.Connected);
                Assert.Equal(30, window.Control<NumericUpDown>("nudModbusAddressCurrent").Value);
                Assert.Equal("57600 8-N-1", window.Control<ComboBox>("cbBaudRateCurrent").Text + " " + window.Control<ComboBox>("cbDataFormat").Text);
                string help = null;
                // Registered before the click, so the dialog with this title is captured on
                // opening; Texts gathers the text of the dialog and all its controls.
                MainWindow.Answer("Connection Support", f => help = Texts(f));
                window.Click("buttonCxnHelp_Click");
                Assert.Contains("Press the \"Find\" button", help);
                Assert.Contains("Updating RDE300i Firmware", help);
            }
        }

        [Fact]
        public void ApplyWritesNewCommSettingsAndReconnectsWithThem()
        {
            // A fresh device, since Apply leaves it at address 12 and 115200 baud, which the
            // shared fixture's other tests could not reach.
            using (var fresh = new DeviceFixture())
            using (var window = MainWindow.Connected(fresh.PortName))
            {
                window.Control<TabControl>("tabControlMain").SelectedIndex = 1;
                window.Control<NumericUpDown>("updateModbusAddress").Value = 12;
                window.Control<ComboBox>("updateBaudRateCB").SelectedIndex = 4;
                window.Control<ComboBox>("updateDataFormatCB").SelectedIndex = 1;
                window.Click("buttonApply_Click");
                Assert.True(window.Pump(() => window.Control<Label>("labelCommSettingsStatus").Text == "Settings successfully updated!"));
                // The main tab's current settings follow the applied ones, showing the window
                // reconnected with them.
                Assert.Equal("115200 8-N-2", window.Control<ComboBox>("cbBaudRateCurrent").Text + " " + window.Control<ComboBox>("cbDataFormat").Text);
                // A device that answers the ping with another value is not taken as reconnected.
                var write = window.Control<Rde300iPresenter>("presenter").UpdateSettings(new Dictionary<int, float> { { 50201, 1234 } });
                // The write puts 1234 into 50201, the register the client reads as the ping reply,
                // so the reconnect after the next Apply fails its check.
                window.Pump(() => write.IsCompleted);
                window.Click("buttonApply_Click");
                Assert.True(window.Pump(() => window.Control<Label>("labelCommSettingsStatus").Text == "Error updating Modbus Settings"));
                // After the failed reconnect the window reports itself disconnected.
                Assert.False(window.Form.Connected);
            }
        }

        [Fact]
        public void StartOffersAFirmwareUpdateAndCloseWritesTheSettingsFile()
        {
            // xunit's shadow copy of the program leaves out Versioning.xml, which it reads beside itself.
            string versions = Path.Combine(Path.GetDirectoryName(typeof(RDE300i_ConfigMgr_Main).Assembly.Location), "Versioning.xml");
            // Copied only when missing, so a second run does not fail on an existing target.
            if (!File.Exists(versions)) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Versioning.xml"), versions);
            // The settings file: the program's .exe.config, in a test the test assembly's.
            string settings = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, original = File.ReadAllText(settings);
            // The finally restores the settings file even when an assertion fails.
            try
            {
                using (var fresh = new DeviceFixture())
                {
                    // The value is written straight to the device before the window connects, as a
                    // device already set up; with it the window offers a firmware update.
                    var client = new ModbusRTUClient(30, fresh.PortName, 57600, ModbusRTUClient.RtuDataFormat.DF_8n1);
                    client.Connect(30);
                    client.WriteRegister(50109, 7000f);
                    client.Disconnect();
                    // A static flag keeps its value between tests in the same process, so it is
                    // cleared before the window starts.
                    SoftwareUpdateInfo.localInfoObtained = false;
                    string message = null;
                    MainWindow.Answer("Firmware Update", f => message = Texts(f));
                    using (var window = MainWindow.Connected(fresh.PortName))
                    {
                        Assert.True(window.Pump(() => message != null));
                        Assert.Contains("Firmware update available", message);
                        // The INTERNAL entry is removed, so the assertion after the close can only
                        // pass if closing writes it back.
                        File.WriteAllLines(settings, File.ReadAllLines(settings).Where(l => !l.Contains("INTERNAL")));
                        window.Form.Close();
                    }
                }
                Assert.Contains("<add key=\"INTERNAL\" value=\"true\" />", File.ReadAllText(settings));
            }
            finally
            {
                // ConfigurationManager caches sections, so after restoring the file appSettings is
                // refreshed; the type is found by its assembly-qualified name and RefreshSection
                // called statically.
                File.WriteAllText(settings, original);
                Type.GetType("System.Configuration.ConfigurationManager, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
                    .GetMethod("RefreshSection").Invoke(null, new object[] { "appSettings" });
            }
        }

        private static string Texts(Control control)
        {
            // Depth first, parent before children: a form titled "Help" holding a label "A" and a
            // button "OK" gives "HelpAOK".
            return control.Text + string.Concat(control.Controls.Cast<Control>().Select(Texts));
        }
    }
}

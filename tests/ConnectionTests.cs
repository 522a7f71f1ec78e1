using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RDE300iConfigMgr.Tests
{
    public class ConnectionTests : IClassFixture<DeviceFixture>
    {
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
                Assert.True(window.Pump(() => window.Control<Label>("serialNumberLabel").Text.Contains("210345")));
                Assert.Contains("500100", window.Control<Label>("partNumberLabel").Text);
                Assert.True(window.Pump(() => window.Control<Label>("lowSideFwLabel").Text == "7612"));
                Assert.Contains("112", window.Control<Label>("highSideFirmwareLabel").Text);
                window.Click("buttonDisconnect_Click");
                Assert.True(window.Pump(() => window.Status == "RDE300i Not Connected"));
            }
            using (var window = MainWindow.Connected(device.PortName, 5))
            {
                Assert.Equal("RDE300i Not Connected", window.Status);
            }
        }
    }
}

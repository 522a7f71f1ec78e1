/*
 * Exercises the Modbus RTU client and the RDE300i command classes against the shared device
 * fixture at 57600 baud, 8-N-1: reads and writes of each value type and their byte order, null
 * results when nothing answers or the client is closed, the low-side connect, test override and
 * calibration-table commit, the high-side pass-through exchange and its release of the serial
 * port, and the register-name enums against their addresses. The low-side command class keeps its
 * client statically, so every test that connects it disconnects it in a finally or before moving
 * on, leaving the port free for the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Fenmelin.Modbus;
using Fenmelin.RDE300i_Library;
using Xunit;
using Fmt = Fenmelin.Modbus.ModbusRTUClient.RtuDataFormat;
using Reg = Fenmelin.RDE300i_Library.RDE300iRegisters.RegisterAddress;

namespace RDE300iConfigMgr.Tests
{
    public class ModbusTests : IClassFixture<DeviceFixture>
    {
        private readonly DeviceFixture device;

        public ModbusTests(DeviceFixture device)
        {
            this.device = device;
        }

        /// <summary>
        /// Connect returns an empty string on success; asserting it makes a failed open fail the
        /// test here, not at the first read.
        /// </summary>
        private ModbusRTUClient Open(int address)
        {
            var client = new ModbusRTUClient(address, device.PortName, 57600, Fmt.DF_8n1);
            Assert.Equal("", client.Connect(address));
            return client;
        }

        [Fact]
        public void ClientWritesAndReadsEachRegisterType()
        {
            var client = Open(30);
            try
            {
                // One float whatever the count up to 2; floats travel most significant byte first.
                Assert.Equal(new List<float> { 3001f }, client.ReadRegister<float>(50201));
                // A write returns 1 when the device accepts it.
                Assert.Equal(1, client.WriteRegister<float>(60001, 1.0f));
                // Two registers read as one byte[] give four bytes.
                byte[] wire = client.ReadRegister<byte[]>(60001, 2)[0];
                // 1.0f in IEEE 754, most significant byte first.
                Assert.Equal(new byte[] { 0x3F, 0x80, 0, 0 }, wire);
                Assert.Equal(ModbusFrame.RdeGetBytes(1.0f), wire);
                Assert.Equal(new List<float> { 1.0f }, client.ReadRegister<float>(60001, 1));
                // Both floats go in one write; reading four registers gives them back as two
                // floats, two registers each.
                Assert.Equal(1, client.WriteRegister(60001, new float[] { -2.5f, 7.25f }));
                Assert.Equal(new List<float> { -2.5f, 7.25f }, client.ReadRegister<float>(60001, 4));
                // An int or uint spans two registers; short, ushort and byte take one.
                client.WriteRegister(60001, -1234567);
                Assert.Equal(-1234567, client.ReadRegister<int>(60001, 2)[0]);
                client.WriteRegister(60001, 4000000000u);
                Assert.Equal(4000000000u, client.ReadRegister<uint>(60001, 2)[0]);
                client.WriteRegister(60001, (short)-300);
                Assert.Equal((short)-300, client.ReadRegister<short>(60001, 1)[0]);
                client.WriteRegister(60001, (ushort)65000);
                Assert.Equal((ushort)65000, client.ReadRegister<ushort>(60001, 1)[0]);
                client.WriteRegister(60001, (byte)200);
                Assert.Equal((byte)200, client.ReadRegister<byte>(60001, 1)[0]);
                // An odd byte[] is padded to whole registers.
                client.WriteRegister(60001, new byte[] { 1, 2, 3 });
                Assert.Equal(new byte[] { 1, 2, 3, 0 }, client.ReadRegister<byte[]>(60001, 2)[0]);
            }
            finally
            {
                client.Disconnect();
            }
        }

        [Fact]
        public void UnansweredOrClosedClientGivesNull()
        {
            var client = Open(99);
            // A short timeout keeps the unanswered calls brief.
            client.Timeout = TimeSpan.FromMilliseconds(200);
            // Nothing answers at 99, so read and write give null rather than throwing.
            Assert.Null(client.ReadRegister<float>(50201, 2));
            Assert.Null(client.WriteRegister(60001, 1f));
            // The address changes on the open client, with no new connect.
            client.setRTUaddress(30);
            Assert.NotNull(client.ReadRegister<float>(50201, 2));
            client.Disconnect();
            Assert.False(client.IsConnected());
            // After Disconnect a read gives null as well.
            Assert.Null(client.ReadRegister<float>(50201, 2));
        }

        [Fact]
        public void LowSideConnectsAndCommitsTestOverrideAndCalTable()
        {
            // No device answers at 99: a second try does not take the unverified link for one.
            var nobody = new CommSettings(device.PortName, 3, 0) { Address = 99 };
            // The second call must fail too, so the first failed attempt leaves nothing the second
            // would take as connected.
            Assert.False(RDE300i_LowSideCommand.Connect(nobody));
            Assert.False(RDE300i_LowSideCommand.Connect(nobody));
            Assert.True(RDE300i_LowSideCommand.Connect(new CommSettings(device.PortName, 3, 0) { Address = 30 }));
            try
            {
                // The override is accepted in both directions.
                Assert.True(RDE300i_LowSideCommand.setTestOverride(true));
                Assert.True(RDE300i_LowSideCommand.setTestOverride(false));
                // The commit is refused until the table is unlocked.
                Assert.Equal(RDE3000iCmdStatus.CMD_FAILED, RDE300i_LowSideCommand.writeCalTable());
                // Unlocking first lets the same commit succeed.
                Assert.Equal(RDE3000iCmdStatus.GOOD, RDE300i_LowSideCommand.unlockCalTable());
                Assert.Equal(RDE3000iCmdStatus.GOOD, RDE300i_LowSideCommand.writeCalTable());
            }
            finally
            {
                // The static client is closed, so the next test can open the port.
                RDE300i_LowSideCommand.Client.Disconnect();
            }
        }

        [Fact]
        public async Task HighSideRepliesToEachCommandAndLeavesNoPortOpen()
        {
            // A fresh device, since pass mode changes its state for later tests.
            using (var passDevice = new DeviceFixture())
            {
                var settings = new CommSettings(passDevice.PortName, 3, 0) { Address = 30 };
                Assert.True(RDE300i_LowSideCommand.Connect(settings));
                // After pass mode the low-side client is closed, so the high-side link can open
                // the same port.
                Assert.True(await RDE300i_LowSideCommand.EnterPassModeLowSide());
                RDE300i_LowSideCommand.Client.Disconnect();

                var link = new RDE300i_HighSideCommunication(settings);
                // The high side answers "#V" with "#V, 112", the firmware shown in the window's
                // identity labels.
                Assert.Equal("#V, 112", await link.WriteAndReceive("#V", settings, 500));
                // A second exchange after the first one's time-out is answered too.
                await Task.Delay(700);
                Assert.Equal("#V, 112", await link.WriteAndReceive("#V", settings, 500));
                // A later link, as the next step of a job opens one, releases the earlier port.
                new RDE300i_HighSideCommunication(settings).CloseSerialPort();
                // No descriptor of this process may still point at the port's line.
                Assert.Empty(OpenFiles(passDevice.PortName));

                var replies = new List<string>();
                // Replies come through Progress, so they arrive later; the loop below polls for up
                // to five seconds.
                var highSide = new RDE300i_HighSide(new Progress<string>(replies.Add));
                highSide.connect(settings);
                // Connecting twice must not leave a second port open, as checked after disconnect.
                highSide.connect(settings);
                highSide.sendCommand("#V", settings);
                var clock = Stopwatch.StartNew();
                while (!replies.Contains("#V, 112") && clock.ElapsedMilliseconds < 5000) await Task.Delay(100);
                highSide.disconnect();
                Assert.Contains("#V, 112", replies);
                Assert.Empty(OpenFiles(passDevice.PortName));
            }
        }

        // This process's open files that are the line behind port (a pty that port links to).
        private static string[] OpenFiles(string port)
        {
            // readlink -f resolves the port's link to its pty, and find lists the entries in this
            // process's /proc fd directory that link to it, one per line.
            string output = DeviceFixture.Output("sh", "-c \"find /proc/" + Process.GetCurrentProcess().Id + "/fd -lname $(readlink -f " + port + ")\"");
            // No match gives an empty array.
            return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Two names share 50141; Enum.Parse resolves each to the same value.
        /// </summary>
        [Theory]
        [InlineData(typeof(Reg), "PingResponse", 50201)]
        [InlineData(typeof(Reg), "DeviceAddress", 50001)]
        [InlineData(typeof(Reg), "Configuration", 50123)]
        [InlineData(typeof(Reg), "TesterOverrideReq", 50903)]
        [InlineData(typeof(Reg), "FreqHz", 1001)]
        [InlineData(typeof(Reg), "EventLogTimestampUTC", 53123)]
        [InlineData(typeof(Reg), "normStatusLDR", 50607)]
        [InlineData(typeof(Reg), "EXTTRIGGER", 50141)]
        [InlineData(typeof(Reg), "RDE300I_EDIT_NUM_FOLLOWERS_CONFIG_ADDRESS", 50141)]
        [InlineData(typeof(RDE300iRegisters.CommRegisters), "MEAS_LIM_NORM_FTOR_PMAX", 51329)]
        [InlineData(typeof(RDE300iRegisters.SystemEventRegisters), "SYS_FACTORY_DATA_COMMAND", 50309)]
        public void ProgramRegisterNamesResolveToTheMap(Type map, string name, int address)
        {
            // Enum.Parse is case sensitive and throws for a name the enum lacks.
            Assert.Equal(address, Convert.ToInt32(Enum.Parse(map, name)));
        }
    }
}

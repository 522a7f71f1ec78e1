/*
 * Exercises the YMODEM client against the simulated device. In the first test, a Modbus write of
 * LOCK_KEY to COMM_CONTROL comes before a YMODEM session at 115200 baud that receives the device's
 * prompt and sends a firmware file. The new low side revision is then read back over Modbus. The
 * second test checks the TIMEOUT and FILE_ERR statuses. Counter sums whatever the client reports.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Fenmelin.Modbus;
using Fenmelin.RDE300i_Library;
using Fenmelin.YMODEM;
using Xunit;
using YStatus = Fenmelin.YMODEM.yModemClient.statusCodes;

namespace RDE300iConfigMgr.Tests
{
    public class YModemTests
    {
        /// <summary>
        /// Total only adds reported values, so it counts progress steps rather than bytes.
        /// </summary>
        private class Counter : IProgress<int>
        {
            public int Total;

            public void Report(int value)
            {
                Total += value;
            }
        }

        [Fact]
        public async Task LowSideFirmwareIsSentToTheBootloaderAndItsVersionReported()
        {
            using (var device = new DeviceFixture())
            {
                var modbus = new ModbusRTUClient(30, device.PortName, 57600, ModbusRTUClient.RtuDataFormat.DF_8n1);
                // Connect returns an empty string on success.
                Assert.Equal("", modbus.Connect(30));
                modbus.WriteRegister((ushort)RDE300iRegisters.CommRegisters.COMM_CONTROL, RDE300iKeys.LOCK_KEY);
                modbus.Disconnect();

                // 2500 bytes make three data blocks, the last one padded.
                string file = Path.Combine(Path.GetTempPath(), "500101_v0123.bin");
                File.WriteAllBytes(file, new byte[2500]);
                var progress = new Counter();
                var ymodem = new yModemClient(progress, 1);
                Assert.Equal(YStatus.OK, ymodem.Connect(device.PortName, 115200, 2000));
                // YmodemReceive must return OK before setupCodeFile and the send; with the 500 ms
                // connect timeout in the next test it gives TIMEOUT.
                Assert.Equal(YStatus.OK, await ymodem.YmodemReceive(new byte[] { 0 }, new byte[] { 0x43 }));
                Assert.Equal(YStatus.OK, ymodem.setupCodeFile(file));
                Assert.Equal(YStatus.OK, await ymodem.YmodemSendFile());
                ymodem.Disconnect();
                File.Delete(file);
                // Progress comes to one step per data block.
                Assert.Equal(3, progress.Total);

                Assert.Equal("", modbus.Connect(30));
                // The revision read back is 123, taken from the v0123 in the file's name.
                Assert.Equal(123f, modbus.ReadRegister<float>((ushort)RDE300iRegisters.RegisterAddress.FirmwareRevisionLowSide)[0]);
                modbus.Disconnect();
            }
        }

        [Fact]
        public async Task MissingFileAndDeviceThatNeverAsksGiveTheirStatuses()
        {
            using (var device = new DeviceFixture())
            {
                // No progress sink is passed here.
                var ymodem = new yModemClient(null, 1);
                ymodem.Connect(device.PortName, 115200, 500);
                Assert.Equal(YStatus.TIMEOUT, await ymodem.YmodemReceive(new byte[] { 0 }, new byte[] { 0x43 }));
                // A path to a missing file gives FILE_ERR.
                Assert.Equal(YStatus.FILE_ERR, ymodem.setupCodeFile(Path.Combine(Path.GetTempPath(), "no-such-firmware.bin")));
                ymodem.Disconnect();
            }
        }
    }
}

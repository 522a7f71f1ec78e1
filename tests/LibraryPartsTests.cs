/*
 * Checks library pieces on their own, outside the main window: the flash-dump CRC helper, the EFM8
 * bootloader client's statuses and how its send ends when the line fails, the CSV writer's output,
 * the calibration certificate's fields, and printing that certificate to a file. No class fixture
 * is used; the bootloader test opens a device fixture only for the time it connects, and the
 * printing test needs a print queue named LabelPrinter.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Fenmelin.CSV_Writer;
using Fenmelin.EFM8_Bootloader_Client;
using Label_Printing;
using Xunit;
using EFM8Status = Fenmelin.EFM8_Bootloader_Client.EFM8BootloaderClient.EFM8_status;
using FlashDumpClient = Fenmelin.FlashDump.FlashDump;

namespace RDE300iConfigMgr.Tests
{
    public class LibraryPartsTests
    {
        [Fact]
        public void FlashDumpCrcIsModbusCrcAndRebuildsFromItsBytes()
        {
            byte[] check = Encoding.ASCII.GetBytes("123456789");
            // The end index is inclusive, so Length - 1 (8) covers all nine digits.
            ushort crc = FlashDumpClient.ModRTU_CRC(check, 0, check.Length - 1);
            // The expected value is the check value for the ASCII digits 1 to 9.
            Assert.Equal(0x4B37, crc);
            // convertCrc takes the low byte then the high byte, so 0x4B37 is split into 0x37 and
            // 0x4B and must come back whole.
            Assert.Equal(crc, FlashDumpClient.convertCrc((byte)(crc & 0xFF), (byte)(crc >> 8)));
            // endIndex is inclusive: the CRC of a part is that of the part alone.
            Assert.Equal(FlashDumpClient.ModRTU_CRC(check.Take(4).ToArray(), 0, 3), FlashDumpClient.ModRTU_CRC(check, 0, 3));
        }

        [Fact]
        public void EFM8ClientRefusesAFileItCannotOpenAndNamesEachStatus()
        {
            var client = new EFM8BootloaderClient();
            // A file that does not exist gives FILE_ERR before any port is opened.
            Assert.Equal(EFM8Status.FILE_ERR, client.setupCodeFile(Path.Combine(Path.GetTempPath(), "no-such-firmware.efm8")));
            // A port path that does not exist gives PORT_ERR.
            Assert.Equal(EFM8Status.PORT_ERR, client.Connect("/dev/no-such-port", 57600, 0, 100));
            Assert.Equal("Could not read EFM8 file", EFM8BootloaderClient.getStatus(EFM8Status.FILE_ERR));
            Assert.Equal("NAK from device", EFM8BootloaderClient.getStatus(EFM8Status.NAK));
            // A status with no message gives an empty string.
            Assert.Equal("", EFM8BootloaderClient.getStatus((EFM8Status)99));

            // A line that fails while a frame is written ends the send with a status, the file
            // and the port closed.
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[] { 0x24, 1, 0x36 });
            using (var device = new DeviceFixture())
            {
                // The port is open only inside this block; leaving it disposes the device, so the
                // line is gone before sendFile runs.
                Assert.Equal(EFM8Status.GOOD, client.Connect(device.PortName, 57600, 0, 500));
                Assert.Equal(EFM8Status.GOOD, client.setupCodeFile(file));
            }
            // sendFile returns a task; Result blocks until the send ends, here in TIMEOUT since no
            // device replies.
            Assert.Equal(EFM8Status.TIMEOUT, client.sendFile().Result);
            File.Open(file, FileMode.Open).Dispose();
            File.Delete(file);
        }

        /// <summary>
        /// The header follows the order of the properties, Name then Value, as the expected first
        /// line shows.
        /// </summary>
        public class Sample
        {
            public string Name { get; set; }
            public int Value { get; set; }
        }

        [Fact]
        public async Task CsvWriterWritesHeaderThenRecords()
        {
            string path = Path.GetTempFileName();
            var writer = new SolrizoCsvWriter(path);
            await writer.WriteSectionHeader<Sample>();
            await writer.WriteNextRecord(new Sample { Name = "a", Value = 1 });
            await writer.WriteNextRecord(new Sample { Name = "b", Value = 2 });
            // Close is awaited before reading, so every record is in the file.
            await writer.Close();
            Assert.Equal(new[] { "Name,Value", "a,1", "b,2" }, File.ReadAllLines(path));
            File.Delete(path);
        }

        [Fact]
        public void CalibrationCertificateFillsItsFieldsAndQrCode()
        {
            // The six-argument form takes the serial number and calibration date as text; each
            // appears on its label with its prefix.
            using (var certificate = new CalibrationCertificate("RDE300i", "500100", "1234", "2026-12-14", "short.url", "https://example.invalid/manual"))
            {
                Assert.Equal("PN: 500100", certificate.Controls["partNumber"].Text);
                Assert.Equal("SN: 1234", certificate.Controls["serialNumber"].Text);
                Assert.Equal("Cal Date: 2026-12-14", certificate.Controls["calibrationDate"].Text);
                Assert.Equal("short.url", certificate.Controls["userDocumentationURL"].Text);
                Assert.NotNull(((PictureBox)certificate.Controls["QRCode"]).Image);
                Assert.NotNull(((PictureBox)certificate.Controls["logo"]).Image);
                // The certificate prints as one page: itself.
                Assert.Same(certificate, certificate.getPages().Single());
            }
        }

        [Fact]
        public void LabelPrinterPrintsTheCertificateToAFile()
        {
            // Needs the printer stand-in: a CUPS queue named LabelPrinter (stubs/printer.sh).
            string path = Path.GetTempFileName();
            // This form takes the serial number as a number and no calibration date.
            using (var certificate = new CalibrationCertificate("RDE300i", "500100", 1234, "short.url", "https://example.invalid/manual"))
            {
                // The certificate is shown before it is printed.
                certificate.Show();
                new LabelPrinter("LabelPrinter", "Label", 200, 300).print(certificate, path);
            }
            string postScript = File.ReadAllText(path);
            File.Delete(path);
            // The file must hold PostScript with exactly one page.
            Assert.StartsWith("%!PS", postScript);
            Assert.Contains("%%Pages: 1", postScript);
        }
    }
}

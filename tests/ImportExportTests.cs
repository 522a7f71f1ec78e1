using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Fenmelin.ImportExportXML;
using Fenmelin.Modbus;
using Fenmelin.RDE300i_Library;
using Xunit;

namespace RDE300iConfigMgr.Tests
{
    public class ImportExportTests
    {
        // A file entry is matched to its register by address; a value that does not parse gives
        // null, which import counts as an error without writing.
        [Theory]
        [InlineData("2.5", 2.5f)]
        [InlineData("abc", null)]
        public void ImportParsesAnEntryForItsRegister(string value, object expected)
        {
            var xml = new XmlDocument();
            xml.LoadXml("<registers><register address=\"50141\" value=\"" + value + "\" /></registers>");
            var parsed = ImportExport.ImportValue(xml.SelectSingleNode("/registers/register"), new ImportRegisters(RDE300iRegisters.Registers));
            Assert.Equal(50141, parsed.Item1.Address);
            Assert.Equal(expected, parsed.Item2);
        }

        // Driven as a user would: the open dialog is given the file and accepted, and the result
        // box the worker shows is read and closed. The device clears command 50309 after acting,
        // so that value fails the read-back; an ignored register is not written.
        [Theory]
        [InlineData(50141, false, 2f, "Import Successfully Completed")]
        [InlineData(50309, false, 0f, "Import completed with 1 error(s)")]
        [InlineData(50141, true, 0f, "Writing to the following registers is not permitted during imports: External Trigger ")]
        public void ImportWritesEachValueAndChecksItByReadingBack(int address, bool ignored, float after, string result)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<registers><register address=\"" + address + "\" value=\"2\" /></registers>");
            var ignore = new Dictionary<int, string>();
            if (ignored) ignore[address] = "External Trigger";
            string text = null;
            using (var device = new DeviceFixture())
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                var client = new ModbusRTUClient(30, device.PortName, 57600, ModbusRTUClient.RtuDataFormat.DF_8n1);
                Assert.Equal("", client.Connect(30));
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (form.GetType().Name == "DialogForm")
                        {
                            form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                            ((Button)form.AcceptButton).PerformClick();
                        }
                        else if (form.Text == "Import Completed" && text == null)
                        {
                            text = (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                            form.BeginInvoke(new Action(form.Close));
                        }
                    }
                };
                timer.Start();
                new ImportExport(client) { registers = RDE300iRegisters.Registers }.import(new ImportRegisters(RDE300iRegisters.Registers), new ImportRegistersIgnore(ignore));
                for (var clock = Stopwatch.StartNew(); text == null && clock.ElapsedMilliseconds < 15000; Thread.Sleep(20))
                {
                    Application.DoEvents();
                }
                timer.Stop();
                Assert.StartsWith(result, text);
                Assert.Equal(after, client.ReadRegister<float>((ushort)address, 2)[0]);
                client.Disconnect();
            }
            File.Delete(file);
        }
    }
}

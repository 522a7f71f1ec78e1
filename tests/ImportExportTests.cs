using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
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
        // so that value fails the read-back; an ignored register is not written; an entry for no
        // register counts as an error.
        [Theory]
        [InlineData(50141, false, 2f, "Import Successfully Completed")]
        [InlineData(50309, false, 0f, "Import completed with 1 error(s)")]
        [InlineData(50141, true, 0f, "Writing to the following registers is not permitted during imports: External Trigger ")]
        [InlineData(12345, false, 0f, "Import completed with 1 error(s)")]
        public void ImportWritesEachValueAndChecksItByReadingBack(int address, bool ignored, float after, string result)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<registers><register address=\"" + address + "\" value=\"2\" /></registers>");
            var ignore = new Dictionary<int, string>();
            if (ignored) ignore[address] = "External Trigger";
            var seen = new List<string>();
            using (var device = new DeviceFixture())
            {
                var client = new ModbusRTUClient(30, device.PortName, 57600, ModbusRTUClient.RtuDataFormat.DF_8n1);
                Assert.Equal("", client.Connect(30));
                using (Answer(file, seen, form => form.Text == "Import Completed"))
                {
                    new ImportExport(client) { registers = RDE300iRegisters.Registers }.import(new ImportRegisters(RDE300iRegisters.Registers), new ImportRegistersIgnore(ignore));
                    Pump(() => seen.Count == 1 && Application.OpenForms.Cast<Form>().All(form => !form.Visible));
                }
                Assert.StartsWith("Import Completed: " + result, seen.Single());
                Assert.Equal(after, client.ReadRegister<float>((ushort)address, 2)[0]);
                client.Disconnect();
            }
            File.Delete(file);
        }

        // Export reads each register into the file the save dialog is given. Closing the progress
        // window cancels it: nothing is saved, also while the user leaves the cancel box open. The
        // device answers at a real line's pace, so the export of 600 registers outlasts the close.
        [Theory]
        [InlineData(false, "Export Completed: Export Successfully Completed")]
        [InlineData(true, "Export Status: Export canceled")]
        public void ExportSavesEachRegisterAndACancelSavesNothing(bool cancel, string result)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var seen = new List<string>();
            Stopwatch held = null;
            Environment.SetEnvironmentVariable("RDE300I_LINE_SPEED", "1");
            var paced = new DeviceFixture();
            Environment.SetEnvironmentVariable("RDE300I_LINE_SPEED", null);
            using (var device = paced)
            {
                var client = new ModbusRTUClient(30, device.PortName, 57600, ModbusRTUClient.RtuDataFormat.DF_8n1);
                Assert.Equal("", client.Connect(30));
                using (Answer(file, seen, form => form.Text == "Export Completed" || cancel && form.Text == "Export Progress" || form.Text == "Export Status" && (held = held ?? Stopwatch.StartNew()).ElapsedMilliseconds > 4000))
                {
                    new ImportExport(client).export(new ExportRegisters(RDE300iRegisters.Registers.Take(cancel ? 600 : 2).ToList()));
                    Pump(() => seen.Count == 1 && Application.OpenForms.Cast<Form>().All(form => !form.Visible));
                }
                client.Disconnect();
            }
            Assert.Equal(result, seen.Single());
            Assert.Equal(!cancel, File.Exists(file));
            if (!cancel) Assert.Equal(2, Regex.Matches(File.ReadAllText(file), "<register ").Count);
            File.Delete(file);
        }

        // The program's float export of a list so short that it ends before its progress window
        // shows still closes that window, saves the file and says so.
        [Fact]
        public void FloatExportOfAShortListSavesTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            var seen = new List<string>();
            using (Answer(file, seen, form => form.Text == "Export Completed"))
            {
                RDE300i_ConfigMgr.RDE300i_ConfigMgr_Main.exportFloatRegisters(RDE300iRegisters.Registers.Take(2).ToList());
                Pump(() => seen.Count == 1 && Application.OpenForms.Cast<Form>().All(form => !form.Visible));
            }
            Assert.StartsWith("Export Completed: Export Successfully Completed", seen.Single());
            Assert.Equal(2, Regex.Matches(File.ReadAllText(file), "<register ").Count);
            File.Delete(file);
        }

        // While it lives, answers as a user would about every 200 ms: a file dialog is given file
        // and accepted; a message box is read into seen ("title: text"); a window or box is closed
        // when close says so.
        private static System.Windows.Forms.Timer Answer(string file, List<string> seen, Func<Form, bool> close)
        {
            var read = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Visible && form.IsHandleCreated).ToArray())
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (form.GetType().Name == "DialogForm")
                    {
                        form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        ((Button)form.AcceptButton).PerformClick();
                    }
                    else
                    {
                        if (form.GetType().Name.Contains("Message") && read.Add(form)) seen.Add(form.Text + ": " + (text != null ? text.GetValue(form) : string.Join(" ", form.Controls.OfType<Label>().Select(c => c.Text))));
                        if (close(form)) form.BeginInvoke(new Action(form.Close));
                    }
                }
            };
            timer.Start();
            return timer;
        }

        private static void Pump(Func<bool> done, int timeoutMs = 30000)
        {
            for (var clock = Stopwatch.StartNew(); !done() && clock.ElapsedMilliseconds < timeoutMs; Thread.Sleep(20))
            {
                Application.DoEvents();
            }
        }
    }
}

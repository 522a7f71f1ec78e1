/*
 * Moves register values between a Modbus RTU device and an XML file, reading from the file the
 * address and value attributes of /registers/register elements. Export asks for a file and reads
 * each register on a worker thread, choosing the read by the type of its default value. It hands
 * each value as text to the register's ExportValue and saves the document at the end. Import asks
 * for a file and turns each register element into a typed value through ImportValue; it then
 * writes the value, reads it back and compares, skipping addresses in an ignore map. In both, a
 * second thread polls the progress form for a cancel request and sets a flag that the worker
 * checks. Failures are counted rather than stopping the run, and the count is reported in a
 * closing message box.
 */
using Fenmelin.ImportExportXML;
using Fenmelin.Modbus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace Fenmelin.ImportExportXML
{
    public class ImportExport
    {
        /// <summary>
        /// Device connection shared by export and import; every read and write in the worker
        /// threads goes through it, so it is used off the UI thread.
        /// </summary>
        public ModbusRTUClient client;
        public List<ModbusRegister> exportRegisters;
        public List<ModbusRegister> registers;
        /// <summary>
        /// Filter string used by both the save and open dialogs: XML files first, then all files.
        /// </summary>
        public string fileFilter = "Xml Files (*.xml)|*.xml|All Files (*.*)|*.*";

        public ImportExport(ModbusRTUClient client)
        {
            this.client = client;
        }


        /// <summary>
        /// Steps run in order: build the empty document, then ask for a file, returning with
        /// nothing read if the dialog is not confirmed. Reading then runs on a worker thread while
        /// ShowDialog holds the caller on the progress form.
        /// </summary>
        public void export(ExportRegisters export)
        {


            var registers = export.registers;
            // Counts registers whose value could not be read or exported; each failure adds one
            // and the run goes on.
            int errors = 0;
            XmlDocument xml = new XmlDocument();
            // Root element; every ExportValue call receives it, and it is saved only after the
            // whole list has been read without a cancel.
            XmlElement registersNode = xml.CreateElement("registers");

            xml.AppendChild(registersNode);

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = fileFilter;


            if (DialogResult.OK != sfd.ShowDialog())
            {
                return;
            }

            // Shared by the worker and the monitor thread: the monitor sets it on a cancel request
            // and the worker checks it after each read.
            var canceled = false;
            // The progress form is sized to the register count, with one UpdateProgress per
            // exported register.
            var progressBar = new ImpExpProgress(registers.Count)
            {
                Text = "Export Progress",
            };

            // Worker: reads the registers one at a time in list order; all device access happens
            // here, off the UI thread.
            var backgroundThread = new Thread(() =>
            {

                foreach (var reg in registers)
                {
                    // Every case sets val to the read value as text, or to "NaN" with one error
                    // when the read does not return exactly one item.
                    string val = "";
                    try
                    {
                        // The kind of read is chosen by the run-time type of the register's
                        // DefaultValue, compared by full type name; any type not listed is read as
                        // a float.
                        switch (reg.DefaultValue.GetType().ToString())
                        {
                            case "System.String":
                                // Strings are read as raw bytes over the register's length.
                                var strRes = client.ReadRegister<byte[]>((ushort)reg.Address, (ushort)reg.Length);
                                if (strRes.Count == 1)
                                {
                                    byte[] regBuffer = strRes[0];
                                    // Each register holds two bytes, so a reply for Length 4 must
                                    // be 8 bytes. The whole buffer is reversed, decoded as UTF-8
                                    // and cut at the first non-printable character.
                                    if (regBuffer.Length == 2 * reg.Length)
                                    {
                                        val = getCleanString(Encoding.UTF8.GetString(regBuffer.Reverse().ToArray()));
                                    }
                                    else
                                    {
                                        val = "NaN";
                                        errors++;
                                    }
                                }
                                else
                                {
                                    val = "NaN";
                                    errors++;
                                }
                                break;
                            case "System.Single":
                                var singleRes = client.ReadRegister<float>((ushort)reg.Address, (ushort)reg.Length);
                                if (singleRes.Count == 1)
                                {
                                    val = singleRes[0].ToString();
                                }
                                else
                                {
                                    val = "NaN";
                                    errors++;
                                }
                                break;
                            case "System.Int16":
                                var shortRes = client.ReadRegister<Int16>((ushort)reg.Address, (ushort)reg.Length);
                                if (shortRes.Count == 1)
                                {
                                    val = shortRes[0].ToString();
                                }
                                else
                                {
                                    val = "NaN";
                                    errors++;
                                }
                                break;
                            case "System.UInt16":
                                var ushortRes = client.ReadRegister<ushort>((ushort)reg.Address, (ushort)reg.Length);
                                if (ushortRes.Count == 1)
                                {
                                    val = ushortRes[0].ToString();
                                }
                                else
                                {
                                    val = "NaN";
                                    errors++;
                                }
                                break;
                            case "System.UInt32":

                                var uintRes = client.ReadRegister<UInt32>((ushort)reg.Address, (ushort)reg.Length);
                                if (uintRes.Count == 1)
                                {
                                    val = uintRes[0].ToString();
                                }
                                else
                                {
                                    val = "NaN";
                                    errors++;
                                }
                                break;
                            case "System.Int32":
                                var intRes = client.ReadRegister<Int32>((ushort)reg.Address, (ushort)reg.Length);
                                if (intRes.Count == 1)
                                {
                                    val = intRes[0].ToString();
                                }
                                else
                                {
                                    val = "NaN";
                                    errors++;
                                }
                                break;
                            case "System.Byte[]":


                                var byteArrRes = client.ReadRegister<byte[]>((ushort)reg.Address, (ushort)reg.Length);
                                if (byteArrRes.Count == 1)
                                {
                                    // Raw bytes are reversed and written as dash-separated hex:
                                    // bytes 1B, 0A become "0A-1B", the form ImportValue splits
                                    // back apart.
                                    val = BitConverter.ToString(byteArrRes[0].Reverse().ToArray());
                                }
                                else
                                {
                                    val = "NaN";
                                    errors++;
                                }
                                break;
                            case "System.Byte":
                                var byteRes = client.ReadRegister<Byte>((ushort)reg.Address, (ushort)reg.Length);
                                if (byteRes.Count == 1)
                                {
                                    val = byteRes[0].ToString();
                                }
                                else
                                {
                                    val = "NaN";
                                    errors++;
                                }
                                break;
                            // Types without a case of their own are read as a float over the
                            // register's length.
                            default:
                                var floatRes = client.ReadRegister<float>((ushort)reg.Address, (ushort)reg.Length);
                                if (floatRes.Count == 1)
                                {
                                    val = floatRes[0].ToString();
                                }
                                else
                                {
                                    val = "NaN";
                                    errors++;
                                }
                                break;
                        }

                        // The check comes after the read, so a cancel seen here drops the value
                        // just read and leaves the loop without exporting it.
                        if (!canceled)
                        {
                            reg.ExportValue(registersNode, val);
                            // The form belongs to the UI thread, so progress is advanced through
                            // Invoke rather than directly from the worker.
                            progressBar.Invoke(new Action(() => progressBar.UpdateProgress()));
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception in reading or exporting one register counts as a single
                        // error; that register is left out of the document and the loop moves to
                        // the next.
                        errors++;
                    }



                }

                // A canceled export saves no file and shows no completion message; the monitor
                // thread reports the cancel instead.
                if (!canceled)
                {

                    // The form is closed first, which ends the modal ShowDialog in export's
                    // caller, then the document is written to the chosen path.
                    progressBar.Invoke(new Action(() => progressBar.Close()));

                    xml.Save(sfd.FileName);

                    // Zero errors gives an information icon; otherwise the count is shown with an
                    // error icon, for example "Export completed with 3 error(s)".
                    MessageBox.Show(errors == 0 ? "Export Successfully Completed" : ("Export completed with " + errors + " error(s)"), "Export Completed", MessageBoxButtons.OK, errors == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Error);

                }




            });
            // The form's handle is made before the worker starts, so the worker's Invoke calls find
            // it even before ShowDialog shows the form. The worker starts before the thread that
            // watches it, which would otherwise find it not yet alive and stop at once.
            var handle = progressBar.Handle;
            backgroundThread.Start();
            // Monitor thread: spins while the worker is alive, polling the form for a cancel
            // request. On one, it sets the shared flag, shows the cancel message and stops
            // polling.
            new Thread(() =>
            {


                while (backgroundThread.IsAlive)
                {
                    if (progressBar.cancelPending())
                    {
                        canceled = true;
                        MessageBox.Show("Export canceled", "Export Status", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    };

                }
            }).Start();
            // Modal, so export returns only after the progress form is closed.
            progressBar.ShowDialog();
        }

        /// <summary>
        /// Imports with an empty ignore map, so no address is skipped.
        /// </summary>
        public void import(ImportRegisters imp)
        {
            import(imp, new ImportRegistersIgnore(new Dictionary<int, string>()));
        }
        /// <summary>
        /// Unlike export, this starts the worker and returns at once: the progress form is shown
        /// modeless, and the completion message comes from the worker thread.
        /// </summary>
        public void import(ImportRegisters imp, ImportRegistersIgnore impIgnore)
        {



            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = fileFilter;

            // A dialog that is not confirmed ends the import with a notice and no device access.
            if (DialogResult.OK != ofd.ShowDialog())
            {
                MessageBox.Show("Import Cancelled.", "Cancelled Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var toImp = new XmlDocument();
            try
            {
                // A missing or malformed file is caught here and reported before any thread or
                // form is created.
                toImp.Load(ofd.FileName);
            }
            catch
            {
                MessageBox.Show("Error reading XML file.");
                return;
            }

            // Only register elements directly under a registers root are imported. An empty
            // selection runs no loop and ends with the plain success message.
            var nodes = toImp.SelectNodes("/registers/register");
            var errors = 0;
            var canceled = false;
            // Set when a value belongs to an ignored address; together with errors, it picks the
            // closing message.
            var warn = false;
            // Collects the names of skipped registers, each followed by ", ", for the closing
            // message.
            var ignoredRegs = "";
            // Keyed by register address; each value is the text listed to the user when that
            // address is skipped.
            var ignoreMap = impIgnore.ignoredRegisterMap;

            // Sized to the number of selected elements. Every element advances it once, whether
            // written, skipped or failed, except the element at which a cancel is seen.
            var progressBar = new ImpExpProgress(nodes.Count)
            {
                Text = "Import Progress",
            };


            // Worker: processes elements in document order, with one write and one read-back per
            // element.
            var backgroundThread = new Thread(() =>
            {
                foreach (XmlNode node in nodes)
                {
                    // An entry that cannot be read, written or read back counts as an error, and
                    // the import goes on with the next one.
                    try
                    {
                        // Item1 is the register from the schema; Item2 is the parsed value, which
                        // is null when the text does not parse for that register's type.
                        var importRegTuple = ImportValue(node, imp);


                        // These two branches advance the progress themselves, because continue
                        // skips both the update and the cancel check at the end of the loop.
                        if (importRegTuple.Item2 == null)
                        {
                            errors++;
                            progressBar.Invoke(new Action(() => progressBar.UpdateProgress()));
                            continue;

                        }
                        else if (ignoreMap.ContainsKey(importRegTuple.Item1.Address))
                        {
                            // An ignored address is neither written nor counted as an error; only
                            // its name is recorded for the closing message.
                            warn = true;
                            ignoredRegs += ignoreMap[importRegTuple.Item1.Address] + ", ";
                            progressBar.Invoke(new Action(() => progressBar.UpdateProgress()));

                            continue;
                        }
                        // The write is chosen by the run-time type of the register's DefaultValue;
                        // a type with no case below writes nothing and counts no error.
                        Type regType = importRegTuple.Item1.DefaultValue.GetType();
                        var reg = (ushort)importRegTuple.Item1.Address;

                        switch (regType.ToString())
                        {
                            case "System.String":
                                // Each case writes the parsed value and reads the register back.
                                // It counts one error when the read does not return exactly one
                                // item or when the value differs.
                                var strVal = (byte[])importRegTuple.Item2;
                                client.WriteRegister<byte[]>(reg, strVal);
                                var strRes = client.ReadRegister<byte[]>(reg, (ushort)importRegTuple.Item1.Length);
                                if (strRes.Count != 1)
                                {
                                    errors++;
                                    break;
                                }
                                byte[] wroteStr = strRes[0];


                                var writtenString = Encoding.ASCII.GetString((byte[])importRegTuple.Item2);
                                // The read-back is reversed, decoded as ASCII and cut at the first
                                // byte outside 0x20 to 0x7E, so anything after that, such as zero
                                // padding, is dropped before comparing.
                                var readString = getCleanString(Encoding.ASCII.GetString(wroteStr.Reverse().ToArray()));

                                if (writtenString != readString)
                                {
                                    errors++;
                                    break;
                                }
                                break;
                            case "System.Single":
                                var singleVal = (Single)importRegTuple.Item2;
                                client.WriteRegister(reg, singleVal);
                                // Floats span two registers, as do the 32-bit integers below; the
                                // 16-bit types and Byte read one.
                                var singleRes = client.ReadRegister<Single>(reg, 2);
                                if (singleRes.Count != 1)
                                {
                                    errors++;
                                    break;
                                }
                                var wroteSingle = singleRes[0];

                                // Both values are scaled to at least four integer digits and
                                // floored, so only about the leading four digits are compared. For
                                // example, 1.2345 becomes 1234.5 and floors to 1234, so a
                                // read-back of 1.23459 also passes; values of 1000 or more compare
                                // by their whole part. A NaN on either side always passes.
                                if (Math.Floor(getPreciseNum(wroteSingle)) != Math.Floor(getPreciseNum(singleVal)) &&
                                    (!Single.IsNaN(wroteSingle) && !Single.IsNaN(singleVal)))
                                {
                                    errors++;
                                    break;
                                }
                                break;
                            case "System.Int16":
                                var shortVal = (Int16)importRegTuple.Item2;
                                client.WriteRegister(reg, shortVal);
                                var shortRes = client.ReadRegister<Int16>(reg, 1);
                                if (shortRes.Count == 1)
                                {
                                    var wroteShort = shortRes[0];
                                    if (wroteShort != shortVal)
                                    {
                                        errors++;
                                        break;
                                    }

                                }
                                else
                                {
                                    errors++;
                                    break;
                                }
                                break;
                            case "System.UInt16":
                                var UshortVal = (UInt16)importRegTuple.Item2;
                                client.WriteRegister(reg, UshortVal);
                                var UshortRes = client.ReadRegister<UInt16>(reg, 1);
                                if (UshortRes.Count == 1)
                                {
                                    var wroteShort = UshortRes[0];
                                    if (wroteShort != UshortVal)
                                    {
                                        errors++;
                                        break;
                                    }

                                }
                                else
                                {
                                    errors++;
                                    break;
                                }
                                break;
                            case "System.UInt32":
                                var UintVal = (UInt32)importRegTuple.Item2;
                                client.WriteRegister(reg, UintVal);
                                var UintRes = client.ReadRegister<UInt32>(reg, 2);
                                if (UintRes.Count == 1)
                                {
                                    var wroteUint = UintRes[0];
                                    if (wroteUint != UintVal)
                                    {
                                        errors++;
                                        break;
                                    }

                                }
                                else
                                {
                                    errors++;
                                    break;
                                }
                                break;
                            case "System.Int32":
                                var intVal = (Int32)importRegTuple.Item2;
                                client.WriteRegister(reg, intVal);
                                var intRes = client.ReadRegister<Int32>(reg, 2);
                                if (intRes.Count == 1)
                                {
                                    var wroteInt = intRes[0];
                                    if (wroteInt != intVal)
                                    {
                                        errors++;
                                        break;
                                    }

                                }
                                else
                                {
                                    errors++;
                                    break;
                                }
                                break;
                            case "System.Byte[]":
                                var byteArrVal = (byte[])importRegTuple.Item2;
                                client.WriteRegister(reg, byteArrVal);
                                var byteArrRes = client.ReadRegister<byte[]>(reg, (ushort)importRegTuple.Item1.Length);
                                if (byteArrRes.Count != 1)
                                {
                                    errors++;
                                    break;
                                }
                                var wroteBytes = byteArrRes[0];
                                // The read-back is reversed, as for strings, before comparing.
                                if (!byteArrVal.SequenceEqual(wroteBytes.Reverse()))
                                {
                                    errors++;
                                    break;
                                }
                                break;
                            case "System.Byte":
                                var byteVal = (Byte)importRegTuple.Item2;
                                client.WriteRegister(reg, byteVal);
                                var byteRes = client.ReadRegister<Byte>(reg, 1);
                                if (byteRes.Count == 1)
                                {
                                    var wroteByte = byteRes[0];
                                    if (wroteByte != byteVal)
                                    {
                                        errors++;
                                        break;
                                    }
                                }
                                else
                                {
                                    errors++;
                                    break;
                                }
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // Exceptions from the address lookup, the casts of Item2 or the device
                        // calls land here as one error for this element.
                        errors++;
                    }

                    // The flag is checked once per element, after its write, so the element in
                    // progress finishes before the import stops. The worker reports the cancel
                    // itself, using the form's getNodesImported count.
                    if (canceled)
                    {
                        MessageBox.Show("Import canceled after " + progressBar.getNodesImported() + " register values were updated with " + errors + " error(s)", "Import Canceled", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;

                    }
                    else
                    {
                        // Progress goes through Invoke because the form was created on the UI
                        // thread.
                        progressBar.Invoke(new Action(() => progressBar.UpdateProgress()));

                    }
                }



                if (!canceled)
                {
                    // Invoke needs the form's handle, so closing is skipped when no handle exists.
                    if (progressBar.IsHandleCreated)
                    {
                        progressBar.Invoke(new Action(() => progressBar.Close()));
                    }
                    // The plain summary appears when nothing was skipped or when anything failed.
                    // The list of skipped registers appears only when some were skipped and none
                    // failed.
                    if(!warn || errors > 0)
                    {
                        MessageBox.Show
                        (
                            errors == 0 ? "Import Successfully Completed" : ("Import completed with " + errors + " error(s)"),
                            "Import Completed",
                             MessageBoxButtons.OK,
                            errors == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Error
                        );
                    }
                    else // show more informative message if only ignored registers were attempted to be written
                    {
                        // Drops the trailing ", " after the last name; warn being set means at
                        // least one name was added, so the string is long enough.
                        ignoredRegs = ignoredRegs.Remove(ignoredRegs.Length - 2, 2);
                        var newlines = Environment.NewLine + Environment.NewLine;
                        MessageBox.Show
                        (
                            "Writing to the following registers is not permitted during imports: " + ignoredRegs + " " + newlines +
                            " All other registers succesfully imported." + newlines + "If updating Modbus or Analog settings, please navigate to the 'settings' tab and update them via the RC18 Configuration Manager Interface",
                            "Import Completed",
                             MessageBoxButtons.OK,
                            MessageBoxIcon.Information
                        );
                    }
                }

            });
            // Polls in a tight loop while the worker runs and only sets the flag; the worker does
            // the reporting.
            var cancelMonitor = new Thread(() =>
            {
                while (backgroundThread.IsAlive)
                {
                    if (progressBar.cancelPending())
                    {
                        canceled = true;
                        return;
                    }
                }

            });
            // Show creates the form's handle before the worker starts, so the worker's first
            // Invoke has a target. The worker starts before the monitor, so the monitor does not
            // find it finished and exit at once.
            progressBar.Show();
            backgroundThread.Start();
            cancelMonitor.Start();


        }

        /// <summary>
        /// Maps one register element to its schema register and a typed value. The address
        /// attribute is parsed as an int and looked up in the schema's registerMap. A missing
        /// attribute, a non-numeric address or an unknown address throws, which import counts as an
        /// error.
        /// </summary>
        public static Tuple<ModbusRegister, Object> ImportValue(XmlNode node, ImportRegisters schema)
        {
            var databaseReg = schema.registerMap[int.Parse(node.Attributes["address"].Value)];
            Object parsedVal = null;
            var xmlVal = node.Attributes["value"].Value;
            // Parsing is chosen by the register's Type; any type without a case falls to the
            // default branch and returns a null value, which import counts as an error.
            switch (databaseReg.Type.ToString())
            {
                case "System.String":

                    // Text becomes ASCII bytes; under .NET's ASCII encoding, characters outside
                    // ASCII turn into '?'.
                    parsedVal = Encoding.ASCII.GetBytes(xmlVal);
                    break;

                case "System.Byte[]":
                    // Export writes dash-separated hex pairs, for example "0A-1B".
                    parsedVal = xmlVal.Split('-').Select(h => Convert.ToByte(h, 16)).ToArray();
                    break;
                case "System.Int16":
                    // The numeric cases use TryParse, so text that does not fit the type gives
                    // null instead of throwing. Examples are "70000" for Int16, or the "NaN" that
                    // export writes after a failed read.
                    if (Int16.TryParse(xmlVal, out var int16val))
                    {
                        parsedVal = int16val;
                    }
                    else
                    {
                        parsedVal = null;
                    }
                    break;
                case "System.UInt16":
                    if (UInt16.TryParse(xmlVal, out var uint16val))
                    {
                        parsedVal = uint16val;
                    }
                    else
                    {
                        parsedVal = null;
                    }
                    break;
                case "System.UInt32":
                    if (UInt32.TryParse(xmlVal, out var uint32val))
                    {
                        parsedVal = uint32val;
                    }
                    else
                    {
                        parsedVal = null;
                    }
                    break;
                case "System.Single":
                    // Parsed with the current culture, which is also the culture export's ToString
                    // formats with.
                    if (Single.TryParse(xmlVal, out var singleVal))
                    {
                        parsedVal = singleVal;
                    }
                    else
                    {
                        parsedVal = null;
                    }
                    break;
                default:
                    break;
            }
            return new Tuple<ModbusRegister, object>(databaseReg, parsedVal);

        }

        /// <summary>
        /// Scales a float by tens until its magnitude is at least 1000, for example 0.5 to 5000 and
        /// -2.5 to -2500. Zero, NaN and infinities return unchanged; zero must be excluded because
        /// multiplying it never ends the loop.
        /// </summary>
        private float getPreciseNum(float num)
        {
            if (num == 0 || float.IsNaN(num) || float.IsInfinity(num))
            {
                return num;
            }

            while (num < 1000 && num > -1000)
            {
                num *= 10;

            }
            return num;
        }

        /// <summary>
        /// Keeps the leading run of printable characters and stops at the first other one: A, B, a
        /// zero character, then C gives "AB". A string that starts with a control character gives
        /// an empty string.
        /// </summary>
        private string getCleanString(string str)
        {
            var newString = "";
            for (var i = 0; i < str.Length; i++)
            {
                if (str[i] < 0x20 || str[i] > 0x7E) //all readable ascii on char values 0x20 thru 0x7E
                {
                    break;
                }
                newString += str[i];
            }

            return newString;
        }
    }
}

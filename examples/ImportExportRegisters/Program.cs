// Example: exports the device's registers (RDE300iRegisters.Registers) to an XML file, then
// imports a file back, through ImportExport; the person running it answers the save and open
// dialogs and the result boxes.
// Usage (on a pty, with stubs/bin/ptyioctl.so preloaded): ImportExportRegisters.exe PORT [ADDRESS [BAUD]]
using System;
using System.Linq;
using System.Windows.Forms;
using Fenmelin.ImportExportXML;
using Fenmelin.Modbus;
using Fenmelin.RDE300i_Library;

namespace ImportExportRegisters
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            int address = args.Length > 1 ? int.Parse(args[1]) : 30;
            int baud = args.Length > 2 ? int.Parse(args[2]) : 57600;
            var client = new ModbusRTUClient(address, args[0], baud, ModbusRTUClient.RtuDataFormat.DF_8n1);
            string error = client.Connect(address);
            if (error != "")
            {
                Console.WriteLine("Cannot open " + args[0] + ": " + error);
                return;
            }
            Console.WriteLine("Connected to " + args[0] + ", address " + address + ", " + baud + " baud");
            var importExport = new ImportExport(client) { registers = RDE300iRegisters.Registers };
            importExport.export(new ExportRegisters(RDE300iRegisters.Registers));
            Console.WriteLine("Export finished");
            importExport.import(new ImportRegisters(RDE300iRegisters.Registers));
            // import returns while its worker still runs; the worker needs this thread's messages
            // until it closes the progress form.
            var progress = Application.OpenForms.OfType<ImpExpProgress>().FirstOrDefault();
            if (progress != null)
            {
                Application.Run(progress);
            }
            Console.WriteLine("Import finished");
        }
    }
}

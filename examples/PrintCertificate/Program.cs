// Example: builds a calibration certificate from the arguments and prints it to a file.
// Usage: PrintCertificate.exe PRINTER PRODUCT PART_NUMBER SERIAL_NUMBER CAL_DATE URL OUTPUT_FILE
using System;
using Label_Printing;

namespace PrintCertificate
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var certificate = new CalibrationCertificate(args[1], args[2], args[3], args[4], args[5]);
            certificate.Show();
            // 2 x 3 inch label, in hundredths of an inch.
            var printer = new LabelPrinter(args[0], "Label", 200, 300);
            foreach (var page in certificate.getPages())
            {
                printer.print(page, args[6]);
            }
            Console.WriteLine("Printed to " + args[6]);
        }
    }
}

using System.IO.Ports;
using System.Windows.Forms;

namespace Fenmelin.Modbus
{
    public static class ComPort
    {
        /// <summary>
        /// Fills target with the serial ports found and selects the first; with none, says so in
        /// statusLabel when one is given.
        /// </summary>
        public static void getComPorts(ComboBox target, Label statusLabel)
        {
            target.Items.Clear();
            target.Items.AddRange(SerialPort.GetPortNames());
            if (target.Items.Count > 0)
            {
                target.SelectedIndex = 0;
            }
            else if (statusLabel != null)
            {
                statusLabel.Text = "No COM Port found";
            }
        }
    }
}

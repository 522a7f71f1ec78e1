/*
 * Searches one serial port for a device. It tries each baud rate in ModbusRTUClient.BaudRates with
 * each DataFormats entry until the ping register gives PingResponse and the address register then
 * reads back. When the form is shown, search runs on a worker thread and reports each attempt
 * through a Progress that sets the label and steps the bar. Its result stays in the public found
 * fields and statusString for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fenmelin.Modbus
{
    /// <summary>
    /// Looks for the device on one port at every baud rate and data format: it pings at the
    /// address an unknown device answers, then reads the device's own address. Closing the
    /// dialog stops the search.
    /// </summary>
    public class FindDialog : Form
    {
        private const int AnyDeviceAddress = 248;
        private const ushort PingRegister = 50201;
        private const ushort AddressRegister = 50001;
        // RDE300iKeys.PING_RESPONSE; that library builds on this one, so it cannot be used here.
        private const float PingResponse = 3001.0f;
        /// <summary>
        /// Each index into this array is cast to ModbusRTUClient.RtuDataFormat, so the format named
        /// in the progress text matches the one used only while both keep the same order.
        /// </summary>
        private static readonly string[] DataFormats = { "8-N-1", "8-N-2", "8-E-1", "8-O-1" };

        public bool foundDevice;
        public int foundAddress;
        public int foundBaudRateIndex;
        public int foundDataFormatIndex;
        public string statusString = "No device found";

        private readonly string _comPort;
        private readonly Label _label = new Label { Dock = DockStyle.Fill };
        private readonly ProgressBar _bar = new ProgressBar { Dock = DockStyle.Bottom, Step = 1 };
        /// <summary>
        /// FormClosing writes this flag on the UI thread and search reads it on the worker thread,
        /// hence volatile. It is checked only between attempts, so an attempt already under way
        /// still runs to its timeout.
        /// </summary>
        private volatile bool _stop;

        /// <summary>
        /// With closeWhenDone the dialog closes itself after the search, otherwise it shows the
        /// result until closed.
        /// </summary>
        public FindDialog(Form owner, bool closeWhenDone, string comPort)
        {
            Owner = owner;
            _comPort = comPort;
            Text = "Find Device";
            ClientSize = new Size(320, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // One step per attempt: for example, 6 baud rates times 4 formats gives 24 steps. A
            // search that ends early leaves the bar short of full.
            _bar.Maximum = ModbusRTUClient.BaudRates.Length * DataFormats.Length;
            Controls.Add(_label);
            Controls.Add(_bar);
            FormClosing += (s, e) => _stop = true;
            Shown += async (s, e) =>
            {
                // Created on the UI thread, so Progress posts each report back to it and the
                // worker never touches the controls.
                IProgress<string> progress = new Progress<string>(text => { _label.Text = text; _bar.PerformStep(); });
                await Task.Run(() => search(progress));
                _label.Text = statusString;
                if (closeWhenDone)
                {
                    Close();
                }
            };
        }

        private void search(IProgress<string> progress)
        {
            for (int b = 0; b < ModbusRTUClient.BaudRates.Length && !_stop; b++)
            {
                for (int f = 0; f < DataFormats.Length && !_stop; f++)
                {
                    progress.Report(string.Format("Trying {0} on {1} baud, {2}...", _comPort, ModbusRTUClient.BaudRates[b], DataFormats[f]));
                    ModbusRTUClient client = new ModbusRTUClient(AnyDeviceAddress, _comPort, ModbusRTUClient.BaudRates[b], (ModbusRTUClient.RtuDataFormat)f);
                    client.Timeout = TimeSpan.FromMilliseconds(300);
                    // Any Connect error ends the whole search with that error as the status,
                    // instead of going on to the next baud rate or format.
                    string error = client.Connect(AnyDeviceAddress);
                    if (error != "")
                    {
                        statusString = error;
                        return;
                    }
                    List<float> ping = client.ReadRegister<float>(PingRegister, 2);
                    // The address is read only when the ping gave exactly one value equal to
                    // PingResponse; otherwise address stays null and the next format is tried.
                    List<float> address = (ping != null && ping.Count == 1 && ping[0] == PingResponse) ? client.ReadRegister<float>(AddressRegister, 2) : null;
                    client.Disconnect();
                    if (address != null && address.Count == 1)
                    {
                        foundDevice = true;
                        // The float is truncated to int, so a reading of 30.0 gives address 30.
                        foundAddress = (int)address[0];
                        foundBaudRateIndex = b;
                        foundDataFormatIndex = f;
                        statusString = string.Format("Device found at address {0}, {1} baud, {2}", foundAddress, ModbusRTUClient.BaudRates[b], DataFormats[f]);
                        return;
                    }
                }
            }
        }
    }
}

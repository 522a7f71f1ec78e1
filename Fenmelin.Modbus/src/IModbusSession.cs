using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fenmelin.Modbus
{
    /// <summary>
    /// The connection settings and requests a window offers to whoever runs the Modbus link.
    /// </summary>
    public interface IModbusSession
    {
        event EventHandler<ConnectEventArgs> Connect;
        event EventHandler<EventArgs> Disconnect;
        Func<ModbusEventArgs, Task> UpdateModbus { get; set; }
        int ModbusAddress { get; set; }
        string ComPortString { get; }
        /// <summary>
        /// Reads as the baud rate, set as the baud-rate index.
        /// </summary>
        int BaudRate { get; set; }
        int DataFormat { get; set; }
    }

    public class ModbusEventArgs : EventArgs
    {
        /// <summary>
        /// Register address to new value.
        /// </summary>
        public Dictionary<int, float> dataValuesToUpdate { get; set; }
    }

    public class ConnectEventArgs : EventArgs
    {
        public enum connected
        {
            connect,
            disconnect
        }

        /// <summary>
        /// Milliseconds to wait after a successful connect.
        /// </summary>
        public int Delay { get; }

        public ConnectEventArgs(int delayMs)
        {
            Delay = delayMs;
        }

        /// <summary>
        /// The remaining forms carry no delay.
        /// </summary>
        public ConnectEventArgs(bool b)
        {
        }

        public ConnectEventArgs(connected state)
        {
        }
    }
}

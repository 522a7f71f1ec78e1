using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;

namespace Fenmelin.Modbus
{
    /// <summary>
    /// Modbus RTU master on a serial port: read holding registers (0x03) and write multiple
    /// registers (0x10). Registers travel high byte first; a float, Int32 or UInt32 takes two
    /// registers, most significant byte first.
    /// </summary>
    public class ModbusRTUClient
    {
        /// <summary>
        /// Same 0..3 order as the data-format index of CommSettings.
        /// </summary>
        public enum RtuDataFormat
        {
            DF_8n1 = 0,
            DF_8n2 = 1,
            DF_8e1 = 2,
            DF_8o1 = 3
        }

        /// <summary>
        /// Baud rates in the order of the baud-rate index of CommSettings.
        /// </summary>
        internal static readonly int[] BaudRates = { 9600, 19200, 38400, 57600, 115200 };

        private SerialPort _port;
        private int _address;
        private readonly string _comPort;
        private readonly int _baudRate;
        private readonly RtuDataFormat _dataFormat;
        private readonly TimeSpan _interCharTimeout;
        private TimeSpan _timeout = TimeSpan.FromSeconds(1);

        public ModbusRTUClient(int rtuAddress, string comPort, int baudRate, RtuDataFormat fmt)
            : this(rtuAddress, comPort, baudRate, fmt, TimeSpan.FromMilliseconds(200))
        {
        }

        /// <summary>
        /// interCharTimeout is how long a reply may pause between its bytes.
        /// </summary>
        public ModbusRTUClient(int rtuAddress, string comPort, int baudRate, RtuDataFormat fmt, TimeSpan interCharTimeout)
        {
            _address = rtuAddress;
            _comPort = comPort;
            _baudRate = baudRate;
            _dataFormat = fmt;
            _interCharTimeout = interCharTimeout;
        }

        /// <summary>
        /// How long to wait for the start of a reply.
        /// </summary>
        public TimeSpan Timeout { set { _timeout = value; } }

        /// <summary>
        /// Opens the port. Returns "" on success, otherwise the error text.
        /// </summary>
        public string Connect(int rtuAddress)
        {
            _address = rtuAddress;
            try
            {
                _port = new SerialPort(_comPort, _baudRate,
                    _dataFormat == RtuDataFormat.DF_8e1 ? Parity.Even : _dataFormat == RtuDataFormat.DF_8o1 ? Parity.Odd : Parity.None,
                    8, _dataFormat == RtuDataFormat.DF_8n2 ? StopBits.Two : StopBits.One);
                _port.Open();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return "";
        }

        public bool IsConnected()
        {
            return _port != null && _port.IsOpen;
        }

        /// <summary>
        /// Waits for a request in progress: a read left on a closed port would take bytes from the
        /// next port opened on the line.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void Disconnect()
        {
            if (_port != null)
            {
                _port.Close();
            }
        }

        public void setRTUaddress(int rtuAddress)
        {
            _address = rtuAddress;
        }

        public int GetAddressInt()
        {
            return _address;
        }

        public string getComPort()
        {
            return _comPort;
        }

        public int getBaudRate()
        {
            return _baudRate;
        }

        /// <summary>
        /// A rate that is not listed gives 0, the 9600 index, as CommSettings.getBaudRateIndex.
        /// </summary>
        public int getBaudRateIndex(int baudRate)
        {
            return Math.Max(0, Array.IndexOf(BaudRates, baudRate));
        }

        public RtuDataFormat getDataFormat()
        {
            return _dataFormat;
        }

        /// <summary>
        /// numRegisters counts 16-bit registers: (a), (a, 1) and (a, 2) give one float, (a, 2n)
        /// gives n. A byte[] comes back as one element holding the data bytes as received. Returns
        /// null on a timeout, a bad CRC or an exception reply, and a short list when the reply
        /// holds fewer bytes than asked for.
        /// </summary>
        public List<T> ReadRegister<T>(ushort startAddress, ushort numRegisters = 1)
        {
            Type type = typeof(T);
            int size = type == typeof(byte[]) ? numRegisters : (type == typeof(float) || type == typeof(int) || type == typeof(uint)) ? 2 : 1;
            byte[] reply = Transact(0x03, startAddress, (ushort)(Math.Max(1, numRegisters / size) * size), null);
            if (reply == null)
            {
                return null;
            }
            List<T> values = new List<T>();
            for (int i = 3; i + 2 * size <= 3 + reply[2]; i += 2 * size)
            {
                byte[] b = new byte[2 * size];
                Array.Copy(reply, i, b, 0, b.Length);
                values.Add((T)FromWire(type, b));
            }
            return values;
        }

        /// <summary>
        /// Takes a float, float[], Int16, UInt16, Int32, UInt32, byte or byte[]; a byte[] is sent
        /// unchanged, padded to whole registers. Returns 1 when the device confirms, else null.
        /// </summary>
        public int? WriteRegister<T>(ushort startAddress, T value)
        {
            byte[] data = ToWire(value);
            if (data.Length % 2 == 1)
            {
                Array.Resize(ref data, data.Length + 1);
            }
            return Transact(0x10, startAddress, (ushort)(data.Length / 2), data) != null ? 1 : (int?)null;
        }

        private static byte[] ToWire(object value)
        {
            switch (value)
            {
                case byte[] raw:
                    return raw;
                case float[] floats:
                    return floats.SelectMany(f => ModbusFrame.RdeGetBytes(f)).ToArray();
                case float f:
                    return ModbusFrame.RdeGetBytes(f);
                case byte b:
                    return new byte[] { 0, b };
                case short s:
                    return ModbusFrame.Swap(BitConverter.GetBytes(s));
                case ushort u:
                    return ModbusFrame.Swap(BitConverter.GetBytes(u));
                case int i:
                    return ModbusFrame.Swap(BitConverter.GetBytes(i));
                case uint u:
                    return ModbusFrame.Swap(BitConverter.GetBytes(u));
            }
            throw new ArgumentException("Unsupported register type " + value.GetType());
        }

        private static object FromWire(Type type, byte[] b)
        {
            if (type == typeof(byte[]))
            {
                return b;
            }
            if (type == typeof(byte))
            {
                return b[1];
            }
            ModbusFrame.Swap(b);
            if (type == typeof(float))
            {
                return BitConverter.ToSingle(b, 0);
            }
            if (type == typeof(short))
            {
                return BitConverter.ToInt16(b, 0);
            }
            if (type == typeof(ushort))
            {
                return BitConverter.ToUInt16(b, 0);
            }
            if (type == typeof(int))
            {
                return BitConverter.ToInt32(b, 0);
            }
            return BitConverter.ToUInt32(b, 0);
        }

        /// <summary>
        /// Sends one request and returns the whole reply, or null when none came, it came from
        /// another address, its CRC is bad or it is an exception reply. One request at a time: the
        /// program's data loop and its low-side commands share a client from two threads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private byte[] Transact(byte function, ushort start, ushort count, byte[] data)
        {
            List<byte> frame = new List<byte> { (byte)_address, function, (byte)(start >> 8), (byte)start, (byte)(count >> 8), (byte)count };
            if (data != null)
            {
                frame.Add((byte)data.Length);
                frame.AddRange(data);
            }
            frame.AddRange(new byte[2]);
            byte[] request = frame.ToArray();
            ushort crc = Fenmelin.FlashDump.FlashDump.ModRTU_CRC(request, 0, request.Length - 3);
            request[request.Length - 2] = (byte)crc;
            request[request.Length - 1] = (byte)(crc >> 8);
            try
            {
                _port.DiscardInBuffer();
                _port.Write(request, 0, request.Length);
                // Address, function, then the byte count (read), the start's high byte (write) or
                // the exception code.
                byte[] head = Receive(3, _timeout);
                int rest = (head[1] & 0x80) != 0 ? 2 : function == 0x03 ? head[2] + 2 : 5;
                byte[] reply = head.Concat(Receive(rest, _interCharTimeout)).ToArray();
                // The CRC over a frame including its own CRC is 0.
                if (reply[0] == _address && reply[1] == function && Fenmelin.FlashDump.FlashDump.ModRTU_CRC(reply, 0, reply.Length - 1) == 0)
                {
                    return reply;
                }
            }
            catch (Exception)
            {
                // Timeout or closed port.
            }
            return null;
        }

        private byte[] Receive(int count, TimeSpan timeout)
        {
            byte[] buffer = new byte[count];
            _port.ReadTimeout = (int)timeout.TotalMilliseconds;
            for (int n = 0; n < count; )
            {
                n += _port.Read(buffer, n, count - n);
            }
            return buffer;
        }
    }

    public static class ModbusFrame
    {
        /// <summary>
        /// The four wire bytes of a float, most significant first (BitConverter's order
        /// reversed): 1.0f gives 3F 80 00 00.
        /// </summary>
        public static byte[] RdeGetBytes(float value)
        {
            return Swap(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Turns machine byte order into wire order and back, in place.
        /// </summary>
        internal static byte[] Swap(byte[] bytes)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
    }
}

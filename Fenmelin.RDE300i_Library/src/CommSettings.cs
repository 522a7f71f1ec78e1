/*
 * Holds serial-port choices as a port name plus baud-rate and data-format indices, and applies
 * them to a System.IO.Ports.SerialPort. The constructor turns the baud index into a rate straight
 * away, so getBaudRate works before any port is configured. setCommSettings later writes the name,
 * fixed timeouts and handshake, then the rate and the framing onto a given port, and setBaudRate
 * overwrites the stored rate with the one it applied. Static helpers convert between rates and
 * baudindices values, whose 0–4 positions are the indices. The Modbus Address is carried for
 * callers and never applied to the port.
 */
using System.IO.Ports;
using System.Windows.Forms;

namespace Fenmelin.RDE300i_Library
{
    public class CommSettings
    {
        private string _comPort;
        /// <summary>
        /// These are indices as chosen by the caller: _baudRateIdx follows the baudindices order,
        /// and _dataFormatIdx follows the cases of setDataFormat.
        /// </summary>
        private int _baudRateIdx;
        private int _dataFormatIdx;
        /// <summary>
        /// This is the actual rate in baud. The constructor sets it and setBaudRate overwrites it;
        /// getBaudRate returns it.
        /// </summary>
        private int _baudRate;

        private int _address;

        /// <summary>
        /// The low-side Connect passes this address to the RTU client; nothing in this class
        /// applies it to the port.
        /// </summary>
        public int Address { get => _address; set => _address = value; }

        public enum baudindices
        {
            b9600 = 0,
            b19200,
            b38400,
            b57600,
            b115200,
        }

        public CommSettings(string comPort, int baudRateIdx, int dataFormatIdx)
        {
            _comPort = comPort;
            _baudRateIdx = baudRateIdx;
            _dataFormatIdx = dataFormatIdx;
            // Resolving the rate here makes getBaudRate valid before setCommSettings has ever run.
            mapBaudRateIndex();
        }

        /// <summary>
        /// OpenSerialPort and the RawSerialPort constructor both call this before opening the port.
        /// </summary>
        public void setCommSettings(SerialPort serialPort)
        {
            setComPort(serialPort);
            setBaudRate(serialPort);
            setDataFormat(serialPort);
        }

        public void setComPort(SerialPort serialPort)
        {
            serialPort.PortName = _comPort;
            serialPort.Handshake = Handshake.None;
            // With these 200 ms timeouts, ReadByte on a silent line throws TimeoutException.
            // RawSerialPort.listenForSingleMessage divides its listening time by this value to
            // count allowed timeouts, so 2000 ms gives 10.
            serialPort.ReadTimeout = 200;
            serialPort.WriteTimeout = 200;
        }

        public void setBaudRate(SerialPort serialPort)
        {
            switch(_baudRateIdx)
            {
                case (int)baudindices.b9600:
                    _baudRate = serialPort.BaudRate = 9600;
                    break;
                case (int)baudindices.b19200:
                    _baudRate = serialPort.BaudRate = 19200;
                    break;
                case (int)baudindices.b38400:
                    _baudRate = serialPort.BaudRate = 38400;
                    break;
                case (int)baudindices.b57600:
                // An index outside 0–4 falls here and configures 57600, which getBaudRate then
                // reports; index 7, for example, gives 57600.
                default:
                    _baudRate = serialPort.BaudRate = 57600;
                    break;
                case (int)baudindices.b115200:
                    _baudRate = serialPort.BaudRate = 115200;
                    break;
            }
        }

        public void setDataFormat(SerialPort serialPort)
        {
            // Every format uses 8 data bits. Index 0 is no parity with one stop bit, 1 is no
            // parity with two, 2 is even parity and 3 is odd parity, each of the last two with one
            // stop bit. Any other index is treated as 0.
            switch(_dataFormatIdx)
            {
                case 0:
                default:
                    serialPort.Parity = Parity.None;
                    serialPort.DataBits = 8;
                    serialPort.StopBits = StopBits.One;
                    break;
                case 1:
                    serialPort.Parity = Parity.None;
                    serialPort.DataBits = 8;
                    serialPort.StopBits = StopBits.Two;
                    break;
                case 2:
                    serialPort.Parity = Parity.Even;
                    serialPort.DataBits = 8;
                    serialPort.StopBits = StopBits.One;
                    break;
                case 3:
                    serialPort.Parity = Parity.Odd;
                    serialPort.DataBits = 8;
                    serialPort.StopBits = StopBits.One;
                    break;
            }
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
        /// This returns the raw index, not a Parity value; the low-side Connect casts it directly
        /// to ModbusRTUClient.RtuDataFormat.
        /// </summary>
        public int getDataFormat()
        {
            return _dataFormatIdx;
        }

        private void mapBaudRateIndex()
        {
            // Here an unknown index, such as -1, gives 9600.
            switch (_baudRateIdx)
            {
                case (int)baudindices.b9600:
                default:
                    _baudRate = 9600;
                    break;
                case (int)baudindices.b19200:
                    _baudRate = 19200;
                    break;
                case (int)baudindices.b38400:
                    _baudRate = 38400;
                    break;
                case (int)baudindices.b57600:
                    _baudRate = 57600;
                    break;
                case (int)baudindices.b115200:
                    _baudRate = 115200;
                    break;
            }
        }

        public static int getBaudRateIndex(int rate)
        {
            switch(rate)
            {
                case 9600:
                    return (int)baudindices.b9600;
                case 19200:
                    return (int)baudindices.b19200;
                case 38400:
                    return (int)baudindices.b38400;
                case 57600:
                    return (int)baudindices.b57600;
                case 115200:
                    return (int)baudindices.b115200;
            }
            // A rate not listed, such as 4800, returns 0, which is the b9600 index.
            return 0;
        }

        /// <summary>
        /// An unknown index gives 57600.
        /// </summary>
        public static int getBaudRateFromIdx(int index)
        {
            switch(index)
            {
                case (int)baudindices.b9600:
                    return 9600;
                case (int)baudindices.b19200:
                    return 19200;
                case (int)baudindices.b38400:
                    return 38400;
                case (int)baudindices.b57600:
                default:
                    return 57600;
                case (int)baudindices.b115200:
                    return 115200;
            }
        }
    }
}

/*
 * Reads memory contents from a device over a serial port using a request/response exchange.
 * Connect configures and opens the port, sends a fixed four-byte password and requires the device
 * to echo those same bytes back. After that, each receiveNextPacket call writes an address and
 * reads exactly as many bytes as the caller's buffer holds. Failures come back as statusCodes
 * values rather than exceptions. The static CRC helpers let callers check received data, and
 * sendEOT signals the end of the exchange.
 */
using System;
using System.IO.Ports;
using System.Threading.Tasks;
using System.Linq;

namespace Fenmelin.FlashDump
{
    public class FlashDump
    {
        /// <summary>
        /// Sent on connect and compared byte for byte with the device's reply.
        /// </summary>
        private static readonly byte[] password = new byte[4] { 1, 8, 0, 0 };
        private SerialPort _client;
        private IProgress<int> progress;
        private int progressIncrement;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;
        private const byte EOT = 0x04;
        public enum statusCodes
        {
            GOOD = 0,
            TIMEOUT = 1,
            CRC = 2,
            TX_ERR = 3,
            FILE_ERR = 4,
            PORT_ERR = 5
        }
        public FlashDump(IProgress<int> progress, int progressIncrement)
        {
            this.progress = progress;
            this.progressIncrement = progressIncrement;
        }

        /// <summary>
        /// Any exception while configuring or opening the port gives PORT_ERR; otherwise the
        /// handshake result is returned. TimeoutMs applies to each single-byte read and to each
        /// write.
        /// </summary>
        public async Task<statusCodes> Connect(string comPort, int baudRate, int dataFmt, int TimeoutMs)
        {
            try
            {
                _client = new System.IO.Ports.SerialPort();
                _client.BaudRate = baudRate;
                _client.ReadTimeout = TimeoutMs;
                _client.WriteTimeout = TimeoutMs;
                _client.PortName = comPort;
                // Must follow the creation of _client, because setDataFormat assigns to its
                // properties.
                setDataFormat(dataFmt);
                _client.Open();
            }
            catch (Exception)
            {
                return statusCodes.PORT_ERR;
            }
            return await BeginTransmission();
        }

        private async Task<statusCodes> BeginTransmission()
        {
            // Sized to the password so that ReceivePacket reads exactly four reply bytes.
            byte[] recPassword = new byte[password.Length];
            sendPassWord();
            statusCodes status = await ReceivePacket(recPassword) ;
            if (status != statusCodes.GOOD)
            {
                return status;
            }
            // TX_ERR is returned only when all four bytes arrived but differ from the password.
            if (!recPassword.SequenceEqual(password))
            {
                return statusCodes.TX_ERR;
            }
            return status;
        }
        public void Disconnect()
        {
            _client.Close();
        }

        /// <summary>
        /// The length of rxBuffer sets the packet size. If Connect did not succeed, Write sends
        /// nothing, and the read ends in TIMEOUT.
        /// </summary>
        public async Task<statusCodes> receiveNextPacket(byte[] rxBuffer, int currentAddress)
        {
            sendAddress(currentAddress);
            return await ReceivePacket(rxBuffer);
        }

        private void sendPassWord()
        {
            Write(password, 0, password.Length);
        }

        private void sendAddress(int address )
        {
            // BitConverter uses host byte order, so on a little-endian machine 0x1000 is sent as
            // 00 10 00 00.
            byte [] addrBytes = BitConverter.GetBytes(address);
            Write(addrBytes, 0, addrBytes.Length);
        }


        private void sendACK()
        {
            byte[] ackBytes = { ACK };
            Write(ackBytes, 0, 1);
        }


        public void sendEOT()
        {
            byte[] eotBytes = { EOT };
            Write(eotBytes, 0, 1);
        }

        private async Task<statusCodes> ReceivePacket(byte[] rxBuffer)
        {
            int bufSize = rxBuffer.Length;
            int curPcktSize = 0;
            while (curPcktSize < bufSize)
            {
                try
                {
                    // Each byte is read on the thread pool so the caller is not blocked. Any read
                    // failure, not just a timeout, becomes TimeoutException and so TIMEOUT. Bytes
                    // read before the failure stay in rxBuffer.
                    await Task.Run(() => {
                        try
                        {
                            rxBuffer[curPcktSize] = (byte)_client.ReadByte();
                        }
                        catch
                        {
                            throw new TimeoutException();
                        }
                    });
                }
                catch (TimeoutException)
                {
                    return statusCodes.TIMEOUT;
                }
                curPcktSize++;
            }
            return statusCodes.GOOD;
        }

        public static ushort convertCrc(byte crcLo, byte crcHi)
        {
            // For example, crcLo 0x34 and crcHi 0x12 give 0x1234.
            return (ushort)(crcLo | (crcHi << 8));
        }

        /// <summary>
        /// Does nothing when the port has not been created or is closed.
        /// </summary>
        private void Write(byte[] writeBuffer, int offset, int count)
        {
            if (_client != null && _client.IsOpen)
            {
                _client.Write(writeBuffer, offset, count);
            }
        }


        /// <summary>
        /// Modbus RTU CRC-16 with initial value 0xFFFF and reflected polynomial 0xA001 over
        /// buf[startIndex] through buf[endIndex]. endIndex is inclusive.
        /// </summary>
        public static ushort ModRTU_CRC(byte[] buf, int startIndex, int endIndex)
        {
            ushort crc = 0xFFFF;
            int i = 0;
            int bitCounter = 0;

            for (i = startIndex; i <= endIndex; i++)
            {
                crc = (ushort)(crc ^ buf[i]);

                for (bitCounter = 8; bitCounter != 0; bitCounter--)
                {
                    if ((crc & 0x0001) != 0)
                    {
                        crc >>= 1;
                        crc ^= 0xA001;
                    }
                    else
                        crc >>= 1;
                }
            }

            return crc;
        }

        /// <summary>
        /// Index 0 and any unknown index give 8N1; 1 gives 8N2, 2 gives 8E1 and 3 gives 8O1. Throws
        /// if called before _client is assigned.
        /// </summary>
        public void setDataFormat(int dataFmtIdx) 
        {
            switch (dataFmtIdx) {
                case 0:
                default:
                    _client.Parity = Parity.None;
                    _client.DataBits = 8;
                    _client.StopBits = StopBits.One;
                    break;
                case 1:
                    _client.Parity = Parity.None;
                    _client.DataBits = 8;
                    _client.StopBits = StopBits.Two;
                    break;
                case 2:
                    _client.Parity = Parity.Even;
                    _client.DataBits = 8;
                    _client.StopBits = StopBits.One;
                    break;
                case 3:
                    _client.Parity = Parity.Odd;
                    _client.DataBits = 8;
                    _client.StopBits = StopBits.One;
                    break;
            }

        }

    }
}

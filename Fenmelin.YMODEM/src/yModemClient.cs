using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading.Tasks;

namespace Fenmelin.YMODEM
{
    /// <summary>
    /// YMODEM batch sender (CRC-16) of one file. Call Connect and setupCodeFile before
    /// YmodemSendFile.
    /// </summary>
    public class yModemClient
    {
        public enum statusCodes
        {
            OK,
            PORT_ERR,
            FILE_ERR,
            TIMEOUT,
            NAK,
        }

        private const byte SOH = 0x01;
        private const byte STX = 0x02;
        private const byte EOT = 0x04;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;
        private const byte CRC_REQUEST = 0x43;
        private const byte PAD = 0x1A;
        private const int MAX_RETRIES = 10;

        private SerialPort _client;
        private IProgress<int> progress;
        private int progressIncrement;
        private string fileName;
        private byte[] fileData;

        public yModemClient(IProgress<int> progress, int progressIncrement)
        {
            this.progress = progress;
            this.progressIncrement = progressIncrement;
        }

        public statusCodes Connect(string comPort, int baudRate, int timeoutMs)
        {
            try
            {
                _client = new SerialPort(comPort, baudRate, Parity.None, 8, StopBits.One);
                _client.ReadTimeout = timeoutMs;
                _client.WriteTimeout = timeoutMs;
                _client.Open();
            }
            catch (Exception)
            {
                return statusCodes.PORT_ERR;
            }
            return statusCodes.OK;
        }

        public void Disconnect()
        {
            _client.Close();
        }

        /// <summary>
        /// Writes send, then reads until the bytes of expect have arrived in a row; other bytes
        /// are skipped.
        /// </summary>
        public Task<statusCodes> YmodemReceive(byte[] send, byte[] expect)
        {
            return Task.Run(() =>
            {
                statusCodes status = write(send);
                int matched = 0;
                while (status == statusCodes.OK && matched < expect.Length)
                {
                    int rx = readByte();
                    if (rx < 0)
                    {
                        return statusCodes.TIMEOUT;
                    }
                    matched = rx == expect[matched] ? matched + 1 : (rx == expect[0] ? 1 : 0);
                }
                return status;
            });
        }

        public statusCodes writeMsg(string msg)
        {
            return write(Encoding.ASCII.GetBytes(msg));
        }

        public statusCodes setupCodeFile(string filePath)
        {
            try
            {
                fileData = File.ReadAllBytes(filePath);
                fileName = Path.GetFileName(filePath);
            }
            catch
            {
                return statusCodes.FILE_ERR;
            }
            return statusCodes.OK;
        }

        /// <summary>
        /// Block 0 (name and size), the data in 1024-byte blocks, EOT, then the empty block 0
        /// that ends the batch. Each block waits for the receiver's 'C' or ACK.
        /// </summary>
        public Task<statusCodes> YmodemSendFile()
        {
            return Task.Run(() =>
            {
                byte[] header = new byte[128];
                Encoding.ASCII.GetBytes(fileName + "\0" + fileData.Length).CopyTo(header, 0);
                statusCodes status = waitFor(CRC_REQUEST);
                if (status == statusCodes.OK)
                {
                    status = sendBlock(0, header);
                }
                if (status == statusCodes.OK)
                {
                    status = waitFor(CRC_REQUEST);
                }
                for (int offset = 0; status == statusCodes.OK && offset < fileData.Length; offset += 1024)
                {
                    byte[] data = new byte[1024];
                    for (int i = 0; i < data.Length; i++)
                    {
                        data[i] = offset + i < fileData.Length ? fileData[offset + i] : PAD;
                    }
                    status = sendBlock(offset / 1024 + 1, data);
                    if (status == statusCodes.OK && progress != null)
                    {
                        progress.Report(progressIncrement);
                    }
                }
                if (status == statusCodes.OK)
                {
                    // A receiver may NAK the first EOT; it is then sent again.
                    status = sendUntilAck(new byte[] { EOT });
                }
                if (status == statusCodes.OK)
                {
                    status = waitFor(CRC_REQUEST);
                }
                if (status == statusCodes.OK)
                {
                    status = sendBlock(0, new byte[128]);
                }
                return status;
            });
        }

        /// <summary>
        /// SOH for 128 data bytes, STX for 1024; the CRC goes high byte first.
        /// </summary>
        private statusCodes sendBlock(int blockNumber, byte[] data)
        {
            byte[] frame = new byte[data.Length + 5];
            frame[0] = data.Length == 1024 ? STX : SOH;
            frame[1] = (byte)blockNumber;
            frame[2] = (byte)~blockNumber;
            data.CopyTo(frame, 3);
            ushort crc = crc16(data);
            frame[frame.Length - 2] = (byte)(crc >> 8);
            frame[frame.Length - 1] = (byte)crc;
            return sendUntilAck(frame);
        }

        /// <summary>
        /// Sends the frame again on each NAK, at most MAX_RETRIES times.
        /// </summary>
        private statusCodes sendUntilAck(byte[] frame)
        {
            for (int attempt = 0; attempt < MAX_RETRIES; attempt++)
            {
                statusCodes status = write(frame);
                if (status != statusCodes.OK)
                {
                    return status;
                }
                int rx = readAckOrNak();
                if (rx == ACK)
                {
                    return statusCodes.OK;
                }
                if (rx < 0)
                {
                    return statusCodes.TIMEOUT;
                }
            }
            return statusCodes.NAK;
        }

        /// <summary>
        /// CRC-16 of XMODEM: polynomial 0x1021, initial value 0. "123456789" gives 0x31C3.
        /// </summary>
        private static ushort crc16(byte[] data)
        {
            ushort crc = 0;
            foreach (byte b in data)
            {
                crc ^= (ushort)(b << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// Skips other bytes, such as a 'C' repeated while the block was on its way.
        /// </summary>
        private int readAckOrNak()
        {
            int rx;
            do
            {
                rx = readByte();
            } while (rx >= 0 && rx != ACK && rx != NAK);
            return rx;
        }

        private statusCodes waitFor(byte expected)
        {
            int rx;
            do
            {
                rx = readByte();
            } while (rx >= 0 && rx != expected);
            return rx < 0 ? statusCodes.TIMEOUT : statusCodes.OK;
        }

        /// <summary>
        /// The next byte, or -1 when none came within the read timeout or the port is unusable.
        /// </summary>
        private int readByte()
        {
            try
            {
                return _client.ReadByte();
            }
            catch
            {
                return -1;
            }
        }

        private statusCodes write(byte[] buffer)
        {
            try
            {
                _client.Write(buffer, 0, buffer.Length);
            }
            catch
            {
                return statusCodes.PORT_ERR;
            }
            return statusCodes.OK;
        }
    }
}

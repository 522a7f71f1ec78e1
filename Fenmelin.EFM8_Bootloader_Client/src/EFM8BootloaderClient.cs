/*
 * Uploads firmware to an EFM8 bootloader over a serial port. Connect opens and configures the
 * port, setupCodeFile opens the record file, initEFM8Bootloader writes a two-byte start sequence,
 * and sendFile streams the records and then closes the reader and the port. Each record is a
 * two-byte header (a 0x24 marker and a length byte) followed by that many data bytes, and it is
 * written whole; the device must answer with one ACK byte before the next record is read. Failures
 * come back as EFM8_status values rather than exceptions. The calls depend on this order because
 * _client and binReader are shared fields set by earlier calls.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading.Tasks;

namespace Fenmelin.EFM8_Bootloader_Client
{

    public class EFM8BootloaderClient
    {
        #region Private Members

        public enum EFM8_status
        {
            GOOD,
            FILE_ERR,
            PORT_ERR,
            TIMEOUT,
            BAD_RECORD_HEADER,
            INVALID_FRAME,
            NAK,
        }

        private string binFilePath;
        private SerialPort _client;
        private BinaryReader binReader;
        private string fileName;
        private long fileSize;

        /// <summary>
        /// Compared with the single reply byte in receiveByte; any other byte value counts as NAK.
        /// </summary>
        private const byte ACK = 64;
        #endregion

        #region Public Methods

        /// <summary>
        /// Turns a status into a display message; a value outside the enum gives an empty string.
        /// </summary>
        public static string getStatus(EFM8_status status)
        {
            switch (status)
            {
                case EFM8_status.GOOD:
                    return "Success";
                case EFM8_status.FILE_ERR:
                    return "Could not read EFM8 file";
                case EFM8_status.PORT_ERR:
                    return "Error opening COM port";
                case EFM8_status.TIMEOUT:
                    return "COM timeout";
                case EFM8_status.BAD_RECORD_HEADER:
                    return "Bad record header";
                case EFM8_status.INVALID_FRAME:
                    return "Invalid frame in EFM8 file";
                case EFM8_status.NAK:
                    return "NAK from device";
                default:
                    return "";
            }
        }


        /// <summary>
        /// Stays null with the parameterless constructor, so updateProgress then reports nothing.
        /// </summary>
        private IProgress<int> progress;
        public int progValue;
        
        /// <summary>
        /// Bootloader client that supports progress updates
        /// </summary>
        public EFM8BootloaderClient(IProgress<int> progress, int progValue)
        {
            this.progress = progress;
            this.progValue = progValue;
        }
        /// <summary>
        /// Bootloader client with no built in progress updates
        /// </summary>
        public EFM8BootloaderClient()
        {
        }

        /// <summary>
        /// Use this method to connect a serial port once all other settings are configured
        /// </summary>
        public EFM8_status Connect(string comPort, int baudRate, int dataFmtIdx, int TimeoutMs)
        {
            try
            {
                // A new port is built on each call, and every setting is applied before Open;
                // setDataFormat needs _client to exist already. Any exception from these steps
                // becomes PORT_ERR.
                _client = new SerialPort();
                _client.PortName = comPort;
                _client.BaudRate = baudRate;
                setDataFormat(dataFmtIdx);
                _client.ReadTimeout = TimeoutMs;
                _client.WriteTimeout = TimeoutMs;
                _client.Open();
            }
            catch (Exception)
            {
                return EFM8_status.PORT_ERR;
            }
            return EFM8_status.GOOD;
        }

        public EFM8_status setupCodeFile(string binFilePath)
        {
            // set up code file
            try
            {
                this.binFilePath = binFilePath;
                fileName = Path.GetFileName(binFilePath);
                // File.Open with FileMode.Open throws if the file is missing, and that is reported
                // as FILE_ERR. The reader stays open until sendFile closes it.
                fileSize = new FileInfo(binFilePath).Length;
                binReader = new BinaryReader(File.Open(binFilePath, FileMode.Open));
            }
            catch
            {
                return EFM8_status.FILE_ERR;
            }
            return EFM8_status.GOOD;
        }
        public EFM8_status initEFM8Bootloader()
        {
            // write start sequence to initiate the update
            try
            {
                // A failed or timed-out write is reported as TIMEOUT, since WriteTimeout was set
                // in Connect.
                byte[] startSequence = { 0xFF, 0xFF };
                _client.Write(startSequence, 0, startSequence.Length);
            }
            catch
            {
                return EFM8_status.TIMEOUT;
            }
            return EFM8_status.GOOD;

        }

        public async Task<EFM8_status> sendFile()
        {
            var fileSendingStatus = await sendFrames();

            binReader.Close();
            _client.Close();
            return fileSendingStatus;
        }

        public void setDataFormat(int dataFmtIndex)
        {
            // Indexes 0 to 3 choose a format. Any other index falls through to the shared default,
            // which is n,8,1.
            switch (dataFmtIndex)
            {
                case 0:
                default:
                    _client.Parity = Parity.None;
                    _client.DataBits = 8;
                    _client.StopBits = StopBits.One;
                    break; //n,8,1
                case 1:
                    _client.Parity = Parity.None;
                    _client.DataBits = 8;
                    _client.StopBits = StopBits.Two;
                    break; //n,8,2
                case 2:
                    _client.Parity = Parity.Even;
                    _client.DataBits = 8;
                    _client.StopBits = StopBits.One;
                    break; //e,8,1
                case 3:
                    _client.Parity = Parity.Odd;
                    _client.DataBits = 8;
                    _client.StopBits = StopBits.One;
                    break; //o,8,1
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Send each frame of the file via the serial port,
        /// waiting for a response after each one
        /// </summary>
        private async Task<EFM8_status> sendFrames()
        {
            var status = EFM8_status.GOOD;

            // At end of file ReadBytes returns fewer than two bytes, which ends the loop. A single
            // trailing byte is dropped without an error.
            byte[] frameHeader = binReader.ReadBytes(2);

            byte[] frame = null;
            byte[] frameData = null;
            while (frameHeader != null && frameHeader.Length == 2)
            {
                // The length byte allows 0 to 255 data bytes. A truncated record yields fewer
                // bytes, and the length check below catches it. For example, header 24 05 with
                // only 3 bytes left gives a 5-byte frame, and 5 - 2 = 3 is not 5, so the result is
                // BAD_RECORD_HEADER.
                frameData = binReader.ReadBytes(frameHeader[1]);

                // need to combine the frame header and frame data, so we can send via serial port
                frame = new byte[frameHeader.Length + frameData.Length];
                System.Buffer.BlockCopy(frameHeader, 0, frame, 0, frameHeader.Length);
                System.Buffer.BlockCopy(frameData, 0, frame, frameHeader.Length, frameData.Length);

                // sanity check message length == message header length field
                if (frameHeader[0] != 0x24 || (frameHeader[1] != (frame.Length - 2 /* exclude header */)))
                {
                    // Returning here leaves the reader and the port open, because sendFile closes
                    // them only after sendFrames returns.
                    return EFM8_status.BAD_RECORD_HEADER;
                }

                // send frame once sanity checked
                if (frame != null)
                {
                    // A failed write is reported like initEFM8Bootloader's, so sendFile still
                    // closes the reader and the port.
                    try
                    {
                        _client.Write(frame, 0, frame.Length);
                    }
                    catch
                    {
                        return EFM8_status.TIMEOUT;
                    }
                }
                else
                {
                    return EFM8_status.INVALID_FRAME;
                }

                // wait for ACK response
                status = await receiveByte();
                // A timeout or NAK stops the upload at this record, so no later record is sent.
                if (status != EFM8_status.GOOD)
                {
                    return status;
                }

                // construct next frame header and data
                frameHeader = binReader.ReadBytes(2);
                // Runs once for each acknowledged record, so the reported total equals the number
                // of records accepted.
                updateProgress();
            }
            // GOOD after a clean end of file, including a file that holds no records at all.
            return status;
        }

        private async Task<EFM8_status> receiveByte()
        {
            var rx = (byte)0x00;

            try
            {
                // The blocking ReadByte runs on the thread pool, so the caller's thread is not
                // held while it waits up to ReadTimeout.
                await Task.Run(() =>
                {
                    try
                    {
                        rx = (byte)_client.ReadByte();
                    }
                    catch
                    {
                        // Any read failure, not only a timeout, is rethrown as TimeoutException so
                        // that it maps to TIMEOUT.
                        throw new TimeoutException();
                    }
                });
            }
            catch (TimeoutException)
            {
                return EFM8_status.TIMEOUT;
            }


            if (rx != ACK)
            {
                return EFM8_status.NAK;
            }

            return EFM8_status.GOOD;
        }

        private void updateProgress()
        {
            // Each report carries 1 rather than a running total or a percentage, so the receiver
            // must add them up itself.
            if(progress != null)
            {
                progress.Report(1);
            }
        }
        #endregion
    }

}

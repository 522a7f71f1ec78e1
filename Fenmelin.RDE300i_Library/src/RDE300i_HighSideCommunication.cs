using System;
using System.Text;
using System.IO.Ports;
using System.Threading.Tasks;
using System.Linq;
using System.Windows.Forms;
using Fenmelin.UI_Library;

namespace Fenmelin.RDE300i_Library
{
    /// <summary>
    /// Wraps the high-side serial link. Frames start with '#' and end with '*', followed by two CRC
    /// bytes.
    /// </summary>
    public class RDE300i_HighSideCommunication
    {
        /// <summary>
        /// The port is static, so creating any instance replaces the port used by every other
        /// instance, including a running read loop. A port opened by an earlier instance is closed
        /// first.
        /// </summary>
        private static SerialPort _serialPort;

        private System.Progress<string> uiUpdate;

        private Task mainTask;

        public bool isConnected = false;

        bool _continue = true;

        /// <summary>
        /// Runs on non forms programs
        /// Async method that constantly listens for return command and runs an action when one is received
        /// </summary>
        /// <param name="commSettings"></param>
        /// <param name="uiResult"></param>
        public RDE300i_HighSideCommunication(CommSettings commSettings, System.Progress<string> uiResult)
        {
            _serialPort?.Close();
            _serialPort = new SerialPort();
            if(OpenSerialPort(commSettings))
            {
                mainTask = Task.Run(() => ReadAndUpdateUI(uiResult));
            }
        }

        public RDE300i_HighSideCommunication(CommSettings commSettings, bool duringUpdate = false)
        {
            _serialPort?.Close();
            _serialPort = new SerialPort();
            OpenSerialPort(commSettings, duringUpdate);
        }

        /// <summary>
        /// Shares RawSerialPort's already-open port and starts no read loop; the raw port keeps
        /// ownership.
        /// </summary>
        public RDE300i_HighSideCommunication(RawSerialPort rawSerial)
        {
            _serialPort = rawSerial.getSerialPort();
        }

        /// <summary>
        /// Returns true without changes when the port is already open, so new settings are not
        /// applied to an open port. duringUpdate only selects the wording of the error.
        /// </summary>
        public bool OpenSerialPort(CommSettings commSettings, bool duringUpdate = false)
        {
            if (!_serialPort.IsOpen)
            {
                try
                {
                    commSettings.setCommSettings(_serialPort);
                }
                catch (Exception)
                {
                    MessageBox.Show("Invalid COM Port setting, fix and try again");

                    return false;
                }

                try
                {
                    _serialPort.Open();
                    isConnected = true;
                }
                catch (Exception ex)
                {
                    if(!duringUpdate)
                    {
                        FenmelinMessageBox.Show(ex.Message, "");
                    }
                    else
                    {
                        FenmelinMessageBox.Show("A communication error occurred during stage 2:\n" + ex.Message + "\n\nEnsure that your COM port is correctly attached then press okay\n\nIf you close the application, you may have to power-cycle the device!", "Communication Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes commands to the serial port based on commsettigs
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="commSettings"></param>
        public void WriteCommand(string cmd, CommSettings commSettings)
        {
            StringBuilder str = new StringBuilder();
            if (!OpenSerialPort(commSettings))
            {
                return;
            }

            str.Append(cmd);

            // "$6" is sent as the fixed three bytes '$', 0x01, '6' with no CRC. Every other
            // command gets ",*" and a CRC appended.
            byte[] hexstr = cmd != "$6" ? AddModRTU_CRC(str) : new byte[] { 0x24, 0x01, 0x36 };

            try
            {
                _serialPort.Write(hexstr, 0, hexstr.Length);
            }
            catch (Exception ex)
            {
                // Write errors, such as the 200 ms write timeout, are shown as Open errors are.
                FenmelinMessageBox.Show(ex.Message, "");
            }
            
        }

        /// <summary>
        /// Unlike WriteCommand, this never opens the port and has no "$6" case.
        /// </summary>
        public void WriteCommandRaw(string cmd)
        {
            StringBuilder str = new StringBuilder();
            

            str.Append(cmd);

            byte[] hexstr = AddModRTU_CRC(str);

            try
            {
                _serialPort.Write(hexstr, 0, hexstr.Length);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Appends ",*" to cmd itself. The CRC covers every byte except the final '*', and it is
        /// added low byte first because BitConverter is little-endian on Windows. For example, "#V"
        /// is sent as "#V,*" followed by CRC("#V,") low then high.
        /// </summary>
        public static byte[] AddModRTU_CRC(StringBuilder cmd)
        {
            cmd.Append(",*");
            byte[] strArray = Encoding.ASCII.GetBytes(cmd.ToString());
            int length = strArray.Length-1;

            var cArray = BitConverter.GetBytes(ModRTU_CRC(strArray, length, 0));

            return strArray.Concat(cArray).ToArray();
        }
        /// <summary>
        /// Standard function for generating a cyclical redundancy check based on ModRTU serial commands
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="len"></param>
        /// <param name="startPosition"></param>
        /// <returns></returns>
        public static UInt16 ModRTU_CRC(byte[] buf, int len, int startPosition)
        {
            UInt16 CRC = 0xFFFF;

            for (int index = startPosition; index < len; index++)
            {
                CRC ^= buf[index];
                for (int j = 8; j != 0; j--)
                {
                    if ((CRC & Convert.ToUInt16(0x0001)) != 0)
                    {
                        CRC >>= 1;
                        CRC ^= Convert.ToUInt16(0xA001);
                    }
                    else
                        CRC >>= 1;
                }
            }

            return CRC;
        }

        /// <summary>
        /// Asynchronously reads data coming from serial port as it becomes available
        /// Begins read if start of sequence is detected based on "#" and stops if "*" character is detected
        /// Returns a string message that is the command, without the '*' and the CRC. A cancelled
        /// timeout ends this read alone.
        /// </summary>
        public async Task<string> Read(System.Threading.CancellationToken timeout = default(System.Threading.CancellationToken))
        {
            bool startOfMessage = false;
            bool endOfMessage = false;
            byte[] incomingMessage = new byte[400];
            int strPosition = 0;
            int endPos = 0;
            bool checkCRC = false;
            byte CRCByte1 = 0x00;
            byte CRCByte2 = 0x00;
           
            while (_continue && !timeout.IsCancellationRequested)
            {
                if (checkCRC)
                {
                    var crcCalc = ModRTU_CRC(incomingMessage, endPos, 0);
                    // The received CRC is assembled high byte first, while AddModRTU_CRC sends the
                    // low byte first.
                    int crcActual = CRCByte1 << 8;
                    crcActual |= CRCByte2;
                    if (crcCalc == crcActual)
                        return Encoding.ASCII.GetString(incomingMessage, 0, endPos);
                    else
                    {
                        string str1 = System.Text.Encoding.ASCII.GetString(incomingMessage);
                        string str2 = str1.Substring(0, Math.Max(endPos - 2, 0));

                        throw new FormatException();
                    }
                }
                else
                {
                    try
                    {
                        if (_serialPort.IsOpen)
                        {
                            byte data=0x00;
                            await Task.Run(() => data = (byte)_serialPort.ReadByte());

                            // 0x23 is '#'. A '#' seen mid-frame is stored as data and does not
                            // restart the frame.
                            if (data == 0x23 && !startOfMessage)
                            {
                                startOfMessage = true;
                                endOfMessage = false;
                                strPosition = 0;
                            }
                            // 0x2A is '*'. It is not stored; endPos marks it, so the CRC covers
                            // incomingMessage[0..endPos).
                            if (data == 0x2A && startOfMessage && !endOfMessage)
                            {
                                endOfMessage = true;
                                endPos = strPosition;
                                strPosition++;
                                continue;
                            }

                            if (startOfMessage)
                            {
                                if (!endOfMessage)
                                {
                                    // A frame longer than 400 bytes without '*' is dropped, and
                                    // scanning for the next '#' begins again.
                                    if (strPosition >= incomingMessage.Length)
                                    {
                                        startOfMessage = false;
                                        strPosition = 0;
                                        Array.Clear(incomingMessage, 0, incomingMessage.Length);
                                        continue;
                                    }

                                    incomingMessage[strPosition] = data;
                                    
                                }
                                else if (strPosition == endPos + 1)
                                {
                                    
                                    CRCByte1 = data;
                                }
                                else if (strPosition == endPos + 2)
                                {
                                    CRCByte2 = data;
                                    checkCRC = true;
                                }

                                strPosition++;
                            }
                            

                        }
                    }
                    catch (TimeoutException)
                    {
                        startOfMessage = false;
                        endOfMessage = false;
                        checkCRC = false;
                        strPosition = 0;

                        Array.Clear(incomingMessage, 0, incomingMessage.Length);
                    }

                    
                }
            }

            throw new TimeoutException();
        }

        /// <summary>
        /// Read function that runs continuously on another thread, then reports to UI
        /// </summary>
        /// <param name="progress"></param>
        /// <returns></returns>
        private async Task ReadAndUpdateUI(IProgress<string> progress)
        {
            while (_continue)
            {
                try
                {
                    progress.Report(await Read());
                }
                catch(FormatException)
                {
                    progress.Report("Invalid CRC");
                }
                catch(TimeoutException)
                {
                    progress.Report("Read Loop Discontinued. Exit and reopen this form.");
                }
            }

            
        }

        /// <summary>
        /// Takes effect only after the pending ReadByte returns or times out, which takes up to 200
        /// ms.
        /// </summary>
        public void closeRead()
        {
            _continue = false;
        }

        /// <summary>
        /// Writes a command and waits for a single response within the timeout
        /// Returns null if no valid response was received
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="commSettings"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public async Task<string> WriteAndReceive(string cmd, CommSettings commSettings, int timeout)
        {
            var listener = OneMessageListener(timeout);

            WriteCommand(cmd, commSettings);

            return await listener;
        }

        /// <summary>
        /// Busy-waits until the read loop finishes, which takes up to one 200 ms read timeout.
        /// </summary>
        public void CloseSerialPort()
        {
            if(mainTask != null)
            {
                _continue = false;
                while(!mainTask.IsCompleted);
            }

            if(_serialPort != null)
            {
                _serialPort.Close();
            }
        }

        private async Task<string> OneMessageListener(int timeoutMs)
        {
            // The timer ends this Read alone, through its token; the shared _continue flag is left
            // to closeRead and the read loop.
            var timer = new System.Threading.CancellationTokenSource(timeoutMs);

            try
            {
                return await Read(timer.Token);
            }
            catch(Exception)
            {
                return null;
            }
            finally
            {
                timer.Dispose();
            }
        }
    }
}

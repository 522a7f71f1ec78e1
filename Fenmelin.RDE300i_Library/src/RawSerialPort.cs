/*
 * Opens its own serial port with the given settings to exchange single messages outside the Modbus
 * client, such as the low-side xaTOn request. Each exchange starts listening before it writes. It
 * ends when the line goes quiet after a reply or when the listening time runs out. Writes that
 * carry a CRC go through a RDE300i_HighSideCommunication built on this same port.
 */
using System.IO.Ports;
using System.Windows.Forms;
using System.Text;
using System.Threading.Tasks;

namespace Fenmelin.RDE300i_Library
{
    public class RawSerialPort
    {
        private SerialPort _serialPort;

        private RDE300i_HighSideCommunication highSideCom;

        public RawSerialPort(CommSettings commSettings)
        {
            _serialPort = new SerialPort();
            commSettings.setCommSettings(_serialPort);

            // An open failure is only shown to the user, and construction continues with a closed
            // port. listenForSingleMessage then returns null at once, because its loop requires
            // IsOpen.
            try
            {
                _serialPort.Open();
            }
            catch(System.Exception e)
            {
                MessageBox.Show(e.Message);
            }

            // This stores this port in the high-side communication class's static port field, so
            // WriteCommandRaw writes through it.
            highSideCom = new RDE300i_HighSideCommunication(this);
        }

        /// <summary>
        /// Writes raw msg over COM port and listens.
        /// Adds CRC!
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="timeOpenMS">How long this method will listen for a reply</param>
        /// <returns></returns>
        public async Task<string> WriteAndRead(string msg, int timeOpenMS)
        {
            // The listener runs up to its first await before returning, so the read task is
            // already started when the command is written and a quick reply is not missed.
            var listener = listenForSingleMessage(timeOpenMS);

            highSideCom.WriteCommandRaw(msg);

            return await listener;
        }

        /// <summary>
        /// Writes raw msg over COM port and listens.
        /// DOES NOT ADD CRC!
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="timeOpenMS"></param>
        /// <returns></returns>
        public async Task<string> WriteAndReadRawMessage(string msg, int timeOpenMS)
        {
            var listener = listenForSingleMessage(timeOpenMS);

           // SerialPort.Write(string) sends the text in the port's Encoding, with no framing or
           // CRC added.
           _serialPort.Write(msg);

            return await listener;
        }

        private async Task<string> listenForSingleMessage(int timeout)
        {
            short tries = 0;
            short count = 0;
            bool msgIncoming = false;
            // This is the number of empty read timeouts allowed. The division is done in integers,
            // so 2000 or 2100 ms with the 200 ms timeout both give 10. The loop gives up once
            // tries exceeds 10, after about 2.2 s of silence.
            float cycles = timeout / _serialPort.ReadTimeout;

            byte[] data = new byte[256];

            await Task.Run(() =>
            {
                while (_serialPort.IsOpen)
                {
                    // Reading stops at 256 bytes, so a longer reply is cut to the buffer.
                    if (count >= data.Length)
                    {
                        break;
                    }

                    try
                    {
                        data[count++] = (byte)_serialPort.ReadByte();

                        if (count == 1)
                        {
                            msgIncoming = true;
                        }
                        
                    }
                    catch (System.TimeoutException)
                    {
                        tries++;

                        // Once any byte has arrived, the first timeout ends the message, so a
                        // reply is whatever came before 200 ms of silence.
                        if(msgIncoming || tries > cycles)
                        {
                            break;
                        }
                       
                    }
                }
            });


            // Only the bytes received are decoded; null means nothing arrived.
            if(msgIncoming)
                return Encoding.ASCII.GetString(data).Substring(0, count);
            
            return null;
        }

        public SerialPort getSerialPort()
        {
            return _serialPort;
        }

        public void CloseSerialPort()
        {
            // This also closes the port held by the high-side communication object built in the
            // constructor, since both refer to the same SerialPort.
            _serialPort.Close();
        }




    }
}

// Stand-in for the RDE300i device: the low side's stage 1 bootloader, a YMODEM receiver (CRC-16,
// 128- and 1024-byte blocks). A file name with "_v<digits>" sets the firmware version registers.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace DeviceSimulator
{
    class LowSideBootloaderMode : Mode
    {
        private const byte SOH = 0x01, STX = 0x02, EOT = 0x04, ACK = 0x06, NAK = 0x15;

        private readonly List<byte> packet = new List<byte>();
        private DateTime nextC = DateTime.Now, lastByte = DateTime.Now;
        private bool header = true, eotSeen;
        private byte expected;
        private string name;

        public LowSideBootloaderMode(Device device) : base(device)
        {
        }

        public override Mode OnByte(byte b)
        {
            lastByte = DateTime.Now;
            if (packet.Count == 0 && b == EOT && !header)
            {
                // The first EOT is refused, the repeated one ends the file.
                Send(eotSeen ? ACK : NAK);
                if (eotSeen) EndOfFile();
                eotSeen = true;
                return this;
            }
            if (packet.Count == 0 && b != SOH && b != STX) return this;
            packet.Add(b);
            int size = packet[0] == STX ? 1024 : 128;
            if (packet.Count < size + 5) return this;
            byte[] p = packet.ToArray();
            packet.Clear();
            byte[] data = new byte[size];
            Array.Copy(p, 3, data, 0, size);
            if (p[1] != (byte)~p[2] || Crc16(data) != (p[size + 3] << 8 | p[size + 4])
                || p[1] != expected && p[1] != (byte)(expected - 1))
            {
                Send(NAK);
                return this;
            }
            Send(ACK);
            if (p[1] != expected) return this;
            if (header && data[0] == 0) return new ModbusMode(Device);
            if (header)
            {
                name = Encoding.ASCII.GetString(data).Split('\0')[0];
                header = eotSeen = false;
                Send((byte)'C');
            }
            expected++;
            return this;
        }

        // The version goes to the combined and the low-side firmware revision (50109, 50111).
        private void EndOfFile()
        {
            Match version = Regex.Match(name, @"_v(\d+)");
            if (version.Success)
            {
                Device.SetFloat(50109, float.Parse(version.Groups[1].Value));
                Device.SetFloat(50111, float.Parse(version.Groups[1].Value));
            }
            header = true;
            expected = 0;
            Send((byte)'C');
        }

        // 'C' each second while a file may start; a block cut short for a second is refused; a
        // minute of silence goes back to Modbus mode.
        public override Mode OnIdle()
        {
            if (DateTime.Now - lastByte > TimeSpan.FromMinutes(1)) return new ModbusMode(Device);
            if (packet.Count > 0 && DateTime.Now - lastByte > TimeSpan.FromSeconds(1))
            {
                packet.Clear();
                Send(NAK);
            }
            if (header && packet.Count == 0 && DateTime.Now >= nextC)
            {
                Send((byte)'C');
                nextC = DateTime.Now.AddSeconds(1);
            }
            return this;
        }

        private void Send(byte b)
        {
            Device.Send(new[] { b });
        }

        // CRC-16 of XMODEM (polynomial 0x1021, start 0), sent high byte first.
        public static ushort Crc16(byte[] data)
        {
            ushort crc = 0;
            foreach (byte b in data)
            {
                crc ^= (ushort)(b << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)(crc << 1 ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }
    }
}

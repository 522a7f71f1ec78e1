// Stand-in for the RDE300i device: the low side passing framed text to the high side. A frame is
// "#CMD, data,*" (or "xaTOn,*") and its Modbus CRC low byte first; a reply is "#CMD, values*" and
// its CRC high byte first. High-side values live in the register image.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DeviceSimulator
{
    class HighSidePassMode : Mode
    {
        // Set commands and the register each stores; get commands and the registers each reads.
        private static readonly Dictionary<string, int> sets = new Dictionary<string, int>
        {
            { "AS", 50709 }, { "DC", 50701 }, { "LC", 50705 }, { "TO", 50903 }
        };
        private static readonly Dictionary<string, int[]> gets = new Dictionary<string, int[]>
        {
            { "V", new[] { 50113 } }, { "VF", new[] { 50113 } }, { "OT", new[] { 50903 } },
            { "JS", new[] { 50701, 50705 } }, { "QS", new[] { 1001 } }, { "CI", new[] { 1037 } },
            { "MX", new[] { 50603 } },
            { "RM", Enumerable.Range(0, 12).Select(i => 51001 + 2 * i).ToArray() }
        };

        private readonly List<byte> frame = new List<byte>();
        private int star = -1;

        public HighSidePassMode(Device device) : base(device)
        {
        }

        public override Mode OnByte(byte b)
        {
            if (frame.Count == 0 && b != '#' && b != 'x') return this;
            frame.Add(b);
            if (star < 0 && b == '*') star = frame.Count - 1;
            if (frame.Count > 400) OnIdle();
            if (star < 0 || frame.Count < star + 3) return this;
            byte[] bytes = frame.ToArray();
            int end = star;
            OnIdle();
            if (ModbusMode.Crc(bytes, end) != (bytes[end + 1] | bytes[end + 2] << 8)) return this;
            string[] parts = Encoding.ASCII.GetString(bytes, 0, end).Split(',')
                .Select(p => p.Trim()).Where(p => p != "").ToArray();
            if (parts[0] == "xaTOn")
            {
                Device.Send(Encoding.ASCII.GetBytes("xTOn"));
                return new ModbusMode(Device);
            }
            string cmd = parts[0].Substring(1);
            List<string> reply = new List<string> { "#" + cmd };
            try
            {
                reply.AddRange(Answer(cmd, parts.Skip(1).ToArray()));
            }
            catch (Exception)
            {
                reply.Add("ERR");
            }
            Reply(string.Join(", ", reply));
            return cmd == "BT" ? new Efm8BootloaderMode(Device) : (Mode)this;
        }

        // The values after the command name: what was set or read, or the data sent back.
        private IEnumerable<string> Answer(string cmd, string[] data)
        {
            int[] read;
            if (sets.ContainsKey(cmd))
            {
                Device.SetFloat(sets[cmd], float.Parse(data[0], CultureInfo.InvariantCulture));
                read = new[] { sets[cmd] };
            }
            else if (cmd == "GC" || cmd == "SC")
            {
                int a = CalAddress(data[0]);
                if (cmd == "SC") Device.SetFloat(a, float.Parse(data[1], CultureInfo.InvariantCulture));
                return new[] { data[0], Format(a) };
            }
            else if (cmd == "IV")
            {
                int n = int.Parse(data[0]);
                read = new[] { 1123 + 2 * n, 1323 + 2 * n };
            }
            else if (!gets.TryGetValue(cmd, out read))
            {
                if (cmd == "PS" || cmd == "FS" || cmd == "WW" || cmd == "UU") Device.Sweep();
                return data;
            }
            return read.Select(Format);
        }

        // High-side calibration register (byte offset 0x04-0x140, one float each) to its Modbus
        // address from 51101 on. Within 0x2C-0xE8 the high side keeps 30 A before 10 A and 250 V
        // before 50 V, the Modbus map the other way round.
        private static int CalAddress(string register)
        {
            int i = (register.StartsWith("0x") ? Convert.ToInt32(register, 16) : int.Parse(register)) / 4;
            if (i < 1 || i > 80) throw new ArgumentOutOfRangeException(register);
            if (i >= 11 && i < 59) i = 11 + ((i - 11) / 6 ^ 1) * 6 + (i - 11) % 6;
            return 51101 + 2 * (i - 1);
        }

        private string Format(int a)
        {
            return Device.GetFloat(a).ToString(CultureInfo.InvariantCulture);
        }

        private void Reply(string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text + "*  ");
            ushort crc = ModbusMode.Crc(bytes, text.Length);
            bytes[text.Length + 1] = (byte)(crc >> 8);
            bytes[text.Length + 2] = (byte)crc;
            Device.Send(bytes);
        }

        // A frame cut short is dropped when the line falls silent.
        public override Mode OnIdle()
        {
            frame.Clear();
            star = -1;
            return this;
        }
    }
}

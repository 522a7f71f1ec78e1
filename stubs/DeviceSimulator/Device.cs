// Stand-in for the RDE300i device: its register image, its aux units and what it computes (IV
// sweep, normalization).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace DeviceSimulator
{
    // 16-bit registers by address; a float or Int32 spans two, most significant word first.
    class Unit
    {
        private readonly Dictionary<int, ushort> words = new Dictionary<int, ushort>();

        public ushort GetWord(int a)
        {
            ushort v;
            words.TryGetValue(a, out v);
            return v;
        }

        public void SetWord(int a, ushort v)
        {
            words[a] = v;
        }

        public float GetFloat(int a)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(GetWord(a) << 16 | GetWord(a + 1)), 0);
        }

        public void SetFloat(int a, float v)
        {
            int bits = BitConverter.ToInt32(BitConverter.GetBytes(v), 0);
            SetWord(a, (ushort)(bits >> 16));
            SetWord(a + 1, (ushort)bits);
        }
    }

    class Device : Unit
    {
        public const float LOCK_KEY = 1800.180f;
        public const float TEST_OVERRIDE_KEY = 9753.247f;
        public const float NORM_TRIGGER = 6.566f;
        public const ushort MARS_RST_T_LOSS = 116;

        private readonly Stream output = Console.OpenStandardOutput();
        private DateTime normStep;

        // Followers, Mars and RC22 units by Modbus address, as the configuration names them.
        public Dictionary<int, Unit> Aux = new Dictionary<int, Unit>();

        public Device(string file)
        {
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('#')[0].Split('=');
                if (parts.Length < 2) continue;
                int a = int.Parse(parts[0]);
                foreach (string v in parts[1].Split(','))
                {
                    SetFloat(a, float.Parse(v, CultureInfo.InvariantCulture));
                    a += 2;
                }
            }
            UpdateAux();
            Sweep();
        }

        // The pty the program opens, as stubs/device.sh names it.
        public static string Line;

        [DllImport("libc")]
        private static extern int open(string path, int flags);
        [DllImport("libc")]
        private static extern int close(int fd);
        [DllImport("libc")]
        private static extern int tcgetattr(int fd, byte[] termios);

        private static readonly int[] bauds = { 0xD, 0xE, 0xF, 0x1001, 0x1002 }; // B9600 .. B115200
        private static readonly int[] rates = { 9600, 19200, 38400, 57600, 115200 };

        // The line's termios c_cflag as the program set it, or -1 without a line.
        private static int LineFlags()
        {
            int fd = Line == null ? -1 : open(Line, 0x900); // O_RDONLY | O_NOCTTY | O_NONBLOCK
            if (fd < 0) return -1;
            byte[] termios = new byte[64];
            tcgetattr(fd, termios);
            close(fd);
            return BitConverter.ToInt32(termios, 8);
        }

        // Whether the program set the line to the baud rate and format of registers 50003 and
        // 50005. A pty keeps no parity-enable flag, so 8-E-1 reads as 8-N-1 there.
        public bool LineMatches()
        {
            int cflag = LineFlags();
            if (cflag < 0) return true;
            int[] formats = { 0, 0x40, 0, 0x200 }; // CSTOPB for 8-N-2, PARODD for 8-O-1
            int b = (int)GetFloat(50003), f = (int)GetFloat(50005);
            return b >= 0 && b < 5 && f >= 0 && f < 4 && (cflag & 0x100F) == bauds[b] && (cflag & 0x240) == formats[f];
        }

        // How long a real line at the baud rate the program set takes to carry count bytes of 10
        // bits (start, 8 data, stop); a pty carries them at once. None without a line.
        public static TimeSpan WireTime(int count)
        {
            int i = Array.IndexOf(bauds, LineFlags() & 0x100F);
            return TimeSpan.FromMilliseconds(i < 0 ? 0 : count * 10000.0 / rates[i]);
        }

        public int Address
        {
            get { return (int)GetFloat(50001); }
        }

        public void Send(byte[] bytes)
        {
            output.Write(bytes, 0, bytes.Length);
            output.Flush();
        }

        public void UpdateAux()
        {
            bool leader = GetFloat(50123) == 2;
            Dictionary<int, Unit> old = Aux;
            Aux = new Dictionary<int, Unit>();
            AddUnits(old, leader ? Math.Min((int)GetFloat(50127), 8) : 0, 30, 55001);
            AddUnits(old, leader ? Math.Min((int)GetFloat(50129), 2) : 0, 16, 55801);
            AddUnits(old, leader ? Math.Min((int)GetFloat(50131) & 0x3F, 4) : 0, 22, 56001);
        }

        // A unit answers the ping, gives its serial from the leader's aux info and keeps its own
        // norm factors; a Mars unit also its transmission loss (register 1).
        private void AddUnits(Dictionary<int, Unit> old, int count, int address, int info)
        {
            for (int i = 0; i < count; i++)
            {
                Unit unit;
                if (!old.TryGetValue(address + i, out unit))
                {
                    unit = new Unit();
                    unit.SetFloat(50201, GetFloat(50201));
                    unit.SetFloat(50107, GetFloat(info + 100 * i + 6));
                    unit.SetFloat(51329, GetFloat(51329));
                    unit.SetFloat(51331, GetFloat(51331));
                    if (address == 16) unit.SetFloat(1, GetFloat(10001 + 1000 * i));
                }
                Aux[address + i] = unit;
            }
        }

        // A new IV sweep: the curve from the module references at a random irradiance and
        // temperature, then the leader's and each follower's measurement block.
        public void Sweep()
        {
            float id = GetFloat(1055) + 1;
            Random random = new Random((int)id);
            float g = 850 + 150 * (float)random.NextDouble();
            float t = 35 + 15 * (float)random.NextDouble();
            float isc = GetFloat(51307) * g / GetFloat(51301);
            float voc = GetFloat(51309) * (1 + GetFloat(51319) / 100 * (t - GetFloat(51303)));
            int n = Math.Min((int)GetFloat(50603), 100);
            float pmax = 0, imp = 0, vmp = 0;
            for (int i = 0; i < n; i++)
            {
                float v = voc * i / (n - 1);
                float current = isc * (1 - (float)Math.Exp((v - voc) / (voc / 25)));
                SetFloat(1123 + 2 * i, v);
                SetFloat(1323 + 2 * i, current);
                if (v * current > pmax)
                {
                    pmax = v * current;
                    imp = current;
                    vmp = v;
                }
            }
            float rear = 0.11f * g;
            for (int k = 0, b = 0; k == 0 || Aux.ContainsKey(29 + k); k++, b += 1000)
            {
                Unit unit = k == 0 ? this : Aux[29 + k];
                float f = 1 - 0.02f * k;
                float[] block = { pmax * f * unit.GetFloat(51329), isc * f * unit.GetFloat(51331),
                    pmax * f * unit.GetFloat(51329), isc * f * unit.GetFloat(51331), imp * f, vmp, imp * f, vmp, t };
                for (int i = 0; i < block.Length; i++)
                {
                    SetFloat(b + 1007 + 2 * i, block[i]);
                }
                block = new float[] { pmax * f, imp * f, vmp, isc * f, voc, g, 0.99f * g, g, 0.98f * rear, rear,
                    g + GetFloat(51325) * rear, GetFloat(b + 1053) + g / 60, id };
                for (int i = 0; i < block.Length; i++)
                {
                    SetFloat(b + 1031 + 2 * i, block[i]);
                }
            }
        }

        public void StartNormalization()
        {
            SetFloat(50607, 0);
            normStep = DateTime.Now.AddSeconds(3);
        }

        // Normalization states 0 fresh order, 1 capturing, 2 computing, 3 new factors, 4 done, one
        // step every 3 s. New factors make each unit's present Pmax and Isc read as PI 1.
        public void Tick()
        {
            float state = GetFloat(50607);
            if (state >= 4 || DateTime.Now < normStep) return;
            SetFloat(50607, ++state);
            normStep = DateTime.Now.AddSeconds(3);
            if (state == 3)
            {
                for (int k = 0, b = 0; k == 0 || Aux.ContainsKey(29 + k); k++, b += 1000)
                {
                    Unit unit = k == 0 ? this : Aux[29 + k];
                    unit.SetFloat(51329, 1 / GetFloat(b + 1031));
                    unit.SetFloat(51331, 1 / GetFloat(b + 1037));
                    SetFloat(b + 1007, 1);
                    SetFloat(b + 1009, 1);
                }
            }
            if (state == 4)
            {
                bool bright = GetFloat(1041) >= GetFloat(50155);
                SetFloat(1701, bright ? 2 : 3);
                SetFloat(1703, bright ? 0 : 9);
            }
        }
    }
}

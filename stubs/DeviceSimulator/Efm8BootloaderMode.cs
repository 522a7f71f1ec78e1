// Stand-in for the RDE300i device: the high side's EFM8 bootloader behind the low side's pass
// mode. A frame is '$', its length and that many bytes (command, big-endian address, data); each
// is answered 0x40, or 0x43 when it is malformed or a verify's CRC does not match the data the
// erase and write frames put into the flash (erased on entry). "$6" (run the application) or a
// new framed command ('#' or 'x') goes back to pass mode.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceSimulator
{
    class Efm8BootloaderMode : Mode
    {
        private readonly byte[] flash = Enumerable.Repeat((byte)0xFF, 0x10000).ToArray();
        private readonly List<byte> frame = new List<byte>();

        public Efm8BootloaderMode(Device device) : base(device)
        {
        }

        public override Mode OnByte(byte b)
        {
            if (frame.Count == 0 && (b == '#' || b == 'x')) return new HighSidePassMode(Device).OnByte(b);
            if (frame.Count == 0 && b != '$') return this;
            frame.Add(b);
            if (frame.Count < 2 || frame.Count < 2 + frame[1]) return this;
            byte[] f = frame.ToArray();
            frame.Clear();
            int cmd = f.Length > 2 ? f[2] : 0;
            bool good = cmd >= '0' && cmd <= '6';
            try
            {
                int address = cmd >= '2' && cmd <= '4' ? f[3] << 8 | f[4] : 0;
                if (cmd == '2' || cmd == '3') Array.Copy(f, 5, flash, address, f.Length - 5);
                if (cmd == '4')
                {
                    byte[] range = new byte[(f[5] << 8 | f[6]) - address + 1];
                    Array.Copy(flash, address, range, 0, range.Length);
                    good = LowSideBootloaderMode.Crc16(range) == (f[7] << 8 | f[8]);
                }
            }
            catch (Exception)
            {
                good = false;
            }
            Device.Send(new[] { good ? (byte)0x40 : (byte)0x43 });
            return cmd == '6' ? new HighSidePassMode(Device) : (Mode)this;
        }

        // A frame cut short is dropped when the line falls silent.
        public override Mode OnIdle()
        {
            frame.Clear();
            return this;
        }
    }
}

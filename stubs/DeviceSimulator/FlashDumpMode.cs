// Stand-in for the RDE300i device: its external flash dump. It echoes the 4-byte password, then
// answers each 4-byte little-endian address with 1024 bytes of a 512 KiB flash image; EOT goes
// back to Modbus mode. The image, erased (0xFF) elsewhere, holds a few data records and the event,
// user and config sectors, filled from the register image and sealed with the Modbus CRC.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceSimulator
{
    class FlashDumpMode : Mode
    {
        private readonly byte[] flash = Enumerable.Repeat((byte)0xFF, 0x80000).ToArray();
        private readonly List<byte> received = new List<byte>();
        private bool passwordEchoed;

        public FlashDumpMode(Device device) : base(device)
        {
            // Data records (RevA, 512 bytes): number, configuration, irradiance and its average, 36
            // valid point counts (not kept), then the Pmax, Pmax average, Isc and Isc average
            // indices of the leader and followers 1-5.
            IEnumerable<int> record = new[] { 1041, 1051 }.Concat(Enumerable.Repeat(0, 36))
                .Concat(Enumerable.Range(0, 6).SelectMany(k => new[] { 1007, 1011, 1009, 1013 }
                    .Select(a => a + 1000 * k)));
            for (int r = 0; r < 6; r++)
            {
                BitConverter.GetBytes(r + 1).CopyTo(flash, 512 * r);
                PutInteger(512 * r + 4, 50123);
                Put(512 * r + 8, record);
                Seal(512 * r, 256);
            }
            // Event sector: 61 codes, 61 elapsed times.
            Put(0x7D000, Registers(53123, 61).Concat(Registers(53001, 61)));
            Seal(0x7D000, 488);
            // User sector (UmemEnum): device and system configuration, comm settings, aux counts,
            // options, 6 RTD constants (not kept), module calibration, curve estimation.
            PutInteger(0x7E000, 50123);
            PutInteger(0x7E004, 50125);
            Put(0x7E008, Registers(50001, 3).Concat(Registers(50127, 3)).Concat(Registers(50141, 8))
                .Concat(Enumerable.Repeat(0, 6)).Concat(Registers(51301, 16)).Concat(new[] { 50157 }));
            Seal(0x7E000, 156);
            // Config sector (ConfigMemEnum): calibration date, part number, suffix, revision, serial.
            Put(0x7F000, new[] { 51109, 50101, 50103, 50105, 50107 });
            Seal(0x7F000, 20);
        }

        private static IEnumerable<int> Registers(int first, int count)
        {
            return Enumerable.Range(0, count).Select(i => first + 2 * i);
        }

        // The floats of the given registers (0: none, 0) from offset on.
        private void Put(int offset, IEnumerable<int> registers)
        {
            foreach (int a in registers)
            {
                BitConverter.GetBytes(a == 0 ? 0 : Device.GetFloat(a)).CopyTo(flash, offset);
                offset += 4;
            }
        }

        private void PutInteger(int offset, int register)
        {
            BitConverter.GetBytes((uint)Device.GetFloat(register)).CopyTo(flash, offset);
        }

        // The CRC of the length bytes from offset, then a zero pad.
        private void Seal(int offset, int length)
        {
            ushort crc = ModbusMode.Crc(flash.Skip(offset).Take(length).ToArray(), length);
            new byte[] { (byte)crc, (byte)(crc >> 8), 0, 0 }.CopyTo(flash, offset + length);
        }

        public override Mode OnByte(byte b)
        {
            if (passwordEchoed && received.Count == 0 && b == 0x04) return new ModbusMode(Device);
            received.Add(b);
            if (received.Count < 4) return this;
            byte[] bytes = received.ToArray();
            received.Clear();
            if (!passwordEchoed)
            {
                passwordEchoed = true;
                Device.Send(bytes);
                return this;
            }
            byte[] packet = new byte[1024];
            Array.Copy(flash, BitConverter.ToInt32(bytes, 0) & 0x7FC00, packet, 0, 1024);
            Device.Send(packet);
            return this;
        }

        // A password or address cut short is dropped when the line falls silent.
        public override Mode OnIdle()
        {
            received.Clear();
            return this;
        }
    }
}

// Stand-in for the RDE300i device: its Modbus RTU mode (0x03 read holding registers, 0x10 write
// multiple registers) at its own address, at 248 and at the addresses of its aux units.
using System;
using System.Collections.Generic;
using System.Threading;

namespace DeviceSimulator
{
    class ModbusMode : Mode
    {
        private readonly List<byte> frame = new List<byte>();
        private static readonly bool atLineSpeed = Environment.GetEnvironmentVariable("RDE300I_LINE_SPEED") == "1";

        public ModbusMode(Device device) : base(device)
        {
        }

        public override Mode OnByte(byte b)
        {
            frame.Add(b);
            // A Modbus RTU device ends a frame after 3.5 character times of silence. This stub
            // ends it by byte count instead: 8 bytes, or for function 0x10 nine plus the byte
            // count at index 6 (two registers: 9 + 4 = 13). A partial frame is dropped only when
            // OnIdle clears it.
            int length = frame.Count < 8 ? 8 : frame[1] == 0x10 ? 9 + frame[6] : 8;
            if (frame.Count < length) return this;
            byte[] request = frame.ToArray();
            frame.Clear();
            if (Crc(request, length - 2) != (request[length - 2] | request[length - 1] << 8) || !Device.LineMatches()) return this;

            Unit unit;
            if (request[0] == Device.Address || request[0] == 248)
                unit = Device;
            else if (!Device.Aux.TryGetValue(request[0], out unit))
                return this;
            int start = request[2] << 8 | request[3];
            int count = request[4] << 8 | request[5];
            if (request[1] == 0x03)
            {
                byte[] reply = new byte[3 + 2 * count];
                reply[0] = request[0];
                reply[1] = 0x03;
                reply[2] = (byte)(2 * count);
                for (int i = 0; i < count; i++)
                {
                    ushort w = unit.GetWord(start + i);
                    reply[3 + 2 * i] = (byte)(w >> 8);
                    reply[4 + 2 * i] = (byte)w;
                }
                Reply(reply, length);
                return this;
            }
            // A function code other than 0x03 or 0x10 gets no reply in this stub. A Modbus slave
            // answers it with an exception response: the function code plus 0x80, then exception
            // code 01.
            if (request[1] != 0x10) return this;
            for (int i = 0; i < count; i++)
            {
                unit.SetWord(start + i, (ushort)(request[7 + 2 * i] << 8 | request[8 + 2 * i]));
            }
            Reply(new byte[] { request[0], 0x10, request[2], request[3], request[4], request[5] }, length);
            if (unit != Device)
            {
                if (unit.GetWord(1100) == Device.MARS_RST_T_LOSS)
                {
                    unit.SetFloat(1, 0);
                    Device.SetFloat(10001 + 1000 * (request[0] - 16), 0);
                }
                return this;
            }
            return Written(start, count);
        }

        // What a stored write to the leader sets off.
        private Mode Written(int start, int count)
        {
            for (int a = start; a < start + count; a++)
            {
                float v = Device.GetFloat(a);
                switch (a)
                {
                    case 101:
                        Device.Sweep();
                        Device.SetFloat(a, 0);
                        break;
                    case 103:
                        // Only a leader (role 2) starts a normalization.
                        if (v == Device.NORM_TRIGGER && Device.GetFloat(50123) == 2) Device.StartNormalization();
                        Device.SetFloat(a, 0);
                        break;
                    case 50123:
                    case 50127:
                    case 50129:
                    case 50131:
                        Device.UpdateAux();
                        break;
                    case 50309:
                        Device.SetFloat(a, 0);
                        break;
                    case 50313:
                        if (v != Device.LOCK_KEY) break;
                        Device.SetFloat(50001, 30);
                        Device.SetFloat(50003, 3);
                        Device.SetFloat(50005, 0);
                        break;
                    case 50725:
                        bool unlocked = Device.GetFloat(50717) == Device.TEST_OVERRIDE_KEY;
                        Device.SetFloat(50729, unlocked && v == Device.TEST_OVERRIDE_KEY ? 1 : 2);
                        break;
                    case 50801:
                        if (v == Device.LOCK_KEY) return new LowSideBootloaderMode(Device);
                        break;
                    case 50805:
                        if (v == Device.LOCK_KEY) return new HighSidePassMode(Device);
                        break;
                    case 50813:
                        if (v == Device.LOCK_KEY) return new FlashDumpMode(Device);
                        break;
                }
            }
            return this;
        }

        // A frame cut short or not for this device is dropped when the line falls silent.
        public override Mode OnIdle()
        {
            frame.Clear();
            Device.Tick();
            return this;
        }

        // With RDE300I_LINE_SPEED=1 in its environment, the reply to a request of requestLength
        // bytes ends no sooner than on a real line, which carries the request and then the reply.
        private void Reply(byte[] reply, int requestLength)
        {
            ushort crc = Crc(reply, reply.Length);
            byte[] bytes = new byte[reply.Length + 2];
            reply.CopyTo(bytes, 0);
            bytes[reply.Length] = (byte)crc;
            bytes[reply.Length + 1] = (byte)(crc >> 8);
            if (atLineSpeed)
                Thread.Sleep((int)Math.Ceiling(Device.WireTime(requestLength + bytes.Length).TotalMilliseconds));
            Device.Send(bytes);
        }

        // Modbus CRC-16 (polynomial 0xA001 reflected, start 0xFFFF), sent low byte first.
        public static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (ushort)(crc >> 1 ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            return crc;
        }
    }
}

// Stand-in for the RDE300i device: a simulated device speaking on stdin/stdout, which socat joins
// to a pty (stubs/device.sh).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace DeviceSimulator
{
    static class Program
    {
        static void Main(string[] args)
        {
            BlockingCollection<byte> received = new BlockingCollection<byte>();
            Stream input = Console.OpenStandardInput();
            Thread reader = new Thread(() =>
            {
                byte[] buffer = new byte[1024];
                int n;
                while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < n; i++) received.Add(buffer[i]);
                }
                received.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();

            Device.Line = args.Length > 0 ? args[0] : null;
            Mode mode = new ModbusMode(new Device(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registers.txt")));
            while (!received.IsCompleted)
            {
                byte b;
                mode = received.TryTake(out b, 50) ? mode.OnByte(b) : mode.OnIdle();
            }
        }
    }
}

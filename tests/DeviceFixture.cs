// Test helper: a fresh simulated RDE300i (stubs/device.sh, the device stand-in) on its own port,
// stopped on Dispose. The test process needs stubs/bin/ptyioctl.so preloaded to open the port,
// e.g. bash stubs/device.sh run dotnet test RDE300iConfigMgr.sln
using System;
using System.Diagnostics;
using System.IO;

namespace RDE300iConfigMgr.Tests
{
    public sealed class DeviceFixture : IDisposable
    {
        public string PortName { get; }

        public DeviceFixture()
        {
            PortName = DeviceSh("start").Trim();
        }

        public void Dispose()
        {
            DeviceSh("stop " + PortName);
        }

        // device.sh is named by the run command, or found above the test assembly.
        private static string DeviceSh(string args)
        {
            string script = Environment.GetEnvironmentVariable("RDE300I_DEVICE_SH");
            for (string dir = AppDomain.CurrentDomain.BaseDirectory; script == null; dir = Path.GetDirectoryName(dir))
            {
                string candidate = Path.Combine(dir, "stubs", "device.sh");
                if (File.Exists(candidate)) script = candidate;
            }
            return Output("bash", script + " " + args);
        }

        // What program, run with arguments, writes to its standard output.
        public static string Output(string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}

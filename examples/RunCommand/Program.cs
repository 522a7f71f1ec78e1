// Example: runs a command in a folder through CmdLineInstance, plainly and with progress.
// Usage (stubs/ on PATH for the cmd.exe stand-in): RunCommand.exe FOLDER "COMMAND"
using System;
using Fenmelin.CmdLine;

namespace RunCommand
{
    static class Program
    {
        static void Main(string[] args)
        {
            var cmdLine = new CmdLineInstance(args[0]);
            Console.Write(cmdLine.execute(args[1]));
            var progress = new Progress<int>(value => Console.WriteLine("progress " + value));
            Console.Write(cmdLine.execute(args[1], progress, 0, 10).Result);
        }
    }
}

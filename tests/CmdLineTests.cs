/*
 * Tests running shell commands with CmdLineInstance inside a temporary folder that each test
 * creates and deletes on Dispose. The constructor puts the stubs folder first on PATH and copies
 * sleep under a name of the test's own, which the timed and cancellable runs are given as the name
 * to kill. The tests check output order, a timed run's full wait and final progress, and a
 * cancellable run's timeout and cancellation.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Fenmelin.CmdLine;
using Xunit;

namespace RDE300iConfigMgr.Tests
{
    public class CmdLineTests : IDisposable
    {
        /// <summary>
        /// Keeps only the latest reported value, so a test can check where progress ended.
        /// </summary>
        private class LastReport : IProgress<int>
        {
            public int Value;
            public void Report(int value) { Value = value; }
        }

        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        // A copy of sleep with a name of its own, so that killing by name hits only this test's child.
        private readonly string sleeper;

        public CmdLineTests()
        {
            // cmd.exe is the stand-in in stubs/, four folders up from tests/bin/Debug/net48.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
            // Joined with ':' as on Unix; prepending makes the stubs folder win over any later
            // match on PATH.
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            // Built from the random folder name, "zz" followed by it, so two tests get different
            // names.
            sleeper = "zz" + Path.GetFileNameWithoutExtension(folder);
            File.Copy("/bin/sleep", Path.Combine(folder, sleeper));
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ExecuteGivesStdoutThenStderrFromTheFolder()
        {
            var result = new CmdLineInstance(folder).execute("pwd & echo oops 1>&2");
            // pwd prints the folder, stderr follows stdout, and the result ends with an empty
            // line.
            Assert.Equal(folder + "\noops\n\n", result.ToString());
        }

        [Fact]
        public async Task TimedRunTakesItsWholeWaitEvenWhenTheCommandEndsFirst()
        {
            var progress = new LastReport();
            var watch = Stopwatch.StartNew();
            var result = await new CmdLineInstance(folder).executeTimed("echo started", progress, 0, 1, 1000, sleeper);
            Assert.InRange(watch.ElapsedMilliseconds, 1000, 10000);
            Assert.Equal("started\n\n", result.ToString());
            // 10 ticks of 5 in the wait, 1 for the output line and 1 at the end.
            Assert.Equal(52, progress.Value);
        }

        [Fact]
        public async Task CancellableRunEndsAtItsTimeoutOrThrowsWhenCancelled()
        {
            var cmd = new CmdLineInstance(folder);
            string run = "echo started & ./" + sleeper + " 30";
            var watch = Stopwatch.StartNew();
            // The 3000 ms wait ends before the 30 second sleep, so this run stops at its timeout.
            var running = cmd.execute(run, new LastReport(), 0, 1, 3000, sleeper, CancellationToken.None);
            // The caller's thread is not held while the command runs.
            Assert.InRange(watch.ElapsedMilliseconds, 0, 2000);
            var result = await running;
            Assert.StartsWith("started\n", result.ToString());
            var cts = new CancellationTokenSource(3000);
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => cmd.execute(run, new LastReport(), 0, 1, 60000, sleeper, cts.Token));
            // Measured from the first run, this covers about 3 s of timeout plus 3 s until the
            // token cancels.
            Assert.InRange(watch.ElapsedMilliseconds, 6000, 20000);
        }
    }
}

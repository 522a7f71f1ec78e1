/*
 * Runs shell commands through cmd.exe in a fixed folder and returns their standard output followed
 * by their standard error as one StringBuilder. The constructor stores a "cd /d" prefix that every
 * execute variant puts before the command. One overload blocks the caller. The async overloads run
 * the process off the caller's thread and report progress through IProgress<int>, mostly by adding
 * to the shared progressValue counter with Interlocked.Add. configureProcess must attach its
 * handlers before Start, and Start must come before BeginOutputReadLine/BeginErrorReadLine. The
 * timed and cancellable variants kill processes by name through GetProcessesByName.
 */
using Fenmelin.UI_Library;
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Fenmelin.CmdLine
{
    public class CmdLineInstance
    {
        /// <summary>
        /// After construction this holds "cd /d &lt;folder&gt;", not the bare folder, and every
        /// variant copies it verbatim into the cmd arguments.
        /// </summary>
        public string directoryPath;

        public Process process;

        public bool processTimeout = false;

        public bool processCanceled = false;

        /// <summary>
        /// Running progress total shared by the async overloads and the handlers from
        /// configureProcess; several threads add to it, hence Interlocked.Add. Example: start 10,
        /// interval 2, three output lines give reports 12, 14, 16.
        /// </summary>
        public int progressValue = 0;

        private ProcessStartInfo processStartInfo = new ProcessStartInfo();

        
        public CmdLineInstance(string directoryPath) 
        {
            // The folder is kept as a ready "cd /d" command, which also changes the drive. With "&",
            // cmd runs cmdArgs after it even if the cd fails.
            this.directoryPath = "cd /d " + directoryPath;
            this.process = new Process();
            this.processStartInfo = new ProcessStartInfo();
        }

        /// <summary>
        /// Blocks the calling thread until cmd exits. It has no timeout, no progress and no
        /// cancellation.
        /// </summary>
        public StringBuilder execute(string cmdArgs) 
        {
            // Start the child process.
            Process p = new Process();

            // Redirect the output stream of the child process.
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.CreateNoWindow = true;

            p.StartInfo.FileName = "cmd.exe";
            // "/C" makes cmd run the whole string and then exit. Example: prefix "cd /d D:\data"
            // and cmdArgs "dir" give "/C cd /d D:\data & dir".
            p.StartInfo.Arguments = "/C " + this.directoryPath + " & " + cmdArgs;

            p.StartInfo.RedirectStandardOutput = true;
            StringBuilder stdOut = new StringBuilder();

            AutoResetEvent stdOutWaitHandle = new AutoResetEvent(false);

            p.OutputDataReceived += (send, ev) =>
            {
                // A null Data marks the end of the stream, so it is not appended.
                if (ev.Data == null)
                {
                    stdOutWaitHandle.Set();
                }
                else
                {
                    stdOut.AppendLine(ev.Data);
                }
            };

            p.StartInfo.RedirectStandardError = true;
            StringBuilder stdErr = new StringBuilder();

            AutoResetEvent stdErrWaitHandle = new AutoResetEvent(false);

            p.ErrorDataReceived += (sender, ev) =>
            {
                if (ev.Data == null)
                {
                    stdErrWaitHandle.Set();
                }
                else
                {
                    stdErr.AppendLine(ev.Data);
                }
            };

            p.Start();

            // Reading can only begin after Start, and the handlers are attached first so no early
            // line is missed.
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();

            // The parameterless WaitForExit also waits for the redirected asynchronous streams to
            // reach their end, so both builders are complete before they are read below.
            p.WaitForExit();

            stdOutWaitHandle.Dispose();
            stdErrWaitHandle.Dispose();
            p.Dispose();

            // The error text and one extra newline go after the output text.
            return stdOut.AppendLine(stdErr.ToString());
        }

        /// <summary>
        /// Progress comes from two sources: a ticker adds interval every 500 ms for at most 30
        /// ticks, and each output or error line adds interval. Example: start 0, interval 1, a 1.2
        /// s run with two lines. The ticks report 1, 2 and 3, and the loop stops when it sees the
        /// exit at about 1.5 s. The lines add 2 and the final step adds 1, ending at 6.
        /// </summary>
        public async Task<StringBuilder> execute(string cmdArgs, IProgress<int> progress, int progressValue, int interval)
        {
            Process proc = new Process();
            StringBuilder res = new StringBuilder();
            StringBuilder err = new StringBuilder();

            // Resets the shared counter, so concurrent calls on one instance add into the same
            // total.
            this.progressValue = progressValue;

            configureProcess(proc, res, err, cmdArgs, progress, interval);

            // Start and the blocking WaitForExit run on the thread pool, so awaiting this does not
            // hold the caller's thread.
            await Task.Run(async () =>
            {
                proc.Start();

                var progressUpdater = Task.Run(() =>
                {
                    for(int i = 0; i < 30; i++)
                    {
                        progress.Report(Interlocked.Add(ref this.progressValue, interval));
                        System.Threading.Thread.Sleep(500);
                        // The exit is checked after each sleep, so the ticker outlives the process
                        // by at most one 500 ms sleep.
                        if (proc.HasExited) break;
                    } 
                });

                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();

                proc.WaitForExit();
                await progressUpdater;
                proc.Dispose();

                this.progressValue += interval;
                progress.Report(this.progressValue);

                res.AppendLine(err.ToString());
            });
            return res;
        }

        /// <summary>
        /// Unlike the overload above, the ticker does not watch the process. It always runs
        /// timeout/100 ticks of 100 ms, adding a fixed 5 each. Example: timeout 3000 gives 30
        /// ticks, adding 150 over about 3 s. Only after that are the named processes killed. A
        /// timeout below 100 gives no ticks, so the kill happens at once.
        /// </summary>
        public async Task<StringBuilder> executeTimed(string cmdArgs, IProgress<int> progress, int progressValue, int interval, 
                                                      int timeout, string childProcName)
        {
            Process proc = new Process();
            StringBuilder res = new StringBuilder();
            StringBuilder err = new StringBuilder();

            this.progressValue = progressValue;

            configureProcess(proc, res, err, cmdArgs, progress, interval);

            await Task.Run(async () =>
            {
                proc.Start();

                var progressUpdater = Task.Run(() =>
                {
                    for (int i = 0; i < timeout / 100; i++)
                    {
                        progress.Report(Interlocked.Add(ref this.progressValue, 5));
                        System.Threading.Thread.Sleep(100);
                    }
                });

                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();

                await progressUpdater;

                // Matches every process with this name on the machine, not only processes started
                // here. The name is given without the ".exe" extension.
                foreach (Process p in Process.GetProcessesByName(childProcName))
                {
                    try
                    {
                        p.Kill();
                        p.WaitForExit();
                        p.Dispose();
                    }
                    catch (Exception) { }
                }

                // This waits with no limit, so it returns only once cmd itself has exited.
                proc.WaitForExit();

                proc.Dispose();

                this.progressValue += interval;
                progress.Report(this.progressValue);

                res.AppendLine(err.ToString());
            });
            return res;
        }


        /// <summary>
        /// Must be called before proc.Start. Each non-null line is appended to res or err and adds
        /// interval to the progressValue field.
        /// </summary>
        private void configureProcess(Process proc, StringBuilder res, StringBuilder err, string cmdArgs, IProgress<int> progress, int interval)
        {
            // Redirect the output stream of the child process.
            ProcessStartInfo procInfo = new ProcessStartInfo();
            procInfo.FileName = "cmd.exe";
            procInfo.Arguments = "/C " + directoryPath + " & " + cmdArgs;
            procInfo.RedirectStandardOutput = true;
            procInfo.RedirectStandardError = true;

            procInfo.UseShellExecute = false;
            procInfo.CreateNoWindow = true;

            proc.StartInfo = procInfo;

            AutoResetEvent outputWaitHandle = new AutoResetEvent(false);
            AutoResetEvent errorWaitHandle = new AutoResetEvent(false);
            
            proc.OutputDataReceived += (send, ev) =>
            {
                if (ev.Data == null)
                {
                    outputWaitHandle.Set();
                    outputWaitHandle.Dispose();
                }
                else
                {
                    res.AppendLine(ev.Data);
                    progress.Report(Interlocked.Add(ref progressValue, interval));
                }
            };

            proc.ErrorDataReceived += (sender, e) =>
            {
                if (e.Data == null)
                {
                    errorWaitHandle.Set();
                    errorWaitHandle.Dispose();
                }
                else
                {
                    err.AppendLine(e.Data);
                    progress.Report(Interlocked.Add(ref progressValue, interval));
                }
            };        
        }

        /// <summary>
        /// Does not reset progressValue, so the line handlers keep adding to whatever total the
        /// field already holds, while monitorProcess reports startProgressValue + 1. If cToken is
        /// already cancelled, Task.Run does not start the monitor, and awaiting it throws.
        /// </summary>
        public async Task<StringBuilder> execute(string cmdArgs, IProgress<int> progress, int startProgressValue, int interval,
                                                 int timeoutMs, string childProcessName, System.Threading.CancellationToken cToken)
        {
            Process proc = new Process();
            StringBuilder res = new StringBuilder();
            StringBuilder err = new StringBuilder();

            // Start runs on the caller's thread here, unlike the other async overloads.
            configureProcess(proc, res, err, cmdArgs, progress, interval);

            proc.Start();

            var monitorProcessTask = Task.Run(() => monitorProcess(proc, childProcessName, progress, startProgressValue, cToken), cToken);

            proc.BeginOutputReadLine();
            proc.BeginErrorReadLine();

            // Wait for the process to exit or the timeout duration (in milliseconds) to elapse,
            // without holding the caller's thread.
            await Task.Run(() => proc.WaitForExit(timeoutMs));

            // Terminate the child processes if they exist.
            killProcess(proc, childProcessName);

            try
            {
                // This rethrows the OperationCanceledException from monitorProcess after a
                // cancellation, and the finally block still disposes proc.
                await monitorProcessTask;
            }
            finally
            {
                proc.Dispose();
            }

            // Appends the error builder without adding a newline, unlike the other overloads.
            res.Append(err);
            return res;
        }


        /// <summary>
        /// Progress here is the bar's current Value plus interval, not the shared counter. Many
        /// lines arriving before the bar updates therefore report the same value. Standard input is
        /// also redirected.
        /// </summary>
        private void configureProcess(Process proc, StringBuilder res, StringBuilder err, string cmdArgs, IProgress<int> progress, Fenmelin.UI_Library.ProgBar progBar, int interval)
        {
            // Redirect the output stream of the child process.
            ProcessStartInfo procInfo = new ProcessStartInfo();
            procInfo.FileName = "cmd.exe";
            procInfo.Arguments = "/C " + directoryPath + " & " + cmdArgs;
            procInfo.RedirectStandardOutput = true;
            procInfo.RedirectStandardInput = true;
            procInfo.RedirectStandardError = true;

            procInfo.UseShellExecute = false;
            procInfo.CreateNoWindow = true;

            proc.EnableRaisingEvents = true;

            proc.StartInfo = procInfo;

            proc.OutputDataReceived += (send, ev) =>
            {
                if (ev.Data != null)
                {
                    res.AppendLine(ev.Data);
                    progress.Report(progBar.Value + interval);
                }
            };

            proc.ErrorDataReceived += (sender, e) =>
            {
                if (e.Data != null)
                {
                    err.AppendLine(e.Data);
                    progress.Report(progBar.Value + interval);
                }
            };
        }

        /// <summary>
        /// Polls every 100 ms until proc exits. timeElapsed counts polls, so a report goes out on
        /// the first poll and then every tenth, about once a second, always with the same value
        /// progBarValue + 1. Example: a 2.5 s run reports at polls 0, 10 and 20. On cancellation,
        /// the named processes are killed before the throw.
        /// </summary>
        private void monitorProcess(Process proc, string childProcessName, IProgress<int> progress, int progBarValue, System.Threading.CancellationToken cToken)
        {
            int timeElapsed = 0;

            while (!proc.HasExited)
            {
                System.Threading.Thread.Sleep(100); // Check every 100ms

                if (timeElapsed % 10 == 0) {
                    progress.Report(progBarValue + 1);
                }
                    

                // Handle cancellation
                if (cToken.IsCancellationRequested)
                {
                    killProcess(proc, childProcessName);
                    cToken.ThrowIfCancellationRequested();
                }

                timeElapsed++;
            }
        }
        
        /// <summary>
        /// Kills and waits for each process with the given name. Dispose sits outside the try, so
        /// each Process object is released even when Kill fails.
        /// </summary>
        private void killProcess(Process parentProcess, string childProcessName)
        {
            // Terminate the child processes if they exist.
            foreach (var childProc in Process.GetProcessesByName(childProcessName))
            {
                // A process found by name may exit before it is killed, or belong to another user;
                // as in executeTimed, such failures are ignored.
                try
                {
                    if (!childProc.HasExited)
                    {
                        childProc.Kill();
                        childProc.WaitForExit();
                    }
                }
                catch (Exception) { }
                childProc.Dispose();
            }
        }
    }
}

/*
 * Runs RDE300i normalization from the UI and also resets the internal comms link. The Normalize
 * button checks that the unit is a Leader, then picks a path by firmware version. The remote path
 * triggers normalization on the device and polls a status register until it reports off. The
 * legacy path drives normalization itself. It saves the current factors, writes 1.0 factors
 * through nfReset, waits for performance indices, then computes and writes new factors through
 * nfSet, restoring the saved factors on its error paths. Both paths stop polling and disable the
 * tabs while they run, and a 60 s timer moves the progress bar through normTime and
 * incrementProgBar.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Linq;
using System.Timers;
using Fenmelin.RDE300i_Library;
using Fenmelin.Modbus;
using Fenmelin.UI_Library;

namespace RDE300i_ConfigMgr
{
    public partial class RDE300i_ConfigMgr_Main : Form, IRde300iLayer, IModbusSession
    {
        #region private methods

        private void buttonResetInternalComms_Click(object sender, EventArgs e)
        {
            // Settings come from the form's combo boxes at click time. The port and the selected
            // indexes are used for both the low-side and the high-side links below.
            _commSettings = new CommSettings(cbComPort.Text, cbBaudRateCurrent.SelectedIndex, cbDataFormat.SelectedIndex);
            // DoEvents lets the wait cursor appear before the handler blocks the UI thread with
            // the calls and sleeps below.
            Application.UseWaitCursor = true;
            Application.DoEvents();
            if (Connected)
            {
                // Task.Run puts the async call on the thread pool, so blocking on Result here does
                // not need the UI thread to resume the call. The whole form still freezes until
                // the answer arrives.
                bool enterBoot = Task.Run(async () => await presenter.EnterPassModeLowSide(_commSettings)).Result;
                if (!enterBoot)
                {
                    // If pass mode cannot be entered, the handler raises Connect with argument 0,
                    // clears the wait cursor and stops before anything is sent to the high side.
                    Connect?.Invoke(null, new ConnectEventArgs(0));
                    Application.UseWaitCursor = false;
                    return;
                }
            }
            // Cleared before the high side is talked to directly, because the normal Modbus
            // session is no longer in use from here on.
            hardwareConnected = false;
            // No handler is attached to this Progress, so messages reported by the high-side
            // object are not shown anywhere.
            Progress<string> dump = new Progress<string>();
            RDE300i_HighSide highSideConnection = new RDE300i_HighSide(dump);

            // The two commands are sent in this order over the same settings. Each is followed by
            // a fixed 3 s sleep on the UI thread, so the form stays unresponsive for about 6 s.
            highSideConnection.sendCommand("#BT", _commSettings);
            Thread.Sleep(3000);
            highSideConnection.sendCommand("$6", _commSettings);
            Thread.Sleep(3000);
            highSideConnection.disconnect();

            // Modbus mode is re-enabled in the background without awaiting, so Disconnect below is
            // raised at once, whatever that call returns.
            Task.Run(async () => await presenter.ModbusModeEnable(ModbusAddress, _commSettings));
            Disconnect?.Invoke(this, EventArgs.Empty);
        }

        private void normalizeTrigButton_Click(object sender, EventArgs e)
        {
            // Device config value 2 means Leader. 1 is reported as a Follower, and any other
            // value, for example 0 or NaN, is reported as Solo.
            float status = presenter.getRegisterResult((int)RDE300iRegisters.RegisterAddress.DeviceConfig);

            if (status != 2)
            {
                string device = status == 1 ? "a Follower" : "Solo";
                FenmelinMessageBoxLink.Show($"This unit is configured as {device}. Normalization is only performed from a Leader unit.", "Normalization", MessageBoxButtons.OK, MessageBoxIcon.Error, "RDE300i Config and Normalization Guide", cfgNormGuideURL);
            }
            else
            {
                // Normalization starts only after the user confirms these site conditions with OK.
                // Cancel or closing the box does nothing.
                DialogResult selection = FenmelinMessageBoxLink.Show("Make sure your RDE300i soiling system is properly configured and all auxiliary devices show an \"OK\" status on the \"System\" tab. For all system configurations, clean all modules, RC22 unit(s) (if present), and Mars unit (if present) thoroughly. Ensure that it is a clear sunny day and the plane of array (POA) irradiance is higher than 500W/m2.", "Normalization", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, "RDE300i Config and Normalization Guide", cfgNormGuideURL);

                if (selection == DialogResult.OK)
                {
                    // FirmwareVersion must be a plain integer string, because int.Parse throws on
                    // anything else. Versions at or above internalNormFWLimit use the
                    // device-driven path.
                    if (int.Parse(FirmwareVersion) >= internalNormFWLimit)
                    {
                        normalizeRemote();
                    }
                    else
                    {
                        normalizeLegacy();
                    }
                }
            }
        }
        /// <summary>
        /// Being async void, this returns to the click handler at its first await, and the rest
        /// runs on the UI thread between delays. Exceptions are not returned to the caller.
        /// </summary>
        private async void normalizeRemote()
        {
            float nState = 0;
            float prevNState = 0;
            float nStatus = 0;
            float nCode = 0;
            int tries = 0;
            bool trigSuccess = false;
            bool normSuccess = false;

            bool connected = true;

            // Elapsed runs on a thread-pool thread, so its handler only bumps normTime and sets a
            // flag. The loops here read that flag and move the bar on the UI thread.
            System.Timers.Timer progTimer = new System.Timers.Timer(); //Timer for 60s intervals
            progTimer.Interval = 60000; //60s intervals
            progTimer.Elapsed += new ElapsedEventHandler(IncrementNProgBar); //60s have elapsed, increment the progBar

            normTime = 0; //Track minutes

            autoUpdateValues.Stop(); //Temporarily stop polling

            tabControlMain.Enabled = false; //Temporarily disable tab controller
            IgnoreConnectionUpdates?.Invoke(this, true);

            ProgBar normProgBar = new ProgBar { Text = "Normalizing RDE300i Leader and Follower(s)", HideCancelButton = true };
            // The bar spans 28 steps. Stage 1 starts at 2 and gains one step per minute, and
            // entering stage 2 jumps it to 14, which is Max / 2.
            normProgBar.setMax(28);
            normProgBar.Show();
            normProgBar.set(2); //Getting going
            // The label counts down from ten minutes, so after three timer ticks normTime is 3 and
            // it reads 7 Min Left.
            normProgBar.setLabelText("Stage 1: " + (10-normTime).ToString() + " Min Left");
            normProgBar.Enabled = false; //Don't allow user to cancel normalization
            progTimer.Start(); //Start counting minutes


            // The trigger's return value is replaced inside the loop below, which judges success
            // only from the leader status register.
            trigSuccess = presenter.normalizationTrigger();
            // The status is read back to back with no delay. Because of the tries++ < 5 test, this
            // gives at most six reads, stopping at the first value that is neither 4 nor NaN.
            do
            {
                nState = presenter.readRegisterFail(RDE300iRegisters.RegisterAddress.normStatusLDR); 
                if (nState == 4 || float.IsNaN(nState)) //off or comms error
                {
                    trigSuccess = false;
                }
                else
                {
                    trigSuccess = true;
                }
            }
            while (!trigSuccess && tries++ < 5);
            // The error path is taken when the last read failed or still reported off (4).
            if (!trigSuccess)
            {
                // On a failed trigger, the bar is filled and closed and the minute timer stopped
                // before the error is shown. The cleanup at the end of the method still runs.
                normProgBar.set(normProgBar.Max);
                normProgBar.Close();
                progTimer.Stop(); //Stop incrementing  time
                FenmelinMessageBoxLink.Show("RDE300i normalization couldn't be triggered. Check the connection to the device and verify the device is configured correctly.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, "RDE300i Config and Normalization Guide", cfgNormGuideURL);
            }
            else
            {
                // Polls the leader status every 5 s until it reads 4, meaning off, or a connection
                // check fails. There is no time limit, so the loop ends only on one of those two
                // conditions.
                while (connected && (nState = presenter.readRegisterFail(RDE300iRegisters.RegisterAddress.normStatusLDR)) != 4)
                {
                    // The flag is set by the minute timer and consumed here, so the bar gains at
                    // most one step per pass even if several minutes went by.
                    if (incrementProgBar)
                    {
                        normProgBar.increment();
                        incrementProgBar = false;
                    }
                    switch (nState) //monitor normalization
                    {
                        case 0: //fresh order
                        case 1: //capturing
                            normProgBar.setLabelText("Stage 1: " + (10 - normTime).ToString() + " Min Left");
                            break;
                        case 2: //computing
                        case 3: //new factors
                            // Runs once on entering stage 2, not on the move from 2 to 3.
                            if (prevNState != 2 && prevNState != 3) //only once
                            {
                                // Jumping to the halfway mark and zeroing normTime restarts the
                                // ten-minute countdown for stage 2.
                                normProgBar.set(normProgBar.Max / 2);
                                normTime = 0;  //Reset time tracking
                            }
                            normProgBar.setLabelText("Stage 2: " + (10 - normTime).ToString() + " Min Left");
                            break;
                        // The constant pattern float.NaN matches a NaN read, which the read helper
                        // returns on a failed read.
                        case float.NaN: //comms error, disconnected, etc.
                            IgnoreConnectionUpdates?.Invoke(this, true);
                            // If the check fails, connected becomes false, the while condition
                            // ends the loop without another read, and the user gets the
                            // communication error below.
                            connected = presenter.checkConnection();
                            IgnoreConnectionUpdates?.Invoke(this, false);
                            break;
                    }

                    // Keeps the last state so the stage 2 reset above fires only when moving in
                    // from state 0, 1 or NaN.
                    prevNState = nState;
                    await Task.Delay(5000);
                }
                // Reached when the leader reports off (4) or the connection is lost. The bar is
                // completed either way before the result is read.
                normProgBar.set(normProgBar.Max);
                normProgBar.Close();
                progTimer.Stop(); //Stop incrementing  time

                await Task.Delay(5000); //normStatus and normCode should be updated by then...
                tries = 0;
                if (connected)
                {
                    // Reads the global status and then the global code, at most six times. The
                    // code is read only when the status read succeeded, and both must be non-NaN
                    // to count.
                    do
                    {
                        nStatus = presenter.readRegisterFail(RDE300iRegisters.RegisterAddress.normStatusGLB);
                        if (!float.IsNaN(nStatus) && !float.IsNaN(nCode = presenter.readRegisterFail(RDE300iRegisters.RegisterAddress.normCodeGLB)))
                        {
                            normSuccess = true;
                        }
                        else
                        {
                            normSuccess = false;
                        }
                    }
                    while (!normSuccess && tries++ < 5);


                    // 2 is success, 3 is success with a warning, -1 is failure; anything else,
                    // or a status or code that no attempt could read, is reported as lost
                    // communication.
                    switch (normSuccess ? nStatus : float.NaN)
                    {
                        case 2:
                            FenmelinMessageBoxLink.Show(
                                "RDE300i has successfully normalized!", "Success",
                                MessageBoxButtons.OK, MessageBoxIcon.Information, "RDE300i Config and Normalization Guide", cfgNormGuideURL
                            );
                            break;
                        case 3:
                            // The code register value is cast to int and used directly as an index
                            // into nCodeMessages.
                            FenmelinMessageBoxLink.Show(
                                "RDE300i normalized with a warning code. " + nCodeMessages[(int)nCode], "Warning",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, "RDE300i Config and Normalization Guide", cfgNormGuideURL
                            );
                            break;
                        case -1:
                            FenmelinMessageBoxLink.Show(
                                "RDE300i normalization failed with an error code. " + nCodeMessages[(int)nCode], "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error, "RDE300i Config and Normalization Guide", cfgNormGuideURL
                            );
                            break;
                        default:
                            FenmelinMessageBoxLink.Show(
                                "Could not communicate with RDE300i. Reconnect and try again", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error, "RDE300i Config and Normalization Guide", cfgNormGuideURL
                            );
                            break;
                    }

                }
                else
                {
                    FenmelinMessageBoxLink.Show(
                                "Could not communicate with RDE300i. Reconnect and try again", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error, "RDE300i Config and Normalization Guide", cfgNormGuideURL
                                );
                }
            }

            // Every path of the remote flow reaches this point. After it, the tabs and polling are
            // restored together.
            presenter.resetTimeOut();

            tabControlMain.Enabled = true;
            IgnoreConnectionUpdates?.Invoke(this, false);

            autoUpdateValues.Start();
        }
        /// <summary>
        /// Async void, so the click handler returns at the first await. Every early return in this
        /// method restores the saved norm factors before reporting the error.
        /// </summary>
        private async void normalizeLegacy()
        {
            float piPmax = 0;
            float piIsc = 0;

            int nCode = 0;

            autoUpdateValues.Stop(); //Temporarily stop polling

            tabControlMain.Enabled = false; //Temporarily disable tab controller
            IgnoreConnectionUpdates?.Invoke(this, true);


            System.Timers.Timer progTimer = new System.Timers.Timer(); //Timer for 60s intervals
            progTimer.Interval = 60000; //60s intervals
            progTimer.Elapsed += new ElapsedEventHandler(IncrementNProgBar); //60s have elapsed, increment the progBar

            normTime = 0; //Track minutes

            ProgBar normProgBar = new ProgBar { Text = "Normalizing RDE300i Leader and Follower(s)", HideCancelButton = true };
            normProgBar.setMax(28);
            normProgBar.Show();
            normProgBar.set(2); //Getting going
            normProgBar.setLabelText("Stage 1: " + (10 - normTime).ToString() + " Min Left");
            normProgBar.Enabled = false; //Don't allow user to cancel normalization
            progTimer.Start(); //Start counting minutes

            // Sometimes, the implied normalization after calculating new norm factors that works to align all
            // RDE300i returns meaningless results (PIs outside of acceptable range, etc.) from no real reason, so
            // store original norm factors in this timeframe and attempt re-normalization after failed normalization
            // attempt.
            List<float> normFtorListOriginal = await getOriginalNormFactors();

            // nfReset returns 0 on success, 1 for a leader write failure, 2 or 3 for a follower
            // write failure (3 when Mars units exist), and 12 for a flash erase failure. It
            // re-enables the tabs and polling on return, which is why they are switched off again
            // just below.
            nCode = await nfReset();
            IgnoreConnectionUpdates?.Invoke(this, true);

            tabControlMain.Enabled = false; //Temporarily disable tab controller
            autoUpdateValues.Stop(); //Temporarily stop polling
            // Any non-zero reset code aborts normalization. Code 1 has its own text, and the other
            // codes are looked up in nCodeMessages.
            if (nCode > 0)
            {
                normProgBar.set(normProgBar.Max);
                await Task.Delay(500);
                // The whole form is enabled here as well as the tab control before the factors are
                // restored.
                this.Enabled = true;
                tabControlMain.Enabled = true;
                IgnoreConnectionUpdates?.Invoke(this, false);
                autoUpdateValues.Start();
                normProgBar.Close();
                progTimer.Stop(); //Stop incrementing  time

                await setOriginalNormFactors(normFtorListOriginal);

                if (nCode == 1)
                {
                    FenmelinMessageBoxLink.Show("RDE300i normalization failed. " + "Leader Norm Factor Reset Error: Check connection with the auxiliary devices and retry normalization.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, "RDE300i Config and Normalization Guide", cfgNormGuideURL);
                }
                else
                    FenmelinMessageBoxLink.Show("RDE300i normalization failed. " + nCodeMessages[nCode], "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, "RDE300i Config and Normalization Guide", cfgNormGuideURL);
                return;
            }

            // Waits for performance indices after the 1.0 factors are written. The loop ends once
            // either index reads a number or normTime reaches 11, so it waits at most about 11
            // minutes.
            await Task.Delay(2000);
            // Because && short-circuits, the Isc index is read only while the Pmax index is still
            // NaN.
            while (float.IsNaN(piPmax = presenter.getRegisterResult((int)RDE300iRegisters.RegisterAddress.PerfIdxPmax_Me)) && float.IsNaN(piIsc = presenter.getRegisterResult((int)RDE300iRegisters.RegisterAddress.PerfIdxIsc_Me)) && normTime < 11)
            {
                normProgBar.setLabelText("Stage 1: " + (10 - normTime).ToString() + " Min Left");
                if (incrementProgBar)
                {
                    normProgBar.increment();
                    incrementProgBar = false;
                }
                await Task.Delay(2000);
            }

            // addl. safety
            piPmax = presenter.getRegisterResult((int)RDE300iRegisters.RegisterAddress.PerfIdxPmax_Me);
            // Both indices are re-read after the wait. Either one still NaN means stage 1 produced
            // no indices, so the saved factors are restored.
            piIsc = presenter.getRegisterResult((int)RDE300iRegisters.RegisterAddress.PerfIdxIsc_Me);
            if (float.IsNaN(piPmax) || float.IsNaN(piIsc))
            {
                normProgBar.set(normProgBar.Max);
                await Task.Delay(500);
                this.Enabled = true;
                tabControlMain.Enabled = true;
                IgnoreConnectionUpdates?.Invoke(this, false);
                autoUpdateValues.Start();
                normProgBar.Close();
                progTimer.Stop(); //Stop incrementing  time
                await setOriginalNormFactors(normFtorListOriginal);
                FenmelinMessageBoxLink.Show("PIs were not generated.\nEnsure connections to auxiliary devices are stable and the weather window is good for normalization. ", "Performance Index Reset",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, "RDE300i Config and Normalization Guide", cfgNormGuideURL);
                return;
            }

            // nfSet returns 0 on success, 4 or 5 when computing or writing leader or follower
            // factors fails, 8 or 9 for factors outside the warning limit, and 12 for an erase
            // failure.
            nCode = await nfSet();
            IgnoreConnectionUpdates?.Invoke(this, true);

            tabControlMain.Enabled = false; //Temporarily disable tab controller
            autoUpdateValues.Stop(); //Temporarily stop polling
            // Only codes 1 to 7, in practice 4 and 5, abort here. Codes 8 and up let stage 2
            // proceed and keep the code for the final message.
            if (nCode < 8 && nCode != 0)
            {
                normProgBar.set(normProgBar.Max);
                await Task.Delay(500);
                this.Enabled = true;
                tabControlMain.Enabled = true;
                IgnoreConnectionUpdates?.Invoke(this, false);
                autoUpdateValues.Start();
                normProgBar.Close();
                progTimer.Stop(); //Stop incrementing  time
                await setOriginalNormFactors(normFtorListOriginal);
                FenmelinMessageBoxLink.Show("RDE300i normalization failed. " + nCodeMessages[nCode], "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, "RDE300i Config and Normalization Guide", cfgNormGuideURL);
                return;
            }

            await Task.Delay(5000); //Give some time for everyone to go off & the internal state logic to calculate new norm factors and erase flash and reset

            // Resets the bar to its halfway step of 14 and restarts the ten-minute countdown for
            // stage 2.
            normProgBar.set(normProgBar.Max / 2); //Jump the status bar along where we'll be now
            normTime = 0;  //Reset time tracking

            // Uses the same exit rule as stage 1. A number from either index, or normTime reaching
            // 11, ends the wait.
            while (float.IsNaN(piPmax = presenter.getRegisterResult((int)RDE300iRegisters.RegisterAddress.PerfIdxPmax_Me)) && float.IsNaN(piIsc = presenter.getRegisterResult((int)RDE300iRegisters.RegisterAddress.PerfIdxIsc_Me)) && normTime < 11)
            {
                normProgBar.setLabelText("Stage 2: " + (10 - normTime).ToString() + " Min Left");
                if (incrementProgBar)
                {
                    normProgBar.increment();
                    incrementProgBar = false;
                }
                await Task.Delay(2000);
            }

            normProgBar.set(normProgBar.Max);
            await Task.Delay(500);
            tabControlMain.Enabled = true;
            IgnoreConnectionUpdates?.Invoke(this, false);
            autoUpdateValues.Start();
            normProgBar.Close();
            progTimer.Stop(); //Stop incrementing  time

            // A final read of both leader indices. A NaN in either means the new factors produced
            // no indices, so the originals are written back.
            piPmax = presenter.getRegisterResult((int)RDE300iRegisters.RegisterAddress.PerfIdxPmax_Me);
            piIsc = presenter.getRegisterResult((int)RDE300iRegisters.RegisterAddress.PerfIdxIsc_Me);
            if (float.IsNaN(piPmax) || float.IsNaN(piIsc))
            {
                await setOriginalNormFactors(normFtorListOriginal);
                FenmelinMessageBoxLink.Show("PIs were not generated.\nEnsure connections to auxiliary devices are stable and the weather window is good for normalization.", "Performance Index Reset",
                    MessageBoxButtons.OK, MessageBoxIcon.Error, "RDE300i Config and Normalization Guide", cfgNormGuideURL);
                return;
            }
            // Each index should be near 1. For example, piPmax 0.9 deviates by 0.1, and any
            // deviation above PI_WARNING_LIMIT sets warning code 11.
            if (Math.Abs(1 - piPmax) > PI_WARNING_LIMIT || Math.Abs(1 - piIsc) > PI_WARNING_LIMIT)
            {
                nCode = 11;
            }
            // Follower i keeps its Pmax and Isc indices at (1 + i) * 1000 + 7 and + 9, so follower
            // 1 uses 2007 and 2009. A follower outside the limit sets code 10, replacing 11.
            for (int i = 1; i <= NumRDE300iFollowers; ++i)
            {
                piPmax = presenter.getRegisterResult((1 + i) * 1000 + 7);
                piIsc = presenter.getRegisterResult((1 + i) * 1000 + 9);
                if (float.IsNaN(piPmax) || float.IsNaN(piIsc))
                {
                    // A missing index on any follower restores all the saved factors, including
                    // the leader's, and stops without checking the remaining followers.
                    await setOriginalNormFactors(normFtorListOriginal);
                    FenmelinMessageBoxLink.Show("PIs were not generated.\nEnsure connections to auxiliary devices are stable and the weather window is good for normalization.", "Performance Index Reset",
                        MessageBoxButtons.OK, MessageBoxIcon.Error, "RDE300i Config and Normalization Guide", cfgNormGuideURL);
                    return;
                }
                if (Math.Abs(1 - piPmax) > PI_WARNING_LIMIT || Math.Abs(1 - piIsc) > PI_WARNING_LIMIT)
                {
                    nCode = 10;
                }
            }

            // A non-zero code here is a warning left over from nfSet (8, 9 or 12) or from the
            // index checks (10 or 11). The new factors are kept in that case.
            if (nCode == 0)
            {
                FenmelinMessageBoxLink.Show("RDE300i has successfully normalized!", "Success",
                    MessageBoxButtons.OK, MessageBoxIcon.Information, "RDE300i Config and Normalization Guide", cfgNormGuideURL);
            }
            else
            {
                FenmelinMessageBoxLink.Show("RDE300i normalized with a warning code. " + nCodeMessages[nCode], "Warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning, "RDE300i Config and Normalization Guide", cfgNormGuideURL);
            }
        }

        /// <summary>
        /// Writes neutral 1.0 factors to the leader and to each follower, then erases external
        /// flash. The result is the code of the last step that failed, or 0 if none did.
        /// </summary>
        private async Task<int> nfReset()
        {
            int nCode = 0;
            bool valid = true;
            int numFwrs = this.NumRDE300iFollowers;
            int delayMs = 2000;
            // With delayMs 2000, delayS is 2, so the wait loop below runs 10 times at 200 ms each,
            // about 2 s.
            int delayS = delayMs / 1000;
            autoUpdateValues.Stop(); //Temporarily stop polling
            tabControlMain.Enabled = false; //Temporarily disable tab controller
            IgnoreConnectionUpdates?.Invoke(this, true);

            // A failed leader write sets code 1. A later follower failure overwrites it with 2 or
            // 3.
            valid &= presenter.setLeaderNormFtor(1.0f, 1.0f);
            if (!valid)
                nCode = 1;

            // Follower factors are also written when only Mars units exist. With zero followers,
            // the list of 1.0 values is empty and only the Mars flag is passed.
            if (NumRDE300iFollowers > 0 || NumMars > 0)
            {
                // Two 1.0 values are sent per follower, so 3 followers get a list of 6.
                var result = await presenter.setFollowerNormFtor(numFwrs, Enumerable.Repeat(1.0f, numFwrs * 2).ToList(), NumMars > 0);
                if (!result) nCode = NumMars > 0 ? 3 : 2;
                valid &= result;
            }

            if (valid)
            {
                // The erase runs only when every write succeeded. Its task is started first, then
                // awaited after the 2 s of 200 ms delays.
                Task<bool> eraseTask = presenter.EraseExtFlash(delayMs);
                for (int i = 0; i < delayS * 5; i++)
                {
                    await Task.Delay(200);
                }
                var result = await eraseTask;
                valid &= result;
                if (!result)
                {
                    nCode = 12;
                }
            }

            // Restores the tabs and polling on every return, so callers that need them off must
            // disable them again.
            tabControlMain.Enabled = true; //Enable tab controller
            IgnoreConnectionUpdates?.Invoke(this, false);
            autoUpdateValues.Start(); //Resume polling

            return nCode;
        }
        /// <summary>
        /// Computes and writes new leader and follower norm factors, then erases external flash.
        /// Code 4 marks a leader failure, 5 a follower failure, 8 or 9 a warning-level factor, and
        /// 12 an erase failure. A later code overwrites an earlier one.
        /// </summary>
        private async Task<int> nfSet()
        {
            int numFwrs = NumRDE300iFollowers;
            bool valid = true;
            int nCode = 0;
            int tries = 0;
            int delayMs = 2000;
            int delayS = delayMs / 1000;

            autoUpdateValues.Stop(); //Temporarily stop polling

            tabControlMain.Enabled = false; //Temporarily disable tab controller
            IgnoreConnectionUpdates?.Invoke(this, true);


            var normFtorList = presenter.calcLdrNormFactors();
            // A null list or one without exactly two values counts as a leader failure and gives
            // code 4. The follower step and the erase are then skipped.
            valid &= normFtorList != null && normFtorList.Count == 2;
            if (valid)
            {
                bool success = false;
                valid &= !float.IsNaN(normFtorList[0]) && !float.IsNaN(normFtorList[1]);
                if (!valid)
                {
                    nCode = 4;
                }
                else
                {
                    // For example, with a factor of 1.2 the deviation is 0.2. If that exceeds
                    // NORM_FACTOR_WARNING_LIMIT, the code is set to 9, but the factors are still
                    // written.
                    if (Math.Abs(1 - normFtorList[0]) > NORM_FACTOR_WARNING_LIMIT || Math.Abs(1 - normFtorList[1]) > NORM_FACTOR_WARNING_LIMIT)
                    {
                        nCode = 9;
                    }
                    // The write is retried up to five times in a row with no delay. If all fail,
                    // code 4 replaces any earlier warning code.
                    while (!success && tries < 5) //try up to 5 times
                    {
                        success = presenter.setLeaderNormFtor(normFtorList[0], normFtorList[1]);
                        tries++;
                    }
                    if (!success) nCode = 4;
                    valid &= success;

                    if (valid && numFwrs > 0)
                    {
                        // Follower factors are computed only after the leader write succeeds. The
                        // same per-value limit test, giving code 8, is applied to the whole list.
                        normFtorList = presenter.calcFwrNormFactors(numFwrs);
                        valid &= normFtorList != null;
                        if (valid)
                        {
                            for (int i = 0; i < normFtorList.Count; i++)
                            {
                                if (Math.Abs(1 - normFtorList[i]) > NORM_FACTOR_WARNING_LIMIT) //normFtorList contains leader then follower norm factors
                                {
                                    nCode = 8;
                                    break;
                                }
                            }
                            success = false;
                            tries = 0;
                            // Up to five attempts with no delay between them. A final failure sets
                            // code 5 and skips the flash erase.
                            while (!success && tries < 5) //try up to 5 times
                            {
                                success = await presenter.setFollowerNormFtor(numFwrs, normFtorList);
                                tries++;
                            }
                            if (!success) nCode = 5;
                            valid &= success;
                        }
                        else
                        {
                            nCode = 5;
                        }
                    }
                }
            }
            else
            {
                nCode = 4;
            }
            if (valid)
            {
                // Uses the same erase-and-wait sequence as nfReset. It runs only when every leader
                // and follower step succeeded.
                Task<bool> eraseTask = presenter.EraseExtFlash(delayMs);
                for (int i = 0; i < delayS * 5; i++)
                {
                    await Task.Delay(200);
                }
                var result = await eraseTask;
                valid &= result;
                if (!result)
                {
                    nCode = 12;
                }
            }

            tabControlMain.Enabled = true; //Enable tab controller
            IgnoreConnectionUpdates?.Invoke(this, false);

            // Polling is resumed here, so normalizeLegacy stops it again after this returns.
            autoUpdateValues.Start(); //Resume polling

            return nCode;
        }
        private async Task<List<float>> getOriginalNormFactors()
        {
            // The list holds the two leader factors first and then two per follower, which is the
            // layout setOriginalNormFactors expects.
            return await presenter.getNormFtor(NumRDE300iFollowers);
        }
        private async Task<bool> setOriginalNormFactors(List<float> nftor)
        {
            bool valid = false;
            // The list must hold exactly 2 + 2 per follower entries, for example 6 with two
            // followers. Otherwise nothing is written and false is returned.
            if (nftor != null && nftor.Count == NumRDE300iFollowers * 2 + 2)
            {
                valid = presenter.setLeaderNormFtor(nftor[0], nftor[1]);
                // The two leader entries are removed from the caller's list itself, leaving only
                // follower pairs for the second write.
                nftor.RemoveAt(0);
                nftor.RemoveAt(0);

                valid &= await presenter.setFollowerNormFtor(NumRDE300iFollowers, nftor);
            }
            return valid;
        }
        private void IncrementNProgBar(object source, ElapsedEventArgs e)
        {
            // Each 60 s tick adds one minute to the countdown and asks the next polling pass to
            // move the bar one step.
            normTime++;
            incrementProgBar = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}

/*
 * Handles firmware update, flash export, curve export, device configuration editing and tab
 * navigation for the main form. The firmware handler runs a retry loop. Each pass turns a chosen
 * package or single image into a list of boot jobs, runs them in order through deviceBootloader on
 * a shared progress bar, then reconnects and reports. Pending configuration edits live in
 * ConfigUpdates: each option box change writes the presenter's shadow register and adds or removes
 * an entry, and the tab and redraw handlers check that count before discarding anything. Tab
 * selection loads each page's data, and tabs other than 0, 5 and 6 are locked while disconnected
 * or while a firmware update is required. Auto refresh is a timer that reruns the manual refresh
 * and locks the charts while it runs.
 */
using Fenmelin.FlashDump;
using Fenmelin.Modbus;
using Fenmelin.RDE300i_Library;
using static Fenmelin.RDE300i_Library.RDE300iRegisters;
using Fenmelin.UI_Library;
using Fenmelin.YMODEM;
using Fenmelin.EFM8_Bootloader_Client;
using RDE300i_ConfigMgr.Configurations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ArrayList = System.Collections.ArrayList;
using Timer = System.Windows.Forms.Timer;

namespace RDE300i_ConfigMgr
{
    public partial class RDE300i_ConfigMgr_Main : Form, IRde300iLayer, IModbusSession
    {
        /// <summary>
        /// Runs a firmware update as a loop that ends on success, on a declined retry, or when the
        /// file dialog is cancelled. The tab control stays disabled for the whole run. Each pass
        /// connects if needed, asks for a file, queues at most one low side and one high side job,
        /// boots them, reconnects, and counts a lost connection as a failure.
        /// </summary>
        private async void buttonBoot_Click(object sender, EventArgs e)
        {
            var asr = new AppSettingsReader();

            var boottype = asr.GetValue("BOOTLOAD", typeof(string));
            var lsFwPath = string.Empty;
            var lsFwFile = string.Empty;
            var hsFwPath = string.Empty;
            var hsFwFile = string.Empty;

            // Declared outside the loop so that a retry with the same package reuses its
            // extraction folder; it is deleted once, after the loop ends.
            var unzippedDirectory = string.Empty;
            // Holds the jobs of one pass. It is cleared at the end of each pass so a retry starts
            // empty.
            List<BootloadEventArgs> bootFiles = new List<BootloadEventArgs>();

            tabControlMain.Enabled = false;

            // Without a connection the user may still go ahead, since each pass of the loop below
            // tries to connect before asking for a file.
            if (!Connected)
            {
                var noCnxDialog = FenmelinMessageBox.Show("RDE300i is not connected. Please ensure COM connection settings are accurate.\n" +
                    "\nIf Modbus Address is unknown, use address 248 to connect to the device then change it to the desired number and retry the firmware update." +
                    "\n\nWould you like to attempt the firmware update anyway?",
                    "Firmware Update",
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning);

                if (noCnxDialog == DialogResult.Cancel)
                {
                    tabControlMain.Enabled = true;
                    return;
                }
            }

            bool tryAgain = false;
            // A continue inside this do-while jumps to the while (tryAgain) test. It ends the loop
            // when tryAgain is false and starts a new pass when it is true.
            do
            {
                if (!Connected)
                    Connect?.Invoke(this, new ConnectEventArgs(false));  // Attempt to connect

                tryAgain = false;
                // Parts found in an earlier pass's package are not queued again.
                lsFwPath = lsFwFile = hsFwPath = hsFwFile = string.Empty;

                // reset the system progress bar and listen for the cancel
                // and clean up the token source
                systemProgressBar = new ProgBar();
                // The progress bar and its token source are made anew each pass, because the end
                // of every completed pass disposes the bar.
                var cTokenSrc = new CancellationTokenSource();
                var cToken = cTokenSrc.Token;
                bool isCanceled = false;
                systemProgressBar.setCancellationSource(cTokenSrc);

                var fileContent = string.Empty;
                var dialogRes = DialogResult.None;

                // prompt the user to select a .bin or .efm8 boot file
                var bootFile = new OpenFileDialog();
                // Raw .bin and .efm8 images can be picked only in engineering view; otherwise only
                // .RDE300i packages are offered.
                bootFile.Filter = _viewEngineering ? "RDE300i files (*.RDE300i)|*.RDE300i|bin files (*.bin)|*.bin|efm8 files (*.efm8)|*.efm8" :
                                                     "RDE300i files (*.RDE300i)|*.RDE300i";
                dialogRes = bootFile.ShowDialog();

                var fileName = Path.GetFileName(bootFile.FileName);

                if (dialogRes == DialogResult.OK)
                {
                    int fileSize = 0;
                    // Live data polling is stopped once a file is chosen, and nothing in this
                    // handler starts it again.
                    presenter.stopLiveData();

                    //open file and read it in
                    if (fileName.Contains("500108") && fileName.Contains(".RDE300i"))
                    {

                        // Takes the four characters after the first eight, the length of
                        // "500108_v". The name must start with that prefix; a name beginning
                        // 500108_v1234 yields "1234", which is compared as text with
                        // FirmwareVersion.
                        string newVers = fileName.Substring("500108_v".Length, 4);
                        if (newVers == FirmwareVersion)
                        {
                            // prompt the user to confirm the upload for the same bootloader version
                            dialogRes = FenmelinMessageBox.Show(string.Format("You are attempting to upload to version {0}, but you are already at that version.\nAre you sure you want to proceed?", newVers),
                                "Warning: Update to Same Firmware Version",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning);

                            // if we don't want to update the same version, stop here
                            if (dialogRes == DialogResult.No)
                            {
                                tryAgain = false;
                                // Declining ends the whole update: continue goes to the loop test
                                // with tryAgain false and skips the reconnect below.
                                continue;
                            }
                        }

                        // The extraction folder is named after the package, so the same package
                        // always maps to the same temp folder. Because of the Directory.Exists
                        // check below, a folder left from an earlier pass is reused as it is, not
                        // extracted again; one of another package is deleted first.
                        var packageDirectory = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(bootFile.FileName));
                        if (unzippedDirectory != string.Empty && unzippedDirectory != packageDirectory)
                        {
                            // A failure to delete the old folder is ignored, and the path is
                            // replaced all the same.
                            try { Directory.Delete(unzippedDirectory, true); } catch (Exception) { }
                        }
                        unzippedDirectory = packageDirectory;
                        var zip = Path.ChangeExtension(bootFile.FileName, ".zip");
                        // The selected package is renamed to .zip for extraction and renamed back
                        // afterwards, also when the extraction fails. A package that cannot be
                        // renamed or extracted queues no part, so it is refused as an invalid file,
                        // and what it left extracted is deleted.
                        try
                        {
                            File.Move(bootFile.FileName, zip);
                            try
                            {
                                if (!Directory.Exists(unzippedDirectory))
                                {
                                    ZipFile.ExtractToDirectory(zip, unzippedDirectory);
                                }
                            }
                            finally
                            {
                                File.Move(zip, bootFile.FileName);
                            }

                            // A part is taken from the package only when exactly one .bin or
                            // exactly one .efm8 is present. Zero or several files of a kind leave
                            // that part empty, so it is not queued.
                            var binFiles = Directory.GetFiles(unzippedDirectory, "*.bin");
                            if (binFiles.Length == 1)
                            {
                                lsFwPath = binFiles[0];
                                lsFwFile = Path.GetFileName(lsFwPath);
                            }
                            var efm8Files = Directory.GetFiles(unzippedDirectory, "*.efm8");
                            if (efm8Files.Length == 1)
                            {
                                hsFwPath = efm8Files[0];
                                hsFwFile = Path.GetFileName(hsFwPath);
                            }
                        }
                        catch (Exception)
                        {
                            try { Directory.Delete(unzippedDirectory, true); } catch (Exception) { }
                        }
                    }

                    // && binds tighter than ||. The low side job is queued when either the picked
                    // file itself or the package's single .bin has both "500101" and ".bin" in its
                    // name.
                    if (fileName.Contains("500101") && fileName.Contains(".bin") ||
                        lsFwFile.Contains("500101") && lsFwFile.Contains(".bin"))
                    {
                        BootloadEventArgs bea = new BootloadEventArgs();
                        bea.bootProgressBar = systemProgressBar;
                        bea.bootProgressBarLbl = systemProgressBar;
                        // A raw pick leaves lsFwPath empty, so the picked file itself is booted.
                        bea.bootFile = lsFwPath == string.Empty ? bootFile.FileName : lsFwPath;
                        bea.bootType = BootloadEventArgs.BOOTTYPE.LOWSIDE;
                        bootFiles.Add(bea);
                        // Adds the image size in whole KiB to the progress range. The int cast
                        // applies to Length before the integer division, so a 65,600-byte file
                        // adds 64.
                        fileSize += (int)(new FileInfo(bea.bootFile)).Length / 1024; // 1K
                    }

                    if (fileName.Contains("500102") && fileName.Contains(".efm8") ||
                        hsFwFile.Contains("500102") && hsFwFile.Contains(".efm8"))
                    {
                        BootloadEventArgs bea = new BootloadEventArgs();
                        bea.bootProgressBar = systemProgressBar;
                        bea.bootProgressBarLbl = systemProgressBar;
                        // As with the low side, the extracted .efm8 is used when present,
                        // otherwise the picked file.
                        bea.bootFile = hsFwPath == string.Empty ? bootFile.FileName : hsFwPath;
                        bea.bootType = BootloadEventArgs.BOOTTYPE.HIGHSIDE;
                        bootFiles.Add(bea);
                        // The high side weight is length / 132 + 50, so a 13,200-byte file adds
                        // 100 + 50 = 150. Because this job is added after the low side job, the
                        // low side boots first when both are queued.
                        fileSize += (int)(new FileInfo(bea.bootFile)).Length / 132 + 50;
                    }

                    // An empty queue means neither the pick nor the package matched. The pass
                    // retries only on Yes, and continue skips the reconnect and the end-of-pass
                    // cleanup.
                    if (bootFiles.Count == 0)
                    {
                        dialogRes = FenmelinMessageBox.Show("Invalid Firmware file. Would you like to try again?",
                                                     "Invalid Firmware File",
                                                     MessageBoxButtons.YesNo,
                                                     MessageBoxIcon.Error);
                        tryAgain = dialogRes == DialogResult.Yes;
                        continue;
                    }

                    // otherwise, prep the progress bar...
                    systemProgressBar.Text = "RDE300i Firmware Update";
                    systemProgressBar.HideCancelButton = true;
                    // The range is the summed weights plus 75; the two files above give 64 + 150 +
                    // 75 = 289. The bar starts at 2 and is set to Max only on success.
                    systemProgressBar.setMax(fileSize + 75);
                    systemProgressBar.set(2);
                    systemProgressBar.Show();

                    if (bootFiles.Count == 1 || bootFiles.Count == 2)
                    {
                        foreach (var bea in bootFiles)
                        {
                            try
                            {
                                // Jobs are awaited one after another. A false result or an
                                // exception marks the pass for retry, but the remaining jobs still
                                // run.
                                tryAgain |= !(await deviceBootloader(bea));
                            }
                            catch (Exception)
                            {
                                tryAgain = true;
                            }
                        }
                    }
                    else
                    {
                        tryAgain = true;
                    }
                }
                else
                {
                    // Cancel leaves the loop at once, skipping the reconnect. Abort starts another
                    // pass.
                    if (dialogRes == DialogResult.Cancel)
                    {
                        // cancel means we don't want to update firmware
                        break;
                    }
                    else if (dialogRes == DialogResult.Abort)
                    {
                        // try again
                        tryAgain = true;
                    }
                }
                // Every pass that gets here reconnects, failed ones included, and waits through
                // delayProgress before the connection state is checked.
                Connect?.Invoke(null, new ConnectEventArgs(false));
                await presenter.delayProgress(1);

                // A device that does not come back counts as a failure even when every job
                // returned true.
                tryAgain |= !Connected;

                if (!tryAgain)
                {
                    // Success path: tryAgain is false, so the loop ends after this pass.
                    systemProgressBar.set(systemProgressBar.Max);  // show that we're done
                    await Task.Delay(500);   // give it a bit of time to show that we really did finish

                    systemProgressBar.Dispose();
                    // Read System/Config Settings screen and reinitialize the displayed aux device firmware versions
                    if (readSettings != null)
                    {
                        await readSettings.Invoke();
                    }

                    FenmelinMessageBox.Show("Firmware successfully updated!", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (isCanceled)
                {
                    // cleanup and ask if we want to try again
                    systemProgressBar.Dispose();

                    dialogRes = FenmelinMessageBox.Show("Firmware Update canceled. Device may be in a corrupted state. Would you like to try again?",
                                                 "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    tryAgain = dialogRes == DialogResult.Yes;


                }
                else
                {
                    /* offer Support page for firmware update */
                    systemProgressBar.Location = new Point(0, 0);
                    // The help box is modal, so the reconnect and the retry question below wait
                    // until it is closed.
                    FenmelinHelpBox help = new FenmelinHelpBox("Support");
                    help.StartPosition = FormStartPosition.CenterParent;
                    help.appendBoldText("For firmware update support, please visit our\n");
                    help.appendLink("Updating RDE300i Firmware", fwUpdateSupportLink);
                    help.appendBoldText("webpage and scroll to the \"Troubleshooting & Recovery Procedure\" section.");
                    help.scrollToTop();
                    help.ShowDialog();

                    Connect?.Invoke(null, new ConnectEventArgs(false));
                    await presenter.delayProgress(1);

                    dialogRes = FenmelinMessageBox.Show("Firmware update failed. Please confirm your COM settings and firmware file are correct. Would you like to try again?\n" +
                        "\nPrevious Firmware Version: " + FirmwareVersion + "\nPrevious FW Component HS Version: " + FirmwareVersionHS + "\n",
                                                 "Firmware Update", MessageBoxButtons.YesNo, MessageBoxIcon.Error);

                    // Yes repeats the pass, starting again from the file dialog.
                    tryAgain = dialogRes == DialogResult.Yes;

                    // cleanup and ask if we want to try again
                    systemProgressBar.Dispose();
                }

                // Clearing here keeps a retry from booting the last pass's jobs again. The
                // continue paths reach the loop test with the list already empty.
                bootFiles.Clear();

            } while (tryAgain);

            // Removes the last extraction folder once, after all passes, and ignores delete
            // errors. Folders of earlier, different packages were removed when the package
            // changed.
            if (unzippedDirectory != string.Empty)
            {
                try
                {
                    DirectoryInfo di = new DirectoryInfo(unzippedDirectory);
                    di.Delete(true);
                }
                catch (Exception) { }
            }

            // Reached on every exit from the loop; the early return near the top re-enables the
            // tabs itself.
            tabControlMain.Enabled = true;

        }

        /// <summary>
        /// Creates a bar on demand if none exists yet, then moves it to value. It does not show the
        /// bar.
        /// </summary>
        public void Report(int value)
        {
            if (systemProgressBar == null)
            {
                systemProgressBar = new ProgBar();
            }

            systemProgressBar.set(value);
        }

        /// <summary>
        /// Dumps device flash into a CSV file the user picks, with a cancellable progress bar.
        /// Nothing happens beyond a warning unless connected.
        /// </summary>
        private async void buttonExport_Click(object sender, EventArgs e)
        {
            bool statusGood = true;
            string exMsg = "";
            CancellationTokenSource cTokenSrc = new CancellationTokenSource();
            CancellationToken ctoken = cTokenSrc.Token;

            if (Connected)
            {
                var sfd = new SaveFileDialog();
                sfd.Filter = "Csv Files (*.csv)|*.csv|All Files (*.*)|*.*";
                // Cancelling the save dialog returns before anything is disabled or created.
                if (DialogResult.OK != sfd.ShowDialog())
                {
                    return;
                }
                DataEventArgs dea = new DataEventArgs();
                dea.dataFileName = sfd.FileName;

                ProgBar bar = new ProgBar();
                // One token source backs both the bar and the token passed to DumpFlashToCsv.
                bar.setCancellationSource(cTokenSrc);
                bar.setHeaderLabel("RDE300i Flash Read");
                bar.setLabelText("Reading RDE300i Memory...");

                IProgress<int> progress = bar;

                FlashDumpEventArgs fda = new FlashDumpEventArgs();
                try
                {
                    tabControlMain.Enabled = false;
                    bar.Show();
                    // An unparsable version leaves fwv at 0, which is still passed to
                    // SetDataRecSize.
                    Int32.TryParse(_firmwareVersion, out var fwv);
                    RDE300iDataRecordFactory.SetDataRecSize(fwv);
                    // The maximum is worked out only after SetDataRecSize has run, as 524288
                    // divided by REC_SIZE; a REC_SIZE of 64 would give 8192.
                    bar.setMax(524288 / RDE300iDataRecordAbstract.REC_SIZE);
                    bar.set(0);

                    // progress is the same bar seen through IProgress<int>, so the dump's reports
                    // move it directly.
                    progress.Report(1);
                    await presenter.DumpFlashToCsv(sfd.FileName, progress, ctoken);
                    // fda is passed to the FlashDump handlers, and its errCnt then decides which
                    // message appears below.
                    FlashDump?.Invoke(null, fda);
                }
                catch (Exception exp)
                {
                    exMsg = exp.Message;
                    statusGood = false;
                }
                finally
                {
                    // Runs on success and on failure alike: it closes the bar, shows exactly one
                    // result message, reconnects and re-enables the tabs.
                    bar.Close();
                    if (statusGood)
                    {
                        // A nonzero errCnt still means the file was written; the message then
                        // shows the count with an error icon.
                        if (fda.errCnt == 0)
                        {
                            FenmelinMessageBox.Show("File has been saved!", "File Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            FenmelinMessageBox.Show(String.Format("File has been saved.\n\n{0} checksum errors occured.", fda.errCnt), "File Saved", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        FenmelinMessageBox.Show(String.Format("File error: {0}", exMsg), "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    Connect?.Invoke(null, new ConnectEventArgs(false));
                    tabControlMain.Enabled = true;
                }
            }
            else
            {
                FenmelinMessageBox.Show("RDE300i must be connnected for this operation", "Not connected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Writes every stored curve to CSV, one row per point as CurveName, I, V. Each number has
        /// at most three decimals, so 1.23456 becomes 1.235 and 2.0 becomes 2.
        /// </summary>
        private void buttonSaveIV_Click(object sender, EventArgs e)
        {
            var csv = new SaveFileDialog();
            csv.Filter = "Csv Files (*.csv)|*.csv|All Files (*.*)|*.*";
            if (DialogResult.OK != csv.ShowDialog())
            {
                return;
            }
            var sb = new System.Text.StringBuilder();
            try
            {
                // The using block closes the file before the success message, and also when a
                // write throws; the catch then shows the error text.
                using (var outputFile = new StreamWriter(csv.FileName))
                {
                    outputFile.WriteLine("CurveName, I, V");
                    foreach (var curveName in ivCurves.Keys)
                    {
                        var curve = ivCurves[curveName];
                        // Loops over I's length and indexes V with the same index, so each curve's
                        // V must be at least as long as its I.
                        for (var index = 0; index < curve.I.Length; index++)
                        {
                            outputFile.WriteLine($@"{curveName},{curve.I[index]:0.###},{curve.V[index]:0.###}");
                        }
                    }
                }

                FenmelinMessageBox.Show("File has been saved!", "File Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                FenmelinMessageBox.Show($@"Error writing file: {ex.Message}", "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        
                /// <summary>
        /// this method adds config options to the Configuration Tab
        /// </summary>
        private void getConfigImageList()
        {
            // The resource set is read for the current UI culture, created if needed and falling
            // back to parent cultures.
            ResourceManager resourceManager = new ResourceManager((typeof(RDE300i_ConfigMgr.Properties.Resources)));
            ResourceSet resourceSet = resourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true);

            // Each valid configuration needs an image resource whose key equals its ImageName,
            // ignoring case; the first match wins.
            foreach (var config in ValidConfigList)
            {
                bool found = false;
                foreach (System.Collections.DictionaryEntry o in resourceSet)
                {
                    // in general, we want not bother with case - in this context
                    // we'll use whatever the image files are named; currently, they're
                    // lowercase and the resource names are typically Pascal Case
                    if (o.Key.ToString().Equals(config.ImageName, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A matching resource that is not an Image fails the cast and is skipped,
                        // so the search goes on to later entries.
                        try
                        {
                            config.ConfigImage = (Image)o.Value;
                            found = true;
                            break;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // The first configuration without an image stops the method with one message.
                // Configurations after it keep whatever ConfigImage they already had.
                if (!found)
                {
                    FenmelinMessageBox.Show("Software cannot find all valid configurations");
                    return;
                }
            }

        }
        /// <summary>
        /// Refreshes the configuration tab. updateConfig runs off the UI thread, then readSettings
        /// runs, then the UI is rebuilt from config. Being async void, it is not awaited by its
        /// caller.
        /// </summary>
        private async void loadDeviceConfiguration()
        {
            await Task.Run(() => { presenter.updateConfig(config); });
            if (readSettings != null)
            {
                await readSettings.Invoke();
            }
            setupConfigUI(config);
        }
        private void displayModuleCalibrationData(Control parent)
        {
            BeginControlUpdate(parent);

            dataGridViewModule.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            dataGridViewModule.DefaultCellStyle.Font = new Font(dataGridViewModule.DefaultCellStyle.Font, FontStyle.Regular);
            dataGridViewModule.DataSource = moduleCalData;
            // Two fixed 623-pixel columns fill 1246 of the 1250-pixel client width. Sorting is
            // off, so rows keep the order of moduleCalData.
            dataGridViewModule.Columns[0].Width = 623;
            dataGridViewModule.Columns[1].Width = 623;
            dataGridViewModule.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewModule.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;

            // The height is the header plus 5 plus the row count times the height of row 1, which
            // needs at least two rows. For example, a header of 23 and ten rows of 22 give 23 + 5
            // + 220 = 248.
            dataGridViewModule.ClientSize = new Size(1250, dataGridViewModule.ColumnHeadersHeight + 5 /* visible border */ +
                                                     dataGridViewModule.Rows.Count * dataGridViewModule.Rows[1].Height);

            dataGridViewModule.Refresh();

            EndControlUpdate(parent);
        }
        /// <summary>
        /// Copies the settings in use into both the read-only current fields and the editable
        /// update fields, so edits start from the active values.
        /// </summary>
        private void loadCommSettings()
        {
            // clear the status label in case there was a previous update
            labelCommSettingsStatus.Text = "";

            currentBaudRateCB.SelectedIndex = cbBaudRateCurrent.SelectedIndex;
            currentDataFormatCB.SelectedIndex = cbDataFormat.SelectedIndex;
            currentModbusAddress.Value = (int)nudModbusAddressCurrent.Value;

            // The update fields stay locked while configuration number 1 is active.
            updateBaudRateCB.Enabled = updateDataFormatCB.Enabled = updateModbusAddress.Enabled = config.ConfigNumber == 1 ? false : true;

            updateBaudRateCB.SelectedIndex = cbBaudRateCurrent.SelectedIndex;
            updateDataFormatCB.SelectedIndex = cbDataFormat.SelectedIndex;
            updateModbusAddress.Value = (int)nudModbusAddressCurrent.Value;
        }

        /// <summary>
        /// Runs after a tab change that Selecting and Deselecting allowed. Clearing the checkbox
        /// runs checkBoxAutoRefresh_CheckedChanged if it was checked, which unlocks the charts.
        /// Both timers are also stopped directly, which covers the case where the box was already
        /// clear.
        /// </summary>
        private void tabControlMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // when we leave the Measurements tab, disable auto refresh
            checkBoxAutoRefresh.Checked = false;
            autoUpdateValues.Stop();
            auxTreeTim.Stop();

            //update the screen here
            switch (tabControlMain.SelectedIndex)
            {
                case 1:
                    loadCommSettings();
                    break;
                case 2:
                    // loadDeviceConfiguration is not awaited, so the aux tree tick runs before the
                    // configuration reload has finished.
                    loadDeviceConfiguration();
                    AuxTreeTim_Tick(null, null);
                    break;
                case 3:
                    // Invoked without a null check, so a handler must be attached before tab 3
                    // opens. The grid then binds moduleCalData.
                    ReadModuleCalibration.Invoke(this, new EventArgs());
                    displayModuleCalibrationData(tabControlMain.TabPages[tabControlMain.SelectedIndex]);
                    break;
                case 4:
                    DataEventArgs dea = new DataEventArgs();
                    dea.displayEngineering = _viewEngineering;

                    LoadData.Invoke(this, dea);
                    displayMeasurementData(tabControlMain.TabPages[tabControlMain.SelectedIndex], measurementData);
                    // Checking the box starts the auto refresh timer through its CheckedChanged
                    // handler.
                    checkBoxAutoRefresh.Checked = true;
                    getSweepMode();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The trigger button is shown and enabled only when the IvTriggerMode register reads
        /// exactly 1.0; any other value hides and disables it.
        /// </summary>
        private void getSweepMode()
        {
            // sweep mode register
            if (presenter.getRegisterResult((int)RegisterAddress.IvTriggerMode) == 1.0f)
            {
                buttonTrigger.Enabled = true;
                buttonTrigger.Show();
            }
            else
            {
                buttonTrigger.Enabled = false;
                buttonTrigger.Hide();
            }
        }
        

        /// <summary>
        /// Guards pending configuration edits, but only while connected: Yes drops them, and No
        /// cancels the tab change.
        /// </summary>
        private void tabControlMain_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            if (Connected && ConfigUpdates.Count != 0)
            {
                var dialogRes = FenmelinMessageBox.Show("You have unsaved changes do you want to continue and lose your changes?",
                                                 "Don't lose your updates", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                if (dialogRes == DialogResult.Yes)
                {
                    ConfigUpdates.Clear();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        private void tabControlMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // locked out all tabs except for the System/Device Status (index = 0) and the tabs at index 5 and 6, if
            // not connected or if firmware update is required
            if (!Connected ||
                fwUpdateRequired)
            {
                // For example, selecting tab 3 while disconnected is cancelled, while tabs 0, 5
                // and 6 stay reachable.
                e.Cancel = !(e.TabPageIndex == 0 ||
                             e.TabPageIndex == 5 ||
                             e.TabPageIndex == 6);
            }
        }
        /// <summary>
        /// Records the chosen configuration number as a pending DeviceConfig change, then redraws
        /// the picture and the option boxes for it.
        /// </summary>
        private void comboBoxConfigurations_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedConfig = (RDE300i_Config)comboBoxConfigurations.SelectedItem;
            selectedConfig.setConfigOpts();
            // device configuration register
            ConfigUpdatesHelper((int)RegisterAddress.DeviceConfig, selectedConfig.ConfigNumber);
            comboBoxConfigurations.SelectedItem = selectedConfig;
            pictureBoxCurrentConfig.Image = selectedConfig.ConfigImage;
            pictureBoxCurrentConfig.SizeMode = PictureBoxSizeMode.StretchImage;
            updateConfigUI(selectedConfig);
        }
        private void AuxDeviceConfigChanged(object sender, EventArgs e)
        {
            // The Tag holds the ConfigOptions set by makeAuxDeviceComboBox, which names the
            // register. The item text, such as "3", is parsed as the new value.
            var cb = (ComboBox)sender;
            var cfg = (ConfigOptions)cb.Tag;
            float value = float.Parse(cb.SelectedItem.ToString());
            ConfigUpdatesHelper((int)cfg.Register, value);
        }
        /// <summary>
        /// Keeps ConfigUpdates limited to registers whose chosen value differs from the device
        /// value. The shadow register always takes the new value, but an entry exists only while
        /// fCompare at tolerance 0.0001 reports no match. Choosing the device value again removes
        /// the entry, so the count seen by the tab guard and setupConfigUI drops back.
        /// </summary>
        private void ConfigUpdatesHelper(int register, float value)
        {
            presenter.updateConfigShadowRegister(register, value);
            if (!HelperFunctions.fCompare(presenter.readRegister((RegisterAddress)register), value, 0.0001f))
            {
                // this value has changed
                if (ConfigUpdates.ContainsKey(register))
                {
                    ConfigUpdates[register] = value;
                }
                else
                {
                    ConfigUpdates.Add(register, value);
                }
            }
            else
            {
                // the value has not change, don't update it
                if (ConfigUpdates.ContainsKey(register))
                {
                    ConfigUpdates.Remove(register);
                }
            }
        }
        /// <summary>
        /// Shows a configuration but first asks if edits are pending. Cancel keeps them and leaves
        /// the display unchanged; any other answer discards them. It also re-enables the options
        /// that setupUpdatingUI disables.
        /// </summary>
        private void setupConfigUI(RDE300i_Config configToDisplay)
        {
            groupBoxOptions.Enabled = true;
            panelAuxNetwork.Enabled = true;
            if (ConfigUpdates.Count > 0)
            {
                var dialogRes = FenmelinMessageBox.Show("Unsaved options");
                if (dialogRes == DialogResult.Cancel)
                {
                    return;
                }
                else
                {
                    ConfigUpdates.Clear();
                }
            }

            comboBoxConfigurations.SelectedItem = configToDisplay;
            pictureBoxCurrentConfig.Image = configToDisplay.ConfigImage;
            pictureBoxCurrentConfig.SizeMode = PictureBoxSizeMode.StretchImage;
            updateConfigUI(configToDisplay);
        }
        /// <summary>
        /// Rebuilds the dynamic option boxes. Old boxes are removed with their handlers detached;
        /// then config 1 gets the follower box and config 2 gets the three filter boxes, while
        /// other configs get none. For config 2 the rear washed box keeps its current visibility.
        /// </summary>
        private void updateConfigUI(RDE300i_Config configToDisplay)
        {
            //Clear Aux Device Combo Boxes
            removeSystemCfgComboBox(cbRdeFwrs, AuxDeviceConfigChanged);
            removeSystemCfgComboBox(cbMars, AuxDeviceConfigChanged);
            removeSystemCfgComboBox(cbRC22, AuxDeviceConfigChanged);
            removeSystemCfgComboBox(cbFollowerNum, FollowerNumIndexChanged);

            if (cbFollowerNumLabel != null) cbFollowerNumLabel.Visible = false;

            if (configToDisplay.ConfigNumber == 1)
            {
                cbFollowerNum = makeFollowerNumComboBox(new Point(395, 95));
            }

            if (configToDisplay.ConfigNumber == 2)
            {
                // RDE Filters - Register 50127
                var option = new ConfigOptions(RegisterAddress.CfgFiltRde, ConfigOptions.OptionDataType.TEXT,
                    new List<string> { "0", "1", "2", "3", "4" }, "0", true);
                cbRdeFwrs = makeAuxDeviceComboBox(option, new Point(18, 148));

                // Mars - Register 50129
                option = new ConfigOptions(RegisterAddress.CfgFiltMars, ConfigOptions.OptionDataType.TEXT,
                    new List<string> { "0", "1" }, "0", true);
                cbMars = makeAuxDeviceComboBox(option, new Point(18, 335));

                //RC22 - Register 50131
                option = new ConfigOptions(RegisterAddress.CfgFiltRC22, ConfigOptions.OptionDataType.TEXT,
                    new List<string> { "0", "1", "3" }, "0", true);
                cbRC22 = makeAuxDeviceComboBox(option, new Point(18, 440));

                // Show front washed option
                frontWashedCheckBox.Visible = true;
            }
            else
            {
                frontWashedCheckBox.Visible = false;
                rearWashedCheckBox.Visible = false;
            }
        }


        /// <summary>
        /// Builds one option box on tab 2 from cfgOpts, keeping cfgOpts in Tag for
        /// AuxDeviceConfigChanged. The starting index is set before the handler is attached, so
        /// showing the device value does not record a change.
        /// </summary>
        private ComboBox makeAuxDeviceComboBox(ConfigOptions cfgOpts, Point location)
        {
            // create a new combobox
            var cb = new ComboBox();
            cb.Tag = cfgOpts;
            cb.Parent = tabControlMain.TabPages[2];
            cb.Location = location;
            cb.Size = new Size(50, 16);
            // The index lookup below matches the device value as text against these choices. For
            // RC22 only the low six bits count, so 67 gives 67 & 63 = 3 and selects "3". A value
            // not in the list gives index -1, which leaves no selection.
            cb.Items.AddRange(cfgOpts.ChoiceValues.ToArray());

            // select the right index ...
            cb.SelectedIndex = cb.Items.IndexOf(cfgOpts.Register != RegisterAddress.CfgFiltRC22 ? presenter.readRegister(cfgOpts.Register).ToString() :
                                                                                      ((byte)(presenter.readRegister(cfgOpts.Register)) & 63).ToString());

            // handle changes
            cb.SelectedIndexChanged += AuxDeviceConfigChanged;

            cb.BringToFront();
            cb.Show();

            return cb;
        }
        /// <summary>
        /// Offers follower positions 1st to 4th for Modbus addresses 30 to 33, so address 32
        /// selects "3rd". Any other address makes the index assignment throw, and the catch falls
        /// back to "1st"; address 248 is one example.
        /// </summary>
        private ComboBox makeFollowerNumComboBox(Point location)
        {
            // create a new combobox
            var cb = new ComboBox();
            cb.Parent = tabControlMain.TabPages[2];
            cb.Location = location;
            cb.Size = new Size(75, 16);
            cb.Items.AddRange(new string[] { "1st", "2nd", "3rd", "4th" });
            try
            {
                cb.SelectedIndex = this.ModbusAddress - 30;
            }
            catch
            {
                cb.SelectedIndex = 0;
            }
            // handle changes
            cb.SelectedIndexChanged += FollowerNumIndexChanged;

            cb.BringToFront();
            cb.Show();

            return cb;
        }
        /// <summary>
        /// followerNumChanged is true when the picked position maps to a different address. At
        /// address 31, picking "3rd" gives 30 + 2 = 32, so it becomes true.
        /// </summary>
        private void FollowerNumIndexChanged(object sender, EventArgs args)
        {
            var cb = (ComboBox)sender;

            followerNumChanged = !(30 + cb.SelectedIndex == ModbusAddress);
        }
        /// <summary>
        /// Detaches the handler, removes the box from its parent and disposes it. The parent is
        /// kept in a local because removal clears cbox.Parent. That also makes a second call with
        /// the same disposed box do nothing.
        /// </summary>
        private void removeSystemCfgComboBox(ComboBox cbox, EventHandler idxChngHandler)
        {
            if (cbox != null && cbox.Parent != null)
            {
                System.Windows.Forms.Control parent = cbox.Parent;
                if (idxChngHandler != null)
                {
                    cbox.SelectedIndexChanged -= idxChngHandler;
                }

                if (cbox.Parent.Controls.Contains(cbox))
                {
                    cbox.Parent.SuspendLayout();
                    int index = cbox.Parent.Controls.GetChildIndex(cbox);
                    cbox.Parent.Controls.RemoveAt(index);
                    cbox.Dispose();
                    parent.ResumeLayout();
                }
            }
        }
        /// <summary>
        /// Shows the updating label in front and disables the options until setupConfigUI enables
        /// them again.
        /// </summary>
        private void setupUpdatingUI()
        {
            LabelUpdating.Visible = true;
            LabelUpdating.BringToFront();
            groupBoxOptions.Enabled = false;
        }

        /// <summary>
        /// Opens a separate, non-modal window and hands it the port name plus the selected baud
        /// rate and data format indices.
        /// </summary>
        private void buttonHighSideTerminal_Click(object sender, EventArgs e)
        {
            RDE300i_HighSideUI highSideUI = new RDE300i_HighSideUI();
            highSideUI.transferCommSettings(new CommSettings(cbComPort.Text, cbBaudRateCurrent.SelectedIndex, cbDataFormat.SelectedIndex));
            highSideUI.Show();
        }
        private void buttonCancelConfigChanges_Click(object sender, EventArgs e)
        {
            // The shadow registers go back to the device values, or a later Apply would still
            // write the cancelled choices.
            presenter.updateConfig(config);
            //clear out any changes
            if (ConfigUpdates.Count != 0)
            {
                ConfigUpdates.Clear();
            }
            // With ConfigUpdates now empty, setupConfigUI redraws without the unsaved changes
            // prompt.
            setupConfigUI(config);
        }

        private bool validateSettings()
        {
            return true;
        }
        /// <summary>
        /// Writes TEST_OVERRIDE_KEY to the TestOverride register through updateSettings, and does
        /// nothing while disconnected. After the awaited write, the override label copies whatever
        /// labelStatus then shows.
        /// </summary>
        private async void buttonTestOvrEn_Click(object sender, EventArgs e)
        {
            if (Connected)
            {
                DataEventArgs mea = new DataEventArgs();
                mea.dataValuesToUpdate = new Dictionary<int, float>();
                // test override enable register
                mea.dataValuesToUpdate.Add((int)RegisterAddress.TestOverride, Fenmelin.RDE300i_Library.RDE300iKeys.TEST_OVERRIDE_KEY);

                if (updateSettings != null)
                {
                    await updateSettings.Invoke(mea.dataValuesToUpdate);
                }

                labelOverrideStatus.Text = labelStatus.Text;
            }
        }

        /// <summary>
        /// Maps -1, 0 and 1 to label text; any other status leaves the label unchanged.
        /// </summary>
        private void setOverrideLabelText(int status)
        {
            switch (status)
            {
                case (-1): // COM Error
                    labelOverrideStatus.Text = "COM Error";
                    break;
                case (0): // Not enabled
                    labelOverrideStatus.Text = "Disabled";
                    break;
                case (1): // Enabled
                    labelOverrideStatus.Text = "Enabled";
                    break;
            }
        }

        /// <summary>
        /// Writes one register from the engineering text boxes straight through
        /// presenter.UpdateSettings. Both fields must parse, the register as an int and the value
        /// as a float, or nothing is sent.
        /// </summary>
        private async void buttonEngSetReg_Click(object sender, EventArgs e)
        {
            DataEventArgs dea = new DataEventArgs();
            dea.dataValuesToUpdate = new Dictionary<int, float>();
            if (!Int32.TryParse(textBoxEngReg.Text, out var register) || !float.TryParse(textBoxEngValue.Text, out var value))
            {
                FenmelinMessageBox.Show("Invalid register or value", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            dea.dataValuesToUpdate.Add(register, value);

            await presenter.UpdateSettings(dea.dataValuesToUpdate);
        }

        /// <summary>
        /// Selecting index 3 opens the module calibration tab, whose data is loaded by
        /// SelectedIndexChanged.
        /// </summary>
        private void linkLabelModuleCalibration_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tabControlMain.SelectedIndex = 3;
        }

        /// <summary>
        /// Manual and auto refresh exclude each other. While auto refresh runs, every chart in
        /// chartList is disabled and its zoom and cursor selection are turned off; clearing the box
        /// restores them.
        /// </summary>
        private void checkBoxAutoRefresh_CheckedChanged(object sender, EventArgs e)
        {
            // be sure the user can't override this while it's running...
            buttonRefreshOutputs.Enabled = !checkBoxAutoRefresh.Checked;
            if (checkBoxAutoRefresh.Checked)
            {
                autoUpdateValues.Start();
            }
            else
            {
                autoUpdateValues.Stop();
            }

            // lock out chart interaction while we're updating
            foreach (Chart chart in chartList)
            {
                ChartArea ca = chart.ChartAreas[0];
                ca.AxisX.ScaleView.Zoomable = !checkBoxAutoRefresh.Checked;
                ca.CursorX.AutoScroll = !checkBoxAutoRefresh.Checked;
                ca.CursorX.IsUserSelectionEnabled = !checkBoxAutoRefresh.Checked;

                ca.AxisY.ScaleView.Zoomable = !checkBoxAutoRefresh.Checked;
                ca.CursorY.AutoScroll = !checkBoxAutoRefresh.Checked;
                ca.CursorY.IsUserSelectionEnabled = !checkBoxAutoRefresh.Checked;

                chart.Enabled = !checkBoxAutoRefresh.Checked;
            }
        }

        /// <summary>
        /// The timer is stopped during a refresh so ticks cannot overlap, and it is restarted even
        /// when the refresh throws. Exceptions are only written to the console.
        /// </summary>
        private void AutoUpdateValues_Tick(object sender, EventArgs e)
        {
            autoUpdateValues.Stop();

            try
            {
                buttonRefreshOutputs_Click(sender, e);
            }
            catch (Exception ee)
            {
                System.Console.WriteLine(ee.ToString());
            }

            autoUpdateValues.Start();
        }
    }
}

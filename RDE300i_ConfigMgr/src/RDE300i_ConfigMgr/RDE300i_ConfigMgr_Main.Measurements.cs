/*
 * Part of the main form: it exposes the form's controls and state to a presenter through the
 * IRde300iLayer and IModbusSession interfaces, renders measurement tables with overlaid IV charts,
 * and runs the connect, find, refresh and configuration-save actions. The presenter's callbacks
 * (read settings, update settings, bootload, Modbus update) are stored in fields through the
 * interface properties and later called by the handlers here. IV curves reach ivCurves through
 * UpdateIvCurve and must be there before displayMeasurementData draws a chart for a section. Every
 * chart drawn is recorded in chartList, so the scroll handler can move it and the next redraw can
 * dispose it. systemProgressBar is shared by the progress members and is created lazily by
 * whichever of them runs first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using System.Threading.Tasks;
using Fenmelin.UI_Library;
using Fenmelin.Modbus;
using Fenmelin;
using Fenmelin.RDE300i_Library;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Linq;
using System.Reflection;
using RDE300i_ConfigMgr.Configurations;
using RDE300i_ConfigMgr.Properties;

namespace RDE300i_ConfigMgr
{
    public partial class RDE300i_ConfigMgr_Main : Form, IRde300iLayer, IModbusSession
    {
        /// <summary>
        /// Stores the version and shows it on two labels. When set from a worker thread, the label
        /// update is queued to the UI thread with BeginInvoke, so the setter returns before the
        /// labels change. buttonSaveConfigChanges_ClickAsync later parses this string as an
        /// integer, so it must hold a plain number.
        /// </summary>
        public string FirmwareVersion {
            get => _firmwareVersion;
            set {
                _firmwareVersion = value;
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => { // update labelSupportFwv on UI thread
                        labelSupportFwv.Text = "Firmware Version: " + _firmwareVersion;
                        lowSideFwLabel.Text = _firmwareVersion;
                    }));
                }
                else
                {
                    labelSupportFwv.Text = "Firmware Version: " + _firmwareVersion;
                    lowSideFwLabel.Text = _firmwareVersion;
                }
            }
        }

        /// <summary>
        /// Same pattern as FirmwareVersion, for the high-side component version and its two labels.
        /// </summary>
        public string FirmwareVersionHS {
            get => _firmwareVersionHS;
            set {
                _firmwareVersionHS = value;
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => { // update labelSupportFwvHs on UI thread
                        labelSupportFwvHs.Text = "FW Component HS Version: " + _firmwareVersionHS;
                        highSideFirmwareLabel.Text = _firmwareVersionHS;
                    }));
                }
                else
                {
                    labelSupportFwvHs.Text = "FW Component HS Version: " + _firmwareVersionHS;
                    highSideFirmwareLabel.Text = _firmwareVersionHS;
                }
            }
        }

        public bool isDirty
        {
            get => _isDirty;
            set
            {
                _isDirty = value;
            }
        }

        public string ComPortString
        {
            get => this.cbComPort.GetItemText(this.cbComPort.SelectedItem);
            set => this.cbComPort.Text = value;
        }

        public int DataFormat
        {
            get => cbDataFormat.SelectedIndex;
            set => cbDataFormat.SelectedIndex = value;
        }

        /// <summary>
        /// The getter returns the baud value parsed from the selected item's text, for example
        /// 57600. The setter takes a list index instead, for example 3. The two sides therefore
        /// don't round-trip, and the getter throws if the item text isn't numeric or nothing is
        /// selected.
        /// </summary>
        public int BaudRate
        {
            get => (int.Parse(cbBaudRateCurrent.GetItemText(cbBaudRateCurrent.SelectedItem)));
            set => cbBaudRateCurrent.SelectedIndex = value;
        }

        /// <summary>
        /// Write-only. The presenter pushes status text straight into the status label.
        /// </summary>
        public string ModbusSessionStatus
        {
            set => labelStatus.Text = value;
        }

        public int ModbusAddress
        {
            get => (int)nudModbusAddressCurrent.Value;
            set => nudModbusAddressCurrent.Value = value;
        }

        DataTable IRde300iLayer.MeasurementsData
        {
            get => measurementData;
            set => measurementData = value;
        }

        DataTable IRde300iLayer.ModuleCalData
        {
            get => moduleCalData;
            set => moduleCalData = value;
        }

        bool IRde300iLayer.bootloadSuccess
        {
            get => _bootSuccess;
            set => _bootSuccess = value;
        }

        /// <summary>
        /// Both accessors create the shared bar if none exists yet. The setter clamps to Max, so
        /// with Max 100 a value of 120 sets 100.
        /// </summary>
        int IRde300iLayer.progressIncrement
        {
            get
            {
                if (systemProgressBar == null)
                    systemProgressBar = new ProgBar();
                return systemProgressBar.Value;
            }
            set
            {
                if (systemProgressBar == null) // initial step
                    systemProgressBar = new ProgBar();
                systemProgressBar.set(systemProgressBar.Max < value ? systemProgressBar.Max : value);
            }
        }
        /// <summary>
        /// Setting the maximum also creates the shared bar if needed. The presenter typically sets
        /// this before it reports increments.
        /// </summary>
        int IRde300iLayer.progressMaxSteps
        {
            get
            {
                if (systemProgressBar == null)
                    systemProgressBar = new ProgBar();
                return systemProgressBar.Max;
            }
            set
            {
                if (systemProgressBar == null)
                    systemProgressBar = new ProgBar();
                systemProgressBar.setMax(value);
            }
        }

        Func<Task> IRde300iLayer.ReadSettings { get => readSettings; set => readSettings = value; }
        Func<Dictionary<int, float>, Task<bool>> IRde300iLayer.UpdateSettings { get => updateSettings; set => updateSettings = value; }
        Func<BootloadEventArgs, Task<bool>> IRde300iLayer.DeviceBootloader { get => deviceBootloader; set => deviceBootloader = value; }
        Action IRde300iLayer.UpdateHelpBoxData { get => updateDataHelpBox; set => updateDataHelpBox = value; }
        Func<ModbusEventArgs, Task> IModbusSession.UpdateModbus { get => updateModbus; set => updateModbus = value; }
        AuxTreeNode IRde300iLayer.RootNode { get => config.getRoot(); }
        /// <summary>
        /// Unlike the members above, this getter doesn't create the bar, so it returns null until
        /// one of them has run. The setter discards its value.
        /// </summary>
        IProgress<int> IRde300iLayer.progressRelay { get => systemProgressBar; set { } }

        /// <summary>
        /// Adds the reported step to the current value and caps it at Max. For example, value 95
        /// plus 10 with Max 100 gives 100.
        /// </summary>
        public void Progress_ProgressChanged(object sender, int e)
        {
            if (systemProgressBar == null)
                systemProgressBar = new ProgBar();
            systemProgressBar.set(systemProgressBar.Value + e > systemProgressBar.Max ? systemProgressBar.Max : systemProgressBar.Value + e);
        }

        void IRde300iLayer.UpdateIvCurve(string name, Rde300i_IVCurve iv)
        {
            if (ivCurves.ContainsKey(name))
            {
                ivCurves[name] = iv;
            }
            else
            {
                ivCurves.Add(name, iv);
            }
        }
        
        /// <summary>
        /// Can be called from any thread. Off the UI thread the refresh is queued with BeginInvoke,
        /// because updateUiHelper touches controls.
        /// </summary>
        private void UpdateUIForConnectionStatus()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => {
                    updateUiHelper();
                }));
            }
            else
            {
                updateUiHelper();
            }
        }

        /// <summary>
        /// Serial settings can only be edited while disconnected. Connecting also loads the device
        /// configuration and starts the firmware-version timer, and disconnecting starts neither.
        /// </summary>
        private void updateUiHelper()
        {
            groupBoxComPort.Enabled = !this.Connected;
            groupBoxModbus.Enabled = !this.Connected;
            groupBoxSerialSettings.Enabled = !this.Connected;

            buttonDisconnect.Visible = this.Connected;
            buttonComUpdate.Enabled = !this.Connected;
            pictureBoxConfigKit.Image = this.Connected ? RDE300i_ConfigMgr.Properties.Resources.Connect_Connected : RDE300i_ConfigMgr.Properties.Resources.Connect_Not_Connected;

            if (this.Connected)
            {
                loadDeviceConfiguration();
                fwvObtainedTim.Start();
            }
        }

        /// <summary>
        /// Disposes the charts drawn by the previous displayMeasurementData call, so a redraw
        /// doesn't stack new charts on old ones.
        /// </summary>
        private void cleanupDeviceData()
        {
            foreach (Chart c in chartList)
            {
                c.Dispose();
            }
            chartList.Clear();
        }

        /// <summary>
        /// Colours each section-header row and overlays an IV chart beside every section that has a
        /// valid curve. A chart for a section is only drawn when the next header, or the end of the
        /// table, shows how many rows the section spans.
        /// </summary>
        private void displayMeasurementData(Control parentControl, DataTable dt)
        {
            int sectionStart = 0;
            bool prevSectionHasIV = false;
            // Saved before the grid is rebound so the user's scroll position survives the redraw.
            // The value is -1 when no row is displayed, and the range check below skips restoring
            // it in that case.
            int scrollIdx = dataGridViewOutputs.FirstDisplayedScrollingRowIndex;


            BeginControlUpdate(parentControl);

            cleanupDeviceData(); // preper for redrawing


            dataGridViewOutputs.Columns.Clear();
            if (_viewEngineering)
            {
                buttonSaveIV.Enabled = true;
                buttonSaveIV.Visible = true;
            }


            //Add space for group button
            dt.Columns.Add();

            // The line above adds an unnamed column to the caller's table itself, not to a copy.
            // The widths below apply only when the table has three columns after that addition.
            dataGridViewOutputs.DataSource = dt;

            if (dt.Columns.Count == 3)
            {
                dataGridViewOutputs.Columns[0].Width = 300;
                dataGridViewOutputs.Columns[1].Width = 150;
                dataGridViewOutputs.Columns[2].Width = 700;
            }

            int i = 0;
            String lastSectionName = "";
            foreach (DataRow dr in dt.Rows)
            {
                // A row with an empty or blank Value is treated as a section header. The "Module 1
                // Engineering" header is orange, and every other header is blue.
                if (dr["Value"] == null || dr["Value"].ToString().Trim().Length < 1)
                { // this is indeed a section break! Yay.
                    dataGridViewOutputs.Rows[i].DefaultCellStyle.BackColor = dr["Name"].ToString().Equals("Module 1 Engineering") ? FenmelinColors.FenmelinOrange : FenmelinColors.FenmelinBlue;
                    dataGridViewOutputs.Rows[i].DefaultCellStyle.ForeColor = Color.White;



                    if (i != 0 && prevSectionHasIV)
                    {// add previous chart if any
                        // At header row i, the previous section covers rows sectionStart to i-1.
                        // With headers at rows 0 and 6, sectionStart is 1, so the chart is placed
                        // at 1*DGRowHeight+DGOffsetOffTop and spans 6-1=5 rows.
                        Chart newChart = makeChart(sectionStart * DGRowHeight + DGOffsetOffTop, i - sectionStart, lastSectionName);
                        if (newChart != null)
                            attachChartToControl(parentControl.Controls, newChart);
                    }
                    lastSectionName = dr["Name"].ToString();
                    // Whether this new section gets a chart is decided now but acted on at the
                    // next header or after the loop.
                    prevSectionHasIV = isIvValid(lastSectionName);
                    sectionStart = i + 1;
                }
                i++;
            }
            // The final section has no following header, so its chart is drawn here, with i equal
            // to the total row count.
            if (prevSectionHasIV)
            {
                Chart last = makeChart(sectionStart * DGRowHeight + DGOffsetOffTop, i - sectionStart, lastSectionName);
                if (last != null)
                    attachChartToControl(parentControl.Controls, last);
            }

            dataGridViewOutputs.Refresh();
            dataGridViewOutputs.ClearSelection();
            if (scrollIdx >= 0 && scrollIdx < dataGridViewOutputs.Rows.Count)
                dataGridViewOutputs.FirstDisplayedScrollingRowIndex = scrollIdx;
            EndControlUpdate(parentControl);
            dataGridViewOutputs.Focus();
        }

        private bool isIvValid(String name)
        {
            if (ivCurves == null || !ivCurves.ContainsKey(name) || ivCurves[name] == null)
                return false;

            Rde300i_IVCurve curve = ivCurves[name];
            if (curve.I.Length <= 5 || curve.V.Length <= 5)
                return false;
            if (curve.I.Length != curve.V.Length)
                return false;
            return true;
        }

        /// <summary>
        /// Lets the user pick a file, then writes each register into an XML "registers" element on
        /// a background thread while a modal progress form blocks the caller. The worker counts
        /// per-register exceptions and keeps going. At the end it closes the form, saves the file
        /// and reports the error count.
        /// </summary>
        public static void exportFloatRegisters(List<ModbusRegister> registers)
        {
            int errors = 0;
            XmlDocument xml = new XmlDocument();
            XmlElement registersNode = xml.CreateElement("registers");
            xml.AppendChild(registersNode);
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = ImportExportXML.ExportXML.fileFilter;
            if (DialogResult.OK != sfd.ShowDialog())
                return;
            bool canceled = false;
            ProgBar progressBar = new ProgBar();
            progressBar.Text = "Export Progress";

            // ShowDialog blocks the calling thread, so the loop must run on its own thread. That
            // thread closes the dialog through Invoke, which lets ShowDialog return.
            Thread backgroundThread = new System.Threading.Thread(new ThreadStart(() =>
            {
                foreach (ModbusRegister mreg in registers)
                {
                    string value = "";
                    
                    try
                    {
                        switch (mreg.DefaultValue.GetType().ToString())
                        {
                            case "System.Single":
                                break;
                        }
                        if (canceled)
                            break;
                        mreg.ExportValue(registersNode, value);
                    }
                    catch (Exception)
                    {
                        errors += 1;
                    }
                }

                if (!canceled)
                {
                    // Close is marshalled to the progress form's own thread with Invoke, because
                    // the form must not be touched from this worker thread.
                    progressBar.Invoke(new Action(() => progressBar.Close()));
                    xml.Save(sfd.FileName);
                    FenmelinMessageBox.Show(errors == 0 ? "Export Successfully Completed" : ("Export completed with " + errors.ToString() + " error(s)"), "Export Completed", MessageBoxButtons.OK,
                    errors == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Error);
                }
            }));
            Thread monitorThread = new Thread(new ThreadStart(() =>
            {
                while (backgroundThread.IsAlive)
                {
                }
            }));
            // The form's handle is made before the export thread starts, so its Invoke finds it even
            // before ShowDialog shows the form.
            var handle = progressBar.Handle;
            monitorThread.Start();
            // The worker must start before ShowDialog, because ShowDialog doesn't return until the
            // worker closes the form.
            backgroundThread.Start();
            progressBar.ShowDialog();
        }

        /// <summary>
        /// Builds the chart for a section and positions it at x=XLocation and the given y. Its
        /// height is CHART_HEIGHT per row, capped at seven rows, so a section of 10 rows gets
        /// 7*CHART_HEIGHT.
        /// </summary>
        public Chart makeChart(int y, int rowCount, string sectionName)
        {
            Chart newChart = new Chart();
            SetupChart(newChart, sectionName);
            rowCount = rowCount > 7 ? 7 : rowCount;
            newChart.Size = new Size(CHART_WIDTH, CHART_HEIGHT * rowCount);
            newChart.Location = new Point(XLocation, y);
            newChart.Show();
            return newChart;
        }

        /// <summary>
        /// Adds the chart above the grid in z-order and records it in chartList, so the scroll
        /// handler and cleanupDeviceData can reach it.
        /// </summary>
        private void attachChartToControl(Control.ControlCollection controls, Chart c)
        {
            controls.Add(c);
            c.BringToFront();
            int idx = controls.GetChildIndex(c);
            controls.SetChildIndex(c, idx);
            chartList.Add(c);
        }

        /// <summary>
        /// Binds the named curve as a line with voltage on X and current on Y. Both axes start at
        /// 0, and each maximum is the data maximum rounded up, falling back to 1 when that isn't
        /// positive.
        /// </summary>
        private void SetupChart(Chart chartIV, String ivName)
        {
            Series sIV = new Series("IV");
            ArrayList voltageList = new ArrayList();
            ArrayList currentList = new ArrayList();

            Font bigFont = new Font(chartIV.Font.Name, 18, chartIV.Font.Style);

            // A new Chart has no chart area, so one is created and the series is assigned to it.
            // The code below assumes ChartAreas[0] exists.
            if (chartIV.ChartAreas != null && chartIV.ChartAreas.Count == 0)
            {
                var ivChartArea = chartIV.ChartAreas.Add(chartIV.ChartAreas.NextUniqueName());
                sIV.ChartArea = ivChartArea.Name;
            }

            chartIV.Series.Clear();
            chartIV.Update();

            if (ivCurves.ContainsKey(ivName))
            {
                // A missing or incomplete curve leaves both lists empty, so the series has no
                // points. An exception during copying is swallowed with the same result.
                if (ivCurves[ivName] != null && ivCurves[ivName].V != null && ivCurves[ivName].I != null)
                {
                    try
                    {
                        // V and I give new arrays, so the fixed copies are the ones charted.
                        float[] v = ivCurves[ivName].V;
                        float[] i = ivCurves[ivName].I;
                        fixInvalidValues(v);
                        fixInvalidValues(i);
                        voltageList.AddRange(v);
                        currentList.AddRange(i);
                    }
                    catch { }
                }
            }

            //Add a Chart
            chartIV.ChartAreas[0].AxisX.LabelStyle.Format = "{0:0.00}";
            chartIV.ChartAreas[0].AxisX.LabelStyle.Font = new Font(chartIV.Font.Name, 14, chartIV.Font.Style);
            chartIV.ChartAreas[0].AxisX.TitleFont = bigFont;
            chartIV.ChartAreas[0].AxisX.Title = "Voltage (V)";
            chartIV.ChartAreas[0].AxisX.Minimum = 0;
            // The range is read from the curve again rather than from the fixed copies. For
            // example, a maximum voltage of 21.3 gives an axis maximum of 22.
            chartIV.ChartAreas[0].AxisX.Maximum = Math.Ceiling(ivCurves[ivName].V.Max()) > 0 ? Math.Ceiling(ivCurves[ivName].V.Max()) : 1;

            chartIV.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0.00}";
            chartIV.ChartAreas[0].AxisY.LabelStyle.Font = new Font(chartIV.Font.Name, 14, chartIV.Font.Style);
            chartIV.ChartAreas[0].AxisY.TitleFont = bigFont;
            chartIV.ChartAreas[0].AxisY.Title = "Current (A)";
            chartIV.ChartAreas[0].AxisY.Minimum = 0;
            chartIV.ChartAreas[0].AxisY.Maximum = Math.Ceiling(ivCurves[ivName].I.Max()) > 0 ? Math.Ceiling(ivCurves[ivName].I.Max()) : 1;

            //Set it to Line Chart  
            sIV.ChartType = SeriesChartType.Line;
            sIV.MarkerStyle = MarkerStyle.None;
            // voltageList holds voltage and is bound as the X values, matching the "Voltage (V)" title
            // on the X axis.
            sIV.Points.DataBindXY(voltageList, currentList);
            sIV.BorderWidth = 4;
            // add series to chartIV

            chartIV.Series.Add(sIV);
            chartIV.ResetAutoValues();
            chartIV.Update();
            // Disabled so the chart doesn't take mouse input over the grid it overlays.
            chartIV.Enabled = false;
        }

        /// <summary>
        /// Replaces NaN and negative entries in place with 0 and reports whether any were replaced.
        /// For example, {1.2, NaN, -0.1} becomes {1.2, 0, 0} and the method returns true.
        /// </summary>
        private bool fixInvalidValues(float[] arr)
        {
            bool invalid = false;
            for (int i = 0; i < arr.Length; i++)
            {
                if (float.IsNaN(arr[i]) || arr[i] < 0)
                {
                    arr[i] = 0;
                    invalid = true;
                }
            }
            return invalid;
        }

        // State Handlers
        private void Findbutton_Click(object sender, EventArgs e)
        {
            if (Connected == false)
            {
                labelStatus.Text = string.Format("Scanning for devices...");
                // Lets the status text repaint before the find dialog opens and blocks the thread.
                Application.DoEvents();
                if (cbComPort.SelectedItem == null)
                {
                    labelStatus.Text = string.Format("No COM Port found");
                }
                else
                {
                    FindDialog fndForm = new FindDialog(null, true, cbComPort.SelectedItem.ToString());
                    fndForm.ShowDialog();
                    if (fndForm.foundDevice)
                    {
                        nudModbusAddressCurrent.Value = fndForm.foundAddress;
                        labelStatus.Text = fndForm.statusString;

                        // update modbus address, com port properties,  reconnect to the meter.
                        cbBaudRateCurrent.SelectedIndex = Math.Min(Math.Max((UInt16)fndForm.foundBaudRateIndex, (UInt16)0), (UInt16)(cbBaudRateCurrent.Items.Count - 1));
                        cbDataFormat.SelectedIndex = Math.Min(Math.Max((UInt16)fndForm.foundDataFormatIndex, (UInt16)0), (UInt16)(cbDataFormat.Items.Count - 1));
                        buttonComUpdate_Click(sender, e);
                    }
                    // Shown whether or not a device was found, replacing any status text set while
                    // connecting.
                    labelStatus.Text = fndForm.statusString;
                }
            }
            else
            {
                labelStatus.Text = string.Format("Already connected...");
                Application.DoEvents();
            }
        }

        private async void buttonSaveConfigChanges_ClickAsync(object sender, EventArgs e)
        {
            // Combo index 0 is solo, 1 is follower and 2 is leader. The follower branch below also
            // uses these flags.
            bool isSoloNow = comboBoxConfigurations.SelectedIndex == 0;
            bool isFollowerNow = comboBoxConfigurations.SelectedIndex == 1;
            bool isLeaderNow = comboBoxConfigurations.SelectedIndex == 2;

            // Validation, and any error dialog it shows, runs only when there are pending updates,
            // because && short-circuits.
            bool areValidCfgUpdates = ConfigUpdates.Count != 0 && validateConfigUpdate();

            if (areValidCfgUpdates || (isFollowerNow && followerNumChanged))
            {
                // Disable tab navigation
                tabControlMain.Enabled = false;

                // Stop time
                auxTreeTim.Stop();

                int scrollPos;
                lock (_AuxTreeLock)
                {
                    // Taken under _AuxTreeLock so the tree update doesn't start while the tree is
                    // being changed elsewhere. The returned scroll position is restored by
                    // EndAuxTreeUpdate at the end.
                    scrollPos = BeginAuxTreeUpdate();
                }

                if (isFollowerNow | isLeaderNow)
                {
                    // Followers and leaders get IV trigger mode 0. Followers and solo units also
                    // have all three filter registers cleared below, so only a leader keeps them.
                    presenter.updateConfigShadowRegister((int)RDE300iRegisters.RegisterAddress.IvTriggerMode, 0);
                }

                if (isFollowerNow | isSoloNow)
                {
                    presenter.updateConfigShadowRegister((int)RDE300iRegisters.RegisterAddress.CfgFiltRde, 0);
                    presenter.updateConfigShadowRegister((int)RDE300iRegisters.RegisterAddress.CfgFiltRC22, 0);
                    presenter.updateConfigShadowRegister((int)RDE300iRegisters.RegisterAddress.CfgFiltMars, 0);
                }

                buttonSaveConfigChanges.Enabled = false;

                // A DeviceConfig change on firmware below 6550 waits 10 s, and anything else waits
                // 3 s. For example, firmware "6500" changing DeviceConfig gives 10000 ms and
                // delayS 10.
                int cfgDelayMs = (int.Parse(FirmwareVersion) < 6550 && ConfigUpdates.ContainsKey((int)RDE300iRegisters.RegisterAddress.DeviceConfig)) ? 10000 : 3000;
                
                cfgDelayMs = areValidCfgUpdates ? cfgDelayMs : 0; // wait if just changing address.

                int delayS = cfgDelayMs / 1000;

                // Show progress bar
                ProgBar progbar = new ProgBar();
                progbar.setHeaderLabel("RDE300i Configuration");
                // Five ticks per second, matching the 200 ms delays below. A follower adds 3 s for
                // the COM settings step. For example, delayS 10 gives 50 ticks, or 65 for a
                // follower. With only a follower number change, delayS is 0 and the maximum is 15.
                progbar.setMax(isFollowerNow ? (5 * (delayS + 3)) : (5 * (delayS)));
                LabelUpdating.Visible = true;
                RemoveControlChildren(panelAuxNetwork);
                progbar.StartPosition = FormStartPosition.Manual; // Allow changing window position
                progbar.Location = new Point((this.Width / 2) - (progbar.Width / 2), this.Bounds.Top + 60); // Center on parent 
                progbar.Show();
                if (areValidCfgUpdates)
                {
                    // Starts the device update first and then advances the bar during the fixed
                    // delay, so the bar reflects elapsed time rather than the update's real
                    // progress. Pending updates are cleared only after the update task completes.
                    var update = presenter.UpdateConsecutiveSettings(cfgDelayMs);
                    for (int i = 0; i < delayS * 5; i++)
                    {
                        progbar.increment();
                        await Task.Delay(200);
                    }
                    await update;
                    ConfigUpdates.Clear();
                }

                if(isFollowerNow && followerNumChanged)
                {
                    // Follower numbers map to Modbus addresses from 30 upward, so list index 0
                    // gives address 30 and index 2 gives 32.
                    int updatedAddress = (cbFollowerNum.SelectedIndex + 30);
                    if(updatedAddress != ModbusAddress || BaudRate != 57600 || DataFormat != 0) // only update if changed
                    {
                        // Changed offset to 30 in 5.20.27
                        delayS = 3;
                        ModbusEventArgs mea = new ModbusEventArgs();
                        mea.dataValuesToUpdate = new Dictionary<int, float>();
                        mea.dataValuesToUpdate.Add((int)RDE300iRegisters.RegisterAddress.RTU_Address, updatedAddress);
                        // Baud index 3 and data format 0 are the values the message below reports
                        // as 57600 and 8-N-1.
                        mea.dataValuesToUpdate.Add((int)RDE300iRegisters.RegisterAddress.RTU_BaudRate, 3); // 57600
                        mea.dataValuesToUpdate.Add((int)RDE300iRegisters.RegisterAddress.RTU_Data_Format, 0);
                        labelCommSettingsStatus.Text = "Updating COM Settings...";
                        var mbTask = updateModbus?.Invoke(mea);

                        for (int i = 0; i < delayS * 5; i++) //keep time/progress consistent
                        {
                            progbar.increment();
                            await Task.Delay(200);
                        }
                        if (mbTask != null)
                            await mbTask;
                        // A successful settings change fires the connection-change event and so
                        // updates Connected. If Connected is still false afterwards, the change is
                        // taken to have failed.
                        if (!Connected) // if no errors the event would be fired and the connection status changed
                        {
                            FenmelinMessageBox.Show("Communications settings update failed. Communications settings must be configured for Follower " + cbFollowerNum.Text + " as follows\n" +
                                String.Format("Modbus Address: {0}\n", (30 + cbFollowerNum.SelectedIndex)) + "Baud Rate: 57600\nData Format: 8-N-1");
                        }
                        else
                        {
                            // Keeps both sets of controls in step with the values just written to
                            // the device.
                            currentModbusAddress.Value = nudModbusAddressCurrent.Value = updatedAddress;
                            currentBaudRateCB.SelectedIndex = cbBaudRateCurrent.SelectedIndex = 3;
                            currentDataFormatCB.SelectedIndex = cbDataFormat.SelectedIndex = 0;
                        }
                    }
                }



                buttonSaveConfigChanges.Enabled = true;
                LabelUpdating.Visible = false;
                // Read powerup config and valid configs
                if(readSettings != null)
                {
                    await readSettings();
                }

                // The configuration re-read above is pushed through the presenter and the UI
                // before the tree is rebuilt from config's root. The timer's tick handler is then
                // called directly once to refresh the tree right away.
                presenter.updateConfig(config);
                setupConfigUI(config);
                progbar.setMax(progbar.Max);
                auxTree.root = config.getRoot();
                EndAuxTreeUpdate(scrollPos);
                AuxTreeTim_Tick(this, e);
                progbar.Close();
                buttonCfgRefresh_Click(null, null);

                // Allow tab navigation
                tabControlMain.Enabled = true;
            }
        }

        /// <summary>
        /// Returns true for any configuration other than leader, where DeviceConfig is 2. A leader
        /// needs a nonzero sum of follower, RC22 and Mars enables, and Mars needs at least one
        /// RC22. Only the low six RC22 bits count, so 0x40 masks to 0 while 0x41 masks to 1.
        /// </summary>
        private bool validateConfigUpdate()
        {
            // Leader Setup requires at least one follower or RC-22 to be enabled
            bool ok = true;
            int powerupConfig = (int)Math.Round(presenter.getConfigShadowRegisterVal((int)RDE300iRegisters.RegisterAddress.DeviceConfig)); // use the update value
            if(powerupConfig == 2) //Leader
            {
                int leaderFollowerEnables = (int)Math.Round(presenter.getConfigShadowRegisterVal((int)RDE300iRegisters.RegisterAddress.CfgFiltRde));
                int leaderRC22_Enables = ((int)Math.Round(presenter.getConfigShadowRegisterVal((int)RDE300iRegisters.RegisterAddress.CfgFiltRC22))) & 0b0011_1111;
                int leaderMarsEnable = (int)Math.Round(presenter.getConfigShadowRegisterVal((int)RDE300iRegisters.RegisterAddress.CfgFiltMars));
                int enabledCount = leaderFollowerEnables + leaderRC22_Enables + leaderMarsEnable;
                if (enabledCount < 1)
                {
                    FenmelinMessageBox.Show("Invalid Configuration: Leader requires at least 1 RDE300i follower or RC22 to be enabled.", "Invalid Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ok = false;
                }
                else if (leaderMarsEnable > 0 && leaderRC22_Enables < 1)
                {
                    FenmelinMessageBox.Show("Invalid Configuration: Must enable a minimum of 1 RC22s to enable Mars.", "Invalid Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ok = false;
                }
            }
            return ok;
        }

        /// <summary>
        /// The latest register results are copied into config before the dialog opens, so it shows
        /// current device values.
        /// </summary>
        private void buttonConfigureSystem_Click(object sender, EventArgs evt)
        {
            var results = presenter.getRegisterResults(config.ConfigRegisters);

            foreach (var result in results)
            {
                config.updateConfigValue(result.register.StartRegister, result.result);
            }

            SelectConfigurationDialog cfgFrm = new SelectConfigurationDialog(this.config, this.ValidConfigList);
            cfgFrm.ShowDialog();
            cfgFrm.Dispose();
        }

        private void buttonRefreshOutputs_Click(object sender, EventArgs e)
        {
            DataEventArgs args = new DataEventArgs();
            args.displayEngineering = _viewEngineering;
            // When no hardware is connected, nothing is loaded and the view switches to the second
            // tab.
            if (hardwareConnected)
            {
                LoadData(this, args);
                // The measurement table filled by LoadData is drawn onto the currently selected
                // tab page.
                displayMeasurementData(tabControlMain.TabPages[tabControlMain.SelectedIndex], measurementData);
            }
            else
            {
                tabControlMain.SelectedIndex = 1;
            }

        }

        private void linkLabelSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabelSupport.LinkVisited = true;

            System.Diagnostics.Process.Start("https://support.fenmelin.com/support/home");
        }

        private void dataGridViewOutputs_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                if (dataGridViewOutputs.Rows.Count > 0)
                {
                    foreach (Chart c in chartList)
                    {
                        // Charts are child controls positioned by hand, so they are shifted by the
                        // rows scrolled times the row height. Scrolling down two rows with
                        // 22-pixel rows moves each chart 44 pixels up.
                        int offset = (e.OldValue - e.NewValue) * dataGridViewOutputs.RowTemplate.Height;
                        c.Location = new Point(c.Location.X, c.Location.Y + offset);
                    }
                }
            }

        }

        /// <summary>
        /// Called by the presenter, possibly from a worker thread. It is always queued to the UI
        /// thread, where it raises UpdateConnectionStatus with null arguments and returns to the
        /// first tab.
        /// </summary>
        void IRde300iLayer.UpdateConnection()
        {
            BeginInvoke(new Action(() => {
                UpdateConnectionStatus?.Invoke(null, null);
                tabControlMain.SelectedTab = tabControlMain.TabPages[0];
            }));
        }

        private void buttonRefreshComPort_Click(object sender, EventArgs e)
        {
            // Refills the port list and reports the result in the status label.
            ComPort.getComPorts(cbComPort, labelStatus);
        }

        private void buttonComUpdate_Click(object sender, EventArgs e)
        {
            // don't reconnect if there's already a connection
            buttonComUpdate.Enabled = false;
            if (!hardwareConnected)
            {
                // Connect is raised synchronously, and the button stays disabled until its
                // handlers return.
                Connect?.Invoke(this, new ConnectEventArgs(800));
            }
            buttonComUpdate.Enabled = true;
        }

        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            // Does nothing when no handler is attached to Disconnect.
            if (Disconnect != null)
            {
                Disconnect(this, EventArgs.Empty);
            }
        }
    }
}

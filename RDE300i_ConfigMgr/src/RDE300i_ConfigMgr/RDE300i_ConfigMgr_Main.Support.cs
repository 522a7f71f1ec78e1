/*
 * Handles the main form's user actions and keeps pending device settings, talking to the device
 * only through presenter. Edited configuration options are compared with the presenter's shadow
 * registers, and only values that differ are kept in the ConfigUpdates dictionary, keyed by
 * register address. Long device operations, such as the Modbus setting write, flash erase and
 * Performance Index reset, disable tabControlMain and enable it again at the end. The aux network
 * view is rebuilt as one 130-pixel panel per tree node, between BeginAuxTreeUpdate and
 * EndAuxTreeUpdate. The timer dataHelpBoxTim is shared by the Aux COM status box and the event
 * queue viewer, each setting its own interval before showing its dialog.
 */
using Fenmelin.Modbus;
using Fenmelin.RDE300i_Library;
using RDE300i_ConfigMgr.Configurations;
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Fenmelin.UI_Library;
using System.IO.Compression;
using System.Threading.Tasks;

namespace RDE300i_ConfigMgr
{
    public partial class RDE300i_ConfigMgr_Main : Form
    {
        /// <summary>
        /// Called when the text of a configuration option changes. validateSetting sets
        /// cfgOpt.Valid for the text. The converted value is then compared with the presenter's
        /// register value, with a tolerance of 0.0001. For example, 1.00005 against 1.0 counts as
        /// unchanged, and 1.01 counts as changed.
        /// </summary>
        private void handleChangedCfgOption(ConfigOptions cfgOpt, string val)
        {
            cfgOpt.validateSetting(val);
            if (!HelperFunctions.fCompare(cfgOpt.getModbusResult(val), presenter.getRegisterResult((int)cfgOpt.Register), 0.0001f))
            {
                try
                {
                    if (cfgOpt.Valid)
                    {
                        // A valid change is stored under its register address, so a second edit of
                        // the same option replaces the first instead of adding a second entry.
                        ConfigUpdates[(int)cfgOpt.Register] = cfgOpt.getModbusResult(val);

                        // The presenter's shadow copy is updated as well, so the next comparison
                        // of this option is made against the new pending value.
                        presenter.updateConfigShadowRegister((int)cfgOpt.Register, ConfigUpdates[(int)cfgOpt.Register]);
                    }
                    else
                    {
                        // The message shows the entered text together with the option's Min and
                        // Max.
                        FenmelinMessageBox.Show(string.Format("Invalid setting {0} for {1}. Expected value between {2} and {3}", val, cfgOpt.Description, cfgOpt.Min, cfgOpt.Max));
                    }
                }
                catch (FormatException)
                {
                    // A FormatException raised inside the try block is reported as an invalid
                    // setting for this option, instead of showing the full exception text.
                    FenmelinMessageBox.Show(string.Format("Invalid setting {0} for {1}", val, cfgOpt.Description));
                }
                catch (Exception ex)
                {
                    FenmelinMessageBox.Show(ex.ToString());
                }
            }
            else
            {
                //fCompare shows option value and register shadow value same so remove it from updates list if it exists
                RemoveUnchangedOptions(cfgOpt);
                return;
            }
        }
        /// <summary>
        /// Removes the pending update for this option, but only when the stored value exactly
        /// equals the converted current Value. A NaN result leaves the dictionary unchanged.
        /// </summary>
        private void RemoveUnchangedOptions(ConfigOptions cfgOpts)
        {
            float newVal = cfgOpts.getModbusResult(cfgOpts.Value);
            if (!Single.IsNaN(newVal))
            {
                if (ConfigUpdates.ContainsKey((int)cfgOpts.Register) && ConfigUpdates[(int)cfgOpts.Register] == newVal)
                {
                    ConfigUpdates.Remove((int)cfgOpts.Register);
                }
            }
        }

        /// <summary>
        /// Clearing the selection every time it changes means no row of the outputs grid can stay
        /// highlighted.
        /// </summary>
        private void dataGridViewOutputs_SelectionChanged(object sender, EventArgs e)
        {
            dataGridViewOutputs.ClearSelection();
        }

        /// <summary>
        /// The button stays disabled while the high-side window is open, and Engineering_HighSideUI
        /// enables it again when that window closes. Comm settings come from the connection panel's
        /// combo box indexes.
        /// </summary>
        private async void buttonEngUI_Click(object sender, EventArgs e)
        {
            buttonEngUI.Enabled = false;

            _commSettings = new CommSettings(cbComPort.Text, cbBaudRateCurrent.SelectedIndex, cbDataFormat.SelectedIndex);

            Application.UseWaitCursor = true;
            // DoEvents pumps pending messages so that the wait cursor appears before the awaited
            // call below.
            Application.DoEvents();

            if (Connected)
            {
                // If entering pass mode fails, the form raises a disconnect through Connect and
                // returns without opening the high-side window.
                if (false == await this.presenter.EnterPassModeLowSide(_commSettings))
                {
                    Connect?.Invoke(null, new ConnectEventArgs(ConnectEventArgs.connected.disconnect));
                    Application.UseWaitCursor = false;
                    return;
                }
            }

            hardwareConnected = false;

            RDE300i_HighSideUI highUI = new RDE300i_HighSideUI();
            highUI.FormClosed += new FormClosedEventHandler(Engineering_HighSideUI);
            highUI.transferCommSettings(_commSettings);
            // There is a 200 ms pause between handing over the settings and asking the high-side
            // UI to connect.
            await Task.Delay(200);
            highUI.RDE300HighSide.connect(_commSettings);
            Application.UseWaitCursor = false;
            // ShowDialog blocks until the window closes. Its FormClosed handler runs before
            // Dispose is called.
            highUI.ShowDialog();
            highUI.Dispose();
        }

        /// <summary>
        /// Runs when the high-side window closes. After a 100 ms sleep on the UI thread, it awaits
        /// ModbusModeEnable with the saved comm settings, then calls the buttonComUpdate handler
        /// with null arguments before enabling the button again.
        /// </summary>
        private async void Engineering_HighSideUI(Object sender, EventArgs e)
        {
            System.Threading.Thread.Sleep(100);
            await presenter.ModbusModeEnable(ModbusAddress, _commSettings);

            buttonComUpdate_Click(null, null);
            buttonEngUI.Enabled = true;
        }

        private async void buttonTrigger_Click(object sender, EventArgs e)
        {
            await presenter.TriggerSweep();
        }

        /// <summary>
        /// Reads one register by its number and shows the value. If TryParse fails, uintText is
        /// left at 0, so register 0 is read.
        /// </summary>
        private void buttonEngGetReg_Click(object sender, EventArgs e)
        {
            UInt16 uintText;
            UInt16.TryParse(textBoxGetMbReg.Text, out uintText);
            try
            {
                // The number is cast to RegisterAddress without a check. Any exception from the
                // read is caught by the bare catch and reported as an unreadable address.
                float ret = presenter.readRegister((RDE300iRegisters.RegisterAddress)uintText);
                textBoxGetValue.Text = ret.ToString();
            }
            catch
            {
                FenmelinMessageBox.Show("Error", "Could not read address");
            }
        }

        /// <summary>
        /// The comm settings are rebuilt from the current combo boxes before the call, so the call
        /// uses whatever the user has selected at that moment.
        /// </summary>
        private async void buttonModbusEnable_Click(object sender, EventArgs e)
        {
            _commSettings = new CommSettings(cbComPort.Text, cbBaudRateCurrent.SelectedIndex, cbDataFormat.SelectedIndex);

            await presenter.ModbusModeEnable(ModbusAddress, _commSettings);
        }

        /// <summary>
        /// Sends WM_SETREDRAW with a zero wParam straight to the default window procedure, which
        /// stops the control from repainting. It must be paired with EndControlUpdate, or the
        /// control stays frozen.
        /// </summary>
        public static void BeginControlUpdate(Control control)
        {
            Message msgSuspendUpdate = Message.Create(control.Handle, RDE300i_ConfigMgr_Main.WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);

            NativeWindow window = NativeWindow.FromHandle(control.Handle);
            window.DefWndProc(ref msgSuspendUpdate);
        }

        public static void EndControlUpdate(Control control)
        {
            // Create a C "true" Boolean  
            IntPtr wparam = new IntPtr(1);
            // A nonzero wParam turns redrawing back on.
            Message msgResumeUpdate = Message.Create(control.Handle, WM_SETREDRAW, wparam, IntPtr.Zero);

            NativeWindow window = NativeWindow.FromHandle(control.Handle);
            window.DefWndProc(ref msgResumeUpdate);

            // Changes made while redraw was off are not painted, so Invalidate and Refresh force
            // an immediate full repaint.
            control.Invalidate();
            control.Refresh();
        }

        private void buttonAdvdConfgSettings_Click(object sender, EventArgs e)
        {
            RDE300i_Config selectedConfig = (RDE300i_Config)comboBoxConfigurations.SelectedItem;
            // The dialog receives the same ConfigUpdates dictionary, so edits made in it are added
            // to the same pending list as the main form's edits.
            ConfigureOptionsDialog cfgOptDialog = new ConfigureOptionsDialog(selectedConfig, ConfigUpdates, _viewEngineering);
            if(selectedConfig.ConfigNumber == 2)
            {
                // Options is read through the RDE300i_Config type, so the ReadOnly flag is set on
                // the list shared by all configurations, and it must be set before ShowDialog for
                // the dialog to see it.
                ConfigOptions cfgOpts = RDE300i_Config.Options.Find(option => option.Register == RDE300iRegisters.RegisterAddress.SETTING_REAR_IR_UNIFORMITY_THRESHOLD);
                // The uniformity threshold is editable only when the low six bits of the
                // CfgFiltRC22 shadow value equal 3. For example, 67 & 63 = 3 makes it editable,
                // while 64 & 63 = 0 makes it read-only.
                cfgOpts.ReadOnly = ((int)presenter.getConfigShadowRegisterVal((int)RDE300iRegisters.RegisterAddress.CfgFiltRC22) & 63) == 3 ? false : true;
            }

            cfgOptDialog.ShowDialog();
        }

        private void buttonCxnHelp_Click(object sender, EventArgs e)
        {
            FenmelinHelpBox helpBox = new FenmelinHelpBox("Connection Support");

            // The text, link and closing text are appended in order and form one paragraph, and
            // scrollToTop then shows the dialog from its start.
            helpBox.appendBoldText("Select the COM port for RDE300i.\n\nUse Windows Device Manager to determine which COM port to select.\n\nPress the \"Refresh\" button to refresh the list of available COM ports.\n\nPress the \"Find\" button to automatically attempt to connect to the device.\n\nIf the device Modbus settings are known, a connection may be established manually.\n\nSelect the Modbus settings and press the \"Connect\" button. When the device is connected, the device may be monitored and configured.\n\nPress \"Disconnect\" to end the session.\n\nIn the event you cannot find your device. Check to make sure the status LED is on and flashing.\n\nIf your LED is off, check your cabling and ensure power is provided to the device.\n\nIf your LED is on, but not flashing, your device is in 'bootloader' mode, and needs new firmware. Please visit our ");
            helpBox.appendLink("Updating RDE300i Firmware ", fwUpdateSupportLink);
            helpBox.appendBoldText("webpage and scroll to the 'Troubleshooting and Recovery Procedure' section.");

            helpBox.scrollToTop();
            helpBox.ShowDialog();
        }

        private void buttonCfgHelp_Click(object sender, EventArgs e)
        {
            FenmelinHelpBox helpBox = new FenmelinHelpBox("System Support");

            // Each appended block begins with blank lines, so the topics and event codes appear as
            // separate paragraphs.
            helpBox.appendBoldText("Use the Configuration dropdown box to select a configuration.");
            helpBox.appendBoldText("\n\nPress the \"Advanced\" tab for more configuration options. A greyed out option means that it is unavailable for the currently selected Device Configuration.");
            helpBox.appendBoldText("\n\nPress \"Apply\" to update RDE300i with the currently selected settings.");
            helpBox.appendBoldText("\n\nPress \"Refresh\" button to display the settings currently saved on the device.");
            helpBox.appendBoldText("\n\nView the \"System Status\" panel for live updates on the status of the device.");
            helpBox.appendBoldText("\n\nEVENT CODES:");
            helpBox.appendBoldText("\n\n(1) Insufficient device power. Check that sufficient power is supplied to RDE300i.");
            helpBox.appendBoldText("\n\n(2) Hardware error. Contact Fenmelin.");
            helpBox.appendBoldText("\n\n(3) Invalid module temperature reading. Check the RTD connection, cable, and sensor.");
            helpBox.appendBoldText("\n\n(4) Check AUX device power and communication. May occur in system configurations involving a Leader RDE300i unit with devices connected to the AUX port. Ensure sufficient power is supplied to the Leader unit and that any AUX port cables are connected and working properly.");
            helpBox.appendBoldText("\n\n(5) High module current/voltage. IV sweeps or other measurements on the Module input (M+/M-) may be aborted due to measurements over hardware limits.");
            helpBox.appendBoldText("\n\n(6) High string current/voltage. Measurements on the String input (S+/S-) may be aborted due to measurements over hardware limits.");
            helpBox.appendBoldText("\n\n(7) IV sweep timeout. Contact Fenmelin.");
            helpBox.appendBoldText("\n\n(100) PV module not detected. If a PV module is not connected or experiencinglow irradiance (e.g. night time), ignore this warning. Otherwise, check the module cabling.");
            helpBox.appendBoldText("\n\n(300) No communication from the Leader unit to AUX device. Check cables to AUX devices. Verify AUX devices have power. Ensure the Follower unit is properly configured per the RDE300i User Guide.");
            helpBox.appendBoldText("\n\nSee the");
            helpBox.appendLink("RDE300i User Guide", userGuideUrl);
            helpBox.appendBoldText("for more information.\n\n");

            helpBox.scrollToTop();
            helpBox.ShowDialog();
        }

        private void buttonModHelp_Click(object sender, EventArgs e)
        {
            FenmelinHelpBox helpBox = new FenmelinHelpBox("Module Support");

            // The help text refers to the module grid, where column 0 holds the parameter name and
            // column 1 holds its value, which is how buttonModSave_Click reads the rows.
            helpBox.appendBoldText("Each row in the Module Calibration table represents a parameter/value pair. \n\n\"Values\" are constants determined by properties of the connected solar module.");
            helpBox.appendBoldText("\n\nSelect a \"Value\" cell and enter the corresponding number for the parameter");
            helpBox.appendBoldText("\n\nPress \"Apply\" to update RDE300i with new values.");
            helpBox.appendBoldText("\n\nPress \"Refresh\" button to display the values currently saved on the device in the \"Value\" column.");
            helpBox.appendBoldText("\n\nNormalization factors must be determined by a calibration procedure.");
            helpBox.appendBoldText("\n\nSee the");
            helpBox.appendLink("Configuration and Normalization Guide", cfgNormGuideURL);
            helpBox.appendBoldText("for more details on Module Calibration Parameters.");

            helpBox.scrollToTop();
            helpBox.ShowDialog();
        }

        private void buttonOutputsHelp_Click(object sender, EventArgs e)
        {
            FenmelinHelpBox helpBox = new FenmelinHelpBox("Outputs Support");

            // The trailing newline puts the guide link on its own line, below the text that
            // introduces it.
            helpBox.appendBoldText("Monitor live data from the device.\n\nPress the \"Auto Refresh\" checkbox to enable/disable the auto refresh feature. When selected, live data will update automatically. When deselected, press \"Refresh\" to manually update the values.\n\nIf the device is connected to a module, view the IV plot for real time IV curves.\n\nFor information on the \"Reset\" and \"Normalize\" Performance Index buttons, please reference the\n");
            helpBox.appendLink("Configuration and Normalization Guide", cfgNormGuideURL);
            helpBox.appendBoldText("\n\nPress the \"Export IV Curve\" button to export the IV points from the most recent IV curve.");

            helpBox.scrollToTop();
            helpBox.ShowDialog();
        }

        private void buttonCfgRefresh_Click(object sender, EventArgs e)
        {
            // Reloads the settings saved on the device into the configuration view, replacing
            // whatever is shown now.
            loadDeviceConfiguration();
        }

        /// <summary>
        /// The values are stored by register address. Baud rate and data format are written as
        /// combo box indexes, not as actual rates or formats.
        /// </summary>
        private async void buttonApply_Click(object sender, EventArgs e)
        {
            tabControlMain.Enabled = false;
            buttonApplyMb.Enabled = false;
            
            ModbusEventArgs mea = new ModbusEventArgs();
            mea.dataValuesToUpdate = new Dictionary<int, float>();
            mea.dataValuesToUpdate.Add((int)RDE300iRegisters.RegisterAddress.RTU_Address, (int)updateModbusAddress.Value);
            mea.dataValuesToUpdate.Add((int)RDE300iRegisters.RegisterAddress.RTU_BaudRate, updateBaudRateCB.SelectedIndex);
            mea.dataValuesToUpdate.Add((int)RDE300iRegisters.RegisterAddress.RTU_Data_Format, updateDataFormatCB.SelectedIndex);

            labelCommSettingsStatus.Text = "Updating COM Settings...";
            if (updateModbus != null)
            {
                // updateModbus is awaited only when it is set. Success is then judged only by
                // whether the form is still Connected afterwards.
                await updateModbus(mea);
            }

            if (!Connected)
            {
                labelCommSettingsStatus.Text = "Error updating Modbus Settings";
            }
            else
            {
                labelCommSettingsStatus.Text = "Settings successfully updated!";
            }

            // In either outcome, the "current" controls on both panels are set to the new values,
            // so later connection attempts that read cbBaudRateCurrent and cbDataFormat use them.
            currentModbusAddress.Value = (int)updateModbusAddress.Value;
            currentBaudRateCB.SelectedIndex = updateBaudRateCB.SelectedIndex;
            currentDataFormatCB.SelectedIndex = updateDataFormatCB.SelectedIndex;
            nudModbusAddressCurrent.Value = (int)updateModbusAddress.Value;
            cbBaudRateCurrent.SelectedIndex = updateBaudRateCB.SelectedIndex;
            cbDataFormat.SelectedIndex = updateDataFormatCB.SelectedIndex;

            tabControlMain.Enabled = true;
            buttonApplyMb.Enabled = true;
        }
        /// <summary>
        /// This handler and the next two clear the status text as soon as the user touches a new
        /// setting, so an old result message does not stay on screen.
        /// </summary>
        private void updateModbusAddress_Click(object sender, EventArgs e)
        {
            labelCommSettingsStatus.Text = "";
        }

        private void updateBaudRateCB_Click(object sender, EventArgs e)
        {
            labelCommSettingsStatus.Text = "";
        }

        private void updateDataFormatCB_Click(object sender, EventArgs e)
        {
            labelCommSettingsStatus.Text = "";
        }

        private void buttonFlashDump_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// On OK, every value cell of the module grid is parsed, and the values are sent as one
        /// block only if all of them parse.
        /// </summary>
        private void buttonModSave_Click(object sender, EventArgs e)
        {
            DialogResult action = FenmelinMessageBox.Show(
                "Note: Saving new module parameters may invalidate previous Performance Index normalization.\n\n" +
                "  - If the system has already been normalized for PI, you should either:\n" +
                "     - Repeat the normalization process, or\n" +
                "     - Cancel this step to keep the existing normalization.\n\n" +
                " - If the system has not yet been normalized for PI, no action is needed.",
                "Saving Module Parameters", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            // Cancel returns before any control is disabled, so there is nothing to restore.
            if (action == DialogResult.Cancel)
                return;

            tabControlMain.Enabled = false;
            buttonModSave.Enabled = false;

            DataEventArgs dea = new DataEventArgs();
            float[] writeBuffer = new float[dataGridViewModule.Rows.Count];

            bool parseError = false;
            System.Text.StringBuilder msgbuf = new System.Text.StringBuilder();

            for (int i = 0; i < dataGridViewModule.Rows.Count; i++)
            {
                try
                {
                    // Parsing uses the current culture. A null cell throws when ToString is
                    // called, and the bare catch counts it as invalid too.
                    writeBuffer[i] = float.Parse(dataGridViewModule.Rows[i].Cells[1].Value.ToString());
                }
                catch
                {
                    parseError = true;
                    // The row's name from column 0 is collected, so a single message can list
                    // every bad row. For example, rows "A"=1.5 and "B"="x" report only B.
                    msgbuf.AppendLine(dataGridViewModule.Rows[i].Cells[0].Value.ToString());
                }
            }

            if (parseError)
            {
                FenmelinMessageBox.Show(string.Format("Invalid values for: \n\n{0}",  msgbuf), "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Row i goes to index i of writeBuffer, and the buffer is handed over with
                // IrradianceRef as the start register. When any row fails, nothing is sent.
                dea.startRegister = (ushort)RDE300iRegisters.RegisterAddress.IrradianceRef;
                dea.writeBuffer = writeBuffer;
                UpdateModuleCalibration?.Invoke(null, dea);
            }

            tabControlMain.Enabled = true;
            buttonModSave.Enabled = true;
        }

        /// <summary>
        /// Adds one panel for every node below root, recursing into branches that have children.
        /// All panels go into the same parent, at every depth.
        /// </summary>
        private void attachAuxTreeNodePanels(Control parent, AuxTreeNode root, int level)
        {
            // Only the top level starts the container afresh; a branch's children are added to it.
            if (level == 0)
            {
                // The container is cleared and its height set to zero only at the top call, so
                // panels added by recursive calls build on the same running height.
                RemoveControlChildren(parent);
                parent.Height = 0;
            }

            AuxTreePanel levelPanel;
            // children is a list of lists, and both levels are walked from last to first.
            for (int i = root.children.Count - 1; i >= 0; i--)
            {
                for (int j = root.children[i].Count - 1; j >= 0; j--)
                {
                    AuxTreeNode branch = root.children[i][j];
                    levelPanel = new AuxTreePanel();
                    levelPanel.Visible = true;
                    levelPanel.Enabled = true;
                    // The node is stored in Tag because auxTree_Paint reads it from there when the
                    // panel is drawn.
                    levelPanel.Tag = branch;
                    levelPanel.TreePaint += new AuxTreePanel.TreePaintEventHandler(auxTree_Paint);
                    levelPanel.Dock = DockStyle.Top;
                    levelPanel.Height = 130;
                    levelPanel.BorderStyle = BorderStyle.Fixed3D;
                    parent.Controls.Add(levelPanel);
                    levelPanel.paintTree(auxTree);
                    // The height grows by 130 for each panel. For example, four nodes give 520.
                    parent.Height += 130;
                    if (branch.children != null && branch.children.Count > 0)
                    {
                        attachAuxTreeNodePanels(parent, branch, level + 1);
                    }
                }
            }
            // If the stacked panels are shorter than MinimumSize, the container is raised to
            // MinimumSize.Height.
            parent.Height = parent.Height > parent.MinimumSize.Height ? parent.Height : parent.MinimumSize.Height;
        }
        private void RemoveControlChildren(Control parent)
        {
            parent.Controls.Clear();
        }
        /// <summary>
        /// Draws one node inside its 130-pixel panel. stepCnt stays 0, so all positions are offsets
        /// from this panel's own top-left corner.
        /// </summary>
        private void auxTree_Paint(object sender, TreeEventArgs e)
        {
            int stepCnt = 0;
            AuxTreePanel myPanel = (AuxTreePanel)sender;
            Rectangle treePanelRectangle = myPanel.ClientRectangle;
            // The fallback font is used only when the tree has no font, and it is disposed at the
            // end of each paint.
            Font defaultFont = new Font("Arial", 12, FontStyle.Regular);

            e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Window, treePanelRectangle);
            AuxTreeNode auxTreeNode = (AuxTreeNode)myPanel.Tag;

            // Layout: the title at 10,50; the 18x18 state icon at 110,50; the 100x100 device image
            // at 130,5; the info text at 240,22; and the event text at 10,105, which keeps every
            // item within the panel's height.
            Rectangle nodeTitlePos = new Rectangle(new Point(treePanelRectangle.Left + 10, treePanelRectangle.Top + 50 + stepCnt * 130), auxTreeNode.nodeTitleSize);
            Rectangle stateImagePos = new Rectangle(new Point(treePanelRectangle.Left + 110, treePanelRectangle.Top + 50 + stepCnt * 130), new Size(18,18));
            Rectangle nodeImagePos = new Rectangle(new Point(treePanelRectangle.Left + 130, treePanelRectangle.Top + 5 + stepCnt * 130), new Size(100,100));
            Rectangle nodeInfoPos = new Rectangle(new Point(treePanelRectangle.Left + 240, treePanelRectangle.Top + 22 + stepCnt * 130), auxTreeNode.nodeInfoSize);
            Rectangle nodeEventPos = new Rectangle(new Point(treePanelRectangle.Left + 10, treePanelRectangle.Top + 105 + stepCnt * 130), auxTreeNode.nodeEventSize);

            e.Graphics.DrawString(auxTreeNode.nodeTitle, e.tree.font ?? defaultFont, System.Drawing.SystemBrushes.WindowText, nodeTitlePos);
            // The device image is chosen by casting nodeDevice to an index into mainImages, and
            // the state image by stateImageIndex into stateImages.
            e.Graphics.DrawImage(e.tree.mainImages.Images[(int)auxTreeNode.nodeDevice], nodeImagePos);
            e.Graphics.DrawImage(e.tree.stateImages.Images[auxTreeNode.stateImageIndex], stateImagePos);
            e.Graphics.DrawString(auxTreeNode.nodeInfo, e.tree.font ?? defaultFont, System.Drawing.SystemBrushes.WindowText, nodeInfoPos);
            e.Graphics.DrawString(auxTreeNode.nodeEvent, e.tree.font ?? defaultFont, System.Drawing.SystemBrushes.WindowText, nodeEventPos);
            defaultFont.Dispose();

        }
        /// <summary>
        /// Must be called before attachAuxTreeNodePanels. It returns the scroll offset, which the
        /// caller passes to EndAuxTreeUpdate after the rebuild.
        /// </summary>
        private int BeginAuxTreeUpdate()
        {
            int scrlPos = panelAuxNetworkScroll.VerticalScroll.Value;
            BeginControlUpdate(panelAuxNetwork);
            // AutoScroll is switched off while the panels are replaced and is switched on again in
            // EndAuxTreeUpdate.
            panelAuxNetwork.AutoScroll = false;
            panelAuxNetwork.Visible = true;
            panelAuxNetwork.Enabled = true;
            return scrlPos;
        }
        private void EndAuxTreeUpdate(int scrollPos)
        {
            // The old offset is restored to panelAuxNetworkScroll, the container that scrolls (panelAuxNetwork
            // grows to its content), then scrolling is re-enabled and redraw resumes.
            panelAuxNetworkScroll.VerticalScroll.Value = scrollPos;
            panelAuxNetwork.AutoScroll = true;
            RDE300i_ConfigMgr_Main.EndControlUpdate(panelAuxNetwork);
        }

        /// <summary>
        /// The event is raised first, and its handlers run during Invoke before the grid of the
        /// selected tab is redrawn.
        /// </summary>
        private void buttonModRefresh_Click(object sender, EventArgs e)
        {
            ReadModuleCalibration?.Invoke(this, new EventArgs());
            displayModuleCalibrationData(tabControlMain.TabPages[tabControlMain.SelectedIndex]);
        }

        private async void RDE300i_ConfigMgr_Main_Load(object sender, EventArgs e)
        {
            //check SFR number
            sfrInfoList = new List<SoftwareUpdateInfo>();
            // The order of the list matters: index 0 is the firmware entry and index 1 is the
            // Configuration Manager entry, which is the one read below. Both entries get the same
            // info URL.
            sfrInfoList.Add(new SoftwareUpdateInfo(SfrPrefixes.FW_));
            sfrInfoList.Add(new SoftwareUpdateInfo(SfrPrefixes.CM_));
            sfrInfoList[0].URL = fwInfoUrl;
            sfrInfoList[0].SfrName = "RDE300i Firmware";
            sfrInfoList[1].URL = fwInfoUrl;
            sfrInfoList[1].SfrName = "RDE300i Configuration Manager";
            // The call is awaited, so the check below sees the entries as filled in by the
            // presenter. webInfoObtained is a static flag on SoftwareUpdateInfo.
            await presenter.GetSoftwareInfo(sfrInfoList);
            if(SoftwareUpdateInfo.webInfoObtained)
            {
                // Checked only when the web information was obtained. Both version strings are
                // parsed as floats under the current culture, and list index 1 is the
                // Configuration Manager entry. A program version that is no number (a file
                // version not of four parts) offers no update.
                if(float.TryParse(_cfgMgrVersion, out var cfgMgrVersion) && cfgMgrVersion < float.Parse(sfrInfoList[1].ReleaseRev))
                {
                    FenmelinMessageBox.Show("RDE300i Configuration Manager update available.\n\nNavigate to the \"Support\" tab for more information.", "Config Manager Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// The box is kept in the dataHelpBox field, and the presenter is told which data to show
        /// before the first update.
        /// </summary>
        private void buttonAuxComStatus_Click(object sender, EventArgs e)
        {
            dataHelpBox = new FenmelinHelpBox("Aux COM Status");
            
            presenter.setDataHelpBoxActionAuxErrCnt();
            dataHelpBoxTim.Interval = 1000;
            // The tick handler is called once directly, so the box has content before the first
            // timer tick at the 1000 ms interval.
            DataHelpBoxTim_Tick(dataHelpBox, e);
            dataHelpBox.ShowDialog();
            // ShowDialog blocks, so the shared timer is stopped only after the user closes the
            // box.
            dataHelpBoxTim.Stop();
        }

        private async void buttonEraseExtFlash_Click(object sender, EventArgs e)
        {
            tabControlMain.Enabled = false;
            // The erase is started but not awaited yet, so the progress bar can move while it
            // runs.
            Task eraseTask = presenter.EraseExtFlash(10000);
            int delayMs = 10000;
            int delayS = delayMs / 1000;
            ProgBar progbar = new ProgBar();

            progbar.setHeaderLabel("RDE300i Flash Erase");
            progbar.setMax(delayS * 5); // divisions per 200ms per second over 10s
            LabelUpdating.Visible = true;
            progbar.StartPosition = FormStartPosition.Manual;
            // The progress window is centred horizontally on the form, 60 pixels below the form's
            // top edge.
            progbar.Location = new System.Drawing.Point(this.Width / 2 - progbar.Width / 2, this.Bounds.Top + 60);
            progbar.Show();

            for (int i = 0; i < delayS * 5; i++)
            {
                progbar.increment();
                await Task.Delay(200);
            }

            // Awaiting after the 50 steps of 200 ms, about 10 s, still waits for the erase to
            // finish if it is still running.
            await eraseTask;

            LabelUpdating.Visible = false;
            progbar.setMax(progbar.Max);
            progbar.Close();
            tabControlMain.Enabled = true;
        }

        /// <summary>
        /// Sets all normalization factors back to 1.0 and then erases external flash. The result is
        /// kept in valid, which is combined with &amp;= at each step.
        /// </summary>
        private async void buttonPerfIdxRst_Click(object sender, EventArgs e)
        {
            bool valid = true;
            // Auto refresh and connection updates are paused until the end of the handler, and are
            // resumed in the reverse order.
            autoUpdateValues.Stop();
            tabControlMain.Enabled = false;
            IgnoreConnectionUpdates?.Invoke(this, true);
            int numFwrs = NumRDE300iFollowers;
            int delayMs = 2000;
            int delayS = delayMs / 1000;
            ProgBar progbar = new ProgBar();

            progbar.setHeaderLabel("RDE300i Performance Index Reset");
            // The bar gets 2000/1000 × 5 + 2 = 12 steps: one after the leader write, one after the
            // follower write, and ten during the erase.
            progbar.setMax(delayS * 5 + 2); // divisions per 200ms per second over 2s
            LabelUpdating.Visible = true;
            progbar.StartPosition = FormStartPosition.Manual;
            progbar.Location = new System.Drawing.Point(this.Width / 2 - progbar.Width / 2, this.Bounds.Top + 60);
            progbar.Show();

            // The leader's two factors are written first.
            valid &= presenter.setLeaderNormFtor(1.0f, 1.0f);
            progbar.increment();
            if (NumRDE300iFollowers > 0 || NumMars > 0)
            {
                // The follower list holds two factors per follower. For example, 3 followers give
                // six 1.0 values. The call is also made when only NumMars is above zero.
                valid &= await presenter.setFollowerNormFtor(NumRDE300iFollowers, Enumerable.Repeat<float>(1.0f, numFwrs * 2).ToList(), (NumMars > 0));
            }
            progbar.increment();
            if (valid)
            {
                // The flash is erased only if every normalization write succeeded. Its result is
                // also combined into valid.
                Task<bool> eraseTask = presenter.EraseExtFlash(delayMs);
                for (int i = 0; i < delayS * 5; i++)
                {
                    progbar.increment();
                    await Task.Delay(200);
                }
                valid &= await eraseTask;
            }

            LabelUpdating.Visible = false;
            progbar.setMax(progbar.Max);
            progbar.Close();
            if (valid)
            {
                FenmelinMessageBox.Show(
                    "Reset Successful!",
                    "Performance Index Reset", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // normRstActivated is set only after a fully successful reset.
                normRstActivated = true;
            }
            else
            {
                // The failure text depends on whether NumMars is above zero.
                FenmelinMessageBox.Show(
                    NumMars > 0 ? "Reset Failed.\nEnsure connections to Aux Devices are stable. Reset will fail if Mars has not finished booting up which takes 2-5 minutes." :
                    "Reset Failed.\nEnsure connection to follower unit is stable. Please try again.", 
                    "Performance Index Reset", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            tabControlMain.Enabled = true;
            IgnoreConnectionUpdates?.Invoke(this, false);
            autoUpdateValues.Start();
        }
        /// <summary>
        /// The button is disabled while the check runs, so a second click cannot start another
        /// check at the same time.
        /// </summary>
        private async void buttonChkFwrUpdate_Click(object sender, EventArgs e)
        {
            buttonChkFwrUpdate.Enabled = false;
            await CheckSoftwareUpdates();
            buttonChkFwrUpdate.Enabled = true;
        }

        private void buttonDefaultSettingsReset_Click(object sender, EventArgs e)
        {
            DialogResult action = FenmelinMessageBox.Show("Are you sure you want to reset to default settings? This will erase your current configuration.",
                "Reset to Default Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (action == DialogResult.Yes)
            {
                // The presenter reports whether the reset succeeded. The form's connection
                // controls are updated only on success.
                bool success = presenter.ResetToDefaultSettings();
                FenmelinMessageBox.Show(success ? "Default settings restored!" : "Default settings reset failed.",
                    "Reset to Default Settings", MessageBoxButtons.OK, success ? MessageBoxIcon.Information : MessageBoxIcon.Error);

                //update modbus
                if (success)
                {
                    // Both groups of controls are set from ModbusAddress, BaudRate and DataFormat.
                    // The combo boxes are set through SelectedValue here, not through
                    // SelectedIndex as in buttonApply_Click.
                    currentModbusAddress.Value = ModbusAddress;
                    currentBaudRateCB.SelectedValue = BaudRate;
                    currentDataFormatCB.SelectedValue = DataFormat;
                    nudModbusAddressCurrent.Value = ModbusAddress;
                    cbBaudRateCurrent.SelectedValue = BaudRate;
                    cbDataFormat.SelectedValue = DataFormat;
                }
            }
        }

        private void supportHelpBtn_Click(object sender, EventArgs e)
        {
            FenmelinHelpBox helpBox = new FenmelinHelpBox("Support");

            // The link sits between two text blocks, so the sentence reads around it.
            helpBox.appendBoldText("If requested by Fenmelin, press the support file button to download information from RDE300i to your device.\n\nFor firmware update support, please visit our\n");
            helpBox.appendLink("Updating RDE300i Firmware", fwUpdateSupportLink);
            helpBox.appendBoldText("webpage and scroll to the \"Troubleshooting & Recovery Procedure\" section.\n\nPress the View button to observe the real-time event code queue. This tool is useful to the Fenmelin support team when diagnosing issues with RDE300i.\n\nPress the Check for Software Updates button to see if there are new software updates for RDE300i.\n\nPress the Default Settings Reset button to restore factory settingson your unit.");

            helpBox.scrollToTop();
            helpBox.ShowDialog();
        }

        /// <summary>
        /// The event queue viewer opens only while the form is Connected. Otherwise a warning is
        /// shown and nothing else happens.
        /// </summary>
        private void buttonEventLog_Click(object sender, EventArgs e)
        {
            if (Connected)
            {
                EventCodeForm = new EventQueueViewer("Real-time Event Code Queue");
                // The viewer gets dataHelpBoxTimerCtrl, so it can start and stop the shared timer
                // itself.
                EventCodeForm.runCtrlHandler = new Action<bool>(dataHelpBoxTimerCtrl);
                // event codes
                string[,] legend = {
                    { "0", "Normal"},
                    { "1", "Check device power" },
                    { "2", "Hardware error" },
                    { "3", "Check RTD" },
                    { "4", "Check Aux devices" },
                    { "5", "High module current/voltage" },
                    { "6", "High string current/voltage" },
                    { "7", "Sweep timeout" },
                    { "8", "Internal comm error" },
                    { "9", "Internal comm corruption error" },
                    { "100", "PV module not detected" },
                    { "101", "Skipping sweep for cooling. High power & temperature" },
                    { "300", "No communication" } };
                EventCodeForm.createEventCodeLegned(legend);
                EventCodeForm.createEventTable();
                presenter.setEventQueueViewHandler();
                // A 200 ms interval refreshes the queue faster than the 1000 ms used by the Aux
                // COM status box. The tick handler is called once directly so the viewer starts
                // filled.
                dataHelpBoxTim.Interval = 200;
                DataHelpBoxTim_Tick(EventCodeForm, e);
                EventCodeForm.ShowDialog();
                dataHelpBoxTim.Stop();
                // A form shown with ShowDialog is hidden on close, not disposed, so it is disposed
                // here after the timer has stopped.
                if (EventCodeForm != null)
                    EventCodeForm.Dispose();
            }
            else
            {
                FenmelinMessageBox.Show("You must be connected to RDE300i to view the Event Queue.",
                    "Support", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Lets a dialog start or stop the shared dataHelpBoxTim at whatever interval the opening
        /// handler set.
        /// </summary>
        private void dataHelpBoxTimerCtrl(bool run)
        {
            if (run)
                dataHelpBoxTim.Start();
            else
                dataHelpBoxTim.Stop();
        }
    }
}

/*
 * Shows the unit's advanced configuration options in a two-column grid, with each option's
 * description in column 0 and its value cell in column 1, and writes edits back into the
 * ConfigOptions object held in each value cell's Tag. The constructor builds the rows from the
 * static RDE300i_Config.Options list, first applying pending entries from the shared ConfigUpdates
 * dictionary, then fills the value cells and moves the Help button and instructions below the
 * grid. Grid events copy each edit into its option and track cells whose option reports invalid in
 * invalidCells, and closing is cancelled while that set is non-empty. The Help button opens a help
 * box with two tables built in code.
 */
using Fenmelin;
using RDE300i_ConfigMgr.Configurations;
using Fenmelin.RDE300i_Library;
using Fenmelin.UI_Library;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RDE300i_ConfigMgr
{
    public partial class ConfigureOptionsDialog : Form
    {
        /// <summary>
        /// Pending values keyed by register address cast to int. The field holds the caller's own
        /// dictionary object, so the caller sees the same instance.
        /// </summary>
        public Dictionary<int, float> ConfigUpdates;
        /// <summary>
        /// The config passed to the constructor, kept so the cancel handler can rebuild the grid
        /// from it.
        /// </summary>
        private RDE300i_Config config;
        /// <summary>
        /// When true, options marked ReadOnly stay editable and are painted normally instead of
        /// grayed out.
        /// </summary>
        private bool displayEngineering;
        /// <summary>
        /// Cells whose option reported Valid as false after its last edit. The set holds cell
        /// references, so cells from a rebuilt grid never match old entries.
        /// </summary>
        private HashSet<DataGridViewCell> invalidCells = new HashSet<DataGridViewCell>();

        public ConfigureOptionsDialog(RDE300i_Config configToDisplay,
                                      Dictionary<int, float> ConfigUpdates,
                                      bool displayEngineering)
        {
            // The grid and labels must exist before setupConfigUI fills and positions them.
            InitializeComponent();
            this.displayEngineering = displayEngineering;
            config = configToDisplay;
            this.ConfigUpdates = ConfigUpdates;
            // Hidden before the values are loaded; loading them still raises CellValueChanged,
            // which shows this box again, and the Shown handler hides it once more.
            textBoxInstructions.Visible = false;
            setupConfigUI(configToDisplay);
        }

        /// <summary>
        /// Rebuilds every grid row from RDE300i_Config.Options and sizes the grid to fit them, so
        /// no scrollbar is needed. Rows get their values later from loadCurrentOptions.
        /// </summary>
        private void buildOptionTable(RDE300i_Config configToDisplay)
        {
            // Descriptions in column 0 are display-only; only column 1 can be edited.
            dataGridViewConfigOptions.Columns[0].ReadOnly = true;

            // Clearing first lets the cancel handler call this again without duplicating rows.
            dataGridViewConfigOptions.Rows.Clear();
            // Rows are added by hand below, which a data-bound grid does not allow.
            dataGridViewConfigOptions.DataSource = null;
            dataGridViewConfigOptions.Visible = true;
            // Starts at header height plus 20 and grows by each row's height. With the 53-pixel
            // row template and three options the grid ends at header height + 20 + 159.
            dataGridViewConfigOptions.Height = dataGridViewConfigOptions.ColumnHeadersHeight + 20;

            // The rows come from the static option list, not from configToDisplay itself. A null
            // or empty list hides the grid.
            if (configToDisplay != null && RDE300i_Config.Options != null && RDE300i_Config.Options.Count > 0)
            {
                dataGridViewConfigOptions.Visible = true;
                foreach (ConfigOptions cOption in RDE300i_Config.Options)
                {
                    DataGridViewCell cell = cOption.CreateConfigOptionCell();

                    //override unit's option if necessary
                    if (ConfigUpdates.ContainsKey((int)cOption.Register))
                    {
                        // A pending update replaces the option's value only when it differs from
                        // that value as converted by getModbusResult. Keys are register addresses
                        // cast to int. loadCurrentOptions then shows it in the cell.
                        if (ConfigUpdates[(int)cOption.Register] != cOption.getModbusResult(cOption.Value))
                        {
                            // The update goes through the config object rather than into the cell;
                            // loadCurrentOptions later reads the option's Value to fill the cell.
                            configToDisplay.updateConfigValue((int)cOption.Register, ConfigUpdates[(int)cOption.Register]);
                        }
                    }

                    DataGridViewTextBoxCell descriptionCell = new DataGridViewTextBoxCell();
                    descriptionCell.ValueType = typeof(String);
                    descriptionCell.Value = cOption.Description;
                    // The row gets its cells before it joins the grid: Mono's cell indexer
                    // inserts a cell instead of replacing it.
                    DataGridViewRow newRow = (DataGridViewRow)dataGridViewConfigOptions.RowTemplate.Clone();
                    newRow.Cells.AddRange(descriptionCell, cell);
                    int row = dataGridViewConfigOptions.Rows.Add(newRow);
                    // Read-only options can still be edited when the engineering display is on.
                    // The paint handler applies the same rule again on every repaint.
                    dataGridViewConfigOptions[1, row].ReadOnly = !this.displayEngineering && cOption.ReadOnly;
                    descriptionCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    // Cloned rows take the template's 53-pixel height unless the template changes.
                    dataGridViewConfigOptions.Height += dataGridViewConfigOptions.Rows[row].Height;
                }
            }
            else
            {
                dataGridViewConfigOptions.Visible = false;
            }
        }

        /// <summary>
        /// Fills every column-1 cell from its option's Value, converted by getComponentValue. Each
        /// cell's Tag must hold a ConfigOptions; any other Tag makes the cast throw. Each
        /// assignment also raises CellValueChanged.
        /// </summary>
        private void loadCurrentOptions()
        {
            DataGridViewCell cell;
            ConfigOptions cOption;
            int i = 0;

            for (i = 0; i < dataGridViewConfigOptions.Rows.Count; i++)
            {
                cell = dataGridViewConfigOptions[1, i];
                cOption = (ConfigOptions)cell.Tag;

                cell.Value = cOption.getComponentValue(cOption.Value);
            }
        }

        private DataGridViewTextBoxCell createTextBoxCell(string text)
        {
            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            cell.ValueType = typeof(String);
            cell.Value = text;

            return cell;
        }

        /// <summary>
        /// Swaps the grid for the "Updating..." label. The rows are cleared, so setupConfigUI is
        /// needed to show options again.
        /// </summary>
        private void setupUpdatingUI()
        {
            dataGridViewConfigOptions.Rows.Clear();
            dataGridViewConfigOptions.Visible = false;
            LabelUpdating.Visible = true;
            LabelUpdating.BringToFront();
        }

        /// <summary>
        /// The order matters: the grid has its final height only after buildOptionTable, and the
        /// Help button and instructions are placed from that height, button 10 pixels below the
        /// grid and instructions 20 below the button.
        /// </summary>
        private void setupConfigUI(RDE300i_Config configToDisplay)
        {
            buildOptionTable(configToDisplay);
            buttonAdvHelp.Location = new System.Drawing.Point(buttonAdvHelp.Location.X,
                   dataGridViewConfigOptions.Bottom + 10);
            textBoxInstructions.Location = new System.Drawing.Point(textBoxInstructions.Location.X,
                   buttonAdvHelp.Bottom + 20);
            // Runs after the rows exist, because it walks the grid's rows.
            loadCurrentOptions();
        }

        /// <summary>
        /// Rebuilds every row from the stored config, dropping edits that are still only in the
        /// grid, and the invalid marks of the dropped cells.
        /// </summary>
        private void buttonCancelConfigChanges_Click(object sender, EventArgs e)
        {
            //cancel the changes  in "Configurations" Tab
            invalidCells.Clear();
            // Rows are rebuilt from whatever each tagged option now holds in Value, and
            // ConfigUpdates entries are checked again.
            setupConfigUI(config);
        }

        /// <summary>
        /// Paints column-1 data cells by hand: read-only options get gray colors and checkboxes get
        /// an inactive box. Header cells (row index -1) and column 0 fall through to default
        /// painting.
        /// </summary>
        private void dataGridViewConfigOptions_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            //Setting up the look of the cells
            if (e.RowIndex >= 0 && e.ColumnIndex == 1)
            {
                DataGridView dgv = (DataGridView)sender;
                ConfigOptions cOption = ((ConfigOptions)dgv[e.ColumnIndex, e.RowIndex].Tag);
                // ReadOnly is set again on every paint, so a change to the option's ReadOnly flag
                // shows up on the next repaint.
                dgv[e.ColumnIndex, e.RowIndex].ReadOnly = cOption.ReadOnly && !this.displayEngineering;
                dgv[e.ColumnIndex, e.RowIndex].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                //"gray out" value
                if (cOption.ReadOnly && !this.displayEngineering)
                {
                    dgv[e.ColumnIndex, e.RowIndex].Style.BackColor = System.Drawing.Color.LightGray;
                    dgv[e.ColumnIndex, e.RowIndex].Style.ForeColor = System.Drawing.Color.DarkGray;
                }

                if (dgv[e.ColumnIndex, e.RowIndex] is DataGridViewCheckBoxCell)
                {
                    //Check to see if cell is Read-Only. if it is, then draw a gray checkbox
                    ButtonState readOnly = (cOption.ReadOnly && !displayEngineering ? ButtonState.Inactive : ButtonState.Normal);

                    e.PaintBackground(e.CellBounds, true);
                    // The box is inset 5 pixels on each side; a 300-wide, 53-high cell gets a box
                    // of 290 by 43. Convert.ToBoolean turns a null value into false, so an empty
                    // cell draws unchecked.
                    ControlPaint.DrawCheckBox(e.Graphics,
                             e.CellBounds.X + 5,
                             e.CellBounds.Y + 5,
                             e.CellBounds.Width - 10,
                             e.CellBounds.Height - 10,
                             Convert.ToBoolean(dgv[e.ColumnIndex, e.RowIndex].Value) ? ButtonState.Checked | readOnly : readOnly);
                    // Setting Handled stops the grid from drawing its own checkbox over the custom
                    // one.
                    e.Handled = true;
                }
                else if (dgv[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxCell)
                {
                    e.PaintBackground(e.CellBounds, true);
                    // Only background and content are drawn; because Handled is set, the grid
                    // skips its border, focus and error-icon parts for these cells.
                    e.PaintContent(e.CellBounds);
                    e.Handled = true;
                }
            }

            // Runs on every paint event for any cell, so no cell ever stays shown as selected.
            dataGridViewConfigOptions.ClearSelection();
        }

        /// <summary>
        /// Queued with BeginInvoke from the combo-box branch of CellValueChanged, so the edit ends
        /// after that event has returned rather than inside it.
        /// </summary>
        private void EndCbEdit()
        {
            dataGridViewConfigOptions.EndEdit();
        }

        /// <summary>
        /// Handles column-1 checkbox and combo-box changes, which CurrentCellDirtyStateChanged
        /// commits at once; text cells are handled in CellLeave. The new value is copied as a
        /// string into the cell's option, and invalidCells is updated from the option's Valid flag.
        /// </summary>
        private void dataGridViewConfigOptions_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == 1)
            {
                DataGridView dgv = (DataGridView)sender;
                if (dgv[e.ColumnIndex, e.RowIndex] is DataGridViewCheckBoxCell)
                {
                    DataGridViewCheckBoxCell cb = (DataGridViewCheckBoxCell)dgv[e.ColumnIndex, e.RowIndex];
                    ConfigOptions cOption = (ConfigOptions)cb.Tag;
                    // A checkbox value becomes the option's Value as text, such as "True" or
                    // "False" for a bool.
                    cOption.Value = dgv[e.ColumnIndex, e.RowIndex].Value.ToString();
                    ValidateCellOption(cOption.Valid, e);
                }

                else if (dgv[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxCell)
                {
                    DataGridViewComboBoxCell cb = (DataGridViewComboBoxCell)dgv[e.ColumnIndex, e.RowIndex];
                    ConfigOptions cOption = (ConfigOptions)cb.Tag;

                    bool updateOption = true;
                    // Rejects the Pmax-related choices for the mini-sweep register when pnSuffix
                    // is 2, the case the message calls a standalone unit.
                    if (cOption.Register == RDE300iRegisters.RegisterAddress.MINIPMAX_OR_SCENE9_SLOW &&
                        (cb.Value.ToString() == "Pmax" || cb.Value.ToString() == "Enabled" || cb.Value.ToString() == "Enabled (Measured Voc)") &&
                        RDE300i_Config.pnSuffix == 2)
                    {

                        FenmelinMessageBox.Show("Pmax sweeps can not be executed on a standalone unit. Please select either \"Isc/Voc\" or \"Disabled\" for the Mini Sweeps option",
                            "Invalid Selection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The handler is detached while the old value is written back, so the
                        // revert does not re-enter this method and show the message again.
                        dgv.CellValueChanged -= new DataGridViewCellEventHandler(dataGridViewConfigOptions_CellValueChanged);
                        cb.Value = cOption.Value;
                        dgv.CellValueChanged += new DataGridViewCellEventHandler(dataGridViewConfigOptions_CellValueChanged);
                        updateOption = false;
                    }


                    // BeginInvoke needs a window handle. Values set by loadCurrentOptions from the
                    // constructor reach this point before the handle exists, and there the
                    // deferred EndEdit is skipped.
                    if (this.IsHandleCreated)
                    {
                        this.BeginInvoke(new MethodInvoker(EndCbEdit));
                    }
                    if (updateOption)
                    {
                        cOption.Value = cb.Value.ToString();
                        ValidateCellOption(cOption.Valid, e);
                    }
                }

                // Shown after any column-1 change, including a rejected one.
                textBoxInstructions.Visible = true;
            }
        }

        /// <summary>
        /// Commits a checkbox or combo change as soon as it makes the cell dirty, so
        /// CellValueChanged fires right away instead of when the cell is left.
        /// </summary>
        private void dataGridViewConfigOptions_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.IsCurrentCellDirty)
            {
                //for CheckBoxCells: Forcing a commit. This fires CellValueChanged
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Builds a modal help box, scaled to 2.0 times its width and 1.4 times its height, with
        /// explanatory text and two tables.
        /// </summary>
        private void buttonAdvHelp_Click(object sender, EventArgs e)
        {
            FenmelinHelpBox hBox = new FenmelinHelpBox("Advanced Settings Help");
            hBox.ScaleWidth(2.0f);
            hBox.ScaleHeight(1.4f);

            hBox.appendBoldText("The Advanced configuration settings control details of how IV sweeps are performed and reported, as follows:\n\n");
            addSettingsExplanationTable(hBox);

            hBox.appendBoldText("These settings should be set according to the user’s application.\n\n");

            hBox.appendBoldText("Some popular applications for RDE300i are soiling, irradiance, and IV curve measurement. For these applications, we recommend using settings as shown in the table below:\n\n");
            addRecommendedSettingsTable(hBox);

            hBox.appendBoldText("For user readout of IV curve data via Modbus registers, the RDE300i should be configured as Solo or Leader. If RDE300i is configured as Solo, external triggering is optional. If RDE300i is configured as Leader, external triggering must be disabled.\n\n");

            hBox.appendBoldText("Contact Fenmelin for more information.\n\n");

            hBox.scrollToTop();
            hBox.StartPosition = FormStartPosition.CenterScreen;
            hBox.ShowDialog();
        }

        /// <summary>
        /// Builds a three-column table of parameters, their possible values and explanations. A
        /// parameter's name appears only on its first value row, and the rows below it with an
        /// empty name hold its other values.
        /// </summary>
        private void addSettingsExplanationTable(FenmelinHelpBox hBox)
        {
            int ind = 0;

            DataGridView table = new DataGridView();
            table.Font = new System.Drawing.Font("Sans Serif", 13);

            table.EnableHeadersVisualStyles = false;
            table.AllowUserToResizeColumns = table.AllowUserToResizeRows = false;
            // Disabled so the table is display-only inside the help box.
            table.Enabled = false;
            table.ScrollBars = ScrollBars.None;
            table.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            table.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            table.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // The header is one font line tall plus 9 pixels of padding.
            table.ColumnHeadersHeight = table.ColumnHeadersDefaultCellStyle.Font.Height + 9;
            table.DefaultCellStyle.Alignment = table.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            table.Columns.Add("Parameter", "Parameter");
            table.Columns[0].Width = 250;

            table.Columns.Add("Value", "Value");
            table.Columns[1].Width = 120;

            table.Columns.Add("Explanation", "Explanation");
            table.Columns[2].Width = 600;

            // 250 + 120 + 600 gives a table 970 pixels wide, with no scrollbars.
            table.Width = table.Columns[0].Width + table.Columns[1].Width + table.Columns[2].Width;

            table.ColumnHeadersDefaultCellStyle.BackColor = FenmelinColors.FenmelinBlue;
            table.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            table.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            table.Rows.Add(11);
            ind = 0;
            table[0, ind++].Value = "Irradiance Threshold\n(Leader only)";
            table[0, ind++].Value = "Rear Irradiance Uniformity Threshold\n(Leader only)";
            // After the two ind++ steps ind is 2, so Full Sweeps sits on row 2, Mini Sweeps on row
            // 4, Estimated IV Curves on row 8 and External Trigger on row 10.
            table[0, ind].Value = "Full Sweeps";
            table[0, ind + 2].Value = "Mini Sweeps";
            table[0, ind + 6].Value = "Estimated IV Curves";
            table[0, ind + 8].Value = "External Trigger";

            ind = 0;
            // Values follow the same row offsets as the names: rows 2 to 3 for Full Sweeps, 4 to 7
            // for Mini Sweeps, 8 to 9 for Estimated IV Curves, and 10 onward for External Trigger.
            table[1, ind++].Value = "Numeric";
            table[1, ind++].Value = "Numeric";
            table[1, ind].Value = "Enabled";
            table[1, ind + 1].Value = "Disabled";
            table[1, ind + 2].Value = "Pmax";
            table[1, ind + 3].Value = "Isc/Voc";
            table[1, ind + 4].Value = "Enabled";
            table[1, ind + 5].Value = "Disabled";
            table[1, ind + 6].Value = "Enabled";
            table[1, ind + 7].Value = "Disabled";
            table[1, ind + 8].Value = "Disabled";
            table[1, ind + 9].Value = "Enabled";

            ind = 0;
            // Explanations line up with the values in column 1 row for row.
            table[2, ind++].Value = "Takes effect only when configured as Leader. Performance indices are updated every 10 minutes. If the average irradiance for those 10 minutes is greater than or equal to the irradiance threshold, performance indices will be calculated and will be included in the performance index averages. Otherwise, the performance indices will be NAN, and the performance index averages will not be updated with data from the last 10 minutes.";
            table[2, ind++].Value = "Takes effect only when configured as Leader and two rear-facing RC22s are present on the Aux line. If:\nU = Rear Irradiance Uniformity Threshold\nA = RC22 Rear East Irradiance\nB = RC22 Rear West Irradiance\nData are only used in Performance Index calculation when:\n|A-B|/(A+B)*100 <= U.";
            table[2, ind].Value = "Perform a full IV sweep every 60 seconds.";
            table[2, ind + 1].Value = "Do not perform full IV sweeps.";
            table[2, ind + 2].Value = "Sweep the Pmax region every 10 seconds. Only choose this when the unit is inline with a string. This feature is not available on standalone PV modules.";
            table[2, ind + 3].Value = "Measure Isc and Voc once every 1 second.";
            table[2, ind + 4].Value = "Perform both Pmax and Isc/Voc mini sweeps.";
            table[2, ind + 5].Value = "Do not perform mini sweeps";
            table[2, ind + 6].Value = "Use mini sweep data to calculate estimated full sweeps for every mini sweep. For this setting to have effect, Full Sweeps must be Enabled and Mini Sweeps must be Pmax, Isc / Voc, or Enabled.";
            table[2, ind + 7].Value = "Do not calculate estimated full sweeps. Only report measured sweeps.";
            table[2, ind + 8].Value = "Perform sweeps automatically. This is recommended for most users";
            table[2, ind + 9].Value = "Only can be enabled if in Solo mode. Wait for external Modbus commands to perform sweeps.This is only recommended to synchronize user readout of IV sweep data and is only available in Solo mode. ";

            // Rows auto-size to their wrapped text, so the height is summed from the actual rows
            // to show them all without scrolling.
            table.Height = table.ColumnHeadersHeight;

            for (int i = 0; i < table.RowCount; i++)
            {
                table.Height += table.Rows[i].Height;
            }

            hBox.appendTable(table, 30);
        }

        /// <summary>
        /// Builds a four-column table of recommended values per application, read from
        /// RDE300i_Config.Rde300iAppDefaults for each register.
        /// </summary>
        private void addRecommendedSettingsTable(FenmelinHelpBox hBox)
        {
            // optionNames and registers are indexed together by row, so entry i labels register i.
            string[] optionNames = { "Irradiance Threshold\n(Leader only,\nSolo/Follower: N/A)",
                                    "Rear Irradiance Uniformity Threshold\n(Leader only,\nSolo/Follower: N/A)",
                                    "Full Sweeps",
                                    "Mini Sweeps",
                                    "Estimated IV Curves",
                                    "External Trigger" };

            RDE300iRegisters.RegisterAddress[] registers = {RDE300iRegisters.RegisterAddress.SETTING_IRRADIANCE_THRESHOLD,
                                                            RDE300iRegisters.RegisterAddress.SETTING_REAR_IR_UNIFORMITY_THRESHOLD,
                                                            RDE300iRegisters.RegisterAddress.FULL_SWEEPS,
                                                            RDE300iRegisters.RegisterAddress.MINIPMAX_OR_SCENE9_SLOW,
                                                            RDE300iRegisters.RegisterAddress.ESTIMATE_FULLSWEEP_TOGGLE,
                                                            RDE300iRegisters.RegisterAddress.EXTTRIGGER };

            DataGridView table = new DataGridView();
            table.Font = new System.Drawing.Font("Sans Serif", 13);

            table.EnableHeadersVisualStyles = false;
            table.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            table.AllowUserToResizeColumns = table.AllowUserToResizeRows = false;
            table.Enabled = false;
            table.ScrollBars = ScrollBars.None;
            table.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            table.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            table.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            table.ColumnHeadersHeight = table.ColumnHeadersDefaultCellStyle.Font.Height + 9;
            table.DefaultCellStyle.Alignment = table.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            table.Columns.Add("OptionName", "Option Name");
            table.Columns.Add("Soiling", "Soiling");
            table.Columns.Add("Irradiance", "Irradiance");
            table.Columns.Add("IV", "IV");
            // The width is summed below: four columns of 250 give 1000 pixels.
            table.Width = 0;

            for (int i = 0; i < table.Columns.Count; i++)
            {
                table.Columns[i].Width = 250;
                table.Width += 250;
            }

            table.ColumnHeadersDefaultCellStyle.BackColor = FenmelinColors.FenmelinBlue;
            table.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;

            table.Rows.Add(5);

            // The loop runs over RowCount, which must not exceed the six entries in optionNames
            // and registers.
            for (int i = 0; i < table.RowCount; i++)
            {
                RDE300iAppDefaults defaults = RDE300i_Config.Rde300iAppDefaults[registers[i]];
                table[0, i].Value = optionNames[i];
                table[1, i].Value = defaults.soiling;
                table[2, i].Value = defaults.irradiance;
                table[3, i].Value = defaults.iv;
            }

            table.Height = table.ColumnHeadersHeight;
            for (int i = 0; i < table.RowCount; i++)
            {
                table.Height += table.Rows[i].Height;
            }

            hBox.appendTable(table, 16);
        }

        /// <summary>
        /// Copies a text-box cell's text into its option when the cell loses focus and updates
        /// invalidCells from the result. Description cells have no ConfigOptions Tag and are
        /// skipped.
        /// </summary>
        private void dataGridViewConfigOptions_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            if (dgv[e.ColumnIndex, e.RowIndex].Tag is ConfigOptions &&
                 dgv[e.ColumnIndex, e.RowIndex] is DataGridViewTextBoxCell)
            {
                DataGridViewTextBoxCell tb = (DataGridViewTextBoxCell)dgv[e.ColumnIndex, e.RowIndex];
                ConfigOptions cOption = (ConfigOptions)tb.Tag;

                string val = tb.Value.ToString();
                cOption.Value = val;

                ValidateCellOption(cOption.Valid, e);
            }
        }

        /// <summary>
        /// Commits a pending text edit in the current cell, cancels closing while any cell is
        /// invalid, and copies each invalid cell's text back into its option.
        /// </summary>
        private void ConfigureOptionsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool updateValue = true;
            DataGridViewCell currentCell = null;
            // Only a cell tagged with a ConfigOptions can hold a pending edit; description cells
            // are skipped.
            if (dataGridViewConfigOptions.CurrentCell != null && dataGridViewConfigOptions.CurrentCell.Tag is ConfigOptions)
            {
                currentCell = dataGridViewConfigOptions.CurrentCell;
                ConfigOptions currentConfigOption = (ConfigOptions)currentCell.Tag;

                if (currentConfigOption.DisplayAs == ConfigOptions.OptionDataType.TEXT)
                {
                    //This forces OnCellLeave to fire and check the value of the cell we are leaving
                    dataGridViewConfigOptions.CurrentCell = null;
                    // Read after CellLeave has run, so it reflects the text just committed.
                    updateValue = currentConfigOption.Valid;
                }
            }

            //We want to cancel if the mouse clicked something and changed rows or if the user hits the "X" button
            //This way the user needs to either hit Cancel or if they close the window normally it will not close
            if (invalidCells.Count > 0)
                e.Cancel = true;

            foreach (DataGridViewCell cell in invalidCells)
            {
                // Equivalent to updateValue || cell != currentCell. When the current text cell
                // just proved invalid, that cell is skipped and every other invalid cell is still
                // copied.
                if (updateValue || (!updateValue && cell != currentCell))
                {
                    ConfigOptions configOption = (ConfigOptions)cell.Tag;
                    configOption.Value = cell.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Keeps invalidCells in step with the option's Valid flag: an invalid result adds the cell
        /// once, a valid one removes it. The cell is found from the event's row and column.
        /// </summary>
        private void ValidateCellOption(bool valid, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = dataGridViewConfigOptions[e.ColumnIndex, e.RowIndex];
            if (!valid)
            {
                if (!invalidCells.Contains(cell))
                    invalidCells.Add(cell);
            }
            else
            {
                if (invalidCells.Contains(cell))
                    invalidCells.Remove(cell);
            }
        }

        /// <summary>
        /// Hides the instructions that loading the values at construction made visible, so they
        /// appear only after a real edit.
        /// </summary>
        private void ConfigureOptionsDialog_Shown(object sender, EventArgs e)
        {
            textBoxInstructions.Visible = false;
        }
    }
}

/*
 * Main window of the configuration tool. The constructor builds the form, finds every
 * configuration class by reflection and creates a presenter that receives this form as both its
 * device layer and its Modbus session. The presenter then pushes device data into the controls
 * through the properties at the end. Background work runs on Windows Forms timers whose handlers
 * stop their timer, do the work, and restart it only if polling should continue, so a tick never
 * overlaps the previous one. Setters that may be called off the UI thread marshal onto it with
 * BeginInvoke. The washed checkboxes edit bits of one shadowed configuration register and queue
 * the new byte through ConfigUpdatesHelper.
 */
using Fenmelin.Modbus;
using Fenmelin.RDE300i_Library;
using Fenmelin.UI_Library;
using RDE300i_ConfigMgr.Configurations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace RDE300i_ConfigMgr
{
    public partial class RDE300i_ConfigMgr_Main : Form, IRde300iLayer, IModbusSession
    {
        private const string fwUpdateSupportLink = "https://support.example/support/solutions/articles/71000004446-updating-rde300i-firmware";
        private const string fwInfoUrl = "https://support.example/support/solutions/articles/71000004407-rde300i-software-updates";
        private const string cfgNormGuideURL = "https://support.example/support/solutions/articles/71000004443-configuring-and-normalizing-multi-rde300i-systems";
        private const string userGuideUrl = "https://support.example/support/solutions/articles/71000003985-rde300i-user-guide";

        public event EventHandler<ConnectEventArgs> Connect;
        public event EventHandler<EventArgs> Disconnect;
        public event EventHandler<DataEventArgs> LoadData;
        public event EventHandler<EventArgs> UpdateConnectionStatus;
        public event EventHandler<EventArgs> ReadModuleCalibration;
        public event EventHandler<FlashDumpEventArgs> FlashDump;
        public event EventHandler<DataEventArgs> UpdateModuleCalibration;

        public event EventHandler<TreeEventArgs> UpdateAuxTree;

        public event EventHandler<bool> IgnoreConnectionUpdates;
        
        /// <summary>
        /// Chart geometry fields in pixels.
        /// </summary>
        public List<Chart> chartList = new List<Chart>();
        private int CHART_WIDTH = 500;
        private int CHART_HEIGHT = 50;
        public int DGRowHeight = 50;
        public int DGOffsetOffTop = 26;
        public int XLocation = 500;

        /// <summary>
        /// Form state flags; _viewEngineering records whether the engineering tab was kept when the
        /// form was built.
        /// </summary>
        private bool _isDirty = false;
        private bool _viewEngineering = false;
        private bool _normButtonEnabled = false;
        private bool normRstActivated = false;
        private bool fwUpdateRequired = false;
        private bool hardwareConnected = false;
        /// <summary>
        /// Static, so the aux tree rebuild is serialised across all instances of this form, not
        /// just one.
        /// </summary>
        private static readonly object _AuxTreeLock = new object();
        private string _cfgMgrVersion;

        private Rde300iPresenter presenter;

        /// <summary>
        /// IV curves keyed by a string name.
        /// </summary>
        private Dictionary<string, Rde300i_IVCurve> ivCurves = new Dictionary<string, Rde300i_IVCurve>();
        /// <summary>
        /// Pending configuration writes keyed by register address.
        /// </summary>
        public Dictionary<int, float> ConfigUpdates = new Dictionary<int, float>();
        public ProgBar systemProgressBar = new ProgBar();

        private ImageList _solrizoDeviceImages = new ImageList();
        /// <summary>
        /// Firmware version stays the text "0" until the device reports one. fwvObtainedTick treats
        /// a parsed 0 as "not yet known" and keeps polling.
        /// </summary>
        private string _firmwareVersion = "0";
        private string _firmwareVersionHS = "0";
        private string _partNumber = "0";
        private string _serialNumber = "0";

        /// <summary>
        /// Filled once in the constructor with one instance per discovered configuration class;
        /// Configuration looks entries up here by ConfigNumber.
        /// </summary>
        private List<RDE300i_Config> ValidConfigList = new List<RDE300i_Config>();
        private List<SoftwareUpdateInfo> sfrInfoList;
        /// <summary>
        /// Async callbacks held by the form; a null delegate means that action is currently
        /// unavailable, and the tick handlers check for null before calling.
        /// </summary>
        private Func<Dictionary<int, float>, Task<bool>> updateSettings;
        private Func<ModbusEventArgs, Task> updateModbus;
        private Func<Task> readSettings;
        private Func<BootloadEventArgs, Task<bool>> deviceBootloader;
        private Action updateDataHelpBox;

        /// <summary>
        /// Windows Forms timers tick on the UI thread, so their handlers may touch controls
        /// directly.
        /// </summary>
        private Timer autoUpdateValues = new Timer();
        private Timer auxTreeTim = new Timer();
        private Timer dataHelpBoxTim = new Timer();
        private Timer fwvObtainedTim = new Timer();

        private EventQueueViewer EventCodeForm;
        private DataTable measurementData;
        private DataTable moduleCalData;
        private AuxTree auxTree;
        private FenmelinHelpBox dataHelpBox;

        private CommSettings _commSettings;
        private int internalNormFWLimit = 0x1d61;
        private string _deviceInformation;

        private bool _bootSuccess;
        private int _config;

        /// <summary>
        /// Active configuration chosen by the Configuration setter; AuxTreeTim_Tick dereferences
        /// it, so it must be set before the aux tree timer starts.
        /// </summary>
        private RDE300i_Config config;
        private Size pictureBoxCurrentConfigDefaultSize;

        public ProgBar normProgBar;
        public float NORM_FACTOR_WARNING_LIMIT = 0.15F;
        public float PI_WARNING_LIMIT = 0.01F;
        public int normTime = 0;
        private bool incrementProgBar = false;
        private string _dataHelpBoxReport;
        private float[] _eventQueueReport;

        /// <summary>
        /// Messages are read by position: entry 0 means no issue, and entries 10 and 11 carry the
        /// same text, so the order must not change.
        /// </summary>
        private List<string> nCodeMessages = new List<string>
        {
            "No Issue.",
            "Leader Norm Factor Reset Error: Flash issue, contact support.",
            "Follower Norm Factor Reset Error: Check connection with auxiliary devices and retry normalization.",
            "Mars Transmission Loss Reset Error: Check connection and functionality of auxiliary mars unit and retry.",
            "Leader New Norm Factor Set Error: Issue with flash or new norm factor not within limits. Verify the weather window is good for normalization, verify connection, verify the unit is configured correctly in the \"System\" tab, and verify the module and device are functioning correctly (irradiance, isc, pmax, and PIs look normal). If everything is working properly and this code appears contact support.",
            "Follower New Norm Factor Set Error: Check connection with follower and retry.",
            "New PIs are NaN after norm factor reset: Check that weather is good for normalization, verify connection, and verify the module and device are functioning correctly (irradiance, isc, pmax, and PIs look normal). If everything looks good, attempt normalization again.",
            "New PIs are NaN after setting new norm factor: Check that weather is good for normalization, verify connection, and verify the module and device are functioning correctly (irradiance, isc, pmax, and PIs look normal). If everything looks good, attempt normalization again.",
            "Follower normalization factor(s) were outside of expected limits. Was your setup correct? To be sure, check that conditions are sunny with stable irradiance, verify the plane of array (POA) irradiance is higher than 500W/m^2, verify the modules and any auxiliary reference devices such as Mars or RC22 are all clean, and verify the angle of incidence from the modules(s) to the sun is small (less than 35 degrees). Also, be sure that module reference parameters were entered correctly in the module setup. If all of these conditions were met, your soiling system is normalized.",
            "Leader normalization factor(s) were outside of expected limits. Was your setup correct? To be sure, check that conditions are sunny with stable irradiance, verify the plane of array (POA) irradiance is higher than 500W/m^2, verify the modules and any auxiliary reference devices such as Mars or RC22 are all clean, and verify the angle of incidence from the modules(s) to the sun is small (less than 35 degrees). Also, be sure that module reference parameters were entered correctly in the module setup. If all of these conditions were met, your soiling system is normalized.",
            "Normalization was unsuccessful because PI following normalization was outside of expected limits. Was your setup correct? To be sure, check that conditions are sunny with stable irradiance, verify the plane of array (POA) irradiance is higher than 500W/m^2, verify the modules and any auxiliary reference devices such as Mars or RC22 are all clean, and verify the angle of incidence from the modules(s) to the sun is small (less than 35 degrees). If needed, also check whether module IV data such as Isc and Pmax appear correct. Then please try normalization again.",
            "Normalization was unsuccessful because PI following normalization was outside of expected limits. Was your setup correct? To be sure, check that conditions are sunny with stable irradiance, verify the plane of array (POA) irradiance is higher than 500W/m^2, verify the modules and any auxiliary reference devices such as Mars or RC22 are all clean, and verify the angle of incidence from the modules(s) to the sun is small (less than 35 degrees). If needed, also check whether module IV data such as Isc and Pmax appear correct. Then please try normalization again.",
            "External flash reset error: Check connection and try again."
        };

        private bool followerNumChanged = false;
        private bool dgvModIsEditing = false;

        /// <summary>
        /// Win32 message number for turning a window's redrawing off and on.
        /// </summary>
        private const int WM_SETREDRAW = 11;

        private IContainer components = null;
        private ComboBox cbRdeFwrs;
        private ComboBox cbMars;
        private ComboBox cbRC22;
        private ComboBox cbFollowerNum;
        private Label cbFollowerNumLabel;
        private TabPage SupportPage;
        private TabPage OutputsPage;
        private TabPage ConfigurePage;
        private TabControl tabControlMain;
        private Button buttonConfigureSystem;
        private Button buttonRefreshOutputs;
        private DataGridView dataGridViewOutputs;
        private Label labelRdeFwrs;
        private Label labelDeviceConfiguration;
        private Button buttonBoot;
        private Button buttonExport;
        private Label labelMars;
        private LinkLabel linkLabelSupport;
        private PictureBox pictureBoxLogo;
        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private PictureBox pictureBox3;
        private TabPage ConnectPage;
        private Button buttonFind;
        private ComboBox cbDataFormat;
        private Label labelDataFormat;
        private ComboBox cbBaudRateCurrent;
        private Label labelBaudRate;
        private NumericUpDown nudModbusAddressCurrent;
        private Label labelModbusAddress;
        private Button buttonComUpdate;
        private DataGridViewTextBoxColumn columnModuleParameter;
        private DataGridViewTextBoxColumn columnModuleValue;
        private DataGridViewTextBoxColumn columnOutputsValue;
        private DataGridViewTextBoxColumn columnOutputsName;
        private Button buttonRefreshComPort;
        private ComboBox cbComPort;
        private PictureBox pictureBoxConfigKit;
        private TabPage EngineeringPage;
        private Button buttonEngUI;
        private SolrizoBlueTextGroupBox groupBoxOptions;
        private GroupBox groupBoxModbus;
        private GroupBox groupBoxComPort;
        private GroupBox groupBoxSerialSettings;
        private Button buttonDisconnect;
        private ComboBox comboBoxConfigurations;
        private SolrizoOrangeLabel labelStatus;
        private Button buttonSaveIV;
        private SolrizoOrangeLabel LabelUpdating;
        private SolrizoBlueTextGroupBox groupBoxTestOverride;
        private Button buttonTestOvrEn;
        private Label labelOverrideStatus;
        private SolrizoBlueTextGroupBox groupBoxWriteRegister;
        private TextBox textBoxEngValue;
        private TextBox textBoxEngReg;
        private Label labelEngRegValue;
        private Button buttonEngSetReg;
        private CheckBox checkBoxAutoRefresh;
        private Button buttonTrigger;
        private SolrizoBlueTextGroupBox groupBoxReadRegister;
        private TextBox textBoxGetValue;
        private TextBox textBoxGetMbReg;
        private Label labelGetMbReg;
        private Button buttonEngGetReg;
        private Button buttonModbusEnable;
        private Button buttonAdvdConfgSettings;
        private Button buttonSaveConfigChanges;
        private TabPage ModulePage;
        private SolrizoBlueTextGroupBox GroupBoxModule;
        private DataGridView dataGridViewModule;
        private Button buttonModRefresh;
        private Button buttonModSave;
        private Button buttonCfgHelp;
        private Button buttonModHelp;
        private Button buttonOutputsHelp;
        private Button buttonCxnHelp;
        private Button buttonCfgRefresh;
        private TabPage tabPageComm;
        private SolrizoBlueTextGroupBox groupBoxNewCommSettings;
        private ComboBox updateDataFormatCB;
        private Label labelUpdateDataFormat;
        private ComboBox updateBaudRateCB;
        private Label labelUpdateBaudRate;
        private NumericUpDown updateModbusAddress;
        private Label labelUpdateModbusAddress;
        private SolrizoBlueTextGroupBox groupBoxCurrentCommSettings;
        private ComboBox currentDataFormatCB;
        private ComboBox currentBaudRateCB;
        private NumericUpDown currentModbusAddress;
        private Label labelCurrentModbusAddress;
        private Label labelCurrentBaudRate;
        private Label labelCurrentDataFormat;
        private Button buttonApplyMb;
        private SolrizoOrangeLabel labelCommSettingsStatus;
        private Panel panelAuxNetworkScroll;
        private Label labelSupportFwv;
        private Label labelSupportFwvHs;
        private GroupBox groupBoxSystemStatus;
        private Button buttonAuxComStatus;
        private SolrizoBlueTextGroupBox groupBoxFirmware;
        private Label labelSupportFile;
        private Button buttonEraseExtFlash;
        private Label labelEventLog;
        private Button buttonChkFwrUpdate;
        private DoubleBufferedPanel panelAuxNetwork;
        private PictureBox pictureBoxCurrentConfig;
        private Button buttonDefaultSettingsReset;
        private Label labelDefaultSettingsReset;
        private Button supportHelpBtn;
        private Button buttonEventLog;
        private Label labelRC22;
        private Label serialNumberTitleLabel;
        private Label serialNumberLabel;
        private Label partNumberLabel;
        private Label partNumberTitleLabel;
        private Label highSideFirmwareLabel;
        private Label highSideFirmwareTitleLabel;
        private Label lowSideFwLabel;
        private Label lowSideFwTitleLabel;
        private Button buttonResetInternalComms;
        private Label labelPerformanceIndex;
        private CheckBox frontWashedCheckBox;
        private CheckBox rearWashedCheckBox;
        private Button normalizeTrigButton;

        public RDE300i_ConfigMgr_Main()
        {
            // Must run first, because every later step reads or edits the designer-created
            // controls.
            InitializeComponent();

            // User painting with all painting in WM_PAINT plus optimised double buffering reduces
            // flicker when many controls redraw.
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);

            //rear washed checkbox hidden
            rearWashedCheckBox.Enabled = false;
            rearWashedCheckBox.Visible = false;
          
            var thisAssembly = Assembly.GetExecutingAssembly();
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(thisAssembly.Location);
            _cfgMgrVersion = fileVersionInfo.FileVersion;
            var varr = fileVersionInfo.FileVersion.Split('.');
            if (varr.Length == 4)
            {
                _cfgMgrVersion = varr[3];
            }

            this.Text = string.Format("RDE300i Configuration Manager - Version {0}",_cfgMgrVersion);

            // The engineering tab is removed unless the INTERNAL app setting matches one expected
            // value, compared in lower case. A missing key also removes it.
            string internalUserSetting = ConfigurationManager.AppSettings["INTERNAL"];
            if (internalUserSetting == null || internalUserSetting.ToLower() != "letmein")
            {
                _viewEngineering = false;
                tabControlMain.TabPages.Remove(EngineeringPage);
            }
            else
                _viewEngineering = true;

            // Fills the COM port list at startup.
            ComPort.getComPorts(cbComPort, null);

            // Finds every non-abstract type in the loaded assemblies whose direct base class is
            // RDE300i_Config. Deeper subclasses are not included because BaseType must equal it
            // exactly. Each type needs a public parameterless constructor for
            // Activator.CreateInstance.
            var query = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => a.GetTypes())
                    .Where(x => x.BaseType != null && !x.IsAbstract && x.BaseType.IsClass &&
                    x.BaseType == typeof(RDE300i_Config));

            // The combo box is sorted and shows DisplayName. Its item order can therefore differ
            // from the discovery order kept in ValidConfigList.
            comboBoxConfigurations.Items.Clear();
            comboBoxConfigurations.DisplayMember = "DisplayName";
            comboBoxConfigurations.ValueMember = "DisplayName";
            comboBoxConfigurations.Sorted = true;

            foreach (var type in query)
            {
                var inst = Activator.CreateInstance(type);
                ValidConfigList.Add((RDE300i_Config)inst);
                comboBoxConfigurations.Items.Add(inst);
            }

            getConfigImageList();

            // Created after ValidConfigList is filled, so the presenter can already resolve
            // configuration numbers through Configuration.
            presenter = new Rde300iPresenter(this, this);

            // Defaults are index 0 ("8-N-1") for data format and index 3 ("57600") for baud rate,
            // so both lists must keep this order.
            cbDataFormat.Items.Clear();
            cbDataFormat.Items.AddRange(new object[] { "8-N-1", "8-N-2", "8-E-1", "8-O-1" });
            cbDataFormat.SelectedIndex = 0;

            cbBaudRateCurrent.Items.Clear();
            cbBaudRateCurrent.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200" });
            cbBaudRateCurrent.SelectedIndex = 3;

            FormClosing += new FormClosingEventHandler(formClosingHandler);

            // Images are keyed by device enum name so tree nodes can look them up by device type.
            // The trailing 1x1 bitmap gives an effectively blank entry.
            _solrizoDeviceImages = new ImageList();
            _solrizoDeviceImages.Images.Add(ATONODEVICES.RC18.ToString(), Properties.Resources.RC18_100x100);
            _solrizoDeviceImages.Images.Add(ATONODEVICES.MARS.ToString(), Properties.Resources.Mars_2_0_100x100);
            _solrizoDeviceImages.Images.Add(ATONODEVICES.RDE300I.ToString(), Properties.Resources.RDE300i_100x100);
            _solrizoDeviceImages.Images.Add(ATONODEVICES.RC22.ToString(), Properties.Resources.RC22_100x100);
            _solrizoDeviceImages.Images.Add(new Bitmap(1, 1));
            _solrizoDeviceImages.ImageSize = new Size(100, 100);

            // State images sit at index 0 green, 1 yellow and 2 red; code selecting a state by
            // index depends on this order.
            var stateImages = new ImageList();
            stateImages.Images.Add(Properties.Resources.GreenDot);
            stateImages.Images.Add(Properties.Resources.YellowDot);
            stateImages.Images.Add(Properties.Resources.RedDot);
            stateImages.ImageSize = new Size(100, 100);

            // The aux tree is rebuilt about every 1.5 s once the timer is started.
            auxTreeTim.Interval = 1500;
            auxTreeTim.Tick += AuxTreeTim_Tick;
            auxTree = new AuxTree();
            auxTree.mainImages = _solrizoDeviceImages;
            auxTree.stateImages = stateImages;
            

            _deviceInformation = "";
            // Sets the controls to match the initial disconnected state.
            UpdateUIForConnectionStatus();

            autoUpdateValues.Interval = 1500;
            autoUpdateValues.Tick += new EventHandler(AutoUpdateValues_Tick);

            // Keeps the designer size so the configuration picture can be restored later.
            pictureBoxCurrentConfigDefaultSize = pictureBoxCurrentConfig.Size;

            // No interval is set here, so the timer uses its default until one is assigned.
            dataHelpBoxTim.Tick += new EventHandler(DataHelpBoxTim_Tick);

            // Reading Handle forces the window handle to be created. Adding WS_EX_COMPOSITE makes
            // Windows double-buffer the whole window, including child controls.
            int exStyle = NativeWinAPI.GetWindowLong(this.Handle, NativeWinAPI.GWL_EXSTYLE);
            exStyle |= NativeWinAPI.WS_EX_COMPOSITE;
            NativeWinAPI.SetWindowLong(this.Handle, NativeWinAPI.GWL_EXSTYLE, exStyle);

            fwvObtainedTim.Interval = 1000;
            fwvObtainedTim.Tick += new EventHandler(fwvObtainedTick);

            // A static hook, so any configuration option change is routed to this form's handler.
            ConfigOptions.optionChanged = handleChangedCfgOption;
            // Handlers are attached last so the constructor's own control setup does not queue
            // register writes.
            frontWashedCheckBox.CheckedChanged += FrontWashedCheckBox_CheckedChanged;
            rearWashedCheckBox.CheckedChanged += RearWashedCheckBox_CheckedChanged;
        }

        /// <summary>
        /// The register value is cast to byte, and bit 7 holds front washed. For example, a shadow
        /// value of 0x05 becomes 0x85 when checked. When unchecked, 0xC5 &amp; 0x3F gives 0x05,
        /// clearing front and rear together.
        /// </summary>
        private void FrontWashedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var shadowRegisterVal = (byte)presenter.getConfigShadowRegisterVal((int)RDE300iRegisters.RegisterAddress.CfgFiltRC22);

            if (frontWashedCheckBox.Checked)
                shadowRegisterVal |= 0x80; 
            else
            {
                shadowRegisterVal &= 0x3F; //clear front and rear has washed

                // Rear washed must never stay set without front washed. Setting Checked here runs
                // the rear handler synchronously, before the update below, which clears rear too.
                if (rearWashedCheckBox.Checked)
                    rearWashedCheckBox.Checked = false;
            }

            ConfigUpdatesHelper((int)RDE300iRegisters.RegisterAddress.CfgFiltRC22, shadowRegisterVal);
        }

        /// <summary>
        /// Rear washed is bit 6 and is only set together with front (bit 7). For example, 0x05 |
        /// 0xC0 gives 0xC5. Unchecking gives 0xC5 &amp; 0xBF = 0x85, leaving front set. Setting
        /// frontWashedCheckBox runs its handler first, and this handler's write then follows.
        /// </summary>
        private void RearWashedCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var shadowRegisterVal = (byte)presenter.getConfigShadowRegisterVal((int)RDE300iRegisters.RegisterAddress.CfgFiltRC22);

            if (rearWashedCheckBox.Checked)
            {
                shadowRegisterVal |= 0xC0; //set rear and front has washed

                //set front has been washed
                if (!frontWashedCheckBox.Checked)
                    frontWashedCheckBox.Checked = true;
            }
            else //is cleaned.
                shadowRegisterVal &= 0XBF; //clear rear has washed

            ConfigUpdatesHelper((int)RDE300iRegisters.RegisterAddress.CfgFiltRC22, shadowRegisterVal);
        }

        /// <summary>
        /// Stopping the timer before the await keeps another tick from starting while settings are
        /// still being read. The timer restarts only after the rebuild.
        /// </summary>
        private async void AuxTreeTim_Tick(object sender, EventArgs e)
        {
            auxTreeTim.Stop();
            if (readSettings != null)
                await readSettings();

            // Builds the node panels from the current configuration's root, keeping the scroll
            // position across the update.
            lock (_AuxTreeLock)
            {
                auxTree.root = config.getRoot();
                var scrollPos = BeginAuxTreeUpdate();
                attachAuxTreeNodePanels(panelAuxNetwork, auxTree.root, 0);
                EndAuxTreeUpdate(scrollPos);
            }
            auxTreeTim.Start();
        }

        /// <summary>
        /// Polls repeatedly only while updateDataHelpBox is set. Once it is null, or the handler is
        /// called with a null sender, the timer stays stopped.
        /// </summary>
        private void DataHelpBoxTim_Tick(object sender, EventArgs e)
        {
            dataHelpBoxTim.Stop();
            if (sender != null)
            {
                if (updateDataHelpBox != null)
                {
                    updateDataHelpBox();
                    dataHelpBoxTim.Start();
                }
            }
        }

        /// <summary>
        /// Checks once per second until the firmware version parses to a non-zero, non-NaN number
        /// and local update info is available. After one decision the timer is not restarted.
        /// </summary>
        private void fwvObtainedTick(object sender, EventArgs e)
        {
            fwvObtainedTim.Stop();
            if (!float.TryParse(_firmwareVersion, out var fwv))
            {
                fwvObtainedTim.Start();
                return;
            }

            if (SoftwareUpdateInfo.localInfoObtained && (fwv != 0) && !float.IsNaN(fwv))
            {
                // Below the fixed threshold an update is mandatory: the flag is set and the user
                // is sent to the tab at index 5.
                if (fwv < 6388)
                {
                    fwUpdateRequired = true;
                    // Index 5 depends on the order of the pages in tabControlMain.
                    tabControlMain.SelectedIndex = 5;
                    FenmelinMessageBox.Show("Firmware update required. Please update firmware.", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Compares the running firmware with the release revision of entry 0. A parse
                    // failure or an empty list is swallowed and no message is shown.
                    try
                    {
                        int sfrv = 0;
                        lock (SoftwareUpdateInfo._sfrInfoLock)
                        {
                            sfrv = int.Parse(sfrInfoList[0].ReleaseRev);
                        }
                        int rv = int.Parse(_firmwareVersion);
                        if (rv < sfrv)
                        {
                            FenmelinMessageBox.Show("Firmware update available. Navigate to the \"Support\" tab to update firmware", "Firmware Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch { }
                }
            }
            else
                fwvObtainedTim.Start();
        }

        /// <summary>
        /// Entry 0 of sfrInfoList is compared with the device firmware, and entry 1 with this
        /// application's version. Any exception, including parse failures, closes the check without
        /// showing a dialog.
        /// </summary>
        private async Task CheckSoftwareUpdates()
        {
            try
            {
                await presenter.GetSoftwareInfo(sfrInfoList);

                var helpBox = new FenmelinHelpBox("Software Updates");
                helpBox.Text = "Software Updates";
                if (SoftwareUpdateInfo.webInfoObtained)
                {
                    // An update is reported when the firmware text does not parse, parses to NaN,
                    // or is below the release revision. For example, "6400" against "6500" gives
                    // true. TryParse writes the parsed value straight into entry 0's
                    // RunningVersion.
                    bool newUpdateFlag = !(float.TryParse(_firmwareVersion, out sfrInfoList[0].RunningVersion) && !float.IsNaN(sfrInfoList[0].RunningVersion)) || sfrInfoList[0].RunningVersion < float.Parse(sfrInfoList[0].ReleaseRev);
                    UpdateSfrUpdatesBox(helpBox, sfrInfoList[0], newUpdateFlag);

                    sfrInfoList[1].RunningVersion = float.Parse(_cfgMgrVersion);
                    newUpdateFlag = sfrInfoList[1].RunningVersion < float.Parse(sfrInfoList[1].ReleaseRev);
                    UpdateSfrUpdatesBox(helpBox, sfrInfoList[1], newUpdateFlag);
                }
                else
                {
                    helpBox.appendText("No internet connection. A cell phone may be used to scan the QR codebelow:\n");
                    helpBox.appendImage(Properties.Resources.RDE300i_SfrUpdates, new System.Drawing.Size(200, 200));
                }

                helpBox.scrollToTop();
                helpBox.ShowDialog();
            }
            catch { }
        }

        /// <summary>
        /// Appends one block per software item. "What's New" is shown only when an update is
        /// flagged, and every block ends with a link to the item's URL.
        /// </summary>
        private void UpdateSfrUpdatesBox(FenmelinHelpBox helpBox, SoftwareUpdateInfo sfrInfo, bool newUpdateFlag)
        {

          
            var sentence = ((newUpdateFlag) ? "New " + sfrInfo.SfrName + " Available:" : sfrInfo.SfrName + " is up to date:");

            helpBox.appendBoldText(sentence + "\n");
            helpBox.appendText("\tPart Number: " + sfrInfo.Pn + "\n");
            helpBox.appendText("\tLatest Release Date: " + sfrInfo.ReleaseDate + "\n");
            helpBox.appendText(string.Format("\tRunning Revision: {0}\n",sfrInfo.RunningVersion));
            helpBox.appendText("\tNewest Revision: " + sfrInfo.ReleaseRev + "\n");
            if (newUpdateFlag)
                helpBox.appendText("\tWhat's New: " + sfrInfo.WhatIsNew + "\n");
            helpBox.appendText("\tLink: ");
            helpBox.appendLink(sfrInfo.SfrName + " Update", sfrInfo.URL);
            helpBox.appendText("\n\n");
        }

        /// <summary>
        /// On closing, the INTERNAL key is removed and re-added with the value "true", and the
        /// executable's config file is saved. Any failure is ignored so closing is never blocked.
        /// </summary>
        private void formClosingHandler(object sender, EventArgs e)
        {
            try
            {
                string key = "INTERNAL";
                System.Configuration.Configuration configfile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                configfile.AppSettings.Settings.Remove(key);
                configfile.AppSettings.Settings.Add(key, "true");
                configfile.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(configfile.AppSettings.SectionInformation.Name);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Setting the flag always refreshes the connection-dependent controls, even if the value
        /// did not change.
        /// </summary>
        public bool Connected { get => hardwareConnected; set { hardwareConnected = value; UpdateUIForConnectionStatus(); } }
        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value changes, so a new value from
        /// the presenter also queues a register write through the checkbox handler.
        /// </summary>
        public bool FrontWashed
        {
            get => frontWashedCheckBox.Checked;
            set
            {
                if (this.InvokeRequired)
                    this.BeginInvoke((Action)(() =>
                    {
                        frontWashedCheckBox.Checked = value;
                    }));
                else
                    frontWashedCheckBox.Checked = value;
            }
        }
        public bool RearWashed
        {
            get => rearWashedCheckBox.Checked;
            set
            {
                if (this.InvokeRequired)
                    this.BeginInvoke((Action)(() =>
                    {
                        rearWashedCheckBox.Checked = value;
                    }));
                else
                    rearWashedCheckBox.Checked = value;
            }
        }
        /// <summary>
        /// Uses BeginInvoke, so a call from another thread returns before the label changes.
        /// </summary>
        public string Status { set { if (this.InvokeRequired) this.BeginInvoke((Action)(() => { labelStatus.Text = value; })); else labelStatus.Text = value; } }
        /// <summary>
        /// Unknown numbers fall back to the configuration with ConfigNumber 1, while _config keeps
        /// the requested value. For example, 99 with no match still stores 99 but selects
        /// configuration 1. If neither exists, config is null.
        /// </summary>
        public int Configuration { get => _config; set { _config = value; config = ValidConfigList.Find(x => x.ConfigNumber == value); if (config == null) config = ValidConfigList.Find(x => x.ConfigNumber == 1); } }
        /// <summary>
        /// The device setters pass both the current count and the new count so the configuration
        /// can add or remove network entries.
        /// </summary>
        public int NumRDE300iFollowers { get => config.NumRDE300iFollowers; set => config.SetNetworkDevices(ATONODEVICES.RDE300I, config.NumRDE300iFollowers, value); }
        public int NumMars { get => config.NumMars; set => config.SetNetworkDevices(ATONODEVICES.MARS, config.NumMars, value); }
        public int NumRC22 { get => config.NumRC22; set => config.SetNetworkDevices(ATONODEVICES.RC22, config.NumRC22, value); }
        /// <summary>
        /// The value is stored immediately and the label is updated on the UI thread.
        /// </summary>
        public string PartNumber { set { _partNumber = value; if (this.InvokeRequired) this.BeginInvoke((Action)(() => { partNumberLabel.Text = _partNumber; })); else partNumberLabel.Text = _partNumber; } }
        public string SerialNumber { set { _serialNumber = value; if (this.InvokeRequired) this.BeginInvoke((Action)(() => { serialNumberLabel.Text = _serialNumber; })); else serialNumberLabel.Text = _serialNumber; } }
        /// <summary>
        /// Once the user has closed the help box, ObjectDisposedException drops the reference, so
        /// later reports are ignored. The last report is stored only after a successful redraw.
        /// </summary>
        public string DataHelpBoxReport { set { if (dataHelpBox != null) { try { BeginControlUpdate(dataHelpBox); dataHelpBox.clearContents(); dataHelpBox.appendBoldText(value); EndControlUpdate(dataHelpBox); _dataHelpBoxReport = value; } catch (System.ObjectDisposedException) { dataHelpBox = null; } } } }
        /// <summary>
        /// Same pattern as DataHelpBoxReport: a disposed viewer is dropped and only successfully
        /// shown data is stored.
        /// </summary>
        public float[] EventQueueReport { set { if (EventCodeForm != null) { try { BeginControlUpdate(EventCodeForm); EventCodeForm.UpdateEventCodes(value); EndControlUpdate(EventCodeForm); _eventQueueReport = value; } catch (System.ObjectDisposedException) { EventCodeForm = null; } } } }
        public string DeviceInformation { get => _deviceInformation; set => _deviceInformation = value; }
    }
}

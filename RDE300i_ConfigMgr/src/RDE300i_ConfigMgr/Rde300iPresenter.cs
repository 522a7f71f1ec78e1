/*
 * Connects a view (IRde300iLayer) to the device model (Rde300iModel): it handles view and Modbus
 * session events by reading or writing device registers and pushing formatted results back into
 * view properties. The constructor wires every handler, and most handlers first check
 * Rde300i_HW.Connected. Connect sets that state through a ping read and a configuration read.
 * Register address lists go to getResultsData or the model's data cache, and the results come back
 * as device tree node text, DataTables or shadow buffer values. Bootloading, normalization-factor
 * writes and flash dumps drop the Modbus link, talk through the low-side command client or raw
 * serial ports, then re-enable Modbus mode. Flash dump decoding shares the curPos cursor and
 * flashDumpErrCnt across its helpers.
 */
#region Includes
using CsvHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Fenmelin.UI_Library;
using Fenmelin.Modbus;
using Fenmelin.RDE300i_Library;
#endregion

namespace RDE300i_ConfigMgr
{
    public class Rde300iPresenter
    {
        #region Global Variables, Structures
        //Model and View
        private readonly IRde300iLayer view;
        /// <summary>
        /// Supplies the port name, baud rate, data format and Modbus address used for every connect
        /// and reconnect, and raises the Connect and Disconnect events handled below.
        /// </summary>
        private readonly Fenmelin.Modbus.IModbusSession modbusSession;

        /// <summary>
        /// Created only in Init. Most reads below use its data cache rather than going to the bus,
        /// so values shown are whatever the model last stored.
        /// </summary>
        private Rde300iModel Rde300i_HW;

        /// <summary>
        /// Used only by Connect: the configuration register is read at most this many times before
        /// falling back to the default configuration.
        /// </summary>
        private readonly int MAXRETRIES = 3;

        /// <summary>
        /// Null until updateConfig runs. It is sized and ordered like
        /// RDE300iRegisters.CfgRegisters, so index 0 holds the first config register.
        /// updateConfigShadowRegister, getConfigShadowRegisterVal and UpdateConsecutiveSettings all
        /// need it filled first.
        /// </summary>
        private float[] configShadowBuffer;

        /// <summary>
        /// Mutable cursor shared by setupConfig1Output, appendDeviceOutputs, populateTable and
        /// getDeviceInfo. tabDevice, deviceOffset, isMe and isEngTab must be set before each
        /// populateTable call, because getDeviceInfo reads them to choose serial numbers and
        /// addresses.
        /// </summary>
        OutputsTabIndexer OutputsIndexer = new OutputsTabIndexer();
        /// <summary>
        /// Registers shown in the "Cell Wash 1" section of the measurements table: status, event
        /// code, low water level and the two TSLWP values.
        /// </summary>
        List<int> cellWashRegisters = new List<int> { (int)RDE300iRegisters.RegisterAddress.Status_CellWash, (int)RDE300iRegisters.RegisterAddress.EvCode_CellWash, (int)RDE300iRegisters.RegisterAddress.WaterLvlLow_CellWash, (int)RDE300iRegisters.RegisterAddress.TSLWP1_CellWash, (int)RDE300iRegisters.RegisterAddress.TSLWP2_CellWash };
        int outputsDvcOffset = 0;

        /// Serial Comms
        private int SERIAL_TIMEOUT_MS = 2000;

        /// <summary>
        /// Counts CRC mismatches found by checkCRC during a flash dump. View_FlashDumpComplete
        /// hands the count to the view and sets it back to zero.
        /// </summary>
        private int flashDumpErrCnt = 0;

        /// <summary>
        /// Per device type: base Modbus address, first serial number register and display name.
        /// getDeviceInfo adds the device offset to the address and 100 times the offset to the
        /// register. For example, the second RC22 (offset 1) shows address 23 and the serial at
        /// SN_RC22_1 + 100. Cell Wash has register 0, so only its address row is built.
        /// </summary>
        private Dictionary<ATONODEVICES, AuxDeviceInfo> auxDeviceInfo = new Dictionary<ATONODEVICES, AuxDeviceInfo>
        {
            {ATONODEVICES.RDE300I, new AuxDeviceInfo(30, RDE300iRegisters.RegisterAddress.SN_Fwr1, "RDE300i") },
            {ATONODEVICES.MARS, new AuxDeviceInfo(16, RDE300iRegisters.RegisterAddress.SN_Mars_1, "Mars") },
            {ATONODEVICES.RC22, new AuxDeviceInfo(22, RDE300iRegisters.RegisterAddress.SN_RC22_1, "RC22") },
            {ATONODEVICES.CELLWASH, new AuxDeviceInfo(10, 0, "Cell Wash") }
        };

        /// <summary>
        /// Event code text for the device tree. Codes missing from this map are shown as a bare
        /// "Event Code n". Code 0 maps to an empty string and is shown as no event at all.
        /// </summary>
        private Dictionary<int, string> eventMap = new Dictionary<int, string>
        {
            {0, "" },
            {1, "Check device power" },
            {2, "Hardware error" },
            {3, "Check RTD" },
            {4, "Check Aux devices" },
            {5, "High module current/voltage" },
            {6, "High string current/voltage" },
            {7, "Sweep timeout" },
            {8, "Internal comm error" },
            {9, "Internal comm corruption error" },
            {100, "PV module not detected" },
            {101, "Skipping sweep for cooling. High power & temperature" },
            {300, "No communication" }
        };

        /// <summary>
        /// Data Mem and Event Mem are for Flash Data Dump to CSV....
        /// </summary>
        private int curPos = 0;
        /// <summary>
        /// Flash layout used by the dump. The data record region runs from 0 to 0x7CFFF (512000
        /// bytes, or 500 packets of 1024). It is followed by three 4 KB sectors for event, user and
        /// config memory, which end at FLASH_END.
        /// </summary>
        private const int DATA_MEM_START = 0x00000;
        private const int DATA_MEM_END = 0x7CFFF;
        private const int EVENT_MEM_START = 0x7D000;
        private const int EVENT_MEM_END = 0x7DFFF;
        private const int USER_MEM_START = 0x7E000;
        private const int USER_MEM_END = 0x7EFFF;
        private const int CONFIG_MEM_START = 0x7F000;
        private const int CONFIG_MEM_END = 0x7FFFF;
        private const int FLASH_END = 0x7FFFF;
        /// <summary>
        /// Bytes requested per receiveNextPacket call. Every region boundary above is a multiple of
        /// it, so the packet counts divide evenly.
        /// </summary>
        private const int DUMP_BUFFER_SIZE = 1024;
        #endregion

        #region Constructor
        /// <summary>
        /// Init runs first so Rde300i_HW exists before any wired handler can fire. The rest only
        /// subscribes handlers or assigns delegates; nothing touches the bus here.
        /// </summary>
        internal Rde300iPresenter(IRde300iLayer view, Fenmelin.Modbus.IModbusSession session)
        {
            Init();
            this.view = view;
            this.modbusSession = session;

            this.view.LoadData +=
                new EventHandler<DataEventArgs>(LoadData);
            this.modbusSession.Connect += Connect;
            this.modbusSession.Disconnect += Disconnect;
            // The session's UpdateModbus, and the view's DeviceBootloader and UpdateSettings
            // below, are assigned with = rather than +=, so they replace any delegate set earlier.
            this.modbusSession.UpdateModbus = async (Fenmelin.Modbus.ModbusEventArgs mea) => { 
                await ModbusSession_UpdateModbusSettings(mea);
            };
            this.view.DeviceBootloader = async (BootloadEventArgs bea) => { return await Bootload(bea); };
            this.view.UpdateSettings = async (Dictionary<int, float> dict) => { return await UpdateSettings(dict); };
            this.view.ReadSettings += View_ReadSettings;
            this.view.ReadModuleCalibration +=
                new EventHandler<System.EventArgs>(View_ReadModuleCalibration);
            this.view.UpdateModuleCalibration +=
                new EventHandler<DataEventArgs>(View_UpdateModuleCalibration);
            this.view.FlashDump +=
                new EventHandler<FlashDumpEventArgs>(View_FlashDumpComplete);
            this.view.UpdateConnectionStatus +=
                new EventHandler<EventArgs>(View_UpdateConnectionStatus);
            this.view.IgnoreConnectionUpdates +=
                new EventHandler<bool>(View_IgnoreConnectionUpdates);
        }
        /// <summary>
        /// Builds a fresh model and forwards its ConnectionUpdate event to the view through
        /// connectionUpdate. Also points the local versioning file at Versioning.xml beside the
        /// running assembly.
        /// </summary>
        private void Init()
        {
            Rde300i_HW = new Rde300iModel();
            Rde300i_HW.ConnectionUpdate +=
               new EventHandler<EventArgs>(connectionUpdate);

            _sfrUpdatesXmlLocalPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Versioning.xml");
        }
        #endregion

        #region Versioning
        private string _sfrUpdatesXmlLocalPath;
        /// <summary>
        /// Runs on the thread pool in two phases. Phase one loads the local XML once per process,
        /// guarded by the static localInfoObtained flag; if it throws, the flag stays false and the
        /// next call tries again. Phase two downloads the web XML and compares each entry's
        /// Latest_Release_Rev as a float. Newer entries overwrite the info object, and if any was
        /// newer the web document is saved over the local file. Any failure in phase two sets
        /// webInfoObtained to false.
        /// </summary>
        public async Task GetSoftwareInfo(List<SoftwareUpdateInfo> sfrInfoList)
        {
            await Task.Run(() =>
            {
                /// Populate Local Versions
                try
                {
                    if (!SoftwareUpdateInfo.localInfoObtained)
                    {
                        XmlDocument xDoc = GetSfrUpdatesXmlLocal();
                        XmlElement root = xDoc.DocumentElement;

                        foreach (SoftwareUpdateInfo sfrInfo in sfrInfoList)
                        {
                            UpdateSfrInfo(root, sfrInfo);
                        }
                        SoftwareUpdateInfo.localInfoObtained = true;
                    }
                }
                catch { }

                /// Retreive and compare Versions Online
                try
                {
                    XmlDocument web_xDoc = GetSfrUpdatesXmlFromWeb();
                    XmlElement web_root = web_xDoc.DocumentElement;
                    bool localUpdated = false;

                    foreach (SoftwareUpdateInfo sfrInfo in sfrInfoList)
                    {
                        string webVerString = web_root.SelectSingleNode(sfrInfo.Prefix + "Latest_Release_Rev").InnerText;
                        // float.Parse uses the current culture; for example "1.5" against "1.4"
                        // marks the web entry as newer. A null or unparsable ReleaseRev throws,
                        // which ends phase two through its catch.
                        float webVer = float.Parse(webVerString);
                        float localVer = float.Parse(sfrInfo.ReleaseRev);
                        if (webVer > localVer)
                        {
                            UpdateSfrInfo(web_root, sfrInfo);
                            UpdateLocalSoftwareInfoXML(web_xDoc, sfrInfo);
                            localUpdated = true;
                        }
                    }

                    if (localUpdated)
                    {
                        // Saves the downloaded document as the local file, so the next local load
                        // starts from the web values.
                        web_xDoc.Save(_sfrUpdatesXmlLocalPath);
                    }
                    SoftwareUpdateInfo.webInfoObtained = true;
                }
                catch
                {
                    SoftwareUpdateInfo.webInfoObtained = false;
                }
            });
        }

        /// <summary>
        /// Reads four child nodes named Prefix plus a fixed tag under the shared static lock, so
        /// the four assignments happen together with respect to other holders of that lock. A
        /// missing node throws inside the try and is swallowed; fields assigned before the throw
        /// keep their new values.
        /// </summary>
        private void UpdateSfrInfo(XmlElement root, SoftwareUpdateInfo sfrInfo)
        {
            try
            {
                lock (SoftwareUpdateInfo._sfrInfoLock)
                {
                    sfrInfo.Pn = root.SelectSingleNode(sfrInfo.Prefix + "PN").InnerText.Trim();
                    sfrInfo.ReleaseDate = root.SelectSingleNode(sfrInfo.Prefix + "Latest_Release_Date").InnerText.Trim();
                    sfrInfo.ReleaseRev = root.SelectSingleNode(sfrInfo.Prefix + "Latest_Release_Rev").InnerText.Trim();
                    sfrInfo.WhatIsNew = root.SelectSingleNode(sfrInfo.Prefix + "Whats_New").InnerText.Trim();
                }
            }
            catch { }
        }

        /// <summary>
        /// The reverse of UpdateSfrInfo: writes the info object's four fields into the matching
        /// nodes of the given document, under the same lock and with the same swallowed exceptions.
        /// </summary>
        private void UpdateLocalSoftwareInfoXML(XmlDocument xDoc, SoftwareUpdateInfo sfrInfo)
        {
            try
            {
                XmlElement root = xDoc.DocumentElement;

                lock (SoftwareUpdateInfo._sfrInfoLock)
                {
                    root.SelectSingleNode(sfrInfo.Prefix + "PN").InnerText = sfrInfo.Pn;
                    root.SelectSingleNode(sfrInfo.Prefix + "Latest_Release_Date").InnerText = sfrInfo.ReleaseDate;
                    root.SelectSingleNode(sfrInfo.Prefix + "Latest_Release_Rev").InnerText = sfrInfo.ReleaseRev;
                    root.SelectSingleNode(sfrInfo.Prefix + "Whats_New").InnerText = sfrInfo.WhatIsNew;
                }
            }
            catch { }
        }

        /// <summary>
        /// Downloads the version XML as a string and parses it with XmlResolver set to null, so
        /// external DTDs and entities are not fetched. Network or parse exceptions propagate to the
        /// catch in GetSoftwareInfo.
        /// </summary>
        private XmlDocument GetSfrUpdatesXmlFromWeb()
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            string webInfoString = wc.DownloadString(@"https://updates.example/latest_software_versions/RDE300i_Software_Versions.xml");

            XmlDocument webInfoXML = new XmlDocument();
            webInfoXML.XmlResolver = null;
            webInfoXML.LoadXml(webInfoString);
            wc.Dispose();
            return webInfoXML;
        }

        /// <summary>
        /// Load throws when the file is missing or malformed; GetSoftwareInfo catches that and
        /// leaves localInfoObtained false.
        /// </summary>
        private XmlDocument GetSfrUpdatesXmlLocal()
        {
            XmlDocument localInfoXML = new XmlDocument();
            localInfoXML.Load(_sfrUpdatesXmlLocalPath);

            return localInfoXML;
        }
        #endregion

        #region Connection Methods

        /// <summary>
        /// Handles the session's Connect event. It opens the RTU link, pings by reading
        /// COMM_MODBUS_ADDR and comparing the value to PING_RESPONSE, and disconnects on a
        /// mismatch. When still connected, it reads the device configuration with retries, pushes
        /// it to the view and optionally waits e.Delay milliseconds. Any exception becomes the
        /// status text.
        /// </summary>
        private void Connect(object sender, Fenmelin.Modbus.ConnectEventArgs e)
        {
            view.Status = "Connecting...";

            int address = modbusSession.ModbusAddress;
            string comPort = modbusSession.ComPortString;
            int baudRate = modbusSession.BaudRate;
            Fenmelin.Modbus.ModbusRTUClient.RtuDataFormat dataFmt
                = (Fenmelin.Modbus.ModbusRTUClient.RtuDataFormat)modbusSession.DataFormat;

            // Only port names starting with "COM" in any case, or a "/dev/" path (Mono on Linux),
            // are accepted. Anything else only sets the status; the model is not touched.
            if (!comPort.StartsWith("com", StringComparison.InvariantCultureIgnoreCase) && !comPort.StartsWith("/dev/"))
            {
                view.Status = "Invalid COM Port";
                return;
            }

            try
            {
                // Wait blocks the calling thread until the model connects. Exceptions come wrapped
                // in an AggregateException, which is why the catch prefers InnerException's
                // message.
                Task.Run(() =>
                {
                    Rde300i_HW.ConnectToRDE300i_RTU(address, comPort, baudRate, dataFmt);

                }).Wait();

                // readRegisterFail gives NaN when the read fails, and NaN never equals
                // PING_RESPONSE, so a silent device is disconnected here.
                float reply = readRegisterFail(RDE300iRegisters.RegisterAddress.COMM_MODBUS_ADDR);

                if (reply != RDE300iKeys.PING_RESPONSE)
                {
                    Rde300i_HW.DisconnectRDE300i();
                }

                if (Rde300i_HW.Connected)
                {
                    float configVal;
                    int i = 0;
                    // A NaN reading is turned into -1 so it counts as a failure. Trace: NaN, then
                    // 3 gives i = 2 and Configuration 3. Three failures leave -1, so DefaultConfig
                    // is used. Convert.ToInt32 rounds a float to the nearest integer, with halves
                    // going to even.
                    do
                    {
                        configVal = Rde300i_HW.getConfiguration();
                        configVal = float.IsNaN(configVal) ? -1F : configVal;
                        i += 1;
                    } while (i < MAXRETRIES && configVal < 0F);
                    view.Configuration = Convert.ToInt32(configVal < 0 ? RDE300iConstants.DefaultConfig : configVal);
                    if (e != null && e.Delay > 0)
                    {
                        System.Threading.Thread.Sleep(e.Delay);
                    }
                    
                }

                // Runs whether the ping passed or not, so the status always reflects the model's
                // final Connected state.
                setConnectionStatus();
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    view.Status = ex.InnerException.Message;
                }
                else
                {
                    view.Status = ex.Message;
                }
            }
        }

        private void Disconnect(object sender, EventArgs e)
        {
            view.Status = "Disconnecting...";
            Rde300i_HW.DisconnectRDE300i();
            setConnectionStatus();
        }

        /// <summary>
        /// The one place that maps the model's Connected flag to both the status text and
        /// view.Connected. Many handlers below call it when they refuse to act while disconnected.
        /// </summary>
        private void setConnectionStatus()
        {
            if (Rde300i_HW.Connected)
            {
                view.Status = "RDE300i Connected";
                view.Connected = true;
            }
            else
            {
                view.Status = "RDE300i Not Connected";
                view.Connected = false;
            }
        }
        private void connectionUpdate(object sender, EventArgs e)
        {
            view.UpdateConnection();
        }

        #endregion

        #region Load Data Function

        /// <summary>
        /// When connected, builds the full measurements table (with engineering rows when
        /// requested). Otherwise the view gets an empty Name/Value table and the status is
        /// refreshed.
        /// </summary>
        private void LoadData(object sender, DataEventArgs e)
        {
            if (Rde300i_HW.Connected)
            {
                setupConfig1Output(e.displayEngineering);
            }
            else
            {
                setupBlankOutput();
                setConnectionStatus();
            }
        }

        #endregion

        #region ReadSettings

        /// <summary>
        /// Static, so it is shared by every presenter instance. Overlapping ReadSettings calls
        /// rebuild the device tree one at a time.
        /// </summary>
        private static readonly object _ReadSettingsLock = new object();
        /// <summary>
        /// Device counts are refreshed from the data cache (no bus traffic) only in the leader
        /// configuration. Otherwise a single RDE300i is read, and the Mars and RC22 counts already
        /// held by the view are used as they are.
        /// </summary>
        private async Task View_ReadSettings()
        {
            await Task.Run(() => {
                lock (_ReadSettingsLock)
                {
                    if (Rde300i_HW.Connected)
                    {
                        /// Num Devices
                        int numRde300i = 1;
                        if (view.Configuration == (int)DeviceConfigEnum.RDE300I_LEADER)
                        {
                            view.NumRDE300iFollowers = (int)Math.Round(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.CFG_NUM_RDE300i_DEVICES));
                            numRde300i += view.NumRDE300iFollowers;
                            view.NumMars = (int)Math.Round(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.CFG_NUM_MARS_DEVICES));
                            // Only the low six bits are a device count. Bits 7 and 6 of this
                            // register are the front and rear wash flags read in updateConfig. For
                            // example, raw 0xC2 (194) gives 2 RC22 devices.
                            view.NumRC22 = (int)Math.Round(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.CFG_NUM_RC22_DEVICES)) & 0x3F;
                        }
                        readRDE300iSettings(numRde300i);
                        readMarsSettings(view.NumMars);
                        readRC22Settings(view.NumRC22);
                    }
                    else
                    {
                        setConnectionStatus();
                    }
                }
            });
        }

        /// <summary>
        /// For each RDE300i (index 0 is this unit, then the followers), reads its info registers
        /// plus status and event code, and sets the tree node's icon, info text and event text. The
        /// code expects each DeviceRegisters list to hold seven entries, so the appended status,
        /// event code and active-array value land at indices 7, 8 and 9. It then reads firmware,
        /// part and serial registers for the view header.
        /// </summary>
        private void readRDE300iSettings(int numDevices)
        {
            string fwVer = String.Empty;
            for (int i = 0; i < numDevices; i++)
            {
                bool imOkay = true;
                List<int> addrs = RDE300iRegisters.DeviceRegisters[i].Select(mr => (int)mr).ToList();
                // Per-device copies of a register lie 1000 addresses apart. Device i = 2 reads
                // Status_Me + 2000.
                addrs.Add((int)RDE300iRegisters.RegisterAddress.Status_Me + 1000 * i);
                addrs.Add((int)RDE300iRegisters.RegisterAddress.EventCode_Me + 1000 * i);
                if (i>0)
                {
                    // Followers only: follower i reads element i - 1 of the active array, so the
                    // first follower reads the array's base address.
                    addrs.Add((int)RDE300iRegisters.RegisterAddress.SYS_EVENT_DVC_ACTIVE_ARR + i - 1);
                }
                List<float> devInfo = Rde300i_HW.getResultsData(addrs).Select(res => res.result).ToList();
                // Any NaN or zero among the values sets the model's LoadingSettings flag, the same
                // flag UpdateSettings raises and then polls.
                if (devInfo.Contains(Single.NaN)
                    || devInfo.Contains(0))
                {
                    Rde300i_HW.LoadingSettings = true;
                }

                string resultFW = devInfo[4].ToString();
                fwVer = i == 0 ? resultFW : fwVer;

                string strStatus = "---";
                int eventArr = 0;
                // Picks decimal digit i - 1 of the active-array value. Trace: value 10 and i = 2
                // give 10 / 10 = 1 and 1 % 10 = 1, so the follower is treated as not
                // communicating. Value 1 with i = 2 gives 0.1, truncated to 0, so it is not
                // flagged.
                if (i > 0) eventArr = (int)(devInfo[9] / Math.Pow(10, i - 1));
                // A flagged follower gets the red icon and event code 300 forced into devInfo[8],
                // so the event text below reads "No communication". Its info text is still built
                // if its part number was read.
                if (i > 0 && !Single.IsNaN(eventArr) && eventArr % 10 == 1)
                {
                    view.RootNode.children[(int)DeviceTreeDisplayOrder.RDE300I][i].stateImageIndex = 2; // Check Status (2)
                    strStatus = strStatus = "Error (2)";
                    devInfo[8] = 300;
                    Rde300i_HW.LoadingSettings = true;
                    imOkay = !Single.IsNaN(devInfo[0]);
                }
                else
                {
                    // Status 0 shows "OK", 1 a warning and anything else an error. The rounded
                    // status value is used directly as the icon index.
                    if (!Single.IsNaN(devInfo[7]))
                    {
                        if (devInfo[7] == 0.0f)
                        {
                            strStatus = "OK";
                        }
                        else if (devInfo[7] == 1)
                        {
                            strStatus = string.Format("Warning ({0})", devInfo[7]);
                        }
                        else
                        {
                            strStatus = string.Format("Error ({0})", devInfo[7]);
                        }
                        view.RootNode.children[(int)DeviceTreeDisplayOrder.RDE300I][i].stateImageIndex = (int)Math.Round(devInfo[7]); //0==Green, 1=>Yellow, 2:=Red, 3:=Grey, 4:=MIA
                    }
                    else
                    {
                        // A NaN status means no reading yet: the node shows "Booting Up" with the
                        // yellow icon and blank PN, SN and FW lines.
                        strStatus = "Booting Up";
                        view.RootNode.children[(int)DeviceTreeDisplayOrder.RDE300I][i].stateImageIndex = 1; //0==Green, 1=>Yellow, 2:=Red, 3:=Grey, 4:=MIA
                        imOkay = false;
                    }
                    view.RootNode.children[(int)DeviceTreeDisplayOrder.RDE300I][i].nodeEvent = string.Empty;
                }
                // Info text puts devInfo[0] and devInfo[1] together as the part number. For
                // example, 1234 and 2 give "PN: 1234-02".
                view.RootNode.children[(int)DeviceTreeDisplayOrder.RDE300I][i].nodeInfo = imOkay ?
                    string.Format("PN: {0}-0{1}\nSN: {2}\nFW: {3}\nStatus: {4}", devInfo[0], devInfo[1], devInfo[3], resultFW, strStatus) :
                    "PN:\nSN:\nFW:\nStatus: " + strStatus;
                // Builds the event text from the map when the code is known, or as a bare number
                // otherwise. Code 0 always yields an empty string.
                if (!Single.IsNaN(devInfo[8]))
                {
                    if (eventMap.ContainsKey((int)devInfo[8]))
                    {
                        view.RootNode.children[(int)DeviceTreeDisplayOrder.RDE300I][i].nodeEvent = ((int)devInfo[8]) != 0 ?
                            string.Format("Event Code {0}: {1}", devInfo[8], eventMap[(int)devInfo[8]]) : "";
                    }
                    else
                    {
                        view.RootNode.children[(int)DeviceTreeDisplayOrder.RDE300I][i].nodeEvent = ((int)devInfo[8]) != 0 ?
                            string.Format("Event Code {0}", devInfo[8]) : "";
                    }
                }
                addrs.Clear();
            }
            // These header values use readRegister, which reads from the bus and then returns the
            // cached value. The high-side revision is cast to UInt16 so it prints as a whole
            // number. The part number joins the part code with "-0" and the cached DBID, for
            // example "1234-02".
            view.FirmwareVersionHS = string.Format("{0}", (UInt16)readRegister(RDE300iRegisters.RegisterAddress.CFG_FW_REVISION));
            view.FirmwareVersion = fwVer;
            view.PartNumber = string.Format("{0}", readRegister(RDE300iRegisters.RegisterAddress.COMM_DVC_PART_CODE)) + string.Format("-0{0}", (int)Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.COMM_DBID));
            view.SerialNumber = string.Format("{0}", readRegister(RDE300iRegisters.RegisterAddress.COMM_DVC_SERIAL_NO));
        }

        /// <summary>
        /// Same tree update as for the RDE300i devices, for the RC22 devices. The RC22 info list is
        /// expected to hold five entries, so the appended SYS_EVENT_RC22_DVC_FLAGS value is
        /// devInfo[5]. The node title also says when a unit is reached via Cell Wash.
        /// </summary>
        private void readRC22Settings(int numDevices)
        {
            // Same six-bit mask as in View_ReadSettings, so a count passed with the wash flag bits
            // still set gives the real number of devices.
            numDevices &= 0x3F;
            bool imOkay = true;
            for (int i = 0; i < numDevices; i++)
            {
                List<int> addrs = RDE300iRegisters.RC22DeviceInfo[i].Select(mr => (int)mr).ToList();
                addrs.Add((int)RDE300iRegisters.RegisterAddress.SYS_EVENT_RC22_DVC_FLAGS);
                List<float> devInfo = Rde300i_HW.getResultsData(addrs).Select(res => res.result).ToList();
                if (Single.IsNaN(devInfo[0]))
                {
                    Rde300i_HW.LoadingSettings = true;
                    imOkay = false;

                }

                string resultFW = devInfo[4].ToString();

                string strStatus = "---";
                // Digit i (not i - 1, since the leader has no place in this register) of the RC22
                // flags. Trace: flags 100 with i = 2 gives 1, so the unit is flagged. With i = 0
                // it gives 100 % 10 = 0, so it is not flagged.
                int eventArr = (int)(devInfo[5] / Math.Pow(10, i));
                if (imOkay && !Single.IsNaN(eventArr) && eventArr % 10 == 1)
                {
                    view.RootNode.children[(int)DeviceTreeDisplayOrder.RC22][i].stateImageIndex = 2; // Check Status (2)
                    strStatus = strStatus = "Error (2)";
                    view.RootNode.children[(int)DeviceTreeDisplayOrder.RC22][i].nodeEvent = "Event Code 300: No Communication";
                    Rde300i_HW.LoadingSettings = true;
                }
                else //No comm porblems w/ this device detected
                {
                    if (imOkay)
                    {
                        strStatus = "OK";
                        view.RootNode.children[(int)DeviceTreeDisplayOrder.RC22][i].stateImageIndex = 0; //0==Green, 1=>Yellow, 2:=Red, 3:=Grey, 4:=MIA
                    }
                    else // have to get device info for this RC22 device but its still booting cause doesnt have proper comms yet
                    {
                        strStatus = "Booting Up";
                        view.RootNode.children[(int)DeviceTreeDisplayOrder.RC22][i].stateImageIndex = 1; //0==Green, 1=>Yellow, 2:=Red, 3:=Grey, 4:=MIA
                    }
                    view.RootNode.children[(int)DeviceTreeDisplayOrder.RC22][i].nodeEvent = string.Empty;
                }
                view.RootNode.children[(int)DeviceTreeDisplayOrder.RC22][i].nodeInfo = imOkay ?
                   string.Format("PN: {0}-0{1}\nSN: {2}\nFW: {3}\nStatus: {4}", devInfo[0], devInfo[1], devInfo[3], resultFW, strStatus) :
                   "PN:\nSN:\nFW:\nStatus: " + strStatus;
                AuxTreeNode node = view.RootNode.children[(int)DeviceTreeDisplayOrder.RC22][i];
                // && binds tighter than ||, so the suffix appears for RC22 #1 when FrontWashed, or
                // for #2 and #3 when RearWashed. For example, RearWashed and i = 1 gives "RC22 #2"
                // plus "(via Cell Wash)" on a new line.
                node.nodeTitle = (string.Format("RC22 #{0}{1}",
                    i + 1,
                    view.FrontWashed && i == 0 || view.RearWashed && (i == 1 || i == 2) ?
                    string.Format("\n(via Cell Wash)") : ""));
                addrs.Clear();
            }
        }

        /// <summary>
        /// Mars version of the RC22 reader, using digit i of SYS_EVENT_MARS_DVC_STATUS at
        /// devInfo[5]. A flagged Mars turns red but, unlike an RC22, does not set LoadingSettings.
        /// </summary>
        private void readMarsSettings(int numDevices)
        {
            bool imOkay = true;
            for (int i = 0; i < numDevices; i++)
            {
                List<int> addrs = RDE300iRegisters.MarsDeviceInfo[i].Select(mr => (int)mr).ToList();
                addrs.Add((int)RDE300iRegisters.RegisterAddress.SYS_EVENT_MARS_DVC_STATUS);
                List<float> devInfo = Rde300i_HW.getResultsData(addrs).Select(res => res.result).ToList();
                if (Single.IsNaN(devInfo[0]))
                {
                    Rde300i_HW.LoadingSettings = true;
                    imOkay = false;

                }

                string resultFW = devInfo[4].ToString();

                string strStatus = "---";
                int eventArr = (int)(devInfo[5] / Math.Pow(10, i));
                if (imOkay && eventArr % 10 == 1)
                {
                    view.RootNode.children[(int)DeviceTreeDisplayOrder.MARS][i].stateImageIndex = 2; // Check Status (2)
                    strStatus = strStatus = "Error (2)";
                    view.RootNode.children[(int)DeviceTreeDisplayOrder.MARS][i].nodeEvent = "Event Code 300: No Communication";
                }
                else //No comm porblems w/ this device detected
                {
                    if (imOkay)
                    {
                        strStatus = "OK";
                        view.RootNode.children[(int)DeviceTreeDisplayOrder.MARS][i].stateImageIndex = 0; //0==Green, 1=>Yellow, 2:=Red, 3:=Grey, 4:=MIA
                    }
                    else // have to get device info for this Mars but its still booting cause doesnt have proper comms yet
                    {
                        strStatus = "Booting Up";
                        view.RootNode.children[(int)DeviceTreeDisplayOrder.MARS][i].stateImageIndex = 1; //0==Green, 1=>Yellow, 2:=Red, 3:=Grey, 4:=MIA
                    }
                    view.RootNode.children[(int)DeviceTreeDisplayOrder.MARS][i].nodeEvent = string.Empty;
                }
                view.RootNode.children[(int)DeviceTreeDisplayOrder.MARS][i].nodeInfo = imOkay ?
                     string.Format("PN: {0}-0{1}\nSN: {2}\nFW: {3}\nStatus: {4}", devInfo[0], devInfo[1], devInfo[3], resultFW, strStatus) :
                     "PN:\nSN:\nFW:\nStatus: " + strStatus;
                addrs.Clear();
            }
        }
        #endregion

        #region Update Data Info

        /// <summary>
        /// Sets the model's IgnrCnxnUpdateUI flag from the view. The methods below raise the same
        /// flag only for the length of each deliberate DisconnectRDE300i call.
        /// </summary>
        private void View_IgnoreConnectionUpdates(object sender, bool ignore)
        {
            Rde300i_HW.IgnrCnxnUpdateUI = ignore;
        }

        //This function sets up the handler function for the qualDataDialog
        internal void setDataHelpBoxActionAuxErrCnt()
        {
            // The view holds a single UpdateHelpBoxData callback. This assignment and
            // setEventQueueViewHandler replace each other, so the last one called decides what the
            // help box shows.
            view.UpdateHelpBoxData = View_UpdateAuxErrCnt;
        }

        /// <summary>
        /// Leader configuration only: builds a report that starts with two blank lines and has one
        /// COM error line per RDE300i follower, Mars and RC22. Any other configuration shows "No
        /// followers".
        /// </summary>
        private void View_UpdateAuxErrCnt()
        {
            StringBuilder sb;
            bool validConfig2 = view.Configuration == (int)DeviceConfigEnum.RDE300I_LEADER;
            if (validConfig2)
            {
                sb = new StringBuilder();
                sb.Append("\n\n");
                AuxErrCntHelper(sb, ATONODEVICES.RDE300I);
                AuxErrCntHelper(sb, ATONODEVICES.MARS);
                AuxErrCntHelper(sb, ATONODEVICES.RC22);
                view.DataHelpBoxReport = sb.ToString();
            }
            else
            {
                view.DataHelpBoxReport = "No followers";
            }
        }

        internal void setEventQueueViewHandler()
        {
            view.UpdateHelpBoxData = View_UpdateEventLog;
        }
        private void View_UpdateEventLog()
        {
            StringBuilder sb = new StringBuilder();
            // Reads every register in EventCodeRegisters from the device and passes the raw float
            // values to the view in list order.
            var res = Rde300i_HW.getResultsData(RDE300iRegisters.EventCodeRegisters.Cast<int>().ToList()).Select(reg => reg.result);
            view.EventQueueReport = res.ToArray();
        }

        /// <summary>
        /// Device counts come from the data cache, and the error counters for consecutive devices
        /// are two register addresses apart. For example, the third Mars reads SYS_MARS_COM_ERRCNT
        /// + 4. The device name printed is the enum name, such as "MARS #3". Device types other
        /// than the three listed add nothing.
        /// </summary>
        private void AuxErrCntHelper(StringBuilder sb, ATONODEVICES dvc)
        {
            int numDvc;
            RDE300iRegisters.RegisterAddress firstRegister;
            switch (dvc)
            {
                case ATONODEVICES.RDE300I:
                    numDvc = (int)Math.Round(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.CFG_NUM_RDE300i_DEVICES));
                    firstRegister = RDE300iRegisters.RegisterAddress.SYS_RDE300i_COM_ERRCNT;
                    break;
                case ATONODEVICES.MARS:
                    numDvc = (int)Math.Round(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.CFG_NUM_MARS_DEVICES));
                    firstRegister = RDE300iRegisters.RegisterAddress.SYS_MARS_COM_ERRCNT;
                    break;
                case ATONODEVICES.RC22:
                    numDvc = (int)Math.Round(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.CFG_NUM_RC22_DEVICES)) & 0x3F;
                    firstRegister = RDE300iRegisters.RegisterAddress.SYS_RC22_COM_ERRCNT;
                    break;
                default:
                    return;
            }
            for (int i = 0; i < numDvc; i++)
            {
                sb.Append(string.Format("\t{0} #{1} COM Errors: {2} \n\n", dvc, i + 1, Rde300i_HW.getDataCacheValue(firstRegister + (2 * i))));

            }
        }

        #endregion

        #region Module Calibration
        private void View_ReadModuleCalibration(object sender, EventArgs e)
        {
            if (Rde300i_HW.Connected)
            {
                // Builds the calibration table from a fresh read and replaces the view's table
                // with it.
                setupCalModuleTable();
            }
            else
            {
                setConnectionStatus();
            }
        }

        private void View_UpdateModuleCalibration(object sender, DataEventArgs dea)
        {
            if (Rde300i_HW.Connected)
            {
                // Writes the edited block starting at dea.startRegister. The view's existing table
                // is then cleared and refilled from a new read of the calibration registers.
                Rde300i_HW.WriteMultipleRegisters(dea.startRegister, dea.writeBuffer, true);
                populateModuleCalTable(view.ModuleCalData, RDE300iRegisters.ModuleCalibrationRegisters.Select(mr => (int)mr).ToList());
            }
            else
            {
                setConnectionStatus();
            }
        }

        #endregion

        #region Flash Dump

        /// <summary>
        /// Gives the caller the number of CRC mismatches counted since the last completion, and
        /// starts the count again from zero.
        /// </summary>
        private void View_FlashDumpComplete(object sender, FlashDumpEventArgs fda)
        {
            fda.errCnt = flashDumpErrCnt;
            flashDumpErrCnt = 0;
        }

        #endregion

        #region Housekeeping Updates

        private void View_UpdateConnectionStatus(object sender, EventArgs ea)
        {
            setConnectionStatus();
        }

        #endregion

        #region Write Register

        /// <summary>
        /// Returns the result of writing the values. It is false when disconnected or when the
        /// dictionary is empty, since no write happens then. After the write, it raises the model's
        /// LoadingSettings flag and polls every 200 ms, at most 50 times (about 10 s), until the
        /// model clears it. A timeout does not change the returned value.
        /// </summary>
        public async Task<bool> UpdateSettings(Dictionary<int, float> values)
        {
            bool allGood = false;
            if (Rde300i_HW.Connected)
            {
                int i = 0;
                await Task.Run(() =>
                {
                    if (values.Count > 0)
                    {
                        allGood = Rde300i_HW.writeRegisters(values);
                    }
                    Rde300i_HW.LoadingSettings = true;
                    // The post-increment test lets i run from 0 to 49 here, giving at most 50
                    // waits.
                    while (i++ < 50 && Rde300i_HW.LoadingSettings)
                    {
                        Task.Delay(200).Wait();
                    }
                });
            }
            return allGood;
        }

        /// <summary>
        /// Sends the whole shadow buffer in one multi-register write, starting at the first config
        /// register, with the caller's delay. updateConfig must have filled the buffer first.
        /// </summary>
        public async Task<bool> UpdateConsecutiveSettings(int delay)
        {
            bool allGood = false;
            if (Rde300i_HW.Connected)
            {
                await Task.Run(() =>
                {
                    allGood = Rde300i_HW.WriteMultipleRegisters((UInt16)RDE300iRegisters.CfgRegisters[0], configShadowBuffer, true, delay);
                });
            }
            return allGood;
        }

        /// <summary>
        /// Only when connected, writes -1 to the factory data command register as a single-value
        /// multi-register write. It returns false without writing when not connected.
        /// </summary>
        public async Task<bool> EraseExtFlash(int delay)
        {
            bool allGood = false;
            if (Rde300i_HW.Connected)
            {
                await Task.Run(() => {
                    allGood = !Rde300i_HW.WriteMultipleRegisters((UInt16)RDE300iRegisters.SystemEventRegisters.SYS_FACTORY_DATA_COMMAND, new float[] { -1 }, true, delay);
                });
            }
            return allGood;
        }

        /// <summary>
        /// Writes 1 to the IV trigger register without checking the result or the connection state
        /// first.
        /// </summary>
        public async Task TriggerSweep()
        {
            await Task.Run(() => {
                Rde300i_HW.writeRegisters(new Dictionary<int, float>() { { (int)RDE300iRegisters.RegisterAddress.IvTrigger, 1 } });
            });
        }

        /// <summary>
        /// The status reads "Updating Settings..." while the background write runs and is then
        /// replaced with the outcome. With null arguments or an empty dictionary it stays "Updating
        /// Settings...".
        /// </summary>
        private async void View_UpdateRegister(object sender, DataEventArgs dea)
        {
            if (Rde300i_HW.Connected)
            {
                string status = "Updating Settings...";
                view.Status = status;
                
                await Task.Run(() =>
                {
                    if (dea != null && dea.dataValuesToUpdate.Count > 0)
                    {
                        bool writeResult = Rde300i_HW.writeRegisters(dea.dataValuesToUpdate);
                        if (writeResult)
                        {
                            status = "Successfully updated settings";
                        }
                        else
                        {
                            status = "Failed to update settings";
                        }
                    }
                });
                view.Status = status;
            }
        }

        /// <summary>
        /// Stops the data loop, then writes address, baud rate and data format, taken from the
        /// dictionary by their register addresses, as one three-value block. A missing key throws.
        /// view.Connected is set from the write result, but setConnectionStatus then sets it again
        /// from the model.
        /// </summary>
        private async Task ModbusSession_UpdateModbusSettings(Fenmelin.Modbus.ModbusEventArgs mea)
        {
            if (Rde300i_HW.Connected)
            {
                bool worked = false;
                await Task.Run(() =>
                {
                    Rde300i_HW.stopDataLoop();
                    float[] buffer = new float[3];
                    buffer[0] = mea.dataValuesToUpdate[(int)RDE300iRegisters.RegisterAddress.RTU_Address];
                    buffer[1] = mea.dataValuesToUpdate[(int)RDE300iRegisters.RegisterAddress.RTU_BaudRate];
                    buffer[2] = mea.dataValuesToUpdate[(int)RDE300iRegisters.RegisterAddress.RTU_Data_Format];
                    worked = Rde300i_HW.updateUserComSettings(buffer);
                });
                view.Connected = worked;
            }
            setConnectionStatus();
        }

        #endregion

        #region User SubFunctions

        #region Configuration

        /// <summary>
        /// Reads every config register from the device. The first value sets view.Configuration
        /// before the rest (see the comment below). Each value is copied into the shadow buffer at
        /// the same index and passed to the config object. The RC22 count register also supplies
        /// the front and rear wash flags.
        /// </summary>
        public void updateConfig(Configurations.RDE300i_Config config)
        {
            List<ModbusRegisterResult<float>> configVal = getRegisterResults(RDE300iRegisters.CfgRegisters);

            view.Configuration = (int)Math.Round(configVal[0].result);
            ///
            /// Must first update the views configuration before reading the out current setting
            ///     This is to prevent views, with out current select, from shutting of the output
            configShadowBuffer = new float[RDE300iRegisters.CfgRegisters.Count];
            for (int i = 0; i < configVal.Count; i++)
            {
                if (configVal[i].register.Address == (int)RDE300iRegisters.RegisterAddress.CFG_NUM_RC22_DEVICES)
                {
                    // Casting to byte keeps the low eight bits. For example, 131 (0x83) sets
                    // FrontWashed, clears RearWashed, and leaves a count of 3 after the 0x3F mask
                    // used elsewhere.
                    byte state = (byte)configVal[i].result;
                    view.FrontWashed = (state & 0x80) > 0 ? true : false;
                    view.RearWashed = (state & 0x40) > 0 ? true : false;
                }
                configShadowBuffer[i] = configVal[i].result;
                config.updateConfigValue(configVal[i].register.Address, configVal[i].result);

            }
        }
        /// <summary>
        /// The buffer index comes from getConfigWriteBufferIdx, which must follow the same
        /// CfgRegisters order that updateConfig used to fill the buffer.
        /// </summary>
        public void updateConfigShadowRegister(int register, float val)
        {
            configShadowBuffer[Configurations.RDE300i_Config.getConfigWriteBufferIdx(register)] = val;
        }
        public float getConfigShadowRegisterVal(int register)
        {
            return configShadowBuffer[Configurations.RDE300i_Config.getConfigWriteBufferIdx(register)];
        }

        #endregion

        #region Data Results

        /// <summary>
        /// Converts the enum addresses to ints in list order, so the results come back in the same
        /// order as dataRegs.
        /// </summary>
        public List<ModbusRegisterResult<float>> getRegisterResults(List<RDE300iRegisters.RegisterAddress> dataRegs)
        {
            List<int> converted = new List<int>();
            foreach (RDE300iRegisters.RegisterAddress mr in dataRegs)
            {
                converted.Add((int)mr);
            }
            return Rde300i_HW.getResultsData(converted);
        }

        /// <summary>
        /// Reads one register. It returns NaN when the model gives null or anything other than
        /// exactly one result.
        /// </summary>
        public float getRegisterResult(int datareg)
        {
            List<ModbusRegisterResult<float>> results = Rde300i_HW.getResultsData(
                new List<int>() { datareg });
            if (results != null && results.Count == 1)
            {
                return results[0].result;
            }
            else
                return Single.NaN;
        }

        #endregion

        #region Data Output

        private void setupBlankOutput()
        {
            DataTable tableResultsData = buildResultsTable();
            view.MeasurementsData = tableResultsData;
        }

        /// <summary>
        /// Builds the measurements table. It holds a "Module 1" section of this unit's registers
        /// minus the ignore set, and an optional engineering section. In the leader configuration,
        /// follower module, Mars and RC22 sections follow. A Cell Wash section is added when front
        /// washing is set and at least one RC22 exists. The current IV curve goes to the view with
        /// the table.
        /// </summary>
        private void setupConfig1Output(bool includeEng)
        {
            List<int> measurementGetRegisters;
            int config = (int)Math.Round(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.CFG_CONFIG));
            OutputsIndexer.deviceOffset = 0;
            OutputsIndexer.tabDevice = ATONODEVICES.RDE300I;
            OutputsIndexer.isMe = true;
            bool isConfig2 = config == (int)DeviceConfigEnum.RDE300I_LEADER;

            // The +1 counts this unit along with its followers. For example, a cached value of 2
            // gives 3, and the follower loop adds "Module 2" and "Module 3".
            int numRDE300i = (int)Math.Round(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.CFG_NUM_RDE300i_DEVICES)) + 1;
            int numRC22 = (int)Math.Round(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.CFG_NUM_RC22_DEVICES)) & 0x3F;
            int numMars = (int)Math.Round(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.CFG_NUM_MARS_DEVICES));
            DataTable tableResultsData = buildResultsTable();

            /// Hashset and populate getRegisterList minus ignrSet
            HashSet<RDE300iRegisters.RegisterAddress> ignrSet = createIgnoreRegSet(numRDE300i, numRC22, numMars);
            measurementGetRegisters = RDE300iRegisters.MeasurementRegisters[0].Where(mr => !(ignrSet.Contains(mr)))
                .Select(mr => (int)mr).ToList();
            populateTable(tableResultsData, "Module 1", measurementGetRegisters);

            //Measurements tab should also include the iv curve plot
            Rde300i_IVCurve ivCurve = Rde300i_HW.currentIV;

            /// Engineering Values
            if (includeEng)
            {
                // isEngTab stops populateTable from adding serial and address rows to the
                // engineering section. It is cleared right after, so later sections get those rows
                // again.
                OutputsIndexer.isEngTab = true;
                measurementGetRegisters = RDE300iRegisters.EngineeringMeasurementRegisters.Select(mr => (int)mr).ToList();
                populateTable(tableResultsData, "Module 1 Engineering", measurementGetRegisters);
                OutputsIndexer.isEngTab = false;
            }

            // From here on the sections describe other devices, so getDeviceInfo reads follower or
            // aux serial numbers and addresses instead of this unit's own.
            OutputsIndexer.isMe = false;
            if (isConfig2)
            {
                for (int i = 1; i < numRDE300i; i++)
                {
                    measurementGetRegisters = RDE300iRegisters.MeasurementRegisters[i].Select(mr => (int)mr).ToList();
                    OutputsIndexer.deviceOffset = i;
                    populateTable(tableResultsData, string.Format("Module {0}", i + 1), measurementGetRegisters);
                }
                appendDeviceOutputs(new OutputsSectionAppender(numMars, ATONODEVICES.MARS, RDE300iRegisters.Mars_MeasurementsRegisters, tableResultsData));
                appendDeviceOutputs(new OutputsSectionAppender(numRC22, ATONODEVICES.RC22, RDE300iRegisters.RC22_MeasurementsRegisters, tableResultsData));
            }

            if (view.FrontWashed && numRC22 > 0) // cellwash front unit should attach to an rc22's serial number.
            {
                OutputsIndexer.tabDevice = ATONODEVICES.CELLWASH;
                OutputsIndexer.deviceOffset = 0;
                populateTable(tableResultsData, "Cell Wash 1", cellWashRegisters);
            }

            view.UpdateIvCurve("Module 1", ivCurve);
            view.MeasurementsData = tableResultsData;

        }

        /// <summary>
        /// True only when every one of the first numRde300i devices has cached power and current
        /// outputs that are not NaN, checked 1000 addresses apart.
        /// </summary>
        private bool confirmPI(int numRde300i)
        {
            bool imOkay = true;
            for (int i = 0; i < numRde300i; i++)
            {
                imOkay &= !(Single.IsNaN(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.MEAS_P_OUTPUT + (1000 * i))) ||
                    Single.IsNaN(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.MEAS_I_OUTPUT + (1000 * i))));
            }

            return imOkay;
        }

        /// <summary>
        /// Points the shared indexer at the device type, then adds one section per device titled
        /// with the enum name and a 1-based number, such as "MARS 2". deviceOffset is set to the
        /// device's index. Unlisted device types add nothing.
        /// </summary>
        private void appendDeviceOutputs(OutputsSectionAppender appender)
        {
            OutputsIndexer.deviceOffset = 0;
            switch (appender.device)
            {
                case ATONODEVICES.RDE300I:
                    OutputsIndexer.tabDevice = ATONODEVICES.RDE300I;
                    break;
                case ATONODEVICES.RC22:
                    OutputsIndexer.tabDevice = ATONODEVICES.RC22;
                    break;
                case ATONODEVICES.MARS:
                    OutputsIndexer.tabDevice = ATONODEVICES.MARS;
                    break;
                default:
                    return;
            }
            for (int i = 0; i < appender.numDevices; i++)
            {
                List<int> getList = appender.refNestedLists[i].Select(mr => (int)mr).ToList();
                OutputsIndexer.deviceOffset = i;
                populateTable(appender.dtable, OutputsIndexer.tabDevice + " " + (i + 1), getList);
            }
            return;
        }
        /// <summary>
        /// Collects per-device registers to leave out of the Module 1 section. The limit norm
        /// factor is always left out. Which normed factors are dropped depends on the RC22 count
        /// (0, 1 or 3) and, for three RC22s, on there being no Mars. Any other RC22 count drops
        /// none. A cached DBID of 2 also drops global and diffuse irradiance. Trace: 2 devices and
        /// no RC22 give 2 × 4 = 8 entries.
        /// </summary>
        private HashSet<RDE300iRegisters.RegisterAddress> createIgnoreRegSet(int numRde300i, int numRc22, int numMb)
        {
            /// Add in always Ignore
            HashSet<RDE300iRegisters.RegisterAddress> ignrSet = new HashSet<RDE300iRegisters.RegisterAddress>();
            ignrSet.UnionWith(getFwrRegs(numRde300i, RDE300iRegisters.RegisterAddress.MEAS_LIM_NORM_FTOR_PMAX));
            // Comparison values
            if (numRc22 == 0)
            {
                ignrSet.UnionWith(getFwrRegs(numRde300i, RDE300iRegisters.RegisterAddress.MEAS_I_OUTPUT_NORMED_FTOR));
                ignrSet.UnionWith(getFwrRegs(numRde300i, RDE300iRegisters.RegisterAddress.MEAS_PMP_NORMED_FTOR));
                ignrSet.UnionWith(getFwrRegs(numRde300i, RDE300iRegisters.RegisterAddress.MEAS_Isc_NORMED_FTOR));
            }
            else if (numRc22 == 1)
            {
                if (numMb == 0)
                {
                    ignrSet.UnionWith(getFwrRegs(numRde300i, RDE300iRegisters.RegisterAddress.MEAS_PMP_NORMED_FTOR));
                }
                ignrSet.UnionWith(getFwrRegs(numRde300i, RDE300iRegisters.RegisterAddress.MEAS_PMP_NORMED_FTOR));
                ignrSet.UnionWith(getFwrRegs(numRde300i, RDE300iRegisters.RegisterAddress.MEAS_Isc_NORMED_FTOR));
            }
            else if (numRc22 == 3)
            {
                if (numMb == 0)
                {
                    ignrSet.UnionWith(getFwrRegs(numRde300i, RDE300iRegisters.RegisterAddress.MEAS_PMP_NORMED_FTOR));
                }
            }
            /// Add irradiance Global,Diffuse, Global_Tsc if FSR Light Sensor
            if ((int)Math.Round(Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.COMM_DBID)) == 2)
            {
                ignrSet.UnionWith(getFwrRegs(numRde300i, RDE300iRegisters.RegisterAddress.MEAS_GLOBAL_IRRADIANCE));
                ignrSet.UnionWith(getFwrRegs(numRde300i, RDE300iRegisters.RegisterAddress.MEAS_DIFFUSE_IRRADIANCE));
            }
            return ignrSet;
        }

        /// <summary>
        /// Returns start, start + 1000, start + 2000 and so on, one address per device. For
        /// example, three devices give three addresses.
        /// </summary>
        private List<RDE300iRegisters.RegisterAddress> getFwrRegs(int numDevices, RDE300iRegisters.RegisterAddress start)
        {
            List<RDE300iRegisters.RegisterAddress> regadds = new List<RDE300iRegisters.RegisterAddress>();
            for (int i = 0; i < numDevices; i++)
            {
                regadds.Add(start + (1000 * i));
            }
            return regadds;
        }

        /// <summary>
        /// Two read-only string columns, Name and Value. populateTable and getDeviceInfo fill them
        /// by those exact names.
        /// </summary>
        private DataTable buildResultsTable()
        {
            DataTable table = new DataTable("MeasurementsTable");
            DataColumn column;

            // Create new DataColumn, set DataType, ColumnName and add to DataTable.    
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "Name";
            column.AutoIncrement = false;
            column.Caption = "Name";
            column.ReadOnly = true;
            column.Unique = false;
            // Add the Column to the DataColumnCollection.
            table.Columns.Add(column);

            // Create second column.
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "Value";
            column.AutoIncrement = false;
            column.Caption = "Value";
            column.ReadOnly = true;
            column.Unique = false;
            // Add the column to the table.
            table.Columns.Add(column);

            return table;
        }

        private void setupCalModuleTable()
        {
            DataTable tableResultsData = buildModuleCalTable();
            populateModuleCalTable(tableResultsData, RDE300iRegisters.ModuleCalibrationRegisters.Select(mr => (int)mr).ToList());
            view.ModuleCalData = tableResultsData;
        }

        /// <summary>
        /// Same shape as the results table, but with a Parameter column, and the Value column is
        /// left writable so the view can edit calibration values.
        /// </summary>
        private DataTable buildModuleCalTable()
        {
            DataTable table = new DataTable("ModuleCalTable");
            DataColumn column;

            // Create new DataColumn, set DataType, ColumnName and add to DataTable.    
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "Parameter";
            column.AutoIncrement = false;
            column.Caption = "Parameter";
            column.ReadOnly = true;
            column.Unique = false;
            // Add the Column to the DataColumnCollection.
            table.Columns.Add(column);

            // Create second column.
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "Value";
            column.AutoIncrement = false;
            column.Caption = "Value";
            column.ReadOnly = false;
            column.Unique = false;
            // Add the column to the table.
            table.Columns.Add(column);

            return table;
        }

        internal bool setLeaderNormFtor(float pmaxNormFactor, float iscNormFactor)
        {
            float[] normFtors = new float[] { pmaxNormFactor, iscNormFactor };
            // Writes the two factors as one block starting at the limit norm factor register: PMAX
            // first, Isc second. The same order is used for followers below.
            return Rde300i_HW.WriteMultipleRegisters((ushort)RDE300iRegisters.CommRegisters.MEAS_LIM_NORM_FTOR_PMAX, normFtors, true);
        }

        /// <summary>
        /// Returns the reciprocals of this unit's cached Pmp and Isc. For example, Pmp 250 gives
        /// 0.004. It returns null if either value is NaN. A zero gives infinity under float
        /// division.
        /// </summary>
        internal List<float> calcLdrNormFactors()
        {
            List<float> retValues = new List<float> ();
            float myPmp = Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.MEAS_PMP);
            float myIsc = Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.MEAS_Isc);
            if (Single.IsNaN(myPmp) || Single.IsNaN(myIsc)) return null;

            retValues.Add(1F / myPmp); retValues.Add(1F / myIsc);
            return retValues;
        }

        /// <summary>
        /// Follower i's values are cached at offset 1000 × (i + 1). The result is a flat list of
        /// pairs (PMAX factor, Isc factor per follower), so 2 followers give 4 values. Any NaN
        /// returns null.
        /// </summary>
        internal List<float> calcFwrNormFactors(int numFollowers)
        {
            List<float> retValues = new List<float>();
            for (int i = 0; i < numFollowers; i++) 
            { 
                float fwrPmpNotNormalized = Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.MEAS_PMP + (1000 * (i + 1)));
                float fwrIscNotNormalized = Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.MEAS_Isc + (1000 * (i + 1)));
                if (Single.IsNaN(fwrPmpNotNormalized) || Single.IsNaN(fwrIscNotNormalized))return null;

                retValues.Add(1f / fwrPmpNotNormalized); retValues.Add(1f / fwrIscNotNormalized);
            }
            return retValues;
        }

        /// <summary>
        /// Unlocks calibration on the leader, drops the model connection and opens the low-side
        /// client. For each pair it selects the follower's address, reads its serial and writes and
        /// verifies the two factors. An optional Mars reset follows. It then closes the client,
        /// re-enables Modbus mode and reconnects the model; a failed reconnect makes the result
        /// false.
        /// </summary>
        internal async Task<bool> setFollowerNormFtor(int numFollowers, List<float> normFactors, bool rstMarsTloss = false)
        {
            // The list must hold exactly two values per follower. For example, 2 followers with 4
            // factors pass; 3 factors give 3 / 2 = 1, which does not match 2 followers.
            if (numFollowers != normFactors.Count / 2) return false;
            bool valid = false;
            float ldrSn = Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.COMM_DVC_SERIAL_NO);

            /// Write all normfactors to units
            Rde300i_HW.WriteRegister((UInt16)RDE300iRegisters.CommRegisters.COMM_CAL_UNLOCK,
                RDE300iKeys.LOCK_KEY);
            Rde300i_HW.IgnrCnxnUpdateUI = true;
            Rde300i_HW.DisconnectRDE300i();
            Rde300i_HW.IgnrCnxnUpdateUI = false;

            CommSettings coms = new CommSettings(modbusSession.ComPortString,
                CommSettings.getBaudRateIndex(modbusSession.BaudRate),
                modbusSession.DataFormat);
            // The client opens at address 30, the first follower address. Inside the loop, each
            // follower's address is set before it is read.
            coms.Address = 30;

            RDE300i_LowSideCommand.CommSettings = coms;
            await Task.Delay(200);
            valid = RDE300i_LowSideCommand.Connect(coms);
            if (valid)
            {
                // i steps by 2, so i / 2 is the follower index: i = 0 selects address 30 and i = 2
                // selects address 31.
                for (int i = 0; i < normFactors.Count; i += 2)
                {
                    //follower addresses are alwasy increase starting at 30
                    RDE300i_LowSideCommand.Client.setRTUaddress((30) + i / 2);
                    //get serial number form next unit
                    List<float> ret = RDE300i_LowSideCommand.Client.ReadRegister<float>((UInt16)RDE300iRegisters.CommRegisters.COMM_DVC_SERIAL_NO);
                    valid &= ret != null && ret.Count == 1;
                    if (valid)
                    {
                        float fwrSn = ret[0];
                        /// Verify serial number does not match leaders
                        valid &= !HelperFunctions.fCompare(fwrSn, ldrSn, 0.001F);

                        if (valid)
                        {
                            /// unlock register and write follower normfactors
                            RDE300i_LowSideCommand.Client.WriteRegister<float>((UInt16)RDE300iRegisters.CommRegisters.COMM_CAL_UNLOCK,
                                RDE300iKeys.LOCK_KEY); //unlock calibration register
                            RDE300i_LowSideCommand.Client.WriteRegister<float[]>((ushort)RDE300iRegisters.CommRegisters.MEAS_LIM_NORM_FTOR_PMAX,
                                new float[] { normFactors[i], normFactors[i + 1] });
                            await Task.Delay(100); //delay so eeprom writes properly
                            // Reads back with a count of 4 and expects two floats. Both must match
                            // the values just written, or the loop stops.
                            List<float> res = RDE300i_LowSideCommand.Client.ReadRegister<float>((ushort)RDE300iRegisters.CommRegisters.MEAS_LIM_NORM_FTOR_PMAX, 4);
                            valid &= res != null && res.Count == 2;
                            if (valid)
                            {
                                valid &= HelperFunctions.fCompare(res[0], normFactors[i]);
                                valid &= HelperFunctions.fCompare(res[1], normFactors[i + 1]);
                            }
                        }
                    }
                    // Stops at the first failure. Followers after it are not written, and the Mars
                    // reset below is skipped.
                    if (!valid)
                    {
                        /// something funky happened break out
                        break;
                    }

                    //using offset 30 cause the first follower unit will always be address 30
                    //will need to readdress this when multiple rde300i devices (not followers) implemented
                }
            }
            /// if successful, reset mars to fix t-loss
            if (valid && rstMarsTloss)
            {
                // Runs only once the follower writes succeeded. valid is reassigned here, so the
                // return value then reflects the Mars reset and the reconnect.
                int tries = 0;
                valid = false;
                // Address 16 is the Mars base address used in auxDeviceInfo. The reset value is
                // written to register 1100 up to five times until the write returns 1. Register 1
                // is then read up to five times until it equals 0.
                RDE300i_LowSideCommand.Client.setRTUaddress(16);
                while (!valid && tries < 5)
                {
                    valid = RDE300i_LowSideCommand.Client.WriteRegister<UInt16>((ushort)1100,
                                RDE300iKeys.MARS_RST_T_LOSS) == 1;
                    tries++;
                }
                if (valid)
                {
                    tries = 0;
                    valid = false;
                    while (!valid && tries < 5)
                    {
                        List<float> listF = RDE300i_LowSideCommand.Client.ReadRegister<float>((ushort)1);
                        valid = listF != null && listF.Count == 1 && HelperFunctions.fCompare(listF[0], 0F);
                        tries++;
                    }
                }
            }


            /// Close Connection High/Low side with passthru if necessary
            RDE300i_LowSideCommand.Client.Disconnect();

            // Runs whether or not the writes succeeded, so the low-side client is closed and the
            // model reconnected with the session's settings on every path past the first check.
            await RDE300i_LowSideCommand.ModbusModeEnable(modbusSession.ModbusAddress);
            valid &= Rde300i_HW.ConnectToRDE300i_RTU(modbusSession.ModbusAddress,
                modbusSession.ComPortString,
                modbusSession.BaudRate,
                (Fenmelin.Modbus.ModbusRTUClient.RtuDataFormat)modbusSession.DataFormat);

            return valid;
        }

        /// <summary>
        /// Returns a flat list: the leader's pair, then each follower's pair. A pair whose read
        /// fails or has the wrong length is skipped, so later pairs move forward and the list can
        /// hold fewer than 2 × (numFollowers + 1) values. The reconnect result does not change what
        /// is returned.
        /// </summary>
        internal async Task<List<float>> getNormFtor(int numFollowers)
        {
            bool valid = true;
            List<float> nfList = new List<float>();
            Rde300i_HW.IgnrCnxnUpdateUI = true;
            Rde300i_HW.DisconnectRDE300i();
            Rde300i_HW.IgnrCnxnUpdateUI = false;
            CommSettings coms = new CommSettings(modbusSession.ComPortString,
                CommSettings.getBaudRateIndex(modbusSession.BaudRate),
                modbusSession.DataFormat);
            // The low-side client starts at address 30; each read below switches the RTU address
            // first: the leader at its own address, follower i + 1 at 30 + i as in
            // setFollowerNormFtor.
            coms.Address = 30;

            RDE300i_LowSideCommand.CommSettings = coms;
            await Task.Delay(200);
            RDE300i_LowSideCommand.Connect(coms);
            //leader normfactors
            RDE300i_LowSideCommand.Client.setRTUaddress(modbusSession.ModbusAddress);
            List<float> res = RDE300i_LowSideCommand.Client.ReadRegister<float>((UInt16)RDE300iRegisters.CommRegisters.MEAS_LIM_NORM_FTOR_PMAX, 4);
            if (res != null && res.Count == 2)
            {
                nfList.Add(res[0]);
                nfList.Add(res[1]);
            }

            // The unlock goes to whichever address is selected at this point, which is the
            // leader's, before the follower reads.
            RDE300i_LowSideCommand.Client.WriteRegister<float>((UInt16)RDE300iRegisters.CommRegisters.COMM_CAL_UNLOCK,
                RDE300iKeys.LOCK_KEY);
            for (int i = 0; i < numFollowers; i++)
            {
                RDE300i_LowSideCommand.Client.setRTUaddress(30 + i);
                res = RDE300i_LowSideCommand.Client.ReadRegister<float>((UInt16)RDE300iRegisters.CommRegisters.MEAS_LIM_NORM_FTOR_PMAX, 4);
                if (res != null && res.Count == 2)
                {
                    nfList.Add(res[0]);
                    nfList.Add(res[1]);
                }
            }
            RDE300i_LowSideCommand.Client.Disconnect();
            await RDE300i_LowSideCommand.ModbusModeEnable(modbusSession.ModbusAddress);
            valid = Rde300i_HW.ConnectToRDE300i_RTU(modbusSession.ModbusAddress,
                modbusSession.ComPortString,
                modbusSession.BaudRate,
                (Fenmelin.Modbus.ModbusRTUClient.RtuDataFormat)modbusSession.DataFormat);

            return nfList;
        }

        internal bool normalizationTrigger()
        {
            // Raises the model timeout to 5000 before the pulse write. resetTimeOut must be called
            // afterwards to go back to the baud-based value.
            Rde300i_HW.setTimeOut(5000);
            return Rde300i_HW.WriteRegister((UInt16)RDE300iRegisters.CommRegisters.MEAS_NORM_COMMAND_PULSE, RDE300iKeys.NORM_TRIGGER);
        }

        internal void resetTimeOut()
        {
            // Uses 200 at 38400 baud or more and 500 below, so slower links get the longer wait.
            if (Rde300i_HW.Client.getBaudRate() >= 38400)
            {
                Rde300i_HW.setTimeOut(200);
            }
            else
            {
                Rde300i_HW.setTimeOut(500);//more delay at lower baud rates.
            }
        }

        internal bool checkConnection()
        {
            return Rde300i_HW.Ping();
        }
        #endregion

        /// <summary>
        /// Adds a title row when the title is longer than one character, followed by device info
        /// rows unless this is the engineering section. It then adds one row per result that has a
        /// register. It returns the row count as it stood just after the title row, which is the
        /// index of the first row after it.
        /// </summary>
        private int populateTable(DataTable table, string resultsLocation, List<int> regs)
        {
            int rowCount = table.Rows.Count;
            /// Skipped for a case
            if (resultsLocation.Length > 1)
            {
                DataRow row = table.NewRow();
                row["Name"] = resultsLocation;
                row["Value"] = "";
                table.Rows.Add(row);
                rowCount++;
                if (!OutputsIndexer.isEngTab)
                {
                    getDeviceInfo(table);
                }
            }
            List<ModbusRegisterResult<float>> getRes = Rde300i_HW.getResultsData(regs);

            foreach (ModbusRegisterResult<float> mr in getRes)
            {
                if (mr != null && mr.register != null)
                {
                    DataRow row = table.NewRow();
                    row["Name"] = mr.register.Name;
                    // The match needs the trailing space. Only this register keeps its raw number;
                    // every other value is shown with three decimals and units, for example
                    // 12.3456 V as "12.346 V".
                    if (row["Name"].ToString() == "Firmware Revision High Side ")
                    {
                        row["Value"] = mr.result;
                    }
                    else
                    {
                        row["Value"] = string.Format("{0:F3} {1}", mr.result, mr.register.Units);
                    }
                    table.Rows.Add(row);
                }

            }
            return rowCount;
        }

        /// <summary>
        /// Reads first, then clears the table and refills it with six-decimal values. It returns
        /// the row count from before the clear.
        /// </summary>
        private int populateModuleCalTable(DataTable table, List<int> regs)
        {
            int numRows = table.Rows.Count;

            // Populate Module Calibration Table
            List<ModbusRegisterResult<float>> getRes = Rde300i_HW.getResultsData(regs);
            table.Clear();
            foreach (ModbusRegisterResult<float> mr in getRes)
            {
                if (mr.register != null)
                {
                    DataRow row = table.NewRow();
                    row["Parameter"] = mr.register.Name;
                    row["Value"] = string.Format("{0:F6}", mr.result);
                    table.Rows.Add(row);
                }

            }
            return numRows;
        }

        /// <summary>
        /// This unit's own section shows its cached serial and the session address. RDE300i
        /// followers use deviceOffset - 1, because Module 2 has deviceOffset 1 but is follower 0:
        /// address 30, serial SN_Fwr1. Other devices use deviceOffset directly. Cell Wash gets only
        /// the address row. Only RC22 and Mars get a Status row.
        /// </summary>
        private void getDeviceInfo(DataTable table)
        {
            DataRow row = table.NewRow();
            int offset = (OutputsIndexer.tabDevice == ATONODEVICES.RDE300I) ? OutputsIndexer.deviceOffset - 1 : OutputsIndexer.deviceOffset;
            if (OutputsIndexer.tabDevice != ATONODEVICES.CELLWASH)
            {
                row["Name"] = auxDeviceInfo[OutputsIndexer.tabDevice].deviceName + " Serial Number";
                row["Value"] = (OutputsIndexer.isMe) ?
                    Rde300i_HW.getDataCacheValue(RDE300iRegisters.RegisterAddress.COMM_DVC_SERIAL_NO).ToString() :
                    Rde300i_HW.getDataCacheValue(auxDeviceInfo[OutputsIndexer.tabDevice].serialNumRegister +
                    (100 * offset)).ToString();
                table.Rows.Add(row);
                row = table.NewRow();
            }
            row["Name"] = (OutputsIndexer.isMe) ? "Modbus Address" : "Aux Modbus Address";
            row["Value"] = (OutputsIndexer.isMe) ?
                modbusSession.ModbusAddress.ToString() :
                (auxDeviceInfo[OutputsIndexer.tabDevice].modbusAddress + offset).ToString();
            table.Rows.Add(row);

            if (OutputsIndexer.tabDevice == ATONODEVICES.RC22 || OutputsIndexer.tabDevice == ATONODEVICES.MARS)
            {
                RDE300iRegisters.RegisterAddress deviceStatusRegister = (OutputsIndexer.tabDevice == ATONODEVICES.CELLWASH) ? RDE300iRegisters.RegisterAddress.Status_CellWash :
                    (OutputsIndexer.tabDevice == ATONODEVICES.RC22 ?
                    RDE300iRegisters.RegisterAddress.SYS_EVENT_RC22_DVC_FLAGS :
                    RDE300iRegisters.RegisterAddress.SYS_EVENT_MARS_DVC_STATUS);
                row = table.NewRow();
                row["Name"] = "Status";
                // Decimal digit deviceOffset of the cached status value: 0 shows "0.000", anything
                // else "2.000", the same numbers as the tree's green and red. E.g. value 10 at
                // offset 1 gives 10 / 10 = 1, 1 % 10 = 1, so "2.000"; value 1 there gives 0.1,
                // cut to 0, so "0.000".
                row["Value"] = ((int)(Rde300i_HW.getDataCacheValue(deviceStatusRegister) / Math.Pow(10, OutputsIndexer.deviceOffset)) % 10 == 0) ?
                    string.Format("{0:0.000}", 0f) :
                    string.Format("{0:0.000}", 2f);
                table.Rows.Add(row);
            }
        }

        public bool stopLiveData()
        {
            return Rde300i_HW.stopDataLoop();
        }

        #region Firmware Update
        /// <summary>
        /// Chooses a path by file name. A name ending in "bin" (checked without the dot) puts the
        /// low side into stage 1 and sends the file by YMODEM. A name ending in ".efm8" runs the
        /// high-side update. The model connection is dropped first in both cases. After success the
        /// progress bar is advanced for 16 s (low side) or 5 s (high side).
        /// </summary>
        public async Task<bool> Bootload(BootloadEventArgs bea)
        {
            bool tryAgain = false;
            string lowerFilename = bea.bootFile.ToLower();
            int delay = 0;
            bea.bootProgressBarLbl.Report("Parsing firmware file...");
            bea.bootProgressBar.Report(1);
            string comPort = modbusSession.ComPortString;

            if (lowerFilename.EndsWith("bin"))
            {
                bea.bootProgressBarLbl.Report("Entering stage 1 bootloader...");
                // The key is written to COMM_CONTROL over the live connection, before the model
                // disconnects and the port is handed to the YMODEM client.
                Rde300i_HW.WriteRegister((UInt16)(RDE300iRegisters.CommRegisters.COMM_CONTROL),
                                Fenmelin.RDE300i_Library.RDE300iKeys.LOCK_KEY);
                Rde300i_HW.IgnrCnxnUpdateUI = true;
                Rde300i_HW.DisconnectRDE300i();
                Rde300i_HW.IgnrCnxnUpdateUI = false;

                bea.bootProgressBar.Report(1);
                Fenmelin.YMODEM.yModemClient.statusCodes yTask = await Task.Run(
                        () => lowSideUpdate(bea.bootFile, comPort, bea.bootProgressBar, bea.bootProgressBarLbl)
                );
                tryAgain = yTask != Fenmelin.YMODEM.yModemClient.statusCodes.OK;
                delay = 16;
            }
            else if (lowerFilename.EndsWith(".efm8"))
            {
                bea.bootProgressBar.Report(1);
                int address = modbusSession.ModbusAddress;
                try
                {
                    Fenmelin.RDE300i_Library.CommSettings commSettings =
                        new Fenmelin.RDE300i_Library.CommSettings(
                            modbusSession.ComPortString,
                            Fenmelin.RDE300i_Library.CommSettings.getBaudRateIndex(modbusSession.BaudRate),
                            modbusSession.DataFormat);
                    commSettings.Address = modbusSession.ModbusAddress;
                    CancellationToken cToken = new CancellationToken();
                    Rde300i_HW.IgnrCnxnUpdateUI = true;
                    Rde300i_HW.DisconnectRDE300i();
                    Rde300i_HW.IgnrCnxnUpdateUI = false;
                    System.Threading.Tasks.Task<bool> hsUpdate = Task.Run(() => highSideUpdate(commSettings, bea.bootFile, address, bea.bootProgressBar, bea.bootProgressBarLbl, 1, cToken));
                    tryAgain = !(await hsUpdate);
                    delay = 5;
                }
                catch (OperationCanceledException)
                {
                    tryAgain = true;
                }
                // Only the high-side path reports its outcome to the view through bootloadSuccess.
                view.bootloadSuccess = !tryAgain;
            }
            if (!tryAgain)
                await delayProgress(delay);
            return !tryAgain;
        }

        /// <summary>
        /// Four 250 ms ticks per second. For example, 16 seconds gives 64 increments of the view's
        /// progress counter.
        /// </summary>
        internal async Task delayProgress(int seconds)
        {
            for (int i = 0; i < seconds * 4; i++)
            {
                view.progressIncrement += 1;
                await Task.Delay(250);
            }
        }

        /// <summary>
        /// Builds a document with a "registers" root. Each register in the model's cache dump
        /// exports itself under that root with its result as a string.
        /// </summary>
        public System.Xml.XmlDocument exportToXMLAllRegisters()
        {
            XmlDocument xmlDoc = new System.Xml.XmlDocument();
            XmlElement xmlRoot = xmlDoc.CreateElement("registers");
            xmlDoc.AppendChild(xmlRoot);
            var dump = Rde300i_HW.dumpCache();
            foreach (var mr in dump)
            {
                mr.register.ExportValue(xmlRoot, mr.result.ToString());
            }
            return xmlDoc;
        }

        private void relayProgress(int value)
        {
            view.progressIncrement = value;
        }
        /// <summary>
        /// Sets the maximum to 50, steps the counter from 0 to 44 once a second, then jumps to 50,
        /// taking about 45 s in all.
        /// </summary>
        public async Task testProgressAsync()
        {
            view.progressMaxSteps = 50;

            for (int i = 0; i < 45; i++)
            {
                view.progressIncrement = i;
                await Task.Delay(1000);
            }
            view.progressIncrement = 50;
        }

        /// <summary>
        /// Runs 2 × timeHalfSeconds half-second steps, so it lasts timeHalfSeconds seconds. The
        /// step grows by 5 each time: with val 0, the first two steps add 5 and then 10.
        /// </summary>
        private async Task sleepAndUpdateProgress(IProgress<int> progress, int val, int timeHalfSeconds)
        {
            await Task.Run(() =>
            {
                for (int i = 0; i < 2 * timeHalfSeconds; i++)
                {
                    val += 5;
                    view.progressIncrement += val;
                    System.Threading.Thread.Sleep(500);
                }
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Stops the data loop and writes default user memory. On success, copies the model
        /// client's resulting baud rate index, data format and address back into the session, so
        /// later reconnects use them. The status is refreshed on every path.
        /// </summary>
        internal bool ResetToDefaultSettings()
        {
            bool success = false;
            if (Rde300i_HW.Connected)
            {
                Rde300i_HW.stopDataLoop();
                if (Rde300i_HW.WriteDefaultUserMem())
                {
                    modbusSession.BaudRate = Rde300i_HW.Client.getBaudRateIndex(Rde300i_HW.Client.getBaudRate());
                    modbusSession.DataFormat = (int)Rde300i_HW.Client.getDataFormat();
                    modbusSession.ModbusAddress = Rde300i_HW.Client.GetAddressInt();
                    success = true;
                }
            }
            setConnectionStatus();
            return success;
        }

        private void sendStatusMessage(string msg)
        {
            view.Status = msg;
        }
        #endregion


        /// <summary>
        /// Waits 500 ms, then opens the port at a fixed 115200 baud with a 2000 timeout. If the
        /// first receive does not report OK, a fixed string is written and its status carries on.
        /// The code file is loaded, there is a 1 s pause, and the file is sent. The port is closed
        /// on every path, and the last failing step's status is returned.
        /// </summary>
        public async Task<Fenmelin.YMODEM.yModemClient.statusCodes> lowSideUpdate(string filePath, string comPort, IProgress<int> progress, IProgress<string> progressLbl)
        {
            Fenmelin.YMODEM.yModemClient.statusCodes status = Fenmelin.YMODEM.yModemClient.statusCodes.OK;
            Fenmelin.YMODEM.yModemClient yModem = new Fenmelin.YMODEM.yModemClient(progress, 1);
            Task.Delay(500).Wait();
            progress.Report(1);
            progressLbl.Report("Reconnecting to device (LS)...");
            yModem.Connect(comPort, 115200, 2000);
            var result = await yModem.YmodemReceive(new byte[] { 0 }, new byte[] { 0x43 });
            if (result != Fenmelin.YMODEM.yModemClient.statusCodes.OK)
            {
                status = yModem.writeMsg("xSolriZo");
            }
            if (status == Fenmelin.YMODEM.yModemClient.statusCodes.OK)
            {
                status = yModem.setupCodeFile(filePath);
            }
            if (status == Fenmelin.YMODEM.yModemClient.statusCodes.OK)
            {
                for (int i = 0; i < 2; i++)
                {
                    Task.Delay(500).Wait();
                    progress.Report(1);
                }
                progressLbl.Report("Writing stage 1 data...");
                status = await yModem.YmodemSendFile();
            }
            yModem.Disconnect();
            progress.Report(1);

            return status;
        }

        /// <summary>
        /// Makes up to two attempts. Each attempt sets up low-side passthrough and closes that
        /// client, sends the bootloader command, and sends the file through the EFM8 client with an
        /// 8000 timeout. It then pings with "#V" up to three times. Success needs both a GOOD send
        /// result and a reply. Each attempt ends by closing the port and re-enabling Modbus mode. A
        /// final close and re-enable runs after the loop on every outcome.
        /// </summary>
        public async Task<bool> highSideUpdate(Fenmelin.RDE300i_Library.CommSettings com, string filePath, int addr, IProgress<int> progress, IProgress<string> progressLbl, int progressVal, CancellationToken cToken)
        {
            bool statusGood = false;
            int attemptedWriteAgain = 0;
            int maxAttempts = 2;

            while (attemptedWriteAgain < maxAttempts)
            {
                int tries = 0;
                progress.Report(1);
                progressLbl.Report("Reconnecting to device (LS|HS)...");
                RDE300i_LowSideCommand.Connect(com); // establish passthrough.
                progressLbl.Report("Entering passthrough mode...");
                await RDE300i_LowSideCommand.EnterPassModeLowSide();
                progressLbl.Report("Disconnecting...");
                RDE300i_LowSideCommand.Client.Disconnect();
                progress.Report(1);
                progressLbl.Report("Entering stage 2 bootloader...");
                statusGood = await EnterBootloaderModeHighSide(com);
                progress.Report(1);
                Fenmelin.EFM8_Bootloader_Client.EFM8BootloaderClient efm8Client =
                    new Fenmelin.EFM8_Bootloader_Client.EFM8BootloaderClient(progress, progressVal);
                progressLbl.Report("Reconnecting to device (HS)...");
                efm8Client.Connect(com.getComPort(), com.getBaudRate(), com.getDataFormat(), 8000);
                efm8Client.initEFM8Bootloader();
                await Task.Delay(500);
                progress.Report(1);
                efm8Client.setupCodeFile(filePath);
                progress.Report(1);
                progressLbl.Report("Writing stage 2 data...");
                System.Threading.Tasks.Task<Fenmelin.EFM8_Bootloader_Client.EFM8BootloaderClient.EFM8_status> hsUpdate = efm8Client.sendFile();
                statusGood = (await hsUpdate) == Fenmelin.EFM8_Bootloader_Client.EFM8BootloaderClient.EFM8_status.GOOD;
                //upload of data is done...
                progress.Report(1);

                await Task.Delay(500);

                Fenmelin.RDE300i_Library.RDE300i_HighSideCommunication hsPing =
                    new Fenmelin.RDE300i_Library.RDE300i_HighSideCommunication(com, true);
                bool hwFwRunning = false;
                while (!hwFwRunning && tries < 3)
                {
                    string fwv = await hsPing.WriteAndReceive("#V", com, SERIAL_TIMEOUT_MS);
                    // Any reply other than null counts as the firmware running; its content is not
                    // checked.
                    hwFwRunning = fwv != null;
                    tries++;

                }
                statusGood &= hwFwRunning;
                progressLbl.Report("Resetting COM port...");
                hsPing.CloseSerialPort();
                progress.Report(1);
                await ModbusModeEnable(addr, com);
                progress.Report(1);
                if (statusGood) break;
                // With maxAttempts at 2, the retry message appears only after the first failed
                // attempt.
                if (attemptedWriteAgain < maxAttempts - 1)
                {
                    progressLbl.Report("Stage 2 failed. Retrying...");
                    await Task.Delay(500);
                }
                attemptedWriteAgain++;
            }
            progressLbl.Report("Finishing...");
            Fenmelin.RDE300i_Library.RDE300i_HighSideCommunication hsPing2 =
                new Fenmelin.RDE300i_Library.RDE300i_HighSideCommunication(com, true);
            hsPing2.CloseSerialPort();
            await ModbusModeEnable(addr, com);

            return statusGood;
        }

        /// <summary>
        /// Sends "#BT" and succeeds only if a reply arrives and contains "#BT". The port is closed
        /// whatever the outcome.
        /// </summary>
        private async Task<bool> EnterBootloaderModeHighSide(Fenmelin.RDE300i_Library.CommSettings commSettings)
        {
            bool status = true;
            Fenmelin.RDE300i_Library.RDE300i_HighSideCommunication RDE300HighSide =
                new Fenmelin.RDE300i_Library.RDE300i_HighSideCommunication(commSettings, false);
            string responseHighSide = await RDE300HighSide.WriteAndReceive("#BT", commSettings, SERIAL_TIMEOUT_MS);
            if (responseHighSide == null || !responseHighSide.Contains("#BT"))
            {
                status = false;
            }
            RDE300HighSide.CloseSerialPort();

            return status;
        }

        /// <summary>
        /// Writes a fixed string up to three times, allowing 500 ms per reply. It succeeds when a
        /// reply of at least two characters starts with 'x' then 'T'. The port is closed after the
        /// loop.
        /// </summary>
        public async Task<bool> ModbusModeEnable(int addr, Fenmelin.RDE300i_Library.CommSettings _commSettings)
        {
            bool valid = false;
            int tries = 0;
            Fenmelin.RDE300i_Library.RawSerialPort raw = new Fenmelin.RDE300i_Library.RawSerialPort(_commSettings);
            while (!valid && tries < 3)
            {
                string res = await raw.WriteAndRead("xaTOn", 500);
                valid = (res != null && res.Length >= 2 && res[0] == 'x' && res[1] == 'T');
                tries++;
            }
            raw.CloseSerialPort();
            return valid;
        }

        /// <summary>
        /// Points the shared low-side command at this connection's client, then asks for
        /// passthrough. The model connection is dropped only when passthrough is entered, so on
        /// failure the model stays connected.
        /// </summary>
        public async Task<bool> EnterPassModeLowSide(Fenmelin.RDE300i_Library.CommSettings com)
        {
            updateLsCmdFields(com);
            if (!(await RDE300i_LowSideCommand.EnterPassModeLowSide()))
            {
                return false;
            }

            Rde300i_HW.IgnrCnxnUpdateUI = true;
            Rde300i_HW.DisconnectRDE300i();
            Rde300i_HW.IgnrCnxnUpdateUI = false;
            return true;
        }

        /// <summary>
        /// Succeeds when any reply to "#V" arrives before SERIAL_TIMEOUT_MS; the reply text is not
        /// checked.
        /// </summary>
        public async Task<bool> VerifyPassModeLowSide(Fenmelin.RDE300i_Library.CommSettings _commSettings)
        {
            bool success;
            Fenmelin.RDE300i_Library.RDE300i_HighSideCommunication RDE300HighSide =
                new Fenmelin.RDE300i_Library.RDE300i_HighSideCommunication(_commSettings, false);
            string responseHighSide = await RDE300HighSide.WriteAndReceive("#V", _commSettings, SERIAL_TIMEOUT_MS);
            RDE300HighSide.CloseSerialPort();
            if (responseHighSide == null)
            {
                success = false;
            }
            else
            {
                success = true;
            }
            return success;
        }

        /// <summary>
        /// The XML format saves the model's whole register cache to the named file. A null file
        /// name writes nothing.
        /// </summary>
        public void SaveDataFile(DataEventArgs e)
        {
            switch (e.dataFileFormat)
            {
                case FILEFORMAT.XML:
                    if (e.dataFileName != null)
                    {
                        XmlDocument xmlDoc = exportToXMLAllRegisters();
                        xmlDoc.Save(e.dataFileName);
                    }
                    break;
                case FILEFORMAT.CSV:
                    if (e.dataFileName != null)
                    { }
                    break;
            }
        }
        /// <summary>
        /// Maps -1, 0 and 1 to "COM Error", "Disabled" and "Enabled"; any other value gives an
        /// empty string.
        /// </summary>
        private string getOverrideStatusText(int status)
        {
            switch (status)
            {
                case -1:
                    {
                        return "COM Error";
                    }
                case 0:
                    {
                        return "Disabled";
                    }
                case 1:
                    {
                        return "Enabled";
                    }
                default:
                    {
                        return "";
                    }
            }
        }

        /// <summary>
        /// Returns the cached value whether or not the read worked, so a failed read gives whatever
        /// was cached before. readRegisterFail returns NaN instead.
        /// </summary>
        public float readRegister(RDE300iRegisters.RegisterAddress register)
        {
            Rde300i_HW.readFloatRegisters(register, 1);
            return Rde300i_HW.dataCache[(int)register].result;
        }

        public float readRegisterFail(RDE300iRegisters.RegisterAddress register)
        {
            if (!Rde300i_HW.readFloatRegisters(register))
            {
                return Single.NaN;
            }
            return Rde300i_HW.dataCache[(int)register].result;
        }

        #region Flash Data Dump Function

        private void updateLsCmdFields(Fenmelin.RDE300i_Library.CommSettings com)
        {
            // Reuses the model's client when one exists, otherwise builds a new RTU client from
            // the settings. Both the client and the settings are stored on the static
            // RDE300i_LowSideCommand, so they apply to every later use of that class.
            Fenmelin.RDE300i_Library.RDE300i_LowSideCommand.Client = (Rde300i_HW.Client != null) ?
                Rde300i_HW.Client :
                new Fenmelin.Modbus.ModbusRTUClient(com.Address, com.getComPort(), com.getBaudRate(),
                (Fenmelin.Modbus.ModbusRTUClient.RtuDataFormat)com.getDataFormat());
            Fenmelin.RDE300i_Library.RDE300i_LowSideCommand.CommSettings = com;
        }

        /// <summary>
        /// converts flash dump to csv file
        /// Flash is 512K memory with no addresses. The RDE around the FlashDump Class needs... to initial the flash dump mode, send the address increment command,
        /// and send the command to read memory + update the progress bar. Although at the moment it only updates the progress bar once per 1024 push.
        /// </summary>
        /// <param name="csvFilePath"></param>
        /// <param name="progress"></param>
        /// <param name="cToken"></param>
        /// <returns></returns>
        public async Task DumpFlashToCsv(string csvFilePath, IProgress<int> progress, CancellationToken cToken)
        {
            // Builds settings from the session, drops the model connection and asks the low side
            // to enter external flash dump mode. If that works, it opens a dump link at a fixed
            // 115200 baud and writes data records, then the dedicated sectors, then firmware
            // versions to the CSV. The finally block sends EOT, closes the writer and closes the
            // link. The model is not reconnected here.
            Fenmelin.RDE300i_Library.CommSettings com = new Fenmelin.RDE300i_Library.CommSettings(modbusSession.ComPortString,
                                                                    Fenmelin.RDE300i_Library.CommSettings.getBaudRateIndex(modbusSession.BaudRate),
                                                                    modbusSession.DataFormat);
            com.Address = modbusSession.ModbusAddress;


            Rde300i_HW.IgnrCnxnUpdateUI = true;
            Rde300i_HW.DisconnectRDE300i();
            Rde300i_HW.IgnrCnxnUpdateUI = false;
            updateLsCmdFields(com);
            Fenmelin.RDE300i_Library.RDE300i_LowSideCommand.Connect(com);
            await Task.Delay(500);
            bool statusGood = await Fenmelin.RDE300i_Library.RDE300i_LowSideCommand.EnterExtFlashDumpMode();
            Fenmelin.RDE300i_Library.RDE300i_LowSideCommand.Client.Disconnect();
            await Task.Delay(500);

            if (statusGood)
            {
                Fenmelin.CSV_Writer.SolrizoCsvWriter csvWriter = null;
                Fenmelin.FlashDump.FlashDump dump = new Fenmelin.FlashDump.FlashDump(progress, 1);
                await dump.Connect(modbusSession.ComPortString, 115200, 0, 200);

                try
                {
                    csvWriter = new Fenmelin.CSV_Writer.SolrizoCsvWriter(csvFilePath);

                    await readDataRecordMemory(dump, csvWriter, progress, cToken);
                    await readDedicatedMemory(dump, csvWriter, progress, cToken);
                    await readFirmwareVersions(csvWriter);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    dump.sendEOT();
                    if (csvWriter != null)
                        await csvWriter.Close();
                    dump.Disconnect();
                }
            }
        }

        /// <summary>
        /// Adds two blank lines, a header row, then the low-side and high-side firmware strings the
        /// view already holds from the last settings read.
        /// </summary>
        private async Task readFirmwareVersions(Fenmelin.CSV_Writer.SolrizoCsvWriter csvWriter)
        {
            csvWriter.NextLine();
            csvWriter.NextLine();
            await csvWriter.WriteFields(new[] { "FIRMWARE LS", "FIRMWARE HS" });
            csvWriter.NextLine();
            await csvWriter.WriteFields(new[] { view.FirmwareVersion, view.FirmwareVersionHS });
        }

        /// <summary>
        /// The record layout is chosen from the view's firmware version parsed as an int; text that
        /// does not parse gives 0. The header is the layout's column names plus "unused" repeated
        /// for its unused floats. Each 1024-byte packet is split into REC_SIZE records, and
        /// progress is reported once per record.
        /// </summary>
        private async Task readDataRecordMemory(Fenmelin.FlashDump.FlashDump dump, Fenmelin.CSV_Writer.SolrizoCsvWriter csvWriter, IProgress<int> progress, CancellationToken cToken)
        {
            int fwv;
            int.TryParse(view.FirmwareVersion, out fwv);
            Fenmelin.RDE300i_Library.RDE300iDataRecordAbstract dataRec = Fenmelin.RDE300i_Library.RDE300iDataRecordFactory.GetDataRecord(fwv);
            int currentAddress = DATA_MEM_START;
            // (0x7CFFF + 1 − 0) / 1024 = 500 packets, covering the whole data region.
            const int packets = (DATA_MEM_END + 1 - DATA_MEM_START) / DUMP_BUFFER_SIZE;
            byte[] recordPacket = new byte[DUMP_BUFFER_SIZE];

            List<string> hdr = dataRec.DataRecColHdrs;
            appendRangeToHeader(hdr, "unused", Fenmelin.RDE300i_Library.RDE300iDataRecordAbstract.UNUSED_ARR_NUM_FLOATS);

            await csvWriter.WriteFields(new[] { "DATA", "RECORDS:" });
            csvWriter.NextLine();
            csvWriter.NextLine();
            await csvWriter.WriteFields(hdr.ToArray());
            await csvWriter.registerMap(dataRec.getMapType());

            for (int i = 0; i < packets; i++)
            {
                curPos = 0;
                await dump.receiveNextPacket(recordPacket, currentAddress);

                // Cancellation is checked after each packet arrives. EOT is sent before throwing,
                // and the finally block in DumpFlashToCsv sends it again.
                if (cToken.IsCancellationRequested)
                {
                    dump.sendEOT();
                    throw new OperationCanceledException();
                }

                // j only tells checkCRC where the record starts, while curPos (reset to 0 per
                // packet) drives the decoding. Each transferDataRecord call must therefore consume
                // exactly REC_SIZE bytes for the two to stay in step.
                for (int j = 0; j < DUMP_BUFFER_SIZE; j = j + Fenmelin.RDE300i_Library.RDE300iDataRecordAbstract.REC_SIZE)
                {
                    Fenmelin.RDE300i_Library.RDE300iDataRecordAbstract rec = Fenmelin.RDE300i_Library.RDE300iDataRecordFactory.GetDataRecord(fwv);

                    checkCRC(recordPacket, j, Fenmelin.RDE300i_Library.RDE300iDataRecordAbstract.CRC_IDX);
                    rec.transferDataRecord(recordPacket, ref curPos);
                    await rec.SetupRecordStructure(csvWriter);
                    progress.Report(1);
                }
                currentAddress += DUMP_BUFFER_SIZE;
            }

        }

        /// <summary>
        /// Covers the 12 packets from 0x7D000 to the end of flash. The first packet of each 4 KB
        /// sector (event, user, config) is decoded with its own map and header. The other 9 packets
        /// are written as reserved memory.
        /// </summary>
        private async Task readDedicatedMemory(Fenmelin.FlashDump.FlashDump dump, Fenmelin.CSV_Writer.SolrizoCsvWriter csvWriter, IProgress<int> progress, CancellationToken cToken)
        {
            int currentAddress = EVENT_MEM_START;
            const int packets = (FLASH_END + 1 - EVENT_MEM_START) / DUMP_BUFFER_SIZE;
            byte[] memPacket = new byte[DUMP_BUFFER_SIZE];

            for (int i = 0; i < packets; i++)
            {
                curPos = 0;
                await dump.receiveNextPacket(memPacket, currentAddress);

                if (cToken.IsCancellationRequested)
                {
                    dump.sendEOT();
                    throw new OperationCanceledException();
                }

                if (currentAddress == EVENT_MEM_START)
                {
                    Fenmelin.RDE300i_Library.RDE300iEventMemory eMem = new Fenmelin.RDE300i_Library.RDE300iEventMemory();
                    // checkCRC adds any mismatch to flashDumpErrCnt; decoding of the packet goes
                    // ahead either way.
                    curPos = checkCRC(memPacket, curPos, Fenmelin.RDE300i_Library.RDE300iEventMemoryMap.CRC_IDX) ? curPos : 0;
                    await csvWriter.registerMap(typeof(Fenmelin.RDE300i_Library.RDE300iEventMemoryMap));
                    csvWriter.NextLine();
                    csvWriter.NextLine();
                    await csvWriter.WriteFields(new[] { "EVENT", "MEM", "SECTOR:" });
                    csvWriter.NextLine();
                    csvWriter.NextLine();
                    await csvWriter.WriteSectionHeader<Fenmelin.RDE300i_Library.RDE300iEventMemory>();   //(prints...)
                    transferEventCodes(memPacket, eMem);
                    await csvWriter.WriteNextRecord<Fenmelin.RDE300i_Library.RDE300iEventMemory>(eMem);
                }
                else if (currentAddress == USER_MEM_START)
                {
                    Fenmelin.RDE300i_Library.RDE300iUserMemory uMem = new Fenmelin.RDE300i_Library.RDE300iUserMemory();
                    curPos = checkCRC(memPacket, curPos, Fenmelin.RDE300i_Library.RDE300iUserMemoryMap.CRC_IDX) ? curPos : 0;
                    await csvWriter.registerMap(typeof(Fenmelin.RDE300i_Library.RDE300iUserMemoryMap));
                    csvWriter.NextLine();
                    csvWriter.NextLine();
                    await csvWriter.WriteFields(new[] { "USER", "MEM", "SECTOR:" });
                    csvWriter.NextLine();
                    csvWriter.NextLine();

                    // Column names are the UmemEnum names in declaration order, followed by one
                    // "unused" per unused float.
                    List<string> hdr = Enum.GetNames(typeof(Fenmelin.RDE300i_Library.UmemEnum)).ToList<string>();
                    appendRangeToHeader(hdr, "unused", Fenmelin.RDE300i_Library.RDE300iUserMemoryMap.UNUSED_ARR_NUM_FLOATS);

                    await csvWriter.WriteFields(hdr.ToArray());                             //(prints...)
                    transferUserMemory(memPacket, uMem);
                    await csvWriter.WriteNextRecord<Fenmelin.RDE300i_Library.RDE300iUserMemory>(uMem);
                }
                else if (currentAddress == CONFIG_MEM_START)
                {
                    Fenmelin.RDE300i_Library.RDE300iConfigMemory cMem = new Fenmelin.RDE300i_Library.RDE300iConfigMemory();
                    curPos = checkCRC(memPacket, curPos, Fenmelin.RDE300i_Library.RDE300iConfigMemoryMap.CRC_IDX) ? curPos : 0;
                    await csvWriter.registerMap(typeof(Fenmelin.RDE300i_Library.RDE300iConfigMemoryMap));
                    csvWriter.NextLine();
                    csvWriter.NextLine();
                    await csvWriter.WriteFields(new[] { "CONFIG", "MEM", "SECTOR:" });
                    csvWriter.NextLine();
                    csvWriter.NextLine();

                    List<string> hdr = Enum.GetNames(typeof(Fenmelin.RDE300i_Library.ConfigMemEnum)).ToList<string>();
                    appendRangeToHeader(hdr, "unused", Fenmelin.RDE300i_Library.RDE300iConfigMemoryMap.UNUSED_ARR_NUM_FLOATS);

                    await csvWriter.WriteFields(hdr.ToArray());                             //(prints...)
                    transferConfgMemory(memPacket, cMem);
                    await csvWriter.WriteNextRecord<Fenmelin.RDE300i_Library.RDE300iConfigMemory>(cMem);
                }
                else
                {
                    await transferUnsusedMemory(memPacket, csvWriter);
                }
                currentAddress += DUMP_BUFFER_SIZE;
            }
        }

        /// <summary>
        /// For example, label "unused" with count 3 appends three "unused" entries to the header
        /// list.
        /// </summary>
        private void appendRangeToHeader(List<string> header, string label, int count)
        {
            List<string> strRange = Enumerable.Repeat(label, count).ToList();
            header.AddRange(strRange);
        }

        /// <summary>
        /// If the first eight bytes are all 0xFF, the block counts as erased and passes: four 0xFF
        /// bytes combined little-endian give int -1. Otherwise it computes a Modbus RTU CRC with
        /// start curPos and end curPos + crcOffset − 1. That is compared with the two bytes at
        /// curPos + crcOffset. A mismatch adds one to flashDumpErrCnt and returns false.
        /// </summary>
        private bool checkCRC(byte[] packet, int curPos, int crcOffset)
        {
            bool cErr;

            /// If Apps not installed, the blocks are 64 bytes of 0xFF at the top of memory.
            int chk1 = packet[curPos + 00] << 0x00 | packet[curPos + 01] << 0x08 | packet[curPos + 02] << 0x10 | packet[curPos + 03] << 0x18;
            cErr = (chk1 == -1);
            chk1 = packet[curPos + 04] << 0x00 | packet[curPos + 05] << 0x08 | packet[curPos + 06] << 0x10 | packet[curPos + 07] << 0x18;
            cErr &= (chk1 == -1);
            if (cErr)
            {
                return true;
            }
            /// Compare calculated crc to crc from device
            ushort crc1 = Fenmelin.FlashDump.FlashDump.ModRTU_CRC(packet, curPos, curPos + crcOffset - 1);
            ushort crc2 = Fenmelin.FlashDump.FlashDump.convertCrc(packet[curPos + crcOffset], packet[curPos + crcOffset + 1]);
            if (crc1 != crc2)
            {
                flashDumpErrCnt++;
                return false;
            }
            return true;
        }

        /// <summary>
        /// One blank line, the reserved section header, then the packet's reserved floats decoded
        /// from curPos.
        /// </summary>
        private async Task transferUnsusedMemory(byte[] memPacket, Fenmelin.CSV_Writer.SolrizoCsvWriter csvWriter)
        {
            Fenmelin.RDE300i_Library.RDE300iReservedMemory rMem = new Fenmelin.RDE300i_Library.RDE300iReservedMemory();
            await csvWriter.registerMap(typeof(Fenmelin.RDE300i_Library.RDE300iReservedMemoryMap));
            csvWriter.NextLine();
            await csvWriter.WriteSectionHeader<Fenmelin.RDE300i_Library.RDE300iReservedMemory>();
            transferReservedMemory(memPacket, rMem);
            await csvWriter.WriteNextRecord<Fenmelin.RDE300i_Library.RDE300iReservedMemory>(rMem);

        }

        /// <summary>
        /// The calls follow the sector's byte order: event codes, event times, CRC, padding, then
        /// unused floats. Each call moves the shared curPos forward past what it read.
        /// </summary>
        private void transferEventCodes(byte[] recordPacket, Fenmelin.RDE300i_Library.RDE300iEventMemory eMem)  //event
        {
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataArrF(recordPacket, ref eMem.eventCodes, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataArrF(recordPacket, ref eMem.eventTimes, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataS(recordPacket, ref eMem.crc, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataS(recordPacket, ref eMem.padS, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataArrF(recordPacket, ref eMem.unusedArrF, ref curPos);
        }

        private void transferReservedMemory(byte[] packet, Fenmelin.RDE300i_Library.RDE300iReservedMemory rMem)  //reserved
        {
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataArrF(packet, ref rMem.reserved, ref curPos);
        }

        /// <summary>
        /// User sector order: two unsigned config words, a float array, CRC, padding, then unused
        /// floats, all read through the shared curPos.
        /// </summary>
        private void transferUserMemory(byte[] recordPacket, Fenmelin.RDE300i_Library.RDE300iUserMemory uMem)   //user
        {
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataU(recordPacket, ref uMem.deviceConfig, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataU(recordPacket, ref uMem.sysConfig, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataArrF(recordPacket, ref uMem.arrF, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataS(recordPacket, ref uMem.crc, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataS(recordPacket, ref uMem.padS, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataArrF(recordPacket, ref uMem.unusedArrF, ref curPos);
        }

        /// <summary>
        /// Config sector order: a float array, CRC, padding, then unused floats, all read through
        /// the shared curPos.
        /// </summary>
        private void transferConfgMemory(byte[] recordPacket, Fenmelin.RDE300i_Library.RDE300iConfigMemory cMem) //configure
        {
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataArrF(recordPacket, ref cMem.arrF, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataS(recordPacket, ref cMem.CRC, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataS(recordPacket, ref cMem.padS, ref curPos);
            Fenmelin.RDE300i_Library.MemDataTransfer.transferDataArrF(recordPacket, ref cMem.unusedArrF, ref curPos);
        }

        #endregion

        /// <summary>
        /// OutputCurrent is 8, and OutputVoltage follows implicitly as 9.
        /// </summary>
        private enum InlineOnlyEnum
        {
            OutputCurrent = 8,
            OutputVoltage,
        }
        #endregion
    }
}

/*
 * Keeps a local cache of float values read over Modbus RTU from one RDE300i device, and runs the
 * background loop that refreshes it. ConnectToRDE300i_RTU opens the serial client, checks the ping
 * key, reads the configuration and starts loadAllData on a task. That loop reads settings and
 * calibration once, then reads outputs, engineering registers, the event log and the I-V curve
 * about every half second until it is canceled or disconnected. Reads go through
 * readFloatRegisters, which stores results in dataCache keyed by register address, and client
 * calls are serialized on one static lock. Writes are checked by reading back, and the
 * com-settings writes reconnect with the new parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using Fenmelin.RDE300i_Library;
using Fenmelin.Modbus;

namespace RDE300i_ConfigMgr
{
    /// <summary>
    /// One instance owns one client connection. _client is null until a connection is made and
    /// again after DisconnectRDE300i, so members that dereference it directly need an open
    /// connection first.
    /// </summary>
    class Rde300iModel
    {
        /// <summary>
        /// Holds the last known link state. IsConnected refreshes it unless IgnrCnxnUpdateUI is
        /// set.
        /// </summary>
        public bool Connected { get; set; }
        /// <summary>
        /// Set by loadAllData once a settings and calibration pass has finished, and cleared when
        /// the loop ends on a lost connection.
        /// </summary>
        public bool readConfig { get; set; }
        /// <summary>
        /// Set after each loadData pass in the loop, and cleared when the loop ends on a lost
        /// connection.
        /// </summary>
        public bool readValues { get; set; } 
        /// <summary>
        /// When true, each loadData pass also reads the event log block. loadAllData turns it on
        /// when it starts.
        /// </summary>
        public bool readEventQueues { get; set; }
        /// <summary>
        /// True while loadAllData reads settings and calibration; cleared after the calibration
        /// reads.
        /// </summary>
        public bool LoadingConfiguration { get; set; }
        /// <summary>
        /// Also acts as a request: setting it true from outside makes the next loop pass repeat the
        /// full settings and calibration read. The loop clears it after the settings part.
        /// </summary>
        public bool LoadingSettings { get; set; }
        /// <summary>
        /// Set true at the start of each settings pass in loadAllData.
        /// </summary>
        public bool LoadingAuxSettings { get; set; }
        /// <summary>
        /// While true, IsConnected neither refreshes Connected nor raises ConnectionUpdate. The
        /// reconnect paths set it around their internal DisconnectRDE300i so listeners see no
        /// transient disconnect.
        /// </summary>
        public bool IgnrCnxnUpdateUI { get; set; }

        /// <summary>
        /// Raised by IsConnected only when Connected changes value.
        /// </summary>
        public event EventHandler<EventArgs> ConnectionUpdate;

        //Modbus Client
        private ModbusRTUClient _client = null;
        internal ModbusRTUClient Client
        {
            get { return _client; }
        }
        /// <summary>
        /// Because it is static, it serializes client access across every instance. C# locks are
        /// reentrant, so readFloatRegisters taking it again inside loadAllData's lock on the same
        /// thread does not block.
        /// </summary>
        private static readonly object _modbusLock = new object(); //This prevents readFloatRegisters from being called twice at the same time,
                                                                    //which was causing Read Timeout exceptions in the Modbus library in debug mode.

        public  RDE300iRegisters Registers = new RDE300iRegisters();
        /// <summary>
        /// Keyed by the first register address of each float, since every float occupies two
        /// consecutive registers. It starts with a NaN entry for every register defined in
        /// RDE300iRegisters.Registers.
        /// </summary>
        public Dictionary<int, ModbusRegisterResult<float> > dataCache = new Dictionary<int, ModbusRegisterResult<float> >();

        Dictionary<int, List<ModbusReadArray>> OutputsDict = new Dictionary<int, List<ModbusReadArray>>() {
            { 0, new List<ModbusReadArray>(){ new ModbusReadArray((int)RDE300iRegisters.RegisterAddress.Status_Me, 21)} },
            { 1, new List<ModbusReadArray>(){ new ModbusReadArray((int)RDE300iRegisters.RegisterAddress.Status_Me, 21)} },
            { 2, new List<ModbusReadArray>(){ new ModbusReadArray((int)RDE300iRegisters.RegisterAddress.Status_Me, 21), new ModbusReadArray((int)RDE300iRegisters.RegisterAddress.Status_F1, 21)} }
        };

        /// <summary>
        /// CancellationToken and task used for continually refreshing all data
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();
        /// <summary>
        /// The task running loadAllData. stopDataLoop cancels _cts and waits on it.
        /// </summary>
        private Task liveData;

        // The current I-V curve data
        public Rde300i_IVCurve currentIV;
                
        /// <summary>
        /// Counts consecutive failed chunk reads in readFloatRegisters. A successful chunk resets
        /// it, and from the eleventh failure in a row the client is disconnected.
        /// </summary>
        private int failedComCount = 0;

        public Rde300iModel()
        {
            IgnrCnxnUpdateUI = false;
            // Pre-filling the cache lets readers get NaN instead of a missing key before the first
            // connection.
            initializeDataCache();
        }

        /*******************************************************
         * Methods for interacting with data in dataCache
         * *****************************************************/
        #region dataCacheMethods
        //initialize data cache (setting all data to NaN prior to first connection)
        public void initializeDataCache()
        {
            foreach (ModbusRegister r in RDE300iRegisters.Registers)
            {
                dataCache[r.Address] = new ModbusRegisterResult<float>(r, float.NaN);
            }
        }

        //update value in the dataCache
        private void updateDataCacheValue(RDE300iRegisters.RegisterAddress register, float value)
        {
            updateDataCacheValue((int)register, value);
        }

        private void updateDataCacheValue(int register, float value)
        {
            // Addresses not defined in RDE300iRegisters.Registers give null here, and the overload
            // below then drops the value, so the cache holds only known registers.
            ModbusRegister reg = RDE300iRegisters.Registers.Find(s => s.Address == register);
            updateDataCacheValue(reg, value);
        }

        private void updateDataCacheValue(ModbusRegister r, float value)
        {
            if (r == null) return;

            try
            {
                // The indexer throws for a missing key; the catch then adds a fresh entry for that
                // register.
                dataCache[r.Address].result = value;
            }
            catch (Exception)
            {
                dataCache[r.Address] = new ModbusRegisterResult<float>(r, value);
            }
        }


        //fetch data based on register (float type)
        internal float getDataCacheValue(RDE300iRegisters.RegisterAddress register)
        {
            return getDataCacheValue((int)register);
        }

        private float getDataCacheValue(int register)
        {
            float val = 0;
            try
            {
                // A missing key yields NaN rather than an exception, so callers see unread and
                // unknown registers the same way.
                val = dataCache[register].result;
            }
            catch (Exception)
            {
                val = float.NaN;
            }

            return val;
        }

        private ModbusRegisterResult<float> getDataCacheResult(RDE300iRegisters.RegisterAddress register)
        {
            return getDataCacheResult((int)register);
        }

        private ModbusRegisterResult<float> getDataCacheResult(int register)
        {
            ModbusRegisterResult<float> drf;
            try
            {
                drf = dataCache[register];
            }
            catch (Exception)
            {
                // For an address not in the register list, r is null here and is passed as-is
                // along with NaN.
                ModbusRegister r = RDE300iRegisters.Registers.Find(s => s.Address == register);
                drf = new ModbusRegisterResult<float>(r, float.NaN);
            }

            return drf;
        }

        /// <summary>
        /// Returns list of current ModbusRegisterResults stored in the dataCache
        /// </summary>
        public List<ModbusRegisterResult<float>> dumpCache()
        {
            // A new list, so callers can add to it or remove from it without altering dataCache.
            List<ModbusRegisterResult<float>> regResults = new List<ModbusRegisterResult<float>>();
            regResults.AddRange(dataCache.Values);

            return regResults;
        }

        #endregion

        /// <summary>
        /// Optional timeout value for communication to RDE300i_1 device via Modbus.
        /// </summary>
        public void setTimeOut(int timeout)
        {
            // timeout is in milliseconds. _client is dereferenced, so this needs an open
            // connection.
            _client.Timeout = new TimeSpan(0, 0, 0, 0, timeout);
        }
        /// <summary>
        /// Cancels the data loop when the model is finalized
        /// </summary>
        ~Rde300iModel()
        {
            if (_cts != null)
            {
                // Cancelling lets a running loadAllData stop at its next token check.
                _cts.Cancel();
            }
        }

        private bool IsConnected()
        {
            // With updates suppressed, the stored Connected value is returned unchanged, whatever
            // the client's state.
            if (!IgnrCnxnUpdateUI)
            {
                bool oldVal = Connected;
                Connected = _client != null && _client.IsConnected();

                if (Connected != oldVal)
                    ConnectionUpdate?.Invoke(this, EventArgs.Empty);
            }

            return Connected;
        }

        /// <summary>
        /// Check communication with device through Modbus.
        /// </summary>
        public bool Ping()
        {
            if (!IsConnected()) { return false; }

            // Two registers hold the single float reply. Success requires exactly one value, equal
            // to the ping key.
            List<float> val = _client.ReadRegister<float>((ushort)RDE300iRegisters.RegisterAddress.PingResponse, 2);
            if (val != null && val.Count == 1)
            {
                if (val[0] == RDE300iKeys.PING_RESPONSE)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Maps a settings index to a baud rate: 0 gives 9600, 1 gives 19200, 2 gives 38400, 3
        /// gives 57600 and 4 gives 115200. Any other index falls back to 57600.
        /// updateUserComSettings passes writeBuffer[1] here.
        /// </summary>
        static public int getBaudRate(int index) {
            switch (index)
            {
                case 0:
                    return 9600;
                case 1:
                    return 19200;
                case 2:
                    return 38400;
                case 3:
                    return 57600;
                case 4:
                    return 115200;
            }
            return 57600;
        }

        /// <summary>
        /// updateUserComSettings passes writeBuffer[2] here. Indexes outside 0 to 3 fall back to
        /// 8N1.
        /// </summary>
        static public ModbusRTUClient.RtuDataFormat getDataFormat(int index) {

            switch (index)
            {
                case 0:
                    return ModbusRTUClient.RtuDataFormat.DF_8n1;
                case 1:
                    return ModbusRTUClient.RtuDataFormat.DF_8n2;
                case 2:
                    return ModbusRTUClient.RtuDataFormat.DF_8e1;
                case 3:
                    return ModbusRTUClient.RtuDataFormat.DF_8o1;
            }
            return ModbusRTUClient.RtuDataFormat.DF_8n1;
        }

        /// <summary>
        /// Stop the data loop and disconnect from the RDE300i_1 device.
        /// </summary>
        public void DisconnectRDE300i()
        {
            // Stopping the loop first means no background read is using _client when it is
            // disconnected and set to null.
            stopDataLoop();
            
            if (_client != null)
            {
                _client.Disconnect();
                _client = null;
            }

            // Refreshes Connected to false and raises ConnectionUpdate, unless IgnrCnxnUpdateUI is
            // set.
            IsConnected();
        }

        /// <summary>
        /// Any previous connection and loop are torn down first without raising ConnectionUpdate.
        /// Returns true only after the port opens, the client reports a connection and the ping
        /// reply matches; a failure after Connect disconnects again.
        /// </summary>
        public bool ConnectToRDE300i_RTU(int address, string comPort, int baudRate, ModbusRTUClient.RtuDataFormat dataFormat) {
            IgnrCnxnUpdateUI = true;
            DisconnectRDE300i();
            IgnrCnxnUpdateUI = false;

            // The previous source may have been canceled by stopDataLoop, and a canceled source
            // stays canceled, so the new loop needs a new one.
            _cts = new CancellationTokenSource();
            // Slower links get a longer inter-character gap: 19200 baud gives 500 ms, while 38400
            // and above give 200 ms.
            TimeSpan interCharTimeout = (baudRate < 38400) ? new TimeSpan(0, 0, 0, 0, 500) : new TimeSpan(0, 0, 0, 0, 200);
            _client = new ModbusRTUClient(address, comPort, baudRate, dataFormat, interCharTimeout);

            string rtn = "";
            try
            {
                // An IOException here, such as from a port that cannot be opened, makes the method
                // return false.
                rtn = _client.Connect(address);
            }
            catch(System.IO.IOException)
            {
                return false;
            }

            if (!IsConnected())
            {
                DisconnectRDE300i();
                return Connected;
            }

            // The one-float ping reply spans two registers. The loop starts only when it equals
            // the key exactly; any other reply disconnects.
            List<float> val = _client.ReadRegister<float>((ushort)RDE300iRegisters.RegisterAddress.PingResponse, 2);
            if (val != null && val.Count == 1 && val[0] == RDE300iKeys.PING_RESPONSE)
            {
                // Writes 1.0 to IoRefresh and reads the configuration block before the loop
                // starts. This way readOutputs and readDeviceSettings see a checked Configuration
                // value on their first pass.
                WriteRegister((ushort)RDE300iRegisters.RegisterAddress.IoRefresh, BitConverter.GetBytes(1.0f));
                readConfiguration();
                Connected = true;
                // The task gets the new token, so a cancel that comes before it starts keeps
                // loadAllData from running.
                liveData = Task.Run(() => { loadAllData(); }, _cts.Token);
            } else
            {
                DisconnectRDE300i();
                Connected = false;
            }
            return Connected;
        }

        /// <summary>
        /// Returns the cached value of the specified modbus register
        /// </summary>
        /// <param name="reg">read only regiser</param>
        /// <returns>value that hold in the register</returns>
        private float GetModbusValue(RDE300iRegisters.RegisterAddress reg)
        {
            return getDataCacheValue(reg);
        }

        /// <summary>
        /// Take values from dataCache and insert into listArray (skip NaN values)
        /// </summary>
        private void updateFloatArray(List<float> listArray, RDE300iRegisters.RegisterAddress startAddr, int numberOfRegisters)
        {
            float cachedValue;
            // numberOfRegisters counts registers, so the loop visits one float per two registers:
            // 100 registers give 50 cached values.
            for (int i = (int)startAddr; i < (int)startAddr + numberOfRegisters; i += 2)
            {
                cachedValue = getDataCacheValue(i);
                // NaN entries are skipped, so the list can come out shorter than expected, which
                // getIVCurves checks for. Negative values are clamped to 0.
                if (!float.IsNaN(cachedValue))
                {
                    if (cachedValue < 0)
                        cachedValue = 0;
                    listArray.Add(cachedValue);
                }
            }
        }

        /// <summary>
        /// Returns true when no loop task exists, or when, after cancel and wait, the task's status
        /// is past Running, for example RanToCompletion.
        /// </summary>
        public bool stopDataLoop()
        {
            if (liveData != null && _cts != null)
            {
                _cts.Cancel();
                liveData.Wait();
            }

            if (liveData != null)
            {
                return liveData.Status > TaskStatus.Running;
            }

            return (liveData == null);
        }

        /// <summary>
        /// Reads the general communications values (Device Address, COM1 Default and Alert values).
        /// </summary>
        private bool readDeviceCommunicationSettings()
        {
            // Three floats (six registers) starting at DeviceAddress, the same address
            // updateUserComSettings writes its buffer to.
            return readFloatRegisters((ushort)RDE300iRegisters.RegisterAddress.DeviceAddress, 3);
        }

        /// <summary>
        /// Reads the device parameters that were configured for the specified Modbus address.
        /// </summary>
        private bool readDeviceSettings()
        {
            bool rtn = true;
            int loopCount = 1;
            // Only a leader configuration reads the extra per-device blocks and the module and
            // RC22 info blocks.
            bool isMarsSystem = (int)getDataCacheValue(RDE300iRegisters.RegisterAddress.Configuration) == (int)DeviceConfigEnum.RDE300I_LEADER;
            if (isMarsSystem)
            {
                // loopCount becomes 1 plus NumMARS, so with NumMARS at 3 the loop reads
                // DeviceRegisters[0] through [3], 7 floats each.
                loopCount += (int)Math.Round(getDataCacheValue(RDE300iRegisters.RegisterAddress.NumMARS));
            }

            for (int i = 0; i < loopCount; i++)
            {
                // rtn stays true only if every block read succeeds, but a failed block does not
                // stop the later ones.
                rtn &= readFloatRegisters(RDE300iRegisters.DeviceRegisters[i][0], 0x07); //7 regs
            }

            if (isMarsSystem)
            {
                loopCount = (int)Math.Round(getDataCacheValue(RDE300iRegisters.RegisterAddress.NMARSModules));
                for (int i = 0; i < loopCount; i++)
                {
                    rtn &= readFloatRegisters(RDE300iRegisters.MarsDeviceInfo[i][0], 0x05); //5 regs
                }
                // Only the low six bits of RC22MBConn count RC22 devices: a cached value of 69
                // (0x45) gives 5.
                loopCount = (int)Math.Round(getDataCacheValue(RDE300iRegisters.RegisterAddress.RC22MBConn)) & 0x3F;
                for (int i = 0; i < loopCount; i++)
                {
                    rtn &= readFloatRegisters(RDE300iRegisters.RC22DeviceInfo[i][0], 0x05); //5 regs
                }
            }
            return rtn;
        }

        /// <summary>
        /// Reads various system measurement settings
        /// </summary>
        private bool readMeasurementSettings()
        {
            return readFloatRegisters(RDE300iRegisters.RegisterAddress.fs_Hz, 0x0A);
        }
        /// <summary>
        /// Reads the High-Side cal registers used in certain calculations such as PMax.
        /// </summary>
        private bool readHighSideCalSettings()
        {
            return readFloatRegisters(RDE300iRegisters.RegisterAddress.I_Iso_HS1_500mA_TEMP_C, 0x4E); //78 regs
        }

        /// <summary>
        ///  Reads the Modules cal registers
        /// </summary>
        private bool readModuleCalSettings()
        {
            return readFloatRegisters(RDE300iRegisters.RegisterAddress.CalMod1u0_0mV, 0x10); //16 regs
        }

        /// <summary>
        /// Reads system setup
        /// </summary>
        private bool readConfiguration()
        {
            bool resp = false;
            // Five floats starting at Configuration.
            resp = readFloatRegisters(RDE300iRegisters.RegisterAddress.Configuration, 0x05);
            if (!resp)
                resp = false;

            var val = getDataCacheValue(RDE300iRegisters.RegisterAddress.Configuration);
            // After a successful read, an out-of-range Configuration (NaN, negative or above
            // MaxConfigs) is replaced in the cache by DefaultConfig. Later code that branches on
            // it then sees a usable value.
            if(resp && (float.IsNaN(val) || val < 0 || val > RDE300iConstants.MaxConfigs))
                updateDataCacheValue(RDE300iRegisters.RegisterAddress.Configuration, RDE300iConstants.DefaultConfig);

            return resp;
        }

        /// <summary>
        /// Reads the system engineering registers used to determine the health of the system.
        /// </summary>
        private bool readEngineeringRegisters()
        {
            return readFloatRegisters(RDE300iRegisters.RegisterAddress.HSMVolt, 0x0C); //12 regs
        }

        /// <summary>
        /// Method for obtaining configured device setup from the data cache.
        /// </summary>
        public float getConfiguration()
        {
            // Returns -1 while disconnected; otherwise returns the cached value, which is NaN if
            // it was never read.
            if (IsConnected())
            {
                try
                {
                    return getDataCacheValue(RDE300iRegisters.RegisterAddress.Configuration);
                }
                catch (Exception)
                {
                    return float.NaN;
                }
            }

            return -1;
        }

        /// <summary>
        /// Thread-run method that loops until breaks from idle state.
        /// </summary>
        public void loadAllData()
        {
            // False until the first full settings and calibration pass has run in this loop.
            bool readAllConfig = false;
            DataEventArgs dea = new DataEventArgs();
            // This loop always reads engineering registers, because displayEngineering is set true
            // here.
            dea.displayEngineering = true;
            readConfig = false;
            readValues = false;
            readEventQueues = true;
            // The outer try turns cancellation into a normal return; the inner catch keeps the
            // loop alive through any other error.
            try {
                while (true) {
                    try {
                        _cts.Token.ThrowIfCancellationRequested();

                        // The settings pass runs on the first connected iteration, and again
                        // whenever LoadingSettings has been set from outside.
                        if (IsConnected() && (!readAllConfig || LoadingSettings))
                        {
                            // Holding the lock across the whole pass keeps reads and writes from
                            // other callers from interleaving with it.
                            lock (_modbusLock)
                            {

                                LoadingConfiguration = true; 
                                LoadingAuxSettings = true;
                                LoadingSettings = true;

                                // readDeviceSettings sizes its loops from values already in the
                                // cache, including the Configuration read at connect time. The
                                // individual read results do not change the flow; a failed read
                                // just leaves the older cache values.
                                readDeviceCommunicationSettings();
                                readDeviceSettings();
                                readMeasurementSettings();

                                LoadingSettings = false;

                                readHighSideCalSettings();
                                readModuleCalSettings();
                                LoadingConfiguration = false;

                                readConfig = true;
                            }
                        }

                        // After a connected pass this stays true, so later iterations skip the
                        // settings pass unless LoadingSettings asks for it.
                        readAllConfig = IsConnected();

                        if (IsConnected())
                        {
                            lock (_modbusLock)
                            {
                                loadData(dea);
                            }
                            readValues = true;
                        }
                        else {
                            // On a lost connection both flags are cleared and the loop exits; it
                            // does not reconnect by itself.
                            readConfig = false;
                            readValues = false;
                            break;
                        }

                        delayUnlessCanceled(500); //delay updated to try and improve hardware thread performance
                    }
                    catch (Exception ex)
                    {
                        if (ex is OperationCanceledException)
                        {
                            // Rethrown as a new exception so the outer catch ends the loop instead
                            // of the retry path below.
                            throw new OperationCanceledException();
                        }
                        // Any other error waits 5 s, still checking for cancellation, before the
                        // next iteration.
                        delayUnlessCanceled(5000);
                    }
                }
            } catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Sleeps in 100 ms steps and checks the token after each, so cancellation is seen within
        /// about 100 ms. Whole steps are used, so a request of 250 ms sleeps 300 ms.
        /// </summary>
        private void delayUnlessCanceled(int milliseconds)
        {
            int delay = 0;
            while (delay < milliseconds)
            {
                Thread.Sleep(100);
                delay += 100;
                _cts.Token.ThrowIfCancellationRequested();
            }
        }

        /// <summary>
        /// Method for obtaining modbus data from all requested regs at same time.
        /// </summary>
        public bool loadData(DataEventArgs dea)
        {
            float config = getConfiguration();
            config = float.IsNaN(config) ? RDE300iConstants.DefaultConfig : config;

            // The order within a pass is outputs, engineering registers when requested, the event
            // log when enabled, then the I-V curve.
            readOutputs();

            if (dea.displayEngineering)
            {
                readEngineeringRegisters();
            }

            if (readEventQueues)
            {
                readEventLog();
            }

            // The curve object is created once and reused; getIVCurves replaces its lists on each
            // successful read.
            if (currentIV == null) currentIV = new Rde300i_IVCurve("RDE300i", 1);
            getIVCurves(ref currentIV, "Module", RDE300iRegisters.RegisterAddress.IVCurvePoints, RDE300iRegisters.RegisterAddress.I_Curve1_AmpsStart, RDE300iRegisters.RegisterAddress.V_Curve1_VoltsStart);

            return true;
        }

        public List<ModbusRegisterResult<float>>getResultsData(List<int> dataRegs)
        {
            // Pre-sized with nulls so each result sits at the same index as its requested address.
            List<ModbusRegisterResult<float>> rslts = new List<ModbusRegisterResult<float>>(new ModbusRegisterResult<float>[dataRegs.Count]);
            
            int idx = 0;
            foreach (int dr in dataRegs)
            {
                try
                {
                    rslts[idx] = getDataCacheResult(dr);
                }
                catch (Exception)
                {
                    rslts[idx] = null; 
                }
                idx++;
            }
            return rslts;
        }

        /// <summary>
        /// Method given the grid IV curve data (points, current, voltage)
        /// </summary>
        public bool getIVCurves(ref Rde300i_IVCurve curve, string name, RDE300iRegisters.RegisterAddress ivPointsReg, RDE300iRegisters.RegisterAddress ivCurrentStartReg, RDE300iRegisters.RegisterAddress ivVoltageStartReg)
        {
            List<float> VList = new List<float>();
            List<float> IList = new List<float>();
            UInt16 ivSize = 0;

            // Cleared first, so any early return leaves the curve marked invalid while its
            // previous lists stay in place.
            curve.isValid = false;

            //Get I points count
            if (!readFloatRegisters((UInt16)ivPointsReg, 1)) return false;
            // The device reports the point count. Doubling it gives the register span, since each
            // float takes two registers: 50 points give 100.
            ivSize = (UInt16)(2 * (int)GetModbusValue(ivPointsReg));

            // Accepts 5 to 250 points, which is 10 to 500 registers.
            if (ivSize < 10 || ivSize > 500) return false;

            // The voltage and current blocks are each read as point-count floats, and the lists
            // are then built from the cache.
            if (!readFloatRegisters((UInt16)ivVoltageStartReg, (UInt16)(ivSize / 2))) return false;
            if (!readFloatRegisters((UInt16)ivCurrentStartReg, (UInt16)(ivSize / 2))) return false;

            updateFloatArray(VList, ivVoltageStartReg, ivSize);
            updateFloatArray(IList, ivCurrentStartReg, ivSize);

            // A NaN skipped in either list makes that list's count short, which rejects the curve.
            if (VList.Count != ivSize / 2 || !(IList.Count == ivSize / 2)) return false;

            curve.VList = VList;
            curve.IList = IList;
            curve.isValid = true;

            return true;
        }
        /// <summary>
        /// Read all the outputs for the configured system type
        /// </summary>
        private bool readOutputs()
        {
            bool chkFlag;
            // The cached Configuration float is rounded to an int before it is compared with the
            // leader value.
            int config = (int)Math.Round(getDataCacheValue(RDE300iRegisters.RegisterAddress.Configuration));
            // Thirty floats from FreqHz are read for every configuration; the rest are read only
            // for a leader.
            chkFlag = readFloatRegisters((UInt16)RDE300iRegisters.RegisterAddress.FreqHz, 30); //30 regs

            if (config == (int)DeviceConfigEnum.RDE300I_LEADER)
            {
                ushort maxDvcs = (ushort)Math.Round(getDataCacheValue(RDE300iRegisters.RegisterAddress.NumMARS));
                OutputsHelper(maxDvcs, (ushort)RDE300iRegisters.RegisterAddress.OutputsMars1Abs_nA, 28);  //MARS Outputs

                maxDvcs = (ushort)Math.Round(getDataCacheValue(RDE300iRegisters.RegisterAddress.NMARSModules));
                OutputsHelper(maxDvcs, (ushort)RDE300iRegisters.RegisterAddress.OutputsModule1_nA, 1);   //MSC Module Outputs

                // The low six bits of RC22MBConn give the RC22 device count, as in
                // readDeviceSettings.
                maxDvcs = (ushort)((byte)Math.Round(getDataCacheValue(RDE300iRegisters.RegisterAddress.RC22MBConn)) & 0x3F);
                OutputsHelper(maxDvcs, (ushort)RDE300iRegisters.RegisterAddress.OutputsRc22OutNull, 1);   //MSC Box Outputs
                
                // maxDvcs becomes 1 when either of the top two bits is set, and 0 otherwise.
                maxDvcs = (ushort)(((byte)Math.Round(getDataCacheValue(RDE300iRegisters.RegisterAddress.RC22MBConn)) & 0xC0) > 0 ? 1 : 0);
                OutputsHelper(maxDvcs, (ushort)RDE300iRegisters.RegisterAddress.OutputsDcLoad1V, 5);    //DCLoad Box Outputs

                //read MARS irradiance values
                chkFlag &= readFloatRegisters((UInt16)RDE300iRegisters.RegisterAddress.IRR_Mars1, 17);    //17 regs
            }

            return chkFlag;
        }

        /// <summary>
        /// Reads the same block of registers for each device, stepping 1000 registers per device
        /// </summary>
        private bool OutputsHelper(UInt16 numDvcs, UInt16 reg, UInt16 numRegs) 
        {
            bool chkFlag = true;
            // The bound is inclusive, so numDvcs + 1 blocks are read. For example, numDvcs 2 from
            // register R reads R, R+1000 and R+2000; even 0 reads one block.
            for (UInt16 i = 0; i <= numDvcs; i++)
            {
                // Every block is attempted, and the result is true only if all of them succeed.
                chkFlag &= readFloatRegisters(reg, numRegs);
                reg += 1000;
            }
            return chkFlag;
        }

        /// <summary>
        /// Method that reads the event log.
        /// </summary>
        private bool readEventLog()
        {
            //Read the Event and Alert logs
            return readFloatRegisters((UInt16)RDE300iRegisters.RegisterAddress.EventLogTimestampUTC, 61); //61 regs
        }

        /// <summary>
        /// Method that reads any generic set of registers into dataCache from this device.
        /// </summary>
        public bool readFloatRegisters(RDE300iRegisters.RegisterAddress registerStart, UInt16 numRegisters = 1)
        {
            return readFloatRegisters((UInt16)registerStart, numRegisters);
        }

        /// <summary>
        /// Method that reads any generic set of registers into dataCache from this device.
        /// </summary>
        public bool readFloatRegisters(UInt16 registerStart, UInt16 numRegisters)
        {
            if (!IsConnected()) { return false; }

            // numRegisters counts floats, so the end address lies twice that far past the start.
            UInt16 regEnd = (UInt16)(registerStart + (numRegisters * 2));
            do
            {
                // Requests are split into chunks of at most 61 floats (122 registers). For
                // example, 78 floats from address 100 are read as 61 floats at 100, then 17 at
                // 222, ending at 256.
                UInt16 numRegs = (regEnd - registerStart) > 122 ? (UInt16)61 : (UInt16)((regEnd - registerStart) / 2);
                List<float> val;

                // The lock covers only the client call, so other threads can interleave between
                // chunks.
                lock (_modbusLock)
                {
                    val = _client.ReadRegister<float>(registerStart, (UInt16)(numRegs * 2));
                }
                // A chunk counts only when exactly the expected number of floats comes back. Each
                // float is cached at its own address, two registers apart.
                if (val != null && val.Count == numRegs)
                {
                    foreach (float v in val)
                    {   
                        updateDataCacheValue(registerStart, v);
                        registerStart += 2;
                    }
                    failedComCount = 0;
                }
                else
                {
                    // A failure abandons the remaining chunks, leaving values from earlier chunks
                    // in the cache.
                    failedComCount++;
                    if (failedComCount > 10)
                    {
                        _client.Disconnect();
                    }
                    return false;
                }
            } while (registerStart < regEnd);

            return true;
        }

        /// <summary>
        /// Writes each pair separately, then reads that register back. The result is false if any
        /// write fails or any read-back falls outside its 1% band.
        /// </summary>
        public bool writeRegisters(Dictionary<int, float> registerValues)
        {
            bool rtn = false;
            bool wrtRtn = true;
            foreach (KeyValuePair<int, float> rnv in registerValues)
            {
                rtn = false;
                // The bytes come from ModbusFrame.RdeGetBytes, unlike the float overload, which
                // passes the value to the client.
                rtn = WriteRegister((ushort)rnv.Key,ModbusFrame.RdeGetBytes(rnv.Value));
                wrtRtn &= rtn;
                if (rtn)
                {
                    List<float> val;
                    lock(_modbusLock)
                    {
                        val = _client.ReadRegister<float>((ushort)rnv.Key, 1);
                    }
                    if (val != null && val.Count == 1)
                    {
                        // A read-back passes within 1% of the written value. Writing 200 accepts
                        // 198 to 202, -200 accepts -202 to -198, and writing 0 needs an exact 0.
                        float err = Math.Abs(rnv.Value * 0.01f); //calc 1% of the write value
                        wrtRtn &= (rnv.Value <= val[0]+err && rnv.Value >= val[0]-err);
                    }
                } 
            }
            return wrtRtn;
        }

        /// <summary>
        /// Success means the client returned a non-null response; no read-back is done here.
        /// </summary>
        public bool WriteRegister(ushort register, byte[] values)
        {
            if (!IsConnected()) { return false; }

            lock (_modbusLock)
            {
                return _client.WriteRegister(register, values) != null;
            }
        }

        public bool WriteRegister(ushort register, float val)
        {
            if (!IsConnected()) { return false; }

            lock (_modbusLock)
            {
                return _client.WriteRegister(register, val) != null;
            }
        }

        /// <summary>
        /// Method that write new values via ModBus for specified registers.
        /// </summary>
        public bool WriteMultipleRegisters(ushort regStartAddress, float[] writeBuffer, bool protectedRegister)
        {
            return WriteMultipleRegisters(regStartAddress, writeBuffer, protectedRegister, 0);
        }
        /// <summary>
        /// modelDelay is a pause in milliseconds held inside the lock after the write, so no other
        /// Modbus traffic starts before the read-back.
        /// </summary>
        public bool WriteMultipleRegisters(ushort regStartAddress, float[] writeBuffer, bool protectedRegister, int modelDelay)
        {
            bool rtn = false;
            lock (_modbusLock)
            {
                if (protectedRegister)
                {
                    // Protected registers get the unlock key written in the same locked section as
                    // the write.
                    unlockRegisters();
                }
                // A null response counts as 0, so only a reply of 1 is a success.
                rtn = (_client.WriteRegister(regStartAddress, writeBuffer) ?? 0) == 1;

                Thread.Sleep(modelDelay);
            }
            //After write, compare to new values via Modbus calls.

            if (rtn)
            {
                int regAddress = regStartAddress;
                // Reads the written range back into dataCache, one float per buffer entry.
                rtn &= readFloatRegisters(regStartAddress, (UInt16)writeBuffer.Length);
                if (rtn)
                {
                
                    //Check the new readings against the written values to make sure the write didn't fail.
                    for (int i = 0; i < writeBuffer.Length; i++)
                    {
                        float err = Math.Abs(writeBuffer[i] * 0.01f); //calc 1% of the write value
                        float val = getDataCacheValue(regAddress);
                        regAddress += 2;

                        // Exact matches, and NaN written over NaN, pass. Other values must fall
                        // within 1% of what was written, so writing 50 accepts 49.5 to 50.5, and
                        // writing 0 needs an exact 0.
                        if ((writeBuffer[i] != val) && !(float.IsNaN(writeBuffer[i]) && float.IsNaN(val)))
                        {
                            rtn &= (writeBuffer[i] <= val + err && writeBuffer[i] >= val - err);
                        }
                    }
                }
            }

            return rtn;
        }

        /// <summary>
        /// Unlocks, writes the lock key to LockRegisters, then after a 2.5 s pause reopens the link
        /// on the same port at address 30, 57600 baud, 8N1. The result is the reconnect's result.
        /// </summary>
        public bool WriteDefaultUserMem()
        {
            bool rtn = false;
            // The port name is taken before disconnecting, because DisconnectRDE300i sets _client
            // to null.
            string port = _client.getComPort();
            lock (_modbusLock)
            {
                rtn = unlockRegisters();
                rtn &= (_client.WriteRegister((ushort)RDE300iRegisters.RegisterAddress.LockRegisters, RDE300iKeys.LOCK_KEY) ?? 0) == 1;
            }

            rtn = true;
            
            if (rtn)
            {
                IgnrCnxnUpdateUI = true;
                DisconnectRDE300i();
                IgnrCnxnUpdateUI = false;
                Thread.Sleep(2500);
                rtn = ConnectToRDE300i_RTU(30, port, 57600, ModbusRTUClient.RtuDataFormat.DF_8n1);
            }

            return rtn;
        }

        /// <summary>
        /// writeBuffer[0] is the new address, [1] the baud index and [2] the format index, so {5,
        /// 2, 0} reconnects at address 5, 38400 baud, 8N1.
        /// </summary>
        public bool updateUserComSettings(float[] writeBuffer)
        {
            string port = _client.getComPort();
            int addr = (int)writeBuffer[0];

            lock (_modbusLock)
            {
                unlockRegisters();
                // The whole buffer is written from DeviceAddress with no read-back. The reconnect
                // with the new settings after a 2.5 s pause is what decides the result.
                _client.WriteRegister((ushort)RDE300iRegisters.RegisterAddress.DeviceAddress, writeBuffer);
            }
            IgnrCnxnUpdateUI = true;
            DisconnectRDE300i();
            IgnrCnxnUpdateUI = false;
            Thread.Sleep(2500);
            return ConnectToRDE300i_RTU(addr, port, getBaudRate((int)writeBuffer[1]), getDataFormat((int)writeBuffer[2]));
        }

        /// <summary>
        /// Writes LOCK_KEY to TesterOverrideLock and returns true only on a client reply of 1.
        /// Every caller here calls it inside _modbusLock.
        /// </summary>
        private bool unlockRegisters()
        {
            return (_client.WriteRegister((ushort)RDE300iRegisters.RegisterAddress.TesterOverrideLock, RDE300iKeys.LOCK_KEY) ?? 0) == 1;
        }

        /* setTestOverride - return values
         * -1 : unknown error/issue - modbus
         * 0 : RDE out of Test Override
         * 1 : RDE in Test Override    
         */
        public int SetTestOverride()
        {
            int rtn = -1;
            // Checks the client directly instead of calling IsConnected, so it neither updates
            // Connected nor raises ConnectionUpdate.
            if (_client != null && _client.IsConnected())
            {
                float reqOvrd;
                List<float> val;
                lock(_modbusLock) { 
                    val = _client.ReadRegister<float>((UInt16)RDE300iRegisters.RegisterAddress.TesterOverrideReq);
                    if (val != null && val.Count == 1)
                    {
                        // Toggles the request: a current 0 is replaced by the fixed non-zero
                        // value, and any non-zero value by 0.
                        reqOvrd = (val[0] == 0) ? 1413829460 : 0;
                        _client.WriteRegister((ushort)RDE300iRegisters.RegisterAddress.TesterOverrideReq, reqOvrd);
                    
                        val = _client.ReadRegister<float>((UInt16)RDE300iRegisters.RegisterAddress.TesterOverrideReq);
                        if (val != null && val.Count == 1)
                        {
                            // The reported state comes from the read-back, not from the value
                            // written.
                            rtn = (val[0] == 0) ? 0 : 1;
                        }
                    }
                }
                // If any read in the sequence did not return exactly one value, the result is -1.
                if (val == null || val.Count != 1) rtn = -1;
            }
            return rtn;
        }
    }

    /* class Rde300i_IVCurve stores the IV curve with methods to either manually add
     * points or use the appropriate methods to take points read from the Modbus.
     */
    public class Rde300i_IVCurve
    {
        public int Id;
        public string Location { get; set; }
        public float[] I { get { return IList.ToArray(); } }
        public float[] V { get { return VList.ToArray(); } }
        public bool isValid { get; set; }
        public List<float> IList = new List<float>();
        public List<float> VList = new List<float>();

        public Rde300i_IVCurve(string loc, int id)
        {
            Id = id; Location = loc; isValid = false;
        }

        /// <summary>
        /// Clears both lists but leaves isValid unchanged.
        /// </summary>
        public void ResetCurve()
        {
            IList.Clear();
            VList.Clear();
        }

    }
}

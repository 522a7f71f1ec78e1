/*
 * Defines shared enumerations, two float constants and the layer interface used across the
 * configuration manager. The library enums give ordinal positions for fields of configuration
 * memory and user memory. The application enums order output tabs, device types, tree rows, device
 * roles and file formats. The interface gathers connection state, device counts, report sinks,
 * events and awaitable delegate properties.
 */
using Fenmelin.Modbus;
using Fenmelin.RDE300i_Library;
using static Fenmelin.RDE300i_Library.RDE300iRegisters;
using System;

using System.Data;
using System.Threading.Tasks;

namespace Fenmelin.RDE300i_Library {
    /// <summary>
    /// Values count up from 0, so calDate is 0 and pad is 6; inserting a member shifts every later
    /// value.
    /// </summary>
    public enum ConfigMemEnum {
        calDate = 0,
        partNum,
        partNumSuffix,
        partNumRev,
        serialNum,
        crc,
        pad,
    }

    /// <summary>
    /// Sequential from deviceCfg = 0, e.g. rtuAddress is 2 and estimationType 38, with crc 39 and
    /// pad 40 last.
    /// </summary>
    public enum UmemEnum {
        deviceCfg = 0,
        sysConfig,
        rtuAddress,
        baudRateIdx,
        dataFmtIdx,
        numRDE300iFollowers,
        numMars,
        numRC22,
        ivTriggerMode,
        fullSweepPeriod,
        miniSweepPeriod,
        fullSweepEnable,
        miniSweepEnable,
        ModTempMode,
        perfIdxAvgingTime,
        irradianceThreshold,
        rtd_0,
        rtd_A,
        rtd_B,
        rtd_C,
        rtdSlope,
        rtdOffset,
        irradianceRef,
        tempRef,
        pmaxRef,
        iscRef,
        vocRef,
        impRef,
        vmpRef,
        pmaxTempCo,
        iscTempCo,
        vocTempCo,
        impTempCo,
        vmpTempCo,
        pmaxBifaciality,
        iscBifaciality,
        normalizationPmax,
        normalizationIsc,
        estimationType,
        crc,
        pad,
    }
}

namespace RDE300i_ConfigMgr {
    /// <summary>
    /// Leader 0 and Engineering 1 put Follower1 to Follower7 at 2 to 8, Mars1 at 9 and RC22_1 at
    /// 10.
    /// </summary>
    public enum OutputTabSections {
        Leader = 0,
        Engineering,
        Follower1,
        Follower2,
        Follower3,
        Follower4,
        Follower5,
        Follower6,
        Follower7,
        Mars1,
        RC22_1
    }

    enum ATONODEVICES {
        RC18 = 0,
        MARS,
        RDE300I,
        RC22,
        DUSST,
        RDE300,
        CELLWASH,
    }

    /// <summary>
    /// This is used to kindly provide some order to the tree.
    /// </summary>
    enum DeviceTreeDisplayOrder {
        /// <summary>
        /// RDE300I = 0, MARS = 1, RC22 = 2; Leader builds its three row lists in this order, and
        /// Solo and Follower use row 0.
        /// </summary>
        RDE300I, MARS, RC22
    }

    /// <summary>
    /// SOLO 0, FOLLOWER 1 and LEADER 2 match ConfigNumber 0, 1 and 2 of the solo, follower and
    /// leader configuration classes.
    /// </summary>
    public enum DeviceConfigEnum {
        RDE300I_SOLO,
        RDE300I_FOLLOWER,
        RDE300I_LEADER
    };

    public enum SfrPrefixes {
        CM_,
        FW_
    };

    public enum FILEFORMAT {
        XML = 0,
        CSV,
    };

    static class RDE300iConstants {
        public const float DefaultConfig = 1.0f;
        public const float MaxConfigs = 2.0f;
    }

    /// <summary>
    /// Several properties are set-only, so callers push text without reading it back; ReadSettings,
    /// DeviceBootloader and UpdateSettings are assignable delegates returning tasks.
    /// </summary>
    interface IRde300iLayer {  // maint_lt_user_v2.h architecture
        bool Connected {get; set; }
        int Configuration { get; set; }
        int NumRDE300iFollowers { get; set; }
        int NumMars { get; set; }
        int NumRC22 { get; set; }
        string DeviceInformation { get; set; }
        string FirmwareVersion { get; set; }
        string FirmwareVersionHS { get; set; }
        string PartNumber { set; }
        string SerialNumber { set; }
        bool FrontWashed { get; set; }
        bool RearWashed { get; set; }
        AuxTreeNode RootNode { get; }
        event EventHandler<EventArgs> ReadModuleCalibration;
        event EventHandler<DataEventArgs> UpdateModuleCalibration;
        event EventHandler<FlashDumpEventArgs> FlashDump;
        string Status { set; }
        string DataHelpBoxReport { set; }
        float[] EventQueueReport { set; }
        event EventHandler<EventArgs> UpdateConnectionStatus;
        void UpdateIvCurve(string name, Rde300i_IVCurve iv);
        void UpdateConnection();
        event EventHandler<TreeEventArgs> UpdateAuxTree;
        event EventHandler<bool> IgnoreConnectionUpdates;
        Action UpdateHelpBoxData { get; set; }
        Func<Task> ReadSettings { get; set; }
        Func<BootloadEventArgs, Task<bool>> DeviceBootloader { get; set; }
        Func<System.Collections.Generic.Dictionary<int, float> , Task<bool>> UpdateSettings { get; set; }
        DataTable MeasurementsData { get; set; }
        DataTable ModuleCalData { get; set; }
        event EventHandler<DataEventArgs> LoadData;
        System.IProgress<int> progressRelay { get; set; }
        int progressIncrement { get; set; }
        int progressMaxSteps { get; set; }
        bool bootloadSuccess { get; set; }
    }
}

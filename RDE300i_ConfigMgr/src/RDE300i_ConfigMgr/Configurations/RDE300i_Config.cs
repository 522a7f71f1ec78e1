using Fenmelin.RDE300i_Library;
using static Fenmelin.RDE300i_Library.RDE300iRegisters;
using System;
using System.Collections.Generic;

namespace RDE300i_ConfigMgr.Configurations {
    /// <summary>
    /// The base interface for an RDE300i configuration.  All RDE300i configurations must
    /// inherit from this class.  This gives us the capability to sort configurations in an
    /// ordered list container.
    /// </summary>
    public abstract class RDE300i_Config : IComparable<RDE300i_Config> {
        private const int CONFIG_START_REGISTER = 50123;
        public List<RegisterAddress> ConfigRegisters;
        public static int pnSuffix = 1;

        public string Name = "Config";
        public string DisplayName = "";
        public int ConfigNumber;
        public int DisplayOrder;
        public string ImageName;
        public System.Drawing.Image ConfigImage;
        
        /// <summary>
        /// These are loaded from user settings, and kept in sync with the defaults here.
        /// </summary>
        internal static Dictionary<RegisterAddress, RDE300iAppDefaults> Rde300iAppDefaults = new Dictionary<RegisterAddress, RDE300iAppDefaults>
        {
            [RegisterAddress.RDE300I_EDIT_RDE300I_CONFIG_ADDRESS] = new RDE300iAppDefaults("500", "500", "500"),
            [RegisterAddress.RDE300I_EDIT_MARS_CONFIG_ADDRESS] = new RDE300iAppDefaults("20", "20", "20"),
            [RegisterAddress.RDE300I_EDIT_LIGHT_SOAK_SENSOR_CONFIG_ADDRESS] = new RDE300iAppDefaults("Enabled", "Enabled", "Enabled"),
            [RegisterAddress.RDE300I_EDIT_IV_TRIGGER_MODE_CONFIG_ADDRESS] = new RDE300iAppDefaults("Isc/Voc", "Isc/Voc", "Disabled"),
            [RegisterAddress.RDE300I_EDIT_DCSS_CONFIG_ADDRESS] = new RDE300iAppDefaults("Enabled", "Enabled", "Disabled"),
            [RegisterAddress.RDE300I_EDIT_NUM_FOLLOWERS_CONFIG_ADDRESS] = new RDE300iAppDefaults("Disabled", "Disabled", "Solo:\nOptional\n\nLeader/Follower:\nDisabled"),
        };
        

        /// <summary>
        /// Static field initializers run in textual order, so Rde300iAppDefaults must stay above
        /// this list or the lookups below fail inside the type initializer. This list is static:
        /// every configuration instance reads and changes the same ConfigOptions objects, so
        /// ReadOnly and Value hold whatever the last constructor or setConfigOpts call left. For
        /// CHOICE options the list position is the numeric register value, because
        /// updateConfigValue indexes ChoiceValues with it. For example, 2 selects "Isc/Voc" for the
        /// IV trigger mode, so reordering entries changes what every stored value means.
        /// </summary>
        public static List<ConfigOptions> Options = new List<ConfigOptions>
        {
            new ConfigOptions(RegisterAddress.RDE300I_EDIT_RDE300I_CONFIG_ADDRESS, ConfigOptions.OptionDataType.TEXT,
                500.0f, 2000.0f, 0f, true),
            new ConfigOptions(RegisterAddress.RDE300I_EDIT_MARS_CONFIG_ADDRESS, ConfigOptions.OptionDataType.TEXT,
                20.0f, 100.0f, 0f, true),
            new ConfigOptions(RegisterAddress.RDE300I_EDIT_LIGHT_SOAK_SENSOR_CONFIG_ADDRESS, ConfigOptions.OptionDataType.CHOICE,
                new List<string>{ "Disabled", "Enabled" },
                Rde300iAppDefaults[RegisterAddress.RDE300I_EDIT_LIGHT_SOAK_SENSOR_CONFIG_ADDRESS], false),
            new ConfigOptions(RegisterAddress.RDE300I_EDIT_IV_TRIGGER_MODE_CONFIG_ADDRESS, ConfigOptions.OptionDataType.CHOICE,
                new List<string>{ "Disabled", "Pmax", "Isc/Voc", "Enabled",
                    "Isc/Voc (With Disconnect)","Enabled (With Disconnect)"},
                Rde300iAppDefaults[RegisterAddress.RDE300I_EDIT_IV_TRIGGER_MODE_CONFIG_ADDRESS], false),
            new ConfigOptions(RegisterAddress.RDE300I_EDIT_DCSS_CONFIG_ADDRESS, ConfigOptions.OptionDataType.CHOICE,
                new List<string>{ "Disabled", "Enabled" },
                Rde300iAppDefaults[RegisterAddress.RDE300I_EDIT_DCSS_CONFIG_ADDRESS], false),
            new ConfigOptions(RegisterAddress.RDE300I_EDIT_NUM_FOLLOWERS_CONFIG_ADDRESS, ConfigOptions.OptionDataType.CHOICE,
                new List<string>{ "Disabled", "Enabled" },
                Rde300iAppDefaults[RegisterAddress.RDE300I_EDIT_NUM_FOLLOWERS_CONFIG_ADDRESS], false),
        };

        /// <summary>
        /// Configuration numbers and display orders to be used 
        /// for solo, leader and follower configurations.
        /// </summary>
        internal RDE300i_Config() {

        }

        /// <summary>
        /// This is currently how we get the configurations for each of the above configurations.
        /// It needs to be called after the MainForm is created.
        /// </summary>
        public virtual void setConfigOpts() {

        }

        public override string ToString() {
            return DisplayName;
        }

        protected virtual void createAuxTreeFrame() { 
        
        }
        /// <summary>
        /// Sorts by DisplayOrder (Solo 1, Follower 2, Leader 3); a null other sorts before this
        /// instance.
        /// </summary>
        int IComparable<RDE300i_Config>.CompareTo(RDE300i_Config other) {
            if (other == null) return 1;
            return DisplayOrder.CompareTo(other.DisplayOrder);
        }

        /// <summary>
        /// Rebuilds ConfigRegisters from scratch in Options order, so repeated calls never
        /// duplicate entries.
        /// </summary>
        protected void collectRegisters() {
            ConfigRegisters = new List<RegisterAddress>();
            foreach(ConfigOptions opt in Options) {
                ConfigRegisters.Add(opt.Register);
            }
        }
        /// <summary>
        /// Update local Config Values when Reader registers are inbound.
        /// </summary>
        /// <param name="reg"></param>
        /// <param name="value"></param>
        public void updateConfigValue(int reg, float value) {
            // A NaN value is ignored and the option keeps its previous Value; a register that
            // matches no option is ignored too.
            if (!float.IsNaN(value)) {
                foreach (ConfigOptions opt in Options) {
                    if ((int)opt.Register == reg) {
                        if (opt.DisplayAs == ConfigOptions.OptionDataType.BOOLEAN) {
                            opt.Value = (HelperFunctions.fCompare(value, 0f, 0.0001f)) ? "0" : "1";
                        }
                        else if (opt.DisplayAs == ConfigOptions.OptionDataType.TEXT) {
                            // Two decimals, e.g. 500 becomes "500.00"; the current culture picks
                            // the decimal separator.
                            opt.Value = value.ToString("0.00");
                        }
                        else {
                            // The cast truncates toward zero, so 2.9 selects index 2 and -0.5
                            // selects index 0; an index outside ChoiceValues leaves Value
                            // unchanged.
                            int idx = (int)value;

                            if (idx >= 0 && idx < opt.ChoiceValues.Count) {
                                opt.Value = opt.ChoiceValues[idx];
                            }
                        }
                        // Only the first option with this register is updated.
                        break;
                    }
                }
            }
        }

        internal AuxTreeNode getRoot() {
            return root;
        }

        /// <summary>
        /// Returns the write buffer index to host the given configuration register.
        /// 
        /// For a config register, this will map to the correct config register in the write buffer.
        /// For other registers they will be in the buffer after the configuration registers.
        /// </summary>
        /// <param name="reg"></param>
        /// <returns></returns>
        public static int getConfigWriteBufferIdx(int reg) {
            // Two register addresses per buffer slot: 50123 and 50124 map to 0, 50125 to 1.
            // Integer division truncates toward zero, so 50122 also maps to 0 and only 50121 or
            // lower gives a negative index.
            return (reg - CONFIG_START_REGISTER) / 2;
        }

        /// <summary>
        /// The row list starts empty and each subclass constructor adds its rows. SetNetworkDevices
        /// indexes root.children by the device's display order, so that row must already exist;
        /// RDE300i_Config3 builds three rows, the others one.
        /// </summary>
        internal AuxTreeNode root = new AuxTreeNode(ATONODEVICES.RDE300I, "", "");
        protected int numRde300iFwrs = 0;
        internal int NumRDE300iFollowers {
            get { return numRde300iFwrs; }
        }

        protected int numMars = 0;
        internal int NumMars {
            get { return numMars; }
        }

        protected int numRC22 = 0;
        internal int NumRC22 {
            get { return numRC22; }
        }

        
        /// <summary>
        /// Any device other than RDE300I, MARS or RC22 leaves counts and tree unchanged. prevNum
        /// must equal the number of device nodes already in the row for the labels to stay
        /// consecutive.
        /// </summary>
        internal void SetNetworkDevices(ATONODEVICES dvc, int prevNum, int newNum) {
            int idx = AuxTree.DisplayOrderDict[dvc];
            string label = string.Empty;
            switch (dvc) {
                case ATONODEVICES.RDE300I:
                    numRde300iFwrs = newNum;
                    label = "Follower";
                    break;
                case ATONODEVICES.MARS:
                    numMars = newNum;
                    label = "Mars";
                    break;
                case ATONODEVICES.RC22:
                    numRC22 = newNum;
                    label = "RC22";
                    break;
                default:
                    return;
            }

            // Appends numbered nodes after those already in the row: prevNum 1 and newNum 3 add
            // "Follower #2" and "Follower #3".
            if (newNum > prevNum) {
                while (prevNum < newNum) {
                    root.children[idx].Add(
                        new AuxTreeNode(dvc, string.Format("{0} #{1}", label, ++prevNum), ""));
                }
            }
            else if (prevNum > newNum) {
                // Removes from the end of the row, highest numbers first. A failed removal is
                // swallowed and prevNum still steps down, so the loop always stops at newNum.
                while (prevNum > newNum) {
                    try {
                        root.children[idx].RemoveAt(root.children[idx].Count - 1);
                    }
                    catch (Exception) { }
                    prevNum--;
                }
            }
        }
    }

    /// <summary>
    /// The configuration for an RDE300i running in the leader (2) configuration.
    /// 
    /// In the leader configuration, the user must set the values according to the type of follower(s) installed:
    ///     1:  If there are RDE300i (or 300b) followers installed, the user must set this value to the number that are present.
    ///     2:  If there are Mars or Mars 2.0 followers installed, the user must set this value to the number that are present.
    ///     3:  If there are RC18 followers installed, the user must set this value to the number that are present.
    ///     4:  If there are no external followers installed, the user must set this value to indicate the number of internal followers present as follows:
    ///             1: To indicate three internal 300s
    ///             2: To indicate two internal 300s
    ///             3: To indicate one internal 300
    ///     When the RDE300i boots up as leader, it will check the status of the configuration settings and will display an error message on boot up
    ///     if the configuration is not correct.  There is a checksum that is part of the device configuration (see below) that is used to detect
    ///     if the device configuration has been modified.
    /// </summary>
    public class RDE300i_Config3 : RDE300i_Config {
        public RDE300i_Config3() {
            Name = "Config3";
            DisplayName = "002: Leader";
            ConfigNumber = 2;
            DisplayOrder = 3;
            ImageName = "Leader";
            // Unlocks both count options on the shared Options list, which also changes them for
            // every other configuration until its setConfigOpts runs.
            Options.Find(opt => opt.Register == RegisterAddress.RDE300I_EDIT_RDE300I_CONFIG_ADDRESS).ReadOnly = false;
            Options.Find(opt => opt.Register == RegisterAddress.RDE300I_EDIT_MARS_CONFIG_ADDRESS).ReadOnly = false;
            collectRegisters();
            createAuxTreeFrame();
        }

        private void createAuxTreeFrame() {
            var node = new AuxTreeNode(ATONODEVICES.RDE300I, "Leader", "");
            // Row order must match the indices from AuxTree.DisplayOrderDict, since
            // addAuxTreeNodes and SetNetworkDevices index rows through it.
            root.children.AddRange(new List<List<AuxTreeNode>>() {
                new List<AuxTreeNode>(), // RDE300i Rows
                new List<AuxTreeNode>(), // Mars 1.0 Rows
                new List<AuxTreeNode>()  // RC22 Rows
            });
            // The Leader node is first in the RDE300I row, so followers added later come after it.
            addAuxTreeNodes(ATONODEVICES.RDE300I, 1, "Leader");

        }
        
        /// <summary>
        /// A null name gives an empty label; numDevices of zero or less adds nothing.
        /// </summary>
        private void addAuxTreeNodes(ATONODEVICES dvc, int numDevices, string name) {
            for(int i = 0; i < numDevices; i++) {
                AuxTreeNode node = new AuxTreeNode(dvc, name ?? "", "");
                root.children[AuxTree.DisplayOrderDict[dvc]].Add(node);                
            }
        }

        /// <summary>
        /// Leader: everything is editable except the follower option, which is forced to
        /// "Disabled", choice index 0.
        /// </summary>
        public override void setConfigOpts() {
            foreach(ConfigOptions opt in Options) {
                if(opt.Register == RegisterAddress.RDE300I_EDIT_NUM_FOLLOWERS_CONFIG_ADDRESS) {
                    opt.Value = "Disabled";
                    opt.ReadOnly = true;
                }
                else opt.ReadOnly = false;
            }
        }
}

    /// <summary>
    /// The configuration for an RDE300i running in the follower (1) configuration.
    /// 
    /// When running RDE300i as a follower, network connectivity and IV triggering
    /// from the leader are disabled.
    /// </summary>
    public class RDE300i_Config2 : RDE300i_Config {
        public RDE300i_Config2() {
            Name = "Config2";
            DisplayName = "001: Follower";
            ConfigNumber = 1;
            DisplayOrder = 2;
            ImageName = "Follower";
            // Locks the follower option on the shared list as soon as a follower configuration is
            // constructed.
            Options.Find(opt => opt.Register == RegisterAddress.RDE300I_EDIT_NUM_FOLLOWERS_CONFIG_ADDRESS).ReadOnly = true;
            collectRegisters();
            createAuxTreeFrame();
        }

        private void createAuxTreeFrame() {
            var node = new AuxTreeNode(ATONODEVICES.RDE300I, "Follower", "");
            // A single row at index 0 holding the one Follower node.
            root.children.Add(new List<AuxTreeNode>());
            root.children[(int)DeviceTreeDisplayOrder.RDE300I].Add(node);
        }

        /// <summary>
        /// Follower: both count options and the follower option are locked, and the follower option
        /// is forced to "Disabled".
        /// </summary>
        public override void setConfigOpts() {
            foreach (var opt in Options) {
                if (opt.Register == RegisterAddress.RDE300I_EDIT_RDE300I_CONFIG_ADDRESS) opt.ReadOnly = true;
                else if (opt.Register == RegisterAddress.RDE300I_EDIT_MARS_CONFIG_ADDRESS) opt.ReadOnly = true;
                else if(opt.Register == RegisterAddress.RDE300I_EDIT_NUM_FOLLOWERS_CONFIG_ADDRESS) {
                    opt.Value = "Disabled";
                    opt.ReadOnly = true;
                }
                else opt.ReadOnly = false;
            }
        }
    }

    /// <summary>
    /// The configuration for an RDE300i running in the default (solo) configuration.
    /// This varient of the RDE300i can connect to and run an array all by itself,
    /// or it can connect to other instruments in older supported configurations.
    /// 
    /// RDE300i running by itself has an operation mode that allows
    /// it to work without any connections to external devices.
    /// RDE300i running in a solo configuration is the default type of RDE300i
    /// configuration that can be installed in either a new device or a field
    /// replaceable unit.
    /// RDE300i running in the solo configuration must assume the default values
    /// according to the configuration settings below.  Once an RDE300i device relinquishes
    /// control of an array (Leader or Solo), it must return to using the default
    /// settings.
    /// </summary>
    public class RDE300i_Config1 : RDE300i_Config {
        public RDE300i_Config1() {
            Name = "Config1";
            DisplayName = "000: Solo";
            ConfigNumber = 0;
            DisplayOrder = 1;
            ImageName = "Solo";
            collectRegisters();
            createAuxTreeFrame();
        }
        private void createAuxTreeFrame() {
            var node = new AuxTreeNode(ATONODEVICES.RDE300I, "Solo", "");
            root.children.Add(new List<AuxTreeNode>());
            root.children[(int)DeviceTreeDisplayOrder.RDE300I].Add(node);
        }
        /// <summary>
        /// Solo: counts are locked but the follower option stays editable, matching the "Solo:
        /// Optional" default text.
        /// </summary>
        public override void setConfigOpts() {
            foreach (var opt in Options) {
                if (opt.Register == RegisterAddress.RDE300I_EDIT_RDE300I_CONFIG_ADDRESS) opt.ReadOnly = true;
                else if (opt.Register == RegisterAddress.RDE300I_EDIT_MARS_CONFIG_ADDRESS) opt.ReadOnly = true;
                else opt.ReadOnly = false;
            }
        }
    }
}

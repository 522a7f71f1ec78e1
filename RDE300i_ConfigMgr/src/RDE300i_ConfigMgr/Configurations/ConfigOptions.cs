using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static Fenmelin.RDE300i_Library.RDE300iRegisters;

namespace RDE300i_ConfigMgr.Configurations
{
    /// <summary>
    /// One configurable option of the device. An option with choices is valid when its text is
    /// one of them, any other when its number lies within Min and Max.
    /// </summary>
    public class ConfigOptions
    {
        public enum OptionDataType { TEXT, CHOICE, BOOLEAN }

        /// <summary>
        /// Raised by every Value assignment with the new text, before it is stored, so the handler
        /// still reads the previous Value.
        /// </summary>
        public static Action<ConfigOptions, string> optionChanged;

        public RegisterAddress Register { get; private set; }
        public OptionDataType DisplayAs { get; private set; }
        public List<string> ChoiceValues { get; private set; }
        public string Description { get; private set; }
        public float Min { get; private set; }
        public float Max { get; private set; }
        public bool ReadOnly { get; set; }
        public bool Valid { get; private set; }

        private string value;
        public string Value
        {
            get { return value; }
            set
            {
                validateSetting(value);
                optionChanged?.Invoke(this, value);
                this.value = value;
            }
        }

        public ConfigOptions(RegisterAddress register, OptionDataType type, float defaultValue, float max, float min, bool readOnly)
        {
            Min = min;
            Max = max;
            init(register, type, null, defaultValue.ToString("0.00"), readOnly);
        }

        public ConfigOptions(RegisterAddress register, OptionDataType type, List<string> choices, RDE300iAppDefaults defaults, bool readOnly)
        {
            init(register, type, choices, defaults.soiling, readOnly);
        }

        public ConfigOptions(RegisterAddress register, OptionDataType type, List<string> choices, string defaultValue, bool readOnly)
        {
            init(register, type, choices, defaultValue, readOnly);
        }

        private void init(RegisterAddress register, OptionDataType type, List<string> choices, string defaultValue, bool readOnly)
        {
            Register = register;
            DisplayAs = type;
            ChoiceValues = choices;
            ReadOnly = readOnly;
            Description = Registers.Find(r => r.Address == (int)register)?.Name;
            validateSetting(defaultValue);
            value = defaultValue;
        }

        public void validateSetting(string value)
        {
            float result = getModbusResult(value);
            Valid = ChoiceValues != null ? ChoiceValues.Contains(value) : result >= Min && result <= Max;
        }

        /// <summary>
        /// Display text to register value: a choice gives its index, a flag 1 or 0, other text its
        /// number. Text that converts to none of these gives NaN.
        /// </summary>
        public float getModbusResult(string value)
        {
            float result;
            bool flag;
            if (DisplayAs == OptionDataType.CHOICE)
            {
                int idx = ChoiceValues.IndexOf(value);
                return idx < 0 ? float.NaN : idx;
            }
            if (DisplayAs == OptionDataType.BOOLEAN && bool.TryParse(value, out flag))
            {
                return flag ? 1f : 0f;
            }
            return float.TryParse(value, out result) ? result : float.NaN;
        }

        /// <summary>
        /// The value for the option's grid cell: a bool for a flag, else the text itself.
        /// </summary>
        public object getComponentValue(string value)
        {
            if (DisplayAs == OptionDataType.BOOLEAN)
            {
                return getModbusResult(value) == 1f;
            }
            return value;
        }

        /// <summary>
        /// A combo box cell for a choice, a check box cell for a flag, else a text cell; its Tag is
        /// this option.
        /// </summary>
        public DataGridViewCell CreateConfigOptionCell()
        {
            DataGridViewCell cell;
            if (DisplayAs == OptionDataType.CHOICE)
            {
                DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
                comboCell.Items.AddRange(ChoiceValues.ToArray());
                cell = comboCell;
            }
            else if (DisplayAs == OptionDataType.BOOLEAN)
            {
                cell = new DataGridViewCheckBoxCell();
            }
            else
            {
                cell = new DataGridViewTextBoxCell();
            }
            cell.Tag = this;
            return cell;
        }
    }
}

using System;
using System.Xml;

namespace Fenmelin.Modbus
{
    /// <summary>
    /// Base of a device's register map.
    /// </summary>
    public class ModbusRegisters
    {
    }

    /// <summary>
    /// One float register of a device: two 16-bit registers from Address.
    /// </summary>
    public class ModbusRegister
    {
        public string Name { get; }
        public int Address { get; }
        public object DefaultValue { get; }
        public int Length { get; } = 2;
        /// <summary>
        /// The register table gives units only inside the name, so this is empty.
        /// </summary>
        public string Units { get; } = "";

        public ModbusRegister(string name, int address) : this(name, address, 0f)
        {
        }

        public ModbusRegister(string name, int address, float defaultValue)
        {
            Name = name;
            Address = address;
            DefaultValue = defaultValue;
        }

        public int StartRegister { get { return Address; } }

        public Type Type { get { return DefaultValue.GetType(); } }

        /// <summary>
        /// Appends &lt;register address=".." value=".."/&gt; to parent, the shape import reads.
        /// </summary>
        public void ExportValue(XmlElement parent, string value)
        {
            XmlElement node = parent.OwnerDocument.CreateElement("register");
            node.SetAttribute("address", Address.ToString());
            node.SetAttribute("value", value);
            parent.AppendChild(node);
        }
    }

    /// <summary>
    /// A value read for a register; register is null for an address outside the table.
    /// </summary>
    public class ModbusRegisterResult<T>
    {
        public readonly ModbusRegister register;
        public T result;

        public ModbusRegisterResult(ModbusRegister register, T result)
        {
            this.register = register;
            this.result = result;
        }
    }

    /// <summary>
    /// A block of count float registers from startRegister.
    /// </summary>
    public class ModbusReadArray
    {
        public readonly int StartRegister;
        public readonly int Count;

        public ModbusReadArray(int startRegister, int count)
        {
            StartRegister = startRegister;
            Count = count;
        }
    }
}

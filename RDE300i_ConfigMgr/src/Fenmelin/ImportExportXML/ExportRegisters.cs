/*
 * Carries the list of registers that ImportExport.export reads from the device and writes to XML,
 * in list order.
 */
using Fenmelin.Modbus;
using System.Collections.Generic;

namespace Fenmelin.ImportExportXML
{
    public class ExportRegisters
    {
        public List<ModbusRegister> registers;

        public ExportRegisters(List<ModbusRegister> registers)
        {
            this.registers = registers;
        }
    }
}

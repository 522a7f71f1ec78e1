/*
 * Builds a lookup from each register's StartRegister to the register, which ImportValue indexes
 * with an element's address attribute; when two registers share a StartRegister, the later one in
 * the list wins.
 */
using Fenmelin.Modbus;
using System.Collections.Generic;

namespace Fenmelin.ImportExportXML
{
    public class ImportRegisters
    {
        public Dictionary<int, ModbusRegister> registerMap;

        public ImportRegisters(List<ModbusRegister> registerList)
        {
            registerMap = new Dictionary<int, ModbusRegister>();
            //initialize dictionary map for lookups
            for (var i = 0; i < registerList.Count; i++)
            {
                registerMap[registerList[i].StartRegister] = registerList[i];
            }
        }
    }
}

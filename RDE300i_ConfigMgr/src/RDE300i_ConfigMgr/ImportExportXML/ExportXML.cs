/*
 * Holds a file-dialog filter for XML or all files and a static export method taking Modbus
 * registers.
 */
using Fenmelin.Modbus;
using System.Collections.Generic;

namespace RDE300i_ConfigMgr.ImportExportXML
{
    static class ExportXML
    {
        
        public static string fileFilter = "Xml Files (*.xml)|*.xml|All Files (*.*)|*.*";

        public static void export(List<ModbusRegister> registers)
        {
        }

    }
}

/*
 * Holds a map from register address to display name; import skips values at these addresses and
 * lists their names in its closing message.
 */
using Fenmelin.Modbus;
using System.Collections.Generic;

namespace Fenmelin.ImportExportXML
{
    public class ImportRegistersIgnore
    {
        public Dictionary<int, string> ignoredRegisterMap;

        public ImportRegistersIgnore(Dictionary<int, string> ignoredRegisterMap)
        {
            this.ignoredRegisterMap = ignoredRegisterMap;
        }
    }
}

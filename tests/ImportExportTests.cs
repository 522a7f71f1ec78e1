using System.Xml;
using Fenmelin.ImportExportXML;
using Fenmelin.RDE300i_Library;
using Xunit;

namespace RDE300iConfigMgr.Tests
{
    public class ImportExportTests
    {
        // A file entry is matched to its register by address; a value that does not parse gives
        // null, which import counts as an error without writing.
        [Theory]
        [InlineData("2.5", 2.5f)]
        [InlineData("abc", null)]
        public void ImportParsesAnEntryForItsRegister(string value, object expected)
        {
            var xml = new XmlDocument();
            xml.LoadXml("<registers><register address=\"50141\" value=\"" + value + "\" /></registers>");
            var parsed = ImportExport.ImportValue(xml.SelectSingleNode("/registers/register"), new ImportRegisters(RDE300iRegisters.Registers));
            Assert.Equal(50141, parsed.Item1.Address);
            Assert.Equal(expected, parsed.Item2);
        }
    }
}

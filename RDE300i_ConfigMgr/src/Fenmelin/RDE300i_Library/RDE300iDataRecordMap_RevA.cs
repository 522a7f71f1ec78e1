using System.Linq;
using CsvHelper.Configuration;

using Fenmelin.RDE300i_Library;


namespace Fenmelin.RDE300i_Library {
	/// <summary>
	/// RDE300iDataRecordMap_RevA contains the ClassMap used by GCSVWriter when the data record
	/// is written to the csv file.  For Rev A, it just includes all the floats in the record.
	/// 
	/// See RDE300iDataRecord_RevA for more details.
	/// </summary>
	public sealed class RDE300iDataRecordMap_RevA : ClassMap<RDE300iDataRecord_RevA> {
		/// <summary>
		/// Columns run recNum 0, cfgType 1, floats 2–63, crc 64, pad 65 and unused 66–128, matching
		/// the header list in RDE300iDataRecord_RevA.
		/// </summary>
		public RDE300iDataRecordMap_RevA() {
			int j = 0;
			Map (m => m.recordNum, true).Index (j++, -1);
			Map (m => m.configType, true).Index (j++, -1);
			// This range reads the shared counts, so build the map only after a RevA constructor
			// has set them.
			Map (m => m.arrF, true).Index (j, j + RDE300iDataRecordAbstract.NUM_FLOATS - 1);
			j += RDE300iDataRecordAbstract.NUM_FLOATS;
			Map (m => m.crc, true).Index (j++, -1);
			Map (m => m.padS, true).Index (j++, -1);
			Map (m => m.unusedArrF, true).Index (j, j + RDE300iDataRecordAbstract.UNUSED_ARR_NUM_FLOATS - 1);
		}	// RDE300iDataRecordMap
	}	// RDE300iDataRecordMap
}	// Fenmelin.RDE300i_Library

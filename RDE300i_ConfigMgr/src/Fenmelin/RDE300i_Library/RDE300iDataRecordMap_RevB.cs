using Fenmelin.RDE300i_Library;
using CsvHelper.Configuration;

namespace Fenmelin.RDE300i_Library {
	/// <summary>
	/// RDE300iDataRecordMap contains the ClassMap used by GCSVWriter when the data record
	/// is written to the csv file.  For Rev B, it just includes all the floats in the record.
	/// </summary>
	public sealed class RDE300iDataRecordMap_RevB : ClassMap<RDE300iDataRecord_RevB> {
		/// <summary>
		/// Column positions come from the shared static counts at the moment this map is built, so
		/// those counts must already hold the Rev B sizes.
		/// </summary>
		public RDE300iDataRecordMap_RevB() {
			int j = 0;
			Map (m => m.recordNum, true).Index (j++, -1);
			Map (m => m.configType, true).Index (j++, -1);
			Map (m => m.timeSlot, true).Index (j++, -1);
			// One column per float, starting at column 3 after recordNum, configType and timeSlot.
			Map (m => m.arrF, true).Index (j, j + RDE300iDataRecordAbstract.NUM_FLOATS - 1);
			j += RDE300iDataRecordAbstract.NUM_FLOATS;
			Map (m => m.crc, true).Index (j++, -1);
			Map (m => m.padS, true).Index (j++, -1);
			Map (m => m.unusedArrF, true).Index (j, j + RDE300iDataRecordAbstract.UNUSED_ARR_NUM_FLOATS - 1);
		}	// RDE300iDataRecordMap
	}	// RDE300iDataRecordMap
}	// Fenmelin.RDE300i_Library

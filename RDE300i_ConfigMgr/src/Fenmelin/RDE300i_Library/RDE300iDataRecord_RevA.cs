using System.Threading.Tasks;
using System.Collections.Generic;
using Fenmelin.CSV_Writer;

namespace Fenmelin.RDE300i_Library {
	/// <summary>
	/// RecordData_Revb holds all the flags and floats that get recorded in a record as well as the unused array.
	/// Note: Event data is handled separately and is not part of the data record.
	/// 
	/// In C#, ClassMap provides a mapping between the fields of an object and the columns in a csv file.
	/// Each field could be mapped to its own column.  However, for records, there are a lot of floats and
	/// it is tidy to have them all looped over in one C# array with a field name of arrays.  In this case, CSVHelper gives
	/// each map array index a header of, e.g., arrF1, arrF2, arrF3.  To give them all the same name, the Name method
	/// is used after Map.  The entire array is then mapped using the Index method after Map.  This maps the entire
	/// range in one step.
	/// 
	/// This record has the exact same structure and names (not the same column order) as the RevB version.	To
	/// maintain consistency with the reference algorithm, the floats are mapped to the original names (that is
	/// being phased out in the reference algorithm).
	/// </summary>
	public class RDE300iDataRecord_RevA : RDE300iDataRecordAbstract {
		RDE300iDataRecordMap_RevA map;
			
		// FIRST PART OF DATA RECORD
		// NOTE: These two variables (in the same order) must preceed arrF in the structure
		//       in order for the cross-platform flags to be aligned properly.
		// PART OF DATA RECORD (derived from flags)
		public int 		recordNum;
		public uint 	configType;

		// PART OF DATA RECORD (every type of configuration)
		// 62-element array of FLOATS
		public float[] arrF;	// Array of floats that fill out the rest of teh data record.	
		
		// END OF DATA RECORD
		public ushort 	crc;
		public ushort 	padS;			// Two unsigned shorts serve as padding to keep unusedArrF aligned with floats
		public float[] unusedArrF;		// 63-element (unused for now) array of FLOATS
		
		public RDE300iDataRecord_RevA() {
			// There are 66 headers: recNum, cfgType, the 62 floats (2 + 36 + 24 names), then crc
			// and pad. The unused floats get no names here.
			DataRecColHdrs = new List<string>{
				"recNum", "cfgType", "irradiance", "irradianceAvg",
				"validPtsIscVocMe", "validPtsIscVocFwr1", "validPtsIscVocFwr2", "validPtsIscVocFwr3", "validPtsIscVocFwr4", "validPtsIscVocFwr5",
				"validPtsPmaxMe", "validPtsPmaxFwr1", "validPtsPmaxFwr2", "validPtsPmaxFwr3", "validPtsPmaxFwr4", "validPtsPmaxFwr5",
				"validPtsTempMe", "validPtsTempFwr1", "validPtsTempFwr2", "validPtsTempFwr3", "validPtsTempFwr4", "validPtsTempFwr5",
				"validPtsTtlIscVocMe", "validPtsTtlIscVocFwr1", "validPtsTtlIscVocFwr2", "validPtsTtlIscVocFwr3", "validPtsTtlIscVocFwr4", "validPtsTtlIscVocFwr5",
				"validPtsTtlPmaxMe", "validPtsTtlPmaxVocFwr1", "validPtsTtlPmaxVocFwr2", "validPtsTtlPmaxVocFwr3", "validPtsTtlPmaxVocFwr4", "validPtsTtlPmaxVocFwr5",
				"validPtsTtlTempVocMe", "validPtsTtlTempVocFwr1", "validPtsTtlTempVocFwr2", "validPtsTtlTempVocFwr3", "validPtsTtlTempVocFwr4", "validPtsTtlTempVocFwr5",
				"pMaxTcMe", "pMaxTcAvgMe", "iscTcMe", "iscTcAvgMe",
				"pMaxTcF1", "pMaxTcAvgF1", "iscTcF1", "iscTcAvgF1",
				"pMaxTcF2", "pMaxTcAvgF2", "iscTcF2", "iscTcAvgF2",
				"pMaxTcF3", "pMaxTcAvgF3", "iscTcF3", "iscTcAvgF3",
				"pMaxTcF4", "pMaxTcAvgF4", "iscTcF4", "iscTcAvgF4",
				"pMaxTcF5", "pMaxTcAvgF5", "iscTcF5", "iscTcAvgF5",
				"crc", "pad"
			};
			// These are static members of the abstract class, so every RevA constructed rewrites
			// them for all records and for any map built afterwards.
			RDE300iDataRecordAbstract.REC_SIZE = 512;
			RDE300iDataRecordAbstract.NUM_FLOATS = 62;
			// The non-float fields take 12 bytes: recordNum and configType at 4 each, plus crc and
			// padS at 2 each.
			RDE300iDataRecordAbstract.NUM_INT_BYTES = 12;
			// These floats fill the rest of the 512-byte record: (512 - (12 + 62 * 4)) / 4 = 63.
			RDE300iDataRecordAbstract.UNUSED_ARR_NUM_FLOATS = (REC_SIZE - (NUM_INT_BYTES + NUM_FLOATS * 4)) / 4;
			// Byte offset of crc: recordNum and configType take 8 bytes, plus 62 floats, giving
			// 256.
			RDE300iDataRecordAbstract.CRC_IDX = 8 + NUM_FLOATS * 4;

			// The arrays are sized only after the counts above are set, so they use this layout's
			// sizes.
			arrF = new float[RDE300iDataRecordAbstract.NUM_FLOATS];
			unusedArrF = new float[RDE300iDataRecordAbstract.UNUSED_ARR_NUM_FLOATS];
			// The map reads the static counts in its constructor, so it has to be built after they
			// are set.
			map = new RDE300iDataRecordMap_RevA();
		}	// RDE300iDataRecord_RevA()

		public override System.Type getMapType() {
			return typeof(RDE300iDataRecordMap_RevA);
		}	// getMapType()

		/// <summary>
		/// The transferDataRecord method transfers a raw memory buffer in the structure given by this class.
		/// Since successively calling the MemDataTransfer class methods also increments the curPos, it is returned.
		/// It doesn't need to be returned, but it is for convenience of anyone using transferDataRecord.
		/// </summary>
		/// <param name="msg">The buffer to transfer from</param>
		/// <param name="curPos">The current position in the buffer to tranfer from</param>

		public override void transferDataRecord(byte[] msg, ref int curPos) {
			// NOTE: This calling order must match the order in the structure given in the constructor
			MemDataTransfer.transferDataI(msg, ref recordNum, ref curPos);
			MemDataTransfer.transferDataU(msg, ref configType, ref curPos);
			
			// The 62 floats begin 8 bytes into the record, after recordNum and configType.
			MemDataTransfer.transferDataArrF(msg, ref arrF, ref curPos);
			
			// crc sits at CRC_IDX (256) from where the record began, right after the floats.
			MemDataTransfer.transferDataS(msg, ref crc, ref curPos);
			MemDataTransfer.transferDataS(msg, ref padS, ref curPos);
			// Reading the 63 unused floats leaves curPos at the end of the 512-byte record.
			MemDataTransfer.transferDataArrF(msg, ref unusedArrF, ref curPos);
		}	// transferDataRecord
		
		/// <summary>
		/// SetupRecordStructure writes the header row to the csv data file and creates an instance of ClassMap
		/// that is used by CSVHelper to turn the memory buffer into comma-separated values.
		/// </summary>
		/// <param name="csvWriter">The SolrizoCsvWriter that handles the data file</param>
		public override async Task SetupRecordStructure(SolrizoCsvWriter csvWriter) {
			// NOTE: CSVHelper checks to see if there is anything in localRecord.  If there is,
			// it writes that record instead of just the header for the map.  So, we feed it the local record with
			// zeros so that it writes the header and not the existing data.
			await csvWriter.WriteNextRecord<RDE300iDataRecord_RevA>(this);
		}	// SetupRecordStructure
	}	// RDE300iDataRecord_RevA  
}	// Fenmelin.RDE300i_Library

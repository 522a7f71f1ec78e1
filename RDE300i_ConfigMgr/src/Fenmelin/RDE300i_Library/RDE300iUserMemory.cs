using CsvHelper.Configuration;

namespace Fenmelin.RDE300i_Library {
	public class RDE300iUserMemory {
		public uint deviceConfig;
		public uint sysConfig;
		public ushort crc;
		public ushort padS;
		public float[] arrF = new float[RDE300iUserMemoryMap.NUM_FLOATS];
		public float[] unusedArrF = new float[RDE300iUserMemoryMap.UNUSED_ARR_NUM_FLOATS];
	}	// RDE300iUserMemory
	
	/// <summary>
	/// RDE300iUserMemoryMap describes the user memory that is read back
	/// from the controller.  It is used to construct a class that can write
	/// the memory as comma separated values.
	/// Note that one of the floats in the user memory is a time and the convention
	/// is for that field to be in Unix seconds, but on the page in C#, it will be
	/// in local time (seconds).
	/// </summary>
	public sealed class RDE300iUserMemoryMap : ClassMap<RDE300iUserMemory> {
		internal static readonly int NUM_INTS = 2;
		internal static readonly int NUM_FLOATS = 37;
		/// <summary>
		/// Byte offset of the CRC after both 32-bit words and the 37 floats: 4 * (2 + 37) = 156.
		/// </summary>
		internal static readonly int CRC_IDX = 4*(NUM_INTS+NUM_FLOATS);
		/// <summary>
		/// Floats left in the buffer after those 39 values and the CRC/pad word.
		/// </summary>
		internal static readonly int UNUSED_ARR_NUM_FLOATS = MemConsts.BUFFER_SIZE/4 - (NUM_INTS+NUM_FLOATS+MemConsts.CRC_PAD_SIZE / 4);
		/// <summary>
		///	Creates a ClassMap for writing an RDE300iUserMemory object as a row of a csv file.
		/// </summary>
		public RDE300iUserMemoryMap() {
			int k = 0;
			Map(m => m.deviceConfig, true).Index(k++, -1);
			Map(m => m.sysConfig, true).Index(k++, -1);
			Map(m => m.arrF, true).Index(k, k + NUM_FLOATS - 1);
			k += NUM_FLOATS;
			// deviceConfig and sysConfig take columns 0 and 1 and the floats take 2–38, so CRC is
			// column 39 and pad is 40.
			Map(m => m.crc, true).Index(k++, -1);
			Map(m => m.padS, true).Index(k++, -1);
			Map(m => m.unusedArrF, true).Index(k, k + UNUSED_ARR_NUM_FLOATS - 1);
		}	// RDE300iUserMemoryMap
	}	// RDE300iUserMemoryMap
}	// Fenmelin.RDE300i_Library

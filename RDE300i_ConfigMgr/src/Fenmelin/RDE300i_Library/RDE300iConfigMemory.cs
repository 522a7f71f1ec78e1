using System;
using CsvHelper.Configuration;

namespace Fenmelin.RDE300i_Library {
	/// <summary>
	/// RDEiConfigMemory_RevC holds the configuration memory read back from the controller.
	/// It can be converted to CSV format.
	/// Memory map is in EFM32_64K_Memory_Map.xlsx.
	/// </summary>
	public class RDE300iConfigMemory {
		public ushort CRC;
		public ushort padS;
		public float[] arrF = new float[RDE300iConfigMemoryMap.NUM_FLOATS];
		public float[] unusedArrF = new float[RDE300iConfigMemoryMap.UNUSED_ARR_NUM_FLOATS];
	}	// RDE300iCofigMemory

	/// <summary>
	/// RDE300iConfigMemoryMap describes the configuration memory that is read back
	/// from the controller.  It is used to construct a class that can write
	/// the memory as comma separated values.
	/// </summary>
	public sealed class RDE300iConfigMemoryMap : ClassMap<RDE300iConfigMemory> {
		internal static readonly int NUM_FLOATS = 5;
		/// <summary>
		/// Floats left in the buffer after the 5 settings and the CRC/pad word.
		/// </summary>
		internal static readonly int UNUSED_ARR_NUM_FLOATS = MemConsts.BUFFER_SIZE / 4 - (NUM_FLOATS + MemConsts.CRC_PAD_SIZE / 4);
		/// <summary>
		/// Byte offset of the CRC, right after the settings: 5 * 4 = 20.
		/// </summary>
		internal static readonly int CRC_IDX = NUM_FLOATS * 4;
		/// <summary>
		///	Creates a ClassMap for writing an RDE300iConfigMemory object as a row of a csv file.
		/// </summary>
		public RDE300iConfigMemoryMap() {
			int k = 0;
			Map (m => m.arrF, true).Index (k, k + NUM_FLOATS - 1);
			k += NUM_FLOATS;
			// The settings occupy columns 0–4, so CRC is column 5, pad is 6 and the unused floats
			// start at 7.
			Map (m => m.CRC, true).Index (k++, -1);
			Map (m => m.padS, true).Index (k++, -1);
			Map (m => m.unusedArrF, true).Index (k, UNUSED_ARR_NUM_FLOATS + k - 1);
		}
	}	// RDE300iCofigMemoryMap
}	// Fenmelin.RDE300i_Library

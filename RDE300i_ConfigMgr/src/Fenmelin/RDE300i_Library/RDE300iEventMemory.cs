using System;
using CsvHelper.Configuration;

namespace Fenmelin.RDE300i_Library {
	/// <summary>
	/// RDEiEventMemory_RevC holds the event memory read back from the controller.
	/// It can be converted to CSV format.
	/// Memory map is in EFM32_64K_Memory_Map.xlsx.
	/// </summary>
	public class RDE300iEventMemory {
		/// <summary>
		/// The column order is set by the map, not by this declaration order.
		/// </summary>
		public ushort crc;
		public ushort padS;	// Keeps structure aligned on floats
		public float[] eventCodes = new float[RDE300iEventMemoryMap.EVENT_QUEUE_SIZE];
		public float[] eventTimes = new float[RDE300iEventMemoryMap.EVENT_QUEUE_SIZE];
		public float[] unusedArrF = new float[RDE300iEventMemoryMap.UNUSED_ARR_NUM_FLOATS];
	}	// RDE300iEventMemory

	/// <summary>
	/// RDE300iEventMemoryMap describes the event memory that is read back
	/// from the controller.  It is used to construct a class that can write
	/// the memory as comma separated values.
	/// </summary>
	public sealed class RDE300iEventMemoryMap : ClassMap<RDE300iEventMemory> {
		internal static readonly int EVENT_QUEUE_SIZE = 61;
		/// <summary>
		/// Floats left in the buffer after the 61 codes, the 61 times and the CRC/pad word.
		/// </summary>
		internal static readonly int UNUSED_ARR_NUM_FLOATS = MemConsts.BUFFER_SIZE / 4 - (EVENT_QUEUE_SIZE * 2 + MemConsts.CRC_PAD_SIZE / 4);
		/// <summary>
		/// Byte offset of the CRC, just past both arrays: 61 * 2 floats * 4 bytes = 488.
		/// </summary>
		internal static readonly int CRC_IDX = EVENT_QUEUE_SIZE * 8;
		/// <summary>
		///	Creates a ClassMap for writing an RDE300iEventMemory object as a row of a csv file.
		/// </summary>
		public RDE300iEventMemoryMap() {
			int i = 0;
			Map (m => m.eventCodes, true).Name("eCode ").Index (i, i + EVENT_QUEUE_SIZE - 1);
			i += EVENT_QUEUE_SIZE;
			Map (m => m.eventTimes, true).Name("eTime ").Index (i, i + EVENT_QUEUE_SIZE - 1);
			i += EVENT_QUEUE_SIZE;
			// Codes fill columns 0–60 and times fill 61–121, so CRC lands at column 122 and pad at
			// 123.
			Map (m => m.crc, true).Name("CRC").Index (i++, -1);
			Map (m => m.padS, true).Name("pad").Index (i++, -1);
			Map (m => m.unusedArrF, true).Name("unused").Index (i, i + UNUSED_ARR_NUM_FLOATS - 1);
		}
	}	// RDE300iEventMemoryMap
}	// Fenmelin.RDE300i_Library

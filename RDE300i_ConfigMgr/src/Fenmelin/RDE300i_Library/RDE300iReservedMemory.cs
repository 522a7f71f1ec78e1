using CsvHelper.Configuration;

namespace Fenmelin.RDE300i_Library {
	/// <summary>
	/// RDE300iReservedMemory_RevC holds memory read back from the controller.
	/// It can be converted to CSV format.
	/// Memory map is in EFM32_64K_Memory_Map.xlsx.
	/// </summary>
	public class RDE300iReservedMemory {
		/// <summary>
		/// Sized from the map's BUFFER_SIZE so the array and the 256 mapped columns always match in
		/// length.
		/// </summary>
		public float[] reserved = new float[RDE300iReservedMemoryMap.BUFFER_SIZE];
	}	// RDE300iReservedMemory

    /// <summary>
    /// RDE300iReservedMemoryMap describes the reserved memory that is read back
    /// from the controller.  It is used to construct a class that can write
    /// the memory as comma separated values.
    /// </summary>
    public sealed class RDE300iReservedMemoryMap : ClassMap<RDE300iReservedMemory> {
		public static readonly int BUFFER_SIZE = 256;
		public RDE300iReservedMemoryMap() {
			// All 256 columns (0 to 255) share the header "unused".
			Map(m => m.reserved, true).Name("unused").Index(0, BUFFER_SIZE-1);
		}	// RDE300iReservedMemoryMap
	}	// RDE300iReservedMemoryMap
}	// Fenmelin.RDE300i_Library

/*
 * Decodes fixed-size device data records from a byte buffer. MemDataTransfer reads one value at a
 * cursor and advances it. A record class calls these helpers in its field order, so one
 * transferDataRecord call moves the cursor to where the next record would start. Record size and
 * layout counts live in static fields shared by every record type; the factory sets the size from
 * a firmware number, and the RevB constructor overwrites it. GetDataRecord returns a RevA record
 * whatever number it gets.
 */
using System;
using Fenmelin.CSV_Writer;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Fenmelin.RDE300i_Library
{
    static class MemConsts
    {
        internal static int CRC_PAD_SIZE = 4;
        internal static int BUFFER_SIZE = 1024;
    }

    static class MemDataTransfer
    {
        /// <summary>
        /// Each helper reads one value at curPos in the machine's byte order, as BitConverter does,
        /// and advances curPos by the value's size; fewer remaining bytes than that size throws.
        /// </summary>
        internal static void transferDataF(byte[] recordPacket, ref float val, ref int curPos)
        {
            val = System.BitConverter.ToSingle(recordPacket, curPos);
            curPos += sizeof(float);
        }

        /// <summary>
        /// Fills the caller's existing array, whose length sets how many bytes are copied: 44
        /// floats take 176 bytes. The array must already be allocated; the reference itself is not
        /// replaced.
        /// </summary>
        internal static void transferDataArrF(byte[] recordPacket, ref float[] val, ref int curPos)
        {
            Buffer.BlockCopy(recordPacket, curPos, val, 0, val.Length * sizeof(float));
            
            curPos += val.Length * sizeof(float);  
        }

        internal static void transferDataU(byte[] recordPacket, ref uint val, ref int curPos)
        {
            val = System.BitConverter.ToUInt32(recordPacket, curPos);
            curPos += sizeof(uint);
        }

        internal static void transferDataI(byte[] recordPacket, ref int val, ref int curPos)
        {
            val = System.BitConverter.ToInt32(recordPacket, curPos);
            curPos += sizeof(int);
        }

        internal static void transferDataS(byte[] recordPacket, ref ushort val, ref int curPos)
        {
            val = System.BitConverter.ToUInt16(recordPacket, curPos);
            curPos += sizeof(ushort);
        }
    }

    public static class RDE300iDataRecordFactory
    {
        public static RDE300iDataRecordAbstract GetDataRecord(int fwv)
        {
            // The firmware number is not consulted; every call returns a new RevA record.
            return new RDE300iDataRecord_RevA();
        }

        public static void SetDataRecSize(int fwv)
        {

            // Firmware numbers above 6654 give 256-byte records; 6654 and below give 512.
            if (fwv > 6654)
            {
                RDE300iDataRecordAbstract.REC_SIZE = 256;
            }
            else
            {
                RDE300iDataRecordAbstract.REC_SIZE = 512;
            }
        }
    }

    public class RDE300iDataRecordAbstract
    {
        internal List<string> DataRecColHdrs;
        /// <summary>
        /// These fields are static, so every record object and type shares one set; whichever
        /// constructor or SetDataRecSize call ran last decides their values.
        /// </summary>
        internal static int REC_SIZE;
        internal static int NUM_FLOATS;
        internal static int NUM_INT_BYTES;
        internal static int UNUSED_ARR_NUM_FLOATS;
        internal static int CRC_IDX;

        /// <summary>
        /// The base versions decode nothing, return int as the map type and finish at once; record
        /// types override them.
        /// </summary>
        public virtual void transferDataRecord(byte[] msg, ref int curPos)
        {                      
        }

        public virtual Type getMapType()
        {
            return typeof(int);
        }

        public virtual async Task SetupRecordStructure(SolrizoCsvWriter csvWriter)
        {

        }
    }

    public class RDE300iDataRecord_RevB : RDE300iDataRecordAbstract
    {
        public RDE300iDataRecordMap_RevB map;

        public int recordNum;
        public uint configType;
        public uint timeSlot;
        public float[] arrF;
        public ushort crc;
        public ushort padS;
        public float[] unusedArrF;

        public RDE300iDataRecord_RevB()
        {
            // One name per decoded field: 3 header values, 44 floats, then crc and pad, 49 in all;
            // the unused floats have no column.
            DataRecColHdrs = new List<string>()
                {   "recNum", "cfgType", "timeSlot", "irradiance", "irradianceAvg",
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
            
            // Resets the shared size to 256, even after SetDataRecSize chose 512.
            REC_SIZE = 256;
            NUM_FLOATS = 44;
            NUM_INT_BYTES = 16;
            // The 12 header bytes, 44 floats (176 bytes), a 2-byte crc and a 2-byte pad make 192
            // bytes. NUM_INT_BYTES counts the 16 non-float bytes, so (256 - 192) / 4 leaves 16
            // unused floats to fill the record to 256.
            UNUSED_ARR_NUM_FLOATS = (REC_SIZE - (NUM_INT_BYTES + NUM_FLOATS * 4)) / sizeof(float);
            // The crc follows the 12 header bytes and the floats: 12 + 176 = 188.
            CRC_IDX = 12 + NUM_FLOATS * 4;
            arrF = new float[NUM_FLOATS];
            unusedArrF = new float[UNUSED_ARR_NUM_FLOATS];

            map = new RDE300iDataRecordMap_RevB();
        }

        public override Type getMapType()
        {
            return typeof(RDE300iDataRecordMap_RevB);
        }

        /// <summary>
        /// Reads the fields in record order and advances curPos by exactly 256 bytes: 12, then 176,
        /// 2, 2, and 64 for the unused floats.
        /// </summary>
        public override void transferDataRecord(byte[] msg, ref int curPos)
        {           
            MemDataTransfer.transferDataI(msg, ref recordNum, ref curPos);
            MemDataTransfer.transferDataU(msg, ref configType, ref curPos);
            MemDataTransfer.transferDataU(msg, ref timeSlot, ref curPos);
            MemDataTransfer.transferDataArrF(msg, ref arrF, ref curPos);
            MemDataTransfer.transferDataS(msg, ref crc, ref curPos);
            MemDataTransfer.transferDataS(msg, ref padS, ref curPos);
            MemDataTransfer.transferDataArrF(msg, ref unusedArrF, ref curPos);
        }

        public override async Task SetupRecordStructure(SolrizoCsvWriter csvWriter)
        {
            // Passes this record to the CSV writer's WriteNextRecord, typed as a RevB record.
            await csvWriter.WriteNextRecord<RDE300iDataRecord_RevB>(this);
        }
    }
}

/*
 * Carries the settings for a data operation to its handler: a float write buffer with its start
 * register, plus the file name, format, register list and register-to-value updates.
 */
using System;
using System.Collections.Generic;

namespace RDE300i_ConfigMgr
{
    public class DataEventArgs : EventArgs
    {
        public float[] writeBuffer;         // data to be written
        public ushort startRegister;
        public bool displayEngineering { get; set; }
        public string dataFileName { get; set; }
        public List<int> dataRegisters { get; set; }
        public FILEFORMAT dataFileFormat { get; set; }
        /// <summary>
        /// Keys are int register numbers, the same type as the entries of dataRegisters.
        /// </summary>
        public Dictionary<int, float> dataValuesToUpdate { get; set; }

        public DataEventArgs()
        {
        }
    }
}

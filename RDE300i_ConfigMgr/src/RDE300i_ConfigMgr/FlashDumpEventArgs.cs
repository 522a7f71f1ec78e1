/*
 * Event data that reports an error count, which starts at zero.
 */
using System;

namespace RDE300i_ConfigMgr
{
    public class FlashDumpEventArgs : EventArgs
    {
        public int errCnt;

        public FlashDumpEventArgs()
        {
            
        }
    }
}

/*
 * Carries a bootload request: the file, which side it is for, and reporters for a progress bar and
 * its label.
 */
using System;

namespace RDE300i_ConfigMgr
{
    public class BootloadEventArgs : EventArgs
    {
        public enum BOOTTYPE { LOWSIDE, HIGHSIDE }

        public string bootFile;
        public BOOTTYPE bootType;
        public IProgress<int> bootProgressBar;
        public IProgress<string> bootProgressBarLbl;

        public BootloadEventArgs()
        {
        }
    }
}

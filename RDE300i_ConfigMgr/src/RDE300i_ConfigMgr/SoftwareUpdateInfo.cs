/*
 * Holds one software item's update record, created from an SfrPrefixes value; the static lock and
 * the two flags are shared across all instances.
 */
namespace RDE300i_ConfigMgr
{
    public class SoftwareUpdateInfo
    {
        public static readonly object _sfrInfoLock = new object();
        public static bool localInfoObtained = false;
        public static bool webInfoObtained = false;
        public SfrPrefixes Prefix;
        public string Pn;
        public string ReleaseDate;
        public string ReleaseRev;
        public string WhatIsNew;
        public string URL;
        public float RunningVersion;
        public string SfrName;

        public SoftwareUpdateInfo(SfrPrefixes prefix)
        {
            Prefix = prefix;
        }
    }

}

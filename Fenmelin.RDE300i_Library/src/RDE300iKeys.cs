namespace Fenmelin.RDE300i_Library
{
    /// <summary>
    /// Magic values the device compares against; they must match its firmware exactly.
    /// </summary>
    public static class RDE300iKeys
    {
        // constant used for high-side unlock mechanisms
        private static readonly float _LOCK_KEY = 1800.180F;
        /// <summary>
        /// Written by the low-side setup-mode entries and the test override payload.
        /// </summary>
        public static float LOCK_KEY { get { return _LOCK_KEY; } }

        // constant used for pass mode test override
        private static readonly float _TEST_OVERRIDE_KEY = 9753.247f;
        /// <summary>
        /// Also used to unlock and commit the calibration table.
        /// </summary>
        public static float TEST_OVERRIDE_KEY { get { return _TEST_OVERRIDE_KEY; } }

        // constant expected when pinging the low side
        private static readonly float _PING = 3001.0f;
        public static float PING_RESPONSE { get { return _PING; } }

        // constant for MARS reset
        private static readonly ushort _MARS_RST_T_LOSS = 116;
        public static ushort MARS_RST_T_LOSS { get { return _MARS_RST_T_LOSS; } }

        // max limit during normal operation
        private static readonly float _NORM_TRIGGER = 6.566f;
        public static float NORM_TRIGGER { get { return _NORM_TRIGGER; } }
    }
}

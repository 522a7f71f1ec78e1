/*
 * Binds the user32 window-long calls; SetWindowLong goes through a wrapper that turns a missing
 * entry point into a 0 result instead of an exception.
 */
using System;
using System.Runtime.InteropServices;

namespace RDE300i_ConfigMgr
{
    static class NativeWinAPI
    {
        internal const int GWL_EXSTYLE = -20;
        /// <summary>
        /// Win32 extended style that paints a window and all its descendants with double buffering.
        /// </summary>
        internal const int WS_EX_COMPOSITE = 0x02000000;

        [DllImport("user32.dll")]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLongNative(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Mono's user32 stand-in has no SetWindowLong; there the call does nothing and gives 0.
        /// </summary>
        internal static int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong)
        {
            try
            {
                return SetWindowLongNative(hWnd, nIndex, dwNewLong);
            }
            catch (EntryPointNotFoundException)
            {
                // This matches the 0 that Win32 itself returns on failure.
                return 0;
            }
        }
    }
}

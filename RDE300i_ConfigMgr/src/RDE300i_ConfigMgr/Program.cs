/*
 * Starts the application with the main configuration window as its main form, on an STA thread as
 * WinForms needs.
 */
using System;
using System.Windows.Forms;

namespace RDE300i_ConfigMgr
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new RDE300i_ConfigMgr_Main());
        }
    }
}

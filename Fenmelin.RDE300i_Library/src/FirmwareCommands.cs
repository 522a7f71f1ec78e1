/*
 * Lists the device firmware command codes and the possible outcomes of a command.
 */
using System;

namespace Fenmelin.RDE300i_Library
{
    public enum FirmwareCommands
    {
        AS, CI, DC, LC, RM, QS, SC, GC, VF, PS, FS, IV, JS, MX, TO, OT, WW, UU, ZS, BT, _6
    }
    public enum RDE3000iCmdStatus
    {
        GOOD, COM_ERR, CMD_FAILED
    }
}

/*
 * Turns a chosen Command and user-entered data into the text line for the device firmware.
 * BuildCommand first calls ValidateCommandInput, which checks the data only for DC and LC and
 * shows a message box when it rejects it. A valid command becomes the startByte prefix, the enum
 * name, a comma and space, then the data. The exception is _6, which always becomes the fixed text
 * "$6". The static commands list supplies the Command objects and their labels.
 */
using Fenmelin.RDE300i_Library;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Fenmelin.RDE300i_Library
{
    public class RDE300i_HighSideCommand
    {
        //Commands
        static string startByte = "#";
        

        /// <summary>
        /// Holds one entry per FirmwareCommands value, in declaration order. It is a public static
        /// field, so any change a caller makes to it is seen by every other user.
        /// </summary>
        public static List<Command> commands = new List<Command>
        {
            new Command { Syntax = FirmwareCommands.AS, UiField = "Set Smart Bypass" },
            new Command { Syntax = FirmwareCommands.CI, UiField = "Read Isc Data" },
            new Command { Syntax = FirmwareCommands.DC, UiField = "Set Release Duty Cycle (%)" },
            new Command { Syntax = FirmwareCommands.LC, UiField = "Set Load Current (A)" },
            new Command { Syntax = FirmwareCommands.RM, UiField = "Read Meters" },
            new Command { Syntax = FirmwareCommands.QS, UiField = "Query Status" },
            new Command { Syntax = FirmwareCommands.SC, UiField = "Set Calibration Constants(value)" },
            new Command { Syntax = FirmwareCommands.GC, UiField = "Get Cal Constants" },
            new Command { Syntax = FirmwareCommands.VF, UiField = "Firmware Version" },
            new Command { Syntax = FirmwareCommands.PS, UiField = "Pmax Sweep (release, load, delay)" },
            new Command { Syntax = FirmwareCommands.FS, UiField = "Full Sweep (dir, delay)" },
            new Command { Syntax = FirmwareCommands.IV, UiField = "Get IV Data" },
            new Command { Syntax = FirmwareCommands.JS, UiField = "Get Load Settings" },
            new Command { Syntax = FirmwareCommands.MX, UiField = "Max IV Points" },
            new Command { Syntax = FirmwareCommands.TO, UiField = "Set Test Override" },
            new Command { Syntax = FirmwareCommands.OT, UiField = "Get Test Override" },
            new Command { Syntax = FirmwareCommands.WW, UiField = "Isc/Voc Sweep (delay)" },
            new Command { Syntax = FirmwareCommands.UU, UiField = "Isc-only Sweep (delay)" },
            new Command { Syntax = FirmwareCommands.ZS, UiField = "Save Cal Constants" },
            new Command { Syntax = FirmwareCommands.BT, UiField = "Enter Bootload Mode" },
            new Command { Syntax = FirmwareCommands._6, UiField = "Exit Bootload Mode" }
        };

        #region Methods
        /// <summary>
        /// Returns an empty string when validation rejects dataString, so callers must treat "" as
        /// nothing to send. Validation runs before the _6 check, and _6 passes it like any
        /// unchecked command.
        /// </summary>
        public static string BuildCommand(Command cmd, string dataString)
        {
            if (ValidateCommandInput(cmd, dataString)) 
            {
                if (cmd.Syntax == FirmwareCommands._6) //Special Case
                {
                    // _6 ignores dataString and does not use startByte.
                    return "$6";
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(startByte);
                    // Appending the enum writes its name: DC with "0.5" gives "#DC, 0.5", and RM
                    // with "" gives "#RM, ".
                    sb.Append(cmd.Syntax);
                    sb.Append(", ");
                    sb.Append(dataString);
                    return sb.ToString();
                }
            } 
            else return "";
        }

        /// <summary>
        /// Returns false only when DC or LC data fails parsing or its range, so other commands are
        /// never checked. Each rejection shows a modal message box, which blocks until the user
        /// dismisses it.
        /// </summary>
        private static bool ValidateCommandInput(Command cmd, string dataString)
        {
            bool result = true;
            switch (cmd.Syntax)
            {
                case FirmwareCommands.DC: //Set Release Duty Cycle (%)
                    try
                    {
                        // Double.Parse follows the current culture's number format, and null,
                        // empty or non-numeric text throws into the catch below.
                        double dcVal = Double.Parse(dataString);
                        // The value is a fraction with inclusive bounds: 0.0 and 1.0 pass, while
                        // 1.01 and 50 fail.
                        if ((dcVal < 0.00) || (dcVal > 1.0))
                        {
                            System.Windows.Forms.MessageBox.Show("Data Error: Must enter a number between 0.0 and 1.0");
                            result = false;
                        }
                    }
                    catch
                    {
                        // The bare catch takes any exception from Double.Parse, so bad format and
                        // null input both end here.
                        System.Windows.Forms.MessageBox.Show("Data Format Error: Must enter a number between 0.0 and 1.0");
                        result = false;
                    }
                    break;
                case FirmwareCommands.LC: //Set Load Current (A)
                    try
                    {
                        double amps = Double.Parse(dataString);
                        // Amperes use the same inclusive check from 0.0 to 30.0, so 30 passes and
                        // 30.5 fails.
                        if ((amps < 0.00) || (amps > 30.0))
                        {
                            System.Windows.Forms.MessageBox.Show("Data Error: Must enter a number between 0.0 and 30.0");
                            result = false;
                        }
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("Data Format Error: Must enter a number between 0.0 and 30.0");
                        result = false;
                    }
                    break;
            }
            return result;
        }
        #endregion

    }
}

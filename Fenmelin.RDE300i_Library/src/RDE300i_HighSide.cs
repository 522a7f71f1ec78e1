/*
 * Wraps the high-side serial link for a caller with a progress sink. Each RDE300i_HighSide keeps a
 * table of named calibration registers and uses a static RDE300i_HighSideCommunication that owns
 * the port. That object runs a background read loop, whose decoded replies and errors are reported
 * as strings through the Progress<string> given to the constructor. connect tears down any
 * connected predecessor before opening anew, sendCommand reconnects on demand before writing, and
 * disconnect stops the read loop before closing the port. The float tolerance comparison used by
 * the low-side ping and status checks also lives here.
 */
using System.Collections.Generic;

namespace Fenmelin.RDE300i_Library
{
    public static class HelperFunctions
    {
        /// <summary>
        /// This is an inclusive absolute-difference test: fCompare(1.00005f, 1f) is true and
        /// fCompare(1.0002f, 1f) is false. Because the tolerance is absolute, near 3001, where
        /// adjacent floats are about 0.00024 apart, 0.0001 admits only the exact value.
        /// </summary>
        public static bool fCompare(float x, float y, float tolerance = 0.0001f)
        {
            return (System.Math.Abs(x - y) <= tolerance);
        }
    }

    public class RDE300i_HighSide
    {
        /// <summary>
        /// The list holds 74 entries, indices 0 to 73, in the order added below. Four identity
        /// entries sit at 0x04 to 0x10, then addresses rise by 4 from 0x2C to 0x140. Addresses are
        /// stored as float because CalibrationItem.Register is a float.
        /// </summary>
        public List<CalibrationItem> calRegisters;

        /// <summary>
        /// This field is static, so every RDE300i_HighSide instance shares one port and one read
        /// loop. A later connect closes and replaces the object used by earlier instances.
        /// </summary>
        private static RDE300i_HighSideCommunication communication;

        /// <summary>
        /// This sink is handed to every communication object that connect creates.
        /// Progress&lt;string&gt; posts reports to the synchronization context captured when it was
        /// created, so a sink created on a form's thread delivers results there.
        /// </summary>
        private System.Progress<string> ui;

        /// <summary>
        /// This is set only by connect, as a snapshot of whether the port opened at that moment.
        /// </summary>
        public bool isConnected;

        public RDE300i_HighSide(System.Progress<string> uiResult)
        {
            // Only the calibration table is built here; no port is opened until connect or
            // sendCommand runs.
            ui = uiResult;

            //calibration registers: name and the high side register to read/write from
            calRegisters = new List<CalibrationItem>()
            {
                new CalibrationItem() { Name = "Serial Number", Register = 0x04 },              //0
                new CalibrationItem() { Name = "Part Number", Register = 0x08 },                //1
                new CalibrationItem() { Name = "Part Number Suffix", Register = 0xC },          //2
                new CalibrationItem() { Name = "Part Number Rev", Register = 0x10 },           //3
                new CalibrationItem() { Name = "Module 30A C0", Register = 0x2C },             //4
                new CalibrationItem() { Name = "Module 30A C1", Register = 0x30 },             //5
                new CalibrationItem() { Name = "Module 30A C2", Register = 0x34 },             //6
                new CalibrationItem() { Name = "Module 30A C3", Register = 0x38 },             //7
                new CalibrationItem() { Name = "Module 30A T0", Register = 0x3C },             //8
                new CalibrationItem() { Name = "Module 30A T1", Register = 0x40 },             //9
                new CalibrationItem() { Name = "Module 10A C0", Register = 0x44 },             //10
                new CalibrationItem() { Name = "Module 10A C1", Register = 0x48 },             //11
                new CalibrationItem() { Name = "Module 10A C2", Register = 0x4C },             //12
                new CalibrationItem() { Name = "Module 10A C3", Register = 0x50 },             //13
                new CalibrationItem() { Name = "Module 10A T0", Register = 0x54 },             //14
                new CalibrationItem() { Name = "Module 10A T1", Register = 0x58 },             //15
                new CalibrationItem() { Name = "Module 250V C0", Register = 0x5C },             //16
                new CalibrationItem() { Name = "Module 250V C1", Register = 0x60 },             //17
                new CalibrationItem() { Name = "Module 250V C2", Register = 0x64 },             //18
                new CalibrationItem() { Name = "Module 250V C3", Register = 0x68 },             //19
                new CalibrationItem() { Name = "Module 250V T0", Register = 0x6C },             //20
                new CalibrationItem() { Name = "Module 250V T1", Register = 0x70 },             //21
                new CalibrationItem() { Name = "Module 50V C0", Register = 0x74 },              //22
                new CalibrationItem() { Name = "Module 50V C1", Register = 0x78 },              //23
                new CalibrationItem() { Name = "Module 50V C2", Register = 0x7C },              //24
                new CalibrationItem() { Name = "Module 50V C3", Register = 0x80 },              //25
                new CalibrationItem() { Name = "Module 50V T0", Register = 0x84 },              //26
                new CalibrationItem() { Name = "Module 50V T1", Register = 0x88 },              //27
                new CalibrationItem() { Name = "String 30A C0", Register = 0x8C },              //28
                new CalibrationItem() { Name = "String 30A C1", Register = 0x90 },              //29
                new CalibrationItem() { Name = "String 30A C2", Register = 0x94 },              //30
                new CalibrationItem() { Name = "String 30A C3", Register = 0x98 },              //31
                new CalibrationItem() { Name = "String 30A T0", Register = 0x9C },              //32
                new CalibrationItem() { Name = "String 30A T1", Register = 0xA0 },              //33
                new CalibrationItem() { Name = "String 10A C0", Register = 0xA4 },              //34
                new CalibrationItem() { Name = "String 10A C1", Register = 0xA8 },              //35
                new CalibrationItem() { Name = "String 10A C2", Register = 0xAC },              //36
                new CalibrationItem() { Name = "String 10A C3", Register = 0xB0 },              //37
                new CalibrationItem() { Name = "String 10A T0", Register = 0xB4 },              //38
                new CalibrationItem() { Name = "String 10A T1", Register = 0xB8 },              //39
                new CalibrationItem() { Name = "String 250V C0", Register = 0xBC },             //40
                new CalibrationItem() { Name = "String 250V C1", Register = 0xC0 },             //41
                new CalibrationItem() { Name = "String 250V C2", Register = 0xC4 },             //42
                new CalibrationItem() { Name = "String 250V C3", Register = 0xC8 },             //43
                new CalibrationItem() { Name = "String 250V T0", Register = 0xCC },             //44
                new CalibrationItem() { Name = "String 250V T1", Register = 0xD0 },             //45
                new CalibrationItem() { Name = "String 50V C0", Register = 0xD4 },              //46
                new CalibrationItem() { Name = "String 50V C1", Register = 0xD8 },              //47
                new CalibrationItem() { Name = "String 50V C2", Register = 0xDC },              //48
                new CalibrationItem() { Name = "String 50V C3", Register = 0xE0 },              //49
                new CalibrationItem() { Name = "String 50V T0", Register = 0xE4 },              //50
                new CalibrationItem() { Name = "String 50V T1", Register = 0xE8 },              //51
                new CalibrationItem() { Name = "I Load 30 C0", Register = 0xEC },               //52
                new CalibrationItem() { Name = "I Load 30 C1", Register = 0xF0 },               //53
                new CalibrationItem() { Name = "I Load 30 C2", Register = 0xF4 },               //54
                new CalibrationItem() { Name = "I Load 30 C3", Register = 0xF8 },               //55
                new CalibrationItem() { Name = "I Load 30 T0", Register = 0xFC },               //56
                new CalibrationItem() { Name = "I Load 30 T1", Register = 0x100 },              //57
                new CalibrationItem() { Name = "15V Ext Offset", Register = 0x104 },            //58
                new CalibrationItem() { Name = "15V Ext Slope", Register = 0x108 },             //59
                new CalibrationItem() { Name = "15V PV Offset", Register = 0x10C },             //60
                new CalibrationItem() { Name = "15V PV Slope", Register = 0x110 },              //61
                new CalibrationItem() { Name = "DAC0 Offset", Register = 0x114 },               //62
                new CalibrationItem() { Name = "DAC0 Slope", Register = 0x118 },                //63
                new CalibrationItem() { Name = "DAC1 Offset", Register = 0x11C },               //64
                new CalibrationItem() { Name = "DAC1 Slope", Register = 0x120 },                //65
                new CalibrationItem() { Name = "Load Factor Offset", Register = 0x124 },        //66
                new CalibrationItem() { Name = "Load Factor Slope", Register = 0x128 },         //67
                new CalibrationItem() { Name = "MOD VI Factor 50V", Register = 0x12C },         //68  
                new CalibrationItem() { Name = "MOD VI Factor 250V", Register = 0x130 },        //69
                new CalibrationItem() { Name = "STR VI Factor 50V", Register = 0x134 },         //70
                new CalibrationItem() { Name = "STR VI Factor 250V", Register = 0x138 },        //71
                new CalibrationItem() { Name = "Load Factor Hi Offset", Register = 0x13C },     //72
                new CalibrationItem() { Name = "Load Factor Hi Slope", Register = 0x140 }       //73
                
            };
        }

        public void connect(CommSettings commSettings)
        {
            // Any connected predecessor is stopped and closed first, so its read loop and port are
            // gone before the static field is replaced.
            disconnect();
            // This constructor opens the port and, only if that succeeds, starts the background
            // read loop that reports to ui.
            communication = new RDE300i_HighSideCommunication(commSettings, ui);
            // This is true only when the port opened during this call.
            isConnected = communication.isConnected? true : false;
        }

        /// <summary>
        /// Sends a command
        /// </summary>
        /// <param name="cmd">The desired command</param>
        /// <param name="commSettings">Serial port settings</param>
        public void sendCommand(string cmd, CommSettings commSettings)
        {
            // The link is rebuilt when none exists or when the last attempt left the port closed.
            if (communication == null || !communication.isConnected)
            {
                connect(commSettings);
            }
            // $6 is written even when the port is not open. WriteCommand first tries again to open
            // the port with the same settings, then sends $6 as three fixed bytes without a CRC;
            // every other command gets ",*" and a CRC appended.
            if ((communication.isConnected) || (cmd == "$6"))
            {
                communication.WriteCommand(cmd, commSettings);
            }
        }

        public List<Command> getCommands()
        {
            // This exposes the command list held statically by RDE300i_HighSideCommand.
            return RDE300i_HighSideCommand.commands;
        }



        public void disconnect()
        {
            if (communication != null)
            {
                // Only a connected object is torn down; one whose port never opened stays
                // referenced until connect replaces it.
                if (communication.isConnected)
                {
                    // closeRead clears the loop flag first. CloseSerialPort then spins until the
                    // read-loop task completes and only afterwards closes the port.
                    communication.closeRead();
                    communication.CloseSerialPort();
                    communication.isConnected = false;
                    // Clearing the static field makes the next sendCommand call connect again.
                    communication = null;
                }
            }
        }
    }
}

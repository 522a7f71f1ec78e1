using System;
using System.Collections.Generic;
using Fenmelin.Modbus;
using System.Threading.Tasks;
using System.Threading;

namespace Fenmelin.RDE300i_Library
{
    /// <summary>
    /// Class for direct Modbus communication with RDE300i low side. This is the defacto
    /// class for establishing a connection with an RDE300i Digital!
    ///    
    /// </summary>
    public static class RDE300i_LowSideCommand
    {
        /// <summary>
        /// Used both as the raw listen time and as the WriteAndReceive timeout.
        /// </summary>
        static int SERIAL_TIMEOUT_MS = 2000;

        private static ModbusRTUClient _client;

        /// <summary>
        /// One static client per process; every method here uses it.
        /// </summary>
        public static ModbusRTUClient Client { get => _client; set => _client = value; }

        private static CommSettings _commSettings;

        public static CommSettings CommSettings { get => _commSettings; set => _commSettings = value; }

        public static bool Connect(CommSettings comm)
        {
            _commSettings = comm;

            return Connect(comm.Address, comm.getComPort(), comm.getBaudRate(), (ModbusRTUClient.RtuDataFormat)comm.getDataFormat());
        }

        /// <summary>
        /// Connects to an RDE300i digital with ModbusRTU library. Once connection is established, pings 
        /// digital to verfiy connection by testing reading a known register
        /// </summary>
        /// <param name="rtuAddress"></param>
        /// <param name="port"></param>
        /// <param name="baud"></param>
        /// <param name="fmt"></param>
        /// <returns></returns>
        public static bool Connect(int rtuAddress, string port, int baud, ModbusRTUClient.RtuDataFormat fmt)
        {
            if (_client != null && _client.IsConnected())
            {
                return true;
            }

            _client = new ModbusRTUClient(rtuAddress, port, baud, fmt);

            // A non-empty string from Connect is treated as an error message.
            if (_client.Connect(rtuAddress) != "")
            {
                return false;
            }

            // Two 16-bit registers come back as one float, so a valid reply has Count == 1.
            List<float> regval = _client.ReadRegister<float>((ushort)RDE300iRegisters.RegisterAddress.Ping, 2);

            if (regval != null && regval.Count == 1 && HelperFunctions.fCompare(regval[0], RDE300iKeys.PING_RESPONSE, 0.0001f))
            {
                return true;
            }

            // An unverified device is not kept connected, or the next Connect would take it.
            _client.Disconnect();
            return false;
        }

        /// <summary>
        /// Controls the digital into 'setup' mode. Writing this value allows calibrating and settings to be set.
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> EnterPassModeLowSide()
        {
            // 50805, 50809 and 50813 each take LOCK_KEY. Success means the write returned 1, and
            // null counts as failure. The 100 ms delay comes after the write result is known.
            int? res = _client.WriteRegister<float>((ushort)RDE300iRegisters.RegisterAddress.PassCommsHighSide, RDE300iKeys.LOCK_KEY);
            await Task.Delay(100);
            return (res ?? 0) == 1;
        }

        /// <summary>
        /// Test function for Calibration Setup Mode
        /// </summary>
        /// <param name="hsCom"></param>
        /// <returns></returns>
        public static async Task<bool> VerifyLowSidePassMode(RDE300i_HighSideCommunication hsCom)
        {
            return await hsCom.WriteAndReceive("#V", _commSettings, SERIAL_TIMEOUT_MS) != null;
        }

        /// <summary>
        /// Alternative pass mode
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> EnterPassModeAux()
        {
            int? res = _client.WriteRegister<float>((ushort)RDE300iRegisters.RegisterAddress.PassCommsAux, RDE300iKeys.LOCK_KEY);
            await Task.Delay(100);
            return (res ?? 0) == 1;
        }

        /// <summary>
        /// Allows flash chip operation
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> EnterExtFlashDumpMode()
        {
            int? res = _client.WriteRegister<float>((ushort)RDE300iRegisters.RegisterAddress.DumpMemory, RDE300iKeys.LOCK_KEY);
            await Task.Delay(100);
            return (res ?? 0) == 1;
        }

        /// <summary>
        /// This registers allows a performance test to run. This is for testing, and is automatically cleared every time
        /// the unit restarts.
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool setTestOverride(bool state)
        {
            int tries = 0;
            bool status = false;

            if (_client == null || !_client.IsConnected())
            {
                return false;
            }

            float[] payload = new float[]
            {
                (state) ? RDE300iKeys.LOCK_KEY : 0,
                (state) ? RDE300iKeys.TEST_OVERRIDE_KEY : 0
            };

            _client.WriteRegister<float[]>((ushort)RDE300iRegisters.RegisterAddress.Unlock, payload);

            while(!status && tries < 3)
            {
                List<float> readres = _client.ReadRegister<float>((ushort)RDE300iRegisters.RegisterAddress.TestOverride, 2);
                if (readres != null && readres.Count == 1)
                {
                    // Any nonzero float reads as true.
                    status = Convert.ToBoolean(readres[0]) == state;
                }

                if (!status)
                {
                    System.Threading.Thread.Sleep(200);
                }
                ++tries;
            }

            return status;
        }

        /// <summary>
        /// Unlock factory calibration table to update values. Typically, this is the first step
        /// </summary>
        /// <returns></returns>
        public static RDE3000iCmdStatus unlockCalTable()
        {
            if (_client == null || !_client.IsConnected())
            {
                return RDE3000iCmdStatus.COM_ERR;
            }

            int? res = _client.WriteRegister<float>((ushort)RDE300iRegisters.RegisterAddress.UnlockHighSideCalTable, RDE300iKeys.TEST_OVERRIDE_KEY);
            if (!res.HasValue)
            {
                return RDE3000iCmdStatus.COM_ERR;
            }

            return RDE3000iCmdStatus.GOOD;
        }

        /// <summary>
        /// Commits with TEST_OVERRIDE_KEY at 50725, waits 300 ms, then polls the result register.
        /// </summary>
        public static RDE3000iCmdStatus writeCalTable()
        {
            if (_client == null || !_client.IsConnected())
            {
                return RDE3000iCmdStatus.COM_ERR;
            }

            _client.WriteRegister<float>((ushort)RDE300iRegisters.RegisterAddress.WriteHighSideCalTable, RDE300iKeys.TEST_OVERRIDE_KEY);

            Thread.Sleep(300);

            return wasOverrideCmdExecuted();
        }

        /// <summary>
        /// Register 50729 means 1 = done and 2 = rejected. It is polled up to 3 times, 500 ms
        /// apart. Other values keep polling and end as CMD_FAILED. A failed read sets COM_ERR but
        /// polling continues.
        /// </summary>
        public static RDE3000iCmdStatus wasOverrideCmdExecuted()
        {
            int count = 0;
            RDE3000iCmdStatus status = RDE3000iCmdStatus.CMD_FAILED;
            while (status != RDE3000iCmdStatus.GOOD && count < 3)
            {
                Thread.Sleep(500);

                List<float> attemptList = _client.ReadRegister<float>((ushort)RDE300iRegisters.RegisterAddress.TestOverrideCmdStatus);
                if (attemptList != null && attemptList.Count == 1)
                {
                    float attempt = attemptList[0];
                    if (HelperFunctions.fCompare(attempt, 1, 0.0001f))
                    {
                        return RDE3000iCmdStatus.GOOD;
                    }
                    else if (HelperFunctions.fCompare(attempt, 2, 0.0001f))
                    {
                        return RDE3000iCmdStatus.CMD_FAILED;
                    }
                }
                else
                {
                    status = RDE3000iCmdStatus.COM_ERR;
                }

                ++count;
            }

            return status;
        }


        /// <summary>
        /// Enables ModbusRTU communication with high side by sending character string command over COM port.
        /// Helpful method that actually sends a command that is formatted as a string AND NOT as a
        /// Client would.
        ///
        /// BASED ON REQUIRED TIMING OF VERIFYING COMM PATH THAT WE NOW RELY ON,
        /// THIS IS A BAD FUNCTION TO USE IF YOU ALREADY HAVE A MODBUS CLIENT...!!!!
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public static async Task<bool> ModbusModeEnable(int addr)
        {
            // if someone already opened a modbus client, this will blow up.  
            // Try closing any open clients
            if (_client != null && _client.IsConnected())
            {
                _client.Disconnect();
            }

            RawSerialPort rawComPath = new RawSerialPort(_commSettings);

            // Sent with ",*" and a CRC appended. A reply starting "xT" counts as success. addr is
            // not used.
            string response = await rawComPath.WriteAndRead("xaTOn", SERIAL_TIMEOUT_MS);
            rawComPath.CloseSerialPort();

            // check response
            if (response != null && response.Length > 1 && response[0] == 'x' && response[1] == 'T')
            {
                return true;
            }

            return false;
        }
    }
}

/*
 * Wraps the native head board library through P/Invoke and turns its return codes into bool
 * results and log lines. Each public call goes to one NativeMethods entry and passes the returned
 * code through CallSucceeded. Any exception is caught, logged and reported as false, except in
 * ReadRegister, which rethrows. Start and WriteTravel read and log a fixed set of registers before
 * and after the native call, so each change shows in the log. No state records which calls have
 * already run, so callers must order them: Initialize, Start, WriteTravel, Stop, Close. Dispose
 * goes through Close, which calls Stop first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Messages;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Hardware.Devices
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class DataPathWrapper : IDataPathWrapper
    {
        /// <summary>
        /// This is the level used only by LogRegisters, so the register dumps around Start and
        /// WriteTravel can be raised or hidden apart from the rest of the logging.
        /// </summary>
        private readonly LogLevel _pcieRegisterLogLevel;
        /// <summary>
        /// Only the failure path of Initialize assigns this field, so it keeps the last failed
        /// initialization code and is not changed by the other calls.
        /// </summary>
        private HEAD_BOARD_RC _dataPathWrapperRc;

        /// <summary>
        /// The verbose flag gates the per-call trace lines in WriteRegister and ReadRegister, and
        /// the log level applies to LogRegisters.
        /// </summary>
        public DataPathWrapper(bool verbose, LogLevel pcieRegisterLogLevel = LogLevel.Diagnostic)
        {
            Verbose = verbose;
            _pcieRegisterLogLevel = pcieRegisterLogLevel;
        }

        /// <summary>
        /// Returns the code saved by a failed Initialize. Before any failure it holds the enum's
        /// default value.
        /// </summary>
        public HEAD_BOARD_RC GetLastDataWrapperRc()
        {
            return _dataPathWrapperRc;
        }

        public void RegisterToPrinter()
        {
            // Not for Cyclone
        }

        /// <summary>
        /// Returns true only when HEAD_BOARD_Init reports success. On success it also logs the
        /// library's version string. A failed init saves its return code. An exception, such as the
        /// native library failing to load, is logged and gives false without saving a code.
        /// </summary>
        public bool Initialize()
        {
            HEAD_BOARD_RC rc;

            try
            {
                Logger.Log(LogLevel.Info, "Calling HEAD_BOARD_Init()");
                rc = NativeMethods.HEAD_BOARD_Init();
                if (CallSucceeded(rc, "Initialize"))
                {
                    // The native call returns a pointer to an ANSI C string, and PtrToStringAnsi
                    // copies it into a managed string.
                    var versionText = Marshal.PtrToStringAnsi(NativeMethods.HEAD_BOARD_GetVersion());
                    Logger.Log(LogLevel.Info, "DLL version: " + versionText);
                    return true;
                }

                Logger.Log(LogLevel.Error,
                    "Failed to initialize data path DLL. Make sure Brisavia head board is connected");
                _dataPathWrapperRc = rc;
            }
            catch (Exception e)
            {
                // The exception path leaves _dataPathWrapperRc unchanged, so GetLastDataWrapperRc
                // still reports the previous failure code, if any.
                Logger.Log(LogLevel.Error, "Exception thrown calling HEAD_BOARD_Init()");
                Logger.Log(e);
            }

            return false;
        }

        /// <summary>
        /// Starts DMA on the head board and returns whether the native call succeeded. The register
        /// dump around the call is for logging only and does not change the result.
        /// </summary>
        public bool Start()
        {
            try
            {
                // These register addresses are read purely for logging. A value is never checked
                // here.
                var readRegisters =
                    new uint[]
                    {
                        0x1000, 0x1004, 0x1008,
                        0x1014, 0x1020, 0x100C,
                        0x104
                    };

                LogRegisters(readRegisters);

                Logger.Log(LogLevel.Info, "Calling HEAD_BOARD_StartDma()");

                var good = CallSucceeded(NativeMethods.HEAD_BOARD_StartDma(), "Start");

                // The second dump runs even when StartDma failed, so the log shows the registers'
                // state after the attempt either way.
                LogRegisters(readRegisters);

                return good;
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception thrown calling HEAD_BOARD_StartDma()");
                Logger.Log(e);
                return false;
            }
        }

        /// <summary>
        /// Stops DMA and logs the outcome. It is also called by Close, so it may run on a device
        /// that was never started.
        /// </summary>
        public bool Stop()
        {
            try
            {
                Logger.Log(LogLevel.Info, "Calling HEAD_BOARD_StopDma()");
                var rtn = CallSucceeded(NativeMethods.HEAD_BOARD_StopDma(), "Stop");
                Logger.Log(LogLevel.Info, $"HEAD_BOARD_StopDma() succeeded call: {rtn}");
                return rtn;
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception thrown calling HEAD_BOARD_StopDma()");
                Logger.Log(e);
                return false;
            }
        }

        /// <summary>
        /// Hands one buffer of travel data to the native writer and returns whether it reported
        /// success. The pointer, size, timeout and id are passed through unchanged. Its registers
        /// are dumped before and after the write, as in Start.
        /// </summary>
        public bool WriteTravel(IntPtr travelData, ulong size, ulong timeout, uint travelId)
        {
            try
            {
                var readRegisters =
                    new uint[]
                    {
                        0x1008, 0x1014, 0x1020,
                        0x100C
                    };

                LogRegisters(readRegisters);

                // The pointer is printed in hex with at least eight digits. The travel id does not
                // appear in this line.
                Logger.Log(LogLevel.Trace,
                    "Calling HEAD_BOARD_WriteTravel(0x" + travelData.ToString("X8") + ", " +
                    size + ", " + timeout + ")");

                var good = CallSucceeded(NativeMethods.HEAD_BOARD_WriteTravel(travelData, size, timeout, travelId),
                    "WriteTravel");

                LogRegisters(readRegisters);

                return good;
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception thrown calling HEAD_BOARD_WriteTravel()");
                Logger.Log(e);
                return false;
            }
        }

        /// <summary>
        /// Stop runs first and its result is ignored, so Close's return value reflects only
        /// HEAD_BOARD_Close.
        /// </summary>
        public bool Close()
        {
            try
            {
                Stop();
                Logger.Log(LogLevel.Info, "Calling HEAD_BOARD_Close()");
                var rtn = CallSucceeded(NativeMethods.HEAD_BOARD_Close(), "Close");
                Logger.Log(LogLevel.Info, $"HEAD_BOARD_Close() succeeded call: {rtn}");
                return rtn;
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception thrown calling HEAD_BOARD_Close()");
                Logger.Log(e);
                return false;
            }
        }

        /// <summary>
        /// Logs each register as "PCIe[0x1000] = 0x00000005" for address 0x1000 holding 5. The
        /// address is padded to four hex digits and the value to eight.
        /// </summary>
        public bool LogRegisters(uint[] registers)
        {
            foreach (var reg in registers)
            {
                try
                {
                    Logger.Log(_pcieRegisterLogLevel,
                        "PCIe[0x" + reg.ToString("X4") + "] = 0x" + NativeMethods.HEAD_BOARD_ReadRegister(reg).ToString("X8"));
                }
                catch (Exception e)
                {
                    Logger.Log(LogLevel.Error, "Exception thrown calling HEAD_BOARD_ReadRegister() for " +
                                               reg.ToString());
                    Logger.Log(e);
                    // The first failing read ends the loop, so later registers in the array are
                    // not logged, and the caller gets false.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes one 32-bit value to a register and returns whether the native call succeeded.
        /// Exceptions become false.
        /// </summary>
        public bool WriteRegister(uint register, uint value)
        {
            try
            {
                // Only log this when verbosity is enabled, as this will bombard the log with register dumps of the transmit buffer
                // you will never use
                if (Verbose)
                    Logger.Log(LogLevel.Trace, $"Calling HEAD_BOARD_WriteRegister(0x{register:X4}, 0x{value:X8})");
                return CallSucceeded(NativeMethods.HEAD_BOARD_WriteRegister(register, value), "WriteRegister");
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception thrown calling HEAD_BOARD_WriteRegister()");
                Logger.Log(e);
                return false;
            }
        }

        /// <summary>
        /// Unlike the other wrappers, a failure here is logged and then rethrown, because a uint
        /// result has no value to mark failure.
        /// </summary>
        public uint ReadRegister(uint register)
        {
            try
            {
                var data = NativeMethods.HEAD_BOARD_ReadRegister(register);
                // Only log this when verbosity is enabled, as this will bombard the log with register dumps of the transmit buffer
                // you will never use
                if (Verbose)
                    Logger.Log(LogLevel.Info, $"Calling HEAD_BOARD_ReadRegister(0x{register:X4}) = 0x{data:X8}");
                return data;
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, $"Exception thrown calling HEAD_BOARD_ReadRegister(0x{register:X4})");
                Logger.Log(e);
                throw;
            }
        }

        /// <summary>
        /// When false, register reads and writes are not logged one by one. LogRegisters still logs
        /// at its own level.
        /// </summary>
        public bool Verbose { get; set; }

        /// <summary>
        /// Only HEAD_BOARD_SUCCESS counts as success. Any other code is logged with the caller's
        /// name and gives false. Every shown caller passes that name explicitly rather than relying
        /// on CallerMemberName.
        /// </summary>
        private bool CallSucceeded(HEAD_BOARD_RC retunCode, [CallerMemberName] string memberName = "")
        {
            switch (retunCode)
            {
                case HEAD_BOARD_RC.HEAD_BOARD_SUCCESS:
                    break;
                default:
                    Logger.Log(LogLevel.Error, $"DataPath DLL call {memberName} failed. Return code: {retunCode}");
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Disposing closes the device, which also stops DMA through Close.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// Every import uses the same native library and the StdCall convention. A mismatch with
        /// the native exports would corrupt the stack or fail at the first call.
        /// </summary>
        internal static class NativeMethods
        {
            [DllImport("head_board_libapi", CallingConvention = CallingConvention.StdCall)]
            public static extern HEAD_BOARD_RC HEAD_BOARD_Init();

            [DllImport("head_board_libapi", CallingConvention = CallingConvention.StdCall)]
            public static extern HEAD_BOARD_RC HEAD_BOARD_StartDma();

            [DllImport("head_board_libapi", CallingConvention = CallingConvention.StdCall)]
            public static extern HEAD_BOARD_RC HEAD_BOARD_StopDma();

            [DllImport("head_board_libapi", CallingConvention = CallingConvention.StdCall)]
            public static extern HEAD_BOARD_RC HEAD_BOARD_WriteTravel(IntPtr data, ulong size, ulong timeout,
                uint travelId);

            [DllImport("head_board_libapi", CallingConvention = CallingConvention.StdCall)]
            public static extern HEAD_BOARD_RC HEAD_BOARD_RunTPGN(IntPtr data, ulong size);

            [DllImport("head_board_libapi", CallingConvention = CallingConvention.StdCall)]
            public static extern HEAD_BOARD_RC HEAD_BOARD_Close();

            // extern "C" uint32_t HEAD_BOARD_ReadRegister(uint32_t address);
            [DllImport("head_board_libapi", CallingConvention = CallingConvention.StdCall)]
            public static extern uint HEAD_BOARD_ReadRegister(uint address);

            // extern "C" HEAD_BOARD_RC HEAD_BOARD_WriteRegister(uint32_t address, uint32_t value);
            [DllImport("head_board_libapi", CallingConvention = CallingConvention.StdCall)]
            public static extern HEAD_BOARD_RC HEAD_BOARD_WriteRegister(uint address, uint value);

            /// <summary>
            /// This returns a raw pointer rather than a string, so the managed side does not try to
            /// free the native buffer, and Initialize copies it out with PtrToStringAnsi.
            /// </summary>
            [DllImport("head_board_libapi", CallingConvention = CallingConvention.StdCall,
                CharSet = CharSet.Ansi)]
            public static extern IntPtr HEAD_BOARD_GetVersion();
        }
    }
}

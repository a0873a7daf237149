/*
 * Disposable data path contract with Initialize, Start, Stop and Close methods, travel writes from
 * an unmanaged pointer with size, timeout and id, and register reads and writes.
 */
using System;

namespace Common.Hardware.Interfaces.Devices
{
    public interface IDataPathWrapper : IDisposable
    {
        bool Verbose { get; set; }
        bool Initialize();
        bool Start();
        bool Stop();
        bool WriteTravel(IntPtr travelData, ulong size, ulong timeout, uint travelId);
        bool Close();
        bool LogRegisters(uint[] registers);
        bool WriteRegister(uint register, uint value);
        uint ReadRegister(uint register);
        void RegisterToPrinter();
        HEAD_BOARD_RC GetLastDataWrapperRc();
    }
}

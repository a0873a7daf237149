/*
 * Talks to the main board over WinUSB. Connect finds the device interface path through SetupAPI by
 * vendor and product id, opens it, initializes WinUSB, sets a policy on the read end point and
 * starts a background read thread. Write sends on the caller's thread while that thread keeps
 * reading. The volatile connected flag is the shared state: ReadLoop runs while it is set and
 * clears it on a read failure, and Disconnect clears it, waits for the thread, then frees both
 * handles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Devices.Common;
using Microsoft.Win32.SafeHandles;

namespace Common.Hardware.Devices
{
    /// <summary>
    /// A USB device reached through WinUSB: a background thread reads the bulk-in end point and
    /// raises every packet; writes go to the bulk-out end point.
    /// </summary>
    public class PollingUsbDevice : IPollingUsbDevice, IDisposable
    {
        /// <summary>
        /// Value given to WinUsb_SetPipePolicy for the read end point in Connect; ReadLoop only
        /// sees a cleared flag once the read in progress returns.
        /// </summary>
        private const uint ReadTimeoutMs = 1000;
        /// <summary>
        /// Last Win32 error that ReadLoop treats as a read that got no data in time, raising
        /// Timeout instead of disconnecting.
        /// </summary>
        private const int ErrorSemTimeout = 121;

        private readonly PollingUsbDeviceInfo _deviceInfo;
        private readonly int _readBufferSize;
        private SafeFileHandle _fileHandle;
        private IntPtr _winUsbHandle;
        private Thread _readThread;
        private volatile bool _isConnected;
        /// <summary>
        /// Sequence number given to each raised packet; only the read thread changes it, and being
        /// a byte it wraps from 255 back to 0.
        /// </summary>
        private byte _packetNumber;

        public PollingUsbDevice(PollingUsbDeviceInfo deviceInfo, int readBufferSize)
        {
            _deviceInfo = deviceInfo ?? throw new ArgumentNullException(nameof(deviceInfo));
            _readBufferSize = readBufferSize;
        }

        public event EventHandler<DataEventArgs> DataAvailable;
        public event EventHandler Timeout;

        public string DevicePath { get; private set; }

        public bool IsConnected => _isConnected;

        /// <summary>
        /// Opens the first present device with the vendor and product id; stays disconnected when
        /// there is none.
        /// </summary>
        public void Connect()
        {
            // A second Connect while connected does nothing, keeping the running read thread and
            // the open handles.
            if (_isConnected) return;

            // Ids are formatted as four lower-case hex digits to match the lowercased interface
            // path, e.g. VendorId 0x04D8 and ProductId 0x00AB give vid_04d8&pid_00ab.
            DevicePath = FindDevicePath($"vid_{_deviceInfo.VendorId:x4}&pid_{_deviceInfo.ProductId:x4}");
            // With no matching present device, the object stays disconnected and DevicePath stays
            // null, so Connect can be called again later.
            if (DevicePath == null) return;

            _fileHandle = CreateFile(DevicePath, 0xC0000000, 3, IntPtr.Zero, 3, 0x40000080, IntPtr.Zero);
            // If the open fails or WinUSB rejects the handle, the file handle is closed and the
            // device stays disconnected.
            if (_fileHandle.IsInvalid || !WinUsb_Initialize(_fileHandle, out _winUsbHandle))
            {
                _fileHandle.Dispose();
                return;
            }

            var timeout = ReadTimeoutMs;
            WinUsb_SetPipePolicy(_winUsbHandle, _deviceInfo.ReadEndPoint, 3, sizeof(uint), ref timeout);
            // Set before the thread starts so that ReadLoop's first check of the flag lets it run.
            _isConnected = true;
            _readThread = new Thread(ReadLoop) { IsBackground = true, Name = "Main board USB read" };
            _readThread.Start();
        }

        public void Disconnect()
        {
            // Clearing the flag first makes ReadLoop stop after its current read; joining before
            // WinUsb_Free keeps the thread from reading on a freed handle.
            _isConnected = false;
            _readThread?.Join();
            _readThread = null;
            // The zero checks and null resets let Disconnect run on a device that never connected,
            // run twice, or run after ReadLoop stopped on a failed read.
            if (_winUsbHandle != IntPtr.Zero) WinUsb_Free(_winUsbHandle);
            _winUsbHandle = IntPtr.Zero;
            _fileHandle?.Dispose();
            _fileHandle = null;
        }

        public bool Write(ICollection<byte> data)
        {
            if (!_isConnected) return false;

            // Copied to an array because the native call takes a contiguous buffer; a null
            // collection throws here.
            var bytes = data.ToArray();
            // A partial write counts as failure: the call must succeed and the full byte count
            // must be written.
            return WinUsb_WritePipe(_winUsbHandle, _deviceInfo.WriteEndPoint, bytes, (uint)bytes.Length, out var written, IntPtr.Zero)
                   && written == bytes.Length;
        }

        public void Dispose()
        {
            Disconnect();
        }

        private void ReadLoop()
        {
            // One buffer is reused for every read, so each raised packet gets a copy of just the
            // bytes that were read.
            var buffer = new byte[_readBufferSize];
            while (_isConnected)
            {
                if (WinUsb_ReadPipe(_winUsbHandle, _deviceInfo.ReadEndPoint, buffer, (uint)buffer.Length, out var read, IntPtr.Zero))
                {
                    if (read > 0)
                        DataAvailable.RaiseEvent(this, new DataEventArgs(new DeviceData(DateTime.Now, _packetNumber++, buffer.Take((int)read).ToArray())));
                }
                else if (Marshal.GetLastWin32Error() == ErrorSemTimeout)
                {
                    Timeout.RaiseEvent(this);
                }
                else
                {
                    // Any other failure means the device is gone.
                    Logger.Log(LogLevel.Error, $"Main board USB read failed, error {Marshal.GetLastWin32Error()}");
                    // Clearing the flag ends the loop, but the handles stay open until Disconnect
                    // is called.
                    _isConnected = false;
                }
            }
        }

        private static string FindDevicePath(string deviceId)
        {
            var classId = HardwareConstants.MainBoardClassId;
            // DIGCF_PRESENT | DIGCF_DEVICEINTERFACE
            var infoSet = SetupDiGetClassDevs(ref classId, IntPtr.Zero, IntPtr.Zero, 0x12);
            try
            {
                var interfaceData = new SpDeviceInterfaceData { CbSize = Marshal.SizeOf(typeof(SpDeviceInterfaceData)) };
                // Enumeration stops when SetupDiEnumDeviceInterfaces returns false past the last
                // interface; a continue still advances the index.
                for (uint index = 0; SetupDiEnumDeviceInterfaces(infoSet, IntPtr.Zero, ref classId, index, ref interfaceData); index++)
                {
                    // This first call, with no buffer, only reports the size that the detail data
                    // needs.
                    SetupDiGetDeviceInterfaceDetail(infoSet, ref interfaceData, IntPtr.Zero, 0, out var size, IntPtr.Zero);
                    var detail = Marshal.AllocHGlobal((int)size);
                    try
                    {
                        // cbSize of SP_DEVICE_INTERFACE_DETAIL_DATA_W
                        Marshal.WriteInt32(detail, IntPtr.Size == 8 ? 8 : 6);
                        if (!SetupDiGetDeviceInterfaceDetail(infoSet, ref interfaceData, detail, size, out size, IntPtr.Zero)) continue;
                        // The path string starts right after the 4-byte cbSize field of the detail
                        // structure.
                        var path = Marshal.PtrToStringUni(detail + 4);
                        // The first interface whose path contains the id wins, and the rest are
                        // not read.
                        if (path.ToLowerInvariant().Contains(deviceId)) return path;
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(detail);
                    }
                }
                return null;
            }
            finally
            {
                SetupDiDestroyDeviceInfoList(infoSet);
            }
        }

        /// <summary>
        /// Mirrors SP_DEVICE_INTERFACE_DATA; CbSize must hold its marshalled size before
        /// enumeration.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SpDeviceInterfaceData
        {
            public int CbSize;
            public Guid InterfaceClassGuid;
            public int Flags;
            public IntPtr Reserved;
        }

        [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, IntPtr enumerator, IntPtr parent, uint flags);

        [DllImport("setupapi.dll", SetLastError = true)]
        private static extern bool SetupDiEnumDeviceInterfaces(IntPtr infoSet, IntPtr infoData, ref Guid classGuid, uint index, ref SpDeviceInterfaceData interfaceData);

        [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool SetupDiGetDeviceInterfaceDetail(IntPtr infoSet, ref SpDeviceInterfaceData interfaceData, IntPtr detail, uint detailSize, out uint requiredSize, IntPtr infoData);

        [DllImport("setupapi.dll")]
        private static extern bool SetupDiDestroyDeviceInfoList(IntPtr infoSet);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string fileName, uint access, uint share, IntPtr security, uint disposition, uint flags, IntPtr template);

        [DllImport("winusb.dll", SetLastError = true)]
        private static extern bool WinUsb_Initialize(SafeFileHandle deviceHandle, out IntPtr interfaceHandle);

        [DllImport("winusb.dll")]
        private static extern bool WinUsb_Free(IntPtr interfaceHandle);

        [DllImport("winusb.dll", SetLastError = true)]
        private static extern bool WinUsb_SetPipePolicy(IntPtr interfaceHandle, byte pipeId, uint policyType, uint valueLength, ref uint value);

        [DllImport("winusb.dll", SetLastError = true)]
        private static extern bool WinUsb_ReadPipe(IntPtr interfaceHandle, byte pipeId, byte[] buffer, uint bufferLength, out uint transferred, IntPtr overlapped);

        [DllImport("winusb.dll", SetLastError = true)]
        private static extern bool WinUsb_WritePipe(IntPtr interfaceHandle, byte pipeId, byte[] buffer, uint bufferLength, out uint transferred, IntPtr overlapped);
    }
}

namespace Jaldetia.Devices.Hid;

using Common;
using Common.Interfaces;
using Jaldetia.Common.Utilities;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Common.Utilities.Win32;
using Interfaces;
using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Wraps one HID device path: identifiers come from the path at construction, while the serial
/// number and report sizes are only filled in while connected and reset on disconnect.
/// </summary>
public class HidDevice : DisposableModelBase, IHidDevice
{
    private readonly IDeviceUtilities _deviceUtilities;
    private readonly object _syncObject;
    private bool _isConnected;
    private SafeFileHandle? _deviceHandle;
    private FileStream? _deviceFileStream;
    private string? _serialNumber;
    private int _inputReportByteLength;
    private int _outputReportByteLength;
    private int _inputReportBufferSize;
    /// <summary>
    /// Passed as the share mode, so no other handle can open the device while this one holds it.
    /// </summary>
    private const uint ExclusiveDeviceAccess = 0;

    /// <summary>
    /// instantiates a new instance of the <see cref="HidDevice"/> class
    /// </summary>
    public HidDevice(string devicePath, IDeviceUtilities deviceUtilities)
    {
        if (string.IsNullOrEmpty(devicePath))
            throw new ArgumentNullException(nameof(devicePath));
        if (deviceUtilities == null)
            throw new ArgumentNullException(nameof(deviceUtilities));

        _deviceUtilities = deviceUtilities;
        _syncObject = new object();
        DevicePath = devicePath;
        // Vendor and product ids are parsed from the path alone, so they are available before
        // Connect and survive a disconnect.
        GetIds(devicePath);
        SerialNumber = string.Empty;
    }

    #region Device Identifiers

    /// <inheritdoc/>
    public string DevicePath { get; private set; }

    /// <inheritdoc/>
    public string ProductId { get; private set; }

    /// <inheritdoc/>
    public string VendorId { get; private set; }

    #endregion Device Identifiers

    /// <inheritdoc/>
    public bool IsConnected
    {
        get
        {
            return _isConnected;
        }

        private set
        {
            if (value == _isConnected)
                return;

            _isConnected = value;
            NotifyPropertyChanged();
        }
    }

    /// <inheritdoc/>
    public string? SerialNumber
    {
        get
        {
            return _serialNumber;
        }

        private set
        {
            if (value == _serialNumber)
                return;

            _serialNumber = value;
            NotifyPropertyChanged();
        }
    }

    /// <inheritdoc/>
    public int InputReportByteLength
    {
        // Both branches yield the field, so this returns zero whenever the device is not
        // connected.
        get { return _inputReportByteLength == 0 ? 0 : _inputReportByteLength; }
        private set
        {
            if (_inputReportByteLength == value)
                return;

            _inputReportByteLength = value;
            NotifyPropertyChanged();
        }
    }

    /// <inheritdoc/>
    public int OutputReportByteLength
    {
        get { return _outputReportByteLength == 0 ? 0 : _outputReportByteLength; }
        private set
        {
            if (_outputReportByteLength == value)
                return;

            _outputReportByteLength = value;
            NotifyPropertyChanged();
        }
    }

    /// <inheritdoc/>
    public int InputReportBufferSize
    {
        get
        {
            return _inputReportBufferSize;
        }

        private set
        {
            if (value == _inputReportBufferSize)
                return;

            _inputReportBufferSize = value;
            NotifyPropertyChanged();
        }
    }

    public void Connect()
    {
        ThrowOnDisposed();

        // Always disconnect first.
        if (IsConnected)
            Disconnect();

        // The handle and every value read from it are set under the lock so that
        // DisconnectInternal cannot clear them halfway through.
        lock (_syncObject)
        {
            _deviceHandle = _deviceUtilities.CreateDeviceHandle(
                DevicePath,
                (uint)(NativeEnums.EFileAccess.GenericRead | NativeEnums.EFileAccess.GenericWrite),
                ExclusiveDeviceAccess,
                IntPtr.Zero,
                (uint)NativeEnums.ECreationDisposition.OpenExisting,
                0,
                IntPtr.Zero);

            // These queries all use the new handle, so they must follow CreateDeviceHandle.
            GetSerialNumber();
            GetReportLengths();
            GetInputReportBufferSize();

            // IsConnected is set before the flush because FlushReportQueue does nothing while
            // disconnected.
            IsConnected = true;

            // Drops any reports that were queued before this connection, so the first read returns
            // fresh data.
            FlushReportQueue();
        }
    }

    public void Disconnect()
    {
        ThrowOnDisposed();
        DisconnectInternal();
    }

    /// <summary>
    /// Clears the report queue.  The device should be connected when invoking this method.  If the device is not connected, then
    /// this method returns without taking any direct action.
    /// </summary>
    public void FlushReportQueue()
    {
        ThrowOnDisposed();

        if (!IsConnected)
            return;

        _deviceUtilities.FlushHidDeviceReportQueue(_deviceHandle);
    }

    /// <summary>
    /// Sets the size of the input report buffer size.  The device should be connected when invoking this method.  If the device is
    /// not connected, then this method returns without taking any direct action.
    /// </summary>
    /// <param name="numberOfReports">The report buffer size.  The valid range is from 2 to 512</param>
    public void SetInputReportBufferSize(int numberOfReports)
    {
        ThrowOnDisposed();

        if (!IsConnected)
            return;

        // The buffer size is read back afterwards, so InputReportBufferSize reflects what the
        // device accepted rather than the requested count.
        _deviceUtilities.SetHidDeviceInputReportBufferCount(_deviceHandle, numberOfReports);
        GetInputReportBufferSize();
    }

    /// <summary>
    /// Asynchronously reads an input report from the device.  If the device isn't connected, then this method simply returns.
    /// </summary>
    /// <returns>A task that when completed contains the data read from the device.  The task will return default(DeviceData) if the
    /// device isn't connected.</returns>
    public virtual async Task<DeviceData> ReadInputReport(CancellationToken cancellationToken)
    {
        ThrowOnDisposed();

        if (!IsConnected)
            return new DeviceData(DateTime.Now, TaskStatus.Canceled, 0, Array.Empty<byte>());

        // One extra byte holds the report number that precedes the report data; for example, a
        // 64-byte report needs a 65-byte buffer.
        var inputReportBuffer = new byte[_inputReportByteLength + 1];
        var deviceFileStream = GetDeviceFileStream();

        var readTask = deviceFileStream.ReadAsync(inputReportBuffer, 0, inputReportBuffer.Length, cancellationToken);
        var bytesRead = await readTask;
        byte reportNumber = 0;
        var reportData = Array.Empty<byte>();

        // Only RanToCompletion carries data; every other status returns report number 0 and an
        // empty array.
        switch (readTask.Status)
        {
            case TaskStatus.WaitingForChildrenToComplete:
                break;

            case TaskStatus.RanToCompletion:
                // A zero-byte read leaves the report empty and avoids sizing data from a buffer
                // that holds no report.
                if (bytesRead > 0)
                {
                    reportNumber = inputReportBuffer[0];
                    reportData = GetInputReportData(inputReportBuffer);
                }

                break;

            case TaskStatus.Canceled:
                break;

            case TaskStatus.Faulted:
                break;
        }

        return new DeviceData(DateTime.Now, readTask.Status, reportNumber, reportData);
    }

    public virtual async Task<bool> WriteOutputReport(byte[] reportBytes, CancellationToken cancellationToken)
    {
        ThrowOnDisposed();

        if (!IsConnected)
            return false;

        if (reportBytes == null)
            throw new ArgumentNullException(nameof(reportBytes));

        // Lengths are compared before the report-number byte is added, so a report can be at most
        // OutputReportByteLength bytes.
        if (reportBytes.Length > OutputReportByteLength)
            throw new InvalidOperationException($"Output report length {reportBytes.Length} exceeds allowed length {OutputReportByteLength}");

        if (!IsConnected)
            return false;

        var success = false;
        var outputReportBuffer = GetOutputReportBuffer(reportBytes);
        var deviceFileStream = GetDeviceFileStream();

        var writeTask = deviceFileStream.WriteAsync(outputReportBuffer, 0, outputReportBuffer.Length, cancellationToken);

        // The status checked below is read after the await, so a cancelled or faulted write
        // surfaces here as an exception rather than reaching the switch.
        await writeTask;
        switch (writeTask.Status)
        {
            case TaskStatus.WaitingForChildrenToComplete:
                break;

            case TaskStatus.RanToCompletion:
                success = true;
                break;

            case TaskStatus.Canceled:
                break;

            case TaskStatus.Faulted:
                break;
        }

        return success;
    }

    private void DisconnectInternal()
    {
        // Without this early return, the state resets below would run for a device that was never
        // connected.
        if (!IsConnected)
            return;

        lock (_syncObject)
        {
            if (_deviceHandle != null && !_deviceHandle.IsInvalid)
            {
                _deviceHandle.Close();
                _deviceHandle = null;
            }

            if (_deviceFileStream != null)
            {
                _deviceFileStream.Close();
                _deviceFileStream = null;
            }

            // Clearing these values makes a stale serial number or report size invisible after
            // disconnect.
            SerialNumber = string.Empty;
            InputReportByteLength = 0;
            OutputReportByteLength = 0;
            InputReportBufferSize = 0;
            IsConnected = false;
        }
    }

    private void GetIds(string devicePath)
    {
        VendorId = _deviceUtilities.GetVendorIdFromDevicePath(devicePath);
        ProductId = _deviceUtilities.GetProductIdFromDevicePath(devicePath);
    }

    private void GetSerialNumber()
    {
        SerialNumber = _deviceUtilities.GetHidDeviceSerialNumber(_deviceHandle);
    }

    private void GetInputReportBufferSize()
    {
        InputReportBufferSize = _deviceUtilities.GetHidDeviceInputReportBufferSize(_deviceHandle);
    }

    private void GetReportLengths()
    {
        var capabilities = _deviceUtilities.GetHidDeviceCapabilities(_deviceHandle);

        InputReportByteLength = capabilities.InputReportByteLength;
        OutputReportByteLength = capabilities.OutputReportByteLength;
    }

    /// <summary>
    /// Returns an output report buffer that is 1 longer than the length of the outputReport array.  The first byte is the 
    /// Report Number or 0x00 depending on whether report numbers are in use.
    /// </summary>
    protected static byte[] GetOutputReportBuffer(byte[] outputReport)
    {
        // The buffer is one byte longer than the report; byte 0 stays 0 because the copy starts at
        // offset 1.
        var outputReportBuffer = new byte[outputReport.Length + 1];

        // rule of thumb - the first byte of the buffer is needs to be a report number (0 indicates that the device doesn't use report numbers)
        Buffer.BlockCopy(
            src: outputReport,
            srcOffset: 0,
            dst: outputReportBuffer,
            dstOffset: 1,
            count: outputReport.Length);

        return outputReportBuffer;
    }

    /// <summary>
    /// Returns the input report data from the input report buffer.  This method creates a new array that doesn't include (report number) byte zero.
    /// </summary>
    protected static byte[] GetInputReportData(byte[] inputReport)
    {
        // Assumes at least one byte, the report number; an empty array would give a negative
        // length.
        var inputReportData = new byte[inputReport.Length - 1];

        Buffer.BlockCopy(
            src: inputReport,
            srcOffset: 1,
            dst: inputReportData,
            dstOffset: 0,
            count: inputReport.Length - 1);

        return inputReportData;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            DisconnectInternal();
        }

        base.Dispose(disposing);
    }

    private FileStream GetDeviceFileStream()
    {
        return _deviceFileStream ??
            (_deviceFileStream = _deviceUtilities.CreateDeviceFileStream(_deviceHandle, FileAccess.ReadWrite, InputReportByteLength, isOverlappedOperation: true));
    }
}

/*
 * Sends travel data to a head board through IDataPathWrapper and limits how many written travels
 * may still be outstanding. AddPrintFiles and AddTravel build or receive travel bytes and hand
 * them to WriteTravel. WriteTravel retries the hardware write and starts the data path after the
 * first success. When the buffer count reaches its limit, the writer blocks until TravelComplete,
 * Pause or CancelPrint signals one of three ManualResetEvents. Pause and CancelPrint set a flag
 * under a lock, signal their event, then poll AddingPrintFiles until it clears or a timeout
 * passes. Separately, ProgramHdbFpga streams an FPGA image into a FIFO register in 256-byte
 * blocks, handshaking through control-register bits and raising progress events.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Hardware.Devices;
using Common.Hardware.Interfaces;
using Common.Hardware.Interfaces.Devices;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Hardware.Resources;
using Common.Services;
using Common.Services.Errors;
using Common.Services.Interfaces.Errors;
using Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Common.Utilities.Wrappers;

namespace Common.Hardware.Printer
{
    public class PrintController : DisposableModelBase, IPrintController
    {
        #region private fields.

        /// <summary>
        /// The image is padded to a multiple of this value, and each FIFO register write carries
        /// exactly this many bytes.
        /// </summary>
        public const int    FpgaFifoAligment    = 4;
        /// <summary>
        /// Bytes pushed into the FIFO before the start-write bit is toggled and the block-done bit
        /// is polled; the last block may be shorter.
        /// </summary>
        public const int    FpgaBlockSize       = 256;
        /// <summary>
        /// Single-bit masks within the control register at FpgControlReg, combined with a
        /// read-modify-write so that the other bits are kept.
        /// </summary>
        public const uint   FpgaEnableProgram   = (1 << 0);
        public const uint   FpgaStartBlockWrite = (1 << 1);    
        public const uint   FpgaBlockDone       = (1 << 2);
    
        public const int    FpgControlReg       = 0x980;
        public const int    FpgaFifoReg         = 0x900;

        /// <summary>
        /// Appended to the image to fill it out to the FIFO alignment.
        /// </summary>
        public const byte   FpgaPaddingByte     = 0xFF;

        /// <summary>
        /// Byte offset in a print file where the four travel id bytes are overwritten for
        /// repetitive travels; files shorter than 16 bytes therefore fail in AddPrintFiles.
        /// </summary>
        private const int IdOffset = 12;

        private IDataPathWrapper             _dataPathWrapper;
        private readonly IFileSystem         _fileSystem;
        private readonly TimeSpan            _writeTravelTimeout;
        private readonly TimeSpan            _pauseCancelTimeout;
        private readonly bool                _pciEnabled;
        /// <summary>
        /// Maximum number of travels written but not yet reported complete before a writer blocks
        /// on the wait handles.
        /// </summary>
        private readonly int                 _travelBufferSize;
        /// <summary>
        /// These three events are the only things a writer blocked on a full buffer waits for;
        /// there is no timeout on that wait.
        /// </summary>
        private readonly ManualResetEvent    _pauseEvent;
        private readonly ManualResetEvent    _cancelEvent;
        private readonly ManualResetEvent    _travelCompleteEvent;
        /// <summary>
        /// Lock under which Reset, Pause and CancelPrint write _cancelled and _paused.
        /// </summary>
        private readonly object              _sync;
        private bool                         _isInitialized;
        private bool                         _dataPathStarted;
        private bool                         _cancelled;
        private bool                         _paused;
        private bool                         _addingPrintFiles;
        /// <summary>
        /// Raised by one on each successful hardware write and lowered by one in TravelComplete,
        /// both through Interlocked; Reset sets it back to zero.
        /// </summary>
        private int                          _numTravelsInBuffer;
        private readonly IErrorHandler       _errorHandler;
        private readonly bool                _verboseHeadboardProgramming;

        #endregion private fields.

        #region public fields / properties.

        /// <summary>
        /// Connection state is simply the initialized state; nothing else is checked.
        /// </summary>
        public bool IsConnected => IsInitialized;
        public bool IsPciEnabled => _pciEnabled;

        /// <summary>
        /// Must be set before AddPrintFiles or AddTravel is called, because both read
        /// IsPausingState on it without a null check.
        /// </summary>
        public IPrintControllerClient PrintControllerClient { private get; set; }

        /// <summary>
        /// Set to -1 by Reset and updated only when a hardware write succeeds.
        /// </summary>
        public int LastTravelIdWritten { get; private set; }

        /// <summary>
        /// Pause and CancelPrint poll this flag to know when writing has stopped; WriteTravel
        /// clears it on every exit.
        /// </summary>
        public bool AddingPrintFiles
        {
            get { return _addingPrintFiles; }
            private set
            {
                if (value == _addingPrintFiles)
                    return;
                _addingPrintFiles = value;
                NotifyPropertyChanged("", nameof(AddingPrintFiles));
            }
        }

        /// <summary>
        /// Supplied by the caller. AddTravel sets it when a travel carries Z movement, and this
        /// class never resets it.
        /// </summary>
        public ManualResetEvent FirstTravelInSliceEvent { get; }

        #endregion public fields / properties.

        /// <summary>
        /// The pause, cancel and travel-complete events start unsignalled.
        /// </summary>
        public PrintController(IDataPathWrapper dataPathWrapper, IFileSystem fileSystem, TimeSpan writeTravelTimeout,
            TimeSpan pauseCancelTimeout, bool pciEnabled, int travelBufferSize, IErrorHandler errorHandler,
            bool verboseHeadboardProgramming, ManualResetEvent firstTravelInSliceEvent)
        {
            _dataPathWrapper = dataPathWrapper;
            _fileSystem = fileSystem;
            _writeTravelTimeout = writeTravelTimeout;
            _pauseCancelTimeout = pauseCancelTimeout;
            _pciEnabled = pciEnabled;
            _travelBufferSize = travelBufferSize;
            _errorHandler = errorHandler;
            _verboseHeadboardProgramming = verboseHeadboardProgramming;
            FirstTravelInSliceEvent = firstTravelInSliceEvent;
            _pauseEvent = new ManualResetEvent(false);
            _cancelEvent = new ManualResetEvent(false);
            _travelCompleteEvent = new ManualResetEvent(false);
            _sync = new object();
        }

        #region public methods.

        /// <summary>
        /// Clears the buffer count, the last travel id and the pause/cancel flags, but not the wait
        /// handles; those are reset by the next add or by Initialize.
        /// </summary>
        public void Reset()
        {
            ThrowOnDisposed();

            if (!IsInitialized)
                throw new InvalidOperationException("Print controller not initialized");

            _numTravelsInBuffer = 0;
            LastTravelIdWritten = -1;
            lock (_sync)
            {
                _cancelled = false;
                _paused = false;
            }
        }

        /// <summary>
        /// Writes the given files as consecutive travels starting at firstTravelId, stopping early
        /// on pause, cancel, a read failure or a write failure. No failure is reported to the
        /// caller; it only shows in the log.
        /// </summary>
        public void AddPrintFiles(IList<string> printFilePaths, int firstTravelId, bool repetitiveTravel)
        {
            ThrowOnDisposed();

            if (!IsInitialized)
                throw new InvalidOperationException("Print controller not initialized");

            if (printFilePaths == null)
                throw new ArgumentNullException("printFilePaths");

            // An empty list returns before AddingPrintFiles is set, so no state changes at all.
            if (printFilePaths.Count == 0)
                return;

            if (!_pciEnabled)
            {
                Logger.Log(LogLevel.Warning, "PCIe Disabled - not writing files to head board");
                return;
            }

            // Clears any pending signals and writes nothing while the client reports it is
            // pausing.
            if (PrintControllerClient.IsPausingState)
            {
                ResetWaitHandles();
                Logger.Log(LogLevel.Verbose, "Pausing state - don't add travels to the head board.");
                return;
            }

            // The flag is raised before any hardware work so that Pause and CancelPrint see a
            // write in progress. Travel id 1 marks the start of a job and re-initializes the data
            // path; for any other id only the wait handles are reset, so signals left from earlier
            // travels cannot end the first buffer-full wait early.
            AddingPrintFiles = true;

            // Initialize before first travel
            if (firstTravelId == 1)
                Initialize();
            else
                ResetWaitHandles();

            Logger.Log(LogLevel.Verbose, $"Adding {printFilePaths.Count} travels from print files to the head board.");

            // travelId is the same as a movement index
            var travelId = firstTravelId;


            // Incremented before the file is read, so a file that then fails to read or write is
            // still counted, although the completion log is skipped in that case.
            int fileCount = 0;
            // WaitHandle.WaitAny returns as soon as any one of these is signalled: a travel
            // completed, a pause, or a cancel.
            var waitHandles = new[] { _travelCompleteEvent, _pauseEvent, _cancelEvent };

            foreach (var printFile in printFilePaths)
            {
                // With a buffer size of 4 and 4 travels outstanding, the loop blocks here. It
                // waits only once per file, because a single TravelComplete brings the count back
                // to 3.
                if (_numTravelsInBuffer >= _travelBufferSize)
                {
                    Logger.Log(LogLevel.Verbose, "Head board buffer full, waiting for travel complete event...");
                    WaitHandle.WaitAny(waitHandles);
                    // The handles are reset after waking so that the next full-buffer wait needs a
                    // fresh signal.
                    ResetWaitHandles();
                }

                // Checked after any wait, so a pause or cancel that woke the wait stops the
                // remaining files from being written.
                if (_cancelled || _paused)
                {
                    break;
                }

                fileCount++;

                Logger.Log(LogLevel.Debug, "Writing travel from print file " + printFile + " to the head board.");

                // When the travel is repeated, the travel id stored in the file data
                // is overwritten with the current travel id.
                byte[] travelData;
                try
                {
                    var fileData = _fileSystem.ReadAllBytes(printFile);

                    // BitConverter emits the four id bytes in machine byte order, and they replace
                    // file bytes 12 to 15. For example, on a little-endian machine travel id 7
                    // becomes 07 00 00 00.
                    if (repetitiveTravel)
                    {
                        Logger.Log(LogLevel.Info, $"Change TravelID with currentTravelId {travelId}");
                        Logger.Log(LogLevel.Info, "printFile =  " + printFile);
                        var idBytes = BitConverter.GetBytes(travelId);
                        int idOffsetPos = IdOffset;     //  This is where the travel id will reside
                        foreach (var idVal in idBytes)
                        {
                            fileData[idOffsetPos] = idVal;
                            idOffsetPos++;
                        }
                    }

                    // The layout is the file bytes, then 24 bytes of value 3, then the file bytes
                    // again. For a 100-byte file that gives 224 bytes, with markers at offsets 100
                    // to 123 and the second copy at 124 to 223.
                    travelData = new byte[2 * fileData.Length + 24];
                        
                    Buffer.BlockCopy(fileData, 0, travelData, 0,  fileData.Length);

                    Buffer.BlockCopy(fileData, 0, travelData,fileData.Length + 24 , fileData.Length);

                    // Now write aditional marker bytes to travelData array to indicate new travel and the magic number
                    for (int i = fileData.Length; i < fileData.Length + 24; i++)
                    {
                        travelData[i] = 3;
                    }
                    // 0xdeadbeef is a uint literal, so four bytes are produced in machine byte
                    // order.
                    var buf = BitConverter.GetBytes(0xdeadbeef);

                    // The four constant bytes land at fileData.Length + 32 to + 35, which is
                    // inside the second copy (bytes 8 to 11 of it). With a 100-byte file that is
                    // offsets 132 to 135; any file shorter than 12 bytes throws here and is
                    // handled by the catch.
                    int idx = fileData.Length + 24 + 8;
                    for (int i = 0; i < buf.Length; i++)
                    {
                        travelData[idx++] = buf[i];
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Error, "Exception reading file " + printFile);
                    Logger.Log(ex);
                    AddingPrintFiles = false;
                    return;
                }

                // A failed write, including one cut short by pause or cancel, stops the remaining
                // files.
                if (!WriteTravel(travelId, travelData))
                {
                    Logger.Log(LogLevel.Error, $"Error writing travel {travelId} to the head board");
                    AddingPrintFiles = false;
                    return;
                }

                // Each file gets the next id, so ids run firstTravelId, firstTravelId+1, and so
                // on.
                travelId++;
            }

            Logger.Log(LogLevel.Verbose, $"Completed adding {fileCount} print files to the head board.");
            AddingPrintFiles = false;
        }

        /// <summary>
        /// Returns true when the travel was written, and also when PCIe is disabled and nothing was
        /// written. Returns false when the client is pausing, when a pause or cancel is seen after
        /// a buffer wait, or when the write fails.
        /// </summary>
        public bool AddTravel(int travelId, byte[] travelData, float zMovementMicrons)
        {
            ThrowOnDisposed();

            if (!IsInitialized)
                throw new InvalidOperationException("Print controller not initialized");

            if (!_pciEnabled)
            {
                Logger.Log(LogLevel.Warning, "PCIe Disabled - not writing travel to the head board");
                return true;
            }
            if (PrintControllerClient.IsPausingState)
            {
                ResetWaitHandles();
                Logger.Log(LogLevel.Verbose, $"Pausing state - Did NOT add travel {travelId} to the head board.");
                return false;
            }

            // Initialize before first travel
            if (travelId == 1)
                Initialize();
            else
                ResetWaitHandles();  // Reset wait handles so they don't carry over to next travel


            Logger.Log(LogLevel.Verbose, $"Adding travel {travelId} to the head board.");

            var waitHandles = new[] {_travelCompleteEvent, _pauseEvent, _cancelEvent};

            // One wait suffices, because a single TravelComplete frees one slot; a pause or cancel
            // instead ends with false on the following check.
            if (_numTravelsInBuffer >= _travelBufferSize)
            {
                Logger.Log(LogLevel.Verbose, "Head board buffer full, waiting for travel complete event...");
                WaitHandle.WaitAny(waitHandles);
                ResetWaitHandles();
            }

            if (_cancelled || _paused)
            {
                Logger.Log(LogLevel.Verbose, $"Did NOT add travel {travelId} to the head board. Cancelled = {_cancelled}, Paused = {_paused}");
                return false;
            }

            if (!WriteTravel(travelId, travelData))
            {
                Logger.Log(LogLevel.Warning, $"Did not write travel {travelId} to the head board.");
                return false;
            }
            
            // Any Z movement larger than 0.005 microns in either direction marks this travel as
            // the first of a new slice; a zero move leaves the event as it was.
            if (Math.Abs(zMovementMicrons) > 0.005)
                FirstTravelInSliceEvent.Set();

            Logger.Log(LogLevel.Verbose, $"Completed adding travel {travelId} to the head board.");
            return true;
        }

        /// <summary>
        /// Called to indicate a travel has completed.
        /// Set the travel_complete event and decrement the current number of travels in the buffer
        /// </summary>
        public void TravelComplete()
        {
            Interlocked.Decrement(ref _numTravelsInBuffer);
            _travelCompleteEvent.Set();
        }

        /// <summary>
        /// The flag is set before the event so that a writer woken by the event already sees
        /// _paused and stops. The method then blocks for up to the pause/cancel timeout until
        /// writing ends.
        /// </summary>
        public void Pause()
        {
            lock (_sync)
            {
                _paused = true;
            }
            _pauseEvent.Set();
            WaitUntilNotWriting(_pauseCancelTimeout);
        }

        /// <summary>
        /// Same order as Pause. _cancelled also ends the WriteTravel retry loop, and the method
        /// waits for AddingPrintFiles to clear.
        /// </summary>
        public void CancelPrint()
        {
            lock (_sync)
            {
                _cancelled = true;
            }
            _cancelEvent.Set();
            WaitUntilNotWriting(_pauseCancelTimeout);
        }

        /// <summary>
        /// Does nothing before initialization; StopDataPath itself does nothing if the data path
        /// was never started.
        /// </summary>
        public void JobEnd()
        {
            if (!IsInitialized)
                return;

            StopDataPath();
        }

        /// <summary>
        /// With PCIe disabled the controller is marked initialized without touching the wrapper. If
        /// the wrapper returns false, an error is raised and logged with its return code. If it
        /// throws, the controller is only logged and marked uninitialized, and no error is raised.
        /// A data path that is already running is not stopped here.
        /// </summary>
        public void Initialize()
        {
            ThrowOnDisposed();

            ResetWaitHandles();

            if (!_pciEnabled)
            {
                IsInitialized = true;
                return;
            }

            try
            {
                Logger.Log(LogLevel.Verbose, "Initializing data path");
                // The wrapper's result becomes the initialized state directly, so a failed call
                // leaves every public add method throwing InvalidOperationException.
                IsInitialized = _dataPathWrapper.Initialize();
                if (!IsInitialized)
                {
                    Logger.Log(LogLevel.Error, $"Error initializing data path wrapper, Error code = {_dataPathWrapper.GetLastDataWrapperRc()}");
                    RaiseError(CycloneErrorsAlerts.PrintControllerInitializeError);
                }
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.Error, "Exception thrown initializing data path wrapper");
                Logger.Log(e);
                IsInitialized = false;
            }
        }

        /// <summary>
        /// Changes raise a property notification only when the value actually differs.
        /// </summary>
        public bool IsInitialized
        {
            get { return _isInitialized; }
            private set
            {
                if (value == _isInitialized)
                    return;
                _isInitialized = value;
                NotifyPropertyChanged("", nameof(IsInitialized));
            }
        }

        /// <summary>
        /// Only clears the flag; a running data path is left as it is.
        /// </summary>
        public void Uninitialize()
        {
            IsInitialized = false;
        }
        #endregion public methods.

        #region private methods.

        /// <summary>
        /// Calling it again is harmless; if Start fails, _dataPathStarted stays false, so the next
        /// successful write tries again.
        /// </summary>
        private void StartDataPath()
        {
            if (_dataPathStarted || !_pciEnabled)
                return;

            _dataPathStarted = _dataPathWrapper.Start();
            if (!_dataPathStarted)
                Logger.Log(LogLevel.Error, "Failed to start data path");
        }


        /// <summary>
        /// _dataPathStarted is cleared even when Stop reports failure, so a later write will call
        /// Start again.
        /// </summary>
        private void StopDataPath()
        {
            if (!_dataPathStarted || !_pciEnabled)
                return;

            Logger.Log(LogLevel.Verbose, "Stopping print head data path");
            if (!_dataPathWrapper.Stop())
            {
                Logger.Log(LogLevel.Error, "Error stopping data path wrapper");
            }

            _dataPathStarted = false;
        }
        
        /// <summary>
        /// Copies the travel into unmanaged memory once and reuses that buffer for up to 20
        /// attempts. It stops at the first success, or as soon as a pause or cancel is seen.
        /// TravelDataReadyAction fires once per call, with the managed array, before any hardware
        /// attempt. The finally block frees the buffer and clears AddingPrintFiles on every exit
        /// path.
        /// </summary>
        private bool WriteTravel(int travelId, byte[] travelData)
        {
            const int maxAttempts = 20;
            var result = false;

            // Copy travelData into unmanaged memory for the PDI wrapper. 
            IntPtr travelDataUnmanaged = Marshal.AllocHGlobal(travelData.Length);
            try
            {
                Marshal.Copy(travelData, 0, travelDataUnmanaged, travelData.Length);

                ActionEventExtensions.RaiseEvent(TravelDataReadyAction, new TravelDataReadyEventArgs(travelId, travelData));

                var attempt = 1;
                // If the job is already paused or cancelled on entry, no attempt is made and the
                // method returns false.
                while (!result && attempt <= maxAttempts && !_cancelled && !_paused)
                {
                    
                    Logger.Log(LogLevel.Info,
                        $"Writing travel {travelId} to head board (attempt {attempt} of {maxAttempts})");

                    // The timeout is passed as whole seconds, truncated, so 2.9 s becomes 2 and
                    // anything under 1 s becomes 0. Convert.ToUInt32 throws OverflowException for
                    // a negative travel id.
                    result = _dataPathWrapper.WriteTravel(
                        travelDataUnmanaged,
                        (ulong)travelData.Length,
                        (ulong)_writeTravelTimeout.TotalSeconds,
                        Convert.ToUInt32(travelId));
                        
                    if (!result)
                    {
                        // A failure during a pause or cancel returns at once instead of using up
                        // the remaining attempts; other failures are logged and retried.
                        if (_paused || _cancelled)
                        {
                            Logger.Log(LogLevel.Verbose, $"Did not write travel {travelId} to data path wrapper with timeout {(ulong)_writeTravelTimeout.TotalSeconds}s, job paused/cancelled");
                            return false;
                        }
                        Logger.Log(LogLevel.Error, $"Error writing travel {travelId} to data path wrapper with timeout {(ulong)_writeTravelTimeout.TotalSeconds}s");
                    }
                    else
                    {
                        LastTravelIdWritten = travelId;
                        // A successful write counts as one travel in the buffer until
                        // TravelComplete; the data path is started after the first one.
                        Interlocked.Increment(ref _numTravelsInBuffer);
                        if (!_dataPathStarted)
                            StartDataPath();
                    }

                    attempt++;
                }
            }
            finally
            {
                Marshal.FreeHGlobal(travelDataUnmanaged);
                AddingPrintFiles = false;
            }

            return result;
        }

        /// <summary>
        /// Used to wait until we are done writing data to the data path wrapper
        /// </summary>
        /// <param name="timeToWait">Timeout </param>
        private void WaitUntilNotWriting(TimeSpan timeToWait)
        {
            const int taskDelay = 100; // ms
            var timeout = DateTime.Now + timeToWait;
            while (AddingPrintFiles)
            {
                Task.Delay(taskDelay).Wait();
                if (timeout <= DateTime.Now)
                {
                    break;
                }
            }

            if (AddingPrintFiles)
                Logger.Log(LogLevel.Error, "Timeout waiting for files to stop writing to head board");
        }

        /// <summary>
        /// Puts all three events back to unsignalled, so only signals raised after this call can
        /// end a buffer-full wait.
        /// </summary>
        private void ResetWaitHandles()
        {
            _pauseEvent.Reset();
            _cancelEvent.Reset();
            _travelCompleteEvent.Reset();
        }

        /// <summary>
        /// Reports the error's code with a count of 1 to any handler attached to Error.
        /// </summary>
        private void RaiseError(Error error)
        {
            Error?.Invoke(this, new ErrorEventArgs(new[] { new ErrorData(error.Code, 1) }));
        }
        #endregion private methods.
        
        #region Private events.

        private event EventHandler<ErrorEventArgs> Error;

        #endregion private events

        #region Public events.

        /// <summary>
        /// Raised from WriteTravel with the same array that is about to be written.
        /// </summary>
        public event Action<TravelDataReadyEventArgs> TravelDataReadyAction;

        //used to replace firmware in the fpga
        public event EventHandler<FirmwareUpdateEventArgs> FirmwareUpdateEventHandler;

        #endregion Public events

        /// <summary>
        /// Programs the Head Board FPGA with an FPGA image bin file.
        /// </summary>
        /// <param name="image">Image is our FPGA image bin file that will program the head board FPGA</param>
        /// <param name="cancellationToken"></param>
        public void ProgramHdbFpga(byte[] image, CancellationToken cancellationToken)
        {
            // Programming is refused while travels are being added or while the data path is
            // running, since both use the same wrapper.
            ThrowOnDisposed();

            if (!IsInitialized)
                throw new InvalidOperationException("Print controller not initialized");

            if (AddingPrintFiles || _dataPathStarted)
                throw new InvalidOperationException("Data path is busy");

            // A null or empty image is rejected with ArgumentNullException.
            if (image == null || image.Length == 0)
                throw new ArgumentNullException("image");

            EventExtensions.RaiseEvent(FirmwareUpdateEventHandler, this,
                new FirmwareUpdateEventArgs(FirmwareImageType.HeadboardFpga, FirmwareUpdateEventType.Progress, 0));

            // Wrapper verbosity follows the configured setting only while programming; every
            // normal or cancelled exit sets it back to true.
            _dataPathWrapper.Verbose = _verboseHeadboardProgramming;

            if (image.Length % FpgaFifoAligment != 0)
            {
                // For example, a 1030-byte image gives 1030 % 4 = 2, so two padding bytes are
                // added and the image becomes 1032 bytes.
                var padding = FpgaFifoAligment - image.Length % FpgaFifoAligment;
                Logger.Log(LogLevel.Verbose, $"HDB FPGA image is not {FpgaFifoAligment} bytes aligned, adding {padding} padding bytes");
                image = image.Concat(Enumerable.Repeat(FpgaPaddingByte, FpgaFifoAligment - image.Length % FpgaFifoAligment).ToArray()).ToArray();
            }

            Logger.Log(LogLevel.Verbose, $"Start progamming HDB FPGA, byte size = {image.Length}");

            // Enable program mode
            _dataPathWrapper.WriteRegister(FpgControlReg, _dataPathWrapper.ReadRegister(FpgControlReg) | FpgaEnableProgram);

            // Program mode has just been enabled by OR-ing its bit into the control register.
            // Progress is checked once per block, so it advances at most one percent per block. A
            // 2560-byte image has 10 blocks and reports 1 to 10 before the final 100.
            uint percent = 1;
            var imageLength = image.Length;
            var bytesWritten = 0;
            //upload .bin file 256 bytes at a time
            while (bytesWritten < imageLength)
            {
                if (bytesWritten >= imageLength * percent / 100)
                {
                    // Progress event every 1 %
                    EventExtensions.RaiseEvent(FirmwareUpdateEventHandler, this,
                        new FirmwareUpdateEventArgs(FirmwareImageType.HeadboardFpga, FirmwareUpdateEventType.Progress,
                            percent));
                    percent++;

                    Logger.Log(LogLevel.Verbose, $"Finished {bytesWritten} bytes");
                }

                // Here 1032 bytes become four full 256-byte blocks plus an 8-byte block. Padding
                // keeps every block a multiple of 4, so the word loop stays in range. Each word is
                // packed big-endian: bytes 0x12 0x34 0x56 0x78 are written as 0x12345678.
                var bytesInBlock = bytesWritten + FpgaBlockSize <= image.Length ? FpgaBlockSize : image.Length - bytesWritten;
                
                //Start the block write
                for (var wordByte = 0; wordByte < bytesInBlock; wordByte += FpgaFifoAligment)
                {
                    //write data to the fifo
                    _dataPathWrapper.WriteRegister(FpgaFifoReg, 
                                                (uint)image[bytesWritten + wordByte] << 24 | 
                                                (uint)image[bytesWritten + wordByte + 1] << 16 | 
                                                (uint)image[bytesWritten + wordByte + 2] << 8 | 
                                                (uint)image[bytesWritten + wordByte + 3]);

                    // Cancellation is checked after every word. It disables program mode, reports
                    // Cancelled and restores verbosity, without sending the 100 percent or
                    // Completed events.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        // Disable program mode
                        _dataPathWrapper.WriteRegister(FpgControlReg, _dataPathWrapper.ReadRegister(FpgControlReg) & ~FpgaEnableProgram);

                        EventExtensions.RaiseEvent(FirmwareUpdateEventHandler, this,
                            new FirmwareUpdateEventArgs(FirmwareImageType.HeadboardFpga, FirmwareUpdateEventType.Cancelled));
                        Logger.Log(LogLevel.Verbose, "HDB FPGA Programming Cancelled");
                        _dataPathWrapper.Verbose = true;
                        return;
                    }                               
                }
                
                //toggle the FpgaStartBlockWrite signal
                _dataPathWrapper.WriteRegister(FpgControlReg, _dataPathWrapper.ReadRegister(FpgControlReg) ^ FpgaStartBlockWrite);

                //Check for block done
                while ((_dataPathWrapper.ReadRegister(FpgControlReg) & FpgaBlockDone) == 0)
                {
                    // The start bit has been flipped with XOR rather than set, so each block
                    // changes its level. The done bit is then polled every 5 ms with no time
                    // limit; only the cancellation token ends this wait early.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        // Disable program mode
                        _dataPathWrapper.WriteRegister(FpgControlReg, _dataPathWrapper.ReadRegister(FpgControlReg) & ~FpgaEnableProgram);

                        EventExtensions.RaiseEvent(FirmwareUpdateEventHandler, this,
                            new FirmwareUpdateEventArgs(FirmwareImageType.HeadboardFpga, FirmwareUpdateEventType.Cancelled));
                        Logger.Log(LogLevel.Verbose, "HDB FPGA Programming Cancelled");
                        _dataPathWrapper.Verbose = true;
                        return;
                    }

                    Task.Delay(5).Wait(); //sleep in milliseconds
                }

                // The offset advances only after the FPGA reports the block done.
                bytesWritten += bytesInBlock;
            }

            // Reports 100 percent whatever the last per-block step was, then disables program mode
            // before announcing Completed.
            EventExtensions.RaiseEvent(FirmwareUpdateEventHandler, this,
                new FirmwareUpdateEventArgs(FirmwareImageType.HeadboardFpga, FirmwareUpdateEventType.Progress, 100));
            Logger.Log(LogLevel.Verbose, $"Finished {bytesWritten} bytes");

            // Disable program mode
            _dataPathWrapper.WriteRegister(FpgControlReg, _dataPathWrapper.ReadRegister(FpgControlReg) & ~FpgaEnableProgram);
            Logger.Log(LogLevel.Verbose, "Progamming HDB FPGA finished");
            EventExtensions.RaiseEvent(FirmwareUpdateEventHandler, this, 
                new FirmwareUpdateEventArgs(FirmwareImageType.HeadboardFpga, FirmwareUpdateEventType.Completed));
            // Verbosity goes back to true regardless of the configured headboard programming
            // setting.
            _dataPathWrapper.Verbose = true;
        }
    }

}

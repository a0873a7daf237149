/*
 * Talks to a serial-port scale with short text commands or, in simulation, answers those commands
 * from a weight pushed by the printer. The public read, tare and reset methods all go through
 * SendReceive. In serial mode it takes one lock, marks the receive state machine as Start, writes
 * the command and blocks on a reset event. The port's DataReceived handler gathers the reply up to
 * CR LF and passes it by first letter to a parser, which stores a ScaleUpdateEventArgs in a shared
 * field and sets the event. SendReceive then checks that result's command type and success flag.
 * Commands fail until Connect has opened the port or the simulated connection, and Dispose cancels
 * pending waits before closing.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using Common.Business.Interfaces.Managers;
using Common.Business.Interfaces.Wrappers;
using Common.Hardware;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Messages;
using Common.Services;
using Common.Utilities;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Common.Business.Wrappers
{
    /// <summary>
    /// Holds one serial port and one pending result, so only one command can be in flight at a
    /// time; the lock in SendReceive enforces that.
    /// </summary>
    public class ScaleWrapper : ModelBase, IScaleWrapper, IDisposable
    {
        #region Fields
        private readonly bool _isSimulated;
        /// <summary>
        /// Last weight reported by the printer's ScaleWeight property; it is read only in
        /// simulation mode.
        /// </summary>
        private float _scaleWeightSimulated;
        private readonly IParameterManager _parameterManager;
        private readonly IPrinter _printer;

        private const string _readCommand = "S";
        private const string _readImmediatelyCommand = "SI";
        private const string _resetCommand = "Z";
        private const string _tarringCommand = "T";
        private const string _endCommand = "\r\n";
        private const string _tareCommandSucceeded = "T D";
        private const string _resetCommandSucceeded = "Z D";
        private const string _tareInProgress = "T A";
        private const string _resetInProgress = "Z A";
        private const string _readInProgress = "S A";
        private const int _massFrameLength = 21;

        private const int _indexOfCommandChar = 0;
        /// <summary>
        /// Layout of a weight reply as ParseReadCommand reads it: sign at index 5, nine mass
        /// characters from 6 to 14, units from 16 to the end, 21 characters in all counting the
        /// trailing CR LF.
        /// </summary>
        private const int _unitsStartIndex = 16;
        private const int _signIndex = 5;
        private const int _massStartIndex = 6;
        private const int _massLength = 9;

        /// <summary>
        /// Longest time SendReceive waits for a final parsed reply, read once from the parameters
        /// in whole seconds.
        /// </summary>
        private readonly TimeSpan _scaleTimeout ;

        private readonly SerialPort _mSerialPort = new SerialPort();

        private ScaleUpdateEventArgs _scaleEventArg;

        /// <summary>
        /// Held by SendReceive for the whole send-and-wait, so commands from different threads
        /// never interleave on the port or on _scaleEventArg.
        /// </summary>
        private readonly object _scaleLock ;
        /// <summary>
        /// Shared by the DataReceived handler and SendReceive so that changes to the receive state
        /// and the event reset do not race with a reply being parsed.
        /// </summary>
        private readonly object _serialPortMessageReceivingLock;

        /// <summary>
        /// Manual reset: a parser sets it and SendReceive resets it after each wait, so a signal
        /// left from one command cannot satisfy the next.
        /// </summary>
        private readonly ManualResetEvent _scaleEventReceive;
        private bool _isConnected;
        private bool _isConnectedSimulated ;

        /// <summary>
        /// Largest allowed spread, maximum minus minimum, between the averaged samples for a
        /// reading to count as stable, in the weight's own units.
        /// </summary>
        private readonly float _stabilizationParameter;
        private readonly int _readImmediatelyInterval;
        /// <summary>
        /// Upper bound on read attempts in ReadFromScale, failed ones included; _numOfSamples is
        /// how many successful readings are averaged.
        /// </summary>
        private readonly int _maxSamples;
        private readonly int _numOfSamples;
        private readonly TimeSpan _waitBeforeConnectScaleCommand;
        /// <summary>
        /// Replaced by Connect on every call; Dispose cancels it to wake a blocked SendReceive wait
        /// or a ReadFromScale delay.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Idle ignores input, Start expects the first chunk of a reply, and WaitingForEndMessage
        /// appends chunks until CR LF appears.
        /// </summary>
        private enum SerialPortMessageReceivingStates
        {
            Idle,
            Start,
            WaitingForEndMessage
        }
        private SerialPortMessageReceivingStates _currentMessageReceivingState;

        /// <summary>
        /// Accumulates the chunks of one reply; the first character of the first chunk decides
        /// which parser handles it.
        /// </summary>
        private class SerialPortMessage
        {
            private StringBuilder _message;
            public SerialPortMessage(char firstChar)
            {
                FirstChar = firstChar;
                _message = new StringBuilder();
            }

            public char FirstChar { get; }
            public bool IsReady { get; private set; }

            /// <summary>
            /// A message is marked ready when the text gathered so far contains CR LF.
            /// </summary>
            public void Append(string str)
            {
                _message.Append(str);
                // The whole buffer is searched after each append, so a CR LF split across two
                // chunks is still found.
                if (_message.ToString().Contains(_endCommand))
                    IsReady = true;
            }

            public string Message => _message.ToString();
        }

        private SerialPortMessage _serialPortMessage;

        #endregion

        #region Constructor

        /// <summary>
        /// Reads all tuning values from the parameter manager once, so later parameter changes do
        /// not reach an existing instance. Throws only for a null parameter manager.
        /// </summary>
        public ScaleWrapper(bool isSimulated, IParameterManager parameterManager, IPrinter printer)
        {
            if (parameterManager == null)
                throw new ArgumentNullException(nameof(parameterManager));

            _isSimulated = isSimulated;
            _scaleWeightSimulated = 0;
            _parameterManager = parameterManager;
            _printer = printer;
           
            _cancellationTokenSource = new CancellationTokenSource();
            
            _scaleEventReceive = new ManualResetEvent(false);
            _currentMessageReceivingState = SerialPortMessageReceivingStates.Idle;

            _scaleTimeout = TimeSpan.FromSeconds(_parameterManager.GetIntegerValue(ParameterIDs.ScaleTimeout));

            _scaleLock = new object();
            _serialPortMessageReceivingLock = new object();

            _isConnected = false;
            _isConnectedSimulated = false;

            _stabilizationParameter = _parameterManager.GetFloatValue(ParameterIDs.ScaleStabilizationDifferenceBetweenAverageSamples);
            _readImmediatelyInterval = _parameterManager.GetIntegerValue(ParameterIDs.ScaleReadImmediatelyIntervalMillisec);
            _maxSamples = _parameterManager.GetIntegerValue(ParameterIDs.ScaleNumOfReadImmediatelySamplesMaximum);
            _numOfSamples = _parameterManager.GetIntegerValue(ParameterIDs.ScaleNumOfReadImmediatelySamplesForAverage);
            _waitBeforeConnectScaleCommand = TimeSpan.FromMilliseconds(_parameterManager.GetIntegerValue(ParameterIDs.ScaleWaitBeforeConnectScaleCommandMilliseconds));

            // Registers this instance as the IScaleWrapper implementation so other code can look
            // it up.
            Common.Utilities.InterfaceRepository.Add(typeof(IScaleWrapper), this);
        }

        #endregion

        #region Events
           
        public event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;
        public event EventHandler<ScaleEventArgs> ScaleChanged;

        #endregion
        /// <summary>
        /// Re-evaluated on each access, so the printer's ScaleSimulatedHardware flag can switch
        /// modes at run time; both it and the constructor flag must be true.
        /// </summary>
        private bool ScaleSimulatedMode => _isSimulated && _printer.ScaleSimulatedHardware;

        /// <summary>
        /// Subscribed only while connected in simulation; copies the printer's new ScaleWeight so
        /// that the next simulated read returns it.
        /// </summary>
        private void OnPrinterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(IPrinter.ScaleWeight))
                return;

            var printer = ((IPrinter)sender);
            _scaleWeightSimulated = printer.ScaleWeight;
            Logger.Log(LogLevel.Debug, $"received scale weight simulated = {_scaleWeightSimulated}");
          }

        #region Properties

        /// <summary>
        /// In simulation this is a plain flag. Otherwise the getter reports the port's real open
        /// state, and the setter neither opens nor closes the port.
        /// </summary>
        public bool IsConnected
        {
            get
            { 
                return ScaleSimulatedMode ? _isConnectedSimulated : _mSerialPort.IsOpen; 
            } 
            // Raises WithValuePropertyChanged only when the new value differs from the current
            // state: the stored flag in simulation, otherwise the port's IsOpen.
            set
            {
                if (ScaleSimulatedMode)
                {
                    if (value == _isConnectedSimulated)
                        return;

                    _isConnectedSimulated = value;
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(IsConnected), value));
                }
                else
                {
                    if (value == _mSerialPort.IsOpen)
                        return;

                    Logger.Log(LogLevel.Debug, $"_isConnected value change from = {_isConnected}" + $"to = {value}");
                    _isConnected = value;
                    WithValuePropertyChanged?.RaiseEvent(this, new PropertyChangedWithValueEventArgs(nameof(IsConnected), value));
                }
            } 
        }

        public bool IsCableConnected => Helpers.ScaleHelper.IsScaleCableConnected();

        #endregion

        #region public methods

        /// <summary>
        /// Returns true only when the simulated connection or the serial port ends up open; any
        /// exception, such as a failure to open the port, yields false.
        /// </summary>
        public bool Connect()
        {
            try
            {
                // A fresh token source clears an earlier cancellation, for example from Dispose,
                // that would otherwise end every later wait at once.
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = new CancellationTokenSource();
                _currentMessageReceivingState = SerialPortMessageReceivingStates.Idle;
                // A port that is already open is closed first, so the settings below are applied
                // before it reopens.
                if (IsConnected)
                {
                    Logger.Log(LogLevel.Debug, $"----for some reason port already open - IsConnected is: {IsConnected}------");
                    _mSerialPort.Close();
                    Logger.Log(LogLevel.Debug, $"----_mSerialPort.Closed - - IsConnected is: {IsConnected} ------");
                }

                if (ScaleSimulatedMode)
                {
                    Logger.Log(LogLevel.Debug, "InSimulation - connected");
                    // Starts following the printer's ScaleWeight changes; Close removes this
                    // handler.
                    _printer.PropertyChanged += OnPrinterPropertyChanged;
                    IsConnected = true;
                    ScaleChanged.RaiseEvent(this, new ScaleEventArgs(true));
                    return IsConnected;
                }

                // The helper supplies the COM port number, and -1 is its not-found result, as the
                // check below shows.
                var portNum = Helpers.ScaleHelper.ScalePortNumber();
                Logger.Log(LogLevel.Debug, $"---------portNum is {portNum}----------");
                if ((int)portNum != -1) // -1 means could not determine scale port number
                {
                    // 9600 baud, 8 data bits and one stop bit; parity and handshake are left at
                    // the SerialPort defaults.
                    _mSerialPort.BaudRate = 9600;
                    _mSerialPort.DataBits = 8;
                    _mSerialPort.PortName = $"COM{portNum}";
                    _mSerialPort.StopBits = StopBits.One;
                    // Removing the handler before adding it keeps a single subscription when
                    // Connect runs more than once.
                    _mSerialPort.DataReceived -= _mSerialPort_DataReceived;
                    _mSerialPort.DataReceived += _mSerialPort_DataReceived;

                    _mSerialPort.Open();

                    IsConnected = _mSerialPort.IsOpen;
                    ScaleChanged.RaiseEvent(this, new ScaleEventArgs(true));
                    return IsConnected;
                }

                // Reached when no port number was found: the event is still raised, but the method
                // reports failure.
                ScaleChanged.RaiseEvent(this, new ScaleEventArgs(true));
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs on the serial port's event thread. Chunks are gathered into one message until the
        /// gathered text contains CR LF, and only then is the message parsed. In the Idle state
        /// all input is ignored, so only replies to a command sent by SendReceive are handled.
        /// </summary>
        private void _mSerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            lock (_serialPortMessageReceivingLock)
            {
                try
                {
                    // ReadExisting returns whatever text is buffered, which may be part of a
                    // reply, a whole reply or more.
                    var receivedStr = _mSerialPort.ReadExisting();
                    Logger.Log(LogLevel.Debug, "______ answer arrived : "+ receivedStr);

                    // An empty read drops any partly gathered reply by returning to Idle.
                    if (receivedStr == null || receivedStr.Length == 0)
                    {
                        _currentMessageReceivingState = SerialPortMessageReceivingStates.Idle;
                        Logger.Log(LogLevel.Error, "_mSerialPort_DataReceived - received empty message");
                        return;
                    }
                    
                    if (_currentMessageReceivingState == SerialPortMessageReceivingStates.Start)
                    {
                        // A reply must start with S, T or Z. Anything else ends reception, and the
                        // pending SendReceive then waits until timeout or cancellation.
                        if (!IsMessageKnown(receivedStr[0]) )
                        {
                            _currentMessageReceivingState = SerialPortMessageReceivingStates.Idle;
                            return;
                        }
                        
                        // There is no return here: the first chunk falls through to the block
                        // below and is appended to the new message.
                        _currentMessageReceivingState = SerialPortMessageReceivingStates.WaitingForEndMessage;
                        _serialPortMessage = new SerialPortMessage(receivedStr[0]);
                    }

                    if (_currentMessageReceivingState == SerialPortMessageReceivingStates.WaitingForEndMessage && _serialPortMessage != null)
                    {
                        _serialPortMessage.Append(receivedStr);
                        if (_serialPortMessage.IsReady)
                        {
                            var message = _serialPortMessage.Message;
                            ParseCommand(_serialPortMessage.FirstChar, message);
                            // After an in-progress reply the state goes back to Start to wait for the
                            // final reply. Otherwise it goes back to Idle after one full message, so
                            // further input is ignored until the next command sets Start.
                            var inProgress = message.Contains(_tareInProgress) || message.Contains(_resetInProgress) || message.Contains(_readInProgress);
                            _currentMessageReceivingState = inProgress ? SerialPortMessageReceivingStates.Start : SerialPortMessageReceivingStates.Idle;
                        }
                    }
                }
                catch (Exception ex) 
                {
                    _currentMessageReceivingState = SerialPortMessageReceivingStates.Idle;
                    Logger.Log(ex);
                }
            }
        }

        /// <summary>
        /// Accepts the first letters of the read, tare and reset commands; the 'S' case covers both
        /// S and SI replies.
        /// </summary>
        private bool IsMessageKnown(char firstChar)
        {
            bool ret = false;
            switch (firstChar)
            {
                case 'S':
                case 'T':
                case 'Z':
                    ret = true;
                    break;
                default:
                    Logger.Log(LogLevel.Debug, "IsMessageKnown: undefined message");
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Chooses the parser by comparing the first letter with the first character of each
        /// command constant, so S and SI replies both reach ParseReadCommand. Exceptions from a
        /// parser are logged and swallowed.
        /// </summary>
        private void ParseCommand(char firstChar, string message)
        {
            try
            {
                Logger.Log(LogLevel.Debug, "______ Message : " + message);
                Logger.Log(LogLevel.Debug, $"______ First char is : {firstChar}");
                switch (firstChar)
                {
                    case var c when c.Equals(_readCommand[_indexOfCommandChar]):
                        ParseReadCommand(message);
                        break;
                    case var c when c.Equals(_tarringCommand[_indexOfCommandChar]):
                        ParseTareCommand(message);
                        break;
                    case var c when c.Equals(_resetCommand[_indexOfCommandChar]):
                        ParseResetCommand(message);
                        break;
                    default:
                        Logger.Log(LogLevel.Debug, "ParseCommand: undefined message");
                        return;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Except for an in-progress reply or an exception, every path stores a result and sets
        /// _scaleEventReceive, which releases the waiting SendReceive.
        /// </summary>
        private void ParseReadCommand(string scaleOutput)
        {
            Logger.Log(LogLevel.Debug, $"-----------Enter ParseReadCommand-----------");
            // The length is checked on the whole gathered text, so any extra or missing character
            // makes the reply a failure.
            if (scaleOutput.Length != _massFrameLength)
            {
                Logger.Log(LogLevel.Error, $"-----------scaleOutput.Length = {scaleOutput.Length} != {_massFrameLength} -----------");
                _scaleEventArg = new ScaleUpdateEventArgs(false, 0, ScaleCommandType.ReadImmediately, ScaleCommunicationType.SerialPort);
                _scaleEventReceive.Set();
                return;
            }

            // Takes index 16 to the end and trims it, which drops the trailing CR LF and padding
            // before the unit test.
            var unit = scaleOutput.Substring(_unitsStartIndex).Trim();

            Logger.Log(LogLevel.Debug, "-----------scaleOutput contains Units after Trim = " + unit + " -----------");

            // A unit containing "g" marks a weight frame; otherwise the reply is treated as a
            // status, either in progress or failed.
            if (unit.Contains("g"))
            {
                Logger.Log(LogLevel.Debug, $"-----------scaleOutput contains 'g' -----------");

                // For example, if index 5 holds '-' and indexes 6 to 14 trim to "12.50", the
                // reported weight is -12.5.
                var minus = scaleOutput[_signIndex] == '-';
                var weightString = scaleOutput.Substring(_massStartIndex, _massLength).Trim();
                Logger.Log(LogLevel.Debug, "-----------scaleOutput contains WeightString after Trim = " + weightString + " -----------");

                // float.Parse uses the invariant culture. If the parse throws, ParseCommand logs it
                // and the event is never set, so the caller waits until timeout.
                var weight = float.Parse(weightString, CultureInfo.InvariantCulture);
                if (minus)
                {
                    weight *= -1;
                    Logger.Log(LogLevel.Debug, $"-----------scaleOutput contains 'minus' -----------");
                }

                // The second character tells the two read replies apart: 'I' gives ReadImmediately
                // and anything else gives Read. SendReceive rejects a result whose type does not
                // match the command it sent.
                var commandType = scaleOutput[1] == _readImmediatelyCommand[1] ? ScaleCommandType.ReadImmediately : ScaleCommandType.Read;
                if (commandType == ScaleCommandType.ReadImmediately)
                    Logger.Log(LogLevel.Debug, $"-----------scaleOutput contains 'SI' meaning ReadImmediately -----------");

                _scaleEventArg = new ScaleUpdateEventArgs(true, weight, commandType, ScaleCommunicationType.SerialPort);
                _scaleEventReceive.Set();
                    return;
                }

                // "S A" means the scale is still working, so no result is stored and the receive
                // handler returns to Start for the next reply. Any other non-weight reply is
                // stored as a failure tagged ReadImmediately.
                if (!scaleOutput.Contains(_readInProgress))
                {
                    Logger.Log(LogLevel.Error, $"-----------scaleOutput - FAILED -----------");
                    _scaleEventArg = new ScaleUpdateEventArgs(false, 0, ScaleCommandType.ReadImmediately, ScaleCommunicationType.SerialPort);
                    _scaleEventReceive.Set();
                }
        }

        /// <summary>
        /// "T D" reports success with weight 0, "T A" leaves the wait running for the next reply,
        /// and any other text reports failure.
        /// </summary>
        private void ParseTareCommand(string scaleOutput)
        {
            Logger.Log(LogLevel.Debug, $"-----------Enter ParseTareCommand-----------");

            if (scaleOutput.Contains(_tareCommandSucceeded))
            {
                Logger.Log(LogLevel.Debug, $"-----------scaleOutput contains T D-----------");

                _scaleEventArg = new ScaleUpdateEventArgs(true, 0, ScaleCommandType.Tare, ScaleCommunicationType.SerialPort);
                _scaleEventReceive.Set();
                    return;
                }

                if (!scaleOutput.Contains(_tareInProgress))
                {
                    _scaleEventArg = new ScaleUpdateEventArgs(false, 0, ScaleCommandType.Tare, ScaleCommunicationType.SerialPort);
                    _scaleEventReceive.Set();
                }
        }

        /// <summary>
        /// Same scheme as ParseTareCommand, with "Z D" for success and "Z A" for in progress.
        /// </summary>
        private void ParseResetCommand(string scaleOutput)
        {
            Logger.Log(LogLevel.Debug, $"-----------Enter ParseResetCommand-----------");

            if (scaleOutput.Contains(_resetCommandSucceeded))
            {
                Logger.Log(LogLevel.Debug, $"-----------scaleOutput contains Z D-----------");

                _scaleEventArg = new ScaleUpdateEventArgs(true, 0, ScaleCommandType.Reset, ScaleCommunicationType.SerialPort);
                _scaleEventReceive.Set();
                    return;
                }

                if (!scaleOutput.Contains(_resetInProgress))
                {
                    _scaleEventArg = new ScaleUpdateEventArgs(false, 0, ScaleCommandType.Reset, ScaleCommunicationType.SerialPort);
                    _scaleEventReceive.Set();
                }
        }

        /// <summary>
        /// Does nothing when not connected. In serial mode the handler is removed before the port
        /// is closed and disposed, so no reply is parsed afterwards.
        /// </summary>
        public void Close()
        {
            if (!IsConnected) 
                return;

            if (ScaleSimulatedMode)
            {
                _printer.PropertyChanged -= OnPrinterPropertyChanged;
                Logger.Log(LogLevel.Debug, "InSimulation - disconnected");
                IsConnected = false;
                ScaleChanged.RaiseEvent(this, new ScaleEventArgs(false));
            }
            else
            {
                _mSerialPort.DataReceived -= _mSerialPort_DataReceived;
                _mSerialPort.Close();
                _mSerialPort.Dispose();

                IsConnected = _mSerialPort.IsOpen;
                ScaleChanged.RaiseEvent(this, new ScaleEventArgs(false));
            }
        }

        /// <summary>
        /// Spread of the samples, maximum minus minimum; for example {10.0, 10.2, 10.1} gives 0.2.
        /// The array must not be empty.
        /// </summary>
        private float Delta(float[] values)
        {
            Logger.Log(LogLevel.Debug, $"-----------Delta is : {Math.Abs(values.Max() - values.Min())}---------");
            return Math.Abs(values.Max() - values.Min());
        }
        
        /// <summary>
        /// Only the absolute spread is compared with _stabilizationParameter; the ratio and the
        /// divided value in the log play no part in the result.
        /// </summary>
        private bool SamplesValid(float[] values)
        {
            Logger.Log(LogLevel.Debug, $"-----------delta is : {Delta(values)} " +
                                       $"values.Average is: {values.Average()} " +
                                       $"_stabilizationParameter is: {_stabilizationParameter/100}, " +
                                       $"Delta(values) / values.Average() is : {Delta(values) / values.Average()}---------");

            return Delta(values) < _stabilizationParameter ;
        }

        /// <summary>
        /// Keeps sending read-immediately until _numOfSamples replies succeed, waiting
        /// _readImmediatelyInterval milliseconds between attempts. Returns true with the average
        /// only when that one full set is stable or averages exactly zero; weight is left unchanged
        /// on every false return.
        /// </summary>
        public bool ReadFromScale(ref float weight)
        {
            Logger.Log(LogLevel.Debug, $"-----------Read ReadFromScale----------");

            // Each successful reply lands in the next free slot; failed attempts do not advance
            // samplesCounter.
            var weightsArray = new float[_numOfSamples];
            var samplesCounter = 0;

            // For example, with _numOfSamples 3 and _maxSamples 10, up to seven attempts may fail
            // before three succeed. Once the array is full, the loop condition ends the loop, so
            // an unstable set is not retried and the method returns false.
            for (var i = 0; i < _maxSamples && samplesCounter < _numOfSamples; ++i)
            {
                // Checked before each attempt, so Dispose stops the loop between samples.
                if (_cancellationTokenSource != null && _cancellationTokenSource.IsCancellationRequested)
                {
                    Logger.Log(LogLevel.Debug, "------- Cancel was performed. Stop. ----------");
                    return false;
                }

                Logger.Log(LogLevel.Debug, $"-------i = {i}---Read ReadFromScale----------");

                // The array slot is passed by reference, and SendReceive writes it only on a
                // successful read.
                var ok = SendReceive(_readImmediatelyCommand + _endCommand, ScaleCommandType.ReadImmediately, ref weightsArray[samplesCounter]);
                if (!ok)
                {
                    // A closed connection ends sampling at once instead of retrying.
                    if(!IsConnected)
                        break;
                    try
                    {
                        // The delay takes the token, so cancellation interrupts it; Wait wraps the
                        // resulting TaskCanceledException in an AggregateException, handled below.
                        Task.Delay(TimeSpan.FromMilliseconds(_readImmediatelyInterval), _cancellationTokenSource.Token).Wait();
                    }
                    catch (AggregateException exceptions)
                    {
                        if (exceptions.InnerExceptions.Any(e => e is TaskCanceledException))
                        {
                            Logger.Log(LogLevel.Debug, "Task cancelled exception detected");
                            Logger.Log(LogLevel.Debug, "------- Cancel was performed. Stop. ----------");
                            return false;
                        }

                        Logger.Log(LogLevel.Debug, "AggregateException detected (not cancelled exception)");
                        Logger.Log(exceptions);

                        Logger.Log(LogLevel.Debug, "------- Stop due to exception. ----------");
                        return false;
                    }
                    catch(Exception ex)
                    {
                        Logger.Log(LogLevel.Debug, "Exception detected");
                        Logger.Log(ex);

                        Logger.Log(LogLevel.Debug, "------- Stop due to exception. ----------");
                        return false;
                    }

                    continue;
                }
                ++samplesCounter;

                // For example, with a stabilization value of 0.5, samples {10.0, 10.2, 10.1} have
                // a spread of 0.2, so weight becomes 10.1. A set averaging exactly zero is
                // accepted whatever its spread.
                if (samplesCounter == _numOfSamples && (SamplesValid(weightsArray) || weightsArray.Average().Equals(0)))
                {
                    Logger.Log(LogLevel.Debug, "-------SamplesValid----------");
                    weight = weightsArray.Average();
                    Logger.Log(LogLevel.Debug, $"-------Average is: {weightsArray.Average()}----------");
                    return true;
                }

                // When a full set was not accepted, this delay still runs once more before the
                // loop exits.
                try
                {
                    Task.Delay(TimeSpan.FromMilliseconds(_readImmediatelyInterval), _cancellationTokenSource.Token).Wait();
                }
                catch(AggregateException exceptions)
                {
                    if (exceptions.InnerExceptions.Any(e => e is TaskCanceledException))
                    {
                        Logger.Log(LogLevel.Debug, "Task cancelled exception detected");
                        Logger.Log(LogLevel.Debug, "------- Cancel was performed. Stop. ----------");
                        return false;
                    }

                    Logger.Log(LogLevel.Debug, "AggregateException detected (not cancelled exception)");
                    Logger.Log(exceptions);

                    Logger.Log(LogLevel.Debug, "------- Stop due to exception. ----------");
                    return false;
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Debug, "Exception detected");
                    Logger.Log(ex);

                    Logger.Log(LogLevel.Debug, "------- Stop due to exception. ----------");
                    return false;
                }
            }

            // Reached when attempts ran out, the full set was unstable, or the connection dropped.
            Logger.Log(LogLevel.Debug, $"-----------Read Immediately from scale, until stable result----------");
            return false;
        }

        /// <summary>
        /// One reading with no averaging or stability check.
        /// </summary>
        public bool ReadImmediatelyFromScale(ref float weight)
        {
            Logger.Log(LogLevel.Debug, $"-----------Read immediately in Scale-----------");
            return IsConnected && SendReceive(_readImmediatelyCommand + _endCommand, ScaleCommandType.ReadImmediately, ref weight);
        }

        public bool ResetScale()
        {
            // Tare and reset replies carry no weight, so this dummy value is never written.
            var weight = float.NaN;
            return IsConnected &&
                   SendReceive(_resetCommand + _endCommand, ScaleCommandType.Reset, ref weight);
        }

        public bool TareScale()
        {
            var weight = float.NaN;
            return IsConnected &&
                    SendReceive(_tarringCommand + _endCommand, ScaleCommandType.Tare, ref weight);
        }

        #endregion


        #region private methods


        /// <summary>
        /// Used for comunicartion with the scale.
        /// 
        /// <para>
        /// The return value represents the command sending success - not the command had worked
        /// or not. The result of the command has to be taked from the 
        /// <see cref="ScaleUpdateEventArgs"/>. More over, the method needs
        /// the value of the return of the scale due to the SerialPort data receive handler's
        /// running thread. 
        /// 
        /// The couple of scale-command-events and this method return value arrive when
        /// the scale response to the command.
        /// </para>
        /// </summary>
        /// <param name="command"></param>
        /// <param name="commandType"></param>
        /// <param name="data">The value that is returned form the scale through scale-command-events.</param>
        /// <returns> Represents the command sending success value.</returns>
        private bool SendReceive(string command, ScaleCommandType commandType, ref float data)
        {
            Logger.Log(LogLevel.Debug, "-----------SendReceive - command is :" + command + "-----------");

            // Simulation answers at once from SimulateScaleEventArgs, with no port traffic or
            // wait, but still under _scaleLock.
            if ( ScaleSimulatedMode )
            {
                lock (_scaleLock)
                {
                SimulateScaleEventArgs(commandType);
                Logger.Log(LogLevel.Debug, $"-----------commandType :{commandType} Command event: {_scaleEventArg.CommandType} Communication event:{_scaleEventArg.CommunicationType} Succeeded:{_scaleEventArg.Succeeded} Weight: {_scaleEventArg.Weight}-----------");
                if (commandType == _scaleEventArg.CommandType && _scaleEventArg.Succeeded)
                        {
                            if (commandType == ScaleCommandType.ReadImmediately || commandType == ScaleCommandType.Read)
                            {
                                data = _scaleEventArg.Weight;
                                Logger.Log(LogLevel.Debug, $"-----------data = {data}-----------");
                            }

                            return true;
                        }
                        return false;
                    }
            }
            else
            {
                lock (_scaleLock)
                {
                    try
                    {
                        if (IsConnected)
                        {
                            // Start is set before writing, so a reply that arrives on the port
                            // thread right after the write is not ignored as Idle input.
                            _currentMessageReceivingState = SerialPortMessageReceivingStates.Start;
                            _mSerialPort.Write(command);
                            Logger.Log(LogLevel.Debug, "-----------command: " + command + " Sent -----------");

                            // Index 0 is the reply event, 1 is cancellation, and WaitTimeout means
                            // no final reply came within _scaleTimeout.
                            int waitIndex = WaitHandle.WaitAny(new WaitHandle[] { _scaleEventReceive, _cancellationTokenSource.Token.WaitHandle },
                                                               _scaleTimeout);
                            // Returning to Idle makes late or extra replies be ignored, and
                            // resetting the event readies it for the next command. Both happen
                            // under the receive lock, so a parser cannot run between them.
                            lock (_serialPortMessageReceivingLock)
                            {
                                _currentMessageReceivingState = SerialPortMessageReceivingStates.Idle;
                                _scaleEventReceive.Reset();
                            }

                            if (waitIndex == 1)
                            {
                                Logger.Log(LogLevel.Debug, $"-----------commandType :{commandType} - The wait operation was canceled. -----------");
                                return false;
                            }
                            else if (waitIndex == WaitHandle.WaitTimeout)
                            {
                                Logger.Log(LogLevel.Error, $"-----------commandType :{commandType} - Read Timeout! -----------");
                                return false;
                            }

                            Logger.Log(LogLevel.Debug, $"-----------commandType :{commandType} Command event: {_scaleEventArg.CommandType} Communication event:{_scaleEventArg.CommunicationType} Succeeded:{_scaleEventArg.Succeeded} Weight: {_scaleEventArg.Weight}-----------");

                            // The stored result must come from this command type and report
                            // success; data is written only for the two read types.
                            if (commandType == _scaleEventArg.CommandType && _scaleEventArg.Succeeded)
                            {
                                if (commandType == ScaleCommandType.ReadImmediately || commandType == ScaleCommandType.Read)
                                {
                                    data = _scaleEventArg.Weight;
                                    Logger.Log(LogLevel.Debug, $"-----------data = {data}-----------");
                                }

                            return true;
                        }
                        }

                        return false;
                    }
                    catch (Exception ex)
                    {
                        // A write failure, for example on a closed port, leaves the receive state
                        // Idle and reports false.
                        _currentMessageReceivingState = SerialPortMessageReceivingStates.Idle;
                        Logger.Log(ex);

                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Every simulated command succeeds: reads return the last weight from the printer, and
        /// tare or reset return 0 without changing that weight.
        /// </summary>
        private void SimulateScaleEventArgs(ScaleCommandType commandType)
        {
            switch (commandType)
            {
                case ScaleCommandType.Read:
                    _scaleEventArg = new ScaleUpdateEventArgs(true, _scaleWeightSimulated, ScaleCommandType.Read, ScaleCommunicationType.SerialPort);
                    break;
                case ScaleCommandType.Tare:
                    _scaleEventArg = new ScaleUpdateEventArgs(true, 0, ScaleCommandType.Tare, ScaleCommunicationType.SerialPort);
                    break;
                case ScaleCommandType.Reset:
                    _scaleEventArg = new ScaleUpdateEventArgs(true, 0, ScaleCommandType.Reset, ScaleCommunicationType.SerialPort);
                    break;
                case ScaleCommandType.ReadImmediately:
                    _scaleEventArg = new ScaleUpdateEventArgs(true, _scaleWeightSimulated, ScaleCommandType.ReadImmediately, ScaleCommunicationType.SerialPort);
                    break;
            }
        }


        #endregion

        public void Dispose()
        {
            Logger.Log(LogLevel.Debug, "Dispose");
            
            // Cancelling first wakes a thread blocked in SendReceive or in a ReadFromScale delay
            // before the connection closes.
            _cancellationTokenSource.Cancel();
            Close();
        }
    }
}

/*
 * Lets a user build a timed script of simulated errors and replay it as asynchronous error
 * messages posted to the print manager. The errors come from the printer adapter's error table,
 * sorted by description. The view selects an error by its description, and AddCommand appends it
 * to ErrorScript one second after the previous entry. RunErrorScript merges entries that share a
 * fire interval into one JSON message per interval. A background task then waits out each
 * interval, posts the message and, for firmware codes, sets the simulated main board to Idle or
 * Error. SetMainBoard must be called before a script containing firmware errors runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.CommandClient.Interfaces;
using Common.Hardware;
using Common.Services.Errors;
using Common.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.Simulation
{
    public class ErrorSimulatorViewModel : DisposableModelBase
    {
        private readonly IPrinterAdapter _printerAdapter;
        private readonly IPrintManagerAdapter _printManagerAdapter;
        private ISimulatedMainBoardDeviceAdapter _simulatedMainBoardAdapter;
        private Error _selectedError;
        private IList<Error> _errors;
        private System.Collections.ObjectModel.ObservableCollection<ErrorElement> _errorScript;
        private ErrorElement _selectedErrorElement;
        private IDelegateCommand _addCommand;
        private IDelegateCommand _deleteCommand;
        private const uint SoftwareMask = 0x09_00_00_00;
        private const uint PriorityMask = 0xF0_00_00_00;
        /// <summary>
        /// Written into each generated error's times_thrown field; it starts at 1, grows by one per
        /// error across every run and is never reset.
        /// </summary>
        private int _timesThrown;
        private readonly DateTime _startDateTime;

        public ErrorSimulatorViewModel(IPrinterAdapter printerAdapter, IPrintManagerAdapter printManagerAdapter)
        {
            if (printerAdapter == null) throw new ArgumentNullException(nameof(printerAdapter));
            _printerAdapter = printerAdapter;
            _printManagerAdapter = printManagerAdapter;
            // LoadErrorTable reads _printerAdapter, so it must run after that field is assigned;
            // the list is loaded only once, here.
            LoadErrorTable();
            _errorScript = new System.Collections.ObjectModel.ObservableCollection<ErrorElement>();
            _timesThrown = 1;
            _startDateTime = DateTime.Now;
        }

        public ICommand AddCommand
        {
            get => _addCommand ?? (_addCommand = new DelegateCommand(Add));
        }

        public ICommand DeleteCommand
        {
            get => _deleteCommand ?? (_deleteCommand = new DelegateCommand(Delete));
        }

        public bool CanSendError
        {
            get => _selectedError != null;
        }

        public IList<string> ErrorsForDisplay
        {
            get { return _errors.Select(error => error.Description).ToList(); }
        }

        public string SelectedErrorForDisplay
        {
            get { return _selectedError?.Description; }
            set
            {
                // Matching is by description text. If two errors share a description, the first in
                // sorted order wins. Text with no match sets the selection to null, which makes
                // CanSendError false.
                _selectedError = _errors.FirstOrDefault(error => string.Equals(error.Description, value));
                NotifyPropertyChanged();
                NotifyPropertyChanged(nameof(CanSendError));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<ErrorElement> ErrorScript
        {
            get { return _errorScript; }
            set
            {
                _errorScript = value;
                NotifyPropertyChanged();
            }
        }

        public ErrorElement SelectedErrorElement
        {
            get => _selectedErrorElement;
            set
            {
                _selectedErrorElement = value;
                NotifyPropertyChanged();
            }
        }

        public void RunErrorScript()
        {
            PostErrorMessage();
        }
        public void SetMainBoard(ISimulatedMainBoardDeviceAdapter mainBoardAdapter)
        {
            _simulatedMainBoardAdapter = mainBoardAdapter;
        }

        private void PostErrorMessage()
        {
            RunScript();
        }

        private void RunScript()
        {
            // An empty script posts nothing, which also keeps script.First() below from throwing.
            if (!ErrorScript.Any()) return;


            List<Tuple<string, TimeSpan, uint>> script = new List<Tuple<string, TimeSpan, uint>>();
            foreach (ErrorElement item in ErrorScript)
            {
                // Gathers every entry that shares this entry's interval so they go out in one
                // message; for example, entries at 0, 0 and 1000 ms become two steps, the first
                // carrying two errors.
                List<Error> errors = ErrorScript.Where((i) => i.FireInterval == item.FireInterval).Select(i => i.Error).ToList();
                // Only the first entry seen for each interval creates a step. Its code (Item3) is
                // that entry's code alone, and it alone decides the main-board status change for
                // the whole step.
                Tuple<string, TimeSpan, uint> step = script.FirstOrDefault((i) => i.Item2 == item.FireInterval);
                if (step == null)
                {
                    // The message text, including its timestamp, is built here before any waiting,
                    // not at the moment it is posted.
                    script.Add(new Tuple<string, TimeSpan, uint>(CreateMessageJsonString(errors, item.FireInterval), item.FireInterval, item.Error.Code));
                }
            }

            // Runs on a background task, so RunErrorScript returns before any message is posted.
            Task.Factory.StartNew(() =>
            {
                TimeSpan totalTime = script.First().Item2;
                int errorCount = 0;
                foreach (Tuple<string, TimeSpan, uint> tuple in script)
                {
                    // Delays are relative to the previous step's interval, e.g. steps at 0, 1000 and
                    // 2000 ms wait 0, 1000 and 1000 ms.
                    TimeSpan delay = tuple.Item2 - totalTime;

                    // Tuples compare by value and steps have distinct intervals, so only the first
                    // step matches; its wait equals its own interval, and a first step at 0 ms
                    // posts at once. Steps keep ErrorScript order, so intervals must ascend: an
                    // earlier interval gives a negative delay, which Task.Delay rejects unless it
                    // is exactly -1 ms.
                    if (tuple.Equals(script.First()))
                        delay = totalTime;
                    totalTime = tuple.Item2;

                    Task.Delay(delay).Wait();
                    _printManagerAdapter.Post(tuple.Item1);

                    // The status follow-up happens only while the printer reports one of these
                    // five states; in any other state the message is posted and the main board is
                    // left unchanged.
                    if ((_printerAdapter.Status == PrinterStatus.Initializing ||
                             _printerAdapter.Status == PrinterStatus.Ready ||
                             _printerAdapter.Status == PrinterStatus.Busy ||
                             _printerAdapter.Status == PrinterStatus.Reset) || 
                             _printerAdapter.Status == PrinterStatus.Idle)
                    {
                        //check code to see if it is firmware or software, and restartable/unrestartable/fatal
                        // firmware message, return to idle again if restartable
                        uint code = tuple.Item3;

                        if (ErrorEvaluator.IsFirmwareError(code))
                        {
                            // If SetMainBoard was never called, a firmware code ends the task here
                            // and no later step is posted.
                            if (_simulatedMainBoardAdapter == null) throw new ArgumentNullException(nameof(_simulatedMainBoardAdapter));
                            // errorCount counts firmware steps only, so the extra 500 ms wait
                            // happens just once per run, before the first firmware status change.
                            if (errorCount++ == 0)
                                Task.Delay(500).Wait(); // Give some time for an Error Event to take place

                            // A restartable code returns the board to Idle unless the printer is
                            // in Reset; in Reset, the else-if test is tried instead.
                            if (ErrorEvaluator.IsRestartable(code) && _printerAdapter.Status != PrinterStatus.Reset)
                            {
                                _simulatedMainBoardAdapter.SetStatus(PrinterStatus.Idle);
                            }
                            else if (ErrorEvaluator.IsNotRestartable(code) || ErrorEvaluator.IsFatal(code)) 
                            {
                                Logger.Log(LogLevel.Debug, "Generating simulated PrinterStatus.Error");
                                _simulatedMainBoardAdapter.SetStatus(PrinterStatus.Error);
                            }
                        }
                    }
                }
            });
        }

        private string CreateMessageJsonString(IList<Error> errors, TimeSpan timeInterval)
        {
            JObject root = new JObject
            {
                ["resource"] = "error_handler",
                ["action"] = "get_active",
                ["method"] = "ASYNC"
            };

            JObject response = new JObject();
            JArray errorList = new JArray();

            // Milliseconds since construction plus the step's interval; for example, a message
            // built 5 s after construction for a 2000 ms step gets 7000. Every error in one
            // message shares this value.
            int msTimestamp = (int) ((DateTime.Now - _startDateTime + timeInterval).TotalMilliseconds);
            foreach (Error error in errors)
            {
                JObject errorItem = new JObject
                {
                    ["code"] = error.Code,
                    ["desc"] = error.Description,
                    ["level"] = 0x20,
                    ["times_thrown"] = _timesThrown++,
                    ["file"] = "../src/solvato/hw/devices/devices.c",
                    ["function"] = "_devices_thread_entry",
                    ["line"] = 430,
                    ["extra_info"] = "",
                    ["timestamp"] = msTimestamp,
                    ["cleared"] = false
                };
                errorList.Add(errorItem);
            }
            response["errors"] = errorList;

            root["response"] = response;

            return root.ToString(Formatting.None);
        }

        private void LoadErrorTable()
        {
            List<Error> errors = new List<Error>();

            // A null table leaves the list empty, so the view offers no errors and Add does
            // nothing.
            if (_printerAdapter.ErrorTable != null)
            {
                errors.AddRange(_printerAdapter.ErrorTable.Select(item => item.Value));
            }

            // Sorts by description with null descriptions first; non-null strings are ordered by
            // String.CompareTo, which uses the current culture.
            errors.Sort(delegate(Error x, Error y)
            {
                if (x.Description == null && y.Description == null) return 0;
                else if (x.Description == null) return -1;
                else if (y.Description == null) return 1;
                else return x.Description.CompareTo(y.Description);
            });

            _errors = errors;
        }

        private void Add()
        {
            if (_selectedError != null)
            {
                // The first entry fires at 0 ms and each later one 1000 ms after the current last
                // entry, so three adds give 0, 1000 and 2000. Deleting the last entry lets the
                // next add reuse its offset.
                TimeSpan interval = TimeSpan.FromMilliseconds(0);
                if (ErrorScript.Any())
                {
                    interval = ErrorScript.Last().FireInterval + TimeSpan.FromMilliseconds(1000);
                }
                ErrorScript.Add(new ErrorElement(_selectedError, interval));
            }
        }

        private void Delete()
        {
            if (_selectedErrorElement != null)
            {
                ErrorScript.Remove(_selectedErrorElement);
            }
        }

        private bool IsRestartable(uint code = 0)
        {
            uint errorPriority = code & PriorityMask;
            return errorPriority == 0x40_00_00_00 ||
                   errorPriority == 0x50_00_00_00 ||
                   errorPriority == 0x60_00_00_00;
        }

        private bool IsNotRestartable(uint code = 0)
        {
            uint errorPriority = code & PriorityMask;
            return errorPriority == 0x10_00_00_00 ||
                   errorPriority == 0x20_00_00_00 ||
                   errorPriority == 0x30_00_00_00;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                
            }
        }

        public class ErrorElement
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public ErrorElement(Error error, TimeSpan interval)
            {
                Error = error;
                FireInterval = interval;
                // error must not be null, because its ShortName is read here; a null ShortName
                // falls back to a snake-case form of the description.
                Name = Error.ShortName ?? SnakeCaseConverter.StringToSnakeCase(Error.Description);
            }

            public string Name { get; }
            public Error Error { get; set; }
            public TimeSpan FireInterval { get; set; }
        }
    }
}

/*
 * Read-only log view that appends entries to an embedded text editor, trims the oldest lines to
 * stay within a line limit, and offers Clear, Copy, Select All and Save As as lazily created
 * commands. Appends and the user actions share one lock around the editor. Scrolling to the newest
 * entry is debounced through a one-shot timer whose Elapsed handler marshals the scroll to the UI
 * thread. A flag that appending sets and Clear resets decides whether Clear, Select All and Save
 * As can run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyclone.UserInterface.Interfaces.Controls;
using Microsoft.Win32;
using Jaldetia.Common.Utilities.Events;
using Jaldetia.Common.Utilities.MVVM;
using Jaldetia.Common.Utilities.Wrappers;
using Timer = System.Timers.Timer;

namespace Cyclone.UserInterface.Controls
{
    public partial class LoggingControl : UserControl, ILoggingControl, IDisposable
    {
        /// <summary>
        /// Quiet period, in milliseconds, before the deferred scroll to the end runs. Each append
        /// made while the view is at the bottom restarts it.
        /// </summary>
        private const int ScrollThrottleIntervalMs = 1000;

        /// <summary>
        /// Guards the editor's text and selection across AppendText, Clear, SelectAll and Copy.
        /// </summary>
        private readonly object _padLock;
        private readonly IFileSystem _fileSystem;
        private readonly int _maxLines;
        /// <summary>
        /// Starts false, so Clear, Select All and Save As stay disabled until the first non-blank
        /// append. Clear sets it back to false.
        /// </summary>
        private bool _canSelectAndClearAndSave;
        private IDelegateCommand _clearCommand;
        private IDelegateCommand _copyCommand;
        private IDelegateCommand _saveAsCommand;
        private IDelegateCommand _selectAllCommand;
        private Timer _scrollThrottleTimer;

        public LoggingControl(IFileSystem fileSystem, int maxLines)
        {
            if (fileSystem == null)
                throw new ArgumentNullException(nameof(fileSystem));

            if (maxLines <= 0)
                throw new ArgumentOutOfRangeException(nameof(maxLines));

            InitializeComponent();

            _fileSystem = fileSystem;
            _maxLines = maxLines;
            _padLock = new object();

            // The user cannot type into the log, and an undo limit of zero keeps no history of the
            // constant appends and trims.
            TextEditor.IsReadOnly = true;
            TextEditor.Document.UndoStack.SizeLimit = 0;

            TextEditor.ContextMenuOpening += OnContextMenuOpening;

            // Starts enabled, so it fires once, one second after construction. After that it fires
            // only when ResetScrollTimer starts it again.
            _scrollThrottleTimer = new Timer(ScrollThrottleIntervalMs)
            {
                Enabled = true,
                AutoReset = false
            };
            _scrollThrottleTimer.Elapsed += OnScrollThrottleTimerElapsed;
        }

        public event EventHandler<EventArgs> TextChanged;

        /// <summary>
        /// Commands are created on first access, which is why UpdateCanSelectAndClear uses
        /// null-conditional calls on them.
        /// </summary>
        public ICommand ClearCommand =>
            _clearCommand ?? (_clearCommand = new DelegateCommand(Clear, CanSelectAndClearAndSave));

        public ICommand CopyCommand =>
            _copyCommand ?? (_copyCommand = new DelegateCommand(Copy, CanCopy));

        public ICommand SelectAllCommand =>
            _selectAllCommand ?? (_selectAllCommand = new DelegateCommand(SelectAll, CanSelectAndClearAndSave));

        public ICommand SaveAsCommand =>
            _saveAsCommand ?? (_saveAsCommand = new DelegateCommand(SaveAs, CanSelectAndClearAndSave));

        public string Text => TextEditor.Text;

        public void AppendText(string text)
        {
            // Null, empty or whitespace-only entries are dropped without raising TextChanged.
            if (string.IsNullOrWhiteSpace(text))
                return;

            lock (_padLock)
            {
                // Removes whole first lines, delimiter included, until at most maxLines minus one
                // remain, which leaves room for the new entry. For example, with maxLines 3 and 5
                // lines present, three lines are removed. The length check ends the loop once the
                // document is empty.
                while (TextEditor.LineCount > _maxLines - 1 && TextEditor.Document.TextLength > 0)
                {
                    var lineLength = TextEditor.Document.Lines[0].TotalLength;
                    TextEditor.Document.Remove(0, lineLength);
                }

                // Each entry ends with a carriage return, so the next one starts on its own line.
                TextEditor.AppendText(text + "\r");

                // Only scroll to end if the view is already at the bottom
                var shouldScrollToBottom = TextEditor.VerticalOffset + TextEditor.ViewportHeight >= TextEditor.ExtentHeight;
                // The timer is restarted rather than scrolling at once, so a burst of appends
                // yields a single scroll one second after the last one.
                if (shouldScrollToBottom)
                {
                    ResetScrollTimer();
                }
                
                // Any accepted entry enables the selection, clear and save commands and refreshes
                // the state of every created command.
                UpdateCanSelectAndClear(true);
            }

            // Raised after the lock is released, so handlers run without holding it.
            TextChanged.RaiseEvent(this, EventArgs.Empty);
        }

        private void SelectAll()
        {
            lock (_padLock)
            {
                TextEditor.SelectAll();
            }
        }

        private void SaveAs()
        {
            var fileDialog = new SaveFileDialog { Filter = @"Text Files(*.txt)|*.txt|All(*.*)|*" };
            // ShowDialog returns a nullable bool, and only an explicit true leads to a write.
            if (fileDialog.ShowDialog() == true)
            {
                _fileSystem.FileWriteAllText(fileDialog.FileName, TextEditor.Text);
            }
        }

        private void Clear()
        {
            lock (_padLock)
            {
                TextEditor.Clear();
                UpdateCanSelectAndClear(false);
            }
        }

        /// <summary>
        /// Stores the flag and asks each created command to re-query CanExecute. Copy is included
        /// even though its state depends on the selection.
        /// </summary>
        private void UpdateCanSelectAndClear(bool value)
        {
            _canSelectAndClearAndSave = value;

            _clearCommand?.RaiseCanExecuteChanged();
            _selectAllCommand?.RaiseCanExecuteChanged();
            _copyCommand?.RaiseCanExecuteChanged();
            _saveAsCommand?.RaiseCanExecuteChanged();
        }

        private bool CanSelectAndClearAndSave(object obj)
        {
            return _canSelectAndClearAndSave;
        }

        private void Copy()
        {
            lock (_padLock)
            {
                TextEditor.Copy();
            }
        }

        /// <summary>
        /// Read live from the selection. The button state updates only when UpdateCanSelectAndClear
        /// runs or the context menu opens.
        /// </summary>
        private bool CanCopy(object obj)
        {
            return TextEditor.SelectionLength > 0;
        }

        /// <summary>
        /// Selection changes raise nothing here, so Copy's enabled state is refreshed just before
        /// the menu shows.
        /// </summary>
        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            _copyCommand?.RaiseCanExecuteChanged();
        }

        private void ResetScrollTimer()
        {
            _scrollThrottleTimer.Stop();
            _scrollThrottleTimer.Start();
        }

        /// <summary>
        /// Elapsed runs on a worker thread, so the scroll is queued to the dispatcher without
        /// waiting for it to finish.
        /// </summary>
        private void OnScrollThrottleTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Use Dispatcher to scroll on UI thread
            Dispatcher.BeginInvoke(new Action(() => TextEditor.ScrollToEnd()));
        }

        /// <summary>
        /// Detaches the handler, stops and disposes the timer, then clears the field so a second
        /// call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_scrollThrottleTimer != null)
            {
                _scrollThrottleTimer.Elapsed -= OnScrollThrottleTimerElapsed;
                _scrollThrottleTimer.Enabled = false;
                _scrollThrottleTimer.Dispose();
                _scrollThrottleTimer = null;
            }
        }
    }
}

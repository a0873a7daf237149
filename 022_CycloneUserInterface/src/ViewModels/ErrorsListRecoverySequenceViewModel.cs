/*
 * Turns a list of operation configurations into rows of alert data for display and CSV export. The
 * constructor runs InitializeTable once. It adds one row for each selected error of each
 * operation, then a blank separator row, and takes the full error catalogue from the first
 * non-null operation. Catalogue alerts whose code appears in no selected row form a second list.
 * Three commands each open a save dialog and write one of three CSV files: the selected rows, the
 * full catalogue, or a merged matrix of alerts against application states.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Services;
using Cyclone.UserInterface.Helpers.Extensions;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.ViewModels.OperationSequence;
using Jaldetia.Common.Utilities.MVVM;
using System.Windows.Input;
using System.Windows.Forms;

namespace Cyclone.UserInterface.ViewModels
{
    public class ErrorsListRecoverySequenceViewModel : ModelBase
    {
        /// <summary>
        /// Builds list of alerts with all possible recoveries
        /// </summary>

        #region Private members

        // commands
        private DelegateCommand _saveToCsvCommand;
        private DelegateCommand _saveAllAlertsToCsvCommand;
        private DelegateCommand _saveAlertsAndRecoveriesToCsvCommand;

        /// <summary>
        /// Set once by the constructor and read only by InitializeTable.
        /// </summary>
        private List<IErrorRecoverySequenceViewModel> OperationConfigurationList { get; set; }


        #endregion

        #region Properties

        // Alerts used in operations with allowable recoveries
        public IList<ErrorDataInfo> ErrorsSelectedList { get; set; }
        /// <summary>
        /// Holds every error code of the first non-null operation, selected or not, with Name and
        /// States left empty. SaveAllAlertsToCsv exports this list.
        /// </summary>
        private IList<ErrorDataInfo> AllAlertsList { get; set; }
        /// <summary>
        /// Holds the AllAlertsList entries whose Code matches no row in ErrorsSelectedList. They
        /// join the matrix export with empty States, so every state cell for them is "!!!".
        /// </summary>
        private IList<ErrorDataInfo> NotHandledAertsList { get; set; }

        /// <summary>
        /// Total is the error-code count of the last non-null operation. Used is the row count of
        /// ErrorsSelectedList, which includes one blank separator row per non-null operation.
        /// Example: two operations with 3 and 2 selected errors give Used "7".
        /// </summary>
        public string Total { get; set; }
        public string Used { get; set; }


        public ICommand SaveToCsvCommand
        {
            // Each command is created on first read and then reused, so every binding gets the
            // same instance.
            get { return _saveToCsvCommand ?? (_saveToCsvCommand = new DelegateCommand(SaveToCsv)); }
        }

        public ICommand SaveAllToCsvCommand
        {
            get { return _saveAllAlertsToCsvCommand ?? (_saveAllAlertsToCsvCommand = new DelegateCommand(SaveAllAlertsToCsv)); }
        }

        public ICommand SaveAlertsAndRecoveriesToCsvCommand
        {
            get { return _saveAlertsAndRecoveriesToCsvCommand ?? (_saveAlertsAndRecoveriesToCsvCommand = new DelegateCommand(SaveAlertsAndRecoveriesToCsv)); }
        }

        #endregion


        /// <summary>
        /// Constructor for Errors list Selected in Operation Configuration file with Recoveries for subsystems
        /// </summary>
        /// <param name="operationConfigurationList"></param>

        public ErrorsListRecoverySequenceViewModel(List<IErrorRecoverySequenceViewModel> operationConfigurationList)
        {
            // A null list is rejected before any field is set. Null entries inside the list are
            // allowed and InitializeTable skips them.
            if (operationConfigurationList == null)
                throw new ArgumentException("operationConfigurationList");

            OperationConfigurationList = operationConfigurationList;
            ErrorsSelectedList = new List<ErrorDataInfo>();
            AllAlertsList = new List<ErrorDataInfo>();
            NotHandledAertsList = new List<ErrorDataInfo>();

            // Must run after the three lists are created, since it appends to AllAlertsList.
            InitializeTable();
        }

        private void InitializeTable()
        {
            IList<ErrorDataInfo> errorsAndRecoveriesList = new List<ErrorDataInfo>();

            string allowedCount = String.Empty;

            // Counts how many operations have fed AllAlertsList. It only ever reaches 1, so only
            // the first non-null operation contributes.
            int num = 0;
           
            foreach (IErrorRecoverySequenceViewModel operation in OperationConfigurationList)
            {
                if (operation != null)
                {
                    // Overwritten for every non-null operation, so the value that ends up in Total
                    // comes from the last one.
                    allowedCount = operation.ErrorCodes.Count().ToString();

                    // The selected states are joined as "A, B". SaveAlertsAndRecoveriesToCsv
                    // searches this text for state names.
                    List<ApplicationState> states = operation.SelectedStates.ToList().Where(i => i.IsSelected).Select(i => i.State).ToList();

                    var finalStates = string.Join(", ", states);

                    List<SelectableErrorViewModel> selectedErrors = operation.ErrorCodes.ToList().Where(i => i.IsSelected).ToList();

                    foreach (SelectableErrorViewModel item in selectedErrors)
                    {
                        // Commas in descriptions become spaces so each description stays in one
                        // CSV column. Code and Priority are stored as strings, which later decides
                        // the sort order.
                        ErrorDataInfo recoveryInfoForAlert = new ErrorDataInfo
                        {
                            Name = operation.Name,
                            Description = item.Description.Replace(',', ' '),
                            Code = item.Code.ToString(),
                            HexCode = item.HexCode,
                            Priority = item.Priority.ToString(),
                            Source = item.Source,
                            States = finalStates,
                        };

                        errorsAndRecoveriesList.Add(recoveryInfoForAlert);
                    }

                    // An empty entry with all fields null separates operations. SaveToCsv writes
                    // it as a line of six commas, and the matrix export skips it because its
                    // Description is null.
                    ErrorDataInfo newline = new ErrorDataInfo();

                    errorsAndRecoveriesList.Add(newline);

                    // This block runs for the first non-null operation only, because num is
                    // incremented inside it.
                    if (num == 0)
                    {
                        List<SelectableErrorViewModel> notSelectedErrors = operation.ErrorCodes.ToList();

                        foreach (SelectableErrorViewModel error in notSelectedErrors)
                        {
                            ErrorDataInfo notSelectedErrors2 = new ErrorDataInfo
                            {
                                Name = string.Empty,
                                Description = error.Description.Replace(',', ' '),
                                Code = error.Code.ToString(),
                                HexCode = error.HexCode,
                                Priority = error.Priority.ToString(),
                                Source = error.Source,
                                States = string.Empty,
                            };

                            AllAlertsList.Add(notSelectedErrors2);
                        }

                        num++;
                    }
                }
            }

            ErrorsSelectedList = errorsAndRecoveriesList;
            // An alert counts as handled if any selected row of any operation has the same Code
            // string. Blank separator rows have a null Code and match nothing.
            NotHandledAertsList = AllAlertsList.Where(item => !ErrorsSelectedList.Any(item2 => item2.Code == item.Code)).ToList();
            

            Total = allowedCount;
            Used = errorsAndRecoveriesList.Count().ToString();
           
        }

        private void SaveToCsv()
        {
            // Each export starts in the desktop folder with a default file name. Cancelling the
            // dialog or leaving the name empty ends the method without writing.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                AddExtension = true,
                Filter = @"(*.csv)|*.csv",
                FileName = "SolvatoUsedErrorsList",
        };

            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
            if (saveFileDialog.FileName == "") return;

            // A StreamWriter opened on a path creates the file or overwrites an existing one.
            StreamWriter writer = new StreamWriter(saveFileDialog.FileName);

            string line = ("Name,Description,Code,HexCode,Priority,Source,States");
            writer.WriteLine(line);

            foreach (ErrorDataInfo errorInfo in ErrorsSelectedList)
            {
                // Fields follow the header order, and null fields print as empty text.
                line = $"{errorInfo.Name},{errorInfo.Description},{errorInfo.Code},{errorInfo.HexCode},{errorInfo.Priority},{errorInfo.Source},{errorInfo.States}";
                writer.WriteLine(line);
            }

            writer.Close();
            writer.Dispose();
        }

        private void SaveAllAlertsToCsv()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            saveFileDialog.AddExtension = true;
            saveFileDialog.Filter = @"(*.csv)|*.csv";
            saveFileDialog.FileName = "SolvatoAllAlertsList";

            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
            if (saveFileDialog.FileName == "") return;

            StreamWriter writer = new StreamWriter(saveFileDialog.FileName);

            string line = ("Description,Code,HexCode,Priority,Source");
            writer.WriteLine(line);

            // Name and States are left out here because they are empty for every catalogue entry.
            foreach (ErrorDataInfo errorInfo in AllAlertsList)
            {
                line = $"{errorInfo.Description},{errorInfo.Code},{errorInfo.HexCode},{errorInfo.Priority},{errorInfo.Source}";
                writer.WriteLine(line);
            }

            writer.Close();
            writer.Dispose();
        }

        private void SaveAlertsAndRecoveriesToCsv()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                AddExtension = true,
                Filter = @"(*.csv)|*.csv",
                FileName = "SolvatoAlertsAndRecoveries",
            };

            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
            if (saveFileDialog.FileName == "") return;

            StreamWriter writer = new StreamWriter(saveFileDialog.FileName);

            string line = ("Description,Code,HexCode,Priority,Source,");

            // Collects the same state names as the header, so each column index matches its state
            // name.
            string allStates = "";

            // Creates header with states: one column per state value, named as item.States names
            // it (an alias gets no column of its own)
            foreach (var state in Enum.GetValues(typeof(ApplicationState)).Cast<ApplicationState>().Distinct())
            {
                line += $"{state},";
                allStates += $"{state},";
            }
            writer.WriteLine(line);

            // allStates ends with a comma, so the split yields a trailing empty element, and the
            // loop below stops one short of it. Example: states A and B give "A,B," and three
            // elements, of which two are checked.
            string[] statesAsArray = allStates.Split(',');
            // Selected rows and unhandled catalogue alerts are merged, then sorted by Priority and
            // then Code as strings, so a priority of "10" sorts before "2".
            List<ErrorDataInfo> Final = ErrorsSelectedList.Concat(NotHandledAertsList).
                OrderBy(n => n.Priority).ThenBy(n => n.Code).ToList();

           

            foreach (ErrorDataInfo item in Final)
            {
                string statesAsString = "";

                // Skips the blank separator rows added by InitializeTable.
                if (item.Description == null)
                    continue;

                for (int l = 0; l < statesAsArray.Count() -1; l++)
                {
                    // A cell holds the row's Name when the state name occurs as text inside
                    // item.States, otherwise "!!!". The trailing comma keeps one cell per header
                    // state.
                    if (item.States != null && item.States.Contains(statesAsArray[l]))
                        statesAsString += item.Name;
                    else
                        statesAsString += "!!!";
                    statesAsString += ",";
                }

                line = $"{item.Description},{item.Code},{item.HexCode},{item.Priority},{item.Source},{statesAsString}";
                writer.WriteLine(line);
            }

            writer.Close();
            writer.Dispose();
        }
    }
}

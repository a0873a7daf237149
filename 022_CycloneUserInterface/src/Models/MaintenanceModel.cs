/*
 * Keeps the maintenance screen's list of operation sequence view models: it builds them from the
 * adapter's stored configurations, then validates them and writes them back through the adapter.
 * Initialize must run first, because it stores the drag canvas that AddSequence and CloneSequence
 * also pass to the view model factory. SaveSequence is the common commit point, and DeleteSequence
 * and CloneSequence both end by calling it with an empty name. It renames duplicate names and
 * allows at most one in-use sequence for each of six sequence types. It also rebuilds the
 * error-recovery code mappings and hands every configuration to the adapter. Failures come back as
 * message strings, and an empty string means success.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Common.Business;
using Common.Business.Configuration;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.CommandClient.Interfaces;
using Common.DataAccess.Interfaces.Factories;
using Common.Services;
using Cyclone.Business.Operations;
using Cyclone.Business;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Factories;
using Cyclone.UserInterface.Interfaces.Models;
using Cyclone.UserInterface.Interfaces.Operations;
using Cyclone.UserInterface.ViewModels.OperationSequence;
using Cyclone.UserInterface.ViewModels;
using MahApps.Metro.Controls;
using Jaldetia.Common.Utilities.Logging;

namespace Cyclone.UserInterface.Models
{
    public class MaintenanceModel : IMaintenanceModel
    {
        private readonly IOperationConfigurationFactory _operationConfigurationFactory;
        private readonly IMaintenanceSequencesAdapter _maintenanceSequencesAdapter;
        private readonly IViewModelFactory _viewModelFactory;
        private readonly IDrawingOperatorFactory _drawingOperatorFactory;
        private readonly IUIModelFactory _uiModelFactory;
        /// <summary>
        /// Stays null until Initialize runs. Initialize, AddSequence and CloneSequence pass it to
        /// every view model they create.
        /// </summary>
        private IDragCanvas _dragCanvas;

        public MaintenanceModel(IViewModelFactory viewModelFactory,
            IOperationConfigurationFactory operationConfigurationFactory, IMaintenanceSequencesAdapter maintenanceSequencesAdapter, IDrawingOperatorFactory drawingOperatorFactory, IUIModelFactory uiModelFactory)
        {
            _operationConfigurationFactory = operationConfigurationFactory;

            // Only the adapter is checked for null here; the other dependencies are stored as
            // given.
            if (maintenanceSequencesAdapter == null) throw new NullReferenceException("maintenanceSequencesAdapter");

            _maintenanceSequencesAdapter = maintenanceSequencesAdapter;

            _viewModelFactory = viewModelFactory;
            _drawingOperatorFactory = drawingOperatorFactory;
            _uiModelFactory = uiModelFactory;
            // Starts empty, so First and Last return null until Initialize or AddSequence adds a
            // sequence.
            MaintenanceSequences = new List<IOperationSequenceViewModel>();
        }

        public IOperationSequenceViewModel First
        {
            get { return MaintenanceSequences.FirstOrDefault(); }
        }

        public IOperationSequenceViewModel Last
        {
            get { return MaintenanceSequences.LastOrDefault(); }
        }

        /// <summary>
        /// List order matters: First and Last read its ends, and DeleteSequence puts a removed
        /// sequence back at its old index.
        /// </summary>
        public IList<IOperationSequenceViewModel> MaintenanceSequences { get; set; }

        /// <summary>
        /// Appends to MaintenanceSequences without clearing it, so each call adds the adapter's
        /// configurations again.
        /// </summary>
        public void Initialize(IDragCanvas dragCanvas)
        {
            if (dragCanvas == null) throw new ArgumentNullException(nameof(dragCanvas));

            _dragCanvas = dragCanvas;

            var configs = _maintenanceSequencesAdapter.OperationSequenceConfigurations;
            // A null configuration list leaves the sequence list unchanged, but the error-recovery
            // updates below still run.
            if (configs != null)
            {
                // One stopwatch is restarted for each configuration, so each end log reports only
                // that configuration's load time.
                var stopWatch = new Stopwatch();

                foreach (var operationSequenceConfiguration in configs)
                {
                    Logger.Log(LogLevel.Info, $"Initialize configuration - start, name = {operationSequenceConfiguration.Name}");
                    stopWatch.Restart();
                    var sequence = _viewModelFactory.CreateOperationalSequenceViewModel(_operationConfigurationFactory,
                        _maintenanceSequencesAdapter, _dragCanvas, _drawingOperatorFactory, _uiModelFactory, operationSequenceConfiguration);
                    // When the factory returns null, that configuration is skipped, but its start
                    // and end lines are still logged.
                    if (sequence != null)
                    {
                        sequence.Initialize();
                        MaintenanceSequences.Add(sequence);
                    }
                    Logger.Log(LogLevel.Info, $"Initialize configuration - end, load time = {stopWatch.ElapsedMilliseconds} ms");
                }
            }

            // Undraw is called only on the last sequence, and only when two or more exist; with a
            // single sequence nothing is undrawn.
            if (MaintenanceSequences.Count > 1)
            {
                MaintenanceSequences[MaintenanceSequences.Count - 1].Undraw();
            }

            UpdateErrorRecoverySequenceView();
            UpdateErrorRecoverySequenceList();
        }

        /// <summary>
        /// The name is "New " plus the type, so the default gives "New Maintenance". The sequence
        /// gets a fresh Guid and is only added to the list, not saved. A repeated name is renamed
        /// later by FixDuplicateNames when SaveSequence runs.
        /// </summary>
        public void AddSequence(OperationSequenceType sequenceType = OperationSequenceType.Maintenance)
        {
            var name = "New " + sequenceType;
            var sequence = _viewModelFactory.CreateOperationalSequenceViewModel(sequenceType, name,
                Guid.NewGuid(), _operationConfigurationFactory, _maintenanceSequencesAdapter, _dragCanvas, _drawingOperatorFactory, _uiModelFactory);
            if (sequence != null)
            {
                sequence.Initialize();
                MaintenanceSequences.Add(sequence);
            }
        }

        private void UpdateErrorRecoverySequenceList()
        {
            // The factory's shared list is cleared and refilled in list order, so it holds exactly
            // the current error-recovery view models.
            _viewModelFactory.ListErrorRecoverySequenceConfigurations.Clear();
            foreach (IErrorRecoverySequenceViewModel s in MaintenanceSequences.OfType<IErrorRecoverySequenceViewModel>())
            {
                _viewModelFactory.ListErrorRecoverySequenceConfigurations.Add(s);
            }
        }

        private void UpdateErrorRecoverySequenceView()
        {
            // Dictonary keeps the first entry seen for each selected error code. DictSame gathers
            // every entry for codes that more than one sequence selects.
            Dictionary<uint, SelectableErrorsStates> Dictonary = new Dictionary<uint, SelectableErrorsStates>();
            Dictionary<uint, List<SelectableErrorsStates>> DictSame = new Dictionary<uint, List<SelectableErrorsStates>>();
            #region Build dictionary;

            foreach (IErrorRecoverySequenceViewModel s in MaintenanceSequences.OfType<IErrorRecoverySequenceViewModel>())
            {
                // Only selected states and codes are used. All entries built from one sequence
                // share this same applicationStates list.
                List<ApplicationState> applicationStates = s.SelectedStates.ToList()
                    .Where(i => i.IsSelected).Select(i => i.State).ToList();
                var associatedErros = s.ErrorCodes.ToList().Where(i => i.IsSelected)
                    .Select(i => i.Code).ToList();
                foreach (uint code in associatedErros)
                {
                    var value = new SelectableErrorsStates
                    {
                        applicationStates = applicationStates,
                        ErrorCode = code,
                        ErrorRecoveryState = s.Name
                    };
                    if (!Dictonary.Keys.Contains(code))
                    {
                        Dictonary.Add(code, value);
                    }
                    else
                    {
                        // The new entry goes in front of the earlier duplicates, so DictSame lists
                        // entries in reverse order of discovery. With A, B and C all selecting
                        // code 5, DictSame[5] becomes [C, B] here.
                        List<SelectableErrorsStates> inListSame = new List<SelectableErrorsStates>
                        {
                            value
                        };
                        if (DictSame.ContainsKey(code))
                            inListSame.AddRange(DictSame[code]);
                        DictSame[code] = inListSame;
                    }
                }
            }
 #endregion

            // The keys are copied first so the loop can assign DictSame entries without
            // enumerating the dictionary it writes to.
            var Keys = new List<uint>(DictSame.Keys);

            foreach (uint key in Keys)
            {
                // A code reaches DictSame only after Dictonary already holds it, so this lookup
                // finds the first claimant. Appending it turns [C, B] into [C, B, A].
                var toAdd = Dictonary[key];
                List<SelectableErrorsStates> sList = DictSame[key];
                sList.Add(toAdd);
                DictSame[key] = sList;
            }

            // Each error-recovery view model receives both maps and refreshes its own UI from
            // them.
            foreach (IOperationSequenceViewModel s in MaintenanceSequences)
            {
                if (s is IErrorRecoverySequenceViewModel)
                {
                    ((IErrorRecoverySequenceViewModel)s).UpdateErrorRecoverySequenceUi(Dictonary, DictSame);
                }
            }
        }

        /// <summary>
        /// Check if the sequence has a duplicate in of ite filename
        /// </summary>
        /// <param name="name">The name of the sequence</param>
        /// <param name="fileName">The filename</param>
        /// <param name="otherSequence">The other file to which this conflict</param>
        /// <returns>True if this name is unique</returns>
        private bool IsSequenceFileNameUnique(string name, out string fileName, out string otherSequence)
        {
            fileName = _maintenanceSequencesAdapter.BuildSequenceFileName(name);
            foreach (var s in MaintenanceSequences)
            {
                var f = _maintenanceSequencesAdapter.BuildSequenceFileName(s.Name);
                // Two names conflict when the adapter maps them to the same file name (ignoring
                // case) but the names themselves differ. A sequence whose name matches the given
                // name is therefore not a conflict.
                if (f.Equals(fileName, StringComparison.CurrentCultureIgnoreCase) &&
                    !s.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    otherSequence = s.Name;
                    return false;
                }
            }
            otherSequence = null;
            return true;
        }

        /// <summary>
        /// An empty name skips renaming, the file-name check and the single-sequence save, and only
        /// validates and stores everything; DeleteSequence and CloneSequence call it this way.
        /// </summary>
        public string SaveSequence(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                // FixDuplicateNames may rename a sequence and overwrite name with that new name,
                // so the checks and lookup below use the renamed value.
                FixDuplicateNames(1, ref name);
                if (!IsSequenceFileNameUnique(name, out var fileName, out var otherSequenceName))
                {
                    return $"The sequence '{name}' cannot be saved in the file '{fileName}' since this file already exists for the other sequence '{otherSequenceName}'.";
                }
            }

            // The type checks run in a fixed order and return the first failure's message before
            // anything is saved. Sequences that are not in use, or that have no configuration, are
            // ignored.
            var pre = MaintenanceSequences.Where(s => s.InUse && s.OperationSequenceConfiguration != null && s.OperationSequenceConfiguration.SequenceType == OperationSequenceType.PrePrint);
            if (pre.Count() > 1)
            {
                return "Only 1 active pre-print sequence is allowed";
            }
            var post = MaintenanceSequences.Where(s => s.InUse && s.OperationSequenceConfiguration != null && s.OperationSequenceConfiguration.SequenceType == OperationSequenceType.PostPrint);
            if (post.Count() > 1)
            {
                return "Only 1 active post-print sequence is allowed";
            }
            var shutdown = MaintenanceSequences.Where(s => s.InUse && s.OperationSequenceConfiguration != null && s.OperationSequenceConfiguration.SequenceType == OperationSequenceType.Shutdown);
            if (shutdown.Count() > 1)
            {
                return "Only 1 active shutdown sequence is allowed";
            }
            var startup = MaintenanceSequences.Where(s => s.InUse && s.OperationSequenceConfiguration != null && s.OperationSequenceConfiguration.SequenceType == OperationSequenceType.Startup);
            if (startup.Count() > 1)
            {
                return "Only 1 active startup sequence is allowed";
            }
            var ready = MaintenanceSequences.Where(s => s.InUse && s.OperationSequenceConfiguration != null && s.OperationSequenceConfiguration.SequenceType == OperationSequenceType.ReadyToPrint);
            if (ready.Count() > 1)
            {
                return "Only 1 active ready to print sequence is allowed";
            }
            var serviceMode = MaintenanceSequences.Where(s => s.InUse && s.OperationSequenceConfiguration != null && s.OperationSequenceConfiguration.SequenceType == OperationSequenceType.Service);
            if (serviceMode.Count() > 1)
            {
                return "Only 1 active service sequence is allowed";
            }

            // Collects the configuration of every sequence in list order, including sequences that
            // are not in use.
            var maintenanceSequenceConfiguration = new MaintenanceSequenceConfiguration();

            foreach (var maintenanceSequenceViewModel in MaintenanceSequences)
            {
                // Only the sequence whose name matches the given name is saved on its own. A
                // non-empty result from it stops the save before the adapter is called.
                if (!string.IsNullOrEmpty(name) && maintenanceSequenceViewModel.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    var result = maintenanceSequenceViewModel.SaveSequence(name);
                    if (result != String.Empty && maintenanceSequenceViewModel.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return result;
                    }
                }

                maintenanceSequenceConfiguration.OperationSequenceConfigurations.Add(maintenanceSequenceViewModel.OperationSequenceConfiguration);
            }

            // The error-recovery maps are rebuilt before the adapter call, so they reflect the
            // view models even when the adapter rejects the set.
            UpdateErrorRecoverySequenceView();
            UpdateErrorRecoverySequenceList();

            // When the adapter returns false, a fixed message about In Use is returned.
            if (!_maintenanceSequencesAdapter.UpdateMaintenanceSequenceConfiguration(maintenanceSequenceConfiguration.OperationSequenceConfigurations))
            {
                var err = new StringBuilder();
                err.AppendLine("Maintenance Sequence not valid!");
                err.AppendLine("At least 1 sequence must be set for In Use");

                return err.ToString();
            }

            return string.Empty;
        }

        public string DeleteSequence(IOperationSequenceViewModel selectedMaintenanceSequence)
        {
            if (selectedMaintenanceSequence != null)
            {
                // A non-empty message from TestSafeDelete blocks removal. When removal succeeds,
                // the result of the follow-up save is returned to the caller, and a failed save
                // puts the sequence back.
                var retString = selectedMaintenanceSequence.TestSafeDelete();
                if (retString != String.Empty)
                    return retString;
                // The index is taken before removal so that a failed save can reinsert the
                // sequence at the same position. An index of -1, for a sequence not in the list,
                // skips the reinsert.
                var index = MaintenanceSequences.IndexOf(selectedMaintenanceSequence);
                MaintenanceSequences.Remove(selectedMaintenanceSequence);
                retString = SaveSequence(string.Empty);
                if (retString != String.Empty && index >= 0)
                {
                    MaintenanceSequences.Insert(index, selectedMaintenanceSequence);
                    // SaveSequence may have rebuilt the maps without this sequence, so they are
                    // rebuilt after it is put back.
                    UpdateErrorRecoverySequenceView();
                    UpdateErrorRecoverySequenceList();
                }
                return retString;
            }

            // A null selection does nothing and reports success.
            return String.Empty;
        }

        /// <summary>
        /// The copy keeps the original name but gets a new Guid, so the save at the end renames the
        /// clone, which is the last sequence with that name. For example, cloning "Flush" yields
        /// "Flush-1".
        /// </summary>
        public string CloneSequence(IOperationSequenceViewModel operationSequenceViewModel)
        {
            IOperationSequenceConfiguration copySequenceConfiguration = null;

            // The type checks run from most specific to general. If a specific view model's
            // configuration does not cast, the copy stays null and the clone fails.
            if (operationSequenceViewModel is IErrorRecoverySequenceViewModel)
            {
                var operationSequenceConfiguration = operationSequenceViewModel.OperationSequenceConfiguration as
                    IErrorRecoverySequenceConfiguration;
                if (operationSequenceConfiguration != null)
                {
                    // The error-recovery copy gets an empty error-code list, so the clone claims
                    // no codes until some are selected.
                    copySequenceConfiguration = _operationConfigurationFactory.CreateSequenceConfiguration(
                        operationSequenceConfiguration.Name,
                        Guid.NewGuid(),
                        operationSequenceConfiguration.Description,
                        operationSequenceConfiguration.InUse,
                        operationSequenceConfiguration.ScheduledAlert,
                        operationSequenceConfiguration.Retries,
                        new List<uint>(),
                        operationSequenceConfiguration.States,
                        operationSequenceConfiguration.OperationConfigurations,
                        operationSequenceConfiguration.ErrorCounter);
                }
            }
            else if (operationSequenceViewModel is IInJobMaintenanceSequenceViewModel)
            {
                var operationSequenceConfiguration = operationSequenceViewModel.OperationSequenceConfiguration as
                    IInJobMaintenanceSequenceConfiguration;
                if (operationSequenceConfiguration != null)
                {
                    copySequenceConfiguration =
                        _operationConfigurationFactory.CreateSequenceConfiguration(
                            operationSequenceConfiguration.Name,
                            Guid.NewGuid(),
                            operationSequenceConfiguration.Description,
                            operationSequenceConfiguration.InUse,
                            operationSequenceConfiguration.ScheduledAlert,
                            operationSequenceConfiguration.Retries,
                            operationSequenceConfiguration.Interval,
                            operationSequenceConfiguration.OperationConfigurations);
                }
            }
            else
            {
                // This branch copies the sequence type explicitly and does no null check on the
                // configuration.
                var operationSequenceConfiguration = operationSequenceViewModel.OperationSequenceConfiguration;
                copySequenceConfiguration = _operationConfigurationFactory.CreateSequenceConfiguration(
                    operationSequenceConfiguration.Name,
                    Guid.NewGuid(),
                    operationSequenceConfiguration.Description,
                    operationSequenceConfiguration.InUse,
                    operationSequenceConfiguration.ScheduledAlert,
                    operationSequenceConfiguration.Retries,
                    operationSequenceConfiguration.OperationConfigurations,
                    operationSequenceConfiguration.SequenceType);
            }


            var ok = false;
            if (copySequenceConfiguration != null)
            {
                var sequence = _viewModelFactory.CreateOperationalSequenceViewModel(_operationConfigurationFactory,
                                                                   _maintenanceSequencesAdapter, _dragCanvas, _drawingOperatorFactory, _uiModelFactory, copySequenceConfiguration);

                if (sequence != null)
                {
                    sequence.Initialize();
                    MaintenanceSequences.Add(sequence);
                    ok = true;
                }
            }

            // The clone is added before saving, and the save's message is returned as the result.
            return ok ? SaveSequence(string.Empty) : "Failed to clone sequence";
        }

        /// <summary>
        /// Checks the adapter's ActiveSequences, not the view models. Each embedded-sequence
        /// operation that has an empty name, calls its own sequence, or points to a missing,
        /// inactive or invalid target adds one line. An empty string means no problems were found.
        /// </summary>
        public string CheckAllSequencesReferentialIntegrity()
        {
            Logger.Log(LogLevel.Debug, "CheckAllSequencesReferentialIntegrity - start");
            var errorString = new StringBuilder();
            var sequences = _maintenanceSequencesAdapter.ActiveSequences;
            foreach (var s in sequences)
            {
                // Operations are matched by comparing the primitives' integer values.
                var operations = s.OperationConfigurations.Where(i => (int)i.Primitive == (int)Primitive.CmdEmbeddedSequence);
                foreach (var o in operations)
                {
                    // An operation that is not an IEmbeddedSequenceConfiguration gives a null name
                    // and is reported as invalid.
                    var name = (o as IEmbeddedSequenceConfiguration)?.Sequence;
                    if (string.IsNullOrEmpty(name))
                    {
                        errorString.AppendLine($"Sequence '{s.Name}' contains an invalid Embedded Sequence at index {o.Index}");
                    }
                    else if (name.Equals(s.Name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        errorString.AppendLine($"Circular reference error. Sequence '{s.Name}' contains an Embedded Sequence at index {o.Index} calling itself");
                    }
                    else
                    {
                        // The target is looked up in the same active list, so a sequence outside
                        // it is reported as not found. One found target can get both the inactive
                        // and the invalid message.
                        var res = FindEmbeddedSequence(sequences, name);
                        if (res != null)
                        {
                            if (!res.InUse)
                            {
                                errorString.AppendLine($"Embedded Sequence '{name}' referenced in '{s.Name}' was found, but it is not Active");
                            }

                            if (!res.IsValid)
                            {
                                errorString.AppendLine($"Embedded Sequence '{name}' referenced in '{s.Name}' was found, but it is not Valid");
                            }
                        }
                        else
                        {
                            errorString.AppendLine($"Embedded Sequence '{name}' referenced in '{s.Name}' was not found");
                        }
                    }
                }
            }

            return errorString.ToString();
        }

        /// <summary>
        /// Finds names that repeat, ignoring case. The last sequence carrying the first repeated
        /// name is renamed to the part of its name before its last dash, plus "-" and count. The
        /// method then recurses with the next count until no repeats remain. Two "Flush" sequences
        /// make the second one "Flush-1". Because the cut is at the last dash, a repeated
        /// "Pre-Flush" becomes "Pre-1".
        /// </summary>
        private void FixDuplicateNames(int count, ref string name)
        {
            var sequencesNames = MaintenanceSequences.Select(i => i.Name);
            var hs = new HashSet<string>();
            // hs.Add returns false for a name already seen in lower case, so every later
            // occurrence of a name counts as a duplicate. ToList runs this once.
            var duplicates = sequencesNames.Where(x => !hs.Add(x.ToLower())).ToList();

            if (duplicates.Any())
            {
                var matching = MaintenanceSequences.LastOrDefault(o => o.Name.Equals(duplicates[0], StringComparison.InvariantCultureIgnoreCase));
                if (matching != null)
                {
                    var indexDash = matching.Name.LastIndexOf("-", StringComparison.Ordinal);
                    if (indexDash != -1)
                    {
                        duplicates[0] = matching.Name.Substring(0, indexDash);
                    }
                    else
                    {
                        duplicates[0] = matching.Name;
                    }

                    duplicates[0] += "-";
                    duplicates[0] += count++;
                    // The view model itself is renamed, and name is set to the new value for the
                    // caller.
                    matching.UpdateName(duplicates[0]);
                    name = duplicates[0];
                }

                FixDuplicateNames(count, ref name);
            }
        }

        /// <summary>
        /// Returns the first sequence in list order whose name matches ignoring case, or null if
        /// none does.
        /// </summary>
        private static IOperationSequenceConfiguration FindEmbeddedSequence(IList<IOperationSequenceConfiguration> sequences,
            string embeddedSequenceName)
        {
            foreach (var s in sequences)
            {
                if (s.Name.Equals(embeddedSequenceName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return s;
                }
            }

            return null;
        }

    }
}

/*
 * Edits a branch that runs named embedded sequences, each at a whole multiple of a master
 * interval. The constructor loads (name, index, multiple) tuples from a configuration into
 * SequenceInterval items, and Add and Delete change that list by name. HasChanges compares names
 * and multiples with the configuration, Cancel rebuilds the list, and CreateConfiguration turns it
 * back into tuples. SequenceInterval derives each entry's Interval from the host interval times
 * Multiple, and UpdateInterval pushes a new master interval to every entry.
 */
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class EmbeddedSequenceBranchViewModel : LogicalViewModel, IEmbeddedSequenceBranchViewModel, IEmbeddedSequenceBranch
    {
        /// <summary>
        /// Filled only through the Sequences setter, which Cancel calls with the stored list.
        /// HasChanges and CreateConfiguration read SequenceIntervals instead.
        /// </summary>
        private IList<Tuple<string, int, int>> _sequences;
        private TimeSpan _masterSequenceInterval;
        public EmbeddedSequenceBranchViewModel(IOperationConfigurationFactory operationConfigurationFactory, TimeSpan sequenceInterval,
            IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null) : base(OperationPrimitive.InJobBranch, operationConfigurationFactory, opConfiguration,
            dragCanvas)
        {
            // Zero or negative is rejected, so a new branch starts with a positive master
            // interval.
            if (sequenceInterval <= TimeSpan.FromSeconds(0))
                throw new ArgumentOutOfRangeException("sequenceInterval");
            _masterSequenceInterval = sequenceInterval;
            
            // Created before loading, so it is empty rather than null when there is no
            // configuration or no sequence list.
            SequenceIntervals = new ObservableCollection<SequenceInterval>();

            var configuration = opConfiguration == null
                ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.InJobBranch) as
                  IEmbeddedSequenceBranchConfiguration
                : opConfiguration as IEmbeddedSequenceBranchConfiguration;
            if (configuration != null && configuration.Sequences != null)
            {
                foreach (var sequence in configuration.Sequences)
                {
                    // The stored index (Item2) is not kept here; CreateConfiguration looks it up
                    // again by name. With a master of 2 s and Item3 = 3, the entry's Interval is 6
                    // s.
                    SequenceIntervals.Add(new SequenceInterval(sequence.Item1, _masterSequenceInterval,sequence.Item3));
                }
            }
        }

        public IList<Tuple<string, int, int>> Sequences
        {
            get => _sequences;
            set
            {
                _sequences = value;
                NotifyPropertyChanged("", nameof(Sequences));
            }
        }

        /// <summary>
        /// Ignores null, empty and already present names, so Add never creates a duplicate. A new
        /// entry has multiple 1 and so runs at the master interval.
        /// </summary>
        public void Add(string label)
        {
            if (string.IsNullOrEmpty(label)) return;
            
            var sequence = SequenceIntervals.FirstOrDefault(i => i.Name == label);
            if (sequence == null)
            {
                SequenceIntervals.Add(new SequenceInterval(label, _masterSequenceInterval));
            }
        }

        public void Delete(string label)
        {
            if (string.IsNullOrEmpty(label)) return;

            var sequence = SequenceIntervals.FirstOrDefault(i => i.Name == label);
            if (sequence != null)
            {
                SequenceIntervals.Remove(sequence);
            }

        }

        public ObservableCollection<SequenceInterval> SequenceIntervals { get; set; }

        public SequenceInterval SelectedSequenceInterval { get; set; }

        public IOperationConfiguration CreateConfiguration(int id, int nextOperationId)
        {
            // Builds from SequenceIntervals; an entry keeps the step index stored for its name, or
            // -1 when the stored configuration has none.
            var storedSequences = (Configuration as IEmbeddedSequenceBranchConfiguration)?.Sequences;
            // For a stored ("A", 4, 2) and a list holding A with multiple 3 and a new B with
            // multiple 1, the result is ("A", 4, 3) and ("B", -1, 1).
            var sequences = SequenceIntervals.Select(i => new Tuple<string, int, int>(i.Name,
                storedSequences?.FirstOrDefault(s => s.Item1 == i.Name)?.Item2 ?? -1, i.Multiple)).ToList();
            Configuration = OperationConfigurationFactory.CreateEmbeddedSequenceBranchConfiguration(Alias, id, sequences);
            return Configuration;
        }
        public IOperationConfiguration CreateConfiguration(int id, IList<Tuple<string, int, int>> sequences)
        {
            Configuration = OperationConfigurationFactory.CreateEmbeddedSequenceBranchConfiguration(Alias, id, sequences);
            return Configuration;
        }
        public override bool HasChanges
        {
            get
            {
                var changes = false;
                var configuration = Configuration as IEmbeddedSequenceBranchConfiguration;
                if (configuration != null)
                {
                    // A missing sequence list counts as empty.
                    var storedSequences = configuration.Sequences ?? new List<Tuple<string, int, int>>();
                    // A count difference returns at once, before base.HasChanges is asked. Two
                    // stored entries against three in the list is a change.
                    if (storedSequences.Count != SequenceIntervals.Count)
                        return true;
                    foreach (var sequence in SequenceIntervals)
                    {
                        // Matched by name only. The stored index (Item2) plays no part, so a
                        // changed index alone is not a change.
                        var match =
                            storedSequences.FirstOrDefault(i => i.Item1 == sequence.Name);
                        if (match == null || match.Item3 != sequence.Multiple)
                        {
                            changes = true;
                            break;
                        }
                    }
                }

                return base.HasChanges || changes;
            }
        }
        /// <summary>
        /// Only acts when something differs; restores Sequences and SequenceIntervals from the
        /// configuration.
        /// </summary>
        public override void Cancel()
        {
            if (HasChanges)
            {
                base.Cancel();
                var configuration = Configuration as IEmbeddedSequenceBranchConfiguration;
                if (configuration != null)
                {
                    Sequences = configuration.Sequences;
                    // Cleared and refilled rather than replaced, so the same collection instance
                    // raises the change events. Entries are rebuilt with the current master
                    // interval and the stored multiples.
                    SequenceIntervals.Clear();
                    if (configuration.Sequences != null)
                    {
                        foreach (var sequence in configuration.Sequences)
                        {
                            SequenceIntervals.Add(new SequenceInterval(sequence.Item1, _masterSequenceInterval, sequence.Item3));
                        }
                    }
                }
            }
        }

        public void UpdateInterval(TimeSpan newInterval)
        {
            // An unchanged interval skips the loop; otherwise each entry recomputes. For example,
            // going from 2 s to 5 s turns a multiple-3 entry from 6 s into 15 s.
            if (_masterSequenceInterval == newInterval)
                return;
            _masterSequenceInterval = newInterval;
            foreach (var sequence in SequenceIntervals)
            {
                sequence.UpdateInterval(newInterval);
            }
        }
    }

    /// <summary>
    /// One named entry of the branch. Interval is recomputed as host interval times Multiple
    /// whenever Multiple or the host interval changes.
    /// </summary>
    public class SequenceInterval : ModelBase
    {
        private int _multiple;
        private TimeSpan _interval;

        private TimeSpan _hostInterval;

        public SequenceInterval(string name, TimeSpan hostInterval, int multiple = 1)
        {
            Name = name;
            _hostInterval = hostInterval;
            // Set through the property so Interval is computed. A multiple of zero or less is
            // ignored there, leaving Multiple at 0 and Interval at zero.
            Multiple = multiple;
        }

        public string Name { get; set; }
        public int Multiple
        {
            get => _multiple;
            set
            {
                if (value <= 0) return;
                _multiple = value;
                NotifyPropertyChanged("", nameof(Multiple));
                Interval = TimeSpan.FromTicks(_hostInterval.Ticks * _multiple);
            }
        }

        /// <summary>
        /// The public setter lets Interval be set directly, but the next Multiple change or
        /// UpdateInterval overwrites it.
        /// </summary>
        public TimeSpan Interval
        {
            get => _interval;
            set
            {
                _interval = value;
                NotifyPropertyChanged("", nameof(Interval));

            }
        }

        public void UpdateInterval(TimeSpan newInterval)
        {
            _hostInterval = newInterval;
            Interval = TimeSpan.FromTicks(_hostInterval.Ticks * _multiple);
        }
    }
}

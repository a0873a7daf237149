/*
 * Lists which other data-sharing operations on the drag canvas can feed this one, and tracks this
 * operation's read/write settings against its stored configuration. The constructor loads Write,
 * ReadType, WriteType, SourceSequencePrimitive and MustGetData from the passed configuration or
 * the factory, and seeds the type filter with ReadType. PopulateSources first enumerates the
 * sequence, then runs every canvas child through PassFilters. The surviving aliases fill
 * AliasNames. Setting SourceSequencePrimitive looks up the chosen writer on the canvas and caches
 * its WriteType as SourceType. HasChanges and Cancel compare against, and restore from, the
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Cyclone.UserInterface.Controls.DrawingOperations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.ViewModels.OperationSequence;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    public class DataSharingViewModel : OperationViewModel, IDataSharingViewModel, IDataSharingPrimitive
    {
        bool _write;
        string? _sourceSequencePrimitive;
        Type? _readType;
        Type? _writeType;
        IDelegateCommand? _populateCommand;
        readonly IDragCanvas? _dragCanvas;
        bool _isSelectable;
        bool _mustGetData;
        IList<Type>? _typeFilter;

        public DataSharingViewModel(OperationPrimitive primitive,
                                    IOperationConfigurationFactory? operationConfigurationFactory,
                                    Common.Business.Interfaces.Configuration.Operation.IOperationConfiguration? opConfiguration = null,
                                    IDragCanvas? dragCanvas = null) : base(primitive, opConfiguration)
        {
            if (operationConfigurationFactory is null) { throw new ArgumentNullException(nameof(operationConfigurationFactory)); }

            // Without a drag canvas the constructor stops here. IsSelectable stays false, and the
            // type filter and AliasNames stay unassigned.
            if (dragCanvas is null)
            {
                return;
            }

            _dragCanvas = dragCanvas;
            _isSelectable = true;
            _typeFilter = new List<Type>();

            // A passed configuration wins; the factory is only asked when that configuration is
            // not an IDataSharingPrimitive.
            var operation = opConfiguration as IDataSharingPrimitive;
            if (operation is null)
            {
                AliasNames = new();
                operation = operationConfigurationFactory.GetConfiguration(primitive) as IDataSharingPrimitive;
            }

            if (operation is not null)
            {
                // Seeded with the stored source alias so the current choice can show before
                // PopulateSources rebuilds the list.
                AliasNames = new() { operation.SourceSequencePrimitive };

                Write = operation.Write;
                ReadType = operation.ReadType;
                WriteType = operation.WriteType;
                SourceSequencePrimitive = operation.SourceSequencePrimitive;
                MustGetData = operation.MustGetData;
            }
            // By default only writers whose WriteType equals this ReadType pass WriteTypeFilter,
            // unless SetTypeFilter replaces the list.
            if (ReadType != null)
            {
                _typeFilter.Add(ReadType);
            }
        }

        public ICommand? PopulateSourcesCommand => _populateCommand ??= new DelegateCommand(PopulateSources);

        public ObservableCollection<string> AliasNames { get; set; }

        [DisplayName("Write")]
        public bool Write
        {
            get { return _write; }
            set
            {
                _write = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("SourceSequencePrimitive")]
        public string? SourceSequencePrimitive
        {
            get { return _sourceSequencePrimitive; }
            set
            {
                if (_sourceSequencePrimitive != value)
                {
                    _sourceSequencePrimitive = value;
                    // SourceType is recomputed before the notifications so handlers and
                    // NotifySourceChanged already see the new writer's type.
                    SourceType = GetSourceType(_sourceSequencePrimitive);
                    NotifyPropertyChanged();
                    NotifySourceChanged();
                }
            }
        }

        [DisplayName("ReadType")]
        public Type? ReadType
        {
            get { return _readType; }
            set
            {
                _readType = value;
                NotifyPropertyChanged();
            }
        }

        [DisplayName("WriteType")]
        public Type? WriteType
        {
            get { return _writeType; }
            set
            {
                _writeType = value;
                NotifyPropertyChanged();
            }
        }

        public bool MustGetData
        {
            get { return _mustGetData; }
            set
            {
                _mustGetData = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsSelectable
        {
            get { return _isSelectable; }
            set
            {
                _isSelectable = value;
                NotifyPropertyChanged();
            }
        }

        public override bool HasChanges
        {
            get
            {
                var hasChanges = false;
                // Compares the five data-sharing fields with the configuration; a configuration
                // that is not an IDataSharingPrimitive leaves only the base result.
                if (Configuration is IDataSharingPrimitive dataPrimitive)
                {
                    if (_readType != dataPrimitive.ReadType ||
                        _writeType != dataPrimitive.WriteType ||
                        _write != dataPrimitive.Write ||
                        _sourceSequencePrimitive != dataPrimitive.SourceSequencePrimitive ||
                        _mustGetData != dataPrimitive.MustGetData)
                        hasChanges = true;
                }

                return base.HasChanges || hasChanges;
            }
        }

        public override void Cancel()
        {
            base.Cancel();
            if (Configuration is IDataSharingPrimitive dataPrimitive)
            {
                Write = dataPrimitive.Write;
                WriteType = dataPrimitive.WriteType;
                ReadType = dataPrimitive.ReadType;
                // Goes through the setter, so SourceType is refreshed and NotifySourceChanged
                // fires when the alias differs.
                SourceSequencePrimitive = dataPrimitive.SourceSequencePrimitive;
                
                MustGetData = dataPrimitive.MustGetData;
            }
        }

        protected Type?SourceType { get; private set; }

        protected void SetTypeFilter(IList<Type>? typeFilter)
        {
            // A null or empty list keeps the current filter; a non-empty one replaces it with a
            // copy.
            if (typeFilter is not null && typeFilter.Any())
            {
                _typeFilter = new List<Type>(typeFilter);
            }
        }

        protected virtual void NotifySourceChanged() { }

        void PopulateSources()
        {
            // The sequence is enumerated before the filters compare Index values.
            EnumerateBranches();
            AliasNames.Clear();
            var seq = _dragCanvas?.DrawingOperatorChildren.First(i => i is SequenceDrawingOperator)?.OperationViewModel?.Alias;
            // With no sequence operator alias, nothing can be chosen, so the list stays empty and
            // selection is disabled.
            if (seq is null)
            {
                IsSelectable = false;
                return;

            }
            IsSelectable = true;
            foreach (var draw in _dragCanvas.DrawingOperatorChildren)
            {
                if (!PassFilters(draw)) { continue; }
                AliasNames.Add(draw.OperationViewModel.Alias);
            }
        }

        void EnumerateBranches()
        {
            var seq = _dragCanvas.DrawingOperatorChildren.FirstOrDefault(d => d.OperationViewModel as OperationSequenceViewModel is not null)?.OperationViewModel as OperationSequenceViewModel;
            seq?.EnumerateSequence();
        }

        Type? GetSourceType(string? sourceAlias)
        {
            // Null or empty alias, no canvas, no matching alias, or a match that is not a
            // DataSharingViewModel all give null.
            if (string.IsNullOrEmpty(sourceAlias)) { return null; }

            var op = _dragCanvas?.DrawingOperatorChildren?.FirstOrDefault(i => i?.OperationViewModel is not null && i.OperationViewModel.Alias == sourceAlias);
            var dataSharing = op?.OperationViewModel as DataSharingViewModel; //  Using base class to test for Data Source interface.
            return dataSharing?.WriteType;
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first failing filter, so the graph walks in
        /// CanReachMeExclusivelyFilter only run for writers of an accepted type that sit before
        /// this operation.
        /// </summary>
        public bool PassFilters(IDrawingOperator draw)
            => NotASequenceFilter(draw) &&
               NotMyselfFilter(draw) &&
               IsDataSharingFilter(draw) &&
               IsAWriter(draw) &&
               WriteTypeFilter(draw) &&
               NotAfterMeFilter(draw) &&
               CanReachMeExclusivelyFilter(draw);

        bool NotASequenceFilter(IDrawingOperator draw) => draw.OperationViewModel as OperationSequenceViewModel is null;
        bool NotMyselfFilter(IDrawingOperator draw) => draw.OperationViewModel.Alias != Alias;
        bool IsDataSharingFilter(IDrawingOperator draw) => draw.OperationViewModel.Configuration is IDataSharingPrimitive;
        bool IsAWriter(IDrawingOperator draw) => draw.OperationViewModel as DataSharingViewModel is DataSharingViewModel isWriter && isWriter.Write;
        bool WriteTypeFilter(IDrawingOperator draw) => draw.OperationViewModel as DataSharingViewModel is DataSharingViewModel writer && _typeFilter.Contains(writer.WriteType);

        bool NotAfterMeFilter(IDrawingOperator draw)
        {
            var meDraw = _dragCanvas.DrawingOperatorChildren.FirstOrDefault(d => d.OperationViewModel.Alias == Alias);
            // A candidate must have a real index (not -1) lower than this operation's own index;
            // if this operation is not on the canvas, nothing passes.
            return ((meDraw is not null) && (draw.Index < meDraw.Index) && (draw.Index != -1));
        }

        bool CanReachMeExclusivelyFilter(IDrawingOperator draw)
        {
            var root = _dragCanvas.DrawingOperatorChildren.FirstOrDefault(d => d.OperationViewModel as OperationSequenceViewModel is not null);
            // Passes when the candidate reaches this operation and the root sequence cannot reach
            // it once the candidate is blocked. Every path from the root must go through the
            // candidate. Example: with root→A→me and root→B→me, A fails because the root still
            // reaches me through B.
            return CanReachMeFilter(draw) && !CanReachMeFilter(root, draw);
        }

        bool CanReachMeFilter(IDrawingOperator draw, IDrawingOperator? exclude = null)
        {
            // ToDictionary throws ArgumentException if two canvas children share an alias. A fresh
            // visited map is built per walk, so both walks in CanReachMeExclusivelyFilter start
            // clean.
            var visited = _dragCanvas.DrawingOperatorChildren.ToDictionary(keySelector: d => d.OperationViewModel.Alias, elementSelector: d => false);
            return CanReachMeRecursive(draw, visited, exclude);
        }

        bool CanReachMeRecursive(IDrawingOperator draw, Dictionary<string, bool> visited, IDrawingOperator? exclude = null)
        {
            // The target check comes before the visited check, so this operation counts as reached
            // even along a path that revisits it.
            if (draw.OperationViewModel.Alias == Alias) { return true; }
            // The indexer throws KeyNotFoundException for an origin whose alias is not among the
            // canvas children.
            if (visited[draw.OperationViewModel.Alias]) { return false; }

            if ((exclude != null) && (draw.OperationViewModel.Alias == exclude.OperationViewModel.Alias)) { return false; }
            visited[draw.OperationViewModel.Alias] = true;
            // Only Out, OutMany, Yes and No links are followed; other connection types are not
            // traversed.
            var next = draw.Connections.Where(c => c.Type is ConnectionType.Out or
                                                            ConnectionType.OutMany or
                                                            ConnectionType.Yes or
                                                            ConnectionType.No).ToList();
            foreach (var connection in next)
            {
                if (connection.Destination == null) { continue; }
                if (CanReachMeRecursive(connection.Destination.Origin, visited, exclude)) { return true; }
            }

            return false;
        }
    }
}

/*
 * Lets the user pick numeric-style properties of the operations on a drag-canvas branch, and saves
 * the picks as a map of operator alias, property name and display name, together with a timeout.
 * EnumerateBranch finds this operator by alias and follows its second connection. It renumbers
 * every operator from the branch start onward through the depth-first ParseBranch, which collects
 * the operators' view models. GetDisplayableProperties then reflects the properties of each view
 * model into PrimitivePropertySettings, and these are merged into PrimitvesProperties.
 * CreateConfiguration turns the selection flags into the map. HasChanges compares the map
 * regardless of order, and Cancel resets the flags from _propertyMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Controls.DrawingOperations;
using Cyclone.UserInterface.Interfaces.Logical;
using Common.Business.ModelAttributes;
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Logical;
using System.Reflection;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces.Operations;
using System.Collections.ObjectModel;
using System.Collections;
using Common.Utilities.Attributes;
using System.ComponentModel;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class EnterValueViewModel : LogicalViewModel, IEnterValueViewModel
    {
        private string _prompt;
        private readonly IDragCanvas _dragCanvas;
        /// <summary>
        /// Holds the highest index handed out so far in ParseBranch, so that sibling connections
        /// continue numbering after an earlier sibling's whole subtree.
        /// </summary>
        private int _lastIndex;
        private PrimitivePropertySettings _selectedPrimitive;
        /// <summary>
        /// Scratch list of one settings entry per branch view model, rebuilt on every
        /// EnumerateBranch call and then merged into PrimitvesProperties.
        /// </summary>
        private readonly IList<PrimitivePropertySettings> _tempPrimitvesProperties;
        private ObservableCollection<PrimitivePropertySettings> _primitvesProperties;
        private readonly IList<IOperationViewModel> _viewModels;
        /// <summary>
        /// Tuples of operator alias, property name and display name. It comes from the
        /// configuration at first and is replaced on each CreateConfiguration.
        /// InitializeFromConfiguration uses it, and HasChanges uses it while no branch has been
        /// enumerated.
        /// </summary>
        private IList<Tuple<string, string, string>> _propertyMap;
        private TimeSpan _timeout;

        public EnterValueViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.EnterValue, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            if (dragCanvas == null) throw new ArgumentNullException("dragCanvas");
            _dragCanvas = dragCanvas;
             
            var evc = opConfiguration == null ? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.EnterValue) as IEnterValueConfiguration : opConfiguration as IEnterValueConfiguration;
            // _propertyMap stays null when the configuration carries no map.
            if (evc?.PropertyMap != null)
            {
                _propertyMap = evc.PropertyMap;
            }

            // A configuration that is null or not an IEnterValueConfiguration throws here.
            Timeout = evc.Timeout;
            Prompt = "Map Values-Properties";
            _tempPrimitvesProperties = new ObservableCollection<PrimitivePropertySettings>();
            _viewModels = new ObservableCollection<IOperationViewModel>();
        }

        public string Prompt
        {
            get
            {
                return _prompt;
            }
            set
            {
                _prompt = value;
                NotifyPropertyChanged("", "Prompt");
            }
        }
     
        public ObservableCollection<PrimitivePropertySettings> PrimitvesProperties
        {
            get
            {
                return _primitvesProperties;
            }
            set
            {
                _primitvesProperties = value;
                NotifyPropertyChanged("", "PrimitvesProperties");
            }
        }

        public PrimitivePropertySettings SelectedPrimitive
        {
            get
            {
                return _selectedPrimitive;
            }
            set
            {
                _selectedPrimitive = value;
                NotifyPropertyChanged("", "SelectedPrimitive");
            }
        }

        public TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                // Setting the same value again raises no notification.
                if (value == _timeout) return;
                _timeout = value;
                NotifyPropertyChanged("", "Timeout");
            }
        }

        public IOperationConfiguration CreateConfiguration(int index, int nextIndex)
        {
            // If the branch was never enumerated, the map loaded from the configuration is saved
            // unchanged.
            if (_primitvesProperties != null)
            {
                // Example: an entry "Pump1" whose Flow key is selected and whose Rate key is not
                // gives the single tuple ("Pump1", "Flow", Flow's display name). Keys marked
                // MapAlways are always selected, so they are always included.
                _propertyMap = (from pair in _primitvesProperties
                                from property in pair.Keys.Where(i => i.IsSelected)
                                select new Tuple<string, string, string>(pair.Name, property.Name, property.DisplayName)).ToList();
            }

            Configuration = OperationConfigurationFactory.CreateEnterValueConfiguration(Alias, index, nextIndex, _propertyMap, Timeout);
            return Configuration;
        }

        public void EnumerateBranch()
        {
            // If no operator on the canvas has this alias, or its second connection has no
            // destination, the else branch clears the list and the selection.
            var op = _dragCanvas.DrawingOperatorChildren.FirstOrDefault(i => i.OperationViewModel != null && i.OperationViewModel.Alias == Alias);
            if (op?.Connections[1].Destination != null)
            {
                var branchStartOperator = op.Connections[1].Destination.Origin;
                var startIndex = _dragCanvas.DrawingOperatorChildren.IndexOf(branchStartOperator);
                var count = _dragCanvas.DrawingOperatorChildren.Count;
                // Takes every operator listed at or after the branch start, in the same order.
                // Example: count 10 and startIndex 6 give the last 4 operators. Resetting their
                // Index to -1 marks them unvisited for ParseBranch.
                var oldBranch = _dragCanvas.DrawingOperatorChildren.Reverse().Take(count - startIndex).Reverse();
                foreach (var o in oldBranch)
                {
                    o.Index = -1;
                }

                _viewModels.Clear();
                _tempPrimitvesProperties.Clear();
                // Numbering of the branch starts at 1.
                ParseBranch(branchStartOperator, 1);

                foreach (var viewModel in _viewModels)
                {
                    // Adds one settings entry per collected view model, in _viewModels order, so
                    // the branch start comes last.
                    GetDisplayableProperties(viewModel);
                }

                var init = false;
                if (PrimitvesProperties == null)
                {
                    init = true;
                    PrimitvesProperties = new ObservableCollection<PrimitivePropertySettings>();
                }

                // Reversing puts the branch start first. An entry is appended only if no entry
                // with the same alias exists yet and it has at least one key. Entries that already
                // exist keep their own objects and selection flags.
                foreach (var set in _tempPrimitvesProperties.Reverse())
                {
                    var prop = PrimitvesProperties.FirstOrDefault(i => i.Name == set.Name);
                    if (prop == null && set.Keys.Any())
                    {
                        PrimitvesProperties.Add(set);
                    }
                }

                //delete primitives that don't exist in branch
                for (var i = 0; i < PrimitvesProperties.Count; i++)
                {
                    var primitive = PrimitvesProperties[i];
                    var removed = _tempPrimitvesProperties.FirstOrDefault(o => o.Name == primitive.Name);
                    
                    if(removed == null)
                    {
                        PrimitvesProperties.Remove(primitive);
                        // Stepping back after a removal keeps the loop from skipping the item that
                        // moved into this slot.
                        i--;
                    }
                }

                if (init)
                {
                    // Selection flags are restored from the saved map only when the list was first
                    // created; later calls keep the user's flags on the entries that survive.
                    InitializeFromConfiguration();
                }

                // The current selection is kept if it is still in the list; otherwise the first
                // entry, or null, is selected.
                if (!PrimitvesProperties.Contains(_selectedPrimitive))
                {
                    SelectedPrimitive = PrimitvesProperties?.FirstOrDefault();
                }
            }
            else
            {
                PrimitvesProperties?.Clear();
                SelectedPrimitive = null;
            }
        }

        public override string Tooltip => "Supports primitives exposing integers and floats";

        public override bool HasChanges
        {

            get
            {
                var configuration = Configuration as IEnterValueConfiguration;
                // The current pairs come from the selection flags once a branch has been
                // enumerated, and from _propertyMap before that; display names are ignored.
                var currentMap = _primitvesProperties == null ? (_propertyMap ?? new List<Tuple<string, string, string>>()).Select(p => new KeyValuePair<string, string>(p.Item1, p.Item2)).ToList() : _primitvesProperties.SelectMany(pair => pair.Keys.Where(i => i.IsSelected), (pair, property) => new KeyValuePair<string, string>(pair.Name, property.Name)).ToList();

                var savedMap = configuration.PropertyMap ?? new List<Tuple<string, string, string>>();
                // Compares as sets: equal counts and containment in both directions, so order does
                // not matter. Example: [(A,x),(A,x)] against [(A,x),(B,y)] has equal counts, but
                // (B,y) is missing from the current map, so it counts as a change.
                var hasSame = currentMap.Count == savedMap.Count && currentMap.All(kvp => savedMap.Any(p => p.Item1 == kvp.Key && p.Item2 == kvp.Value)) && savedMap.All(p => currentMap.Any(kvp => kvp.Key == p.Item1 && kvp.Value == p.Item2));
                if (!hasSame) return true;

                if (_timeout != configuration.Timeout) return true;
                return base.HasChanges;
            }
        }

        public override void Cancel()
        {
            // Clears the selection flags of every editable listed property before the saved map
            // sets them again.
            foreach (var property in _primitvesProperties.SelectMany(p => p.Keys).Where(k => k.IsEnabled))
            {
                property.IsSelected = false;
            }
            // Restores from _propertyMap, which holds the map from the last CreateConfiguration or
            // the constructor's configuration.
            InitializeFromConfiguration();

            var eb = Configuration as IEnterValueConfiguration;
            if (eb != null)
            {
                // Timeout is restored only when Configuration is an enter-value configuration.
                Timeout = eb.Timeout;
            }
        }

        private void InitializeFromConfiguration()
        {
            if (_primitvesProperties != null && _propertyMap != null)
            {
                foreach (var primitive in _primitvesProperties)
                {
                    // This pass only sets flags to true, never clears them, which is why Cancel
                    // clears the editable ones first.
                    var equals = _propertyMap.FirstOrDefault(i => i.Item1 == primitive.Name);
                    if (equals?.Item1 == primitive.Name)
                    {
                        foreach (var property in primitive.Keys)
                        {
                            var eql = _propertyMap.FirstOrDefault(i => i.Item1 == primitive.Name && i.Item2 == property.Name);
                            if (eql?.Item2 == property.Name)
                            {
                                property.IsSelected = true;
                            }
                        }
                    }
                }
            }
        }

        private void GetDisplayableProperties(IOperationViewModel vm)
        {
            var primitiveContainer = new PrimitivePropertySettings { Name = vm.Alias };

            // Only public properties that carry DisplayNameAttribute directly on the view model's
            // runtime type are listed.
            var dispProps = from p in vm.GetType().GetProperties()
                            where p.IsDefined(typeof(DisplayNameAttribute), false)
                            select new { PropertyName = p.Name, DisplayName = p.GetCustomAttributes(typeof(DisplayNameAttribute), false).Cast<DisplayNameAttribute>().Single().DisplayName, Type = p.PropertyType };

            // Properties marked MapAlways become keys that are pre-selected and disabled; such a
            // property is still listed only if it also has a display name.
            var doNotAllowMutate = (from p in vm.GetType().GetProperties()
                                    where p.IsDefined(typeof(MapAlwaysAttribute), false)
                                    select new { PropertyName = p.Name, }).ToList();

            foreach (var property in dispProps)
            {
                var hasKey = doNotAllowMutate.FirstOrDefault(i => i.PropertyName == property.PropertyName) != null;
                primitiveContainer.Keys.Add(new PropertyPair(property.PropertyName, property.DisplayName, property.Type, hasKey));
            }

            _tempPrimitvesProperties.Add(primitiveContainer);
        }

        private void ParseBranch(IDrawingOperator child, int index)
        {
            var tempIndex = child.Index == -1 ? index : child.Index;
            // An operator that already has an index ends the walk here, so shared targets and
            // cycles are visited once.
            if (child.Index != -1) return;

            child.Index = tempIndex;

            _lastIndex = tempIndex;

            // Only active connections are followed.
            var unvisitedPaths = child.Connections.Where(i => i.IsActive);
            foreach (var connection in unvisitedPaths)
            {
                // Example: an operator numbered 1 has two active connections. If the first child's
                // subtree numbers up to 4, the second child gets 5.
                index = _lastIndex;
                ParseBranch(connection.Destination.Origin, ++index);
            }

            if (child.OperationViewModel != null)
            {
                // The view model is added after its descendants, so the branch start is added
                // last.
                _viewModels.Add(child.OperationViewModel);   
            }
        }
    }

    /// <summary>
    /// One operator's alias and the properties it offers for mapping.
    /// </summary>
    public class PrimitivePropertySettings
    {
        public PrimitivePropertySettings()
        {
            Keys = new List<PropertyPair>();
        }

        public string Name { get; set; }
        public IList<PropertyPair> Keys { get; set; }
    }

    /// <summary>
    /// A pre-selected pair is disabled and selected; Cancel clears only enabled pairs, so such a
    /// pair stays selected.
    /// </summary>
    public class PropertyPair
    {
        public PropertyPair(string name, string displayName, Type type, bool isPreSelected)
        {
            Name = name;
            DisplayName = displayName;
            Type = type;
            IsEnabled = true;
            if (isPreSelected)
            {
                IsEnabled = false;
                IsSelected = true;
            }
        }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public Type Type { get; set; }
        public bool IsSelected { get; set; }
        public bool IsEnabled { get; }
    }
}

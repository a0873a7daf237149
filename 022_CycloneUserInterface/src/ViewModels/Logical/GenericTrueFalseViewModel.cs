using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.DataSharing;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    /// <summary>
    /// Editor for a yes/no step that tests rules against the shared data another step of the
    /// sequence writes; the rule rows are picked from the tree of the data's properties.
    /// </summary>
    public class GenericTrueFalseViewModel : ConditionalViewModel, IGenericTrueFalseViewModel
    {
        private static readonly IList<Type> SharedDataTypes = new List<Type> { typeof(IHowSharedData), typeof(IGeoCalSharedData), typeof(IDatabaseMigrationSharedData) };

        private LogicalItem _selectedItem;
        private LogicalItem _selectedTreeItem;
        private DelegateCommand _addCommand;
        private DelegateCommand _deleteCommand;

        public GenericTrueFalseViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration opConfiguration = null, IDragCanvas dragCanvas = null)
            : base(OperationPrimitive.GenericTrueFalse, new CancellationTokenSource(), operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // Only writers of shared data are offered as the source.
            SetTypeFilter(SharedDataTypes);
            LogicalItems = new ObservableCollection<LogicalItem>();

            if ((opConfiguration ?? operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.GenericTrueFalse)) is IGenericTrueFalseConfiguration configuration)
            {
                Title = configuration.Title;
                Prompt = configuration.Prompt;
                LoadRules(configuration);
            }
        }

        public ICommand AddCommand => _addCommand ??= new DelegateCommand(Add);

        public ICommand DeleteCommand => _deleteCommand ??= new DelegateCommand(Delete);

        /// <summary>
        /// The rule rows, in evaluation order.
        /// </summary>
        public ObservableCollection<LogicalItem> LogicalItems { get; }

        /// <summary>
        /// The properties of the data read from the source, under one root named after its type,
        /// so each leaf's QualifiedName is the path the step resolves at run time.
        /// </summary>
        public IEnumerable<LogicalItem> LogicalItemTree
        {
            get
            {
                if (ReadType == null) return Enumerable.Empty<LogicalItem>();

                var root = new LogicalItem(ReadType.Name, ReadType.Name);
                LogicalItem.RegisterProperties(ReadType, root);
                return new[] { root };
            }
        }

        public LogicalItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                NotifyPropertyChanged();
            }
        }

        public LogicalItem SelectedTreeItem
        {
            get => _selectedTreeItem;
            set
            {
                _selectedTreeItem = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// (qualified name, action, value, value type, logic item joining the next row).
        /// </summary>
        private IList<Tuple<string, ActionItem, object, Type, LogicItem>> Rule =>
            LogicalItems.Select(i => Tuple.Create(i.QualifiedName, i.SelectedActionItem, i.SetValue, i.Type, i.SelectedLogicItem)).ToList();

        public override bool HasChanges
        {
            get
            {
                if (!(Configuration is IGenericTrueFalseConfiguration configuration)) return base.HasChanges;

                var saved = configuration.Rule ?? new List<Tuple<string, ActionItem, object, Type, LogicItem>>();
                var current = Rule;
                return base.HasChanges || configuration.Prompt != Prompt || saved.Count != current.Count ||
                       saved.Where((rule, i) => rule.Item1 != current[i].Item1 || rule.Item2 != current[i].Item2 ||
                                                rule.Item5 != current[i].Item5 || !Equals(rule.Item3?.ToString(), current[i].Item3?.ToString())).Any();
            }
        }

        public override void Cancel()
        {
            base.Cancel();
            if (Configuration is IGenericTrueFalseConfiguration configuration)
            {
                Prompt = configuration.Prompt;
                LoadRules(configuration);
            }
        }

        public override IOperationConfiguration CreateConfiguration(int id, int trueIndex, int falseIndex)
        {
            Configuration = OperationConfigurationFactory.CreateGenericTrueFalseConfiguration(Alias, id, trueIndex, falseIndex, Title, Prompt, Rule, SourceSequencePrimitive, ReadType);
            return Configuration;
        }

        /// <summary>
        /// A newly chosen source with a known data type becomes the type read, and the tree follows.
        /// </summary>
        protected override void NotifySourceChanged()
        {
            if (SourceType == null) return;

            ReadType = SourceType;
            NotifyPropertyChanged(nameof(LogicalItemTree));
        }

        private void Add()
        {
            // Only leaves carry a value type, so group nodes cannot become rules.
            if (_selectedTreeItem?.Type == null) return;

            var item = new LogicalItem(_selectedTreeItem);
            item.SelectedActionItem = item.ActionItems.First().Item1;
            LogicalItems.Add(item);
            SelectedItem = item;
        }

        private void Delete()
        {
            if (_selectedItem == null) return;

            LogicalItems.Remove(_selectedItem);
            SelectedItem = LogicalItems.FirstOrDefault();
        }

        private void LoadRules(IGenericTrueFalseConfiguration configuration)
        {
            LogicalItems.Clear();
            if (configuration.Rule == null) return;

            // A loaded row is named by its full path, which is also its qualified name.
            foreach (var rule in configuration.Rule)
            {
                LogicalItems.Add(new LogicalItem(rule.Item1, rule.Item1, type: rule.Item4, value: rule.Item3)
                {
                    SelectedActionItem = rule.Item2,
                    SelectedLogicItem = rule.Item5
                });
            }
        }
    }
}

/*
 * Backs the editor for a conditional operation that tests a list of parameter conditions, each a
 * parameter ID, a math operation and a term. The constructor gets the parameter adapter from
 * InterfaceRepository, copies Prompt and Title from the passed configuration or from a factory
 * default, then fills ParameterOperations from the base Configuration. The user picks a tree item
 * from CategoryTree, and Add and Delete edit the list. HasChanges compares Prompt, Title and the
 * list against Configuration, Cancel restores them from it, and CreateConfiguration turns the list
 * into tuples and stores the result as the new Configuration.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common.Business;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels.Logical
{
	public class IsParameterValidViewModel : ConditionalViewModel, IIsParameterValid
	{
		#region Fields

		private readonly IParameterManagerAdapter			_parameterManagerAdapter;
		private readonly IOpenSaveFileService				_openSaveFileService;

		private ObservableCollection<ParameterOperation>	_parameterOperations;
		private ParameterOperation							_selectedParameterOperation;
		private ParameterTypeViewModel						_selectedTreeItem;

		#endregion


		#region Constructors and Destructor

		public IsParameterValidViewModel(IOperationConfigurationFactory operationConfigurationFactory, IOpenSaveFileService openSaveFileService, IOperationConfiguration opConfiguration = null) :
										 base(OperationPrimitive.IsParameterValid, new System.Threading.CancellationTokenSource(), operationConfigurationFactory, opConfiguration)
		{
			// The adapter comes from a shared repository, not from the constructor, so a missing
			// registration fails here at construction.
			_parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>();

			if (_parameterManagerAdapter == null)
				throw new NullReferenceException(nameof(_parameterManagerAdapter));

			if (openSaveFileService == null)
				throw new ArgumentNullException(nameof(openSaveFileService));

			_openSaveFileService = openSaveFileService;

			// If an existing configuration is being passed into this ViewModel then we want to initialize the class with the
			// members of that configuration
			if (opConfiguration == null)
			{
				// This is being created new -- we need to create a default configuration
				ILogicalConfiguration config = operationConfigurationFactory.GetLogicalConfiguration(OperationPrimitive.IsParameterValid) as ILogicalConfiguration;

				// If the factory returns null or another configuration type, Prompt and Title keep
				// whatever the base class set.
				if (config is IIsParameterValidConfiguration)
				{
					// The config is being passed from the control panel mode selector -- what are its values
					Prompt = (config as IIsParameterValidConfiguration).Prompt;
					Title = (config as IIsParameterValidConfiguration).Title;
				}
			}
			else if (opConfiguration is IIsParameterValidConfiguration)
			{
				Prompt = (opConfiguration as IIsParameterValidConfiguration).Prompt;
				Title = (opConfiguration as IIsParameterValidConfiguration).Title;
			}

			// The collection must exist before InitializeFromConfiguration, which adds to it.
			_parameterOperations = new ObservableCollection<ParameterOperation>();

			// This reads the base Configuration, not the factory default above, so a new view
			// model with no IIsParameterValidConfiguration there starts with an empty list.
			InitializeFromConfiguration();
		}

		#endregion

		#region Commands

		private DelegateCommand _addCommand;
		public ICommand AddCommand => _addCommand ??= new DelegateCommand(Add);

		private DelegateCommand _deleteCommand;
		public ICommand DeleteCommand => _deleteCommand ??= new DelegateCommand(Delete);

		#endregion

		#region Properties

		public ParameterTypeViewModel	SelectedTreeItem
		{
			get
			{
				return _selectedTreeItem;
			}
			set
			{
				_selectedTreeItem = value;
				// Only the selection binding refreshes.
				NotifyPropertyChanged(nameof(SelectedTreeItem));
			}
		}

		public ObservableCollection<ParameterOperation>	ParameterOperations
		{
			get
			{
				return _parameterOperations;
			}
			set
			{
				_parameterOperations = value;
				// An empty property name tells bindings that every property may have changed, not
				// just this one.
				NotifyPropertyChanged(String.Empty);
			}
		}

		public ParameterOperation	SelectedParameterOperation
		{
			get
			{
				return _selectedParameterOperation;
			}
			set
			{
				_selectedParameterOperation = value;
				NotifyPropertyChanged(nameof(SelectedParameterOperation));
			}
		}

		/// <summary>
		/// A new list is built on each get. Each category except Base and Misc becomes one node,
		/// and each node gets the single subcategory Misc.
		/// </summary>
		public IList<CategoryViewModel>	CategoryTree
		{
			get
			{
				IList<CategoryViewModel>		categoryViewModelList = new List<CategoryViewModel>();
				SubCategory[]					fakeSubCategoryArray = new[] { SubCategory.Misc };

				foreach (Category category in System.Enum.GetValues(typeof(Category)).Cast<Category>())
				{
					if ((category == Category.Base)	||
						(category == Category.Misc))
						continue;

					categoryViewModelList.Add(new CategoryViewModel(category, fakeSubCategoryArray, null, null, _parameterManagerAdapter, true));
				}

				return categoryViewModelList;
			}
		}

		#endregion

		#region Methods

		private void InitializeFromConfiguration()
		{
			if (!(Configuration is IIsParameterValidConfiguration configuration))
				return;

			if (configuration.ParameterList != null)
				foreach (Tuple<ParameterIDs, MathOperation, object> viewModel in configuration.ParameterList)
				{
					MathOperation		mathOperation;

					// Item2 is already a MathOperation, so this round trip through its string
					// gives back the same member.
					System.Enum.TryParse(viewModel.Item2.ToString(), out mathOperation);

					IParameter	parameter =  _parameterManagerAdapter.GetParameter(viewModel.Item1);

					// Loaded entries have UpdateDb and UpdateFw set to false. A parameter the
					// adapter does not know falls back to the String value type.
					_parameterOperations.Add(new ParameterOperation(_openSaveFileService)
												{
													ParameterIDs = viewModel.Item1,
													MathOperation = mathOperation,
													Term = viewModel.Item3,
													UpdateDb = false,
													UpdateFw = false,
													Type = (parameter != null) ? parameter.ValueType : Common.Services.ValueType.String
												});
				}
		}

		private void Add()
		{
			if (_selectedTreeItem != null)
			{
				// This allows at most one entry per ParameterIDs, so adding the same tree item
				// twice does nothing.
				ParameterOperation po = _parameterOperations.FirstOrDefault(i => i.ParameterIDs == _selectedTreeItem.ParameterIDs);

				if (po != null)
					return;

				IParameter	p = _parameterManagerAdapter.GetParameter(_selectedTreeItem.ParameterIDs);

				// A parameter the adapter cannot find is logged, and nothing is added.
				if (p == null)
				{
					Logger.Log(LogLevel.Warn, $"Parameter {_selectedTreeItem.ParameterIDs} not found, check parameters in Cyclone.db");
					return;
				}

				// A new entry starts as Equal with term 0, typed by the parameter's ValueType.
				ParameterOperations.Add(new ParameterOperation(_openSaveFileService)
											{
												ParameterIDs = _selectedTreeItem.ParameterIDs,
												MathOperation = MathOperation.Equal,
												Term = 0,
												Type = p.ValueType
											});

				NotifyPropertyChanged("ParameterOperations", "Add");
			}
		}

		private void Delete()
		{
			if (_selectedParameterOperation != null)
			{
				ParameterOperations.Remove(_selectedParameterOperation);

				// Selection moves to the first remaining entry, or to null once the list is empty.
				SelectedParameterOperation = _parameterOperations.FirstOrDefault();

				NotifyPropertyChanged("ParameterOperations", "Delete");
			}
		}

		public override Boolean HasChanges
		{
			get
			{
				Boolean		localOperationChanges = false;

				if (Configuration is IIsParameterValidConfiguration config)
				{
					if (Prompt != config.Prompt)
						localOperationChanges = true;

					if (!localOperationChanges)
						if (Title != config.Title)
							localOperationChanges = true;

					if (!localOperationChanges)
					{
						// Check to see if the parameter list has changed.
						if (config.ParameterList != null)
						{
							// A count mismatch alone marks a change. With equal counts, every
							// stored tuple must still find a matching entry.
							if (config.ParameterList.Count != _parameterOperations.Count)
								localOperationChanges = true;
							else
								foreach (Tuple<ParameterIDs, MathOperation, object> item in config.ParameterList)
								{
									// The match needs ID, operation and term together. For
									// example, stored (X, Equal, 5) against an edited (X, Equal,
									// 6) finds nothing, so the list counts as changed.
									ParameterOperation currentParameterOperation = _parameterOperations.FirstOrDefault(i => i.ParameterIDs == item.Item1 && i.MathOperation == item.Item2 && i.Term == item.Item3);
			
									if (currentParameterOperation == null)
									{
										localOperationChanges = true;
										break;
									}
								}
						}
						else
						{
							// A null stored list is treated as empty, so any entry counts as a
							// change.
							if (_parameterOperations.Any())
								localOperationChanges = true;
						}
					}
				}
		
				// The base class's changes are combined with the local ones, so either side alone
				// makes this true.
				return base.HasChanges | localOperationChanges;
			}
		}

		public override void Cancel()
		{
			base.Cancel();

			if (Configuration is IIsParameterValidConfiguration config)
			{
				Prompt = config.Prompt;
				Title = config.Title;
				// The list is cleared first because InitializeFromConfiguration only appends, and
				// the entries would otherwise be doubled.
				_parameterOperations.Clear();

				InitializeFromConfiguration();
			}
		}

		public override IOperationConfiguration	CreateConfiguration(Int32 id, Int32 trueIndex, Int32 falseIndex)
		{
			IList<Tuple<ParameterIDs, MathOperation, object>>		tupleParameterList = new List<Tuple<ParameterIDs, MathOperation, object>>();

			foreach (ParameterOperation viewModel in _parameterOperations)
			{
				tupleParameterList.Add(new Tuple<ParameterIDs, MathOperation, object>(viewModel.ParameterIDs, viewModel.MathOperation, viewModel.Term));
			}

			// Storing the result as Configuration makes it the new baseline for HasChanges and
			// Cancel.
			Configuration = OperationConfigurationFactory.CreateIsParameterValidConfiguration(Alias, id, trueIndex, falseIndex, Title, Prompt, tupleParameterList);
			return Configuration;
		}

		#endregion
	}
}

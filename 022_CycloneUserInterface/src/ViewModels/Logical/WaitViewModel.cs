/*
 * View model for a Wait operation. It edits a timeout in milliseconds, a required action, and
 * optionally a parameter whose value supplies the timeout. The constructor reads its starting
 * values from the given configuration or, when none is given, from the factory's configuration for
 * the primitive. HasChanges compares the edited fields with the stored Configuration, Cancel
 * restores them from it, and CreateConfiguration builds a new wait configuration from them. When
 * UseParameter is on, choosing a parameter through SelectedTreeItem, or calling
 * CheckParameterTime, converts that parameter's value to milliseconds and writes it to TimeoutMs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces.Configuration.Logical;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Factories;
using Common.Business.Operations;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Common.Utilities;
using Cyclone.UserInterface.Interfaces;
using Cyclone.UserInterface.Interfaces.Logical;

// ReSharper disable once CheckNamespace
namespace Cyclone.UserInterface.ViewModels.Logical
{
    using System.ComponentModel;

    public class WaitViewModel : LogicalViewModel, IWaitViewModel
    {
        #region Constructors

        public WaitViewModel(OperationPrimitive primitive, IOperationConfigurationFactory operationConfigurationFactory, IOperationConfiguration? opConfiguration = null, IDragCanvas? dragCanvas = null)
            : base(primitive, operationConfigurationFactory, opConfiguration, dragCanvas)
        {
            // The adapter is required: construction fails with NullReferenceException if the
            // repository returns null.
            _parameterManagerAdapter = InterfaceRepository.Get<IParameterManagerAdapter>() ?? throw new NullReferenceException(nameof(_parameterManagerAdapter));
            // A configuration of any other type leaves all fields at their default values.
            var waitConfiguration = opConfiguration == null
                ? operationConfigurationFactory.GetLogicalConfiguration(primitive) as IParameterWaitConfiguration
                : opConfiguration as IParameterWaitConfiguration;
            if (waitConfiguration != null)
            {
                SelectedAction = waitConfiguration.RequiredAction;
                // Example: a Timeout of 1.5 s gives TimeoutMs 1500; the cast drops fractions of a
                // millisecond, and this setter also rewrites Prompt.
                TimeoutMs = (int)waitConfiguration.Timeout.TotalMilliseconds;
                UseParameter = waitConfiguration.UseParameter;
                SelectedParameter = waitConfiguration.Parameter;
            }
        }

        #endregion

        #region Properties

        public string? Prompt
        {
            get => _prompt;
            set
            {
                _prompt = value;
                NotifyPropertyChanged(() => Prompt);
            }
        }

        public WaitAction SelectedAction
        {
            get => _selectedAction;
            set
            {
                _selectedAction = value;
                NotifyPropertyChanged(() => SelectedAction);
            }
        }

        [DisplayName("Wait Time (ms)")]
        public int TimeoutMs
        {
            get => _timeoutMs;
            set
            {
                _timeoutMs = value;
                NotifyPropertyChanged(() => TimeoutMs);
                // The prompt is rebuilt from every timeout change, so text set directly on Prompt
                // is replaced the next time; for example, 250 gives "Wait 250 ms".
                Prompt = $"Wait {_timeoutMs} ms";
            }
        }

        public bool UseParameter
        {
            get => _useParameter;
            set
            {
                _useParameter = value;
                NotifyPropertyChanged(() => UseParameter);
            }
        }

        public override bool HasChanges
        {
            get
            {
                // Without an IParameterWaitConfiguration only the base comparison counts;
                // otherwise the timeout, the UseParameter flag and the parameter are compared with
                // the stored values.
                var hasChanges = false;
                if (Configuration is IParameterWaitConfiguration waitConfiguration)
                {
                    hasChanges = (int)waitConfiguration.Timeout.TotalMilliseconds != _timeoutMs
                                 || waitConfiguration.UseParameter != _useParameter
                                 || waitConfiguration.Parameter != SelectedParameter;
                }
                return base.HasChanges || hasChanges;
            }
        }

        #endregion

        #region Public Functions

        public override void Cancel()
        {
            // Nothing is reset when there are no changes; otherwise base.Cancel runs first, and
            // then the wait fields are reloaded from Configuration.
            if (HasChanges)
            {
                base.Cancel();
                if (Configuration is IParameterWaitConfiguration waitConfiguration)
                {
                    // Setting TimeoutMs here also rewrites Prompt from the restored value.
                    TimeoutMs = (int)waitConfiguration.Timeout.TotalMilliseconds;
                    UseParameter = waitConfiguration.UseParameter;
                    SelectedParameter = waitConfiguration.Parameter;
                }
            }
        }

        public virtual IOperationConfiguration CreateConfiguration(int id, int nextOperationId)
        {
            // Configuration is replaced by the new object, so later HasChanges and Cancel compare
            // against it; the timeout goes back to a TimeSpan, with 1500 becoming 1.5 s.
            Configuration = OperationConfigurationFactory.CreateWaitConfiguration(OperationPrimitive.Wait, Alias, id, nextOperationId, Prompt, TimeSpan.FromMilliseconds(_timeoutMs), _useParameter, SelectedParameter);

            return Configuration;
        }

        #endregion

        #region Private & Protected Methods

        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region Fields

        private string? _prompt;

        private WaitAction _selectedAction;
        private int _timeoutMs;
        private bool _useParameter;
        private readonly IParameterManagerAdapter _parameterManagerAdapter;
        private ParameterTypeViewModel? _selectedTreeItem;
        private ParameterIDs _selectedParameter;


        #endregion

        public ParameterIDs SelectedParameter
        {
            get => _selectedParameter;
            set
            {
                _selectedParameter = value;
                NotifyPropertyChanged(() => SelectedParameter);
            }
        }

        /// <summary>
        /// The categories with parameters in the time units SetParameterTime converts; rebuilt on
        /// each read.
        /// </summary>
        public IList<CategoryViewModel> CategoryTree
        {
            get
            {
                var unitsTreeItems = new[] { Units.Microseconds, Units.Milliseconds, Units.Seconds, Units.Hours };
                var categories = new List<CategoryViewModel>();
                foreach (Category category in Enum.GetValues(typeof(Category)).Cast<Category>())
                {
                    // The Internal category is never offered, and categories without any matching
                    // parameter are left out.
                    if (category == Category.Internal) continue;
                    var categoryModel = new CategoryViewModel(category, null, unitsTreeItems, null, _parameterManagerAdapter);
                    if (categoryModel.Children.Any()) categories.Add(categoryModel);
                }

                return categories;
            }
        }

        public ParameterTypeViewModel? SelectedTreeItem
        {
            get => _selectedTreeItem;
            set
            {
                // A null selection is ignored, so the previous item, parameter and timeout stay as
                // they were.
                if (value is not null)
                {
                    _selectedTreeItem = value;
                    SetParameterTime(_selectedTreeItem.ParameterIDs);
                    SelectedParameter = _selectedTreeItem.ParameterIDs;
                    NotifyPropertyChanged(() => SelectedTreeItem);
                }
            }
        }

        internal void CheckParameterTime()
        {
            // Re-applies the selected parameter's current value; skipped when UseParameter is off
            // or no parameter is selected.
            if (UseParameter && SelectedParameter != ParameterIDs.None)
            {
                SetParameterTime(SelectedParameter);
            }
        }

        private void SetParameterTime(ParameterIDs parameterType)
        {
            // With UseParameter off, selecting a parameter changes SelectedParameter but leaves
            // TimeoutMs as it is.
            if (_useParameter)
            {
                var param = _parameterManagerAdapter.GetParameter(parameterType);
                // A parameter in any other unit leaves TimeoutMs unchanged.
                if (param.Units != Units.Microseconds && param.Units != Units.Milliseconds && param.Units != Units.Seconds && param.Units != Units.Hours)
                {
                    return;
                }

                var value = _parameterManagerAdapter.GetValue(parameterType, false);
                var maxValue = int.MaxValue;
                int timeoutMs;
                switch (param.Units)
                {
                    case Units.Microseconds:
                        // Microseconds are integer-divided by 1000 first, so 2500 µs gives 2 ms
                        // and any value under 1000 gives 0.
                        timeoutMs = (int)TimeSpan.FromMilliseconds(((int)value) / 1000).TotalMilliseconds;
                        TimeoutMs = timeoutMs > maxValue ? maxValue : timeoutMs;
                        break;
                    case Units.Milliseconds:
                        // Milliseconds pass through unchanged: 750 stays 750.
                        timeoutMs = (int)TimeSpan.FromMilliseconds((int)value).TotalMilliseconds;
                        TimeoutMs = timeoutMs > maxValue ? maxValue : timeoutMs;
                        break;
                    case Units.Seconds:
                        try
                        {
                            // Seconds are scaled by 1000, so 30 s gives 30000 ms.
                            timeoutMs = (int)TimeSpan.FromSeconds((int)value).TotalMilliseconds;
                        }
                        catch (OverflowException)
                        {
                            // An OverflowException during the conversion caps TimeoutMs at
                            // int.MaxValue.
                            TimeoutMs = maxValue;
                            break;
                        }
                        TimeoutMs = timeoutMs > maxValue ? maxValue : timeoutMs;
                        break;
                    case Units.Hours:
                        try
                        {
                            // Hours are scaled by 3,600,000, so 2 h gives 7200000 ms;
                            // TimeSpan.FromHours throws OverflowException above the TimeSpan range
                            // (about 256 million hours), and the catch turns that into
                            // int.MaxValue.
                            timeoutMs = (int)TimeSpan.FromHours((int)value).TotalMilliseconds;
                        }
                        catch (OverflowException)
                        {
                            TimeoutMs = maxValue;
                            break;
                        }
                        TimeoutMs = timeoutMs > maxValue ? maxValue : timeoutMs;
                        break;
                }
            }
        }
    }
}

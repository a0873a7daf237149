/*
 * A leaf tree node stands for one parameter id under a CategoryViewModel and exposes a bindable
 * tooltip. One constructor takes only an id and looks the description up through an optional
 * adapter. The other reads the description straight from an IParameter.
 */
using System;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class ParameterTypeViewModel : TreeViewItemViewModel
    {
        private readonly ParameterIDs _parameterType;
        private string _tooltip;

        public ParameterTypeViewModel(ParameterIDs parameterType, CategoryViewModel category, IParameterManagerAdapter parameterManagerAdapter = null)
            : base(category)
        {
            _parameterType = parameterType;
            // The lookup is skipped when there is no adapter or the id is UNDEFINED, which leaves
            // Tooltip null. A lookup that returns no parameter also gives a null Tooltip.
            if (parameterManagerAdapter != null && ParameterIDs != ParameterIDs.UNDEFINED)
            {
				var parameter = parameterManagerAdapter.GetParameter(ParameterIDs);
				Tooltip = parameter?.Description;
			}
        }

        public ParameterTypeViewModel(IParameter parameter, CategoryViewModel category) : base(category)
        {
            _parameterType = parameter.ParameterIDs;
            Tooltip = parameter.Description;
        }

        public ParameterIDs ParameterIDs => _parameterType;

        /// <summary>
        /// The name is the id's text, not the parameter's display name.
        /// </summary>
        public String Name => ParameterIDs.ToString();

        public string Tooltip
        {
            get => _tooltip;
            set
            {
                _tooltip = value;
                NotifyPropertyChanged("", nameof(Tooltip));
            }
        }
    }
}

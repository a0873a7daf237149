/*
 * Wraps an array of parameters for display, exposing them sorted by category along with the one
 * currently selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.MVVM;

namespace Cyclone.UserInterface.ViewModels
{
    public class EnterParametersViewModel : ModelBase
    {
        readonly IList<IParameter> _parameterList;
        IParameter? _selectedParameter;

        public EnterParametersViewModel(IParameter[]? parameters)
        {
            if (parameters is null) { throw new ArgumentNullException(nameof(parameters)); }

            _parameterList = parameters;
        }

        /// <summary>
        /// Each read builds a new sorted list; the stable OrderBy keeps the original order within a
        /// category.
        /// </summary>
        public IList<IParameter> ParameterList => _parameterList.OrderBy(i => i.Category).ToList();

        public IParameter? SelectedParameter
        {
            get => _selectedParameter;
            set
            {
                _selectedParameter = value;
                NotifyPropertyChanged();
            }
        }
    }
}

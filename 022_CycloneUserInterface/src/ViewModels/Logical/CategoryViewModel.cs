/*
 * Builds a tree-view root node for one Category and fills its Children with ParameterTypeViewModel
 * nodes taken from an IParameterManagerAdapter. The constructor picks one filter in a fixed order:
 * the subcategory filter first, then units, then value type, and otherwise no filter. Each path
 * can drop parameters that have an empty FwName. Without an adapter the node is still created, but
 * it has no children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.CommandClient.Interfaces;
using Common.Services;
using Common.Services.Interfaces;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    /// <summary>
    /// Attribute / Parameter relationship
    /// </summary>
    public class CategoryViewModel : TreeViewItemViewModel
    {
        private readonly Category _category;

        /// <summary>
        /// Passing null to the base makes this node a root with no parent. Only one filter is
        /// applied, even when several are passed. The subcategory filter is used only when it is
        /// non-empty and its first entry is not ALL, so {ALL, X} falls through to the units or
        /// value-type filter.
        /// </summary>
        public CategoryViewModel(Category category, SubCategory[] subCategoryFilter, Common.Services.Units[] unitsFilter = null, Common.Services.ValueType[] valueTypeFilter = null, Common.CommandClient.Interfaces.IParameterManagerAdapter parameterManagerAdapter = null, Boolean loadOnlyFwParameters = false)
            : base(null)
        {
            _category = category;

            if (parameterManagerAdapter != null)
            {
                // Parameters are gathered per subcategory and appended with AddRange, with no
                // duplicate removal. A parameter returned for two subcategories therefore gets two
                // child nodes.
                if (subCategoryFilter != null && subCategoryFilter.Any() && subCategoryFilter.First() != SubCategory.ALL)
                {
                    var parameters = new List<IParameter>();
                    foreach (var subCategory in subCategoryFilter)
                    {
                        IParameter[] subParameters = parameterManagerAdapter == null ? null : parameterManagerAdapter.GetParameters(category, subCategory, true);

                        if (subParameters != null && subParameters.Any())
                        {
                            parameters.AddRange(subParameters);
                        }
                    }

                    if (parameters.Any())
                    {
                        foreach (var parameter in parameters)
                        {
                            // When loadOnlyFwParameters is true, only parameters with a non-empty
                            // FwName become children. When it is false, every collected parameter
                            // does.
                            if (!loadOnlyFwParameters || !String.IsNullOrEmpty(parameter.FwName))
                                Children.Add(new ParameterTypeViewModel(parameter, this));
                        }
                    }
                }
                else if (unitsFilter != null)
                {
                    // The units filter keeps a parameter only if its Units value appears in
                    // unitsFilter. Null entries in the returned array are skipped.
                    IParameter[] list = parameterManagerAdapter.GetParameters(category, true);
                    var parameters = new List<IParameter>();
                    foreach (var parameter in list.ToList())
                    {
                        if (parameter != null && unitsFilter.Contains(parameter.Units))
                        {
                            parameters.Add(parameter);
                        }
                    }

                    if (parameters.Any())
                    {
                        foreach (var parameter in parameters)
                        {
                            if (!loadOnlyFwParameters || !String.IsNullOrEmpty(parameter.FwName))
                                Children.Add(new ParameterTypeViewModel(parameter, this));
                        }
                    }
                }
                else if (valueTypeFilter != null)
                {
                    // This path works like the units path but matches on ValueType instead.
                    IParameter[] list = parameterManagerAdapter.GetParameters(category, true);
                    var parameters = new List<IParameter>();
                    foreach (var parameter in list.ToList())
                    {
                        if (parameter != null && valueTypeFilter.Contains(parameter.ValueType))
                        {
                            parameters.Add(parameter);
                        }
                    }

                    if (parameters.Any())
                    {
                        foreach (var parameter in parameters)
                        {
                            if (!loadOnlyFwParameters || !String.IsNullOrEmpty(parameter.FwName))
                                Children.Add(new ParameterTypeViewModel(parameter, this));
                        }
                    }
                }
                else
                {
                    // With no filter, the node is built from the id and the adapter, so the child
                    // constructor fetches the parameter again to get its tooltip.
                    IParameter[] parameters = parameterManagerAdapter.GetParameters(category, true);
                    foreach (var parameter in parameters)
                    {
                        if (!loadOnlyFwParameters || !String.IsNullOrEmpty(parameter.FwName))
                            Children.Add(new ParameterTypeViewModel(parameter.ParameterIDs, this, parameterManagerAdapter));
                    }
                }
            }
        }

        /// <summary>
        /// The display name is the enum-style text of the category value.
        /// </summary>
        public String Name => _category.ToString();
    }
}

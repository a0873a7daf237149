using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common.Business;
using Common.Hardware;
using Common.Services;
using SecurityApi;

namespace Cyclone.UserInterface.ViewModels.Primitives
{
    /// <summary>
    /// DataTemplate for Properties and EnumValues
    /// </summary>
    public class PropertyDataTemplateSelector : DataTemplateSelector
    {
        #region Step 5.1

        #region Properties
        
        /// <summary>
        /// The default or text member item template
        /// </summary>
        public DataTemplate DefaultDataTemplate { private get; set; }

        /// <summary>
        /// The data template for printhead status
        /// </summary>
        public DataTemplate PrintheadStatusDataTemplate { private get; set; }
  
        /// <summary>
        /// The data template for printer status
        /// </summary>
        public DataTemplate PrinterStatusDataTemplate { private get; set; }

        /// <summary>
        /// The data template for error severity
        /// </summary>
        public DataTemplate ErrorSeverityDataTemplate { private get; set; }

        /// <summary>
        /// The data template for expressions
        /// </summary>
        public DataTemplate ExpressionDataTemplate { private get; set; }

        /// <summary>
        /// The data template for extended expressions
        /// </summary>
        public DataTemplate ExtendedExpressionDataTemplate { private get; set; }
        /// <summary>
        /// These templates are matched to enum types in SelectTemplate; a null template yields no
        /// matching display for that enum.
        /// </summary>
        public DataTemplate HaspStatusTemplate { private get; set; }
        public DataTemplate LoadCellCalibStatusTemplate { private get; set; }
        public DataTemplate HrwStepsTemplate { private get; set; }
        public DataTemplate HOWChannelStatusTemplate { private get; set; }
        public DataTemplate MachineTypeTemplate { private get; set; }
        public DataTemplate UserResponseDataTemplate { private get; set; }
        public DataTemplate ScaleErrorsTemplate { private get; set; }
        public DataTemplate CollectServiceDataStatusTemplate { private get; set; }

        #endregion

        #endregion

        #region Step 9.1

        /// <summary>
        /// The mapping from the enum type to the method that provides the data template for it
        /// </summary>
        private Dictionary<Type, Func<DataTemplate>> _enumStatusFormat;

        /// <summary>
        /// Selects the given item's template
        /// </summary>
        /// <param name="item">The item to find a template for</param>
        /// <returns>The template</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The map is built once, on the first selection. The lambdas read the template
            // properties when called, so a template assigned after this point is still used.
            _enumStatusFormat ??= new Dictionary<Type, Func<DataTemplate>>
            {
                { typeof(PrintheadStatus), () => PrintheadStatusDataTemplate },
                { typeof(PrinterStatus), () => PrinterStatusDataTemplate },
                { typeof(ErrorSeverity), () => ErrorSeverityDataTemplate },
                { typeof(TDongleConnectionStatus), () => HaspStatusTemplate },
                { typeof(HRWStep), () => HrwStepsTemplate },
                { typeof(HOWChannelStatus), () => HOWChannelStatusTemplate },
                { typeof(LoadCellCalibStatus), () => LoadCellCalibStatusTemplate },
                { typeof(ChannelType), () => DefaultDataTemplate },
                { typeof(MachineType), () => MachineTypeTemplate },
                { typeof(UserResponse), () => UserResponseDataTemplate },
                { typeof(ScaleErrors), () => ScaleErrorsTemplate },
                { typeof(CollectServiceDataStatus), () => CollectServiceDataStatusTemplate }                

            };

            // Any item that is not a BitSampleItem gets the default display.
            if (item is BitSampleItem property)
            {
                // The string form of this value is what gets matched against the enum member names
                // below.
                object propertyValue = property.SetValue;

                // A null value gets the default display, whatever its type or expression flags.
                if (propertyValue != null)
                {
                    // This check comes before the extended-expression and enum checks, so an item
                    // flagged as both kinds of expression gets the expression display. Any value
                    // other than true falls through.
                    if (property.IsExpression == true)
                    {
                        return ExpressionDataTemplate;
                    }
                    
                    // Extended expressions get the default display and skip the enum lookup.
                    if (property.IsExtendedExpression == true)
                    {
                        return DefaultDataTemplate;
                    }
                    
                    // Check for template selection by enum type
                    foreach (KeyValuePair<Type, Func<DataTemplate>> kv in _enumStatusFormat)
                    {
                        // Does the property's enum type have a registered format object
                        if (property.Type == kv.Key)
                        {
                            // Override the status text if the value matches a special case
                            string[] optionNames = Enum.GetNames(property.Type);
                            // The value must equal a member name exactly or in all lower case. For
                            // a member "Ready", both "Ready" and "ready" match, but "READY" does
                            // not and falls back to the default display. A value that is not one
                            // of the enum's names also falls back.
                            if (optionNames.Any(strItem => propertyValue.ToString() == strItem || propertyValue.ToString() == (strItem).ToLower()))
                            {
                                // Return the registered format
                                return kv.Value();
                            }
                        }
                    }
                }
            }
            // This is the fallback for unmatched types, names and null values.
            return DefaultDataTemplate;
        }
        #endregion
    }
}

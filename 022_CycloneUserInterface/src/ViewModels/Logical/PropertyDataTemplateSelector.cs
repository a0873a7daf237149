/*
 * Picks a WPF data template for a status item. Expression items get the expression template, and
 * extended expressions get the default one. An item whose Type is in a fixed set of enums gets
 * that enum's template only when its value, as text, matches one of the enum's member names.
 * Everything else gets the default template. The type-to-template table holds lambdas, so it reads
 * the template properties when a template is chosen, not when the table is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common.Hardware;
using Common.Services;

namespace Cyclone.UserInterface.ViewModels.Logical
{
    public class PropertyDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// The setters are public and the getters private, so outside code can assign templates but
        /// only this class reads them; an unset template makes its case return null.
        /// </summary>
        public DataTemplate DefaultDataTemplate { private get; set; }
        public DataTemplate PrintheadStatusDataTemplate { private get; set; }
        public DataTemplate PrinterStatusDataTemplate { private get; set; }
        public DataTemplate ErrorSeverityDataTemplate { private get; set; }
        public DataTemplate ExpressionDataTemplate { private get; set; }
        public DataTemplate ExtendedExpressionDataTemplate { private get; set; }
        public DataTemplate HaspStatusTemplate { private get; set; }
        public DataTemplate LoadCellCalibStatusTemplate { private get; set; }
        public DataTemplate HrwStepsTemplate { private get; set; }
        public DataTemplate HOWChannelStatusTemplate { private get; set; }
        public DataTemplate MachineTypeTemplate { private get; set; }
        public DataTemplate UserResponseDataTemplate { private get; set; }
        public DataTemplate ScaleErrorsTemplate { private get; set; }
        public DataTemplate CollectServiceDataStatusTemplate { private get; set; }

        private Dictionary<Type, Func<DataTemplate>> _enumStatusFormat = null;

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The table is built lazily on the first call and reused for the lifetime of this
            // selector.
            if (_enumStatusFormat == null)
            {
                _enumStatusFormat = new Dictionary<Type, Func<DataTemplate>>()
                {
                    {typeof(PrintheadStatus), ()=>PrintheadStatusDataTemplate},
                    {typeof(PrinterStatus), ()=>PrinterStatusDataTemplate},
                    {typeof(ErrorSeverity), ()=>ErrorSeverityDataTemplate},
                    {typeof(SecurityApi.TDongleConnectionStatus), ()=>HaspStatusTemplate},
                    {typeof(Common.Business.HRWStep), ()=>HrwStepsTemplate},
                    {typeof(HOWChannelStatus), ()=>HOWChannelStatusTemplate},
                    {typeof(LoadCellCalibStatus), ()=>LoadCellCalibStatusTemplate},
                    {typeof(ChannelType), ()=>DefaultDataTemplate},
                    {typeof(MachineType), ()=>MachineTypeTemplate},
                    {typeof(Common.Business.UserResponse), ()=>UserResponseDataTemplate},
                    {typeof(ScaleErrors), ()=>ScaleErrorsTemplate},
                    {typeof(CollectServiceDataStatus), ()=>CollectServiceDataStatusTemplate},
                };
            }

            var statusItem = item as StatusItem;

            // Items that are not a StatusItem, or that have no SetValue, fall through to the
            // default template.
            if (statusItem?.SetValue != null)
            {
                // The expression flag is checked first, so an item flagged both ways gets the
                // expression template.
                if (statusItem.IsExpression == true)
                {
                    return ExpressionDataTemplate;
                }

                if (statusItem.IsExtendedExpression == true)
                {
                    return DefaultDataTemplate;
                }

                foreach (KeyValuePair<Type, Func<DataTemplate>> pair in _enumStatusFormat)
                {
                    if (statusItem.Type == pair.Key)
                    {
                        var names = Enum.GetNames(statusItem.Type);
                        // Matching is exact or against the all-lower-case member name. For a
                        // member named Ready, "Ready" and "ready" match but "READY" does not, so
                        // that value falls back to the default template.
                        if (names.Any(strItem => statusItem.SetValue.ToString() == strItem || statusItem.SetValue.ToString() == strItem.ToLower()))
                        {
                            return pair.Value.Invoke();
                        }
                    }
                }
            }

            return DefaultDataTemplate;
        }

    }
}

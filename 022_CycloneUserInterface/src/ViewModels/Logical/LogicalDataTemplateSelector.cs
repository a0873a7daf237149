/*
 * Picks the WPF data template for a logical-tree row. If the item is a LogicalItem whose SetValue
 * text names a HOWChannelStatus member, it gets ChannelStatusDataTemplate. Any other object, or an
 * item with a null SetValue, gets DefaultDataTemplate.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common.Services;

namespace Cyclone.UserInterface.ViewModels.Logical
{

    public class LogicalDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultDataTemplate { private get; set; }
        public DataTemplate ChannelStatusDataTemplate { private get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is LogicalItem logicalItem && logicalItem.SetValue is object enumValue)
            {
                string[] arr = System.Enum.GetNames(typeof(HOWChannelStatus));
                // Accepts either the exact member name or its all-lowercase form, so both
                // "Standby" and "standby" choose the channel-status template.
                if (arr.Any(strItem => (enumValue.ToString() == strItem) || (enumValue.ToString() == strItem.ToLower()))){
                    return ChannelStatusDataTemplate;
                }
                
            }
            return DefaultDataTemplate;
        }
    }

}

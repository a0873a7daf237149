// Stands in for AvalonDock's layout model: the docked contents by content id, without panes or positions.
using System.Collections.Generic;

namespace Xceed.Wpf.AvalonDock.Layout
{
    /// <summary>A docked content: its id in saved layouts, its title and the view model it shows.</summary>
    public abstract class LayoutContent
    {
        public string ContentId { get; set; }

        public string Title { get; set; }

        public object Content { get; set; }
    }

    /// <summary>A document (an editor tab).</summary>
    public class LayoutDocument : LayoutContent
    {
    }

    /// <summary>A tool pane.</summary>
    public class LayoutAnchorable : LayoutContent
    {
    }

    /// <summary>The layout of a DockingManager: its contents in tab order.</summary>
    public class LayoutRoot
    {
        internal List<LayoutContent> Contents { get; } = new List<LayoutContent>();
    }
}

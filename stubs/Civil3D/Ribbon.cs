// Stand-in for the host's ribbon (Autodesk.Windows.ComponentManager): its tabs and panels. The console host shows no
// ribbon: ComponentManager.Ribbon stays null unless the host sets one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Windows
{
    public static partial class ComponentManager
    {
        public static RibbonControl Ribbon { get; internal set; }
    }

    public partial class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public RibbonTab FindTab(string id) => Tabs.FirstOrDefault(t => string.Equals(t.Id, id, StringComparison.Ordinal));
    }

    public partial class RibbonTab
    {
        public string Id { get; set; }

        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();

        public RibbonPanel FindPanel(string id) => Panels.FirstOrDefault(p => string.Equals(p.Id, id, StringComparison.Ordinal));
    }

    public partial class RibbonPanel
    {
        public string Id { get; set; }

        public bool IsVisible { get; set; } = true;
    }
}

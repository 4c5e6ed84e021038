// Stand-in for the host's context menus (Autodesk.AutoCAD.Windows and Application): the menus plug-ins add for a class
// of objects or for the drawing, and the click the host console's RCLICK gives an item.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.Windows
{
    public partial class MenuItem
    {
        public MenuItem(string value)
        {
            Text = value;
        }

        public string Text { get; set; }

        public event EventHandler Click;

        internal void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public partial class MenuItemCollection : List<MenuItem>
    {
    }

    public partial class ContextMenuExtension
    {
        public string Title { get; set; }
        public MenuItemCollection MenuItems { get; } = new MenuItemCollection();
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    using Autodesk.AutoCAD.Windows;

    public static partial class Application
    {
        // the menus by the DXF name of their class; the drawing's own under null
        private static readonly List<KeyValuePair<string, ContextMenuExtension>> contextMenus = new List<KeyValuePair<string, ContextMenuExtension>>();

        public static void AddObjectContextMenuExtension(RXClass runtimeClass, ContextMenuExtension extension)
        {
            contextMenus.Add(new KeyValuePair<string, ContextMenuExtension>(runtimeClass.DxfName, extension));
        }

        public static void RemoveObjectContextMenuExtension(RXClass runtimeClass, ContextMenuExtension extension)
        {
            contextMenus.RemoveAll(m => m.Key == runtimeClass.DxfName && m.Value == extension);
        }

        public static void AddDefaultContextMenuExtension(ContextMenuExtension extension)
        {
            contextMenus.Add(new KeyValuePair<string, ContextMenuExtension>(null, extension));
        }

        public static void RemoveDefaultContextMenuExtension(ContextMenuExtension extension)
        {
            contextMenus.RemoveAll(m => m.Key == null && m.Value == extension);
        }

        // clicks the item of that text (any case) in the menus of the class (null: the drawing's); false when there is none
        internal static bool ClickContextMenuItem(RXClass runtimeClass, string itemText)
        {
            // Only the exact DXF name matches here, so an Entity menu is not found for a line;
            // AutoCAD also shows a base class's menus.
            MenuItem item = contextMenus.Where(m => m.Key == runtimeClass?.DxfName).SelectMany(m => m.Value.MenuItems)
                .FirstOrDefault(i => string.Equals(i.Text, itemText, StringComparison.OrdinalIgnoreCase));
            item?.PerformClick();
            return item != null;
        }
    }
}

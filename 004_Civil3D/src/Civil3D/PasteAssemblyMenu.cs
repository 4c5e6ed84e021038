/*
 * Registers a default right-click menu titled Assembly, shown when nothing is selected, with two
 * paste items. "Paste" calls Assemblies.PasteAssembly with no point, and "Paste to Original
 * Coordinates" passes the point that Attach stored. Attach first removes the earlier menu, so
 * repeated calls do not stack menus.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;
using System;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Paste Assembly right-click menu items
    /// </summary>
    public static class PasteAssemblyMenu
    {
        private static ContextMenuExtension cme;
        /// <summary>
        /// Starts at the origin, so pasting to original coordinates before any Attach call uses
        /// 0,0,0.
        /// </summary>
        private static Point3d OrigPt = Point3d.Origin;

        public static void Attach(Point3d location)
        {
            try
            {
                // Errors from removing the previous menu are ignored, so registering the new menu
                // still goes ahead.
                Detach();
            }
            catch
            { }

            OrigPt = location;
            cme = new ContextMenuExtension();
            cme.Title = "Assembly";
            MenuItem mi1 = new MenuItem("Paste");
            MenuItem mi2 = new MenuItem("Paste to Original Coordinates");
            mi1.Click += new EventHandler(PasteAssemblyNewPt);
            cme.MenuItems.Add(mi1);
            mi2.Click += new EventHandler(PasteAssemblyOrigPt);
            cme.MenuItems.Add(mi2);
            Autodesk.AutoCAD.ApplicationServices.Application.AddDefaultContextMenuExtension(cme);
        }

        public static void Detach()
        {
            if (cme != null)
            {
                try
                {
                    Autodesk.AutoCAD.ApplicationServices.Application.RemoveDefaultContextMenuExtension(cme);
                }
                catch { }
            }
        }

        private static void PasteAssemblyOrigPt(object o, EventArgs e)
        {
            Assemblies.PasteAssembly(OrigPt);
        }

        private static void PasteAssemblyNewPt(object o, EventArgs e)
        {
            Assemblies.PasteAssembly();
        }
    }
}

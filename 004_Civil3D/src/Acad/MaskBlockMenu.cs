/*
 * Adds an "Add/Update mask" item to the right-click menu for block references and, when clicked,
 * applies a mask using the layer and color saved by Attach. Attach stores its settings in static
 * fields that the click handler reads later, so it must run before the item is used. Detach
 * unregisters the same extension instance.
 */
#region Namespaces
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using System;
using Autodesk.AutoCAD.Windows;
#endregion
namespace DalnoLio.Acad
{
    public static class MaskBlockMenu
    {
        /// <summary>
        /// Kept so Detach can remove the exact extension object that Attach registered.
        /// </summary>
        static ContextMenuExtension cme;
        static string MaskLayer;
        static Color MaskColor;
        private static string CmdNm;
        private static string LogFileName;

        public static void Attach(string maskLayerName, Color maskColor, string commandName = "", string logFile = "")
        {
            CmdNm = commandName;
            LogFileName = logFile;
            cme = new ContextMenuExtension();
            MaskLayer = maskLayerName;
            MaskColor = maskColor;

            MenuItem mi = new MenuItem("Add/Update mask");
            mi.Click += OnMask;

            cme.MenuItems.Add(mi);

            // Registering against the BlockReference runtime class shows the item only when block
            // references are right-clicked.
            Application.AddObjectContextMenuExtension(RXObject.GetClass(typeof(BlockReference)), cme);
        }

        public static void Detach()
        {
            Application.RemoveObjectContextMenuExtension(RXObject.GetClass(typeof(BlockReference)), cme);
        }

        private static void OnMask(object o, EventArgs e)
        {
            // Write to log so we know why command was run
            if (File.Exists(LogFileName))
            {
                Common.WriteLog(LogFileName, CmdNm + " (Right-Click);", true);
            }

            // Only the stored layer name and color are passed here.
            Blocks.AddMaskToBlockRef(MaskLayer, MaskColor);
        }
    }
}

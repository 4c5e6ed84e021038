/*
 * Adds a "Copy Assembly" item to the right-click menu that AutoCAD shows for Civil 3D Assembly
 * objects. Clicking it writes a log line and then calls Assemblies.CopyAssembly. Detach removes
 * the extension instance that Attach stored.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.Civil.DatabaseServices;
using System;
using System.IO;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio.Civil3D
{
    public static class CopyAssemblyMenu
    {
        /// <summary>
        /// Kept so that Detach removes the same extension instance that Attach registered.
        /// </summary>
        private static ContextMenuExtension cme;
        private static string CmdNm;
        private static string LogFileName;

        public static void Attach(string commandName, string logFile)
        {
            CmdNm = commandName;
            LogFileName = logFile;
            cme = new ContextMenuExtension();
            MenuItem mi = new MenuItem("Copy Assembly");
            mi.Click += new EventHandler(CopyAssembly);
            cme.MenuItems.Add(mi);
            AcadApp.AddObjectContextMenuExtension(RXObject.GetClass(typeof(Assembly)), cme);
        }

        public static void Detach()
        {
            RXClass asmClass = RXObject.GetClass(typeof(Assembly));
            if (asmClass != null)
            {
                AcadApp.RemoveObjectContextMenuExtension(asmClass, cme);
            }
        }

        private static void CopyAssembly(object o, EventArgs e)
        {
            // The log line is appended only when the log file already exists; if it is missing,
            // the copy still runs.
            if (File.Exists(LogFileName))
            {
                Common.WriteLog(LogFileName, CmdNm + " (Right-Click);", true);
            }
            Assemblies.CopyAssembly();
        }
    }
}

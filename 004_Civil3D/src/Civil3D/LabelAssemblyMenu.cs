/*
 * Adds a Label Assembly item to the right-click menu of Civil 3D assembly objects; choosing it
 * logs the command and then runs Assemblies.LabelAssemblies. Attach stores the command name and
 * log path in static fields that the click handler later reads, and Detach removes the menu
 * through the extension instance Attach kept, so Attach must run first.
 */
using System;
using System.IO;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;

using Autodesk.Civil.DatabaseServices;

namespace DalnoLio.Civil3D
{
    public static class LabelAssemblyMenu
    {
        /// <summary>
        /// A second Attach replaces this instance, leaving only the latest one for Detach to
        /// remove.
        /// </summary>
        private static ContextMenuExtension cme;
        private static string CmdNm;
        private static string LogFileName;
        #region Attach

        public static void Attach(string commandName, string logFile)
        {
            CmdNm = commandName;
            LogFileName = logFile;

            cme = new ContextMenuExtension();

            MenuItem mni = new MenuItem("Label Assembly");
            mni.Click += LabelAssembly;
            cme.MenuItems.Add(mni);

            Application.AddObjectContextMenuExtension(RXObject.GetClass(typeof(Assembly)), cme);
        }
        #endregion Attach

        #region Detach
        public static void Detach()
        {
            RXClass cls = RXObject.GetClass(typeof(Assembly));

            if (cls != null)
            {
                Application.RemoveObjectContextMenuExtension(cls, cme);
            }
        }
        #endregion Detach

        #region Menu functions
        private static void LabelAssembly(System.Object o, System.EventArgs e)
        {
            // A line is logged only when the log file already exists; nothing here creates it.
            if (File.Exists(LogFileName))
            {
                Common.WriteLog(LogFileName, CmdNm + " (Right-Click);", true);
            }

            DalnoLio.Civil3D.Assemblies.LabelAssemblies();
        }

        #endregion Menu functions
    }
}

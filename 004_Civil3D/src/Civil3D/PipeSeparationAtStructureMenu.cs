/*
 * Adds a "Pipe Separation at Structure" item to the right-click menu of Civil 3D Structure
 * objects; clicking it logs the use and runs the separation check in Networks. Attach stores the
 * command name and log path in static fields for the click handler and registers the shared cme
 * instance, which Detach later removes, so Attach must run first.
 */
using System;
using AcApplication = Autodesk.AutoCAD.ApplicationServices.Application;
using NetAp = Autodesk.Civil.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Ex = Autodesk.Civil.Land.Extension;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using System.IO;

namespace DalnoLio.Civil3D
{
    public static class PipeSeparationAtStructureMenu
    {
        //This context menu will have a menu item "Pipe Separation at Structure", which calls the CheckPipeSeparationAtStructure command
        private static Autodesk.AutoCAD.Windows.ContextMenuExtension cme;
        private static string CmdNm;
        private static string LogFileName;

        /// <summary>
        /// With the default empty logFile, File.Exists returns false, so clicks run the check
        /// without logging.
        /// </summary>
        public static void Attach(string commandName = "", string logFile = "")
        {
            CmdNm = commandName;
            LogFileName = logFile;

            ///create the context menu and items
            cme = new ContextMenuExtension();
            MenuItem mi1 = new MenuItem("Pipe Separation at Structure");
            mi1.Click += CheckSeparation;

            cme.MenuItems.Add(mi1);

            /// attach the event handlers and Add to individual class type
            AcApplication.AddObjectContextMenuExtension(RXObject.GetClass(typeof(Structure)), cme);
        }

        public static void Detach()
        {
            /// now detach
            RXClass rxBlkRef = RXClass.GetClass(typeof(Structure));
            if (rxBlkRef != null)
                AcApplication.RemoveObjectContextMenuExtension(rxBlkRef, cme);
        }

        private static void CheckSeparation(Object o, EventArgs e)
        {
            // Only appends to a log file that already exists, writing the command name followed by
            // " (Right-Click);".
            if (File.Exists(LogFileName))
                Common.WriteLog(LogFileName, CmdNm + " (Right-Click);", true);

            Networks.CheckPipeSeparationAtStructure();
        }

    }
}

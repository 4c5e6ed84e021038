using System;
using AcApplication = Autodesk.AutoCAD.ApplicationServices.Application;
using System.IO;
using System.Windows;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Ex = Autodesk.Civil.Land.Extension;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Adds a "Move Pipe End" item to the right-click menu of every Pipe. Call Attach before
    /// Detach, since Detach removes the extension stored here.
    /// </summary>
    public static class MovePipeEndMenu
    {
        //This context menu will have a menu item "Move Pipe End", which calls the Move Pipe End command
        private static ContextMenuExtension cme;
        private static string CmdNm;
        private static string LogFileName;

        /// <summary>
        /// Both arguments are kept for the click handler. Calling Attach again replaces the stored
        /// extension, so Detach then removes only the newest one.
        /// </summary>
        public static void Attach(string commandName = "", string logFile = "")
        {
            CmdNm = commandName;
            LogFileName = logFile;

            // create the context menu and items

            cme = new ContextMenuExtension();

            MenuItem mi1 = new MenuItem("Move Pipe End");
            mi1.Click += OnMove;
            cme.MenuItems.Add(mi1);

            // attach the event handlers and Add to individual class type
            AcApplication.AddObjectContextMenuExtension(RXObject.GetClass(typeof(Pipe)), cme);
        }

        public static void Detach()
        {
            // now detach
            RXClass rxBlkRef = RXClass.GetClass(typeof(Pipe));
            if (rxBlkRef != null)
                AcApplication.RemoveObjectContextMenuExtension(rxBlkRef, cme);
        }

        /// <summary>
        /// A log line is written only if the log file already exists, and this never creates it.
        /// The command runs either way.
        /// </summary>
        private static void OnMove(object o, EventArgs e)
        {
            if (File.Exists(LogFileName))
                Common.WriteLog(LogFileName, CmdNm + " (Right-Click);", true);

            Networks.MovePipeEnd();
        }

    }
}

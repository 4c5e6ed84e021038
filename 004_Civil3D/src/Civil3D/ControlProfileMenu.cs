/*
 * Adds a "Control Profile Editor" item to the right-click menu of Civil 3D alignments and opens
 * the editor with a stored default CSV and command name when it is clicked. Attach saves these
 * settings in static fields and registers the menu, so it must run before Detach or a click.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Windows;
using System;
using System.IO;
using Alignment = Autodesk.Civil.DatabaseServices.Alignment;

namespace DalnoLio.Civil3D
{
    public static class ControlProfileMenu
    {
        // Pass in filename of Control.csv file Control Profile Editor will open by default
        private static ContextMenuExtension cme;
        private static string CmdNm;
        private static string Default;
        private static string LogFileName;
        public static void Attach(string defaultCsv, string commandName, string logFile = "")
        {
            CmdNm = commandName;
            Default = defaultCsv;
            LogFileName = logFile;
            // Each Attach call replaces cme, so Detach removes only the most recently attached
            // menu.
            cme = new ContextMenuExtension();
            MenuItem mi = new MenuItem("Control Profile Editor");
            mi.Click += OnMove;
            cme.MenuItems.Add(mi);
            Application.AddObjectContextMenuExtension(
                RXObject.GetClass(typeof(Alignment)),
                cme
            );
        }

        public static void Detach()
        {
            RXClass rxc = RXObject.GetClass(typeof(Alignment));
            if (rxc != null)
            {
                Application.RemoveObjectContextMenuExtension(rxc, cme);
            }
        }

        private static void OnMove(Object o, EventArgs e)
        {
            // The log line is written only if the log file already exists, so the default empty
            // logFile skips logging.
            if (File.Exists(LogFileName))
            {
                Common.WriteLog(LogFileName, CmdNm + " (Right-Click);", true);
            }
            Profiles.ControlProfileEditor(Default, CmdNm);
        }
    }
}

/*
 * Adds a "Profile View Elevation Range" item to the right-click menu shown for Civil 3D profile
 * views. Clicking the item may log the use, then runs the interactive elevation-range routine in
 * ProfileViews. Attach must run before Detach, because Detach removes the extension object that
 * Attach stores.
 */
using System;
using System.IO;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
using AcDb = Autodesk.AutoCAD.DatabaseServices;
using AcR = Autodesk.AutoCAD.Runtime;
using AcW = Autodesk.AutoCAD.Windows;
using Civ3D = Autodesk.Civil.DatabaseServices;


namespace DalnoLio.Civil3D {
    public static class ProfileViewElevRangeMenu {
        /// <summary>
        /// Kept so that Detach removes the same extension instance that Attach registered.
        /// </summary>
        private static AcW.ContextMenuExtension cme;
        private static string CmdNm;
        private static string LogFileName;

        public static void Attach(string commandName = "", string logFile = "") {
            CmdNm = commandName;
            LogFileName = logFile;

            cme = new AcW.ContextMenuExtension();

            var item = new AcW.MenuItem("Profile View Elevation Range");
            item.Click += new EventHandler(AdjustElevationRange);
            cme.MenuItems.Add(item);

            AcAp.AddObjectContextMenuExtension(AcR.RXObject.GetClass(typeof(Civ3D.ProfileView)), cme);
        }

        public static void Detach() {
            AcR.RXClass curveClass = AcR.RXObject.GetClass(typeof(Civ3D.ProfileView));
            if (curveClass != null) {
                AcAp.RemoveObjectContextMenuExtension(curveClass, cme);
            }
        }

        private static void AdjustElevationRange(object o, EventArgs e) {
            // A log line is written only when the log file already exists.
            if (File.Exists(LogFileName)) {
                DalnoLio.Common.WriteLog(LogFileName, CmdNm + " (Right-Click);", true);
            }
            ProfileViews.ProfileViewElevRange();
        }
    }
}

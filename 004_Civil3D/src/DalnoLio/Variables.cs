/*
 * Static path strings for the plugin: folder paths are built once at type initialization, while
 * CurrentProfileKey is recomputed on each read from the profile name that Workspace returns.
 */
using System;
using DalnoLio.Acad;

namespace DalnoLio
{
    internal class Variables
    {
        internal static string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + @"Autodesk\C3D 2024";
        internal static string ProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        internal static string ProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        internal static string Hkcu = @"Software\Autodesk\AutoCAD\R24.3\ACAD-7100:409";
        internal static string CurrentProfile
        {
            get { return Workspace.GetCurrentProfile(); }
        }
        /// <summary>
        /// Depends on CurrentProfile, so a profile named P yields Hkcu followed by \Profiles\P.
        /// </summary>
        internal static string CurrentProfileKey => Hkcu + @"\" + @"Profiles\" + CurrentProfile;
        /// <summary>
        /// Relies on ProgramData being set first, which its earlier declaration guarantees for
        /// static initializers.
        /// </summary>
        internal static string GrndFrcBndlPath = ProgramData + @"\" + @"Autodesk\ApplicationPlugins\groundforce.bundle";
    }
}

/*
 * Sets up the AutoCAD/Civil 3D environment for the current profile by writing registry values, the
 * TRUSTEDPATHS system variable, file read-only flags and dockable-window settings in the main
 * customization (.cuix) file. The registry helpers build their keys from
 * Variables.CurrentProfileKey. Each window helper reopens the .cuix named by MENUNAME, changes one
 * window in the workspace named by WSCURRENT, and saves. SetCmdLineVar and SetCmdLnStatus share
 * one 1–6 numbering between command-line orientation and DOTCMDLNORIENT. GetVersionYear maps a
 * version label to a release name, and Save2022UserSettings exports profile registry branches to
 * .reg files rewritten for another release key.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Customization;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;

namespace DalnoLio.Acad
{
    /// <summary>
    /// Has no fields; the state it works on lives in Variables, the registry, system variables and
    /// the .cuix file.
    /// </summary>
    class Workspace_Support
    {
        /// <summary>
        /// CreateSubKey makes the ColumnInfo key if it is missing, so this works on a fresh
        /// profile; width is not checked and becomes the last colon-separated field, e.g. "250"
        /// stores "1:1:4:250".
        /// </summary>
        internal static void SetAttachReferenceTemplateColumnWidth(string width)
        {
            using RegistryKey listCtrlColumnInfo = Registry.CurrentUser.CreateSubKey(Variables.CurrentProfileKey + @"\Dialogs\AeccUiSmDlgAttachStyleTemplate\ColumnInfo", true);
            listCtrlColumnInfo.SetValue("AeccFileBrowseListCtrl::1318", $"1:1:4:{width}");
        }
        
        /// <summary>
        /// Prepends each path not already listed and writes TRUSTEDPATHS after each one. Starting
        /// from "c:\x" with paths ["c:\a","c:\b"], the result is "c:\b;c:\a;c:\x".
        /// </summary>
        private static void AddTrustedPaths(string[] paths)
        {
            // The list is lowercased once here, so every value this method writes back is
            // lowercase as well.
            string trustedPaths = Application.GetSystemVariable("TRUSTEDPATHS").ToString().ToLower();

            foreach (string path in paths)
            {
                // This is a substring test, so a path counts as present if it appears anywhere in
                // the list, including inside a longer entry.
                if (!trustedPaths.Contains(path))
                {
                    trustedPaths = $"{path};{trustedPaths}";
                    Application.SetSystemVariable("TRUSTEDPATHS", trustedPaths);
                }
            }

            // The bundle folder is added only if it exists on disk, and it goes at the end with
            // the \... suffix, which AutoCAD reads as the folder plus its subfolders.
            if (Directory.Exists(Variables.GrndFrcBndlPath) && !trustedPaths.Contains($@"{Variables.GrndFrcBndlPath}\..."))
                Application.SetSystemVariable("TRUSTEDPATHS", $@"{trustedPaths};{Variables.GrndFrcBndlPath}\...");
        }
        
        /// <summary>
        /// Names that do not exist are skipped without error; passing readOnly false clears the
        /// attribute instead of setting it.
        /// </summary>
        private static void SetFilesReadOnly(string[] files, bool readOnly = true)
        {
            foreach (string file in files)
            {
                if (File.Exists(file))
                {
                    var fileInfo = new FileInfo(file);

                    fileInfo.IsReadOnly = readOnly;
                }
            }
        }

        /// <summary>
        /// Writes a fixed 0 or 1 as an integer (REG_DWORD) for each pane entry. OpenSubKey does not
        /// create the key, so it must already exist for the current profile.
        /// </summary>
        private static void SetStatusBarDefaults()
        {
            using RegistryKey flags = Registry.CurrentUser.OpenSubKey(Variables.CurrentProfileKey + @"\StatusBar\Application", true);

            flags.SetValue("3DOSnapPane", 0);
            flags.SetValue("AnnoMonitorState", 0);
            flags.SetValue("CleanScreanPane", 1);
            flags.SetValue("CursorCoordinatesPane", 1);
            flags.SetValue("DynamicUCSPane", 0);
            flags.SetValue("DynInputPane", 1);
            flags.SetValue("SetGizmoPane", 0);
            flags.SetValue("GridPane", 0);
            flags.SetValue("HardwareAccelerationPane", 1);
            flags.SetValue("InferRelationshipPane", 0);
            flags.SetValue("IsoDraftPane", 0);
            flags.SetValue("LineWeight", 1);
            flags.SetValue("LockUIPane", 1);
            flags.SetValue("Paper/ModelPane", 1);
            flags.SetValue("QuickProperties", 1);
            flags.SetValue("SelectionCycling", 1);
            flags.SetValue("SelectionFilterPane", 0);
            flags.SetValue("ShowPercentage", 0);
            flags.SetValue("SnapPane", 0);
            flags.SetValue("TransparencyPane", 1);
            flags.SetValue("UnitsPane", 0);
            flags.SetValue("WorkspaceSwitchingIconPane", 1);
        }

        /// <summary>
        /// Like the status bar method, this opens an existing key and does not create General
        /// Configuration.
        /// </summary>
        private static void SetCustomIconDefault(string iconPath)
        {
            using RegistryKey defaultIcon = Registry.CurrentUser.OpenSubKey(Variables.CurrentProfileKey + @"\General Configuration", true);

            defaultIcon.SetValue("IconFilePath", iconPath);
        }

        private static void EnableRibbon(bool enable)
        {
            string acadCfg = (string)Application.GetSystemVariable("MENUNAME");
            string workspace = (string)Application.GetSystemVariable("WSCURRENT");
            // The .cuix path comes from MENUNAME, which holds the main customization file's name
            // without its extension.
            CustomizationSection cs = new CustomizationSection(acadCfg + ".cuix");
            // Finds the workspace by name through its index, then the window titled "Ribbon"; a
            // later cs.Save writes the change back to the .cuix file.
            WorkspaceDockableWindow ribbon = cs.Workspaces[cs.Workspaces.IndexOfWorkspaceName(workspace)].DockableWindows.FindDockableWindow("Ribbon");

            if (enable)
            {
                ribbon.Display = YesNoIgnoreToggle.Yes;
            }
            else
            {
                ribbon.Display = YesNoIgnoreToggle.No;
            }

            // Only the .cuix file on disk is changed here.
            cs.Save();
        }

        /// <summary>
        /// Works the same way as EnableRibbon, but for the "Tool Palette" window.
        /// </summary>
        private static void EnableToolPalette(bool enable)
        {
            string acadCfg = (string)Application.GetSystemVariable("MENUNAME");
            string workspace = (string)Application.GetSystemVariable("WSCURRENT");
            CustomizationSection cs = new CustomizationSection(acadCfg + ".cuix");
            WorkspaceDockableWindow palette = cs.Workspaces[cs.Workspaces.IndexOfWorkspaceName(workspace)].DockableWindows.FindDockableWindow("Tool Palette");

            if (enable)
            {
                palette.Display = YesNoIgnoreToggle.Yes;
                // Enabling also makes the palette floating, dockable and auto-hidden. Disabling
                // changes only Display, so these layout settings stay as they were.
                palette.Orientation = DockableWindowOrient.Floating;
                palette.AllowDock = YesNoIgnoreToggle.Yes;
                palette.AutoHide = OnOffIgnoreToggle.On;
            }
            else
            {
                palette.Display = YesNoIgnoreToggle.No;
            }

            cs.Save();
        }

        /// <summary>
        /// Reads the command line's orientation from the current workspace in the .cuix file and
        /// stores it as a number in DOTCMDLNORIENT, e.g. Bottom stores 2.
        /// </summary>
        private static void SetCmdLineVar()
        {
            string acadCfg = (string)Application.GetSystemVariable("MENUNAME");
            string workspace = (string)Application.GetSystemVariable("WSCURRENT");
            CustomizationSection cs = new CustomizationSection(acadCfg + ".cuix");
            WorkspaceDockableWindow cmdLine = cs.getWorkspace(workspace).DockableWindows.FindDockableWindow("Command Line");

            // The cases run Top=1, Bottom=2, Left=3, Right=4, Floating=5, Unspecified=6, matching
            // SetCmdLnStatus.
            switch (cmdLine.Orientation)
            {
                // Any orientation not listed returns without touching DOTCMDLNORIENT.
                default: return;
                case DockableWindowOrient.Top:
                    Application.SetSystemVariable("DOTCMDLNORIENT", 1);
                    break;
                case DockableWindowOrient.Bottom:
                    Application.SetSystemVariable("DOTCMDLNORIENT", 2);
                    break;
                case DockableWindowOrient.Left:
                    Application.SetSystemVariable("DOTCMDLNORIENT", 3);
                    break;
                case DockableWindowOrient.Right:
                    Application.SetSystemVariable("DOTCMDLNORIENT", 4);
                    break;
                case DockableWindowOrient.Floating:
                    Application.SetSystemVariable("DOTCMDLNORIENT", 5);
                    break;
                case DockableWindowOrient.Unspecified:
                    Application.SetSystemVariable("DOTCMDLNORIENT", 6);
                    break;
            }
        }

        /// <summary>
        /// This is the reverse of SetCmdLineVar: it turns a 1–6 code back into a command-line
        /// orientation in the current workspace.
        /// </summary>
        private static void SetCmdLnStatus(int orientation)
        {
            string acadCfg = (string)Application.GetSystemVariable("MENUNAME");
            string workspace = (string)Application.GetSystemVariable("WSCURRENT");
            CustomizationSection cs = new CustomizationSection(acadCfg + ".cuix");
            WorkspaceDockableWindow cmdLine = cs.getWorkspace(workspace).DockableWindows.FindDockableWindow("Command Line");

            // A value outside 1–6 matches no case, so the orientation is left unchanged, but the
            // file is still saved.
            switch (orientation)
            {
                case 1:
                    cmdLine.Orientation = DockableWindowOrient.Top;
                    break;
                case 2:
                    cmdLine.Orientation = DockableWindowOrient.Bottom;
                    break;
                case 3:
                    cmdLine.Orientation = DockableWindowOrient.Left;
                    break;
                case 4:
                    cmdLine.Orientation = DockableWindowOrient.Right;
                    break;
                case 5:
                    cmdLine.Orientation = DockableWindowOrient.Floating;
                    break;
                case 6:
                    cmdLine.Orientation = DockableWindowOrient.Unspecified;
                    break;
            }

            cs.Save();
        }

        /// <summary>
        /// Needs an exact match, including the suffix text, e.g. "24.1s (LMS Tech)" gives "2022".
        /// Any other string, such as a bare "24.1s", gives "Unknown".
        /// </summary>
        internal static string GetVersionYear(string dwgVer)
        {
            string version;

            // 20.1s = 2016, 20.0s = 2015, 19.1 = 2014, 19.0 = 2013, 18.1 = 2011, 18.0 = 2010, 17.2s = 2009, 17.1s = 2008, 17.0s = 2007, 16.2s = 2006, 16.1s = 2005, 16.0 = 2004, 15.06 = 2002, 15.05 = 2000i, 15.0 = 2000, 14.0 = R14

            switch (dwgVer)
            {
                case "24.3s (LMS Tech)":
                    version = "2024";
                    break;
                case "24.2s (LMS Tech)":
                    version = "2023";
                    break;
                case "24.1s (LMS Tech)":
                    version = "2022";
                    break;
                case "24.0s (LMS Tech)":
                    version = "2021";
                    break;
                case "23.1s (LMS Tech)":
                    version = "2020";
                    break;
                case "23.0s (LMS Tech)":
                    version = "2019";
                    break;
                case "22.0s (LMS Tech)":
                    version = "2018";
                    break;
                case "21.0s (LMS Tech)":
                    version = "2017";
                    break;
                case "20.1s (LMS Tech)":
                    version = "2016";
                    break;
                case "20.0s (LMS Tech)":
                    version = "2015";
                    break;
                case "19.1s (LMS Tech)":
                    version = "2014";
                    break;
                case "19.0s (LMS Tech)":
                    version = "2013";
                    break;
                case "18.2s (LMS Tech)":
                    version = "2012";
                    break;
                case "18.1s (LMS Tech)":
                    version = "2011";
                    break;
                case "18.0s (LMS Tech)":
                    version = "2010";
                    break;
                case "17.2s (LMS Tech)":
                    version = "2009";
                    break;
                case "17.1s (LMS Tech)":
                    version = "2008";
                    break;
                case "17.0s (LMS Tech)":
                    version = "2007";
                    break;
                case "16.2s (LMS Tech)":
                    version = "2006";
                    break;
                case "16.1s (LMS Tech)":
                    version = "2005";
                    break;
                // From here down, the labels carry no suffix.
                case "16.0":
                    version = "2004";
                    break;
                case "15.06":
                    version = "2002";
                    break;
                case "15.05":
                    version = "2000i";
                    break;
                case "15.0":
                    version = "2000";
                    break;
                case "14.0":
                    version = "R14";
                    break;
                default:
                    version = "Unknown";
                    break;
            }
            return version;
        }

        /// <summary>
        /// Each true flag exports one registry branch of the given profile under the
        /// R24.1\ACAD-5100:409 key to a .reg file in saveDirectory. The key paths in that file are
        /// then rewritten to R24.3\ACAD-7100:409 under Variables.CurrentProfile. For example, with
        /// CurrentProfile "Civil" and myPlaces true, the file is "Civil_MyPlaces24_3.reg".
        /// </summary>
        internal static void Save2022UserSettings(string saveDirectory, string profileName, bool myPlaces, bool cmdLine, bool toolBars, bool dwgWindow)
        {
            // Creates the folder first, since reg export cannot write into a missing directory; an
            // existing folder is left as it is.
            Directory.CreateDirectory(saveDirectory);

            using Process exeProcess = new Process();

            // Any exception ends the method silently. Exports written before the failure stay on
            // disk, and the remaining flags are skipped.
            try
            {
                // One Process object is reused for every export, with new Arguments set before
                // each Start; UseShellExecute false lets CreateNoWindow take effect.
                exeProcess.StartInfo.FileName = "reg";
                exeProcess.StartInfo.UseShellExecute = false;
                exeProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                exeProcess.StartInfo.CreateNoWindow = true;

                // Quotes are removed so the profile name cannot break the quoted key argument; a
                // null name becomes empty.
                string keyProfile = (profileName ?? string.Empty).Replace("\"", string.Empty);

                // MyPlaces
                if (myPlaces)
                {
                    string file1 = Path.Combine(saveDirectory, $"{Variables.CurrentProfile}_MyPlaces24_3.reg");

                    // /y lets reg overwrite an existing file of the same name without prompting.
                    exeProcess.StartInfo.Arguments = $"export \"HKEY_CURRENT_USER\\Software\\Autodesk\\AutoCAD\\R24.1\\ACAD-5100:409\\Profiles\\{keyProfile}\\Dialogs\\AllAnavDialogs\" \"{file1}\" /y";

                    exeProcess.Start();
                    // Waiting for reg to exit ensures the file is complete before it is read back.
                    exeProcess.WaitForExit();

                    string txt1 = File.ReadAllText(file1);
                    // The search text uses profileName as passed, not keyProfile, so it matches
                    // the exported key path only when the name had no quotes.
                    txt1 = txt1.Replace($"R24.1\\ACAD-5100:409\\Profiles\\{profileName}", $"R24.3\\ACAD-7100:409\\Profiles\\{Variables.CurrentProfile}");

                    File.WriteAllText(file1, txt1);
                }

                // CmdLine
                if (cmdLine)
                {
                    string file2 = Path.Combine(saveDirectory, $"{Variables.CurrentProfile}_CommandLineWindows24_3.reg");

                    // Same export-and-rewrite steps as MyPlaces, for the Command Line Windows
                    // branch.
                    exeProcess.StartInfo.Arguments = $"export \"HKEY_CURRENT_USER\\Software\\Autodesk\\AutoCAD\\R24.1\\ACAD-5100:409\\Profiles\\{keyProfile}\\Command Line Windows\" \"{file2}\" /y";

                    exeProcess.Start();
                    exeProcess.WaitForExit();

                    string txt2 = File.ReadAllText(file2);
                    txt2 = txt2.Replace($"R24.1\\ACAD-5100:409\\Profiles\\{profileName}", $"R24.3\\ACAD-7100:409\\Profiles\\{Variables.CurrentProfile}");

                    File.WriteAllText(file2, txt2);
                }

                // Toolbars
                if (toolBars)
                {
                    string file3 = Path.Combine(saveDirectory, $"{Variables.CurrentProfile}_Toolbars24_3.reg");

                    // Same steps, for the Toolbars branch.
                    exeProcess.StartInfo.Arguments = $"export \"HKEY_CURRENT_USER\\Software\\Autodesk\\AutoCAD\\R24.1\\ACAD-5100:409\\Profiles\\{keyProfile}\\Toolbars\" \"{file3}\" /y";

                    exeProcess.Start();
                    exeProcess.WaitForExit();

                    string txt3 = File.ReadAllText(file3);
                    txt3 = txt3.Replace($"R24.1\\ACAD-5100:409\\Profiles\\{profileName}", $"R24.3\\ACAD-7100:409\\Profiles\\{Variables.CurrentProfile}");

                    File.WriteAllText(file3, txt3);
                }

                // DrawingWindow
                if (dwgWindow)
                {
                    string file4 = Path.Combine(saveDirectory, $"{Variables.CurrentProfile}_DrawingWindow24_3.reg");

                    // Same steps, for the Drawing Window branch.
                    exeProcess.StartInfo.Arguments = $"export \"HKEY_CURRENT_USER\\Software\\Autodesk\\AutoCAD\\R24.1\\ACAD-5100:409\\Profiles\\{keyProfile}\\Drawing Window\" \"{file4}\" /y";

                    exeProcess.Start();
                    exeProcess.WaitForExit();

                    string txt4 = File.ReadAllText(file4);
                    txt4 = txt4.Replace($"R24.1\\ACAD-5100:409\\Profiles\\{profileName}", $"R24.3\\ACAD-7100:409\\Profiles\\{Variables.CurrentProfile}");

                    File.WriteAllText(file4, txt4);
                }
            }
            catch
            {
            }
        }
    }
}

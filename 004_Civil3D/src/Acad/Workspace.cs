/*
 * Reads and writes the AutoCAD/Civil 3D user profile through the registry, the COM preferences
 * object and CUIX customization files, then saves, restores and migrates per-profile user
 * settings. Registry-backed settings are exported with the external reg tool to files named after
 * the current profile, and system variables are written as "NAME,value" lines; RestoreUserSettings
 * reads both back and MigrateUserSettings prepares them from older "_24_1" files. Most methods act
 * on whatever profile and document are current when called, taking paths from the shared Variables
 * class. Ribbon, menu, palette and status bar helpers change what the running session shows.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Diagnostics;
using Microsoft.Win32;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.DataShortcuts;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Customization;
using Autodesk.Windows;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using ComponentManager = Autodesk.Windows.ComponentManager;
using RibbonControl = Autodesk.Windows.RibbonControl;
using RibbonPanel = Autodesk.Windows.RibbonPanel;
using RibbonTab = Autodesk.Windows.RibbonTab;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;
using CivilApp = Autodesk.Civil.ApplicationServices.CivilApplication;

namespace DalnoLio.Acad
{
    public static class Workspace
    {
        /// <summary>
        /// Returns the default (unnamed) value of the Profiles key under the user's product key,
        /// which holds the current profile name, or "Unknown" when that value is not set.
        /// </summary>
        public static string GetCurrentProfile()
        {
            using (RegistryKey rK = Registry.CurrentUser.OpenSubKey(Variables.Hkcu + @"\Profiles", true))
            {
                return (string)rK.GetValue("", "Unknown");
            }
        }
        /// <summary>
        /// Points the tool palette search path at the given folder and can open one palette tab;
        /// when the folder does not exist an alert is shown and no setting changes.
        /// </summary>
        public static void SetToolPalettePath(string path, string activeTab = null)
        {
            // Taken before the existence check because the optional tab switch is queued as a
            // command on this document.
            Document activeDoc = Application.DocumentManager.MdiActiveDocument;
            if (Directory.Exists(path))
            {
                // Directory passed in contains toolset(s)
                ((Autodesk.AutoCAD.Interop.AcadPreferences)Autodesk.AutoCAD.ApplicationServices.Application.Preferences).Files.ToolPalettePath = path;
                // The tab switch is only attempted after the path has been set, so TPNAVIGATE
                // searches the new palette folder.
                if (activeTab != null)
                {
                    // Directory contains the tab name
                    Application.SetSystemVariable("NOMUTT", 1);
                    // NOMUTT 1 hides command prompts while TPNAVIGATE runs; the reset to 0 is in
                    // the same queued string so it runs after navigation rather than before. The
                    // flags make the document active, leave inactive documents alone and do not
                    // echo the command.
                    activeDoc.SendStringToExecute("TPNAVIGATE " + activeTab + "\nSETVAR NOMUTT 0\n", true, false, false);
                }
            }
            else
            {
                Application.ShowAlertDialog("Palette does not exist in:\n" + path);
            }
            return;
        }
        /// <summary>
        /// Applies each name/value pair as a system variable, optionally echoing them to the
        /// command line of the active document.
        /// </summary>
        public static void SetVariables(Dictionary<string, object> variables, bool print)
        {
            // Sets custom AutoCAD system variables.
            foreach (KeyValuePair<string, object> pair in variables)
            {
                // Each assignment is wrapped on its own so an unknown name or a rejected value
                // does not stop the remaining pairs from being applied.
                try
                {
                    Application.SetSystemVariable(pair.Key, pair.Value);
                }
                catch
                {
                }
            }
            // The printout walks the whole dictionary again and lists every pair, whether or not
            // its assignment above succeeded.
            if (print)
            {
                Document acDoc = Application.DocumentManager.MdiActiveDocument;
                // No document means no editor to write to, so printing is skipped silently.
                if (acDoc != null)
                {
                    Editor acEd = acDoc.Editor;
                    foreach (KeyValuePair<string, object> pair in variables)
                    {
                        acEd.WriteMessage("\n" + pair.Key + " set to " + pair.Value);
                    }
                }
            }
        }
        /// <summary>
        /// Sets or clears the read-only attribute on every .atc palette file in the folder and all
        /// its subfolders; a missing folder does nothing.
        /// </summary>
        public static void SetPalettesReadOnly(string palettesPath, bool readOnly = true)
        {
            if (Directory.Exists(palettesPath))
                foreach (string file in Directory.GetFiles(palettesPath, "*.atc", SearchOption.AllDirectories))
                {
                    FileInfo fInfo = new FileInfo(file);
                    fInfo.IsReadOnly = readOnly;
                }
        }
        /// <summary>
        /// Writes the pipe and structure part catalog paths and the shared content path into the
        /// current profile's pipe network preferences key. The pipes path goes into two of the
        /// GUID-named values and the structures path into the other two.
        /// </summary>
        public static void SetPartCatalog(string pipesApcPath, string structuresApcPath, string sharedContentPath)
        {
            using (RegistryKey rK = Registry.CurrentUser.OpenSubKey(Variables.CurrentProfileKey + @"\Preferences\AeccUINetwork130", true))
            {
                rK.SetValue("16C49365-B844-484b-92CE-9A8ACE681B57", pipesApcPath);
                rK.SetValue("DCE203A2-D381-466f-A23E-08A9D9F8FDBD", structuresApcPath);
                rK.SetValue("F670B5B9-DA12-476d-B461-4FB5C5650A82", pipesApcPath);
                rK.SetValue("F1FEBE2D-D589-4f85-BF8E-650ED06A5EA5", structuresApcPath);
                rK.SetValue("SharedContentPath", sharedContentPath);
            }
        }
        /// <summary>
        /// Stores the survey database settings file, figure prefix database name, field-to-finish
        /// definition and default survey file in the current profile's survey preferences key.
        /// </summary>
        public static void SetSDBDefaults(string sdbSettingsFile, string figurePrefixDbName, string currentF2FDefinition, string sdxDefaultsFile)
        {
            using (RegistryKey rK = Registry.CurrentUser.OpenSubKey(Variables.CurrentProfileKey + @"\Preferences\AeccUiSurvey130", true))
            {
                rK.SetValue("SdbSettingsFile", sdbSettingsFile);
                rK.SetValue("FigurePrefixDbName", figurePrefixDbName);
                rK.SetValue("CurrentF2FDefinition", currentF2FDefinition);
                rK.SetValue("SdxDefaultsFile", sdxDefaultsFile);
            }
        }
        /// <summary>
        /// Uses CreateSubKey, so the plan production preferences key is created when the profile
        /// does not have it yet, and the two imperial template values are written into it.
        /// </summary>
        public static void SetPlanProdDefaults(string planProfile, string section)
        {
            using (RegistryKey rK = Registry.CurrentUser.CreateSubKey(Variables.CurrentProfileKey + @"\Preferences\AeccUiPlanProd130", true))
            {
                rK.SetValue("Plan and Profile (Imperial)", planProfile);
                rK.SetValue("Section (Imperial)", section);
            }
        }
        /// <summary>
        /// Replaces the template dialog's most-recently-used list with the given templates in
        /// order.
        /// </summary>
        public static void SetTemplateMRU(List<string> templates)
        {
            using (RegistryKey rK = Registry.CurrentUser.CreateSubKey(Variables.CurrentProfileKey + @"\Dialogs\Select template", true))
            {
                // Clear existing templates.
                string[] mRUList = rK.GetValueNames();
                // Every existing FileNameMRU* value is deleted first so entries from a longer old
                // list cannot survive past the end of the new one.
                foreach (string mru in mRUList)
                {
                    if (mru.StartsWith("FileNameMRU"))
                    {
                        rK.DeleteValue(mru);
                    }
                }

                // Add template list. 
                int index = 0;
                // Entries are numbered from zero in list order, for example ["a.dwt", "b.dwt"]
                // becomes FileNameMRU0 = a.dwt and FileNameMRU1 = b.dwt; an empty list leaves no
                // MRU values.
                foreach(string template in templates)
                {
                    rK.SetValue("FileNameMRU" + index.ToString(), template);
                    index++;
                }
            }
        }
        /// <summary>
        /// Writes the current workspace name and several General settings (sheet set template path,
        /// layer 0 plot style, DGN mapping path, registered tools path) into the current profile.
        /// </summary>
        public static void SetProfileSettings(string workspace, string sheetSetTemplatePath, string layerZeroPlotStyle, string dgnMappingPath, string registeredToolsPath)
        {
            using (RegistryKey rK = Registry.CurrentUser.OpenSubKey(Variables.CurrentProfileKey + @"\General", true))
            {
                rK.SetValue("WSCURRENT", workspace);
                rK.SetValue("SheetSetTemplatePath", sheetSetTemplatePath);
                rK.SetValue("DefaultLayerZeroPlotStyle", layerZeroPlotStyle);
                rK.SetValue("DGNMAPPINGPATH", dgnMappingPath);
                rK.SetValue("RegisteredToolsPath", registeredToolsPath);
            }
        }
        /// <summary>
        /// Saves the current profile's settings into saveDirectory: four registry branches as .reg
        /// exports and the listed system variables as a text file, all prefixed with the profile
        /// name.
        /// </summary>
        public static void SaveUserSettings(string saveDirectory, string[] userVariables)
        {
            // CreateDirectory does nothing if the folder already exists, so repeated saves reuse
            // it.
            System.IO.Directory.CreateDirectory(saveDirectory);

            // One Process object is reused for all four exports; only Arguments changes, and each
            // WaitForExit makes the exports run one after another.
            using (Process p = new Process())
            {
                try
                {
                    p.StartInfo.FileName = "reg";
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    p.StartInfo.CreateNoWindow = true;
                    // Builds a command such as reg export "HKEY_CURRENT_USER\<profile
                    // key>\Dialogs\AllAnavDialogs" "<dir>\<profile>_MyPlaces24_3.reg" /y; /y lets
                    // reg overwrite an earlier export without asking.
                    p.StartInfo.Arguments = "export \"HKEY_CURRENT_USER\\" + Variables.CurrentProfileKey + @"\Dialogs\AllAnavDialogs"" """ + Path.Combine(saveDirectory, Variables.CurrentProfile + @"_MyPlaces24_3.reg") + @""" /y";
                    p.Start();
                    p.WaitForExit();

                    p.StartInfo.Arguments = @"export ""HKEY_CURRENT_USER\" + Variables.CurrentProfileKey + @"\Command Line Windows"" """ + Path.Combine(saveDirectory, Variables.CurrentProfile + @"_CommandLineWindows24_3.reg") + @""" /y";
                    p.Start();
                    p.WaitForExit();

                    p.StartInfo.Arguments = "export \"HKEY_CURRENT_USER\\" + Variables.CurrentProfileKey + @"\Toolbars"" """ + Path.Combine(saveDirectory, Variables.CurrentProfile + @"_Toolbars24_3.reg") + @""" /y";
                    p.Start();
                    p.WaitForExit();

                    p.StartInfo.Arguments = @"export ""HKEY_CURRENT_USER\" + Variables.CurrentProfileKey + @"\Drawing Window"" """ + Path.Combine(saveDirectory, Variables.CurrentProfile + @"_DrawingWindow24_3.reg") + @""" /y";
                    p.Start();
                    p.WaitForExit();
                }
                catch { }
            }

            // Each line is written as NAME,value using the variable's current value, the format
            // RestoreUserSettings splits on the comma; File.CreateText replaces any earlier file.
            using (StreamWriter file = File.CreateText(Path.Combine(saveDirectory, Variables.CurrentProfile + @"_UserVars24-3.txt")))
            {
                foreach (string sysVariable in userVariables)
                {
                    file.WriteLine(sysVariable + "," + Application.GetSystemVariable(sysVariable));
                }
            }
        }
        /// <summary>
        /// Restores settings saved by SaveUserSettings, each group gated by its flag. It first
        /// renames older unprefixed "_24_1" exports to profile-prefixed names, then imports the
        /// chosen .reg files while a different profile is active, then applies saved system
        /// variables.
        /// </summary>
        public static void RestoreUserSettings(string saveDirectory, string argPath, bool myPlaces, bool cmdLine, bool toolBars, bool dwgWindow, bool variables, bool resetProfile = false)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            string currentProfile = Variables.CurrentProfile;

            #region overwrite 2022 values
            // Move 2022 files. 
            if (File.Exists(Path.Combine(saveDirectory, "MyPlaces24_1.reg")))
            {
                // The four blocks below repeat one pattern for the My Places, command line,
                // toolbar and drawing window exports: find the profile name inside the file and
                // rename the file to "<profile>_<name>".
                string oldProfileName_myP = "";
                foreach (string reg_line in File.ReadLines(Path.Combine(saveDirectory, "MyPlaces24_1.reg")))
                {
                    // A registry key line such as
                    // [HKEY_CURRENT_USER\...\Profiles\Work\Dialogs\AllAnavDialogs] splits on
                    // backslashes, and the segment right after "Profiles" ("Work" here) is the
                    // profile that was exported.
                    string[] reg_strings = reg_line.Split('\\');
                    if (reg_strings.Contains("Profiles"))
                    {
                        int index = (Array.IndexOf(reg_strings, "Profiles") + 1);
                        oldProfileName_myP = reg_strings[index];
                        break;
                    }
                }

                // If no line names a profile the file is left untouched under its old name.
                if (oldProfileName_myP != "")
                {
                    try
                    {
                        File.Move(Path.Combine(saveDirectory, "MyPlaces24_1.reg"), Path.Combine(saveDirectory, oldProfileName_myP + @"_MyPlaces24_1.reg"));
                    }
                    catch (System.Exception ex)
                    {
                        // When the move fails because the prefixed file already exists, the
                        // unprefixed copy is deleted so the existing prefixed file is kept; other
                        // failures leave the file in place.
                        if (ex.Message.Contains("already exists"))
                        {
                            File.Delete(Path.Combine(saveDirectory, "MyPlaces24_1.reg"));
                        }
                    }
                }
            }

            if (File.Exists(Path.Combine(saveDirectory, "CommandLineWindows24_1.reg")))
            {
                string oldProfileName_cmd = "";
                foreach (string reg_line in File.ReadLines(Path.Combine(saveDirectory, "CommandLineWindows24_1.reg")))
                {
                    string[] reg_strings = reg_line.Split('\\');
                    if (reg_strings.Contains("Profiles"))
                    {
                        int index = (Array.IndexOf(reg_strings, "Profiles") + 1);
                        oldProfileName_cmd = reg_strings[index];
                        break;
                    }
                }
                if (oldProfileName_cmd != "")
                {
                    try
                    {
                        File.Move(Path.Combine(saveDirectory, "CommandLineWindows24_1.reg"), Path.Combine(saveDirectory, oldProfileName_cmd + @"_CommandLineWindows24_1.reg"));
                    }
                    catch (System.Exception ex)
                    {
                        if (ex.Message.Contains("already exists"))
                        {
                            File.Delete(Path.Combine(saveDirectory, "CommandLineWindows24_1.reg"));
                        }
                    }
                }
            }

            if (File.Exists(Path.Combine(saveDirectory, "Toolbars24_1.reg")))
            {
                string oldProfileName_tb = "";
                foreach (string reg_line in File.ReadLines(Path.Combine(saveDirectory, "Toolbars24_1.reg")))
                {
                    string[] reg_strings = reg_line.Split('\\');
                    if (reg_strings.Contains("Profiles"))
                    {
                        int index = (Array.IndexOf(reg_strings, "Profiles") + 1);
                        oldProfileName_tb = reg_strings[index];
                        break;
                    }
                }
                if (oldProfileName_tb != "")
                {
                    try
                    {
                        File.Move(Path.Combine(saveDirectory, "Toolbars24_1.reg"), Path.Combine(saveDirectory, oldProfileName_tb + @"_Toolbars24_1.reg"));
                    }
                    catch (System.Exception ex)
                    {
                        if (ex.Message.Contains("already exists"))
                        {
                            File.Delete(Path.Combine(saveDirectory, "Toolbars24_1.reg"));
                        }
                    }
                }
            }

            if (File.Exists(Path.Combine(saveDirectory, "DrawingWindow24_1.reg")))
            {
                string oldProfileName_dw = "";
                foreach (string reg_line in File.ReadLines(Path.Combine(saveDirectory, "DrawingWindow24_1.reg")))
                {
                    string[] reg_strings = reg_line.Split('\\');
                    if (reg_strings.Contains("Profiles"))
                    {
                        int index = (Array.IndexOf(reg_strings, "Profiles") + 1);
                        oldProfileName_dw = reg_strings[index];
                        break;
                    }
                }
                if (oldProfileName_dw != "")
                {
                    try
                    {
                        File.Move(Path.Combine(saveDirectory, "DrawingWindow24_1.reg"), Path.Combine(saveDirectory, oldProfileName_dw + @"_DrawingWindow24_1.reg"));
                    }
                    catch (System.Exception ex)
                    {
                        if (ex.Message.Contains("already exists"))
                        {
                            File.Delete(Path.Combine(saveDirectory, "DrawingWindow24_1.reg"));
                        }
                    }
                }
            }
            #endregion

            #region registry
            // Registry import only runs if at least one selected group has a saved file for the
            // current profile; otherwise a single message is written and the variables section
            // still runs.
            if ((myPlaces && File.Exists(Path.Combine(saveDirectory, currentProfile + @"_MyPlaces24_3.reg")))
                || (cmdLine && File.Exists(Path.Combine(saveDirectory, currentProfile + @"_CommandLineWindows24_3.reg")))
                || (toolBars && File.Exists(Path.Combine(saveDirectory, currentProfile + @"_Toolbars24_3.reg")))
                || (dwgWindow && File.Exists(Path.Combine(saveDirectory, currentProfile + @"_DrawingWindow24_3.reg"))))
            {
                Autodesk.AutoCAD.Interop.AcadPreferences acPref = (Autodesk.AutoCAD.Interop.AcadPreferences)Autodesk.AutoCAD.ApplicationServices.Application.Preferences;
                // Another profile is made active before the current one's registry keys are
                // deleted, re-imported or overwritten, and the current one is reactivated at the
                // end.
                acPref.Profiles.ActiveProfile = "<<C3D_Imperial>>";

                // With resetProfile, the current profile is deleted and recreated from the profile
                // file at argPath before the .reg files are applied on top; without an existing
                // file at argPath this step is skipped.
                if (resetProfile && File.Exists(argPath))
                {
                    acPref.Profiles.DeleteProfile(currentProfile);

                    // If profile folder remains, delete it manually
                    if (Directory.Exists(Variables.AppData + @"\enu\support\Profiles\" + currentProfile))
                    {
                        // Deleting the profile can leave its support folder behind, so the folder
                        // is removed recursively before the import recreates the profile.
                        Directory.Delete(Variables.AppData + @"\enu\support\Profiles\" + currentProfile, true);
                    }
                    acPref.Profiles.ImportProfile(currentProfile, argPath, true);
                }

                // As in SaveUserSettings one process runs reg import for each selected file that
                // exists, waiting for each to finish; a failure in any import ends the remaining
                // imports silently.
                using (Process p = new Process())
                {
                    // import .reg and restart
                    try
                    {
                        p.StartInfo.FileName = "reg";
                        p.StartInfo.UseShellExecute = false;
                        p.StartInfo.CreateNoWindow = true;

                        if (myPlaces && File.Exists(Path.Combine(saveDirectory, currentProfile + @"_MyPlaces24_3.reg")))
                        {
                            p.StartInfo.Arguments = "import \"" + Path.Combine(saveDirectory, currentProfile + @"_MyPlaces24_3.reg") + "\"";
                            p.Start();
                            p.WaitForExit();
                        }

                        if (cmdLine && File.Exists(Path.Combine(saveDirectory, currentProfile + @"_CommandLineWindows24_3.reg")))
                        {
                            p.StartInfo.Arguments = "import \"" + Path.Combine(saveDirectory, currentProfile + @"_CommandLineWindows24_3.reg") + "\"";
                            p.Start();
                            p.WaitForExit();
                        }

                        if (toolBars && File.Exists(Path.Combine(saveDirectory, currentProfile + @"_Toolbars24_3.reg")))
                        {
                            p.StartInfo.Arguments = "import \"" + Path.Combine(saveDirectory, currentProfile + @"_Toolbars24_3.reg") + "\"";
                            p.Start();
                            p.WaitForExit();
                        }

                        if (dwgWindow && File.Exists(Path.Combine(saveDirectory, currentProfile + @"_DrawingWindow24_3.reg")))
                        {
                            p.StartInfo.Arguments = "import \"" + Path.Combine(saveDirectory, currentProfile + @"_DrawingWindow24_3.reg") + "\"";
                            p.Start();
                            p.WaitForExit();
                        }
                    }
                    catch
                    {
                    }
                }

                // Set profile to current profile
                acPref.Profiles.ActiveProfile = currentProfile;
            }
            else
            {
                ed.WriteMessage("\nRegistry settings for current profile not found.");
            }
            #endregion

            #region variables
            // The profile-prefixed variables file takes precedence; the unprefixed file is only
            // used when the prefixed one is missing.
            if (variables && File.Exists(Path.Combine(saveDirectory, currentProfile + @"_UserVars24-3.txt")))
            {
                foreach (string reg_line in File.ReadLines(Path.Combine(saveDirectory, currentProfile + @"_UserVars24-3.txt")))
                {
                    // The value is converted to the type of the variable's current value, so "1"
                    // becomes a 16-bit integer for an integer variable and stays a string for a
                    // string variable.
                    string[] array = reg_line.Split(',');
                    //"TRIMTONGPLINE,1"
                    object sysVar = Application.GetSystemVariable(array[0]);

                    Type sysType = sysVar.GetType(); // Get type

                    //Convert string to sysType
                    object converted = TypeDescriptor.GetConverter(sysVar).ConvertFromString(array[1]);
                    try
                    {
                        // A rejected value is ignored so the rest of the file is still applied.
                        Application.SetSystemVariable(array[0], converted);
                    }
                    catch
                    {
                    }
                }
            }
            else if (variables && File.Exists(Path.Combine(saveDirectory, "UserVars24-3.txt")))
            {
                foreach (string reg_line in File.ReadLines(Path.Combine(saveDirectory, "UserVars24-3.txt")))
                {
                    string[] array = reg_line.Split(',');
                    //"TRIMTONGPLINE,1"
                    object sysVar = Application.GetSystemVariable(array[0]);

                    Type sysType = sysVar.GetType(); // Get type

                    //Convert string to sysType
                    object converted = TypeDescriptor.GetConverter(sysVar).ConvertFromString(array[1]);
                    try
                    {
                        Application.SetSystemVariable(array[0], converted);
                    }
                    catch
                    {
                    }
                }
                try
                {
                    // After the unprefixed file has been applied it is renamed to the
                    // profile-prefixed name so later restores take the first branch; if that name
                    // already exists the move fails and is ignored.
                    File.Move(Path.Combine(saveDirectory, "UserVars24-3.txt"), Path.Combine(saveDirectory, currentProfile + @"_UserVars24-3.txt"));
                }
                catch
                {
                }
            }
            else
            {
                ed.WriteMessage("\nUser Variables settings for current profile could not be found.");
            }
            #endregion
        }
        /// <summary>
        /// Brings settings from an older profile into the current one: the registry exports are
        /// handled by Workspace_Support.Save2022UserSettings, the variables file is copied to the
        /// name RestoreUserSettings reads, and the user's custom content folder can be copied and
        /// rewritten to the new location.
        /// </summary>
        public static void MigrateUserSettings(string settingsDirectory, string oldMyC3D, string newMyC3D, string oldProfileName, bool myPlaces, bool cmdLine, bool toolBars, bool dwgWindow, bool variables, bool myC3D)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            string currentProfile = Variables.CurrentProfile;

            // Called first with the same flags; the variables and folder steps below do not depend
            // on its outcome.
            Workspace_Support.Save2022UserSettings(settingsDirectory, oldProfileName, myPlaces, cmdLine, toolBars, dwgWindow);

            #region variables
            // The non-short-circuit & evaluates both operands, but the block still runs only when
            // the file exists and variables is true.
            if (File.Exists(Path.Combine(settingsDirectory, oldProfileName + @"_UserVars24-1.txt")) & variables)
            {
                // The copy is given the current profile's "_UserVars24-3.txt" name so a later
                // RestoreUserSettings picks it up without renaming.
                string newPath = Path.Combine(settingsDirectory, currentProfile + @"_UserVars24-3.txt");

                if (File.Exists(newPath))
                {
                    try
                    {
                        // The old target is removed first; the following copy also overwrites, so
                        // a failed delete only writes a message.
                        File.Delete(newPath);
                    }
                    catch
                    {
                        ed.WriteMessage("\nCould not migrate User Variables");
                    }
                }

                try
                {
                    File.Copy(Path.Combine(settingsDirectory, oldProfileName + @"_UserVars24-1.txt"), newPath, true);
                }
                catch
                {
                    ed.WriteMessage("\nCould not migrate User Variables.");
                }
            }
            else if (variables)
            {
                ed.WriteMessage("\nC3D 2022 user variables file not available for " + oldProfileName + " profile.");
            }
            #endregion

            #region my c3d
            // Copies the old content folder into the new one, then repairs palette files and batch
            // publish tools inside the copy.
            if (myC3D)
            {
                // Safe copy without duplicate files.
                foreach (string dirPath in Directory.GetDirectories(oldMyC3D, "*", SearchOption.AllDirectories))
                    Directory.CreateDirectory(dirPath.Replace(oldMyC3D, newMyC3D));
                // Directories are created first so every file copy has an existing target folder;
                // files overwrite same-named files already in the new folder.
                foreach (string newPath in Directory.GetFiles(oldMyC3D, "*.*", SearchOption.AllDirectories))
                    File.Copy(newPath, newPath.Replace(oldMyC3D, newMyC3D), true);

                // Fix filenames used by AEC and PE
                string[] paths = Directory.GetFiles(newMyC3D, "*.atc", SearchOption.AllDirectories);
                // These hold the shared content folders of the two releases, read from the
                // machine-wide install keys below.
                string oldAecDir = "";
                string newAecDir = "";

                // CreateSubKey here opens the key read-only and would create it if absent; a
                // missing AECCContent_Dir value leaves the string null.
                using (RegistryKey aecContentDir = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5100:409", false))
                {
                    oldAecDir = (string)aecContentDir.GetValue("AECCContent_Dir");
                }
                using (RegistryKey aecContentDir = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7100:409", false))
                {
                    newAecDir = (string)aecContentDir.GetValue("AECCContent_Dir");
                }

                // For every copied .atc palette, drawings referenced through %AECCCONTENT_DIR% are
                // copied to the new release's content folder, then the palette's text is repointed
                // from the old folder to the new one.
                foreach (string path in paths)
                {
                    using (XmlReader reader = XmlReader.Create(path))
                    {
                        while (reader.Read())
                        {
                            // MoveToContent skips whitespace and declarations so IsStartElement
                            // sees the next real element.
                            reader.MoveToContent();
                            if (reader.IsStartElement())
                            {
                                string elementName = reader.Name;
                                string xValue = "";
                                if (elementName == "ExternalDrawing")
                                {
                                    // Reading the element content moves the reader past the
                                    // element, so the loop continues with the following node.
                                    xValue = reader.ReadElementContentAsString();
                                    if (xValue.Contains("%AECCCONTENT_DIR"))
                                    {
                                        // The prefix is stripped to leave a path relative to the
                                        // content folder, for example
                                        // "%AECCCONTENT_DIR%\Pipes\a.dwg" becomes "Pipes\a.dwg",
                                        // which is then combined with both folders.
                                        string sharedContentMigPath = xValue.Replace("%AECCCONTENT_DIR%\\", "");

                                        // Move 2022 PE .dwg to AECContent directory
                                        try
                                        {
                                            // The copy does not overwrite, so a drawing already
                                            // present in the new content folder raises an error
                                            // that is only written to the command line.
                                            File.Copy(Path.Combine(oldAecDir, sharedContentMigPath), Path.Combine(newAecDir, sharedContentMigPath), false);
                                        }
                                        catch(System.Exception ex)
                                        {
                                            ed.WriteMessage("\n" + ex.Message);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The rewrite happens after the XmlReader's using block has closed the file,
                    // so the palette can be read and written again.
                    string text = File.ReadAllText(path);
                    text = text.Replace(oldMyC3D, newMyC3D);
                    File.WriteAllText(path, text);
                }

                // Fix 2022 batchpublisher.dll
                foreach (string path in Directory.GetFiles(newMyC3D, "BatchPublish.dll", SearchOption.AllDirectories))
                {
                    try
                    {
                        // Overwrites each BatchPublish.dll found in the copied folder with the one
                        // in the en-US folder beside this assembly.
                        File.Copy(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), @"en-US\BatchPublish.dll"), path, true);
                    }
                    catch
                    {
                        // ignore if file is no there, or if file is read only
                    }

                    // The script and batch file are written next to each dll so its paths point at
                    // that folder.
                    string newDir = Directory.GetParent(path).FullName;

                    // write scr file
                    string[] lines =
                    {
                       "netload", "\"" + Path.Combine(newDir, "BatchPublish.dll") + "\"", "DOTBatchPublishDSD"
                    };
                        // The script loads the dll with netload, passing the quoted path on its
                        // own line, then runs DOTBatchPublishDSD.
                        File.WriteAllLines(Path.Combine(newDir, "Publish.scr"), lines);

                    // write bat file
                    dynamic acadApp = Application.AcadApplication;
                    // The install folder is taken from the COM application object so the batch
                    // file finds accoreconsole.exe there.
                    string accorePath = acadApp.Path;

                    // Produces one line such as "<install>\accoreconsole.exe" /p "<profile>" /s
                    // "<folder>\Publish.scr", running the script headless under the current
                    // profile.
                    string[] lines2 = { @"""" + accorePath + @"\accoreconsole.exe"" /p """ + currentProfile + @""" /s """ + Path.Combine(newDir, "Publish.scr") + @"""" };
                    File.WriteAllLines(Path.Combine(newDir, "Publish.bat"), lines2);
                }
            }
            #endregion
        }
        /// <summary>
        /// After a Yes confirmation, deletes the current profile and by default sends quit; the
        /// built-in &lt;&lt;C3D_Imperial&gt;&gt; profile is refused with an alert.
        /// </summary>
        public static void RemoveCurrentProfile(bool quit = true)
        {
                Autodesk.AutoCAD.Interop.AcadPreferences p = (Autodesk.AutoCAD.Interop.AcadPreferences)Autodesk.AutoCAD.ApplicationServices.Application.Preferences;
                Autodesk.AutoCAD.Interop.AcadApplication app = (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
                string currentProfile = Variables.CurrentProfile;

                try
            {
                if (Variables.CurrentProfile != "<<C3D_Imperial>>")
                {
                    var result = Common.WinMessageBox("Remove Current Profile", "You are about to remove the current profile and exit Civil 3D. Do you want to proceed?", "YesNo", "Hand");

                    // Any answer other than "Yes" returns before anything is changed.
                    if (result != "Yes") { return; }

                    // The active profile is switched away before deletion so the profile being
                    // deleted is no longer current.
                    p.Profiles.ActiveProfile = "<<C3D_Imperial>>";
                    p.Profiles.DeleteProfile(currentProfile);

                    // If profile folder remains, delete it manually
                    if (System.IO.Directory.Exists(Variables.AppData + @"\enu\support\Profiles\" + currentProfile))
                    {
                        System.IO.Directory.Delete(Variables.AppData + @"\enu\support\Profiles\" + currentProfile, true);
                    }

                    if (quit)
                    {
                        // The quit command is sent through the COM active document; with quit
                        // false the session continues on <<C3D_Imperial>>.
                        app.ActiveDocument.SendCommand("quit "); 
                    }
                }
                else
                {
                    Application.ShowAlertDialog("Cannot reset the <<C3D_Imperial>> profile.");
                }
            }
            catch
            {
                // Any failure in the switch, delete, folder removal or quit shows this one alert,
                // and steps already done stay done.
                Application.ShowAlertDialog("Current profile could not be reset.");
            }
        }
        /// <summary>
        /// Loads the partial menu file at menuPath into the current main customization;
        /// dalnolioDevice does not affect the result.
        /// </summary>
        public static void LoadCustomMenus(string menuPath, bool dalnolioDevice)
        {
            // Import DOT AutoCAD toolbar into current profile
            Application.LoadPartialMenu(menuPath);
            return;
        }
        /// <summary>
        /// Loads the acetmain.cuix partial menu from the user support folder unless it is already
        /// loaded or missing; with no open document nothing happens.
        /// </summary>
        public static void LoadExpressToolsMenu()
        {
            if (Application.DocumentManager.MdiActiveDocument == null) return;
            string expressMenuPath = Variables.AppData + @"\enu\support\acetmain.cuix";

            // Check whether or not partial menu is loaded.
            CustomizationSection currentCuix = new CustomizationSection((string)Application.GetSystemVariable("MENUNAME") + ".cuix");
            // Paths are compared case-insensitively against the partial menus registered in the
            // main CUIX named by MENUNAME.
            foreach (string path in currentCuix.PartialCuiFiles)
            {
                if (path.ToLower() == expressMenuPath.ToLower())
                {
                    return;
                }
            }

            if (File.Exists(expressMenuPath))
            {
                Application.LoadPartialMenu(expressMenuPath);
            }
        }
        /// <summary>
        /// Removes a partial menu either through the application call (fastMode) or by editing the
        /// main CUIX file directly.
        /// </summary>
        public static void UnloadCustomMenus(string menuPath, string menuGroup, bool fastMode = false)
        {
            if (fastMode)
            {
                // Unload DOT AutoCAD toolbar into current profile
                Application.UnloadPartialMenu(menuPath);
            }
            else
            {
                // The slow path removes the partial menu by path and group from the main CUIX and
                // saves only when that removal changed something.
                CustomizationSection currentCuix = new CustomizationSection(string.Format("{0}.cuix", (string)Application.GetSystemVariable("MENUNAME")));
                currentCuix.RemovePartialMenu(menuPath, menuGroup);
                if (currentCuix.IsModified)
                    currentCuix.Save();
            }
            return;
        }
        /// <summary>
        /// Puts a status text in MODEMACRO showing OSNAPZ, the insertion units, the drawing's
        /// linear unit and its foot conversion, or clears it when visible is false.
        /// </summary>
        public static void ToggleCoordinateProperties(bool visible)
        {
            // Update Status Bar Coordinate setting for Civil 3D imperial or metric
            if (visible)
            {
                Autodesk.Civil.Settings.SettingsDrawing dwgSettings = CivilApp.ActiveDocument.Settings.DrawingSettings;
                string units = "";
                // Any drawing unit other than Feet is shown as Meters.
                if (dwgSettings.UnitZoneSettings.DrawingUnits == Autodesk.Civil.Settings.DrawingUnitType.Feet)
                {
                    units = "Feet";
                }
                else
                {
                    units = "Meters";
                }

                string conversion = "";
                // The conversion setting is cast to int and compared with one fixed value: equal
                // gives USSurveyFoot, anything else InternationalFoot.
                if ((int)dwgSettings.UnitZoneSettings.ImperialToMetricConversion == 1073741824)
                {
                    conversion = "USSurveyFoot";
                }
                else
                {
                    conversion = "InternationalFoot";
                }

                // The DIESEL text evaluates INSUNITS on every refresh and has one $(if) for each
                // code from 0 to 21, so only the matching unit name appears, e.g. 2 shows Feet;
                // units and conversion are fixed when this is set and are not refreshed.
                Application.SetSystemVariable("MODEMACRO", "OSNAPZ: $(getvar, osnapz) | Ins Units: $(if,$(=,$(getvar, insunits),0), Unitless)$(if,$(=,$(getvar, insunits),1), Inches)$(if,$(=,$(getvar, insunits),2), Feet)$(if,$(=,$(getvar, insunits),3), Miles)$(if,$(=,$(getvar, insunits),4), Millimeters)$(if,$(=,$(getvar, insunits),5), Centimeters)$(if,$(=,$(getvar, insunits),6), Meters)$(if,$(=,$(getvar, insunits),7), Kilometers)$(if,$(=,$(getvar, insunits),8), Microinches)$(if,$(=,$(getvar, insunits),9), Mils)$(if,$(=,$(getvar, insunits),10), Yards)$(if,$(=,$(getvar, insunits),11), Angstroms)$(if,$(=,$(getvar, insunits),12), Nanometers)$(if,$(=,$(getvar, insunits),13), Microns)$(if,$(=,$(getvar, insunits),14), Decimeters)$(if,$(=,$(getvar, insunits),15), Dekameters)$(if,$(=,$(getvar, insunits),16), Hectometers)$(if,$(=,$(getvar, insunits),17), Gigameters)$(if,$(=,$(getvar, insunits),18), Astronomical Units)$(if,$(=,$(getvar, insunits),19), Light Years)$(if,$(=,$(getvar, insunits),20), Parsecs)$(if,$(=,$(getvar, insunits),21), US Survey Feet) | Dwg Units: " + units + " | Conv: " + conversion);
            }
            else
            {
                // An empty MODEMACRO removes the custom status text.
                Application.SetSystemVariable("MODEMACRO", "");
            }
        }
        /// <summary>
        /// Shows or hides the Explore panel of the Civil 3D Home tab both in the live ribbon and in
        /// the current workspace of the main CUIX, so the choice persists when the workspace is
        /// loaded again.
        /// </summary>
        public static void TogglePEPanel(bool visible)
        {
            // This method toggles the Pipe Extensions panel in global 
            RibbonControl ribbon = ComponentManager.Ribbon;
            // Each lookup is null-checked, so a missing ribbon, tab or panel just skips the live
            // change.
            if (ribbon != null)
            {
                RibbonTab ribTab = ribbon.FindTab("CIVIL.ID_Civil3DHome");
                if (ribTab != null)
                {
                    RibbonPanel ribPanel = ribTab.FindPanel("ID_PanelCivil3DHomeExplore");

                    if (ribPanel != null)
                    {
                        if (!visible)
                        {
                            ribPanel.IsVisible = false;
                        }
                        else
                        {
                            ribPanel.IsVisible = true;
                        }
                    }
                }
            }

            // Toggle visibility for Workspaces. Also, this will toggle for each workspace you open
            string currentCuix = (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("MENUNAME");
            string currentWorkspace = (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("WSCURRENT");
            CustomizationSection cs = new CustomizationSection(currentCuix + ".cuix");
            // The workspace named by WSCURRENT is looked up in the main CUIX and its reference to
            // the CIVIL Home tab is searched for the panel reference.
            WSRibbonTabSourceReference tabRef = cs.getWorkspace(currentWorkspace).WorkspaceRibbonRoot.FindTabReference("CIVIL", "ID_Civil3DHome");
            if (tabRef != null)
            {
                WSRibbonPanelSourceReference panelRef = tabRef.Find("ID_PanelCivil3DHomeExplore");
                if (panelRef != null)
                {
                    if (!visible)
                    {
                        panelRef.Show = false;
                    }
                    else {
                        panelRef.Show = true;
                    }
                    // Saving writes the panel's Show flag to the CUIX, and UpdateWorkspaceComplete
                    // reloads the workspace so the change takes effect; neither runs when the tab
                    // or panel reference is not found.
                    cs.Save();
                    cs.UpdateWorkspaceComplete();
                }
            }
            return;
        }
        /// <summary>
        /// Activates the named profile, importing it from argPath first when it does not exist;
        /// returns true on success.
        /// </summary>
        public static bool SetProfile(string name, string argPath = "")
        {
            Autodesk.AutoCAD.Interop.AcadPreferences p = (Autodesk.AutoCAD.Interop.AcadPreferences)Autodesk.AutoCAD.ApplicationServices.Application.Preferences;
            object allProfiles = null;
            // The COM call hands back the profile names through an object that is cast to a string
            // array.
            p.Profiles.GetAllProfileNames(out allProfiles);

            if (((string[])allProfiles).Contains(name))
            {
                p.Profiles.ActiveProfile = name;
            }
            else if (File.Exists(argPath))
            {
                // An import or activation failure returns false without an alert.
                try
                {
                    p.Profiles.ImportProfile(name, argPath, true);
                    p.Profiles.ActiveProfile = name;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                // With the default empty argPath, File.Exists is false, so an unknown profile name
                // always ends here.
                Application.ShowAlertDialog("Profile could not be set");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sets the Data Shortcuts working folder to the first WorkingFolder path in
        /// ShortcutFolders.xml when the active drawing has no associated shortcut project.
        /// </summary>
        private static void SetLastDataShortcutDir()
        {
            // Loading throws if the file is missing, and reading the path attribute throws if a
            // WorkingFolder element lacks it.
            XDocument doc = XDocument.Load(Variables.AppData + @"\enu\Project Management\ShortcutFolders.xml");
            IEnumerable<string> elements =
                from element in doc.Root.Descendants("WorkingFolder")
                select element.Attribute("path").Value;

            // Get only the first path
            var firstWorkingFolder = elements.FirstOrDefault();

            string currentWorkingFolder = DataShortcuts.GetWorkingFolder();
            // An empty project id means the drawing is not tied to a shortcut project, which is
            // the only case where the working folder is changed.
            string currentDwgShortcut = DataShortcuts.GetAssociateShortcutProjectIdFromDrawing(Application.DocumentManager.MdiActiveDocument.Database);
            //if no dwgShortcut in current dwg and the first working folder exists, set it as the working folder
            if (Directory.Exists(firstWorkingFolder) && currentDwgShortcut == "")
            {
                DataShortcuts.SetWorkingFolder(firstWorkingFolder.ToString());
            }
        }
    }
}

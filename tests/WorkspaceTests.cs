/*
 * Runs the plug-in's workspace commands through a HostConsole with scripted answers, then checks
 * the results in the registry under the current profile, in files, in system variables and in
 * customization files. The constructor makes the installed profile active and records MENUNAME,
 * and Dispose writes MENUNAME back, so each test starts from the same profile and menu.
 * ProfileValue and SetProfileValue resolve their keys under Variables.CurrentProfileKey at the
 * moment of the call, so they follow whichever profile is active. Tests that create or switch
 * profiles make the installed profile active again and delete their own profile in a finally
 * block.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using AcCoreConsole;
using Autodesk.AutoCAD.Customization;
using Autodesk.AutoCAD.Interop;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.Settings;
using Autodesk.Windows;
using DalnoLio;
using Microsoft.Win32;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests
{
    // the Workspace jobs, each read back from the host's registry (Mono's), files, variables and menus.
    // The jobs write under the current profile's key (Variables.CurrentProfileKey): every test starts and ends in
    // the installed profile.
    public class WorkspaceTests : IDisposable
    {
        /// <summary>
        /// Profile that every test returns to: the constructor activates it, and the finally blocks
        /// restore it before deleting a test profile.
        /// </summary>
        private const string Installed = "<<C3D_Imperial>>";
        /// <summary>
        /// Key prefix as written inside .reg exports; expected section headers are built from it,
        /// e.g. R243 + Installed + "\\Toolbars".
        /// </summary>
        private const string R243 = @"HKEY_CURRENT_USER\Software\Autodesk\AutoCAD\R24.3\ACAD-7100:409\Profiles\";

        private static string Load => Host.LoadDalnoLio;

        private static AcadPreferencesProfiles Profiles => ((AcadPreferences)Application.Preferences).Profiles;

        // the reg stand-in (beside the tests) comes first on the PATH
        static WorkspaceTests()
        {
            // Host.Bin is prepended so its programs are found before any later PATH entry; the
            // static constructor runs once, before the first test instance is built.
            Environment.SetEnvironmentVariable("PATH", Host.Bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// MENUNAME as found when the test starts, because MenuCopy repoints MENUNAME to a
        /// temporary copy; Dispose sets this value back.
        /// </summary>
        private readonly object menuName;

        public WorkspaceTests()
        {
            new HostConsole(TextWriter.Null);
            Profiles.ActiveProfile = Installed;
            // Fails early if the key the plug-in reports does not end in the profile that was just
            // activated, since every registry check below reads from that key.
            Assert.EndsWith(@"\Profiles\" + Installed, ProfileKey());
            menuName = Application.GetSystemVariable("MENUNAME");
        }

        public void Dispose()
        {
            Application.SetSystemVariable("MENUNAME", menuName);
        }

        // Mono sets a class's static fields up when it compiles a method using them: this one runs after the profile is set
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ProfileKey() => Variables.CurrentProfileKey;

        /// <summary>
        /// Returns null both when the subkey is missing (OpenSubKey gives null and ?. skips
        /// GetValue) and when the value is absent; the path is relative to HKEY_CURRENT_USER.
        /// </summary>
        private static object ProfileValue(string key, string name)
        {
            using (RegistryKey profileKey = Registry.CurrentUser.OpenSubKey(Variables.CurrentProfileKey + @"\" + key))
            {
                return profileKey?.GetValue(name);
            }
        }

        /// <summary>
        /// CreateSubKey opens the key for writing and creates any missing part of the path, so
        /// seeding works even on a freshly imported profile.
        /// </summary>
        private static void SetProfileValue(string key, string name, object value)
        {
            using (RegistryKey profileKey = Registry.CurrentUser.CreateSubKey(Variables.CurrentProfileKey + @"\" + key))
            {
                profileKey.SetValue(name, value);
            }
        }

        // the console with the plug-in loaded; settings and the main menu file can be changed before the script runs
        private static HostConsole Console()
        {
            // The only script line loads the plug-in, so a test can change settings or files
            // before it passes the console to Run.
            Host.Run(null, out HostConsole console, Load);
            return console;
        }

        // what the console printed for these lines
        private static string Run(HostConsole console, params string[] script)
        {
            // The document manager's output is a StringWriter whose builder keeps everything
            // printed since the console started.
            StringBuilder output = ((StringWriter)Application.DocumentManager.Output).GetStringBuilder();
            // Only the text appended by this script is returned: with 120 characters before and
            // 180 after, the result is ToString(120, 60).
            int start = output.Length;
            console.RunScript(script);
            return output.ToString(start, output.Length - start);
        }

        private static string[] ProfileNames()
        {
            // GetAllProfileNames hands the names back as an object, which holds a string array.
            Profiles.GetAllProfileNames(out object names);
            return (string[])names;
        }

        // the main customization file (MENUNAME) as a copy of the host's, for the test
        private static string MenuCopy()
        {
            // MENUNAME is given the path without its extension, while the caller gets the full
            // .cuix path to open with CustomizationSection.
            string menu = Path.Combine(Host.TempFolder(), "C3D");
            File.Copy(Path.Combine(Host.Bin, "C3D.cuix"), menu + ".cuix");
            Application.SetSystemVariable("MENUNAME", menu);
            return menu + ".cuix";
        }

        [Fact]
        public void SetToolPalettePathPointsTheProfileAtThePalettesAndShowsTheTab()
        {
            HostConsole console = Console();
            // "DalnoLio" answers the command's prompt, and TPNAVIGATE with that answer is expected
            // in the echoed output.
            string output = Run(console, "DOTSetToolPalettePath", "DalnoLio");

            Assert.Equal(DalnoLioApplication.Setting("ToolPalettes"), ProfileValue("General", "ToolPalettePath"));
            Assert.Contains("Command: TPNAVIGATE DalnoLio", output);
            // NOMUTT is expected to be 0 once the command has finished.
            Assert.Equal(0, Convert.ToInt32(Application.GetSystemVariable("NOMUTT")));

            // a folder that is not there: the host says so, the profile keeps its path
            DalnoLioApplication.Settings["ToolPalettes"] = "No Palettes";
            // The empty line answers the prompt so that the command reads its folder from the
            // changed setting.
            output = Run(console, "DOTSetToolPalettePath", "");

            Assert.Contains("Palette does not exist in:\n" + DalnoLioApplication.Setting("ToolPalettes"), output);
            // The profile still holds the path written by the first run, which is Host.Bin's
            // ToolPalettes folder.
            Assert.Equal(Path.Combine(Host.Bin, "ToolPalettes"), ProfileValue("General", "ToolPalettePath"));
        }

        [Fact]
        public void SetVariablesSetsEachAnsweredVariableAndListsThem()
        {
            // Answers are read as pairs of variable name and value, so a value with a space stays
            // whole; the empty name ends the list, and "Yes" answers the prompt after it.
            string output = Host.Run(null, Load, "DOTSetVariables", "OSMODE", "0", "DOTTEXT", "Two words", "", "Yes");

            Assert.Equal(0, Application.GetSystemVariable("OSMODE"));
            Assert.Equal("Two words", Application.GetSystemVariable("DOTTEXT"));
            Assert.Contains("\nOSMODE set to 0\nDOTTEXT set to Two words", output);
        }

        [Fact]
        public void SetPalettesReadOnlyTurnsEveryPaletteFileInTheFolderTreeReadOnlyAndBack()
        {
            string folder = Host.TempFolder();
            // The .atc file and the .txt file sit in a subfolder, so the result shows both that
            // the folder tree is searched and that only palette files change.
            Directory.CreateDirectory(Path.Combine(folder, "Group"));
            string palette = Path.Combine(folder, "Group", "Tools.atc");
            string other = Path.Combine(folder, "Group", "Tools.txt");
            File.WriteAllText(palette, "<Palette />");
            File.WriteAllText(other, "");
            HostConsole console = Console();
            DalnoLioApplication.Settings["ToolPalettes"] = folder;

            Run(console, "DOTSetPalettesReadOnly", "Yes");

            Assert.True(new FileInfo(palette).IsReadOnly);
            Assert.False(new FileInfo(other).IsReadOnly);

            // "No" clears the read-only flag that "Yes" set.
            Run(console, "DOTSetPalettesReadOnly", "No");

            Assert.False(new FileInfo(palette).IsReadOnly);
        }

        [Fact]
        public void SetPartCatalogPointsThePipeNetworkPreferencesAtTheCatalogs()
        {
            Host.Run(null, Load, "DOTSetPartCatalog");

            string pipes = DalnoLioApplication.Setting("PipesCatalog");
            string structures = DalnoLioApplication.Setting("StructuresCatalog");
            // Each catalog path goes to two value names in the same preferences key; the names are
            // checked exactly as the host stores them.
            Assert.Equal(pipes, ProfileValue(@"Preferences\AeccUINetwork130", "16C49365-B844-484b-92CE-9A8ACE681B57"));
            Assert.Equal(pipes, ProfileValue(@"Preferences\AeccUINetwork130", "F670B5B9-DA12-476d-B461-4FB5C5650A82"));
            Assert.Equal(structures, ProfileValue(@"Preferences\AeccUINetwork130", "DCE203A2-D381-466f-A23E-08A9D9F8FDBD"));
            Assert.Equal(structures, ProfileValue(@"Preferences\AeccUINetwork130", "F1FEBE2D-D589-4f85-BF8E-650ED06A5EA5"));
            Assert.Equal(DalnoLioApplication.Setting("SharedContent"), ProfileValue(@"Preferences\AeccUINetwork130", "SharedContentPath"));
        }

        [Fact]
        public void SetSDBDefaultsWritesTheSurveyPreferences()
        {
            // The two answers become the figure prefix database and the linework definition.
            Host.Run(null, Load, "DOTSetSDBDefaults", "DOT Figures", "DOT Linework");

            Assert.Equal(DalnoLioApplication.Setting("SurveySettings"), ProfileValue(@"Preferences\AeccUiSurvey130", "SdbSettingsFile"));
            Assert.Equal("DOT Figures", ProfileValue(@"Preferences\AeccUiSurvey130", "FigurePrefixDbName"));
            Assert.Equal("DOT Linework", ProfileValue(@"Preferences\AeccUiSurvey130", "CurrentF2FDefinition"));
            Assert.Equal(DalnoLioApplication.Setting("SurveyDefaults"), ProfileValue(@"Preferences\AeccUiSurvey130", "SdxDefaultsFile"));
        }

        [Fact]
        public void SetPlanProdDefaultsWritesThePlanProductionTemplates()
        {
            Host.Run(null, Load, "DOTSetPlanProdDefaults");

            Assert.Equal(DalnoLioApplication.Setting("PlanProfileTemplate"), ProfileValue(@"Preferences\AeccUiPlanProd130", "Plan and Profile (Imperial)"));
            Assert.Equal(DalnoLioApplication.Setting("SectionTemplate"), ProfileValue(@"Preferences\AeccUiPlanProd130", "Section (Imperial)"));
        }

        [Fact]
        public void SetTemplateMRUReplacesTheRecentTemplatesOnly()
        {
            // An old MRU slot and an unrelated value are seeded first, to show that the MRU
            // entries are cleared while the other values in the key stay.
            SetProfileValue(@"Dialogs\Select template", "FileNameMRU5", "old.dwt");
            SetProfileValue(@"Dialogs\Select template", "InitialDirectory", "/templates");

            Host.Run(null, Load, "DOTSetTemplateMRU");

            // The Templates list is written in order as FileNameMRU0, FileNameMRU1 and so on; the
            // comparison holds only when the list has exactly two entries.
            Assert.Equal(DalnoLioApplication.SettingList("Templates"), new[] { "FileNameMRU0", "FileNameMRU1" }.Select(n => ProfileValue(@"Dialogs\Select template", n)));
            Assert.Null(ProfileValue(@"Dialogs\Select template", "FileNameMRU5"));
            Assert.Equal("/templates", ProfileValue(@"Dialogs\Select template", "InitialDirectory"));
        }

        [Fact]
        public void SetProfileSettingsWritesTheGeneralSettings()
        {
            // The answers become WSCURRENT and the default plot style of layer 0; the other values
            // come from settings.
            Host.Run(null, Load, "DOTSetProfileSettings", "DOT Civil", "Normal");

            Assert.Equal("DOT Civil", ProfileValue("General", "WSCURRENT"));
            Assert.Equal(DalnoLioApplication.Setting("SheetSetTemplate"), ProfileValue("General", "SheetSetTemplatePath"));
            Assert.Equal("Normal", ProfileValue("General", "DefaultLayerZeroPlotStyle"));
            Assert.Equal(DalnoLioApplication.Setting("DgnMapping"), ProfileValue("General", "DGNMAPPINGPATH"));
            Assert.Equal(DalnoLioApplication.Setting("RegisteredTools"), ProfileValue("General", "RegisteredToolsPath"));
        }

        [Fact]
        public void SaveUserSettingsExportsTheProfileKeysAndTheVariables()
        {
            // The folder is not created by the test and has a space in its name; the command has
            // to create it.
            string folder = Path.Combine(Host.TempFolder(), "Saved Settings");
            SetProfileValue("Toolbars", "ToolbarOne", "show");
            // 640 is stored as a DWORD and exported in hex, as dword:00000280 (640 = 0x280).
            SetProfileValue(@"Drawing Window\Layout", "Width", 640);
            Application.SetSystemVariable("OSMODE", 35);
            // CMDECHO is set as a short, yet it still exports as a plain "CMDECHO,1" line.
            Application.SetSystemVariable("CMDECHO", (short)1);

            // Variables are given as one comma-separated answer; the export writes one
            // "NAME,value" line for each, in the order given.
            Host.Run(null, Load, "DOTSaveUserSettings", folder, "OSMODE, CMDECHO");

            string toolbars = File.ReadAllText(Path.Combine(folder, Installed + "_Toolbars24_3.reg"));
            // The export starts with the regedit header and a blank line, followed by the section
            // of the profile's Toolbars key.
            Assert.StartsWith("Windows Registry Editor Version 5.00\r\n\r\n[" + R243 + Installed + "\\Toolbars]\r\n", toolbars);
            Assert.Contains("\"ToolbarOne\"=\"show\"", toolbars);
            // Registry key names are case-insensitive, so the section spelled "layout" names the
            // same key that was created as "Layout".
            Assert.Contains("[" + R243 + Installed + "\\Drawing Window\\layout]\r\n\"Width\"=dword:00000280",
                File.ReadAllText(Path.Combine(folder, Installed + "_DrawingWindow24_3.reg")));
            Assert.True(File.Exists(Path.Combine(folder, Installed + "_MyPlaces24_3.reg")));
            Assert.True(File.Exists(Path.Combine(folder, Installed + "_CommandLineWindows24_3.reg")));
            // The variables file is named with "24-3", while the .reg files use "24_3".
            Assert.Equal(new[] { "OSMODE,35", "CMDECHO,1" }, File.ReadAllLines(Path.Combine(folder, Installed + "_UserVars24-3.txt")));
        }

        [Fact]
        public void RestoreUserSettingsResetsTheProfileFromItsArgThenImportsTheChosenKeysAndVariables()
        {
            const string profile = "DOT Restore";
            string folder = Host.TempFolder();
            // A fresh profile imported from the ProfileArg file, so that the reset to the arg's
            // values can be observed.
            Profiles.ImportProfile(profile, DalnoLioApplication.Setting("ProfileArg"), true);
            Profiles.ActiveProfile = profile;
            using (RegistryKey general = Registry.CurrentUser.OpenSubKey(Variables.Hkcu + @"\Profiles\" + profile + @"\General", true))
            {
                // One changed value and one value the arg does not contain; after the reset the
                // first is expected to be back to "Normal" and the second to be gone.
                general.SetValue("DefaultLayerZeroPlotStyle", "Changed");
                general.SetValue("Stale", "gone after the reset");
            }
            // The Toolbars export is written as UTF-16 and the My Places export in the default
            // encoding, so the restore has to read both.
            File.WriteAllText(Path.Combine(folder, profile + "_Toolbars24_3.reg"),
                "Windows Registry Editor Version 5.00\r\n\r\n[" + R243 + profile + "\\Toolbars]\r\n\"ToolbarOne\"=\"hide\"\r\n", Encoding.Unicode);
            File.WriteAllText(Path.Combine(folder, profile + "_MyPlaces24_3.reg"),
                "Windows Registry Editor Version 5.00\r\n\r\n[" + R243 + profile + "\\Dialogs\\AllAnavDialogs]\r\n\"PlacesOrder0\"=\"Desktop\"\r\n");
            File.WriteAllLines(Path.Combine(folder, profile + "_UserVars24-3.txt"), new[] { "OSMODE,7", "CMDECHO,0" });
            // A file from an older release whose name has no profile prefix; the restore is
            // expected to rename it after the profile in its key path, "Old", giving
            // Old_Toolbars24_1.reg.
            File.WriteAllText(Path.Combine(folder, "Toolbars24_1.reg"), "[HKEY_CURRENT_USER\\Software\\Autodesk\\AutoCAD\\R24.1\\ACAD-5100:409\\Profiles\\Old\\Toolbars]");
            try
            {
                // The Yes/No answers choose the parts to import; the checks below show the
                // toolbars and the variables taken and My Places left out.
                Host.Run(null, Load, "DOTRestoreUserSettings", folder, "No", "No", "Yes", "No", "Yes", "Yes");

                Assert.Equal(profile, Profiles.ActiveProfile);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Variables.Hkcu + @"\Profiles\" + profile))
                {
                    Assert.Equal("hide", key.OpenSubKey("Toolbars").GetValue("ToolbarOne"));
                    Assert.Null(key.OpenSubKey(@"Dialogs\AllAnavDialogs").GetValue("PlacesOrder0"));
                    Assert.Equal("Normal", key.OpenSubKey("General").GetValue("DefaultLayerZeroPlotStyle"));
                    Assert.Null(key.OpenSubKey("General").GetValue("Stale"));
                }
                Assert.Equal(7, Application.GetSystemVariable("OSMODE"));
                Assert.Equal(0, Convert.ToInt32(Application.GetSystemVariable("CMDECHO")));
                Assert.True(File.Exists(Path.Combine(folder, "Old_Toolbars24_1.reg")));
            }
            finally
            {
                // The installed profile is made active again before the test profile is deleted.
                Profiles.ActiveProfile = Installed;
                Profiles.DeleteProfile(profile);
            }
        }

        [Fact]
        public void RestoreUserSettingsSaysWhatItDoesNotFind()
        {
            // An empty temporary folder, so neither the registry files nor the variables file can
            // be found.
            string output = Host.Run(null, Load, "DOTRestoreUserSettings", Host.TempFolder(), "Yes", "Yes", "Yes", "Yes", "Yes", "No");

            Assert.Contains("\nRegistry settings for current profile not found.", output);
            Assert.Contains("\nUser Variables settings for current profile could not be found.", output);
        }

        [Fact]
        public void MigrateUserSettingsBringsThe2022ProfileKeysVariablesAndMyC3DFolder()
        {
            const string oldProfile = "DOT 2022";
            string folder = Host.TempFolder();
            string oldMyC3D = Path.Combine(folder, "My C3D 2022");
            string newMyC3D = Path.Combine(folder, "My C3D 2024");
            string oldAec = Path.Combine(folder, "AEC 2022");
            string newAec = Path.Combine(folder, "AEC 2024");
            // The old personal folder holds Palettes and Publish, and both content folders exist
            // before the migration runs.
            foreach (string path in new[] { Path.Combine(oldMyC3D, "Palettes"), Path.Combine(oldMyC3D, "Publish"), oldAec, newAec })
            {
                Directory.CreateDirectory(path);
            }
            File.WriteAllText(Path.Combine(oldAec, "Sump.dwg"), "pipe extension");
            // The palette points at a drawing through %AECCCONTENT_DIR% and names the old personal
            // folder as its Source; both are expected to be carried over.
            File.WriteAllText(Path.Combine(oldMyC3D, "Palettes", "Pipes.atc"),
                "<Palette><ExternalDrawing>%AECCCONTENT_DIR%\\Sump.dwg</ExternalDrawing><Source>" + oldMyC3D + "</Source></Palette>");
            File.WriteAllText(Path.Combine(oldMyC3D, "Publish", "BatchPublish.dll"), "");
            File.WriteAllLines(Path.Combine(folder, oldProfile + "_UserVars24-1.txt"), new[] { "OSMODE,1" });
            // The old profile's My Places key, under the older release's path, is what the
            // migration exports.
            using (RegistryKey places = Registry.CurrentUser.CreateSubKey(@"Software\Autodesk\AutoCAD\R24.1\ACAD-5100:409\Profiles\" + oldProfile + @"\Dialogs\AllAnavDialogs"))
            {
                places.SetValue("PlacesOrder0", "Desktop");
            }
            // Each release's content folder is read from HKEY_LOCAL_MACHINE, and these two values
            // map %AECCCONTENT_DIR% from the old folder to the new one.
            using (RegistryKey aec = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5100:409"))
            {
                aec.SetValue("AECCContent_Dir", oldAec);
            }
            using (RegistryKey aec = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7100:409"))
            {
                aec.SetValue("AECCContent_Dir", newAec);
            }

            // The answers are the work folder, the old and new personal folders, the old profile
            // name, then six Yes/No choices.
            Host.Run(null, Load, "DOTMigrateUserSettings", folder, oldMyC3D, newMyC3D, oldProfile, "Yes", "No", "No", "No", "Yes", "Yes");

            string places24 = File.ReadAllText(Path.Combine(folder, Installed + "_MyPlaces24_3.reg"));
            // The old profile's key is re-exported under the installed profile's path in the
            // current release.
            Assert.Contains("[" + R243 + Installed + "\\Dialogs\\AllAnavDialogs]\r\n\"PlacesOrder0\"=\"Desktop\"", places24);
            // No toolbars file exists because toolbars were declined.
            Assert.False(File.Exists(Path.Combine(folder, Installed + "_Toolbars24_3.reg")));
            Assert.Equal(new[] { "OSMODE,1" }, File.ReadAllLines(Path.Combine(folder, Installed + "_UserVars24-3.txt")));
            // The copied palette's Source now points at the new personal folder.
            Assert.Contains("<Source>" + newMyC3D + "</Source>", File.ReadAllText(Path.Combine(newMyC3D, "Palettes", "Pipes.atc")));
            // The drawing referenced through %AECCCONTENT_DIR% is copied from the old content
            // folder into the new one.
            Assert.Equal("pipe extension", File.ReadAllText(Path.Combine(newAec, "Sump.dwg")));
            // The publish script netloads the copied DLL from the new folder and then runs
            // DOTBatchPublishDSD.
            Assert.Equal(new[] { "netload", "\"" + Path.Combine(newMyC3D, "Publish", "BatchPublish.dll") + "\"", "DOTBatchPublishDSD" },
                File.ReadAllLines(Path.Combine(newMyC3D, "Publish", "Publish.scr")));
            Assert.Equal("\"" + Path.GetDirectoryName(typeof(Application).Assembly.Location) + "/\\accoreconsole.exe\" /p \"" + Installed + "\" /s \""
                + Path.Combine(newMyC3D, "Publish", "Publish.scr") + "\"", File.ReadAllLines(Path.Combine(newMyC3D, "Publish", "Publish.bat")).Single());
        }

        [Fact]
        public void RemoveCurrentProfileDeletesItOnceConfirmedAndKeepsTheInstalledOne()
        {
            const string profile = "DOT Remove";
            Profiles.ImportProfile(profile, DalnoLioApplication.Setting("ProfileArg"), true);
            Profiles.ActiveProfile = profile;
            // The confirmation message box is answered "Yes" before the command shows it.
            Dialogs.WhenShownMessageBox("Yes");

            // The first removal targets the active test profile; the second runs once the
            // installed profile is active again and is refused.
            string output = Host.Run(null, Load, "DOTRemoveCurrentProfile", "Yes", "DOTRemoveCurrentProfile", "No");

            Assert.Equal(Installed, Profiles.ActiveProfile);
            Assert.DoesNotContain(profile, ProfileNames());
            // After removing a profile the command sends quit, which this console reports as
            // unknown.
            Assert.Contains("Command: quit\nUnknown command \"QUIT\".", output);
            Assert.Contains("Cannot reset the <<C3D_Imperial>> profile.", output);
        }

        [Fact]
        public void CustomMenusLoadIntoTheMainMenuAndUnloadEitherWay()
        {
            string menu = MenuCopy();
            string custom = DalnoLioApplication.Setting("CustomMenu");
            // The partial files are read from the copied menu afresh on each call, so every check
            // sees what is saved on disk.
            Func<PartialCuiFileCollection> partials = () => new CustomizationSection(menu).PartialCuiFiles;

            // Loading twice still leaves a single entry, so a repeat load adds no duplicate.
            Host.Run(null, Load, "DOTLoadCustomMenus", "DOTLoadCustomMenus");
            Assert.Equal(new[] { custom }, partials());

            Host.Run(null, Load, "DOTUnloadCustomMenus", "DalnoLio", "Yes");
            Assert.Empty(partials());

            // Loading and then unloading with "No" ends empty as well, just as unloading with
            // "Yes" does.
            Host.Run(null, Load, "DOTLoadCustomMenus", "DOTUnloadCustomMenus", "DalnoLio", "No");
            Assert.Empty(partials());
        }

        [Fact]
        public void ExpressToolsMenuLoadsOnceWhereTheHostKeepsIt()
        {
            string menu = MenuCopy();
            string express = Variables.AppData + @"\enu\support\acetmain.cuix";

            // While acetmain.cuix does not exist, loading adds nothing.
            Host.Run(null, Load, "DOTLoadExpressToolsMenu");
            Assert.Empty(new CustomizationSection(menu).PartialCuiFiles);

            File.WriteAllText(express, "<Customization />");
            try
            {
                // Once the file exists, two loads give exactly one partial entry.
                Host.Run(null, Load, "DOTLoadExpressToolsMenu", "DOTLoadExpressToolsMenu");
                Assert.Equal(new[] { express }, new CustomizationSection(menu).PartialCuiFiles);
            }
            finally
            {
                File.Delete(express);
            }
        }

        [Fact]
        public void ToggleCoordinatePropertiesShowsTheDrawingUnitsOnTheStatusBarAndHidesThem()
        {
            HostConsole console = Console();
            Run(console, "DOTToggleCoordinateProperties", "Yes");
            // The status text ends with the drawing units and the conversion read from the Civil
            // drawing settings.
            Assert.EndsWith("| Dwg Units: Feet | Conv: USSurveyFoot", (string)Application.GetSystemVariable("MODEMACRO"));

            SettingsUnitZone units = CivilApplication.ActiveDocument.Settings.DrawingSettings.UnitZoneSettings;
            // The unit settings are changed between runs to show that the text is rebuilt from the
            // current settings each time.
            units.DrawingUnits = DrawingUnitType.Meters;
            units.ImperialToMetricConversion = ImperialToMetricConversionType.InternationalFoot;
            Run(console, "DOTToggleCoordinateProperties", "Yes");
            Assert.EndsWith("| Dwg Units: Meters | Conv: InternationalFoot", (string)Application.GetSystemVariable("MODEMACRO"));

            Run(console, "DOTToggleCoordinateProperties", "No");
            // "No" empties MODEMACRO.
            Assert.Equal("", Application.GetSystemVariable("MODEMACRO"));
        }

        [Fact]
        public void TogglePEPanelHidesTheExplorePanelOnTheRibbonAndInTheWorkspace()
        {
            string menu = MenuCopy();
            // The test builds a ribbon holding only the home tab and its Explore panel, and sets
            // it back to null in finally.
            RibbonTab home = new RibbonTab { Id = "CIVIL.ID_Civil3DHome" };
            home.Panels.Add(new RibbonPanel { Id = "ID_PanelCivil3DHomeExplore" });
            ComponentManager.Ribbon = new RibbonControl();
            ComponentManager.Ribbon.Tabs.Add(home);
            // Reads the Show flag of the Explore panel reference in the "Civil 3D" workspace of
            // the copied menu file.
            Func<bool> shown = () => new CustomizationSection(menu).getWorkspace("Civil 3D").WorkspaceRibbonRoot
                .FindTabReference("CIVIL", "ID_Civil3DHome").Find("ID_PanelCivil3DHomeExplore").Show;
            try
            {
                HostConsole console = Console();
                // "No" hides the panel both on the live ribbon and in the saved workspace.
                Run(console, "DOTTogglePEPanel", "No");
                Assert.False(home.Panels[0].IsVisible);
                Assert.False(shown());

                Run(console, "DOTTogglePEPanel", "Yes");
                Assert.True(home.Panels[0].IsVisible);
                Assert.True(shown());
            }
            finally
            {
                ComponentManager.Ribbon = null;
            }
        }

        [Fact]
        public void SetProfileActivatesAKnownProfileOrImportsTheArgUnderTheName()
        {
            HostConsole console = Console();
            try
            {
                // "DOT Imported" is not an existing profile, so it is imported from ProfileArg
                // under that name; its WSCURRENT of "Civil 3D" comes from that file.
                Run(console, "DOTSetProfile", "DOT Imported");
                Assert.Equal("DOT Imported", Profiles.ActiveProfile);
                using (RegistryKey general = Registry.CurrentUser.OpenSubKey(Variables.Hkcu + @"\Profiles\DOT Imported\General"))
                {
                    Assert.Equal("Civil 3D", general.GetValue("WSCURRENT"));
                }

                // Activating a known profile leaves the imported one in the profile list.
                Run(console, "DOTSetProfile", Installed);
                Assert.Equal(Installed, Profiles.ActiveProfile);
                Assert.Contains("DOT Imported", ProfileNames());

                // an unknown profile and no .arg
                DalnoLioApplication.Settings["ProfileArg"] = "missing.arg";
                string output = Run(console, "DOTSetProfile", "DOT Unknown");
                Assert.Contains("Profile could not be set", output);
                Assert.Equal(Installed, Profiles.ActiveProfile);
            }
            finally
            {
                Profiles.ActiveProfile = Installed;
                Profiles.DeleteProfile("DOT Imported");
            }
        }

        [Fact]
        public void JobsAfterSetProfileWriteUnderTheProfileMadeCurrent()
        {
            HostConsole console = Console();
            try
            {
                // Both commands run in one script, so the plan production values must be written
                // under "DOT Plans", which is now current.
                Run(console, "DOTSetProfile", "DOT Plans", "DOTSetPlanProdDefaults");
                using (RegistryKey planProd = Registry.CurrentUser.OpenSubKey(Variables.Hkcu + @"\Profiles\DOT Plans\Preferences\AeccUiPlanProd130"))
                {
                    // planProd?. makes a missing key fail this assertion instead of throwing a
                    // null reference.
                    Assert.Equal(DalnoLioApplication.Setting("SectionTemplate"), planProd?.GetValue("Section (Imperial)"));
                }
            }
            finally
            {
                Profiles.ActiveProfile = Installed;
                Profiles.DeleteProfile("DOT Plans");
            }
        }
    }
}

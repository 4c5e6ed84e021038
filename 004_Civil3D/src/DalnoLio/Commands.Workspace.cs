/*
 * Prompts at the command line for the inputs of each workspace and profile command, then passes
 * them to Acad.Workspace through Run, which logs the command name before running the job. Paths
 * are added from DalnoLioApplication.Setting. All prompts come before Run, so a command cancelled
 * at any prompt is neither logged nor run. Multi-step commands chain their prompts: each prompt is
 * asked only when the previous answer was not null. A null final answer therefore means that some
 * step was cancelled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace DalnoLio
{
    // the workspace and profile jobs
    public partial class Commands
    {
        // runs the job with the answer to one Yes/No question
        private static void RunYesNo(string commandName, string question, Action<bool> job)
        {
            // AskYesNo returns null on cancel and otherwise one answer per question. So answer[0]
            // is this question's Yes (true) or No (false). The lambda captures the array, and the
            // job reads it when Run calls it.
            bool[] answer = AskYesNo(question);
            if (answer != null)
            {
                Run(commandName, () => job(answer[0]));
            }
        }

        [CommandMethod("DalnoLio", "DOTSetToolPalettePath", CommandFlags.Modal)]
        public void SetToolPalettePath()
        {
            // A bare Enter gives an empty string, which is passed on as null to show no tab. A
            // null from AskText means the prompt was cancelled, and nothing runs.
            string activeTab = AskText("\nTool palette tab to show <none>: ");
            if (activeTab != null)
            {
                Run("DOTSetToolPalettePath", () => Acad.Workspace.SetToolPalettePath(DalnoLioApplication.Setting("ToolPalettes"), activeTab.Length == 0 ? null : activeTab));
            }
        }

        [CommandMethod("DalnoLio", "DOTSetVariables", CommandFlags.Modal)]
        public void SetVariables()
        {
            Dictionary<string, object> variables = new Dictionary<string, object>();
            string name;
            // The loop ends on a bare Enter (an empty name, meaning done) or on a cancel (a null
            // name). The prompt below tells these two cases apart. A name entered twice keeps its
            // last value.
            while (!string.IsNullOrEmpty(name = AskText("\nSystem variable name <done>: ")))
            {
                string text = AskText("\nValue of " + name + ": ");
                if (text == null)
                {
                    // Cancelling a value abandons the whole command, including the variables
                    // already collected.
                    return;
                }
                int number;
                double real;
                // Each value is typed by trial. "3" becomes int 3. "2.5" fails as an int and
                // becomes double 2.5, and "1e3" becomes double 1000. "1,5" stays the string "1,5",
                // because NumberStyles.Float with the invariant culture takes no group separator.
                variables[name] = int.TryParse(text, out number) ? number
                    : double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real) ? (object)real : text;
            }
            // A null name means the name prompt was cancelled, so this question is skipped and
            // nothing runs. Only a bare Enter reaches it, and an empty dictionary can still be
            // passed.
            bool[] print = name == null ? null : AskYesNo("\nList the variables set?");
            if (print != null)
            {
                Run("DOTSetVariables", () => Acad.Workspace.SetVariables(variables, print[0]));
            }
        }

        [CommandMethod("DalnoLio", "DOTSetPalettesReadOnly", CommandFlags.Modal)]
        public void SetPalettesReadOnly()
        {
            RunYesNo("DOTSetPalettesReadOnly", "\nMake the tool palettes read-only?", readOnly => Acad.Workspace.SetPalettesReadOnly(DalnoLioApplication.Setting("ToolPalettes"), readOnly));
        }

        [CommandMethod("DalnoLio", "DOTSetPartCatalog", CommandFlags.Modal)]
        public void SetPartCatalog()
        {
            // This command takes no input, so it logs and runs at once. Any unset setting is
            // passed as an empty string.
            Run("DOTSetPartCatalog", () => Acad.Workspace.SetPartCatalog(DalnoLioApplication.Setting("PipesCatalog"), DalnoLioApplication.Setting("StructuresCatalog"), DalnoLioApplication.Setting("SharedContent")));
        }

        [CommandMethod("DalnoLio", "DOTSetSDBDefaults", CommandFlags.Modal)]
        public void SetSDBDefaults()
        {
            string figurePrefixDbName = AskText("\nFigure prefix database: ");
            // The second prompt is skipped when the first was cancelled. Empty answers still go
            // through as empty strings.
            string currentF2FDefinition = figurePrefixDbName == null ? null : AskText("\nLinework code set: ");
            if (currentF2FDefinition != null)
            {
                Run("DOTSetSDBDefaults", () => Acad.Workspace.SetSDBDefaults(DalnoLioApplication.Setting("SurveySettings"), figurePrefixDbName, currentF2FDefinition, DalnoLioApplication.Setting("SurveyDefaults")));
            }
        }

        [CommandMethod("DalnoLio", "DOTSetPlanProdDefaults", CommandFlags.Modal)]
        public void SetPlanProdDefaults()
        {
            Run("DOTSetPlanProdDefaults", () => Acad.Workspace.SetPlanProdDefaults(DalnoLioApplication.Setting("PlanProfileTemplate"), DalnoLioApplication.Setting("SectionTemplate")));
        }

        [CommandMethod("DalnoLio", "DOTSetTemplateMRU", CommandFlags.Modal)]
        public void SetTemplateMRU()
        {
            // SettingList gives one folder-joined path per ';'-separated entry, or an empty list
            // when Templates is unset.
            Run("DOTSetTemplateMRU", () => Acad.Workspace.SetTemplateMRU(DalnoLioApplication.SettingList("Templates")));
        }

        [CommandMethod("DalnoLio", "DOTSetProfileSettings", CommandFlags.Modal)]
        public void SetProfileSettings()
        {
            string workspace = AskText("\nWorkspace: ");
            string layerZeroPlotStyle = workspace == null ? null : AskText("\nPlot style of layer 0: ");
            if (layerZeroPlotStyle != null)
            {
                Run("DOTSetProfileSettings", () => Acad.Workspace.SetProfileSettings(workspace, DalnoLioApplication.Setting("SheetSetTemplate"), layerZeroPlotStyle, DalnoLioApplication.Setting("DgnMapping"), DalnoLioApplication.Setting("RegisteredTools")));
            }
        }

        [CommandMethod("DalnoLio", "DOTSaveUserSettings", CommandFlags.Modal)]
        public void SaveUserSettings()
        {
            string saveDirectory = AskText("\nFolder to save the settings in: ");
            string variables = saveDirectory == null ? null : AskText("\nUser variables to save (separated by commas): ");
            if (variables != null)
            {
                // Commas and spaces both separate names, and empty pieces are dropped. So "A, B C"
                // gives A, B and C, and an empty answer gives an empty array.
                string[] userVariables = variables.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Run("DOTSaveUserSettings", () => Acad.Workspace.SaveUserSettings(saveDirectory, userVariables));
            }
        }

        [CommandMethod("DalnoLio", "DOTRestoreUserSettings", CommandFlags.Modal)]
        public void RestoreUserSettings()
        {
            string saveDirectory = AskText("\nFolder of the saved settings: ");
            // The six answers reach the job in the order asked: parts[0] for My Places through
            // parts[5] for resetting the profile. A cancel at any question returns null, and
            // nothing runs.
            bool[] parts = saveDirectory == null ? null : AskYesNo("\nRestore My Places?", "\nRestore the command line windows?", "\nRestore the toolbars?",
                "\nRestore the drawing window?", "\nRestore the user variables?", "\nReset the profile first?");
            if (parts != null)
            {
                Run("DOTRestoreUserSettings", () => Acad.Workspace.RestoreUserSettings(saveDirectory, DalnoLioApplication.Setting("ProfileArg"), parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]));
            }
        }

        [CommandMethod("DalnoLio", "DOTMigrateUserSettings", CommandFlags.Modal)]
        public void MigrateUserSettings()
        {
            string settingsDirectory = AskText("\nFolder of the saved settings: ");
            string oldMyC3D = settingsDirectory == null ? null : AskText("\nCivil 3D 2022 My C3D folder: ");
            string newMyC3D = oldMyC3D == null ? null : AskText("\nCivil 3D 2024 My C3D folder: ");
            string oldProfileName = newMyC3D == null ? null : AskText("\nCivil 3D 2022 profile: ");
            // This question is asked only after all four text prompts were answered. As with the
            // restore command, parts[0] to parts[5] follow the order of the six questions.
            bool[] parts = oldProfileName == null ? null : AskYesNo("\nMigrate My Places?", "\nMigrate the command line windows?", "\nMigrate the toolbars?",
                "\nMigrate the drawing window?", "\nMigrate the user variables?", "\nMigrate the My C3D folder?");
            if (parts != null)
            {
                Run("DOTMigrateUserSettings", () => Acad.Workspace.MigrateUserSettings(settingsDirectory, oldMyC3D, newMyC3D, oldProfileName, parts[0], parts[1], parts[2], parts[3], parts[4], parts[5]));
            }
        }

        [CommandMethod("DalnoLio", "DOTRemoveCurrentProfile", CommandFlags.Modal)]
        public void RemoveCurrentProfile()
        {
            // The Yes/No answer is passed straight in as the method's only argument.
            RunYesNo("DOTRemoveCurrentProfile", "\nQuit Civil 3D afterwards?", Acad.Workspace.RemoveCurrentProfile);
        }

        // the device flag (false) is not read by the code
        [CommandMethod("DalnoLio", "DOTLoadCustomMenus", CommandFlags.Modal)]
        public void LoadCustomMenus()
        {
            Run("DOTLoadCustomMenus", () => Acad.Workspace.LoadCustomMenus(DalnoLioApplication.Setting("CustomMenu"), false));
        }

        [CommandMethod("DalnoLio", "DOTLoadExpressToolsMenu", CommandFlags.Modal)]
        public void LoadExpressToolsMenu()
        {
            Run("DOTLoadExpressToolsMenu", Acad.Workspace.LoadExpressToolsMenu);
        }

        [CommandMethod("DalnoLio", "DOTUnloadCustomMenus", CommandFlags.Modal)]
        public void UnloadCustomMenus()
        {
            string menuGroup = AskText("\nMenu group: ");
            // The menu group is asked first. A cancel there skips this question, and the null
            // result stops the command.
            bool[] fastMode = menuGroup == null ? null : AskYesNo("\nUnload through the host (fast mode)?");
            if (fastMode != null)
            {
                Run("DOTUnloadCustomMenus", () => Acad.Workspace.UnloadCustomMenus(DalnoLioApplication.Setting("CustomMenu"), menuGroup, fastMode[0]));
            }
        }

        [CommandMethod("DalnoLio", "DOTToggleCoordinateProperties", CommandFlags.Modal)]
        public void ToggleCoordinateProperties()
        {
            RunYesNo("DOTToggleCoordinateProperties", "\nShow the coordinate properties on the status bar?", Acad.Workspace.ToggleCoordinateProperties);
        }

        [CommandMethod("DalnoLio", "DOTTogglePEPanel", CommandFlags.Modal)]
        public void TogglePEPanel()
        {
            RunYesNo("DOTTogglePEPanel", "\nShow the Explore panel of the Home tab?", Acad.Workspace.TogglePEPanel);
        }

        [CommandMethod("DalnoLio", "DOTSetProfile", CommandFlags.Modal)]
        public void SetProfile()
        {
            string name = AskText("\nProfile: ");
            if (name != null)
            {
                // ProfileArg goes through Setting, so a relative value is joined to the plug-in
                // folder and an unset one becomes an empty string.
                Run("DOTSetProfile", () => Acad.Workspace.SetProfile(name, DalnoLioApplication.Setting("ProfileArg")));
            }
        }
    }
}

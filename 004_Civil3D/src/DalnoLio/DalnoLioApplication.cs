/*
 * Loads the plug-in's deployment settings when the host initializes it and attaches the Civil 3D
 * and block context menus. It also holds the prompt and run helpers that every Commands part uses.
 * Initialize fills the static Settings dictionary from DalnoLio.settings before attaching any
 * menu, because the menus take the log file and other paths from it. Setting and SettingList read
 * that dictionary and resolve values against the plug-in folder. Every command goes through Run,
 * which logs the command name when the log file exists and then runs the job. The Ask helpers
 * return null on cancel, and the RunOn helpers then skip the job.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using DalnoLio.Acad;

[assembly: InternalsVisibleTo("Tests")]
// Drafting.cs names its class with CommandClass, so the host looks for commands only in the classes named so
[assembly: CommandClass(typeof(DalnoLio.Commands))]

namespace DalnoLio
{
    // the plug-in's start: reads the deployment settings and attaches the context menus
    public class DalnoLioApplication : IExtensionApplication
    {
        // name=value pairs of DalnoLio.settings beside the DLL; relative paths are taken from the DLL's folder
        internal static Dictionary<string, string> Settings { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        // the folder of DalnoLio.dll, where its settings and data files stand
        internal static string PluginFolder => Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// This is an empty string when no LogFile setting is given. File.Exists is then false in
        /// Run, so nothing is logged.
        /// </summary>
        internal static string LogFile
        {
            get { return Setting("LogFile"); }
        }

        internal static string Setting(string name)
        {
            string value;
            // A missing key and an empty value both give an empty string, not the plug-in folder
            // itself. Otherwise Path.Combine puts a relative value under the plug-in folder and
            // returns an absolute value unchanged.
            if (!Settings.TryGetValue(name, out value) || value.Length == 0)
            {
                return "";
            }
            return Path.Combine(PluginFolder, value);
        }

        // a setting holding a list of paths separated by ';'
        internal static List<string> SettingList(string name)
        {
            string value;
            // A missing key leaves value null, which is read as an empty list. "a.dwt; b.dwt;"
            // gives two entries: the empty piece after the last ';' is dropped, and each entry is
            // trimmed before it is joined to the plug-in folder.
            Settings.TryGetValue(name, out value);
            return (value ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(path => Path.Combine(PluginFolder, path.Trim())).ToList();
        }

        public void Initialize()
        {
            string settingsFile = Path.Combine(PluginFolder, "DalnoLio.settings");
            // Without the file, Settings stays empty and every Setting call returns an empty
            // string.
            if (File.Exists(settingsFile))
            {
                foreach (string line in File.ReadAllLines(settingsFile))
                {
                    // Only the first '=' splits the line, so "a=b=c" gives key a and value "b=c".
                    // The equals > 0 test skips lines without '=' and lines with nothing before
                    // it. A key repeated later overwrites the earlier value, and keys match
                    // regardless of case.
                    int equals = line.IndexOf('=');
                    if (!line.StartsWith("#") && equals > 0)
                    {
                        Settings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                    }
                }
            }

            // the pipe network menus
            Civil3D.MovePipeEndMenu.Attach("DOTMovePipeEnd", LogFile);
            Civil3D.PipeSeparationAtStructureMenu.Attach("DOTCheckPipeSeparationAtStructure", LogFile);
            Civil3D.SumpAdjMenu.Attach("DOTAdjustStructureSumps", LogFile);
            Civil3D.SwapPartsPipeMenu.Attach("DOTSwapNetworkParts", LogFile);
            // The pipe and structure menus both start the same swap command.
            Civil3D.SwapPartsStructureMenu.Attach("DOTSwapNetworkParts", LogFile);
            // the alignment and profile menus
            Civil3D.ProfileViewElevRangeMenu.Attach("DOTProfileViewElevRange", LogFile);
            // This menu also gets a file path from the settings, which is an empty string when
            // ControlProfilesFile is unset.
            Civil3D.ControlProfileMenu.Attach(Setting("ControlProfilesFile"), "DOTControlProfileEditor", LogFile);
            // the assembly menus
            Civil3D.LabelAssemblyMenu.Attach("DOTLabelAssemblies", LogFile);
            Civil3D.CopyAssemblyMenu.Attach("DOTCopyAssembly", LogFile);

            // block references: "Add/Update mask"
            string maskLayer;
            string maskColor;
            // The mask menu is attached only when both keys are present. MaskLayer is used as
            // written and is not joined to the folder as a path.
            if (Settings.TryGetValue("MaskLayer", out maskLayer) && Settings.TryGetValue("MaskColor", out maskColor))
            {
                // MaskColor must parse as a short integer, which is read as an AutoCAD Color
                // Index. short.Parse throws on any other text.
                MaskBlockMenu.Attach(maskLayer, Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, short.Parse(maskColor)), "DOTAddMask", LogFile);
            }
        }

        /// <summary>
        /// Nothing is undone when the host unloads the plug-in.
        /// </summary>
        public void Terminate()
        {
        }
    }

    // one command a job; helpKey is the command name (each area's commands may stand in a file of their own, Commands.<Area>.cs)
    public partial class Commands
    {
        // logs the command's use when the log file exists, then runs it
        private static void Run(string commandName, Action job)
        {
            // Logging comes before the job, so a use is recorded even when the job throws or the
            // user cancels inside it.
            if (File.Exists(DalnoLioApplication.LogFile))
            {
                Common.WriteLog(DalnoLioApplication.LogFile, commandName + ";", true);
            }
            job();
        }

        // a prompt's answer, spaces allowed; null when cancelled
        private static string AskText(string message)
        {
            // Reads from the active document's editor. AllowSpaces keeps a space from ending the
            // input, and a bare Enter returns an empty string with status OK.
            Editor editor = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptResult result = editor.GetString(new PromptStringOptions(message) { AllowSpaces = true });
            return result.Status == PromptStatus.OK ? result.StringResult : null;
        }

        // the text answered at the prompt, or null when cancelled or empty
        private static string Ask(string message)
        {
            // Wraps the message as "\nLayer name: " and folds an empty answer into null, so
            // callers treat Enter like a cancel.
            string answer = AskText("\n" + message + ": ");
            return string.IsNullOrEmpty(answer) ? null : answer;
        }

        // the keyword answered (the first one on Enter), or null when cancelled
        private static string AskKeyword(string message, params string[] keywords)
        {
            Editor editor = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            PromptKeywordOptions options = new PromptKeywordOptions(message);
            foreach (string keyword in keywords)
            {
                options.Keywords.Add(keyword);
            }
            // The first keyword becomes the default that Enter returns, so keywords must hold at
            // least one entry.
            options.Keywords.Default = keywords[0];
            PromptResult result = editor.GetKeywords(options);
            return result.Status == PromptStatus.OK ? result.StringResult : null;
        }

        // Yes or No (Yes by default) to each question; null when one is cancelled
        private static bool[] AskYesNo(params string[] questions)
        {
            // Stops at the first cancelled question and discards the earlier answers. An empty
            // question list gives an empty, non-null array.
            bool[] answers = new bool[questions.Length];
            for (int i = 0; i < questions.Length; i++)
            {
                string answer = AskKeyword(questions[i], "Yes", "No");
                if (answer == null)
                {
                    return null;
                }
                // Only the keyword Yes counts as true.
                answers[i] = answer == "Yes";
            }
            return answers;
        }

        // logs the command's use, asks for the source file, then runs the job on it (nothing when cancelled)
        private static void RunOnFile(string commandName, string extension, Action<string> job)
        {
            // The dialog runs inside the job, so the command is logged even when the dialog is
            // cancelled. The workspace commands differ, because they prompt before Run.
            Run(commandName, () =>
            {
                // The extension is passed as given and may list several types separated by ';', as
                // "dwg;las" does for the layer state import.
                Autodesk.AutoCAD.Windows.OpenFileDialog dialog = new Autodesk.AutoCAD.Windows.OpenFileDialog("Select source file", null, extension, commandName,
                    Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.NoUrls);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    job(dialog.Filename);
                }
            });
        }

        // logs the command's use, asks the prompt, then runs the job on the answer (nothing when cancelled or empty)
        private static void RunOnAnswer(string commandName, string message, Action<string> job)
        {
            Run(commandName, () =>
            {
                string answer = Ask(message);
                if (answer != null)
                {
                    job(answer);
                }
            });
        }

        // logs the command's use, asks for the source file and a name, then runs the job on them
        private static void RunOnFileAndName(string commandName, string nameMessage, Action<string, string> job)
        {
            // Always filters on dwg files. The name is asked only after a file is chosen, and an
            // empty name ends the command.
            RunOnFile(commandName, "dwg", file =>
            {
                string name = Ask(nameMessage);
                if (name != null)
                {
                    job(file, name);
                }
            });
        }

        [CommandMethod("DalnoLio", "DOTOpenHyperlink", CommandFlags.Modal)]
        public void OpenHyperlink()
        {
            Run("DOTOpenHyperlink", Common.OpenHyperlink);
        }

        [CommandMethod("DalnoLio", "DOTRotateView", CommandFlags.Modal)]
        public void RotateView()
        {
            Run("DOTRotateView", Acad.Views.RotateView);
        }

        [CommandMethod("DalnoLio", "DOTAssignObjectLayerDefaults", CommandFlags.Modal)]
        public void AssignObjectLayerDefaults()
        {
            Run("DOTAssignObjectLayerDefaults", () => Layers.AssignObjectLayerDefaults("DOTAssignObjectLayerDefaults"));
        }

        [CommandMethod("DalnoLio", "DOTApplyLayerState", CommandFlags.Modal)]
        public void ApplyLayerState()
        {
            Run("DOTApplyLayerState", () => Layers.ApplyLayerState("DOTApplyLayerState"));
        }

        [CommandMethod("DalnoLio", "DOTLayerColorsManager", CommandFlags.Modal)]
        public void LayerColorsManager()
        {
            Run("DOTLayerColorsManager", () => Layers.LayerColorsManager("DOTLayerColorsManager"));
        }

        [CommandMethod("DalnoLio", "DOTInsertLayers", CommandFlags.Modal)]
        public void InsertLayers()
        {
            // Names are split on commas only, with no trimming, so "A, B" gives "A" and " B".
            RunOnFileAndName("DOTInsertLayers", "Layer names or wildcards, separated by commas", (file, names) => Layers.InsertLayersFromFile(file, names.Split(','), true));
        }

        [CommandMethod("DalnoLio", "DOTInsertLayerState", CommandFlags.Modal)]
        public void InsertLayerState()
        {
            RunOnFileAndName("DOTInsertLayerState", "Layer state name", (file, name) => Layers.InsertLayerStateFromFile(file, name));
        }

        [CommandMethod("DalnoLio", "DOTImportLayerState", CommandFlags.Modal)]
        public void ImportLayerState()
        {
            // The import method receives the chosen file path directly.
            RunOnFile("DOTImportLayerState", "dwg;las", Layers_Support.ImportLayerStateFromFile);
        }

        [CommandMethod("DalnoLio", "DOTSetCurrentLayer", CommandFlags.Modal)]
        public void SetCurrentLayer()
        {
            // The answer is the layer name, and the standard layers file path from the settings is
            // passed along with it.
            RunOnAnswer("DOTSetCurrentLayer", "Layer name", layerName => Layers.SetCurrentLayer(layerName, DalnoLioApplication.Setting("StandardLayersFile")));
        }

        [CommandMethod("DalnoLio", "DOTAssignCDPBreaklineLayers", CommandFlags.Modal)]
        public void AssignCDPBreaklineLayers()
        {
            Run("DOTAssignCDPBreaklineLayers", Layers.AssignCDPBreaklineLayers);
        }

        [CommandMethod("DalnoLio", "DOTInsertTableStyles", CommandFlags.Modal)]
        public void InsertTableStyles()
        {
            RunOnFile("DOTInsertTableStyles", "dwg", file => Components.InsertTableStylesFromFile(file, true));
        }

        [CommandMethod("DalnoLio", "DOTInsertMaterialStyles", CommandFlags.Modal)]
        public void InsertMaterialStyles()
        {
            RunOnFile("DOTInsertMaterialStyles", "dwg", file => Components.InsertMaterialStylesFromFile(file, true));
        }

        [CommandMethod("DalnoLio", "DOTInsertPageSetup", CommandFlags.Modal)]
        public void InsertPageSetup()
        {
            RunOnFileAndName("DOTInsertPageSetup", "Page setup name", (file, name) => Components.InsertPageSetupFromFile(file, name, true));
        }

        [CommandMethod("DalnoLio", "DOTInsertLinetypes", CommandFlags.Modal)]
        public void InsertLinetypes()
        {
            RunOnFile("DOTInsertLinetypes", "dwg", file => Components.InsertLinetypesFromFile(file, true));
        }

        [CommandMethod("DalnoLio", "DOTInsertMleaderStyles", CommandFlags.Modal)]
        public void InsertMleaderStyles()
        {
            RunOnFile("DOTInsertMleaderStyles", "dwg", file => Components.InsertMleaderStylesFromFile(file, true));
        }

        [CommandMethod("DalnoLio", "DOTInsertMleaderStyle", CommandFlags.Modal)]
        public void InsertMleaderStyle()
        {
            RunOnFileAndName("DOTInsertMleaderStyle", "Multileader style name", (file, name) => Components.InsertMleaderStyleFromFile(file, name, true));
        }

        [CommandMethod("DalnoLio", "DOTInsertTextStyles", CommandFlags.Modal)]
        public void InsertTextStyles()
        {
            // Unlike the other inserts, this one is given the active document's database as its
            // target.
            RunOnFile("DOTInsertTextStyles", "dwg", file => Components.InsertTextStylesFromFile(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database, file, true));
        }

        [CommandMethod("DalnoLio", "DOTInsertDimStyles", CommandFlags.Modal)]
        public void InsertDimStyles()
        {
            RunOnFile("DOTInsertDimStyles", "dwg", file => Components.InsertDimStylesFromFile(file, true));
        }

        [CommandMethod("DalnoLio", "DOTInsertDimStyle", CommandFlags.Modal)]
        public void InsertDimStyle()
        {
            RunOnFileAndName("DOTInsertDimStyle", "Dimension style name", (file, name) => Components.InsertDimStyleFromFile(file, name, true));
        }

        [CommandMethod("DalnoLio", "DOTImportViews", CommandFlags.Modal)]
        public void ImportViews()
        {
            Run("DOTImportViews", Components.ImportViews);
        }

        [CommandMethod("DalnoLio", "DOTADDWISLAYERS", CommandFlags.Modal)]
        public void AddStandardLayers()
        {
            // sent by the layer colors manager: every layer of the standard layers drawing
            Run("DOTADDWISLAYERS", () => Layers.InsertLayersFromFile(DalnoLioApplication.Setting("StandardLayersFile"), new string[] { "*" }, true));
        }

        [CommandMethod("DalnoLio", "DOTAddWisLinetypes", CommandFlags.Modal)]
        public void AddStandardLinetypes()
        {
            // sent by the layer state import: the linetypes of the standard linetypes drawing
            Run("DOTAddWisLinetypes", () => Components.InsertLinetypesFromFile(DalnoLioApplication.Setting("StandardLinetypesFile"), true));
        }
    }
}

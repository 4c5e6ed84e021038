/*
 * Drives the plug-in's document and project commands through a console host and checks what they
 * leave in the drawing database, in files on disk and in the logs they write. Each test opens a
 * session with Run, whose script gives command names and prompt answers in order, and then
 * inspects console.Document.Database or a saved drawing read back from disk. A command that shows
 * a modal dialog blocks inside that dialog's loop, so the matching Dialogs.WhenShown handler is
 * set up before the command runs. WithSetting swaps one plug-in setting and the document manager's
 * output for a single script, then restores both. Project gives each sync or purge test its own
 * copy of the fixtures, so the saves and logs of one test cannot reach another.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AcCoreConsole;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using DalnoLio;
using DalnoLio.Acad;
using DalnoLio.Civil3D;
using Xunit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Tests
{
    // part 004's document and project file jobs: Prospector folders, reference templates, new drawings, the project
    // sync of data/syncme.dwg (its references from data/syncsource.dwg) and purging its references
    public class DocumentsTests
    {
        private static string Load => Host.LoadDalnoLio;

        /// <summary>
        /// Returns the console text the script produced, which tests search for the command's
        /// messages; the console is handed back so the document left open can be inspected.
        /// </summary>
        private static string Run(string drawing, out HostConsole console, params string[] script) =>
            Host.RunDalnoLio(drawing, out console, script);

        // the project drawing, its reference source and its xref in a folder of their own
        private static string Project()
        {
            // A new temp folder for each call keeps project.log and the saved drawing apart from
            // every other test.
            string folder = Host.TempFolder();
            foreach (string file in new[] { "syncme.dwg", "syncsource.dwg", "xa.dwg" })
            {
                File.Copy(Host.Data(file), Path.Combine(folder, file));
            }
            // Only the drawing's path is returned; the two other copies only need to sit beside
            // it.
            return Path.Combine(folder, "syncme.dwg");
        }

        // the loaded plug-in's setting, set for the script, then put back
        private static string WithSetting(HostConsole console, string name, string value, params string[] script)
        {
            // The old value is read before the swap so that the finally block can put it back even
            // if the script throws.
            string saved = DalnoLioApplication.Settings[name];
            DalnoLioApplication.Settings[name] = value;
            StringWriter output = new StringWriter();
            TextWriter consoleOut = AcadApp.DocumentManager.Output;
            try
            {
                // The output is swapped inside the try, so a failing RunScript still restores the
                // console's own writer.
                AcadApp.DocumentManager.Output = output;
                console.RunScript(script);
            }
            finally
            {
                AcadApp.DocumentManager.Output = consoleOut;
                DalnoLioApplication.Settings[name] = saved;
            }
            // Holds only the text written while this script ran, so tests can assert on one
            // command's messages.
            return output.ToString();
        }

        /// <summary>
        /// Root folders, whose owner id is null, are filtered out before GetObject is called. For
        /// example, the csv line Surface,Existing\Ground gives a folder Ground owned by Existing,
        /// so Folders(console, "Existing") returns {"Ground"}.
        /// </summary>
        private static string[] Folders(HostConsole console, string under) =>
            console.Document.Database.Objects.OfType<Folder>().Where(f => !f.OwnerId.IsNull && (f.OwnerId.GetObject(OpenMode.ForRead) as Folder).Name == under).Select(f => f.Name).OrderBy(n => n).ToArray();

        [Fact]
        public void ObjectFoldersAreMadeFromTheCsvOnceAndAnUnknownTypeIsSaid()
        {
            string csv = Path.Combine(Host.TempFolder(), "folders.csv");
            File.WriteAllLines(csv, new[] { "Bogus,Anything", "Surface,Existing\\Ground", "Intersection,Main St" });

            // The command runs twice: first with Apply, then with Last and the csv. The second run
            // finds Existing\Ground already present, which is why that name is reported and only
            // one Ground folder exists.
            string output = Run(null, out HostConsole console, "DOTCreateObjectFolders", "Apply", "DOTCreateObjectFolders", "Last", csv);

            Folder ramps = console.Document.Database.Objects.OfType<Folder>().Single(f => f.Name == "Ramps");
            Assert.Equal("North", console.Document.Database.Objects.OfType<Folder>().Single(f => f.OwnerId == ramps.ObjectId).Name);
            Assert.Equal(new[] { "Ground" }, Folders(console, "Existing"));
            Assert.Single(console.Document.Database.Objects.OfType<Folder>(), f => f.Name == "Main St");
            // The rejected Bogus line comes first, yet the lines after it are still read.
            Assert.Contains("'Bogus' is an invalid object type.", output);
            Assert.Contains("'Existing\\Ground' already exists!", output);
        }

        [Fact]
        public void ObjectFoldersCsvWithABlankLineGoesOnAfterIt()
        {
            string csv = Path.Combine(Host.TempFolder(), "folders.csv");
            File.WriteAllLines(csv, new[] { "Surface,Before Blank", "", "Corridor,After Blank" });

            // A single run is enough: finding both folders shows that reading goes on past the
            // empty line.
            Run(null, out HostConsole console, "DOTCreateObjectFolders", "Last", csv);

            Assert.Single(console.Document.Database.Objects.OfType<Folder>(), f => f.Name == "Before Blank");
            Assert.Single(console.Document.Database.Objects.OfType<Folder>(), f => f.Name == "After Blank");
        }

        [Fact]
        public void ReferenceTemplatesAreTurnedOffAndOnByTheirExtensionWithTheLog()
        {
            string folder = Host.TempFolder();
            string template = Path.Combine(folder, "Reference.dwt");
            // Only the file's name and extension are checked, so its content is left empty.
            File.WriteAllText(template, "");
            string log = Path.Combine(folder, "templates.log");
            // An empty script only opens a session with the plug-in loaded, which WithSetting then
            // reuses.
            Run(null, out HostConsole console);

            WithSetting(console, "ReferenceTemplates", template, "DOTToggleRefTemplates", "Off", log);
            Assert.False(File.Exists(template));
            // Off renames the file in place; Path.ChangeExtension turns Reference.dwt into
            // Reference.off in the same folder.
            Assert.True(File.Exists(Path.ChangeExtension(template, ".off")));

            WithSetting(console, "ReferenceTemplates", template, "DOTToggleRefTemplates", "On", log);
            Assert.True(File.Exists(template));
            // One log line is appended for each toggle, in order. The lines may carry text before
            // the message, so only their endings are compared.
            string[] lines = File.ReadAllLines(log);
            Assert.EndsWith("'Reference.dwt' reference template disabled.", lines[0]);
            Assert.EndsWith("'Reference.dwt' reference template enabled.", lines[1]);
        }

        [Fact]
        public void ANewDrawingComesFromTheTemplateAndAMissingTemplateIsSaid()
        {
            Run(null, out HostConsole console, "DOTCreateDrawing");

            Assert.StartsWith("Drawing", Path.GetFileName(console.Document.Name));
            Assert.Single(console.Document.Database.Objects.OfType<LayerTableRecord>(), l => l.Name == "C-TOPO");
            // A value of 0 shows the new document has not yet been saved under a name of its own.
            Assert.Equal((short)0, AcadApp.GetSystemVariable("DWGTITLED"));

            // The missing template is reported in the captured output.
            string output = WithSetting(console, "DrawingTemplate", "missing.dwt", "DOTCreateDrawing");
            Assert.Contains("Template does not exist:", output);
        }

        // the sync dialog: opens the csv, checks the remap, then OK
        private static SyncProjectFilesModelessDialog Sync(HostConsole console, string csv, string template, Action<SyncProjectFilesModelessDialog> before = null)
        {
            // The sync dialog is modeless, so the command returns while it stays open, and the
            // form can then be found among the open forms.
            WithSetting(console, "ReferenceTemplates", template, "DOTSyncProjectFiles");
            SyncProjectFilesModelessDialog dialog = Application.OpenForms.OfType<SyncProjectFilesModelessDialog>().Single();
            // The handler must be set up before button1 is clicked, because the click opens a
            // modal file dialog and does not return until that dialog is answered.
            Dialogs.WhenShownFileDialog(csv);
            Dialogs.Control<Button>(dialog, "button1").PerformClick();
            // Runs after the csv is loaded and before OK, so a caller can change the dialog's
            // options first.
            before?.Invoke(dialog);
            Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
            // The dialog is still open after OK, so each caller closes it.
            return dialog;
        }

        [Fact]
        public void SyncOpensEachDrawingSynchronisesItsReferencesRebuildsTheListedObjectsSavesAndLogs()
        {
            string drawing = Project();
            string folder = Path.GetDirectoryName(drawing);
            string csv = Path.Combine(folder, "project.csv");
            File.WriteAllLines(csv, new[] { "X," + drawing + ",Surface,EG", "X," + drawing + ",Corridor,Main" });
            string template = Path.Combine(folder, "Reference.dwt");
            File.WriteAllText(template, "");
            Run(null, out HostConsole console);
            // Kept so the test can check that the active document returns to this one after sync
            // has opened and saved the listed drawing.
            Autodesk.AutoCAD.ApplicationServices.Document start = console.Document;

            SyncProjectFilesModelessDialog dialog = Sync(console, csv, template, d =>
            {
                Dialogs.Control<RadioButton>(d, "rdBtnForceSync").Checked = true;
                Dialogs.Control<TextBox>(d, "txtBxFind").Text = "C:/old";
                Dialogs.Control<TextBox>(d, "txtBxReplace").Text = "C:/new";
            });
            dialog.Close();

            Assert.Same(start, AcadApp.DocumentManager.MdiActiveDocument);
            // Reads the saved file into a separate database with no document, so the test checks
            // what reached the disk and not the in-memory state.
            Database saved = new Database(false, true);
            saved.ReadDwgFile(drawing, FileShare.Read, false, "");
            Alignment cl = saved.Objects.OfType<Alignment>().Single();
            Assert.Equal(1000, cl.StartingStation);
            Assert.True(cl.IsReferenceObject);
            Assert.Equal("Finished grade", saved.Objects.OfType<TinSurface>().Single(s => s.Name == "FG").Description);
            TinSurface eg = saved.Objects.OfType<TinSurface>().Single(s => s.Name == "EG");
            Assert.False(eg.IsOutOfDate);
            Assert.False(eg.IsSnapshotOutOfDate);
            Assert.False(saved.Objects.OfType<Corridor>().Single().IsOutOfDate);
            // The log is written as project.log beside the csv; in this test the drawing is in the
            // same folder.
            string log = File.ReadAllText(folder + "\\project.log");
            foreach (string line in new[] { "START PROCESS.", "OPENED - '" + drawing + "'", "References synchronized.", "Remapping reference templates.",
                "'EG' surface snapshot rebuilt.", "'EG' surface rebuilt.", "'Main' corridor rebuilt.", "SAVED - '" + drawing + "'", "END PROCESS." })
            {
                Assert.Contains(line, log);
            }
            Assert.True(File.Exists(template));
        }

        [Fact]
        public void SyncFileListWithABlankLineListsTheFilesAfterIt()
        {
            string drawing = Project();
            string csv = Path.Combine(Path.GetDirectoryName(drawing), "project.csv");
            // The empty line sits between the two entries, so only a reader that goes past it
            // rebuilds Main.
            File.WriteAllLines(csv, new[] { "X," + drawing + ",Surface,EG", "", "X," + drawing + ",Corridor,Main" });
            Run(null, out HostConsole console);

            // The template path points to no file, since this test checks only the file list.
            Sync(console, csv, Path.Combine(Path.GetDirectoryName(drawing), "none.dwt")).Close();

            string log = File.ReadAllText(Path.GetDirectoryName(drawing) + "\\project.log");
            Assert.Contains("'EG' surface rebuilt.", log);
            Assert.Contains("'Main' corridor rebuilt.", log);
        }

        [Fact]
        public void SyncOfAnOpenDrawingAsksAbortRetryIgnoreAndAbortEndsIt()
        {
            string drawing = Project();
            string csv = Path.Combine(Path.GetDirectoryName(drawing), "project.csv");
            File.WriteAllLines(csv, new[] { "X," + drawing + ",Surface,EG" });
            // Opening the drawing in the session first is what makes sync find it already open.
            Run(drawing, out HostConsole console);

            // Set up before Sync, because the Abort/Retry/Ignore box appears while OK is being
            // handled.
            Dialogs.WhenShownMessageBox("Abort");
            SyncProjectFilesModelessDialog dialog = Sync(console, csv, Path.Combine(Path.GetDirectoryName(drawing), "none.dwt"));
            // The text is read before Close, while the dialog's controls still exist.
            string progress = Dialogs.Control<TextBox>(dialog, "txtBxProgress").Text;
            dialog.Close();

            Assert.Equal("Process Aborted.", progress);
            Assert.Contains("PROCESS ABORTED.", File.ReadAllText(Path.GetDirectoryName(drawing) + "\\project.log"));
            // EG is still out of date in the open document, so nothing was rebuilt after Abort.
            Assert.True(console.Document.Database.Objects.OfType<TinSurface>().Single(s => s.Name == "EG").IsOutOfDate);
        }

        [Fact]
        public void SyncRefusesADrawingUnderAccDocs()
        {
            string accDocs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "accdocs");
            // Records whether the folder already existed, so the finally block deletes only a
            // folder this test created.
            bool made = !Directory.Exists(accDocs);
            // The GUID gives the file a name that no existing file in that folder can have.
            string drawing = Path.Combine(accDocs, "c3dtests-" + Guid.NewGuid().ToString("N") + ".dwg");
            Directory.CreateDirectory(accDocs);
            File.Copy(Host.Data("syncme.dwg"), drawing);
            string csv = Path.Combine(Host.TempFolder(), "project.csv");
            File.WriteAllLines(csv, new[] { "X," + drawing + ",Surface,EG" });
            try
            {
                Run(null, out HostConsole console);
                Dialogs.WhenShownMessageBox("OK");
                SyncProjectFilesModelessDialog dialog = Sync(console, csv, Path.Combine(Path.GetDirectoryName(csv), "none.dwt"));
                dialog.Close();

                Assert.False(File.Exists(Path.GetDirectoryName(csv) + "\\project.log"));
                // The drawing's bytes still hold IsOutOfDate="true", and no log was written, so
                // the file was refused before any work was done on it.
                Assert.Contains("IsOutOfDate=\"true\"", File.ReadAllText(drawing));
            }
            finally
            {
                File.Delete(drawing);
                if (made)
                {
                    Directory.Delete(accDocs);
                }
            }
        }

        [Fact]
        public void PurgeRefsOfTheSelectedReferenceRefreshesTheList()
        {
            string[] left = null;
            // Set up before Run, because DOTPurgeRefs shows a modal dialog and Run does not return
            // until it is closed; all dialog checks therefore happen inside this handler. left
            // stays null if the dialog never appears.
            Dialogs.WhenShown<PurgeRefsModalDialog>(dialog =>
            {
                TreeView tree = Dialogs.Control<TreeView>(dialog, "tvRefs");
                // The first node under Surfaces is FG, in the order shown by the listing test (CL,
                // FG, xa).
                TreeNode fg = tree.Nodes["DRefs"].Nodes["Surfaces"].Nodes[0];
                tree.SelectedNode = fg;
                fg.Checked = true;
                // A message box follows btnOK, so its handler is set up first.
                Dialogs.WhenShownMessageBox("OK");
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                // Read after OK to show that the tree was refilled without the purged reference.
                left = tree.Nodes["DRefs"].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text).ToArray();
                dialog.Close();
            });

            string output = Run(Project(), out HostConsole console, "DOTPurgeRefs");

            // The console output is passed as the failure message, so a run whose dialog never
            // appeared shows what the command printed.
            Assert.True(left != null, output);
            Assert.Equal(new[] { "CL" }, left);
            Assert.DoesNotContain(console.Document.Database.Objects.OfType<TinSurface>(), s => s.Name == "FG");
        }

        [Fact]
        public void PurgeRefsListsTheDataReferencesAndXrefsAndErasesTheCheckedOnes()
        {
            string[] listed = null;
            string[] left = null;
            Dialogs.WhenShown<PurgeRefsModalDialog>(dialog =>
            {
                TreeView tree = Dialogs.Control<TreeView>(dialog, "tvRefs");
                TreeNode surfaces = tree.Nodes["DRefs"].Nodes["Surfaces"];
                // Lists every reference under each DRefs category, then the xrefs, in tree order.
                listed = tree.Nodes["DRefs"].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Concat(tree.Nodes["XRefs"].Nodes.Cast<TreeNode>()).Select(n => n.Text).ToArray();
                surfaces.Nodes[0].Checked = true;
                tree.Nodes["XRefs"].Nodes[0].Checked = true;
                Dialogs.WhenShownMessageBox("OK");
                Dialogs.Control<Button>(dialog, "btnOK").PerformClick();
                left = tree.Nodes["DRefs"].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Concat(tree.Nodes["XRefs"].Nodes.Cast<TreeNode>()).Select(n => n.Text).ToArray();
                dialog.Close();
            });

            Run(Project(), out HostConsole console, "DOTPurgeRefs");

            Assert.Equal(new[] { "CL", "FG", "xa" }, listed);
            Assert.Equal(new[] { "CL" }, left);
            Database db = console.Document.Database;
            Assert.DoesNotContain(db.Objects.OfType<TinSurface>(), s => s.Name == "FG");
            // Checking the xref xa removes both its insert and its block definition.
            Assert.Empty(db.Objects.OfType<BlockReference>());
            Assert.DoesNotContain(db.Objects.OfType<BlockTableRecord>(), b => b.Name == "xa");
        }
    }
}

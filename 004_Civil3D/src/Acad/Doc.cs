/*
 * Builds Civil 3D object folders from a CSV, switches reference template files on or off by
 * renaming them, opens a new drawing from a template, and shows a project file sync dialog.
 * CreateObjectFolders reads every CSV row into two index-aligned lists of type keyword and folder
 * path. Inside one transaction on the active drawing it maps each keyword to a Civil 3D object
 * class and finds that class's root folder. It then creates each missing path level under that
 * root. ToggleRefTemplates and CreateDrawing work only on files, and SyncProjectFiles only opens a
 * modeless window; none of the three share state with CreateObjectFolders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using AcDb = Autodesk.AutoCAD.DatabaseServices;
using Civil = Autodesk.Civil;

namespace DalnoLio.Acad
{
    /// <summary>
    /// Document level functions.
    /// </summary>
    ///
    public static class Doc
    {
        /// <summary>
        /// Creates new Civil Folder objects from csv file data.
        /// </summary>
        public static void CreateObjectFolders(string defaultCsv)
        {
            // All prompts, messages and folder changes go to the drawing that is active when the
            // command runs.
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            string csvPath = Common.PromptFilePath(defaultCsv, "CreateObjectFolders", "\nSelect Object Folder data file:  ", "csv", true);

            // Either the "Cancelled" result from the prompt or a path with no file behind it ends
            // the command without a message.
            if (csvPath == "Cancelled" || !System.IO.File.Exists(csvPath))
                return; // Object Folder file not found

            // Create list of object type and folder data.
            List<string> types = new List<string>();
            List<string> paths = new List<string>();
            // FileShare.ReadWrite lets the CSV be read even while another process holds it open
            // for writing.
            using (StreamReader objs = new StreamReader(File.Open(csvPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                string ln;
                while ((ln = objs.ReadLine()) != null)
                {
                    // Splits on plain commas with no quote handling: column 0 is the type keyword,
                    // column 1 the folder path, and any later columns are ignored. Each line adds
                    // exactly one entry to each list, so types[i] and paths[i] stay paired. For
                    // example, "Surface,Existing\Topo" gives type "Surface" and path
                    // "Existing\Topo". A line with no comma gives an empty path, and that row is
                    // skipped later.
                    string[] cols = ln.Split(',');
                    types.Add(cols[0]);
                    paths.Add(cols.Length > 1 ? cols[1] : ""); // Object folder path list from .csv file
                }
            }

            // Open database and create folders
            Type type = typeof(Civil.DatabaseServices.Alignment);
            // Every row is handled in this single transaction, which is committed once after the
            // loop, so folders created by earlier rows stay when a later row only logs a message.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                for (int i = 0; i < types.Count; i++)
                {
                    // skip blanks entries
                    if (types[i] == "" || paths[i] == "")
                        continue;

                    // Keywords match without regard to case. All five alignment keywords map to
                    // the Alignment class, and that class only routes them to the alignment-type
                    // lookup below. An unknown keyword prints a message and moves on to the next
                    // row.
                    switch (types[i].ToUpper())
                    {
                        case "CENTERLINE":
                            type = typeof(Civil.DatabaseServices.Alignment);
                            break;

                        case "OFFSET":
                            type = typeof(Civil.DatabaseServices.Alignment);
                            break;

                        case "CURBRETURN":
                            type = typeof(Civil.DatabaseServices.Alignment);
                            break;

                        case "RAIL":
                            type = typeof(Civil.DatabaseServices.Alignment);
                            break;

                        case "MISCELLANEOUS":
                            type = typeof(Civil.DatabaseServices.Alignment);
                            break;

                        case "SURFACE":
                            type = typeof(Civil.DatabaseServices.Surface);
                            break;

                        case "NETWORK":
                            type = typeof(Civil.DatabaseServices.Network);
                            break;

                        case "CORRIDOR":
                            type = typeof(Civil.DatabaseServices.Corridor);
                            break;

                        case "INTERSECTION":
                            type = typeof(Civil.DatabaseServices.Intersection);
                            break;

                        case "VIEWFRAMEGROUP":

                            type = typeof(Civil.DatabaseServices.ViewFrameGroup);
                            break;

                        default:
                            ed.WriteMessage("\n'" + types[i] + "' is an invalid object type.");
                            continue;
                    }

                    // Set ObjectID of root folder
                    ObjectId id = new ObjectId();
                    // Non-alignment classes share one lookup by runtime class. Alignments instead
                    // need an AlignmentType, because each alignment type has its own root folder.
                    // MISCELLANEOUS uses AlignmentType.Utility.
                    if (type == typeof(Civil.DatabaseServices.Surface) ||
                        type == typeof(Civil.DatabaseServices.Network) ||
                        type == typeof(Civil.DatabaseServices.Corridor) ||
                        type == typeof(Civil.DatabaseServices.Intersection) ||
                        type == typeof(Civil.DatabaseServices.ViewFrameGroup))
                    {
                        id = Civil.DatabaseServices.FolderUtil.GetNonAlignmentRootFolder(RXObject.GetClass(type), db);
                    }
                    else
                    {
                        switch (types[i].ToUpper())
                        {
                            case "CENTERLINE":
                                id = Civil.DatabaseServices.FolderUtil.GetAlignmentRootFolder(Civil.DatabaseServices.AlignmentType.Centerline, db);
                                break;

                            case "OFFSET":
                                id = Civil.DatabaseServices.FolderUtil.GetAlignmentRootFolder(Civil.DatabaseServices.AlignmentType.Offset, db);
                                break;

                            case "CURBRETURN":
                                id = Civil.DatabaseServices.FolderUtil.GetAlignmentRootFolder(Civil.DatabaseServices.AlignmentType.CurbReturn, db);
                                break;

                            case "RAIL":
                                id = Civil.DatabaseServices.FolderUtil.GetAlignmentRootFolder(Civil.DatabaseServices.AlignmentType.Rail, db);
                                break;

                            case "MISCELLANEOUS":
                                id = Civil.DatabaseServices.FolderUtil.GetAlignmentRootFolder(Civil.DatabaseServices.AlignmentType.Utility, db);
                                break;
                        }
                    }

                    // Open the root folder for writing

                    Civil.DatabaseServices.Folder rfolder = tr.GetObject(id, OpenMode.ForWrite) as Civil.DatabaseServices.Folder;

                    // Create new folders
                    if (rfolder.GetFolder(paths[i]).ToString() == "(0)")
                    {
                        // Reached only when the full path gives a folder id whose text is "(0)",
                        // meaning the path is not found. A path containing backslashes is built
                        // one level at a time, and a path without them is created directly under
                        // the root.
                        if (paths[i].Contains(@"\"))
                        {
                            // Trace for "A\B\C": j=0 creates A under the root if it is missing and
                            // sets flds to "A". j=1 opens A, sets flds to "A\B" and creates B in
                            // A. j=2 opens "A\B", sets flds to "A\B\C" and creates C there.
                            string[] lvl = paths[i].Split('\\');
                            string flds = "";
                            for (int j = 0; j < lvl.Length; j++)
                            {
                                if (j == 0)
                                {
                                    // first, create and write the top level folder
                                    if (rfolder.GetFolder(lvl[0]).ToString() == "(0)")
                                    {
                                        // A failed creation prints a message and breaks out of the
                                        // level loop, so deeper levels of this row are not
                                        // attempted.
                                        try { rfolder.CreateFolder(lvl[j]); }
                                        catch
                                        {
                                            ed.WriteMessage("\n" + paths[i] + "was not created due to restriced characters in the name.");
                                            break;
                                        }
                                    }
                                    // flds always holds the path, relative to the root, of the
                                    // folder the next level will be created in.
                                    flds = lvl[j];
                                }
                                else
                                {
                                    // Get ObjectID of first level folder
                                    ObjectId idf = rfolder.GetFolder(flds);
                                    // Open level folder for write
                                    Civil.DatabaseServices.Folder lfolder = tr.GetObject(idf, OpenMode.ForWrite) as Civil.DatabaseServices.Folder;

                                    // The parent is opened with the old value of flds before the
                                    // new level is appended.
                                    flds = flds + @"\" + lvl[j];
                                    // Write second level folder
                                    if (lfolder.GetFolder(lvl[j]).ToString() == "(0)")
                                    {
                                        try { lfolder.CreateFolder(lvl[j]); }
                                        catch
                                        {
                                            ed.WriteMessage("\n" + paths[i] + "was not created due to restriced characters in the name.");
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else // create folder under the top level folder
                        {
                            try
                            {
                                // With no backslash in the path, Split(...).Last() returns the
                                // whole path, so exactly one folder is created under the root.
                                rfolder.CreateFolder(paths[i].Split('\\').Last());
                            }
                            catch
                            {
                                ed.WriteMessage("\n'" + paths[i] + "' was not created due to restriced characters in the name or missing root folder.");
                            }
                        }
                    }
                    else ed.WriteMessage("\n'" + paths[i] + "' already exists!");
                }
                // Commits every folder created by any row. Rows that only logged a message add
                // nothing.
                tr.Commit();
            }
            ed.WriteMessage("\nFinished!");
        }

        /// <summary>
        /// Toggles reference template files on/off.
        /// </summary>
        /// <param name="refOn">True: turn reference template files on; False: turn reference template files off.</param>
        /// <param name="LogPath">Path to log file.</param>
        public static void ToggleRefTemplates(bool refOn, string[] onFiles, string LogPath = "")
        {
            // Each entry's disabled twin is the same path with the extension changed to ".off".
            // For example, "Roads.dwt" pairs with "Roads.off". A file is disabled only when its
            // original exists and refOn is false. It is enabled only when refOn is true and the
            // .off twin exists. Every other case is left unchanged.
            foreach (string file in onFiles)
            {
                // changes *.dwt extension to *.off
                //*.off is not a recognized reference template extension
                var offFile = Path.ChangeExtension(file, "off");

                // Each rename is wrapped in its own try, so one file that cannot be moved is
                // logged and the loop carries on with the rest.
                if (File.Exists(file) && !refOn) // toggle off
                {
                    try
                    {
                        File.Move(file, offFile);
                        // Log lines are prefixed with the time as H:mm:ss, and the file name is
                        // logged without its folder.
                        Common.WriteLog(LogPath, $"{DateTime.Now:H:mm:ss}: '{Path.GetFileName(file)}' reference template disabled.", true);
                    }
                    catch
                    {
                        Common.WriteLog(LogPath, $"{DateTime.Now:H:mm:ss}: '{Path.GetFileName(file)}' reference template could not be disabled.", true);
                    }
                }
                else if (File.Exists(offFile)) // toggle on
                {
                    if (refOn)
                    {
                        try
                        {
                            File.Move(offFile, file);

                            Common.WriteLog(LogPath, $"{DateTime.Now:H:mm:ss}: '{Path.GetFileName(file)}' reference template enabled.", true);
                        }
                        catch
                        {
                            Common.WriteLog(LogPath, $"{DateTime.Now:H:mm:ss}: '{Path.GetFileName(file)}' reference template could not be enabled.", true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new drawing from a template
        /// </summary>
        public static void CreateDrawing(string templatePath)
        {
            // A missing template shows an alert instead of throwing.
            if (File.Exists(templatePath))
            {
                var dc = AcApp.DocumentManager;
                var doc = dc.Add(templatePath);
                // Setting MdiActiveDocument brings the newly added drawing to the front.
                dc.MdiActiveDocument = doc;
            }
            else
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Template does not exist:\n" + templatePath);
        }

        public static void SyncProjectFiles(string[] referenceTemplates, string helpKey)
        {
            // The dialog's static IsRunning flag stops a second copy from opening while one is
            // already shown.
            if (SyncProjectFilesModelessDialog.IsRunning == false)
            {
                SyncProjectFilesModelessDialog syncFileModeless = new SyncProjectFilesModelessDialog(referenceTemplates, helpKey);
                // The dialog is owned by the AutoCAD main window. The false argument tells AutoCAD
                // not to persist the dialog's size and position.
                AcApp.ShowModelessDialog(
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle,
                    syncFileModeless,
                    false);
            }
        }
    }
}

/*
 * Creates AutoCAD data links to Excel named ranges and turns those links into tables in the active
 * drawing. The public entry point only opens a modeless dialog. The support methods list the
 * drawing's data links and table styles, and read a workbook's named ranges through a hidden Excel
 * instance. They also create one "AcExcel" data link per requested range and place linked tables
 * left to right along the X axis, leaving a 2-unit gap after each table. Every support method
 * works on the active document, so it must stay the same from link creation through table
 * placement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

using Excel = Microsoft.Office.Interop.Excel;

namespace DalnoLio.Acad
{
    public static class Tables
    {
        /// <summary>
        /// The IsRunning check stops a second copy of the dialog from opening. The final false
        /// argument tells AutoCAD not to save and restore the dialog's size and position.
        /// </summary>
        public static void CreateDataLinksAndTables(string helpKey, string defaultTableStyle = "DalnoLio Standard")
        {
            if (!CreateDataLinksTabModelessDialog.IsRunning)
            {
                var dlg = new CreateDataLinksTabModelessDialog(helpKey, defaultTableStyle);
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(Application.MainWindow.Handle, dlg, false);
            }
        }
    }
    class Tables_Support
    {
        /// <summary>
        /// Reads the keys of the drawing's data link dictionary. Any exception while reading is
        /// swallowed, so the caller gets the names collected so far, possibly an empty list. The
        /// transaction is never committed, which is harmless because nothing is written.
        /// </summary>
        internal static List<string> GetDataLinkNames()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var editor = doc.Editor;
            var database = doc.Database;

            var dataLinkNames = new List<string>();

            using (Transaction trans = database.TransactionManager.StartTransaction())
            {
                try
                {
                    foreach (DBDictionaryEntry entry in trans.GetObject(database.DataLinkDictionaryId, OpenMode.ForRead) as DBDictionary)
                    {
                        dataLinkNames.Add(entry.Key);
                    }
                }
                catch { }
            }

            return dataLinkNames;
        }

        /// <summary>
        /// Returns the key of every entry in the table style dictionary. Unlike GetDataLinkNames,
        /// there is no catch here, so read errors reach the caller.
        /// </summary>
        internal static List<string> GetTableStyles()
        {
            var styles = new List<string>();
            var database = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction trans = database.TransactionManager.StartTransaction())
            {
                foreach (DBDictionaryEntry entry in trans.GetObject(database.TableStyleDictionaryId, OpenMode.ForRead) as DBDictionary)
                {
                    styles.Add(entry.Key);
                }
            }

            return styles;
        }

        /// <summary>
        /// Explodes an entity and recursively explodes any resulting entity whose exact type is
        /// BlockReference. Only leaf geometry is returned. Those objects come from Explode, are not
        /// in the database, and belong to the caller. The input entity is disposed, so the caller
        /// must not touch it afterwards.
        /// </summary>
        internal static List<DBObject> FullExplode(Entity ent)
        {
            var dbObjects = new List<DBObject>();

            using (var collection = new DBObjectCollection())
            {
                ent.Explode(collection);
                foreach (Entity e in collection)
                {
                    if (e.GetType() == typeof(BlockReference))
                    {
                        dbObjects.AddRange(FullExplode(e));
                    }
                    else
                    {
                        dbObjects.Add(e);
                    }
                }
                ent.Dispose();
            }

            return dbObjects;
        }

        /// <summary>
        /// Returns one pair per workbook name: index 0 is the sheet and index 1 is the defined
        /// name. The workbook is opened read-only without updating links, and alerts and the window
        /// are suppressed.
        /// </summary>
        internal static List<string[]> GetNamedRanges(string filePath)
        {
            var namedRanges = new List<string[]>();

            var obj = new Excel.Application();
            Excel.Application xlApp = (Excel.Application)obj;

            xlApp.DisplayAlerts = false;
            xlApp.Visible = false;

            Excel.Workbook workBook = xlApp.Workbooks.Open(filePath, false, true, System.Type.Missing, System.Type.Missing,
                                                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                                                            System.Type.Missing, System.Type.Missing);

            Excel.Names names = workBook.Names;
            foreach (Excel.Name name in names)
            {
                // Example: a RefersTo of "='Site Data'!$A$1:$D$9" becomes "Site Data!$A$1:$D$9"
                // once the '=' and quotes are removed. Splitting on '!' then gives the sheet "Site
                // Data".
                string refToSheet = name.RefersTo.ToString();
                refToSheet = refToSheet.TrimStart('=');
                refToSheet = refToSheet.Replace("'", "");

                string[] nameAndSheet = new string[2] { refToSheet.Split('!')[0], name.Name };
                namedRanges.Add(nameAndSheet);
                // Each COM wrapper is released as soon as it is used, and the workbook and
                // application are released last. Leftover references would keep the hidden Excel
                // process alive.
                if (Marshal.IsComObject(name)) Marshal.ReleaseComObject(name);
            }
            if (Marshal.IsComObject(names)) Marshal.ReleaseComObject(names);
            workBook.Close(false);
            if (Marshal.IsComObject(workBook)) Marshal.ReleaseComObject(workBook);
            xlApp.Quit();
            if (Marshal.IsComObject(xlApp)) Marshal.ReleaseComObject(xlApp);

            return namedRanges;
        }

        /// <summary>
        /// Creates or replaces one data link per entry in names and returns the link names in input
        /// order. Each entry must contain '['. Two entries that produce the same link name leave
        /// only the later one, because it removes the earlier link.
        /// </summary>
        internal static List<string> CreateDataLinks(string filePath, List<string> names, bool relativePath, bool allowWrite, bool useFormat)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var editor = doc.Editor;
            var database = doc.Database;

            // Use Excel File Name for table name
            string tableName = Path.GetFileNameWithoutExtension(filePath);

            // Try to make the selected file a relative reference
            if ((Convert.ToInt16(Application.GetSystemVariable("DWGTITLED")) == 1) & relativePath)
            {
                // DWGTITLED equals 1 only when the drawing has a file name. An unsaved drawing
                // therefore keeps the absolute path, since there is no folder to be relative to.
                var docDir = new FileInfo(database.Filename);
                var filedir = new FileInfo(filePath);

                filePath = Common.GetRelativePathTo(docDir, filedir);
            }

            var names2 = new List<string>();
            using (DocumentLock documentLock = doc.LockDocument())
            {
                using (Transaction trans = database.TransactionManager.StartTransaction())
                {
                    DataLinkManager dataLinkMgr = database.DataLinkManager;

                    foreach (string name in names)
                    {
                        string[] sheetAndName = name.Split('[');
                        // The link name is the text before '[' after its last '!', followed by "#"
                        // and the Excel file name without extension.
                        string dataLinkName = sheetAndName[0].Split('!').Last() + "#" + tableName;

                        var link = new DataLink();

                        // Remove old link if it exists
                        ObjectId id = dataLinkMgr.GetDataLink(dataLinkName);
                        // Removing an existing link with the same name lets a repeated run rebuild
                        // the link instead of failing on a duplicate name.
                        if (id != ObjectId.Null)
                        {
                            dataLinkMgr.RemoveDataLink(id);
                        }

                        // Populate Data link properties
                        link.DataAdapterId = "AcExcel";
                        link.Name = dataLinkName;
                        // Example: with filePath "Book.xlsx" and the entry "Costs[Sheet1]", the
                        // link name is "Costs#Book" and the connection string is
                        // "Book.xlsx!Sheet1!Costs".
                        link.ConnectionString = filePath + "!" + sheetAndName[1].TrimEnd(']') + "!" + sheetAndName[0];
                        link.DataLinkOption = DataLinkOption.PersistCache;

                        if (allowWrite)
                        {
                            // The options are bit flags OR-ed onto the existing value, so the
                            // write-back and skip-format choices can be combined.
                            link.UpdateOption |= (int)UpdateOption.AllowSourceUpdate;
                        }
                        if (!useFormat)
                        {
                            link.UpdateOption |= (int)UpdateOption.SkipFormat;
                        }

                        dataLinkMgr.AddDataLink(link);
                        names2.Add(dataLinkName);

                        trans.AddNewlyCreatedDBObject(link, true);
                    }
                    // Every link is committed in one transaction, so an exception partway through
                    // the loop keeps none of them.
                    trans.Commit();
                }
            }
            return names2;
        }

        /// <summary>
        /// Places one table for a data link at location and returns the point where the next table
        /// should go. On failure it returns location unchanged.
        /// </summary>
        internal static Point3d CreateTablefromDataLink(string dataLinkName, string tableStyleName, Point3d location)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var editor = doc.Editor;
            var database = doc.Database;

            Point3d nextLocation = location;

            using (DocumentLock documentLock = doc.LockDocument())
            {
                using (Transaction trans = database.TransactionManager.StartTransaction())
                {
                    trans.GetObject(database.BlockTableId, OpenMode.ForRead);
                    var btr = trans.GetObject(database.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                    var tableStyleId = (trans.GetObject(database.TableStyleDictionaryId, OpenMode.ForRead) as DBDictionary).GetAt(tableStyleName);
                    DataLinkManager dataLinkMgr = database.DataLinkManager;

                    double gap = 0;

                    ObjectId id = dataLinkMgr.GetDataLink(dataLinkName);

                    var dataLink = trans.GetObject(id, OpenMode.ForWrite) as DataLink;
                    int oldUpdateOption = dataLink.UpdateOption;

                    // Column width and row height updates are switched on only while the table is
                    // built, so the table sizes to the linked data. The original options are saved
                    // so they can be restored before the commit.
                    dataLink.UpdateOption |= (int)UpdateOption.UpdateColumnWidth;
                    dataLink.UpdateOption |= (int)UpdateOption.UpdateRowHeight;

                    dataLink.DowngradeOpen();

                    var table = new Table();
                    table.TableStyle = tableStyleId;
                    table.Position = new Point3d(location.X + gap, location.Y, 0);

                    try
                    {
                        table.Cells.SetDataLink(id, true);
                    }
                    catch
                    {
                        editor.WriteMessage("\nTable for Data Link '" + dataLinkName + "' could not be created.");
                        // Aborting also rolls back the temporary update-option change on the link.
                        // Nothing is left in the drawing, and the caller can reuse the same
                        // location.
                        trans.Abort();
                        return nextLocation;
                    }

                    table.GenerateLayout();

                    btr.AppendEntity(table);
                    trans.AddNewlyCreatedDBObject(table, true);

                    // Example: a table at X=100 that is 50 units wide gives a next location of
                    // X=152, which is 50 units of width plus the 2-unit gap.
                    gap += table.Width + 2;
                    nextLocation = new Point3d(location.X + gap, location.Y, 0);

                    // The link is reopened for write only to put back the saved update options.
                    // The table keeps the layout it already generated.
                    dataLink.UpgradeOpen();
                    dataLink.UpdateOption = oldUpdateOption;

                    trans.Commit();
                }
            }

            return nextLocation;
        }

        /// <summary>
        /// Builds every table inside a single transaction. An exception on any link discards all
        /// the tables, and it does not change the links' update options. Example: widths 40 and 60
        /// starting at X=0 put the tables at X=0 and X=42. The gap would then grow to 104.
        /// </summary>
        internal static void CreateTablesFromDataLinks(List<string> dataLinkNames, string tableStyle, Point3d location)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var editor = doc.Editor;
            var database = doc.Database;

            var pm = new ProgressMeter();
            pm.SetLimit(dataLinkNames.Count);
            pm.Start("Building Tables...");

            using (Transaction trans = database.TransactionManager.StartTransaction())
            {
                trans.GetObject(database.BlockTableId, OpenMode.ForRead);
                var btr = trans.GetObject(database.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                var tableStyleId = (trans.GetObject(database.TableStyleDictionaryId, OpenMode.ForRead) as DBDictionary).GetAt(tableStyle);
                DataLinkManager dataLinkMgr = database.DataLinkManager;

                double gap = 0;
                foreach (string name in dataLinkNames)
                {
                    pm.MeterProgress();
                    // DoEvents lets the progress meter repaint while the loop holds the UI thread.
                    System.Windows.Forms.Application.DoEvents();

                    ObjectId id = dataLinkMgr.GetDataLink(name);

                    var table = new Table();
                    table.TableStyle = tableStyleId;
                    table.Position = new Point3d(location.X + gap, location.Y, 0);
                    table.Cells.SetDataLink(id, true);
                    table.GenerateLayout();

                    btr.AppendEntity(table);
                    trans.AddNewlyCreatedDBObject(table, true);

                    gap += table.Width + 2;
                }

                trans.Commit();
            }

            // The regen runs after the commit so that the new tables are drawn.
            editor.Regen();
            pm.Stop();
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;


using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace DalnoLio.Acad
{
    public static class Components
    {
        /// <summary>
        /// Insert Table Styles from a file and replaces existing ones
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="showResult"></param>
        public static void InsertTableStylesFromFile(string sourceFileName, bool showResult = false)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database destDb = doc.Database;

            using (Database sourceDb = new Database(false, true))
            {
                try
                {
                    // Read the DWG into a side database
                    sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");

                    // Create a variable to store the list of table style identifiers
                    ObjectIdCollection tableStyleIds = new ObjectIdCollection();
                    using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                    {
                        // Open the Table style dictionary
                        DBDictionary tableStyles = (DBDictionary)tr.GetObject(sourceDb.TableStyleDictionaryId, OpenMode.ForWrite);
                        tableStyles.TreatElementsAsHard = true;

                        // Add the Id of each Table style to the array
                        foreach (DBDictionaryEntry item in tableStyles)
                        {
                            tableStyleIds.Add(item.Value);
                        }

                        // Clone the styles to the destination database
                        using (Transaction destTr = destDb.TransactionManager.StartTransaction())
                        {
                            IdMapping mapping = new IdMapping();
                            DBDictionary destStyles = (DBDictionary)destTr.GetObject(destDb.TableStyleDictionaryId, OpenMode.ForWrite);
                            destStyles.MergeStyle = DuplicateRecordCloning.Replace;
                            sourceDb.WblockCloneObjects(tableStyleIds, destDb.TableStyleDictionaryId, mapping, DuplicateRecordCloning.Replace, false);

                            destTr.Commit();
                        }
                    }

                    if (showResult)
                    {
                        ed.WriteMessage("\nTable Styles added.");
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    if (showResult)
                    {
                        ed.WriteMessage("\nError during copy: " + Ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Insert Material Styles from a file and replaces existing ones
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="showResult"></param>
        public static void InsertMaterialStylesFromFile(string sourceFileName, bool showResult = false)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database destDb = doc.Database;

            using (Database sourceDb = new Database(false, true))
            {
                try
                {
                    // Read the DWG into a side database
                    sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");

                    // Create a variable to store the list of material identifiers
                    ObjectIdCollection materialIds = new ObjectIdCollection();

                    using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                    {
                        // Open the Material style dictionary
                        DBDictionary materials = (DBDictionary)tr.GetObject(sourceDb.MaterialDictionaryId, OpenMode.ForWrite);
                        materials.TreatElementsAsHard = true;

                        // Add the name and Id of the Material style to the array
                        foreach (DBDictionaryEntry item in materials)
                        {
                            materialIds.Add(item.Value);
                        }

                        // Clone the styles to the destination database
                        using (Transaction destTr = destDb.TransactionManager.StartTransaction())
                        {
                            DBDictionary mleads = (DBDictionary)destTr.GetObject(destDb.MaterialDictionaryId, OpenMode.ForWrite);

                            IdMapping mapping = new IdMapping();
                            mleads.MergeStyle = DuplicateRecordCloning.Replace;
                            sourceDb.WblockCloneObjects(materialIds, destDb.MaterialDictionaryId, mapping, DuplicateRecordCloning.Replace, false);

                            destTr.Commit();
                        }
                    }

                    if (showResult)
                    {
                        ed.WriteMessage("\nMaterial Styles added.");
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    if (showResult)
                    {
                        ed.WriteMessage("\nError during copy: " + Ex.Message);
                    }
                }  
            }
        }
        /// <summary>
        /// Inserts a named page setup from a file and if it already exists replaces it.
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="pageSetupName"></param>
        /// <param name="showResult"></param>
        public static void InsertPageSetupFromFile(string sourceFileName, string pageSetupName, bool showResult = false)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database destDb = doc.Database;
            string result = "imported.";
            // local variables
            if (!File.Exists(sourceFileName))
            {
                ed.WriteMessage("\nPage Setup source does not exist.");
                return;
            }
            using (Database sourceDb = new Database(false, true))
            {
                try
                {
                    sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");

                    using (Transaction destTr = destDb.TransactionManager.StartTransaction())
                    {
                        using (Transaction sourceTr = sourceDb.TransactionManager.StartTransaction())
                        {
                            DBDictionary dict = (DBDictionary)sourceTr.GetObject(sourceDb.PlotSettingsDictionaryId, OpenMode.ForRead);
                            if (!dict.Contains(pageSetupName))
                            {
                                ed.WriteMessage("\nPage Setup source does not exist.");
                                return;
                            }
                            ObjectId sourcePlotSettingsId = dict.GetAt(pageSetupName);

                            PlotSettings sourcePlotSettings =(sourceTr.GetObject(sourcePlotSettingsId, OpenMode.ForRead) as PlotSettings);

                            PlotSettings destPlotSettings = new PlotSettings(false);
                            destPlotSettings.CopyFrom(sourcePlotSettings);

                            var destDict = destTr.GetObject(destDb.PlotSettingsDictionaryId, OpenMode.ForRead) as DBDictionary;
                            if (destDict.Contains(pageSetupName))
                            {result = "updated.";}

                            destPlotSettings.AddToPlotSettingsDictionary(destDb);

                            destTr.AddNewlyCreatedDBObject(destPlotSettings, true);
                        }
                        destTr.Commit();
                        if (showResult)
                        {
                            ed.WriteMessage("\n'"+pageSetupName +"'" + result);
                        }
                    }
                }
                catch
                {
                    return;
                }

            }
        }
        
        /// <summary>
        /// Insert Linetypes from a file and replaces existing ones
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="showResult"></param>
        public static void InsertLinetypesFromFile(string sourceFileName, bool showResult = false)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database destDb = doc.Database;

            // Create a variable to store the list of linetype identifiers
            ObjectIdCollection linetypeIds = new ObjectIdCollection();

            using (Database sourceDb = new Database(false, true))
            {
                
                // Read the DWG into a side database
                sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");

                try
                {
                    using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                    {
                        // Open the linetype table
                        LinetypeTable lt = (LinetypeTable)tr.GetObject(sourceDb.LinetypeTableId, OpenMode.ForRead);

                        // Add each Linetype to the array
                        foreach (ObjectId id in lt)
                        {
                            linetypeIds.Add(id);
                        }
                    }
                    // Clone the linetypes to the destination database
                    IdMapping mapping = new IdMapping();
                    sourceDb.WblockCloneObjects(linetypeIds, destDb.LinetypeTableId, mapping, DuplicateRecordCloning.Replace, false);

                    if (showResult)
                    {
                        ed.WriteMessage("\nLinetypes added.");
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    if (showResult)
                    {
                        ed.WriteMessage("\nError during copy: " + Ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Insert Multileader Styles from a file and replaces existing ones
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="showResult"></param>
        public static void InsertMleaderStylesFromFile(string sourceFileName, bool showResult = false)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database destDb = doc.Database;

            using (Database sourceDb = new Database(false, true))
            {
                try
                {
                    // Read the DWG into a side database
                    sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");
                    // Create variables to store the lists of style and block identifiers
                    ObjectIdCollection mleadIds = new ObjectIdCollection();
                    ObjectIdCollection blocks = new ObjectIdCollection();

                    using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                    {
                        // Open the multileader style dictionary
                        DBDictionary mleads = (DBDictionary)tr.GetObject(sourceDb.MLeaderStyleDictionaryId, OpenMode.ForWrite);
                        mleads.TreatElementsAsHard = true;

                        // Add the name and Id of the mleader style to the array
                        foreach (DBDictionaryEntry item in mleads)
                        {
                            mleadIds.Add(item.Value);
                            MLeaderStyle style = tr.GetObject(item.Value, OpenMode.ForRead) as MLeaderStyle;
                            
                            // NOTE: Code to handle Block Content Multileaders for completeness. Block content Mleaders can have an embedded block.
                            // Block content mleaders are not usd that often, if you plan to use this code you may need to make a few modifications. 
                            // For example you may need to remove the block if it got inserted multiple times.
                            if (style.ContentType == ContentType.BlockContent)
                            {
                                blocks.Add(style.BlockId);
                                string blockName = (tr.GetObject(style.BlockId, OpenMode.ForRead) as BlockTableRecord).Name; // if you need the block name.
                            }
                        }

                        // Clone the styles to the destination database
                        using (Transaction destTr = destDb.TransactionManager.StartTransaction())
                        {
                            DBDictionary mleads2 = (DBDictionary)destTr.GetObject(destDb.MLeaderStyleDictionaryId, OpenMode.ForWrite);

                            IdMapping mapping = new IdMapping();
                            mleads2.MergeStyle = DuplicateRecordCloning.Replace;
                            sourceDb.WblockCloneObjects(mleadIds, destDb.MLeaderStyleDictionaryId, mapping, DuplicateRecordCloning.Replace, false);
                            if (blocks.Count > 0)
                            {
                                IdMapping mapping2 = new IdMapping();
                                BlockTable bt = (BlockTable)destTr.GetObject(destDb.BlockTableId, OpenMode.ForRead);
                                sourceDb.WblockCloneObjects(blocks, destDb.BlockTableId, mapping2, DuplicateRecordCloning.Replace, false);
                            }

                            destTr.Commit();
                        }
                    }
                    if (showResult)
                    {
                        ed.WriteMessage("\nMultileader Styles added.");
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    if (showResult)
                    {
                        ed.WriteMessage("\nError during copy: " + Ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Insert named Multileader Styles from a file and replaces an existing one with the same name
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="styleName"></param>
        /// <param name="showResult"></param>
        public static bool InsertMleaderStyleFromFile(string sourceFileName,string styleName, bool showResult = false)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database destDb = doc.Database;
            string result = "imported.";

            //local variables
            if (!File.Exists(sourceFileName))
            {
                ed.WriteMessage("\nStyle source does not exist.");
                return false;
            }
            using (Database sourceDb = new Database(false, true))
            {
                
                try
                {
                    // Read the DWG into a side database
                    sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");
                    // Create variables to store the lists of style and block identifiers
                    ObjectIdCollection mleadIds = new ObjectIdCollection();
                    ObjectIdCollection blocks = new ObjectIdCollection();

                    using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                    {
                        // Open the multileader style dictionary
                        DBDictionary mleads = (DBDictionary)tr.GetObject(sourceDb.MLeaderStyleDictionaryId, OpenMode.ForWrite);
                        mleads.TreatElementsAsHard = true;
                        if (!mleads.Contains(styleName))
                        {
                            ed.WriteMessage("\nStyle does not exist in source.");
                            return false;
                        }
                         
                        // Add the name and Id of the mleader style to the array
                        
                            ObjectId id = mleads.GetAt(styleName);
                            mleadIds.Add(id);
                            MLeaderStyle style = tr.GetObject(id, OpenMode.ForRead) as MLeaderStyle;

                            // NOTE: Code to handle Block Content Multileaders for completeness. Block content Mleaders can have an embedded block.
                            // Block content mleaders are not usd that often, if you plan to use this code you may need to make a few modifications. 
                            // For example you may need to remove the block if it got inserted multiple times.
                            if (style.ContentType == ContentType.BlockContent)
                            {
                                blocks.Add(style.BlockId);
                                string blockName = (tr.GetObject(style.BlockId, OpenMode.ForRead) as BlockTableRecord).Name; // if you need the block name.
                            }
                        

                        // Clone the styles to the destination database
                        using (Transaction destTr = destDb.TransactionManager.StartTransaction())
                        {
                            DBDictionary mleads2 = (DBDictionary)destTr.GetObject(destDb.MLeaderStyleDictionaryId, OpenMode.ForWrite);
                            if (mleads2.Contains(styleName))
                            {result = "updated.";}
                            else
                            {result = "imported.";}

                            IdMapping mapping = new IdMapping();
                            mleads2.MergeStyle = DuplicateRecordCloning.Replace;
                            sourceDb.WblockCloneObjects(mleadIds, destDb.MLeaderStyleDictionaryId, mapping, DuplicateRecordCloning.Replace, false);
                            if (blocks.Count > 0)
                            {
                                IdMapping mapping2 = new IdMapping();
                                
                                sourceDb.WblockCloneObjects(blocks, destDb.BlockTableId, mapping2, DuplicateRecordCloning.Replace, false);
                            }

                            destTr.Commit();
                        }
                    }
                    if (showResult)
                    {
                        ed.WriteMessage("\n'"+styleName +"'"+ result);
                    }
                    return true;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    if (showResult)
                    {
                        ed.WriteMessage("\nError during copy: " + Ex.Message);
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Insert Text Styles from a file and replaces existing ones
        /// </summary>
        /// <param name="destDb"></param>
        /// <param name="sourceFileName"></param>
        /// <param name="showResult"></param>
        public static void InsertTextStylesFromFile(Database destDb, string sourceFileName, bool showResult = false)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            // store for possible change due to loading first text style setting the textsize
            double txtsz = destDb.Textsize;

            using (Database sourceDb = new Database(false, true))
            {
                try
                {
                    // Read the DWG into a side database
                    sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");

                    // Create a variable to store the list of text style identifiers
                    ObjectIdCollection layerIds = new ObjectIdCollection();
                    using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                    {
                        // Open the Text style table
                        TextStyleTable lt = (TextStyleTable)tr.GetObject(sourceDb.TextStyleTableId, OpenMode.ForRead);

                        // Add each TextStyle to the array
                        foreach (ObjectId id in lt)
                        {
                            layerIds.Add(id);
                        }
                    }

                    // Clone the text styles to the destination database
                    IdMapping mapping = new IdMapping();
                    sourceDb.WblockCloneObjects(layerIds, destDb.TextStyleTableId, mapping, DuplicateRecordCloning.Replace, false);

                    // Reset in case it got changed
                    destDb.Textsize = txtsz;

                    if (showResult)
                    {
                        ed.WriteMessage("\nText Styles added.");
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    if (showResult)
                    {
                        ed.WriteMessage("\nError during copy: " + Ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Imports Dim Styles from a file and replaces existing ones
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="showResult"></param>
        public static void InsertDimStylesFromFile(string sourceFileName, bool showResult = false)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database destDb = doc.Database;

            using (Database sourceDb = new Database(false, true))
            {
                try
                {
                    // Read the DWG into a side database
                    sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");

                    // Create a variable to store the list of dimension style identifiers
                    ObjectIdCollection layerIds = new ObjectIdCollection();
                    using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                    {
                        // Open the Dimension style table
                        DimStyleTable lt = (DimStyleTable)tr.GetObject(sourceDb.DimStyleTableId, OpenMode.ForRead);

                        // Add each DimStyle to the array
                        foreach (ObjectId id in lt)
                        {
                            layerIds.Add(id);
                        }
                    }

                    // Clone the dimension styles to the destination database
                    IdMapping mapping = new IdMapping();
                    sourceDb.WblockCloneObjects(layerIds, destDb.DimStyleTableId, mapping, DuplicateRecordCloning.Replace, false);

                    if (showResult)
                    {
                        ed.WriteMessage("\nDimension Styles added.");
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    if (showResult)
                    {
                        ed.WriteMessage("\nError during copy: " + Ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Import Dimension style from a file. If identical exists replaces existign one.
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="styleName"></param>
        /// <param name="showResult"></param>
        public static bool InsertDimStyleFromFile(string sourceFileName,string styleName, bool showResult = false)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database destDb = doc.Database;
            string result = "imported.";
            // local variables
            if (!File.Exists(sourceFileName))
            {
                ed.WriteMessage("\nStyle source does not exist.");
                return false;
            }
            using (Database sourceDb = new Database(false, true))
            {
                try
                {
                    // Read the DWG into a side database
                    sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");

                    // Create a variable to store the list of dimension style identifiers
                    ObjectIdCollection layerIds = new ObjectIdCollection();
                    using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                    {
                        // Open the Dimension style table
                        DimStyleTable lt = (DimStyleTable)tr.GetObject(sourceDb.DimStyleTableId, OpenMode.ForWrite);
                        if (!lt.Has(styleName))
                        {
                            ed.WriteMessage("\nStyle does not exist in source.");
                            return false;
                        }
                        ObjectId id= lt[styleName];
                        layerIds.Add(id);

                        using (Transaction destTr = destDb.TransactionManager.StartTransaction())
                        {
                            IdMapping mapping = new IdMapping();

                            DimStyleTable layerTable = (DimStyleTable)destTr.GetObject(destDb.DimStyleTableId, OpenMode.ForWrite);
                            if(layerTable.Has(styleName))
                            {result = "updated.";}
                            else
                            {result = "imported.";}

                            layerTable.MergeStyle = DuplicateRecordCloning.Replace;
                            sourceDb.WblockCloneObjects(layerIds, destDb.DimStyleTableId, mapping, DuplicateRecordCloning.Replace, false);

                            destTr.Commit();
                        }

                    }
                
                    if (showResult)
                    {
                        ed.WriteMessage("\n'" + styleName + "'" + result);
                    }
                    return true;
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Ex)
                {
                    if (showResult)
                    {
                        ed.WriteMessage("\nError during copy: " + Ex.Message);
                    }
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Imports Views from another drawing file and save them as named views in the current drawing
        /// </summary>
        public static void ImportViews()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            List<object> records = new List<object>();
            List<object> picked = new List<object>();

            string sourceFile = "";
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.InitialDirectory = Path.GetDirectoryName(db.Filename);
                dlg.Filter = "(*.dwg)|*.dwg";
                dlg.Multiselect = false;

                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {return;}

                sourceFile = dlg.FileName;
            }

            using (Database sourceDb = new Database(false, true))
            {
                sourceDb.ReadDwgFile(sourceFile, FileOpenMode.OpenForReadAndAllShare, true, "");

                ObjectIdCollection viewIds = new ObjectIdCollection();
                using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                {
                    // Open the Saved Views table
                    ViewTable vt = (ViewTable)tr.GetObject(sourceDb.ViewTableId, OpenMode.ForRead);

                    // Add records to list displayed for selection
                    foreach (ObjectId id in vt)
                    {
                        ViewTableRecord vr = (ViewTableRecord)tr.GetObject(id, OpenMode.ForRead);
                        if(!vr.IsPaperspaceView)
                        {
                            records.Add(vr.Name);
                        }
                    }
                    // sort the list in case it's not already sorted
                    records.Sort();

                    // show window with views to select
                    using (ListBoxModalDialog dlg = new ListBoxModalDialog(records,
                                                                "Import Views",
                                                                "Select Views"))
                    {
                        // exit if cancelled
                        if(Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Application.MainWindow.Handle,dlg,false)!=System.Windows.Forms.DialogResult.OK)
                        {return;}

                        // list of selected views
                        foreach(string item in dlg.Selection)
                        {picked.Add(item);}
                    }
                    
                    // add selected views to an idCollection for clone operation
                    foreach(string name in picked)
                    {
                        viewIds.Add(vt[name]);
                    }

                    // clone picked views to the destination database and records not already there to views
                    using (Transaction destTr = db.TransactionManager.StartTransaction())
                    {
                        ViewTable destVt = destTr.GetObject(db.ViewTableId, OpenMode.ForWrite) as ViewTable;
                        foreach (string item in picked)
                        {
                            ViewTableRecord sourceVr = tr.GetObject(vt[item], OpenMode.ForRead) as ViewTableRecord;
                            if (!destVt.Has(item))
                            {
                                using (ViewTableRecord destVr = new ViewTableRecord())
                                {
                                    destVr.Name = item;
                                    destVr.CenterPoint = sourceVr.CenterPoint;
                                    destVr.Width = sourceVr.Width;
                                    destVr.Height = sourceVr.Height;
                                    destVr.Target = sourceVr.Target;
                                    destVr.ViewDirection = sourceVr.ViewDirection;
                                    destVr.ViewTwist = sourceVr.ViewTwist;
                                    destVr.LensLength = sourceVr.LensLength;
                                    destVr.PerspectiveEnabled = sourceVr.PerspectiveEnabled;
                                    destVr.FrontClipAtEye = sourceVr.FrontClipAtEye;
                                    destVr.FrontClipDistance = sourceVr.FrontClipDistance;
                                    destVr.FrontClipEnabled = sourceVr.FrontClipEnabled;
                                    destVr.BackClipDistance = sourceVr.BackClipDistance;
                                    destVr.BackClipEnabled = sourceVr.BackClipEnabled;
                                    destVt.Add(destVr);
                                    destTr.AddNewlyCreatedDBObject(destVr, true);
                                }
                                ed.WriteMessage("\n'" + item + "' View imported.");
                            }
                            else
                            {
                                ed.WriteMessage("\n'"+item+"' View already exists.");
                            }
                        }
                        destTr.Commit();
                    }
                }
            }
        }
    }
}

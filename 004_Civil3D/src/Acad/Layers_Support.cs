/*
 * Reads and edits the layers of the active drawing. It lists layer names by wildcard or by named
 * layer filter, reports and sets layer colors, and creates or updates layers, including ones
 * derived from Civil 3D object layer settings. It also purges unused layers and imports, restores
 * and lists layer states. Every method fetches the active document itself, so each call acts on
 * whichever drawing is current at that moment, and most writing methods lock the document around
 * their transaction. Color conversion runs both ways: LayerACItoRGB turns index colors into true
 * colors, and LayerRGBtoACI maps true colors back through GetACIfromRGB, which scans the table
 * built by ACItoRGBLookup and otherwise falls back to AutoCAD's own lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.LayerManager;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.ApplicationServices;
namespace DalnoLio.Acad
{
    /// <summary>
    /// Stateless static helpers with no fields, so each call starts fresh from the active
    /// document's database.
    /// </summary>
    internal class Layers_Support
    {
        /// <summary>
        /// Returns either the names of all layers, or only those whose name matches a wildcard
        /// expression in which * stands for any run of characters. An empty expression returns
        /// every layer name in layer table order.
        /// </summary>
        internal static List<string> GetLayerNames(string expression = "")
        {
            List<string> res = new List<string>();
            // MdiActiveDocument is the drawing active at the moment of the call; if no drawing is
            // open it is null and the next line throws.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;
            // Escaping makes every character literal, then the escaped star is turned back into
            // ".*", and the anchors force a whole-name match. For example "C-*" becomes "^C-.*$",
            // which matches "C-ROAD" but not "XC-ROAD". The match is case-sensitive because no
            // RegexOptions are passed.
            string filter = "^" + Regex.Escape(expression).Replace(@"\*", ".*") + "$";
            // The transaction only reads and is disposed without Commit, which discards nothing
            // here.
            using (Transaction tr = curDb.TransactionManager.StartTransaction())
            {
                LayerTable lt = tr.GetObject(curDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                foreach (ObjectId id in lt)
                {
                    LayerTableRecord ltr = tr.GetObject(id, OpenMode.ForRead) as LayerTableRecord;
                    // An empty expression skips the regex test entirely and adds every name.
                    if (expression == "") res.Add(ltr.Name);
                    else if (Regex.IsMatch(ltr.Name, filter)) res.Add(ltr.Name);
                }
            }
            return res;
        }

        /// <summary>
        /// Builds a map from layer name to a four-value array: the color as a System.Drawing color,
        /// the color's display name, the layer's ObjectId and whether the layer is erased. Ids are
        /// opened exactly as given, so the caller decides which layers are included. Each id must
        /// refer to a layer table record.
        /// </summary>
        internal static Dictionary<string, object[]> GetLayerData(List<ObjectId> layerIds)
        {
            Dictionary<string, object[]> res = new Dictionary<string, object[]>();
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;
            // An OpenCloseTransaction opens and closes objects directly rather than through the
            // database's transaction manager.
            using (OpenCloseTransaction tr = new OpenCloseTransaction())
            {
                foreach (ObjectId id in layerIds)
                {
                    LayerTableRecord ltr = tr.GetObject(id, OpenMode.ForRead) as LayerTableRecord;
                    Color color = ltr.Color;
                    // Dictionary.Add throws on a repeated key, so passing the same layer id twice
                    // aborts the whole call with an ArgumentException. The color value and display
                    // name are copied into the array before the Color object is disposed on the
                    // next line.
                    res.Add(ltr.Name, new object[] { color.ColorValue,color.ColorNameForDisplay,id, ltr.IsErased});
                    color.Dispose();
                }
                // Nothing was changed, so Commit simply closes the opened records.
                tr.Commit();
            }
            return res;
        }

        /// <summary>
        /// Returns name-to-[color value, display name, id] entries for the layers that a named
        /// layer filter selects, or, with invert set, for the layers it rejects. The filter is
        /// looked up by name among the direct children of the filter tree's root only.
        /// </summary>
        internal static Dictionary<string, object[]> GetLayerNamesAndColorWithFilter(
            string filter = "", 
            bool invert = false)
        {
            Dictionary<string, object[]> res = new Dictionary<string, object[]>();
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;
            // Root.NestedFilters holds only the top level of the layer filter tree; deeper filters
            // are not searched.
            LayerFilterCollection filterCollection = curDb.LayerFilters.Root.NestedFilters;
            LayerFilter lyrFilter = new LayerFilter();
            if (filter != "")
            {
                // The loop assigns each filter before comparing its name. If no name matches,
                // lyrFilter is left holding the last filter in the collection; with an empty
                // collection it stays the new LayerFilter created above.
                for (int i = 0; i < filterCollection.Count; i++)
                {
                    lyrFilter = filterCollection[i];
                    if (lyrFilter.Name == filter)
                        break;
                }
            }
            using (OpenCloseTransaction tr = new OpenCloseTransaction())
            {
                LayerTable lt = tr.GetObject(curDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                foreach (ObjectId id in lt)
                {
                    LayerTableRecord ltr = tr.GetObject(id, OpenMode.ForRead) as LayerTableRecord;
                    Color color = ltr.Color;
                    
                    if (filter != "")
                    {
                        // Comparing the filter result with invert works as an exclusive-or. With
                        // invert false, a layer is kept when Filter returns true; with invert
                        // true, it is kept when Filter returns false.
                        if (lyrFilter.Filter(ltr) != invert)
                            res.Add(ltr.Name, new object[] { color.ColorValue, color.ColorNameForDisplay, id });
                    }
                    else
                    {
                        // With no filter name, every layer is returned when invert is false and
                        // none when invert is true, so ("", true) yields an empty dictionary.
                        if (invert == false) 
                            res.Add(ltr.Name, new object[] { color.ColorValue, color.ColorNameForDisplay, id });
                    }
                    // The color's value and name are already stored in the entry, so disposing it
                    // here leaves the result intact.
                    color.Dispose();
                }
                tr.Commit();
            }
            return res;
        }

        /// <summary>
        /// Tells whether a named top-level layer filter accepts a layer record the caller has
        /// already opened. No transaction is started here, so ltr must remain open for the duration
        /// of the call.
        /// </summary>
        internal static bool FilterContainsLayer(string filter, LayerTableRecord ltr)
        {
            bool res = false;
            LayerFilterCollection filterCollection = 
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.LayerFilters.Root.NestedFilters;
            // With an empty filter name, this default-constructed filter stays in place and its
            // Filter result is returned. An unknown name ends on the last filter in the
            // collection, as in the loop below.
            LayerFilter lyrFilter = new LayerFilter();
            if (filter != "")
            {
                for (int i = 0; i < filterCollection.Count; i++)
                {
                    lyrFilter = filterCollection[i];
                    if (lyrFilter.Name == filter)
                        break;
                }
            }
            // Filter is called on whichever filter the lookup left selected.
            res = lyrFilter.Filter(ltr);
            return res;
        }

        /// <summary>
        /// Same test as the overload above, but this one opens the layer record by id inside its
        /// own transaction, which is committed once the filter has been applied.
        /// </summary>
        internal static bool FilterContainsLayer(string filter, ObjectId layerTableRecordId)
        {
            bool res = false;
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;
            LayerFilterCollection filterCollection = curDb.LayerFilters.Root.NestedFilters;
            LayerFilter lyrFilter = new LayerFilter();
            if (filter != "")
            {
                for (int i = 0; i < filterCollection.Count; i++)
                {
                    lyrFilter = filterCollection[i];
                    if (lyrFilter.Name == filter)
                        break;
                }
            }
            using (Transaction tr = curDb.TransactionManager.StartTransaction())
            {
                // The record is only valid while the transaction is open, so Filter runs before
                // Commit.
                LayerTableRecord ltr = tr.GetObject(layerTableRecordId, OpenMode.ForRead) as LayerTableRecord;
                res = lyrFilter.Filter(ltr);
                tr.Commit();
            }
            return res;
        }
        /// <summary>
        /// Returns the names of the top-level layer filters, sorted with the default string
        /// comparer; nested filters are not included.
        /// </summary>
        internal static List<string> GetLayerFilterNames()
        {
            List<string> filters = new List<string>();
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;
            LayerFilterCollection filterCollection = curDb.LayerFilters.Root.NestedFilters;
            for (int i = 0; i < filterCollection.Count; i++)
            {
                LayerFilter lyrFilter = filterCollection[i];
                filters.Add(lyrFilter.Name);
            }
            filters.Sort();

            return filters;
        }

        /// <summary>
        /// Returns a three-slot array for a layer: the color's display name, its ColorMethod and
        /// the Color object itself. If the name is not in the layer table, all three slots stay
        /// null, so callers need to check result[0] before use.
        /// </summary>
        internal static object[] GetLayerColor(string layerNm)
        {
            object[] result = new object[3];
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;

            using (Transaction tr = curDb.TransactionManager.StartTransaction())
            {
                LayerTable lt = tr.GetObject(curDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                if (lt.Has(layerNm))
                {
                    LayerTableRecord ltr = tr.GetObject(lt[layerNm], OpenMode.ForRead) as LayerTableRecord;
                    Color color = ltr.Color;
                    result[0] = color.ColorNameForDisplay;
                    result[1] = color.ColorMethod;
                    // The Color object itself is returned in the third slot and is not disposed
                    // here.
                    result[2] = color;
                }
            }
            return result;
        }

        /// <summary>
        /// Sets one shared Color on every named layer that exists; names missing from the layer
        /// table are skipped without notice. All changes land in a single transaction, so an
        /// exception part-way through leaves none of them applied.
        /// </summary>
        internal static void SetLayerColors(List<string> layerNms, Color color)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;

            // The document lock allows the database write when the call comes from outside a
            // command context, such as a modeless dialog or palette.
            using (doc.LockDocument())
            {
                using (Transaction tr = curDb.TransactionManager.StartTransaction())
                {
                    LayerTable lt = tr.GetObject(curDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                    foreach (string nm in layerNms)
                    {
                        if (lt.Has(nm))
                        {
                            LayerTableRecord ltr = tr.GetObject(lt[nm], OpenMode.ForWrite) as LayerTableRecord;
                            ltr.Color = color;
                        }
                    }
                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// Id-based variant of the method above. Ids the layer table does not report as its own are
        /// skipped, and the rest are opened for write directly by id.
        /// </summary>
        internal static void SetLayerColors(List<ObjectId> layerIds, Color color)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;

            using (doc.LockDocument())
            {
                using (Transaction tr = curDb.TransactionManager.StartTransaction())
                {
                    LayerTable lt = tr.GetObject(curDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                    foreach (ObjectId id in layerIds)
                    {
                        if (lt.Has(id))
                        {
                            LayerTableRecord ltr = tr.GetObject(id, OpenMode.ForWrite) as LayerTableRecord;
                            ltr.Color = color;
                        }
                    }
                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// Creates or updates the layer Civil 3D would use for an object of the given type, and
        /// returns its id. The base layer name and its prefix or suffix modifier come from the
        /// drawing's object layer settings. Any "*" in the combined name is replaced with
        /// objectName, and the color, lineweight and description are copied from the base layer.
        /// </summary>
        internal static ObjectId CreateDefaultObjectLayer(Autodesk.Civil.Settings.SettingsObjectLayerType objectLayerType, string objectName)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Autodesk.Civil.ApplicationServices.CivilDocument cDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;
            Database db = doc.Database;
            ObjectId layerId = ObjectId.Null;
            Autodesk.Civil.Settings.SettingsObjectLayer settingLayer = cDoc.Settings.DrawingSettings.ObjectLayerSettings.GetObjectLayerSetting(objectLayerType);
            string stdName = settingLayer.LayerName;
            string new_name = "";
            string _layerName;

            // Modifier and ModifierValue come from the same setting as LayerName; ModifierValue is
            // the text placed before or after the base name.
            String modifier = settingLayer.Modifier.ToString();
            String modifierVal = settingLayer.ModifierValue;
            // The modifier enum is compared by its ToString text, and a value other than the three
            // handled leaves new_name empty. Example: base layer "C-ALIGN" with a Suffix modifier
            // of "-*" gives "C-ALIGN-*".
            switch (modifier)
            {
                case "Suffix":
                    new_name = stdName + modifierVal;
                    break;
                case "Prefix":
                    new_name = modifierVal + stdName;
                    break;
                case "None":
                    new_name = stdName;
                    break;
            }


            try
            {
                // Each "*" in the combined name becomes objectName, so "C-ALIGN-*" with objectName
                // "Main" turns into "C-ALIGN-Main". If Replace throws, the combined name is used
                // unchanged.
                _layerName = new_name.Replace("*", objectName);
            }
            catch
            {
                _layerName = new_name;
            }

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                // The base layer must already exist. The LayerTable indexer throws for a missing
                // name, so the method fails before any layer is created.
                LayerTableRecord ltrGuide = lt[stdName].GetObject(OpenMode.ForRead) as LayerTableRecord;

                // CreateLayer starts its own document lock and transaction while this one is still
                // open, so its transaction runs nested inside this one. Linetype is passed as
                // null, so no linetype is set. Because updateIfExist is true, an existing layer of
                // that name has its color, lineweight and description overwritten from the base
                // layer.
                CreateLayer(_layerName, ltrGuide.Color, ltrGuide.LineWeight, null, ltrGuide.Description, true);


                // The id is read only after CreateLayer has committed its nested transaction, so
                // the new record can be found by name through this table.
                layerId = lt[_layerName];
                tr.Commit();
            }

            return layerId;
        }

        /// <summary>
        /// Adds a layer, or updates an existing one when updateIfExist is true, setting only the
        /// properties that are given. Color, description and linetype are applied only when not
        /// null, but lineweight always has a value, so updating an existing layer without passing
        /// one resets it to LineWeight025. With updateIfExist false, an existing layer is left
        /// untouched.
        /// </summary>
        internal static void CreateLayer(string name, Color color = null, LineWeight lineweight = LineWeight.LineWeight025, string linetype = null, string description = null, bool updateIfExist = true)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            using (doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                    // A linetype name, when given, must already be loaded. The LinetypeTable
                    // indexer throws for an unknown name, and the transaction is then rolled back.
                    LinetypeTable ltt = tr.GetObject(db.LinetypeTableId, OpenMode.ForRead) as LinetypeTable;
                    if (!lt.Has(name))
                    {
                        // The layer table is opened for read and upgraded to write only when a new
                        // record must be added.
                        lt.UpgradeOpen();
                        using (LayerTableRecord ltr = new LayerTableRecord())
                        {
                            ltr.Name = name;
                            if (color != null) ltr.Color = color;
                            if (description != null) ltr.Description = description;
                            if (linetype != null) ltr.LinetypeObjectId = ltt[linetype];
                            ltr.LineWeight = lineweight;

                            // The record needs its name before Add, because the table is keyed by
                            // it. AddNewlyCreatedDBObject then registers the record with the
                            // transaction, so Commit keeps it and an abort removes it.
                            lt.Add(ltr);
                            ltr.Description = description;
                            tr.AddNewlyCreatedDBObject(ltr, true);
                        }
                    }
                    else if (updateIfExist) // Update the layer if it already exists
                    {
                        // An existing layer is opened for write by name, and the same null checks
                        // as for a new layer decide which properties change.
                        LayerTableRecord ltr = tr.GetObject(lt[name], OpenMode.ForWrite) as LayerTableRecord;
                        if (color != null) ltr.Color = color;
                        if (description != null) ltr.Description = description;
                        if (linetype != null) ltr.LinetypeObjectId = ltt[linetype];
                        ltr.LineWeight = lineweight;

                    }
                    // One Commit covers either the new record or the edits to the existing one.
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Erases every layer the database reports as purgeable, and optionally writes the number
        /// erased to the command line. No document lock is taken here.
        /// </summary>
        internal static void PurgeLayers(bool showResult = false)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;
            Editor ed = doc.Editor;
            int count = 0;
                using (Transaction tr = curDb.TransactionManager.StartTransaction())
                {
                    LayerTable lt = (LayerTable) tr.GetObject(curDb.LayerTableId, OpenMode.ForRead);
                    // All layer ids are gathered first because Database.Purge works on a
                    // collection. It removes from that collection the ids that are still
                    // referenced, leaving only those that can be erased.
                    ObjectIdCollection allLayers = new ObjectIdCollection();
                    foreach (ObjectId lyrRecordId in lt)
                    {
                        allLayers.Add(lyrRecordId);
                    }
                    curDb.Purge(allLayers);
                    // After Purge, allLayers holds only the ids Purge left in it, so only those
                    // layers are visited here.
                    foreach (ObjectId lyrRecordId in allLayers)
                    {
                        SymbolTableRecord lyrRecord = (SymbolTableRecord) tr.GetObject(lyrRecordId, OpenMode.ForWrite);

                        // A layer whose erase fails is skipped without being counted, so count
                        // reflects successful erases only, and a failure does not stop the loop.
                        try
                        {
                            lyrRecord.Erase(true);
                            count++;
                        }
                        catch { };
                    }
                    tr.Commit();
                    // The message is written after Commit, so the count describes changes already
                    // saved to the database.
                    if (showResult) ed.WriteMessage("\n" + count.ToString() + " layers purged.");
                }
        }
        
        
        /// <summary>
        /// Imports a layer state into the active drawing from either a .dwg or a .las file, chosen
        /// by file extension. For a drawing file, the user picks one of its layer states in a
        /// dialog, and a state of the same name already in the active drawing is replaced. A
        /// missing file or any failure writes a message and returns.
        /// </summary>
        internal static void ImportLayerStateFromFile(string sourceFileName)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            LayerStateManager lastMng = doc.Database.LayerStateManager;
            string verb = "";
            if (!File.Exists(sourceFileName))
            {
                ed.WriteMessage("\nLayer state source file does not exist.");
                return;
            }

            // ToLower makes ".DWG" and ".dwg" take the same branch. An extension other than .dwg
            // or .las matches neither branch, so only the final message is written, with an empty
            // verb.
            if (Path.GetExtension(sourceFileName).ToLower() == ".dwg")
            {
                // Database(false, true) creates an empty database without default objects and
                // without a document, ready for ReadDwgFile. The using block disposes it once the
                // selected state has been imported or the method returns.
                using (Database db = new Database(false, true))
                {
                    string selection = "";
                    try
                    {   
                        // The source file is opened with FileShare.Read, so other readers can
                        // still open it meanwhile.
                        db.ReadDwgFile(
                            sourceFileName, 
                            FileShare.Read, 
                            true, "");
                        ArrayList layerStates = db.LayerStateManager.GetLayerStateNames(true, false);

                        // The dialog lists the source drawing's layer state names, and its
                        // selection field holds the chosen name after OK.
                        using (SingleCombo dlg = new SingleCombo("Select Layer State", "Layer States:", new List<string>((string[])layerStates.ToArray(typeof(string)))))
                        {
                            // Closing the dialog any way other than OK returns quietly with no
                            // message, and the side database is disposed by its using block.
                            if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, dlg, false) != System.Windows.Forms.DialogResult.OK)
                                return;
                            else
                                selection = dlg.selection;  
                        }
                        // Changes to the active drawing's layer states happen under a document
                        // lock.
                        using (doc.LockDocument())
                        {
                            // A same-named state already in the active drawing is deleted first,
                            // so the imported one takes its place. The verb records which case
                            // occurred, for the final message.
                            if (lastMng.GetLayerStateNames(true, false).Contains(selection))
                            {
                                lastMng.DeleteLayerState(selection);
                                verb = "updated";
                            }
                            else
                            {
                                verb = "imported";
                            }
                            // The selected state is copied by name from the side database into the
                            // active drawing.
                            lastMng.ImportLayerStateFromDb(selection, db);
                        }
                        
                    }
                    catch
                    {
                        // A failure in any step lands here: reading the file, listing states,
                        // showing the dialog or importing. The message does not say which step
                        // failed.
                        ed.WriteMessage("\nLayer State could not be imported.");
                        return;
                    }
                }
            }
            else if (Path.GetExtension(sourceFileName).ToLower() == ".las")
            {
                try
                {
                    // SendStringToExecute only queues the command text for AutoCAD to run later,
                    // so that command has not completed when the next line runs.
                    doc.SendStringToExecute("DOTAddWisLinetypes ", true, false, false);
                    // verb stays empty on this path, so success prints only "Layer state".
                    lastMng.ImportLayerState(sourceFileName);
                }
                catch
                {
                    ed.WriteMessage("\nLayer State could not be imported.");
                    return;
                }
            }
            // Reached after a successful import from either branch, and also for unrecognised
            // extensions, where verb is still empty.
            ed.WriteMessage("\nLayer state " + verb);
        }

        /// <summary>
        /// Restores a named layer state with the given property masks. When applyToXRefs is set, it
        /// also copies each host layer's restored settings onto xref layers whose name ends in "|"
        /// plus that layer name, regenerates the display, and re-saves the state so it captures
        /// those xref settings. The default masks cover plot, color, linetype, lineweight, plot
        /// style and transparency. On and freeze flags are not in the default masks, but they are
        /// copied to xref layers regardless.
        /// </summary>
        internal static void ApplyLayerState(string lyrStateNm, bool applyToXRefs, 
            LayerStateMasks masks = LayerStateMasks.Plot | LayerStateMasks.Color | LayerStateMasks.LineType
            | LayerStateMasks.LineWeight | LayerStateMasks.PlotStyle | LayerStateMasks.Transparency)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            using (doc.LockDocument())
            {
                LayerStateManager lsm = db.LayerStateManager;
                // ObjectId.Null targets no viewport, and 0 passes no extra restore flags, so only
                // the masked properties are restored.
                lsm.RestoreLayerState(lyrStateNm, ObjectId.Null, 0, masks);
                
                // Two lists are read from the same state, differing only in the flag passed. The
                // second is the one searched for xref layer names.
                ArrayList layerList =lsm.GetLayerStateLayers(lyrStateNm, false);
                ArrayList xRefList = lsm.GetLayerStateLayers(lyrStateNm, true);

                if (applyToXRefs)
                {
                    // A progress meter is shown while the xref layers are updated; it is stopped
                    // at the end of this block.
                    ProgressMeter pm = new ProgressMeter();
                    pm.SetLimit(xRefList.Count);
                    pm.Start("Updating XRef Layers...");
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                        // Each name in layerList must exist in the host layer table to serve as a
                        // source; names not found are skipped.
                        foreach (string lyr in layerList)
                        {
                            if (lt.Has(lyr))
                            {
                                // The host layer is only read. Its current values, just set by
                                // RestoreLayerState, are the source for every matching xref layer.
                                LayerTableRecord ltr = (LayerTableRecord)tr.GetObject(lt[lyr], OpenMode.ForRead);
                                foreach (string xRefLyr in xRefList)
                                {
                                    
                                    pm.MeterProgress();
                                    
                                    // Xref-dependent layer names hold the xref name, a "|" and the
                                    // layer name, so "Site|C-ROAD" matches host layer "C-ROAD".
                                    // Including the "|" in the test keeps "Site|XC-ROAD" from
                                    // matching.
                                    if (xRefLyr.EndsWith("|" + lyr))
                                    {
                                        // lt[xRefLyr] throws if an xref layer name from the state
                                        // is not in the current layer table. That aborts the
                                        // transaction, and every copy made so far is lost.
                                        LayerTableRecord xltr = (LayerTableRecord)tr.GetObject(lt[xRefLyr], OpenMode.ForWrite);
                                        xltr.Color = ltr.Color;
                                        xltr.IsFrozen = ltr.IsFrozen;
                                        xltr.LinetypeObjectId = ltr.LinetypeObjectId;
                                        xltr.IsOff = ltr.IsOff;
                                        xltr.LineWeight = ltr.LineWeight;
                                        // Any failure assigning the plot style name is swallowed,
                                        // so the remaining properties still copy to this layer.
                                        try
                                        {
                                            xltr.PlotStyleName = ltr.PlotStyleName;
                                        }
                                        catch { };
                                        xltr.Transparency = ltr.Transparency;
                                        xltr.IsPlottable = ltr.IsPlottable;
                                        

                                    }
                                }
                            }
                        }
                        // All xref layer updates commit together in this single transaction.
                        tr.Commit();
                    }

                    //Regen the drawing to restore the display
                    if (Convert.ToInt16(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("TILEMODE")) == 1)
                    {
                        // TILEMODE 1 means model space is active, so regenerating the current view
                        // is enough.
                        ed.Regen();
                    }
                    else
                    {
                        // In a layout, REGENALL is queued so every viewport is regenerated.
                        doc.SendStringToExecute("REGENALL ", true, false, false);
                    }

                    // Deleting the state and saving it again under the same name records the
                    // current layer settings, now including the copied xref values, with the same
                    // masks and no viewport.
                    lsm.DeleteLayerState(lyrStateNm);
                    lsm.SaveLayerState(lyrStateNm, masks, ObjectId.Null);
                    // The meter is stopped only in this branch, after the state has been re-saved.
                    pm.Stop(); 
                }
            }
            // Printed whether or not xrefs were processed; an exception from RestoreLayerState
            // propagates out before this line.
            ed.WriteMessage("\n'" + lyrStateNm + "'  applied.");

        }

        /// <summary>
        /// Returns the active drawing's layer state names, sorted with the default string comparer,
        /// passing (true, false) as the listing flags.
        /// </summary>
        internal static List<string> GetLayerStateNames()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            LayerStateManager lsm = doc.Database.LayerStateManager;
            List<string> lyrStates = new List<string>();
            //Get the names of the layer states
            ArrayList layerStates = lsm.GetLayerStateNames(true, false);
            // ToArray(typeof(string)) copies the ArrayList into a string array, which requires
            // every entry to be a string.
            lyrStates.AddRange((string[])layerStates.ToArray(typeof(string)));
            lyrStates.Sort();

            return lyrStates;
        }
        
        

        /// <summary>
        /// Looks up a color number for a layer in a CSV file. Each row has a wildcard layer pattern
        /// in the first column and a 16-bit integer in the second. Rows are tested in file order,
        /// and the first matching row with a parseable number wins. Null means no row matched, or
        /// the file could not be read.
        /// </summary>
        internal static short? GetLayerColorFromCSV(string csvPath, string layerName)
        {
            var csvList = new List<string[]>();

            // Open the CSV file read-only, allowing others to read and write it meanwhile
            try
            {
                // The whole file is read into memory first, so the stream is closed before
                // matching starts.
                using (StreamReader reader = new StreamReader(File.Open(csvPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    string line;
                    // Each line is split on every comma; a blank line becomes a row with one empty
                    // column.
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Split the line into columns using ',' as the delimiter
                        string[] columns = line.Split(',');
                        // Add the columns to the list of CSV rows
                        csvList.Add(columns);
                    }
                }
                foreach (string[] csvRow in csvList)
                {
                    // The pattern is built the same way as in GetLayerNames: "C-TOPO*" becomes
                    // "^C-TOPO.*$", so layer "C-TOPO-MAJR" matches, case-sensitively.
                    string filter = "^" + Regex.Escape(csvRow[0]).Replace(@"\*", ".*") + "$";
                    short value;
                    // The && stops before reading csvRow[1] when the name does not match. A
                    // matching row with only one column throws, and the catch then returns null
                    // without trying later rows. A matching row whose second column does not
                    // parse, such as "8.5", is skipped and the search continues. Example: row
                    // "C-TOPO*,8" returns 8 for "C-TOPO-MAJR".
                    if (Regex.IsMatch(layerName, filter) && Int16.TryParse(csvRow[1], out value))
                    {
                        // Returns at the first match, so later rows are not consulted even if they
                        // match more precisely; more specific patterns must come earlier in the
                        // file.
                        return value;
                    }
                }
            }
            catch { return null; }
            // Reached when the file was read but no row both matched and parsed.
            return null;
        }

        /// <summary>
        /// Converts each named layer's index color into a true color with the same RGB value, and
        /// returns the resulting colors. Names missing from the layer table are skipped, so the
        /// returned list can be shorter than the input and its positions need not line up with it.
        /// Layers already using a non-index color are opened for write and returned unchanged.
        /// </summary>
        internal static List<Color> LayerACItoRGB(List<string> layerNms)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;
            List<Color> outcome = new List<Color>();
            using (doc.LockDocument())
            {
                using (Transaction tr = curDb.TransactionManager.StartTransaction())
                {
                    LayerTable lt = tr.GetObject(curDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                    foreach (string nm in layerNms)
                    {
                        if (lt.Has(nm))
                        {
                            LayerTableRecord ltr = tr.GetObject(lt[nm], OpenMode.ForWrite) as LayerTableRecord;
                            Color clr = ltr.Color;
                            // Only index colors are converted. A color displayed as "white"
                            // becomes true-color 0,0,0. An index color whose RGB value is 0,0,0,
                            // other than index 18, becomes index 7. Every other index color
                            // becomes a true color with its own red, green and blue.
                            if (clr.IsByAci)
                            {
                                if (clr.ColorNameForDisplay == "white")
                                    ltr.Color = Color.FromRgb(0, 0, 0);
                                else if (clr.ColorValue.R == 0 && clr.ColorValue.G == 0 && clr.ColorValue.B == 0 && clr.ColorIndex != 18) // The exception to black is ColorIndex == 18
                                    ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, 7);
                                else
                                    ltr.Color = Color.FromRgb(clr.ColorValue.R, clr.ColorValue.G, clr.ColorValue.B);
                            }
                            // The color read back is either the one just assigned or the untouched
                            // original of a non-index layer.
                            outcome.Add(ltr.Color);
                        }
                    }
                    // All conversions commit together, so an exception on one layer leaves every
                    // layer in the list unchanged.
                    tr.Commit();
                }
            }
            return outcome;
        }

        /// <summary>
        /// Single-layer form of the conversion above. If the layer does not exist, nothing changes
        /// and the returned Color is the one built by the parameterless constructor.
        /// </summary>
        internal static Color LayerACItoRGB(string layerNm)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;
            Color outcome = new Color();
            using (doc.LockDocument())
            {
                using (Transaction tr = curDb.TransactionManager.StartTransaction())
                {
                    LayerTable lt = tr.GetObject(curDb.LayerTableId, OpenMode.ForRead) as LayerTable;

                    if (lt.Has(layerNm))
                    {
                        LayerTableRecord ltr = tr.GetObject(lt[layerNm], OpenMode.ForWrite) as LayerTableRecord;
                        Color clr = ltr.Color;
                        // Uses the same three cases as the list version: "white" becomes
                        // true-color black, RGB 0,0,0 other than index 18 becomes index 7, and
                        // anything else keeps its RGB as a true color.
                        if (clr.IsByAci)
                        {
                            if (clr.ColorNameForDisplay == "white")
                                ltr.Color = Color.FromRgb(0, 0, 0);
                            else if (clr.ColorValue.R == 0 && clr.ColorValue.G == 0 && clr.ColorValue.B == 0 && clr.ColorIndex != 18) // The exception to black is ColorIndex == 18
                                ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, 7);
                            else
                                ltr.Color = Color.FromRgb(clr.ColorValue.R, clr.ColorValue.G, clr.ColorValue.B);
                        }
                        // outcome holds the layer's color as it stands after the change.
                        outcome = ltr.Color;
                    }
                    tr.Commit();
                }
            }
            return outcome;
        }

        /// <summary>
        /// Converts a layer's true color back to an index color and returns the layer's color
        /// afterwards. An exact table match from GetACIfromRGB is preferred; when there is none,
        /// EntityColor.LookUpAci supplies an index for the RGB. Layers already using index colors
        /// are left unchanged, and a missing layer returns a default Color.
        /// </summary>
        internal static Color LayerRGBtoACI(string layerNm)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;
            Color outcome = new Color();
            using (doc.LockDocument())
            {
                using (Transaction tr = curDb.TransactionManager.StartTransaction())
                {
                    LayerTable lt = tr.GetObject(curDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                    if (lt.Has(layerNm))
                    {
                        LayerTableRecord ltr = tr.GetObject(lt[layerNm], OpenMode.ForWrite) as LayerTableRecord;
                        Color clr = ltr.Color;
                        if (!clr.IsByAci)
                        {
                            // The special case tests the color's ColorName text "0,0,0" together
                            // with ColorIndex 18, and maps such a layer to index 7.
                            if (clr.ColorName == "0,0,0" && clr.ColorIndex == 18) // The exception to black is ColorIndex == 18
                                ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, 7);
                            else
                            {
                                // GetACIfromRGB scans indices 1 to 255 and returns the first exact
                                // match, so 255,0,0 gives 1 rather than 10, and 255,255,255 gives
                                // 7 rather than 255. A result of -1 means no exact match.
                                short aciColor = GetACIfromRGB(clr.Red, clr.Green, clr.Blue);
                                // LookUpAci is reached only for RGB values absent from the table,
                                // for example 200,10,10.
                                if (aciColor < 0) aciColor = EntityColor.LookUpAci(clr.Red, clr.Green, clr.Blue);
                                // The chosen index replaces the true color; the original RGB is
                                // not kept on the layer.
                                ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, aciColor);
                            }
                        }
                        outcome = ltr.Color;
                    }
                    tr.Commit();
                }
            }
            return outcome;
        }

        /// <summary>
        /// List form of the method above. Missing names are skipped, so the returned list can be
        /// shorter than the input, and all changes commit together.
        /// </summary>
        internal static List<Color> LayerRGBtoACI(List<string> layerNms)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database curDb = doc.Database;
            List<Color> outcome = new List<Color>();
            using (doc.LockDocument())
            {
                using (Transaction tr = curDb.TransactionManager.StartTransaction())
                {
                    LayerTable lt = tr.GetObject(curDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                    foreach (string nm in layerNms)
                    {
                        if (lt.Has(nm))
                        {
                            LayerTableRecord ltr = tr.GetObject(lt[nm], OpenMode.ForWrite) as LayerTableRecord;
                            Color clr = ltr.Color;
                            if (!clr.IsByAci)
                            {
                                // The special case compares the display name text with "0,0,0" and
                                // requires ColorIndex 18; such layers become index 7.
                                if (clr.ColorNameForDisplay == "0,0,0" && clr.ColorIndex == 18) // The exception to black is ColorIndex == 18
                                    ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, 7);
                                else
                                {
                                    // An exact table match is tried first, then AutoCAD's lookup
                                    // for any RGB the table lacks. Each layer gets its own lookup,
                                    // which rebuilds the table every time.
                                    short aciColor = GetACIfromRGB(clr.Red, clr.Green, clr.Blue);
                                    if (aciColor < 0) aciColor = EntityColor.LookUpAci(clr.Red, clr.Green, clr.Blue);
                                    ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, aciColor);
                                }
                            }
                            // Layers already on index colors are added to the result unchanged.
                            outcome.Add(ltr.Color);
                        }
                    }
                    tr.Commit();
                }
            }
            return outcome;
        }

        /// <summary>
        /// Returns the lowest index from 1 to 255 whose table entry equals r, g and b exactly, or
        /// -1 when none does. The table is rebuilt on every call, so a batch conversion builds it
        /// once per layer.
        /// </summary>
        internal static short GetACIfromRGB(short r, short g, short b)
        {
            Dictionary<short, List<short>> aci_rgb_lookup = ACItoRGBLookup();

            short result = -1;

            // Every key from 1 to 255 is present in the table, so the indexer cannot miss; index 0
            // is never tested. Example: 128,128,128 matches at 8.
            for (short i = 1; i <= 255; i++)
            {
                List<short> rgb = aci_rgb_lookup[i];

                // Components are compared as shorts; table values never exceed 255, so larger
                // inputs cannot match.
                if (rgb[0] == r && rgb[1] == g && rgb[2] == b)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a new dictionary mapping each key from 1 to 255 to a three-item list, which
        /// GetACIfromRGB reads as red, green and blue. Some triples appear under more than one key,
        /// for example 255,0,0 under 1 and 10, and 255,255,255 under 7 and 255, so the scan order
        /// in GetACIfromRGB decides which key is returned.
        /// </summary>
        internal static Dictionary<short, List<short>> ACItoRGBLookup()
        {
            // A fresh dictionary is allocated per call, so changes a caller makes to the returned
            // lists do not affect later lookups.
            Dictionary<short, List<short>> aci_rgb = new Dictionary<short, List<short>>();
            aci_rgb.Add(1, new List<short> { 255, 0, 0 });
            aci_rgb.Add(2, new List<short> { 255, 255, 0 });
            aci_rgb.Add(3, new List<short> { 0, 255, 0 });
            aci_rgb.Add(4, new List<short> { 0, 255, 255 });
            aci_rgb.Add(5, new List<short> { 0, 0, 255 });
            aci_rgb.Add(6, new List<short> { 255, 0, 255 });
            aci_rgb.Add(7, new List<short> { 255, 255, 255 });
            aci_rgb.Add(8, new List<short> { 128, 128, 128 });
            aci_rgb.Add(9, new List<short> { 192, 192, 192 });
            aci_rgb.Add(10, new List<short> { 255, 0, 0 });
            aci_rgb.Add(11, new List<short> { 255, 127, 127 });
            aci_rgb.Add(12, new List<short> { 204, 0, 0 });
            aci_rgb.Add(13, new List<short> { 204, 102, 102 });
            aci_rgb.Add(14, new List<short> { 153, 0, 0 });
            aci_rgb.Add(15, new List<short> { 153, 76, 76 });
            aci_rgb.Add(16, new List<short> { 127, 0, 0 });
            aci_rgb.Add(17, new List<short> { 127, 63, 63 });
            aci_rgb.Add(18, new List<short> { 76, 0, 0 });
            aci_rgb.Add(19, new List<short> { 76, 38, 38 });
            aci_rgb.Add(20, new List<short> { 255, 63, 0 });
            aci_rgb.Add(21, new List<short> { 255, 159, 127 });
            aci_rgb.Add(22, new List<short> { 204, 51, 0 });
            aci_rgb.Add(23, new List<short> { 204, 127, 102 });
            aci_rgb.Add(24, new List<short> { 153, 38, 0 });
            aci_rgb.Add(25, new List<short> { 153, 95, 76 });
            aci_rgb.Add(26, new List<short> { 127, 31, 0 });
            aci_rgb.Add(27, new List<short> { 127, 79, 63 });
            aci_rgb.Add(28, new List<short> { 76, 19, 0 });
            aci_rgb.Add(29, new List<short> { 76, 47, 38 });
            aci_rgb.Add(30, new List<short> { 255, 127, 0 });
            aci_rgb.Add(31, new List<short> { 255, 191, 127 });
            aci_rgb.Add(32, new List<short> { 204, 102, 0 });
            aci_rgb.Add(33, new List<short> { 204, 153, 102 });
            aci_rgb.Add(34, new List<short> { 153, 76, 0 });
            aci_rgb.Add(35, new List<short> { 153, 114, 76 });
            aci_rgb.Add(36, new List<short> { 127, 63, 0 });
            aci_rgb.Add(37, new List<short> { 127, 95, 63 });
            aci_rgb.Add(38, new List<short> { 76, 38, 0 });
            aci_rgb.Add(39, new List<short> { 76, 57, 38 });
            aci_rgb.Add(40, new List<short> { 255, 191, 0 });
            aci_rgb.Add(41, new List<short> { 255, 223, 127 });
            aci_rgb.Add(42, new List<short> { 204, 153, 0 });
            aci_rgb.Add(43, new List<short> { 204, 178, 102 });
            aci_rgb.Add(44, new List<short> { 153, 114, 0 });
            aci_rgb.Add(45, new List<short> { 153, 133, 76 });
            aci_rgb.Add(46, new List<short> { 127, 95, 0 });
            aci_rgb.Add(47, new List<short> { 127, 111, 63 });
            aci_rgb.Add(48, new List<short> { 76, 57, 0 });
            aci_rgb.Add(49, new List<short> { 76, 66, 38 });
            aci_rgb.Add(50, new List<short> { 255, 255, 0 });
            aci_rgb.Add(51, new List<short> { 255, 255, 127 });
            aci_rgb.Add(52, new List<short> { 204, 204, 0 });
            aci_rgb.Add(53, new List<short> { 204, 204, 102 });
            aci_rgb.Add(54, new List<short> { 153, 153, 0 });
            aci_rgb.Add(55, new List<short> { 153, 153, 76 });
            aci_rgb.Add(56, new List<short> { 127, 127, 0 });
            aci_rgb.Add(57, new List<short> { 127, 127, 63 });
            aci_rgb.Add(58, new List<short> { 76, 76, 0 });
            aci_rgb.Add(59, new List<short> { 76, 76, 38 });
            aci_rgb.Add(60, new List<short> { 191, 255, 0 });
            aci_rgb.Add(61, new List<short> { 223, 255, 127 });
            aci_rgb.Add(62, new List<short> { 153, 204, 0 });
            aci_rgb.Add(63, new List<short> { 178, 204, 102 });
            aci_rgb.Add(64, new List<short> { 114, 153, 0 });
            aci_rgb.Add(65, new List<short> { 133, 153, 76 });
            aci_rgb.Add(66, new List<short> { 95, 127, 0 });
            aci_rgb.Add(67, new List<short> { 111, 127, 63 });
            aci_rgb.Add(68, new List<short> { 57, 76, 0 });
            aci_rgb.Add(69, new List<short> { 66, 76, 38 });
            aci_rgb.Add(70, new List<short> { 127, 255, 0 });
            aci_rgb.Add(71, new List<short> { 191, 255, 127 });
            aci_rgb.Add(72, new List<short> { 102, 204, 0 });
            aci_rgb.Add(73, new List<short> { 153, 204, 102 });
            aci_rgb.Add(74, new List<short> { 76, 153, 0 });
            aci_rgb.Add(75, new List<short> { 114, 153, 76 });
            aci_rgb.Add(76, new List<short> { 63, 127, 0 });
            aci_rgb.Add(77, new List<short> { 95, 127, 63 });
            aci_rgb.Add(78, new List<short> { 38, 76, 0 });
            aci_rgb.Add(79, new List<short> { 57, 76, 38 });
            aci_rgb.Add(80, new List<short> { 63, 255, 0 });
            aci_rgb.Add(81, new List<short> { 159, 255, 127 });
            aci_rgb.Add(82, new List<short> { 51, 204, 0 });
            aci_rgb.Add(83, new List<short> { 127, 204, 102 });
            aci_rgb.Add(84, new List<short> { 38, 153, 0 });
            aci_rgb.Add(85, new List<short> { 95, 153, 76 });
            aci_rgb.Add(86, new List<short> { 31, 127, 0 });
            aci_rgb.Add(87, new List<short> { 79, 127, 63 });
            aci_rgb.Add(88, new List<short> { 19, 76, 0 });
            aci_rgb.Add(89, new List<short> { 47, 76, 38 });
            aci_rgb.Add(90, new List<short> { 0, 255, 0 });
            aci_rgb.Add(91, new List<short> { 127, 255, 127 });
            aci_rgb.Add(92, new List<short> { 0, 204, 0 });
            aci_rgb.Add(93, new List<short> { 102, 204, 102 });
            aci_rgb.Add(94, new List<short> { 0, 153, 0 });
            aci_rgb.Add(95, new List<short> { 76, 153, 76 });
            aci_rgb.Add(96, new List<short> { 0, 127, 0 });
            aci_rgb.Add(97, new List<short> { 63, 127, 63 });
            aci_rgb.Add(98, new List<short> { 0, 76, 0 });
            aci_rgb.Add(99, new List<short> { 38, 76, 38 });
            aci_rgb.Add(100, new List<short> { 0, 255, 63 });
            aci_rgb.Add(101, new List<short> { 127, 255, 159 });
            aci_rgb.Add(102, new List<short> { 0, 204, 51 });
            aci_rgb.Add(103, new List<short> { 102, 204, 127 });
            aci_rgb.Add(104, new List<short> { 0, 153, 38 });
            aci_rgb.Add(105, new List<short> { 76, 153, 95 });
            aci_rgb.Add(106, new List<short> { 0, 127, 31 });
            aci_rgb.Add(107, new List<short> { 63, 127, 79 });
            aci_rgb.Add(108, new List<short> { 0, 76, 19 });
            aci_rgb.Add(109, new List<short> { 38, 76, 47 });
            aci_rgb.Add(110, new List<short> { 0, 255, 127 });
            aci_rgb.Add(111, new List<short> { 127, 255, 191 });
            aci_rgb.Add(112, new List<short> { 0, 204, 102 });
            aci_rgb.Add(113, new List<short> { 102, 204, 153 });
            aci_rgb.Add(114, new List<short> { 0, 153, 76 });
            aci_rgb.Add(115, new List<short> { 76, 153, 114 });
            aci_rgb.Add(116, new List<short> { 0, 127, 63 });
            aci_rgb.Add(117, new List<short> { 63, 127, 95 });
            aci_rgb.Add(118, new List<short> { 0, 76, 38 });
            aci_rgb.Add(119, new List<short> { 38, 76, 57 });
            aci_rgb.Add(120, new List<short> { 0, 255, 191 });
            aci_rgb.Add(121, new List<short> { 127, 255, 223 });
            aci_rgb.Add(122, new List<short> { 0, 204, 153 });
            aci_rgb.Add(123, new List<short> { 102, 204, 178 });
            aci_rgb.Add(124, new List<short> { 0, 153, 114 });
            aci_rgb.Add(125, new List<short> { 76, 153, 133 });
            aci_rgb.Add(126, new List<short> { 0, 127, 95 });
            aci_rgb.Add(127, new List<short> { 63, 127, 111 });
            aci_rgb.Add(128, new List<short> { 0, 76, 57 });
            aci_rgb.Add(129, new List<short> { 38, 76, 66 });
            aci_rgb.Add(130, new List<short> { 0, 255, 255 });
            aci_rgb.Add(131, new List<short> { 127, 255, 255 });
            aci_rgb.Add(132, new List<short> { 0, 204, 204 });
            aci_rgb.Add(133, new List<short> { 102, 204, 204 });
            aci_rgb.Add(134, new List<short> { 0, 153, 153 });
            aci_rgb.Add(135, new List<short> { 76, 153, 153 });
            aci_rgb.Add(136, new List<short> { 0, 127, 127 });
            aci_rgb.Add(137, new List<short> { 63, 127, 127 });
            aci_rgb.Add(138, new List<short> { 0, 76, 76 });
            aci_rgb.Add(139, new List<short> { 38, 76, 76 });
            aci_rgb.Add(140, new List<short> { 0, 191, 255 });
            aci_rgb.Add(141, new List<short> { 127, 223, 255 });
            aci_rgb.Add(142, new List<short> { 0, 153, 204 });
            aci_rgb.Add(143, new List<short> { 102, 178, 204 });
            aci_rgb.Add(144, new List<short> { 0, 114, 153 });
            aci_rgb.Add(145, new List<short> { 76, 133, 153 });
            aci_rgb.Add(146, new List<short> { 0, 95, 127 });
            aci_rgb.Add(147, new List<short> { 63, 111, 127 });
            aci_rgb.Add(148, new List<short> { 0, 57, 76 });
            aci_rgb.Add(149, new List<short> { 38, 66, 76 });
            aci_rgb.Add(150, new List<short> { 0, 127, 255 });
            aci_rgb.Add(151, new List<short> { 127, 191, 255 });
            aci_rgb.Add(152, new List<short> { 0, 102, 204 });
            aci_rgb.Add(153, new List<short> { 102, 153, 204 });
            aci_rgb.Add(154, new List<short> { 0, 76, 153 });
            aci_rgb.Add(155, new List<short> { 76, 114, 153 });
            aci_rgb.Add(156, new List<short> { 0, 63, 127 });
            aci_rgb.Add(157, new List<short> { 63, 95, 127 });
            aci_rgb.Add(158, new List<short> { 0, 38, 76 });
            aci_rgb.Add(159, new List<short> { 38, 57, 76 });
            aci_rgb.Add(160, new List<short> { 0, 63, 255 });
            aci_rgb.Add(161, new List<short> { 127, 159, 255 });
            aci_rgb.Add(162, new List<short> { 0, 51, 204 });
            aci_rgb.Add(163, new List<short> { 102, 127, 204 });
            aci_rgb.Add(164, new List<short> { 0, 38, 153 });
            aci_rgb.Add(165, new List<short> { 76, 95, 153 });
            aci_rgb.Add(166, new List<short> { 0, 31, 127 });
            aci_rgb.Add(167, new List<short> { 63, 79, 127 });
            aci_rgb.Add(168, new List<short> { 0, 19, 76 });
            aci_rgb.Add(169, new List<short> { 38, 47, 76 });
            aci_rgb.Add(170, new List<short> { 0, 0, 255 });
            aci_rgb.Add(171, new List<short> { 127, 127, 255 });
            aci_rgb.Add(172, new List<short> { 0, 0, 204 });
            aci_rgb.Add(173, new List<short> { 102, 102, 204 });
            aci_rgb.Add(174, new List<short> { 0, 0, 153 });
            aci_rgb.Add(175, new List<short> { 76, 76, 153 });
            aci_rgb.Add(176, new List<short> { 0, 0, 127 });
            aci_rgb.Add(177, new List<short> { 63, 63, 127 });
            aci_rgb.Add(178, new List<short> { 0, 0, 76 });
            aci_rgb.Add(179, new List<short> { 38, 38, 76 });
            aci_rgb.Add(180, new List<short> { 63, 0, 255 });
            aci_rgb.Add(181, new List<short> { 159, 127, 255 });
            aci_rgb.Add(182, new List<short> { 51, 0, 204 });
            aci_rgb.Add(183, new List<short> { 127, 102, 204 });
            aci_rgb.Add(184, new List<short> { 38, 0, 153 });
            aci_rgb.Add(185, new List<short> { 95, 76, 153 });
            aci_rgb.Add(186, new List<short> { 31, 0, 127 });
            aci_rgb.Add(187, new List<short> { 79, 63, 127 });
            aci_rgb.Add(188, new List<short> { 19, 0, 76 });
            aci_rgb.Add(189, new List<short> { 47, 38, 76 });
            aci_rgb.Add(190, new List<short> { 127, 0, 255 });
            aci_rgb.Add(191, new List<short> { 191, 127, 255 });
            aci_rgb.Add(192, new List<short> { 102, 0, 204 });
            aci_rgb.Add(193, new List<short> { 153, 102, 204 });
            aci_rgb.Add(194, new List<short> { 76, 0, 153 });
            aci_rgb.Add(195, new List<short> { 114, 76, 153 });
            aci_rgb.Add(196, new List<short> { 63, 0, 127 });
            aci_rgb.Add(197, new List<short> { 95, 63, 127 });
            aci_rgb.Add(198, new List<short> { 38, 0, 76 });
            aci_rgb.Add(199, new List<short> { 57, 38, 76 });
            aci_rgb.Add(200, new List<short> { 191, 0, 255 });
            aci_rgb.Add(201, new List<short> { 223, 127, 255 });
            aci_rgb.Add(202, new List<short> { 153, 0, 204 });
            aci_rgb.Add(203, new List<short> { 178, 102, 204 });
            aci_rgb.Add(204, new List<short> { 114, 0, 153 });
            aci_rgb.Add(205, new List<short> { 133, 76, 153 });
            aci_rgb.Add(206, new List<short> { 95, 0, 127 });
            aci_rgb.Add(207, new List<short> { 111, 63, 127 });
            aci_rgb.Add(208, new List<short> { 57, 0, 76 });
            aci_rgb.Add(209, new List<short> { 66, 38, 76 });
            aci_rgb.Add(210, new List<short> { 255, 0, 255 });
            aci_rgb.Add(211, new List<short> { 255, 127, 255 });
            aci_rgb.Add(212, new List<short> { 204, 0, 204 });
            aci_rgb.Add(213, new List<short> { 204, 102, 204 });
            aci_rgb.Add(214, new List<short> { 153, 0, 153 });
            aci_rgb.Add(215, new List<short> { 153, 76, 153 });
            aci_rgb.Add(216, new List<short> { 127, 0, 127 });
            aci_rgb.Add(217, new List<short> { 127, 63, 127 });
            aci_rgb.Add(218, new List<short> { 76, 0, 76 });
            aci_rgb.Add(219, new List<short> { 76, 38, 76 });
            aci_rgb.Add(220, new List<short> { 255, 0, 191 });
            aci_rgb.Add(221, new List<short> { 255, 127, 223 });
            aci_rgb.Add(222, new List<short> { 204, 0, 153 });
            aci_rgb.Add(223, new List<short> { 204, 102, 178 });
            aci_rgb.Add(224, new List<short> { 153, 0, 114 });
            aci_rgb.Add(225, new List<short> { 153, 76, 133 });
            aci_rgb.Add(226, new List<short> { 127, 0, 95 });
            aci_rgb.Add(227, new List<short> { 127, 63, 111 });
            aci_rgb.Add(228, new List<short> { 76, 0, 57 });
            aci_rgb.Add(229, new List<short> { 76, 38, 66 });
            aci_rgb.Add(230, new List<short> { 255, 0, 127 });
            aci_rgb.Add(231, new List<short> { 255, 127, 191 });
            aci_rgb.Add(232, new List<short> { 204, 0, 102 });
            aci_rgb.Add(233, new List<short> { 204, 102, 153 });
            aci_rgb.Add(234, new List<short> { 153, 0, 76 });
            aci_rgb.Add(235, new List<short> { 153, 76, 114 });
            aci_rgb.Add(236, new List<short> { 127, 0, 63 });
            aci_rgb.Add(237, new List<short> { 127, 63, 95 });
            aci_rgb.Add(238, new List<short> { 76, 0, 38 });
            aci_rgb.Add(239, new List<short> { 76, 38, 57 });
            aci_rgb.Add(240, new List<short> { 255, 0, 63 });
            aci_rgb.Add(241, new List<short> { 255, 127, 159 });
            aci_rgb.Add(242, new List<short> { 204, 0, 51 });
            aci_rgb.Add(243, new List<short> { 204, 102, 127 });
            aci_rgb.Add(244, new List<short> { 153, 0, 38 });
            aci_rgb.Add(245, new List<short> { 153, 76, 95 });
            aci_rgb.Add(246, new List<short> { 127, 0, 31 });
            aci_rgb.Add(247, new List<short> { 127, 63, 79 });
            aci_rgb.Add(248, new List<short> { 76, 0, 19 });
            aci_rgb.Add(249, new List<short> { 76, 38, 47 });
            aci_rgb.Add(250, new List<short> { 51, 51, 51 });
            aci_rgb.Add(251, new List<short> { 91, 91, 91 });
            aci_rgb.Add(252, new List<short> { 132, 132, 132 });
            aci_rgb.Add(253, new List<short> { 173, 173, 173 });
            aci_rgb.Add(254, new List<short> { 214, 214, 214 });
            aci_rgb.Add(255, new List<short> { 255, 255, 255 });
            // Keys are added in ascending order, though GetACIfromRGB walks them by its own loop
            // counter rather than by dictionary order.
            return aci_rgb;
        }
    }

}

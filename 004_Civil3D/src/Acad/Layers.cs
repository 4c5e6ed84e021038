/*
 * Static layer helpers for the active Civil 3D drawing. Each method is a separate entry point that
 * reads MdiActiveDocument itself and shares no fields with the others. AssignObjectLayerDefaults
 * takes Civil object types from the drawing settings and builds a layer name for each object from
 * the type's base layer and modifier. It creates any missing layer by copying the base layer's
 * color, lineweight, linetype and description, then moves the objects onto their layers inside one
 * transaction. InsertLayersFromFile, InsertLayerStateFromFile and SetCurrentLayer read another DWG
 * into a side database, then clone layer records or import a layer state into the active drawing.
 * AssignCDPBreaklineLayers moves polylines onto layers named in their extended data, and the two
 * dialog methods only preset and show forms.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.Settings;
using Autodesk.Civil.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using System.Collections;
using System.Collections.Generic;
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using System.Windows.Forms;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;

namespace DalnoLio.Acad
{
     
    /// <summary>
    /// Layer management helpers
    /// </summary>
    public static class Layers
    {
        /// <summary>
        /// Prompts the user to select objects by type or individually. 
        /// Each selected object type or the type(s) of selected individual objects
        /// will be assigned to the layer specified in Drawing Settings.  
        /// </summary>
        /// <param name="helpKey"> String to be passed to ModalDialog</param>

        public static void AssignObjectLayerDefaults(string helpKey)
        {

            //Get the current database and editor.
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            // The editor serves both the keyword prompt and the selection prompt, and writes the
            // final count. The database is where layers are created and objects are moved, all
            // inside the single transaction opened further down.
            Editor ed = doc.Editor;
            Database db = doc.Database;
            // For each SettingsObjectLayerType, the drawing settings hold a base layer name, a
            // modifier and a modifier value. The switch further down turns these three values into
            // the layer name that objects of that type should end up on.
            SettingsDrawing sD = CivilApplication.ActiveDocument.Settings.DrawingSettings;
            // objs gathers the candidate entity ids. In Individual mode it holds only the picked
            // ids. Otherwise it holds every id in model space, added inside the transaction, and
            // the per-type loop then filters them by DXF name.
            ObjectIdCollection objs = new ObjectIdCollection();
            // units counts only objects whose layer actually changes. Objects already on their
            // target layer are neither opened for write nor counted, so running the command twice
            // in a row reports 0 the second time.
            int units = 0;
            // dlgTypes holds class-name strings, which are also enum member names, such as
            // Alignment or TinSurface. It feeds both the Type dialog and the All path.
            List<string> dlgTypes = new List<String>();

            //Add each type available in Civil 3D that is not set to the default layer '0' to the modal dialog.

            foreach (SettingsObjectLayerType type in Enum.GetValues(typeof(SettingsObjectLayerType))) 
            { 
                // A type is kept only when its settings layer is not '0' and a class of exactly
                // that name (the lookup is case-sensitive) loads from the AeccDbMgd assembly. A
                // settings type with a layer set but no class of the same name in
                // Autodesk.Civil.DatabaseServices is therefore never offered.
                if (sD.ObjectLayerSettings.GetObjectLayerSetting(type).LayerName != "0" & 
                    Type.GetType("Autodesk.Civil.DatabaseServices." + type.ToString() + ", AeccDbMgd") != null
                    ) 
                { 
                    // The stored string is the enum member name. The later loop resolves it again
                    // both as a class name and as a SettingsObjectLayerType member, so both uses
                    // must accept the same spelling.
                    dlgTypes.Add(type.ToString());
                    // Sorting after every add keeps dlgTypes in alphabetical order at each step.
                    // The dialog and the All path therefore both see the types in name order.
                    dlgTypes.Sort();
                }
            }

            // Ask the user how to select the objects
            var pKeyOpts = new PromptKeywordOptions("");
            // The leading newline starts the prompt on a fresh command-line row. The message is
            // set here rather than in the constructor, which received an empty string.
            pKeyOpts.Message = "\nSelect objects by: ";
            // The three keywords drive the switch below. All processes every listed type across
            // model space, Individual processes only the picked objects, and Type asks the dialog
            // which types to process.
            pKeyOpts.Keywords.Add("All");
            pKeyOpts.Keywords.Add("Individual");
            pKeyOpts.Keywords.Add("Type");
            // Refusing a null reply and arbitrary text limits StringResult to one of the three
            // keyword names whenever the status is OK.
            pKeyOpts.AllowNone = false;
            pKeyOpts.AllowArbitraryInput = false;
            // Type is the default keyword. The other two keywords must be chosen explicitly.
            pKeyOpts.Keywords.Default = "Type";

            PromptResult selectedObjectsBy = ed.GetKeywords(pKeyOpts);
            
            // Escape or any other non-OK status ends the command before any transaction starts. No
            // layers are created and no objects move.
            if (selectedObjectsBy.Status != PromptStatus.OK)
            {
                return;
            }

            string selectBy = selectedObjectsBy.StringResult;
            // objTypes is filled differently by each branch of the switch. The later loop resolves
            // each entry again by reflection, ignoring case, so an entry that matches no class is
            // simply skipped.
            List<string> objTypes = new List<String>();
            switch (selectBy)
            {
                case "All":
                    // This is the same list instance as dlgTypes, not a copy. objs stays empty at
                    // this point and is filled with all of model space once the transaction opens.
                    objTypes = dlgTypes;
                    break;

                case "Individual":
                    // Only this branch asks for a selection. Its ids are the only objects ever
                    // examined in Individual mode.
                    PromptSelectionOptions options = new PromptSelectionOptions();
                    // With duplicates refused, each picked object appears once in the selection
                    // set. That keeps objs free of repeated ids.
                    options.AllowDuplicates = false;
                    options.MessageForAdding = "\nSelect Object(s): ";

                    // A cancelled or empty selection returns here, before any type or id has been
                    // collected.
                    PromptSelectionResult selectionResult = ed.GetSelection(options);
                    if (selectionResult.Status != PromptStatus.OK)
                    {
                        return;
                    }

                    // One type string and one id are added per picked object. Picking two objects
                    // of the same class therefore adds that class twice to objTypes.
                    foreach (var id in selectionResult.Value.GetObjectIds())
                    {
                        // The DXF name becomes a type name by dropping the AECC_ prefix and every
                        // underscore: AECC_TIN_SURFACE becomes TINSURFACE, which the
                        // case-insensitive lookup resolves to TinSurface. When two alignments add
                        // ALIGNMENT twice, the second pass finds both already on target and counts
                        // nothing more. Names that match no class are skipped at the lookup.
                        objTypes.Add(id.ObjectClass.DxfName.Replace("AECC_", "").Replace("_", ""));
                        // In this mode, objs holds only the picked ids. The model-space scan
                        // inside the transaction is skipped for Individual, so nothing outside the
                        // selection is touched.
                        objs.Add(id);
                    }
                    break;

                case "Type":
                    // The dialog gets the filtered, sorted list and the help key. The using block
                    // disposes the dialog once its selected types have been copied out.
                    using (var modalLayerSettings = new ObjectLayersModalDialog(dlgTypes, helpKey))
                    {
#pragma warning disable CS0619
                        // Any result other than OK returns before the transaction opens, so
                        // cancelling the dialog leaves the drawing unchanged.
                        if (AcApp.ShowModalDialog(AcApp.MainWindow.Handle, modalLayerSettings, false) != DialogResult.OK)
#pragma warning restore CS0619
                            { return; }

                        // SelectedTypes is copied into objTypes item by item inside the using
                        // block. The list stays usable after the dialog has been disposed.
                        foreach (var type in modalLayerSettings.SelectedTypes)
                        {
                            objTypes.Add(type);
                        }
                    }
                    break;
            }

            // One transaction covers reading the base layers, creating new layers and moving
            // objects. All of it is kept only by the Commit at the end, so an exception partway
            // through drops every change made so far.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // The layer table starts open for read. It is upgraded only when a missing layer
                // has to be added.
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                // For All and Type, every model-space entity becomes a candidate, and the per-type
                // loop filters them by DXF name. Objects in paper space layouts or inside block
                // definitions are never examined.
                if (selectBy != "Individual") {
                    BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;
                    foreach (ObjectId objId in btr) { 
                        objs.Add(objId);
                    }
                }
                
                // Both strings live outside the loops. The switch below assigns layerTemplate only
                // for the None, Prefix and Suffix modifiers, and layerNm is rebuilt for each
                // object before it is compared.
                string layerTemplate = string.Empty;
                string layerNm = string.Empty;
                //Loop through the object types
                foreach (string type in objTypes)
                {
                    // throwOnError is false and ignoreCase is true, so TINSURFACE and TinSurface
                    // both resolve, and a null result skips the type without error. The
                    // assembly-qualified name restricts the search to AeccDbMgd.
                    Type objType = Type.GetType("Autodesk.Civil.DatabaseServices."+type + ", AeccDbMgd", false, true);
                    if (objType == null) { continue; }
                    // The runtime class of the managed type supplies the DXF name, such as
                    // AECC_ALIGNMENT. That name filters objs below and also selects the switch
                    // case.
                    string objTypeDxfName = RXObject.GetClass(objType).DxfName;

                    //Get the specified layer from the drawing settings
                    var sLayerSettings = sD.ObjectLayerSettings.GetObjectLayerSetting((SettingsObjectLayerType)Enum.Parse(typeof(SettingsObjectLayerType), type, true));
                    // Enum.Parse on the previous line ignores case but needs the type string to
                    // name a SettingsObjectLayerType member; otherwise it throws and the
                    // transaction ends uncommitted. The base layer name read here comes from the
                    // settings entry of that member.
                    string sLayerNm = sLayerSettings.LayerName;
                    // The base layer record is the style source for every layer created below. The
                    // indexer needs a layer with the settings name to exist in the drawing.
                    LayerTableRecord sLayerTblRec = tr.GetObject(lt[sLayerNm], OpenMode.ForRead) as LayerTableRecord;
                    // The modifier is compared by its enum name. ModifierValue is a plain string
                    // that may contain '*', which is later replaced with each object's name.
                    string mod = sLayerSettings.Modifier.ToString();
                    string modValue = sLayerSettings.ModifierValue;

                    //Apply the layer modifier if it's specified in the drawing settings
                    switch (mod)
                    {
                        // Worked example: base layer C-ALGN with Suffix modifier "-*" gives the
                        // template C-ALGN-*, so an alignment named Main goes to C-ALGN-Main.
                        case "Suffix":
                            layerTemplate = sLayerNm + modValue; 
                            break;
                        // With Prefix and value "*-", the template becomes *-C-ALGN. The same
                        // alignment named Main then goes to Main-C-ALGN.
                        case "Prefix":
                            layerTemplate = modValue + sLayerNm; 
                            break;
                        // With None, the template is just the base layer name. Every object of the
                        // type then lands on that one layer unless the base name itself contains
                        // '*'.
                        case "None":
                            layerTemplate = sLayerNm; 
                            break;
                    }

                    //Loop through each of the objects
                    foreach (ObjectId obj in objs)
                    {
                        // The comparison uses the class DXF name carried by the ObjectId, so
                        // objects are filtered without being opened. Only matches are opened
                        // through the transaction.
                        if (obj.ObjectClass.DxfName == objTypeDxfName)
                        {
                            // A DXF name with no case below passes through the switch untouched.
                            // The set of cases therefore limits which types are actually
                            // reassigned, whatever the dialog offered.
                            switch (objTypeDxfName) 
                            {
                                #region Object Case Statements

                                // Every case follows the same steps: open the object for read,
                                // build the layer name by replacing '*' with its Name, add the
                                // layer if it is absent, then upgrade the object and set LayerId.
                                // Objects already on the target layer are never opened for write.
                                case "AECC_ALIGNMENT":
                                    
                                    // The as-cast gives null if the object is not an Alignment.
                                    // The DXF-name check above is what keeps the cast and the
                                    // object class in step.
                                    Autodesk.Civil.DatabaseServices.Alignment alg = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Alignment;
                                
                                    //Apply the modifier
                                    try
                                    {
                                        // Every '*' in the template is replaced with the object's
                                        // Name, and a template without '*' comes through
                                        // unchanged. If reading Name or the replace throws, the
                                        // catch falls back to the raw template.
                                        layerNm = layerTemplate.Replace(@"*", alg.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }

                                    // Layer names are compared as plain strings. An object already
                                    // on exactly the target name is skipped, and neither the layer
                                    // table nor the object is opened for write.
                                    if (alg.Layer != layerNm)
                                    {
                                        // A layer created for one object is found by Has for the
                                        // next object that produces the same name. Each generated
                                        // name is therefore added at most once per run.
                                        if (!lt.Has(layerNm))
                                        {
                                            // The table has to be open for write before Add can be
                                            // called. It stays upgraded for the rest of the
                                            // transaction.
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            // The new layer copies color, lineweight and linetype
                                            // from the settings base layer, so C-ALGN-Main looks
                                            // like C-ALGN. Frozen, off and plot flags are not set
                                            // here and keep the values of a new LayerTableRecord.
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            // Description is assigned only after Add, when the
                                            // record belongs to the table's database.
                                            ltr.Description = sLayerTblRec.Description;
                                            // Registering the record with the transaction lets the
                                            // commit keep it and an abort discard it together with
                                            // the reassignments.
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }

                                        // UpgradeOpen runs only for objects whose layer changes,
                                        // so unchanged objects stay open read-only.
                                        alg.UpgradeOpen();
                                        // LayerId is looked up by name again, which finds an
                                        // existing layer and a just-created one alike.
                                        alg.LayerId = lt[layerNm];
                                        // units counts each moved object once, whether its layer
                                        // already existed or was created for it.
                                        units++;
                                    }
                                    break;

                                // Alignment tables have their own DXF name and settings entry, so
                                // they can go to a different layer than alignments. The table's
                                // own Name fills the '*'.
                                case "AECC_ALIGNMENT_TABLE":
                                    
                                    Autodesk.Civil.DatabaseServices.AlignmentTable algTbl = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.AlignmentTable;
                                    
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", algTbl.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (algTbl.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        algTbl.UpgradeOpen();
                                        algTbl.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                // Assemblies in model space are matched like any other entity. Two
                                // assemblies named A and B with Suffix "-*" end up on separate
                                // layers, each created on first use.
                                case "AECC_ASSEMBLY":
                                    
                                    Autodesk.Civil.DatabaseServices.Assembly asm = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Assembly;

                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", asm.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (asm.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        asm.UpgradeOpen();
                                        asm.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_CATCHMENT":
                                    
                                    // Catchment is written without a namespace prefix. It resolves
                                    // through the Autodesk.Civil.DatabaseServices using directive,
                                    // the same namespace the fully qualified casts in other cases
                                    // name.
                                    Catchment catch1 = tr.GetObject(obj, OpenMode.ForRead) as Catchment;
                                    
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", catch1.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (catch1.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        catch1.UpgradeOpen();
                                        catch1.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_CORRIDOR":
                                    
                                    // The corridor name goes in exactly as stored, spaces
                                    // included. Suffix "-*" with a corridor named Route 1 gives
                                    // the base layer name followed by "-Route 1".
                                    Corridor cor = tr.GetObject(obj, OpenMode.ForRead) as Corridor;

                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", cor.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (cor.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        cor.UpgradeOpen();
                                        cor.LayerId = lt[layerNm];
                                        units++;
                                    }

                                    break;

                                // The label AECC_SECTION_CORRIDOR differs from the class name
                                // CorridorSection. This case is reached only when the DXF name
                                // resolved for the type equals the label exactly.
                                case "AECC_SECTION_CORRIDOR":
                                    
                                    Autodesk.Civil.DatabaseServices.CorridorSection corSec = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.CorridorSection;

                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", corSec.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (corSec.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        corSec.UpgradeOpen();
                                        corSec.LayerId = lt[layerNm];
                                        units++;
                                    }

                                    break;

                                case "AECC_FEATURE_LINE":
                                    
                                    // Feature lines take their target from the FeatureLine
                                    // settings entry. Each one with a different Name under a '*'
                                    // template gets its own layer.
                                    FeatureLine featLine = tr.GetObject(obj, OpenMode.ForRead) as FeatureLine;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", featLine.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (featLine.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        featLine.UpgradeOpen();
                                        featLine.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                // Segment labels are matched like other entities, and their Name
                                // supplies the '*' text. The label is moved without changing the
                                // object it annotates.
                                case "AECC_GENERAL_SEGMENT_LABEL":
                                    
                                    Autodesk.Civil.DatabaseServices.GeneralSegmentLabel gSegLbl = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.GeneralSegmentLabel;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", gSegLbl.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (gSegLbl.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        gSegLbl.UpgradeOpen();
                                        gSegLbl.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_GRADING":
                                    
                                    // Gradings get their layer from the Grading settings entry and
                                    // follow the same create-then-assign steps.
                                    Grading grade = tr.GetObject(obj, OpenMode.ForRead) as Grading;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", grade.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (grade.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        grade.UpgradeOpen();
                                        grade.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                // Grid and TIN surfaces have separate DXF names, cases and
                                // settings entries. Each follows its own modifier even though both
                                // are surfaces.
                                case "AECC_GRID_SURFACE":
                                    
                                    GridSurface surface = tr.GetObject(obj, OpenMode.ForRead) as GridSurface;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", surface.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (surface.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        surface.UpgradeOpen();
                                        surface.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_INTERFERENCE":
                                    
                                    // Interference and Intersection are separate cases with their
                                    // own settings entries. Their Name fills '*' in the same way.
                                    Interference inter = tr.GetObject(obj, OpenMode.ForRead) as Interference;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", inter.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (inter.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        inter.UpgradeOpen();
                                        inter.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_INTERSECTION":
                                    
                                    Intersection its = tr.GetObject(obj, OpenMode.ForRead) as Intersection;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", its.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (its.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        its.UpgradeOpen();
                                        its.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                // The label is compared character for character with the DXF name
                                // resolved for the type. Only an exact match reaches this case,
                                // which casts to MassHaulLine.
                                case "AECC_MASSSHAULLINE":
                                    
                                    Autodesk.Civil.DatabaseServices.MassHaulLine masshaul = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.MassHaulLine;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", masshaul.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (masshaul.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        masshaul.UpgradeOpen();
                                        masshaul.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_MATCHLINE":
                                    
                                    // Match lines are opened and cast to MatchLine. A non-matching
                                    // object would fail the cast, which the DXF-name filter above
                                    // prevents.
                                    Autodesk.Civil.DatabaseServices.MatchLine ml = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.MatchLine;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", ml.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (ml.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        ml.UpgradeOpen();
                                        ml.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_QUANTITY_TAKEOFF_MATERIAL_SECTION":
                                    
                                    // This case handles objects whose class DXF name equals this
                                    // long label and casts them to MaterialSection. Its Name then
                                    // fills the '*' in the template.
                                    Autodesk.Civil.DatabaseServices.MaterialSection material = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.MaterialSection;

                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", material.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (material.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        material.UpgradeOpen();
                                        material.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_PARCEL":
                                    
                                    Autodesk.Civil.DatabaseServices.Parcel parcel = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Parcel;
                                    // Only this case checks for a failed cast. continue leaves the
                                    // switch and moves straight to the next id in objs, so nothing
                                    // is created or counted for that object.
                                    if (parcel == null) { continue; }
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", parcel.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (parcel.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        parcel.UpgradeOpen();
                                        parcel.LayerId = lt[layerNm];
                                        units++;
                                    }

                                    break;

                                case "AECC_PARCEL_SEGMENT":
                                    
                                    // Parcels and parcel segments each have a case and settings
                                    // entry of their own. The two kinds can therefore end up on
                                    // different layers.
                                    Autodesk.Civil.DatabaseServices.ParcelSegment parcelSeg = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.ParcelSegment;
                                    
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", parcelSeg.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (parcelSeg.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        parcelSeg.UpgradeOpen();
                                        parcelSeg.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_PARCEL_TABLE":
                                    
                                    // Parcel tables get their layer from their own settings entry.
                                    // Their Name, not the name of any parcel, fills the '*'.
                                    Autodesk.Civil.DatabaseServices.ParcelTable parcelTable = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.ParcelTable;
                                    
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", parcelTable.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (parcelTable.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        parcelTable.UpgradeOpen();
                                        parcelTable.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_PIPE":
                                    
                                    // Pipes and structures (further down) are handled separately.
                                    // Each part's own Name drives the layer name under a '*'
                                    // template.
                                    Autodesk.Civil.DatabaseServices.Pipe pipe = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Pipe;
                                    
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", pipe.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (pipe.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        pipe.UpgradeOpen();
                                        pipe.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_POINT_TABLE":
                                    
                                    // Point tables follow the shared steps, opened for write only
                                    // when their layer actually changes.
                                    Autodesk.Civil.DatabaseServices.PointTable pointTable = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.PointTable;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", pointTable.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (pointTable.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        pointTable.UpgradeOpen();
                                        pointTable.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_PROFILE":
                                    
                                    // Profiles and profile views have separate cases and settings
                                    // entries. A profile and the view that shows it can sit on
                                    // different layers.
                                    Autodesk.Civil.DatabaseServices.Profile profile = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Profile;

                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", profile.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (profile.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        profile.UpgradeOpen();
                                        profile.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_PROFILE_VIEW":
                                    
                                    Autodesk.Civil.DatabaseServices.ProfileView profileVw = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.ProfileView;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", profileVw.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (profileVw.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        profileVw.UpgradeOpen();
                                        profileVw.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_SAMPLE_LINE":
                                    
                                    // Sample lines, sections and section views are each matched by
                                    // their own DXF name and use their own settings entry.
                                    Autodesk.Civil.DatabaseServices.SampleLine sampLine = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.SampleLine;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", sampLine.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (sampLine.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        sampLine.UpgradeOpen();
                                        sampLine.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_SECTION":
                                    
                                    Autodesk.Civil.DatabaseServices.Section section = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Section;

                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", section.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (section.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        section.UpgradeOpen();
                                        section.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_GRAPH_SECTION_VIEW":
                                    // The label AECC_GRAPH_SECTION_VIEW is compared with the DXF
                                    // name resolved for the type, and matching objects are cast to
                                    // SectionView.
                                    Autodesk.Civil.DatabaseServices.SectionView sectionView = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.SectionView;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", sectionView.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (sectionView.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        sectionView.UpgradeOpen();
                                        sectionView.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_SHEET":
                                    // Sheets are matched by the AECC_SHEET label and follow the
                                    // shared steps.
                                    Autodesk.Civil.DatabaseServices.Sheet sheet = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Sheet;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", sheet.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (sheet.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        sheet.UpgradeOpen();
                                        sheet.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_STRUCTURE":
                                    
                                    // Structures are handled here. Their Name fills the '*' just
                                    // as pipe names do in the pipe case.
                                    Autodesk.Civil.DatabaseServices.Structure pStructure = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Structure;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", pStructure.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (pStructure.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        pStructure.UpgradeOpen();
                                        pStructure.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_SUBASSEMBLY":
                                    
                                    // Subassemblies are matched on their own DXF name, apart from
                                    // the Assembly case, and each uses its own settings layer.
                                    Subassembly subAssembly = tr.GetObject(obj, OpenMode.ForRead) as Subassembly;

                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", subAssembly.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (subAssembly.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        subAssembly.UpgradeOpen();
                                        subAssembly.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_SVFIGURE":

                                    // Survey figures come in under AECC_SVFIGURE and are cast to
                                    // SurveyFigure before the shared steps run.
                                    Autodesk.Civil.DatabaseServices.SurveyFigure surveyFigure = tr.GetObject(obj, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.SurveyFigure;
                                    
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", surveyFigure.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (surveyFigure.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        surveyFigure.UpgradeOpen();
                                        surveyFigure.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_TIN_SURFACE":
                                    
                                    TinSurface ts = tr.GetObject(obj, OpenMode.ForRead) as TinSurface;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", ts.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (ts.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        ts.UpgradeOpen();
                                        ts.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                case "AECC_VIEWFRAME":
                                    
                                    // View frames are the last case. Any other DXF name leaves its
                                    // objects on their current layers.
                                    ViewFrame vf = tr.GetObject(obj, OpenMode.ForRead) as ViewFrame;
                                    //Check for the modifier tokens
                                    try
                                    {
                                        layerNm = layerTemplate.Replace(@"*", vf.Name);
                                        layerNm.Trim();
                                    }
                                    catch
                                    {
                                        layerNm = layerTemplate;
                                    }
                                    if (vf.Layer != layerNm)
                                    {
                                        if (!lt.Has(layerNm))
                                        {
                                            lt.UpgradeOpen();
                                            LayerTableRecord ltr = new LayerTableRecord();
                                            ltr.Name = layerNm;
                                            ltr.Color = sLayerTblRec.Color;
                                            ltr.LineWeight = sLayerTblRec.LineWeight;
                                            ltr.LinetypeObjectId = sLayerTblRec.LinetypeObjectId;
                                            lt.Add(ltr);
                                            ltr.Description = sLayerTblRec.Description;
                                            tr.AddNewlyCreatedDBObject(ltr, true);
                                        }
                                        vf.UpgradeOpen();
                                        vf.LayerId = lt[layerNm];
                                        units++;
                                    }
                                    break;

                                    #endregion Object Case Statements
                            }
                        }
                    }
                }
                // Commit is reached only when every type and every object was processed without an
                // uncaught exception. It keeps all new layers and reassignments together.
                tr.Commit();
            }
            // The count is reported after the transaction closes, for example "3 objects assigned
            // to new layers.". It includes objects moved onto layers that already existed.
            ed.WriteMessage("\n" + units.ToString() + " objects assigned to new layers.");
        }
        /// <summary>
        /// Shows the dialog for applying a layer state, with all property options checked.
        /// </summary>
        /// <param name="helpKey"> String to be passed to ModalDialog</param>

        public static void ApplyLayerState(string helpKey)
        {
            // The dialog takes only the help key. The using block disposes it once ShowModalDialog
            // returns.
            using (var modalLayerSettings = new ApplyLayerStateModalDialog(helpKey))
            {
                // Each of the six property checkboxes is ticked before the form is shown, so the
                // user starts with every option selected and can clear any of them.
                modalLayerSettings.chkBxPlot.Checked = true;
                modalLayerSettings.chkBxLt.Checked = true;
                modalLayerSettings.chkBxClr.Checked = true;
                modalLayerSettings.chkBxLw.Checked = true;
                modalLayerSettings.chkBxTrans.Checked = true;
                modalLayerSettings.chkBxPlotStyle.Checked = true;
#pragma warning disable CS0619 
                // The dialog result is not read. Whatever applying a state involves happens inside
                // the form while it is open.
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, modalLayerSettings, false);
#pragma warning restore CS0619 
            }
        }

        /// <summary>
        /// Manage layers from another drawing
        /// </summary>
        /// <param name="helpKey">String</param>
        public static void LayerColorsManager(string helpKey, string importAllLayersCmd = @"DOTADDWISLAYERS ")
        {
            // IsRunning keeps a second modeless instance from opening while one is shown. A call
            // in that state does nothing.
            if (!LayerColorsManagerModelessDialog.IsRunning)
            {
                // The form is not wrapped in using because it stays open after ShowModelessDialog
                // returns. importAllLayersCmd is passed on as given; the default value ends in a
                // space.
                var modelessLayerSettings = new LayerColorsManagerModelessDialog(helpKey, importAllLayersCmd);
#pragma warning disable CS0619 
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, modelessLayerSettings, false);
#pragma warning restore CS0619 
            }
        }

        /// <summary>
        /// Inserts the layers from the referenced file. 
        /// Does not overwrite any layers. 
        /// </summary>
        /// <param name="sourceFileName">Path to the file being referenced.</param>
        /// <param name="layers">String array containing layer names or wildcard expressions.</param>
        public static void InsertLayersFromFile(string sourceFileName, string[] layers, bool showResult = false)
        {
            // The method works on the active drawing. sourceFileName names another DWG, which is
            // opened only as a side database and never as a document.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database destDb = doc.Database;

            // A document lock lets the clone write into the active drawing when the call does not
            // come from a command context. It is held for the whole read-and-clone sequence.
            using (doc.LockDocument())
            {
                // Database(false, true) creates an empty database without default objects or a
                // document. The using block disposes it and releases the file.
                using (Database sourceDb = new Database(false, true))
                {
                    // ReadDwgFile and WblockCloneObjects both run inside this try, so a read
                    // failure skips the clone and the count.
                    try
                    {
                        //Read the DWG into a side database
                        sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");
                        // objs collects the source layer ids to clone. If no name matches, it
                        // stays empty, nothing is copied and the count is 0.
                        ObjectIdCollection objs = new ObjectIdCollection();

                        // This transaction only reads the source layers and is never committed.
                        // Disposing it leaves the side database unchanged.
                        using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                        {

                            foreach (ObjectId layerId in (LayerTable)tr.GetObject(sourceDb.LayerTableId, OpenMode.ForRead))
                            {
                                // Every source layer is opened and tested against the patterns in
                                // order.
                                LayerTableRecord ltr = tr.GetObject(layerId, OpenMode.ForRead) as LayerTableRecord;

                                //Loop through the provided layer names, these can contain wildcard expressions.
                                foreach (string layerName in layers)
                                {
                                    // Only '*' works as a wildcard: Regex.Escape makes every other
                                    // character literal, and the escaped \* becomes .*. For
                                    // example, "C-*" becomes ^C-.*$, which matches C-ROAD and C-
                                    // but not XC-ROAD. Matching is case-sensitive, so "c-*" misses
                                    // C-ROAD.
                                    string regexMatch = "^" + Regex.Escape(layerName).Replace("\\*", ".*") + "$";

                                    if (Regex.IsMatch(ltr.Name, regexMatch)) 
                                    {
                                        //Add the layer to the list of layers to pass to the wblock function
                                        objs.Add(layerId);
                                        // break stops at the first matching pattern, so a layer
                                        // matched by several patterns is added once.
                                        break;
                                    }
                                }
                            }
                        }

                        // The mapping records the outcome for each source id. The count below uses
                        // it to tell cloned layers from those skipped because the name already
                        // existed.
                        IdMapping mapping = new IdMapping();

                        //Pass the list of layers to be inserted to the wblock of the main document.
                        //Existing layers are not overwritten.
                        sourceDb.WblockCloneObjects(objs,
                                                        destDb.LayerTableId,
                                                        mapping,
                                                        DuplicateRecordCloning.Ignore,
                                                        false);

                        //Command line result message
                        int count = 0;
                        // A layer counts only if IsCloned is set. With
                        // DuplicateRecordCloning.Ignore, a name already in the drawing is mapped
                        // but not cloned. For example, patterns matching five source layers, two
                        // of them already present, report 3 Layers added.
                        for (int i = 0; i < objs.Count; i++)
                        {
                            if (mapping[objs[i]].IsCloned)
                            {
                                count++;
                            }
                        }
                        // With showResult false, the method writes nothing, either on success or
                        // when the catch below runs.
                        if (showResult) { ed.WriteMessage("\n" + count.ToString() + " Layers added."); }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        
                        // Only Autodesk.AutoCAD.Runtime.Exception is caught here, for example one
                        // raised by ReadDwgFile. Other exception types pass up to the caller.
                        if (showResult) { ed.WriteMessage("\nError during copy: " + ex.Message); }
                    }
                }
            }                
        }

        /// <summary>
        /// Inserts the layer state from the referenced file. 
        /// Does not overwrite any layers. 
        /// </summary>
        /// <param name="sourceFileName">Path to the file being referenced.</param>
        /// <param name="layerStateName">String containing the name of the layer state object.</param>
        public static void InsertLayerStateFromFile(string sourceFileName, 
                                                    string layerStateName, 
                                                    LayerStateMasks masks = (LayerStateMasks)1512)
        {
            // See https://adndevblog.typepad.com/engineering_cad/2012/12/automate-your-plot-print-development-page-setups-plot-styles-and-layer-importing.html
            // for similar pieces to this code.
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            // Messages for a missing file, a failed import and the final result all go to this
            // editor.
            Editor ed = doc.Editor;
            // destDb receives the imported state and the dependent-layer updates.
            Database destDb = doc.Database;
            // All layer-state calls go through the destination drawing's LayerStateManager. The
            // side database only serves as the source for the import.
            LayerStateManager lsm = destDb.LayerStateManager;
            // lsOperation holds "updated" or "imported" for the final message. It is set only
            // after the source file has been read.
            string lsOperation = "";

            // The missing-file message is written, but the method goes on. ReadDwgFile then
            // throws, and the catch below reports that the state could not be applied and returns.
            if (!File.Exists(sourceFileName))
            {
                ed.WriteMessage("\nLayer state source file does not exist.");
            }

            //Read the DWG into a side database
            using (Database sourceDb = new Database(false, true))
            {
                try
                {
                    // The file is read into the side database before any change is made to the
                    // destination's layer states.
                    sourceDb.ReadDwgFile(sourceFileName, FileShare.Read, true, "");

                    // An existing state with the same name is deleted first so the import brings
                    // in the source version. Whether the name existed decides if the message says
                    // updated or imported.
                    if (lsm.GetLayerStateNames(true, false).Contains(layerStateName))
                    {
                        lsm.DeleteLayerState(layerStateName);
                        lsOperation = "updated";
                    }
                    else
                    {
                        lsOperation = "imported";
                    }

                    // The named state is read out of the side database into this drawing. A
                    // failure in reading, deleting or importing falls into the catch below.
                    lsm.ImportLayerStateFromDb(layerStateName, sourceDb);
                }
                catch
                {
                    // The catch takes every exception type and returns before any restore, so
                    // layer properties in the drawing are left as they were.
                    ed.WriteMessage("\n'" + layerStateName + "' could not be applied.");
                    return;
                }
            }

            // The restore runs after the side database is disposed, since the state now lives in
            // the destination drawing. ObjectId.Null and 0 are passed for the viewport and flags,
            // and masks selects which properties are restored.
            lsm.RestoreLayerState(layerStateName, ObjectId.Null, 0, masks);

            // Get the list of layers in the layer state
            ArrayList layerNames = lsm.GetLayerStateLayers(layerStateName, false);
            // Get the list of layers not in the layer state
            ArrayList viewports = lsm.GetLayerStateLayers(layerStateName, true);

            // Loop through the layer names and copy each one's properties to the matching dependent layers
            using (Transaction tr = destDb.TransactionManager.StartTransaction())
            {
                // Each state layer's properties are copied to every layer whose name ends with '|'
                // plus that name, the form used by xref-dependent layer names. For example, C-ROAD
                // updates Base|C-ROAD and Site|C-ROAD but not C-ROAD2, and the match is
                // case-sensitive.
                LayerTable lt = tr.GetObject(destDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                foreach(String layerName in layerNames)
                {
                    // The lt indexer needs every layer named in the state to exist in the drawing.
                    // The state layer is only read; the dependent layer is the one opened for
                    // write.
                    LayerTableRecord ltr = tr.GetObject(lt[layerName], OpenMode.ForRead) as LayerTableRecord; 
                    foreach(String viewportLayer in viewports)
                    {
                        if(viewportLayer.EndsWith("|" + layerName))
                        {
                            //Dependent layer, apply properties
                            LayerTableRecord vptLayer = tr.GetObject(lt[viewportLayer], OpenMode.ForWrite) as LayerTableRecord;

                            // Color, frozen, linetype, off, lineweight, plot style, transparency
                            // and plottable are copied. Every other property of the dependent
                            // layer keeps its value.
                            vptLayer.Color = ltr.Color;
                            vptLayer.IsFrozen = ltr.IsFrozen;
                            vptLayer.LinetypeObjectId = ltr.LinetypeObjectId;
                            vptLayer.IsOff = ltr.IsOff;
                            vptLayer.LineWeight = ltr.LineWeight;
                            try
                            {
                                // A failing plot-style assignment is swallowed so the transparency
                                // and plot flag after it are still copied.
                                vptLayer.PlotStyleName = ltr.PlotStyleName;
                            }
                            catch { }
                            vptLayer.Transparency = ltr.Transparency;
                            vptLayer.IsPlottable = ltr.IsPlottable;
                        }
                    }
                }
                // Committing makes the dependent-layer changes part of the drawing before the view
                // is regenerated and the state is saved again.
                tr.Commit();
            }
            
            // Regen
            if (Convert.ToInt16(AcApp.GetSystemVariable("TILEMODE")) == 1)
            {
                // TILEMODE 1 means model space is active, and regenerating the current view is
                // enough there.
                ed.Regen();
            }
            else
            {
                // In a layout, REGENALL is queued through SendStringToExecute. It runs after this
                // method returns and regenerates every viewport.
                doc.SendStringToExecute("REGENALL ", true, false, false);
            }


            // The state is deleted and then saved again from the drawing's current layers with the
            // same masks. The stored state therefore reflects what was restored, including the
            // dependent-layer copies, and ObjectId.Null is passed as the viewport.
            destDb.LayerStateManager.DeleteLayerState(layerStateName);
            destDb.LayerStateManager.SaveLayerState(layerStateName, masks, ObjectId.Null);
            // Example message: 'Plan' imported and applied. The same text says updated when a
            // state of that name existed before the import.
            ed.WriteMessage("\n'" + layerStateName + "' " + lsOperation + " and applied.");
        }
        /// <summary>
        /// Makes the layer in argument 'layerNm', the current layer. If the layer does not exists, and the file
        /// path in argument 'filePathIfMissingLayer' to a DWG file exists, the layer will be copied from the DWG file
        /// before being set as current layer
        /// </summary>
        /// <param name="layerNm"></param>
        /// <param name="filePathIfMissingLayer"></param>
        public static void SetCurrentLayer(string layerNm, string filePathIfMissingLayer)
        {
            // layerNm is looked up in this drawing first. The file is opened only when the layer
            // is absent.
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // The transaction is committed only on the path that reaches CLAYER. Each early return
            // disposes it uncommitted, leaving the drawing unchanged.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {

                // The table is opened for read and upgraded only when a layer has to be cloned in.
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;
                
                // Missing layer, try to import from DWG file
                if (!lt.Has(layerNm)) {
                    // File.Exists returns false for a null or empty path, so those inputs also end
                    // here. When the layer already exists, the path is never looked at and may be
                    // anything.
                    if (!System.IO.File.Exists(filePathIfMissingLayer))
                    {
                        ed.WriteMessage("\nLayer cannot be found.");
                        return;
                    }

                    // The side database has no document and is disposed by the using block, which
                    // releases the file after the clone.
                    using (Database sourceDb = new Database(false, true))
                    {
                        //Read the DWG into a side database
                        sourceDb.ReadDwgFile(filePathIfMissingLayer, FileShare.Read, true, "");

                        ObjectIdCollection objs = new ObjectIdCollection();

                        using (Transaction trSrc = sourceDb.TransactionManager.StartTransaction())
                        {
                            LayerTable srcLt = (LayerTable)trSrc.GetObject(sourceDb.LayerTableId, OpenMode.ForRead);
                            // The source file must also contain layerNm. Otherwise the same
                            // message is written and the method returns before anything is cloned.
                            if (!srcLt.Has(layerNm))
                            {
                                ed.WriteMessage("\nLayer cannot be found.");
                                return;
                            }
                            // Only the requested layer record is cloned. Objects that sit on that
                            // layer in the source file are not copied.
                            objs.Add(srcLt[layerNm]);
                        }

                        // The destination layer table is opened for write in the outer transaction
                        // before the record is cloned into it.
                        lt.UpgradeOpen();

                        IdMapping mapping = new IdMapping();

                        //Pass the list of layers to be inserted to the wblock of the main document.
                        //Existing layers are not overwritten.
                        sourceDb.WblockCloneObjects(objs, db.LayerTableId, mapping, DuplicateRecordCloning.Ignore, false);
                    }
                }

                // CLAYER is set by name, so the same call works for a layer that already existed
                // and for one just cloned in.
                AcApp.SetSystemVariable("CLAYER", layerNm);
                tr.Commit();
                
            }
            
        }
        /// <summary>
        /// Moves POLYLINE entities in model space onto layers named in their extended data. Each
        /// layer is created with a color taken from a CSV when the name is listed there, or the
        /// entity's current layer color otherwise, and unused layers are purged when anything
        /// moved.
        /// </summary>
        public static void AssignCDPBreaklineLayers()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            // units counts polylines whose layer actually changed. It also decides whether the
            // purge runs at the end.
            int units = 0;
            // The CSV is looked up in an en-US folder inside the folder that holds the running
            // assembly, whatever the drawing's location.
            string csvPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), @"en-US\AssignCDPBreaklineColors.csv");

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Only model space is scanned. Polylines in layouts or in block definitions keep
                // their layers.
                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForRead) as BlockTableRecord;
                LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                LinetypeTable ltt = tr.GetObject(db.LinetypeTableId, OpenMode.ForRead) as LinetypeTable;

                // Ids are tested by class DXF name before opening, so entities of other kinds are
                // never opened.
                foreach (ObjectId id in btr)
                {

                    // The exact name POLYLINE covers the older 2D and 3D polyline entities.
                    // Lightweight polylines have the DXF name LWPOLYLINE and are not matched.
                    if (id.ObjectClass.DxfName == "POLYLINE")
                    {
                        Autodesk.AutoCAD.DatabaseServices.Entity ent = tr.GetObject(id, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Entity;
                        // XData is null for an entity without extended data, and the null check
                        // skips such entities.
                        ResultBuffer buffer = ent.XData;

                        if (buffer != null)
                        {
                            // Every typed value in the buffer is examined: each is turned into
                            // text and split on ':'. Values without a Name part are passed over.
                            ResultBufferEnumerator iterator = buffer.GetEnumerator();
                            while (iterator.MoveNext())
                            {
                                TypedValue value = iterator.Current;

                                string[] xdataItem = value.Value.ToString().Split(new char[] { ':' });
                                // Only items whose text before the first ':' is exactly Name are
                                // used, and the text after it, trimmed, is the target layer. For
                                // example, "Name:EOP " gives layer EOP, and "Name:A:B" gives A
                                // because only the second part is read.
                                if (xdataItem[0] == "Name")
                                {
                                    // The current layer's color is the fallback. A name missing
                                    // from the CSV therefore gets a new layer with the color of
                                    // the layer the polyline is on now.
                                    LayerTableRecord ltr = tr.GetObject(lt[ent.Layer], OpenMode.ForRead) as LayerTableRecord;
                                    Color c = ltr.Color;

                                    // The CSV lookup uses the untrimmed name. A non-null result is
                                    // cast to short and used as an ACI color index.
                                    var colorCsv = Layers_Support.GetLayerColorFromCSV(csvPath, xdataItem[1]);
                                    if (colorCsv != null)
                                    {
                                        c = Color.FromColorIndex(ColorMethod.ByAci, (short)colorCsv);
                                    }

                                    // CreateLayer gets the trimmed name, the chosen color and a
                                    // 0.25 mm lineweight. It is called before the assignment
                                    // because setting Entity.Layer needs a layer of that name.
                                    Layers_Support.CreateLayer(xdataItem[1].Trim(), c, LineWeight.LineWeight025, null, null, true);

                                    // Only a polyline not already on the target layer is opened
                                    // for write and counted. One holding several Name items is
                                    // moved once per differing item, so the last one decides its
                                    // layer.
                                    if (ent.Layer != xdataItem[1].Trim()) { ent.UpgradeOpen();
                                    ent.Layer = xdataItem[1].Trim();
                                        units++; }
                                }
                            }
                        }
                    }
                }
                // The message is written just before Commit, which then keeps the reassignments it
                // reports.
                ed.WriteMessage("\n" + units.ToString() + " layer reassignments completed.");
                tr.Commit();
            }
            // Purging waits until the transaction is committed and is skipped entirely when no
            // polyline moved.
            if (units > 0) { Layers_Support.PurgeLayers(true); }
        }
    }
}

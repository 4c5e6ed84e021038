/*
 * Copies a Civil 3D assembly from one drawing into another, labels assemblies with their names,
 * bumps assembly label text sizes, and restores subassembly point, link and shape codes from .atc
 * files. Copying is split across two commands that share static fields. CopyAssembly records the
 * source database, name, location and code set style, then attaches the paste menu. Either
 * PasteAssembly overload then imports that assembly into the active drawing under a unique name
 * and detaches the menu. For code resets, Assemblies_Support first parses the .atc files into a
 * lookup, and the per-subassembly update runs behind the ResetSubCodes dialog.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Various methods dealing with Civil 3D Assemblys.
    /// </summary>
    public static class Assemblies
    {
        /// <summary>
        /// Name of the copied assembly in the source drawing. An empty string means nothing has
        /// been copied, and both paste overloads check for it.
        /// </summary>
        private static string AssNm = "";
        /// <summary>
        /// Database of the drawing the assembly was copied from. It is kept after that document
        /// stops being active so ImportAssembly can read from it during a later paste.
        /// </summary>
        private static Database SrcDb = null;
        /// <summary>
        /// Location of the copied assembly, handed to PasteAssemblyMenu.Attach. It is internal so
        /// the paste menu side can reach it.
        /// </summary>
        internal static Point3d OrigPt = Point3d.Origin;
        /// <summary>
        /// Code set style name of the copied assembly. It is reapplied after import only if the
        /// destination drawing has a style with the same name.
        /// </summary>
        private static string StyleNm = "";

        /// <summary>
        /// Identify an Assembly and copy it to be onto in another Drawing.
        /// </summary>
        public static void CopyAssembly()
        {
            Document curDoc = AcadApp.DocumentManager.MdiActiveDocument;
            // SrcDb is set before a valid assembly is known, so a cancelled selection still leaves
            // it pointing at this drawing. The later SrcDb and AssNm check therefore relies mostly
            // on AssNm.
            SrcDb = curDoc.Database;
            Editor ed = curDoc.Editor;
            ObjectId objId = ObjectId.Null;
            // A pickfirst selection made before the command is used in place of a prompt. More
            // than one object is rejected outright.
            PromptSelectionResult selResult = ed.SelectImplied();
            if (selResult.Status == PromptStatus.OK)
            {
                ObjectId[] imp_selection = selResult.Value.GetObjectIds();
                if (imp_selection.Length > 1)
                {
                    ed.WriteMessage("\nOnly 1 assembly can be copied.");
                    return;
                }
                else
                {
                    objId = imp_selection[0];
                    // Clears the pickfirst set so the selection does not stay highlighted or carry
                    // into the next command.
                    ed.SetImpliedSelection(new ObjectId[0]);
                }
            }
            else
            {
                // No usable pickfirst set, so the user is prompted for a single object filtered to
                // the Assembly type.
                objId = Acad.Doc_Support.SelectObject("\nSelect Assembly: ", "Not an Assembly.", new List<string> { "Assembly" }, false, true, true);
            }

            if (!objId.IsNull)
            {
                // Read-only transaction that is never committed. It only reads the three values
                // copied into the static fields, and disposing it aborts it.
                using (Transaction ts = SrcDb.TransactionManager.StartTransaction())
                {
                    Assembly ass = ts.GetObject(objId, OpenMode.ForRead) as Assembly;
                    if (ass == null)
                    {
                        ed.WriteMessage("\nNot an Assembly.");
                        return;
                    }
                    // These three statics are the whole state handed to the paste commands. A
                    // second copy overwrites the first.
                    AssNm = ass.Name;
                    OrigPt = ass.Location;
                    StyleNm = ass.CodeSetStyleName;
                }
            }
            else
            {
                return;
            }

            if (SrcDb != null && AssNm != "")
            {
                // Attaches the paste menu only after a named assembly was captured, so pasting is
                // available just once something has been copied.
                PasteAssemblyMenu.Attach(OrigPt);
            }
        }

        /// <summary>
        /// Paste the copied Assembly at a picked location.
        /// </summary>
        public static void PasteAssembly()
        {
            Document curDoc = AcadApp.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;
            Database destDb = curDoc.Database;
            Editor ed = curDoc.Editor;

            // Guards against pasting before any copy. The menu is detached here too, so a stale
            // paste entry does not remain.
            if (SrcDb == null || AssNm == "")
            {
                ed.WriteMessage("\nNo Assembly has been copied.");
                PasteAssemblyMenu.Detach();
                return;
            }

            string destNm = AssNm;
            using (Transaction ts = destDb.TransactionManager.StartTransaction())
            {
                AssemblyCollection assNames = civilDoc.AssemblyCollection;

                // A returned point equal to the world origin is treated as a cancel. Returning
                // leaves the transaction uncommitted, so nothing is changed.
                Point3d destPt = Acad.Doc_Support.PickPoint("\nPick location for Assembly:", true);
                if (destPt.Equals(Point3d.Origin))
                {
                    return;
                }
                // Repeats the name prompt until the name is free in the destination drawing. The
                // copied name is offered as the default each time.
                bool nmExists = true;
                while (nmExists)
                {
                    PromptStringOptions pso = new PromptStringOptions("\nEnter Assembly name: ");
                    pso.DefaultValue = AssNm;
                    pso.AllowSpaces = true;
                    PromptResult pr = ed.GetString(pso);
                    if (pr.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    else
                    {
                        destNm = pr.StringResult;
                        // An empty collection cannot contain the name, so the lookup is skipped
                        // and the loop ends.
                        if (assNames.Count > 0)
                        {
                            try
                            {
                                // Name lookup works by exception. If the indexer finds the name,
                                // the user is told it is taken and prompted again. If it throws,
                                // the name is treated as free.
                                Assembly tmpAss = assNames[destNm];
                                ed.WriteMessage("\nAssembly name already exists.");
                            }
                            catch
                            {
                                nmExists = false;
                            }
                        }
                        else
                        {
                            nmExists = false;
                        }
                    }
                }

                try
                {
                    // NOMUTT 1 suppresses command-line messages while ImportAssembly runs. The
                    // finally block sets it back to 0 on both success and failure.
                    AcadApp.SetSystemVariable("NOMUTT", 1);
                    ObjectId newAssId = assNames.ImportAssembly(destNm, SrcDb, AssNm, destPt);

                    // ImportAssembly brings the assembly across. The original code set style is
                    // then set on the new assembly only when the destination has a style of that
                    // name, so the import's own style stays otherwise.
                    if (civilDoc.Styles.CodeSetStyles.Contains(StyleNm))
                    {
                        (ts.GetObject(newAssId, OpenMode.ForWrite) as Assembly).CodeSetStyleName = StyleNm;
                    }
                }
                catch
                {
                    ed.WriteMessage("\nAssembly could not be copied.");
                }
                finally
                {
                    // The paste menu is detached whether the import succeeded or threw, so each
                    // copy supports one paste through the menu.
                    PasteAssemblyMenu.Detach();
                    AcadApp.SetSystemVariable("NOMUTT", 0);
                }
                // Committed even after the failure message, which keeps any partial changes made
                // inside the transaction.
                ts.Commit();
            }
        }

        /// <summary>
        /// Paste the copied Assembly at the given location.
        /// </summary>
        public static void PasteAssembly(Point3d origPt)
        {
            // Same flow as the parameterless overload, except that the insertion point comes from
            // the caller instead of a pick. There is no origin-as-cancel check, so the origin is a
            // valid target here.
            Document curDoc = AcadApp.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;
            Database destDb = curDoc.Database;
            Editor ed = curDoc.Editor;

            if (SrcDb == null || AssNm == "")
            {
                ed.WriteMessage("\nNo Assembly has been copied.");
                PasteAssemblyMenu.Detach();
                return;
            }

            string destNm = AssNm;
            using (Transaction ts = destDb.TransactionManager.StartTransaction())
            {
                AssemblyCollection assNames = civilDoc.AssemblyCollection;

                // Used as given with no prompt. Only the name prompt below can still cancel this
                // overload.
                Point3d destPt = origPt;
                bool nmExists = true;
                while (nmExists)
                {
                    PromptStringOptions pso = new PromptStringOptions("\nEnter Assembly name: ");
                    pso.DefaultValue = AssNm;
                    pso.AllowSpaces = true;
                    PromptResult pr = ed.GetString(pso);
                    if (pr.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    else
                    {
                        destNm = pr.StringResult;
                        if (assNames.Count > 0)
                        {
                            try
                            {
                                Assembly tmpAss = assNames[destNm];
                                ed.WriteMessage("\nAssembly name already exists.");
                            }
                            catch
                            {
                                nmExists = false;
                            }
                        }
                        else
                        {
                            nmExists = false;
                        }
                    }
                }

                try
                {
                    AcadApp.SetSystemVariable("NOMUTT", 1);
                    ObjectId newAssId = assNames.ImportAssembly(destNm, SrcDb, AssNm, destPt);

                    if (civilDoc.Styles.CodeSetStyles.Contains(StyleNm))
                    {
                        (ts.GetObject(newAssId, OpenMode.ForWrite) as Assembly).CodeSetStyleName = StyleNm;
                    }
                }
                catch
                {
                    ed.WriteMessage("\nAssembly could not be copied.");
                }
                finally
                {
                    PasteAssemblyMenu.Detach();
                    AcadApp.SetSystemVariable("NOMUTT", 0);
                }
                // Commits after the try/finally, as in the other overload, so a failed import
                // still ends with a commit.
                ts.Commit();
            }
        }

        /// <summary>
        /// Bumps the Link, Shape, and Marker components of any Assembly's label style by 0.1" in model space if within defaults
        /// </summary>
        public static void BumpAssemblyLabelSizes()
        {
            Document curDoc = AcadApp.DocumentManager.MdiActiveDocument;
            CivilDocument civilDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;
            Editor ed = curDoc.Editor;
            using (Transaction ts = curDoc.Database.TransactionManager.StartTransaction())
            {
                // The three general label style collections for links, markers and shapes each
                // hold a TextHeight expression that is rewritten below.
                LabelStyleCollection linkLabelStyles = civilDoc.Styles.LabelStyles.GeneralLinkLabelStyles;
                LabelStyleCollection markerLabelStyles = civilDoc.Styles.LabelStyles.GeneralMarkerLabelStyles;
                LabelStyleCollection shpLabelStyles = civilDoc.Styles.LabelStyles.GeneralShapeLabelStyles;

                // Expressions live on the style collection, not on individual styles, so one edit
                // covers every label style of that kind.
                ExpressionCollection linkLabelEx = linkLabelStyles.Expressions;
                ExpressionCollection markerLabelEx = markerLabelStyles.Expressions;
                ExpressionCollection shpLabelEx = shpLabelStyles.Expressions;

                double newLinkLblSize;
                double newMarkerLblSize;
                double newShpLblSize;
                try
                {
                    Expression ltylyr_size = linkLabelEx["TextHeight"];
                    string expr = ltylyr_size.ExpressionString;
                    // The current size is read from exactly the three characters before "/{Drawing
                    // Scale Conversion}". For example, "IF({Link Length}~0,0,0.3/{Drawing Scale
                    // Conversion})" yields "0.3". A missing marker gives pos -1, Substring throws,
                    // and the catch below reports it.
                    int pos = expr.IndexOf(@"/{Drawing Scale Conversion}");
                    double currSize = Convert.ToDouble(expr.Substring((pos - 3), 3));
                    // Sizes wrap around. A value of 1.0 or more resets to 0.1, otherwise 0.1 is
                    // added. For example, 0.3 becomes 0.4, which is written back with format
                    // "0.0".
                    if (currSize >= 1.0)
                    {
                        newLinkLblSize = 0.1;
                        // The link expression keeps the IF on {Link Length}, so zero-length links
                        // get a text height of 0. Marker and shape expressions below are plain
                        // divisions.
                        ltylyr_size.ExpressionString = "IF({Link Length}~0,0,0.1/{Drawing Scale Conversion})";
                    }
                    else
                    {
                        newLinkLblSize = currSize + 0.1;
                        ltylyr_size.ExpressionString = "IF({Link Length}~0,0," + newLinkLblSize.ToString("0.0") + "/{Drawing Scale Conversion})";
                    }
                }
                catch
                {
                    // Each of the three expressions is tried separately, so a failure on one does
                    // not stop the other two from being changed.
                    ed.WriteMessage("\n'Link label expression not present or has an unexpected format.");
                }
                try
                {
                    Expression mktyr_size = markerLabelEx["TextHeight"];
                    string expr = mktyr_size.ExpressionString;
                    int pos = expr.IndexOf(@"/{Drawing Scale Conversion}");
                    double currSize = Convert.ToDouble(expr.Substring((pos - 3), 3));
                    if (currSize >= 1.0)
                    {
                        newMarkerLblSize = 0.1;
                        // Same three-character parse and 0.1 to 1.0 wrap as the link expression,
                        // written back in parentheses without the IF.
                        mktyr_size.ExpressionString = "(0.1/{Drawing Scale Conversion})";
                    }
                    else
                    {
                        newMarkerLblSize = currSize + 0.1;
                        mktyr_size.ExpressionString = "(" + newMarkerLblSize.ToString("0.0") + "/{Drawing Scale Conversion})";
                    }
                }
                catch
                {
                    ed.WriteMessage("\n'Marker label expression not present or has an unexpected format.");
                }
                try
                {
                    Expression shplyr_size = shpLabelEx["TextHeight"];
                    string expr = shplyr_size.ExpressionString;
                    int pos = expr.IndexOf(@"/{Drawing Scale Conversion}");
                    double currSize = Convert.ToDouble(expr.Substring((pos - 3), 3));
                    if (currSize >= 1.0)
                    {
                        newShpLblSize = 0.1;
                        shplyr_size.ExpressionString = "(0.1/{Drawing Scale Conversion})";
                    }
                    else
                    {
                        newShpLblSize = currSize + 0.1;
                        shplyr_size.ExpressionString = "(" + newShpLblSize.ToString("0.0") + "/{Drawing Scale Conversion})";
                    }
                }
                catch
                {
                    ed.WriteMessage("\n'Shape label expression not present or has an unexpected format.");
                }

                // Regen redraws the labels with the new heights. Commit saves the changed
                // expression strings.
                ed.Regen();
                ts.Commit();
            }
        }

        /// <summary>
        /// Labels all Assemblies selected.
        /// The label is an MText object with the field = %<\AcObjProp Object(%<\_ObjId ############>%).Name>%.
        /// </summary>
        public static void LabelAssemblies()
        {
            Document curDoc = AcadApp.DocumentManager.MdiActiveDocument;
            Editor ed = curDoc.Editor;
            Database db = curDoc.Database;
            CivilDocument civilDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;

            // Text height for new labels is asked for first. Cancelling here ends the command
            // before any selection.
            PromptDoubleOptions pntDO = new PromptDoubleOptions("\nEnter text size: ");
            pntDO.DefaultValue = 1;
            PromptDoubleResult pntDR = ed.GetDouble(pntDO);
            if (pntDR.Status != PromptStatus.OK)
            {
                return;
            }
            double lblSize = pntDR.Value;

            ObjectIdCollection labelIds = new ObjectIdCollection();

            PromptKeywordOptions assPKO = new PromptKeywordOptions("\nAssembly selection: ");
            assPKO.Keywords.Add("All");
            assPKO.Keywords.Add("Individual");
            assPKO.Keywords.Default = "Individual";
            assPKO.AllowArbitraryInput = false;

            // A pickfirst set is used only if every object in it has DXF name AECC_ASSEMBLY. Any
            // other object sends the user to the All/Individual prompt.
            PromptSelectionResult impSel = ed.SelectImplied();
            bool onlyAss = true;
            if (impSel.Status == PromptStatus.OK)
            {
                foreach (ObjectId id in impSel.Value.GetObjectIds())
                {
                    if (id.ObjectClass.DxfName != "AECC_ASSEMBLY")
                    {
                        onlyAss = false;
                    }
                }
                // Checks the first id is not null before taking the pickfirst set as the
                // assemblies to label.
                if (onlyAss && !impSel.Value.GetObjectIds()[0].IsNull)
                {
                    foreach (ObjectId id in impSel.Value.GetObjectIds())
                    {
                        labelIds.Add(id);
                    }
                    ed.SetImpliedSelection(new ObjectId[0]);
                }
                else
                {
                    // Individual runs a filtered multi-select. All takes every assembly in the
                    // drawing's AssemblyCollection.
                    PromptResult assPR = ed.GetKeywords(assPKO);
                    if (assPR.Status != PromptStatus.OK)
                    {
                        return;
                    }
                    else
                    {
                        if (assPR.StringResult == "Individual")
                        {
                            labelIds = Acad.Doc_Support.SelectObjects("\nSelect Assemblies", "AECC_ASSEMBLY", false);
                        }
                        else
                        {
                            foreach (ObjectId id in civilDoc.AssemblyCollection)
                            {
                                labelIds.Add(id);
                            }
                        }
                    }
                }
            }
            else
            {
                PromptResult assPR = ed.GetKeywords(assPKO);
                if (assPR.Status != PromptStatus.OK)
                {
                    return;
                }
                else
                {
                    if (assPR.StringResult == "Individual")
                    {
                        labelIds = Acad.Doc_Support.SelectObjects("\nSelect Assemblies", "AECC_ASSEMBLY", false);
                    }
                    else
                    {
                        foreach (ObjectId id in civilDoc.AssemblyCollection)
                        {
                            labelIds.Add(id);
                        }
                    }
                }
            }

            // The document is locked before writing to model space, which AutoCAD requires when
            // the command runs without an automatic lock.
            using (DocumentLock docLock = curDoc.LockDocument())
            {
                using (Transaction ts = db.TransactionManager.StartTransaction())
                {
                    ObjectIdCollection labelsInDwg = new ObjectIdCollection();
                    BlockTable bt = ts.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord ms = ts.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                    // Collects every MText in model space once, so each assembly can be checked
                    // for an existing name label below.
                    foreach (ObjectId id in ms)
                    {
                        if (id.ObjectClass.IsDerivedFrom(RXObject.GetClass(typeof(MText))))
                        {
                            labelsInDwg.Add(id);
                        }
                    }

                    // Returning here leaves the transaction uncommitted. The layer is created only
                    // when at least one assembly is to be labelled.
                    if (labelIds.Count == 0)
                    {
                        return;
                    }

                    // All new labels go on layer ZZZ_Aname, created here with lineweight 0.25
                    // before any MText refers to it.
                    Acad.Layers_Support.CreateLayer("ZZZ_Aname", null, LineWeight.LineWeight025, null, null, true);
                    bool labelExists = false;

                    foreach (ObjectId id in labelIds)
                    {
                        labelExists = false;
                        // Each id is cast to Assembly, so the collection is assumed to hold only
                        // assemblies. The filters above ensure this.
                        Point3d assLoc = (ts.GetObject(id, OpenMode.ForRead) as Assembly).Location;

                        // Field code that shows the assembly's Name property. The object is
                        // referenced by OldIdPtr, the same value an existing label's field code
                        // would contain.
                        string aMatch = "%<\\AcObjProp Object(%<\\_ObjId " + id.OldIdPtr.ToString() + ">%).Name>%";
                        foreach (ObjectId labelId in labelsInDwg)
                        {
                            MText label = ts.GetObject(labelId, OpenMode.ForRead) as MText;
                            if (label.HasFields)
                            {
                                ObjectId fId = label.GetField();
                                string code = (ts.GetObject(fId, OpenMode.ForRead) as Field).GetFieldCode();
                                // A label counts as existing when its field code is a substring of
                                // the expected code. Each assembly therefore gets at most one name
                                // label from repeated runs.
                                if (aMatch.Contains(code))
                                {
                                    labelExists = true;
                                    break;
                                }
                            }
                        }
                        if (!labelExists)
                        {
                            // Create an Mtext object
                            MText mText = new MText();
                            // The label sits 6.5 drawing units above the assembly's insertion
                            // point, bottom-centred and annotative, with Z forced to 0.
                            mText.Location = new Point3d(assLoc.X, assLoc.Y + 6.5, 0);
                            mText.TextHeight = lblSize;
                            mText.Annotative = AnnotativeStates.True;
                            mText.Attachment = AttachmentPoint.BottomCenter;
                            mText.Layer = "ZZZ_Aname";
                            ms.AppendEntity(mText);
                            ts.AddNewlyCreatedDBObject(mText, true);

                            // The field is evaluated and attached only after the MText is appended
                            // to model space. It is then added to the transaction so it is saved
                            // with the text.
                            Field fld = new Field(aMatch);
                            fld.Evaluate();
                            mText.SetField(fld);
                            ts.AddNewlyCreatedDBObject(fld, true);
                        }
                    }

                    ts.Commit();
                }
            }
        }

        /// <summary>
        /// Resets Subassembly Codes back to their default as in the .atc files.
        /// </summary>
        public static void ResetSubassemblyCodes(List<string> atcFiles)
        {
            // The .atc defaults are parsed before any prompt, so every file is read even if the
            // user cancels.
            Dictionary<string, Dictionary<string, string>> defaultCodesForSubassemblies = Assemblies_Support.GetSubassemblyCodes(atcFiles);

            Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            ObjectIdCollection subassemblyIds = new ObjectIdCollection();
            PromptSelectionResult impSel = ed.SelectImplied();
            bool onlySub = true;
            // A pickfirst set is used only when every object is AECC_SUBASSEMBLY. If it holds
            // anything else, no ids are gathered and the empty check below ends the command.
            if (impSel.Status == PromptStatus.OK)
            {
                foreach (ObjectId id in impSel.Value.GetObjectIds())
                {
                    if (id.ObjectClass.DxfName != "AECC_SUBASSEMBLY")
                    {
                        onlySub = false;
                    }
                }
                if (onlySub && !impSel.Value.GetObjectIds()[0].IsNull)
                {
                    foreach (ObjectId id in impSel.Value.GetObjectIds())
                    {
                        subassemblyIds.Add(id);
                    }
                    ed.SetImpliedSelection(new ObjectId[0]);
                }
            }
            else
            {
                // No pickfirst set, so the user is prompted for subassemblies with a DXF-name
                // filter.
                subassemblyIds = Acad.Doc_Support.SelectObjects("\nSelect Subassemblies", "AECC_SUBASSEMBLY", false);
            }

            if (subassemblyIds.Count == 0)
            {
                return;
            }
            else
            {
                // Keyword prompt for which code kinds to restore, with All as the default and no
                // empty or arbitrary input.
                PromptKeywordOptions pko = new PromptKeywordOptions("\nRestore default: ");
                pko.Keywords.Add("Point codes");
                pko.Keywords.Add("Link codes");
                pko.Keywords.Add("Shape codes");
                pko.Keywords.Add("All");
                pko.Keywords.Default = "All";
                pko.AllowNone = false;
                pko.AllowArbitraryInput = false;

                PromptResult pr = ed.GetKeywords(pko);
                if (pr.Status != PromptStatus.OK)
                {
                    return;
                }
                else
                {
                    bool ptCodes = false;
                    bool lkCodes = false;
                    bool shpCodes = false;
                    // Maps the chosen keyword to the three flags passed to the dialog. Any result
                    // that matches no case ends the command without changes.
                    switch (pr.StringResult)
                    {
                        case "Point":
                            ptCodes = true;
                            break;
                        case "Link":
                            lkCodes = true;
                            break;
                        case "Shape":
                            shpCodes = true;
                            break;
                        case "All":
                            ptCodes = true;
                            lkCodes = true;
                            shpCodes = true;
                            break;
                        default:
                            return;
                    }

                    // The dialog receives the ids, the default-code lookup and the flags. It is
                    // shown modally against the AutoCAD main window and disposed afterwards.
                    using (ResetSubCodes resetDialog = new ResetSubCodes(subassemblyIds, defaultCodesForSubassemblies, ptCodes, lkCodes, shpCodes))
                    {
                        AcadApp.ShowModalDialog(AcadApp.MainWindow.Handle, resetDialog, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Helpers for the subassembly code reset: reading default codes from .atc XML and writing them
    /// back onto subassembly parameters.
    /// </summary>
    internal class Assemblies_Support
    {
        internal static Dictionary<string, Dictionary<string, string>> GetSubassemblyCodes(List<string> atcFiles)
        {
            Dictionary<string, Dictionary<string, string>> subassemblyCodes = new Dictionary<string, Dictionary<string, string>>();

            foreach (string atcFile in atcFiles)
            {
                // Each .atc file is read as streamed XML. Results merge into one dictionary keyed
                // by ItemName, and for the same item and code, a later file overwrites an earlier
                // one.
                using (XmlReader reader = XmlReader.Create(atcFile))
                {
                    string curItem = null;
                    while (reader.Read())
                    {
                        // MoveToContent skips whitespace, comments and similar nodes so the
                        // element checks below see only content.
                        reader.MoveToContent();

                        if (reader.IsStartElement())
                        {
                            string rdrN = reader.Name;
                            string rdrV = "";
                            // An ItemName element starts a new subassembly entry. Its text becomes
                            // the current key, so later code elements are filed under it until the
                            // next ItemName.
                            if (rdrN == "ItemName")
                            {
                                rdrV = reader.ReadElementContentAsString();
                                // An item already seen, for example in an earlier file, keeps its
                                // dictionary, and new codes are added or overwrite in it.
                                if (!subassemblyCodes.ContainsKey(rdrV))
                                {
                                    subassemblyCodes.Add(rdrV, new Dictionary<string, string>());
                                }
                                curItem = rdrV;
                            }
                            else if (rdrN.StartsWith("PTCode", StringComparison.OrdinalIgnoreCase) ||
                                rdrN.StartsWith("LKCode", StringComparison.OrdinalIgnoreCase) ||
                                rdrN.StartsWith("SPCode", StringComparison.OrdinalIgnoreCase))
                            {
                                rdrV = reader.ReadElementContentAsString();
                                // Code elements that appear before any ItemName have no item to
                                // belong to and are dropped. The element name, such as PTCode1, is
                                // used as the parameter key.
                                if (curItem != null)
                                {
                                    subassemblyCodes[curItem][rdrN] = rdrV;
                                }
                            }
                        }
                    }
                }
            }
            return subassemblyCodes;
        }

        internal static void ResetSubassemblyCodes(ObjectIdCollection subassemblyIds, Dictionary<string, Dictionary<string, string>> defaultCodes,
            bool ptCodes, bool lkCodes, bool shpCodes)
        {
            using (Transaction ts = AcadApp.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId subassemblyId in subassemblyIds)
                {
                    // Get the Subassembly and its properties.
                    Subassembly subAss = (ts.GetObject(subassemblyId, OpenMode.ForWrite) as Subassembly);
                    // The lookup key is the segment after the first dot of the generator's macro
                    // or class name, so "A.B" gives "B". A name with no dot leaves no second
                    // segment and the indexer throws.
                    string subName = subAss.GeometryGenerator.MacroOrClassName.Split('.')[1];
                    // Subassemblies whose name is not in the .atc data are left untouched.
                    if (defaultCodes.ContainsKey(subName))
                    {
                        Dictionary<string, string> subCodes = defaultCodes[subName];
                        var assParams = subAss.ParamsString;
                        // Walks the subassembly's string parameters by index and overwrites a
                        // value only when the key has the chosen prefix and appears in the .atc
                        // codes.
                        for (int index = 0; index < assParams.Count; index++)
                        {
                            var param = assParams[index];
                            string key = param.Key;
                            // The prefix test ignores case, but ContainsKey uses the dictionary's
                            // default exact comparer. So the parameter key must match the .atc
                            // element name exactly to be reset.
                            if (key.StartsWith("PTcode", StringComparison.OrdinalIgnoreCase) & ptCodes && subCodes.ContainsKey(key))
                            {
                                param.Value = subCodes[key];
                            }
                            else if (key.StartsWith("LKcode", StringComparison.OrdinalIgnoreCase) & lkCodes && subCodes.ContainsKey(key))
                            {
                                param.Value = subCodes[key];
                            }
                            else if (key.StartsWith("SPcode", StringComparison.OrdinalIgnoreCase) & shpCodes && subCodes.ContainsKey(key))
                            {
                                param.Value = subCodes[key];
                            }
                        }
                    }
                }
                ts.Commit();
            }
        }
    }
}

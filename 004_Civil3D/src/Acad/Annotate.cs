/*
 * Provides two AutoCAD commands and a dialog launcher for annotating drawings. The sheet-labelling
 * command gathers Sheet entities, either every one in model space or those the user picks. It adds
 * above each an annotative MText whose field shows that sheet's Name, skipping sheets an existing
 * field already labels. The viewport-rotation command runs from a layout and finds the topmost
 * viewport under a picked point. It collects text, MText, multileaders and block references there,
 * by picking or by type, and turns them to the negative of the viewport's twist angle. The private
 * keyword handler throws an exception that the rotation command catches to switch from picking to
 * its type dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

using Autodesk.Civil.DatabaseServices;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace DalnoLio.Acad
{
    public static class Annotate
    {
        /// <summary>
        /// Prompts for a text height, defaulting to 5, and then for All or Individual; the keyword
        /// prompt rejects other input, and cancelling either prompt ends the command before any
        /// transaction starts.
        /// </summary>
        [CommandMethod("cmd_LabelSectionSheets", CommandFlags.Modal)]
        //create a text label at the bottom edge of the sheet frame
        //switches on single or multiple sheet selection
        public static void LabelSectionSheets()
        {

            Document userDoc = Application.DocumentManager.MdiActiveDocument;
            Editor userEditor = userDoc.Editor;
            Database userDB = userDoc.Database;

            PromptDoubleOptions pdo = new PromptDoubleOptions("\nEnter text size: ");
            pdo.DefaultValue = 5;
            PromptDoubleResult pdr = userEditor.GetDouble(pdo);

            if (pdr.Status != PromptStatus.OK)
            {
                return;
            }

            double textSize = pdr.Value;

            PromptKeywordOptions pko = new PromptKeywordOptions("\nSheet selection: ");
            pko.Keywords.Add("All");
            pko.Keywords.Add("Individual");
            pko.Keywords.Default = "Individual";
            pko.AllowArbitraryInput = false;
            PromptResult pr = userEditor.GetKeywords(pko);

            if (pr.Status != PromptStatus.OK)
            {
                return;
            }

            ObjectIdCollection sheetIds = new ObjectIdCollection();

            using (Transaction userT = userDB.TransactionManager.StartTransaction())
            {
                // Every MText id in model space is gathered so each sheet can be checked for an
                // existing name label.
                ObjectIdCollection texts = new ObjectIdCollection();
                BlockTable userBT = userT.GetObject(userDB.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord userBTR = userT.GetObject(userBT[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                if (pr.StringResult == "Individual")
                {
                    // In Individual mode the ids come from the selection helper filtered to
                    // AECC_SHEET, so the model-space scan below only gathers MText.
                    sheetIds = Acad.Doc_Support.SelectObjects("\nSelect Sheets", "AECC_SHEET", false);
                }

                // A single pass over model space collects MText ids and, in All mode, every entity
                // derived from Sheet.
                foreach (ObjectId entId in userBTR)
                {
                    if (entId.ObjectClass.IsDerivedFrom(RXObject.GetClass(typeof(MText))))
                    {
                        texts.Add(entId);
                    }

                    //select all sheets
                    if (pr.StringResult == "All")
                    {
                        if (entId.ObjectClass.IsDerivedFrom(RXObject.GetClass(typeof(Sheet))))
                        {
                            sheetIds.Add(entId);
                        }
                    }
                }

                // With no sheets to label the command ends without adding anything.
                if (sheetIds.Count == 0)
                {
                    return;
                }

                Acad.Layers_Support.CreateLayer("ZZZ_Aname");

                bool nameExists = false;
                foreach (ObjectId sheetId in sheetIds)
                {
                    // Reset for each sheet so a label found for one sheet does not suppress the
                    // next.
                    nameExists = false;
                    Sheet mySheet = userT.GetObject(sheetId, OpenMode.ForRead) as Sheet;
                    Extents3d extents = mySheet.GeometricExtents;
                    Point3d maxPt = extents.MaxPoint;
                    Point3d minPt = extents.MinPoint;
                    // Anchor is centred horizontally on the sheet extents and half a text height
                    // above the top edge; e.g. extents X 0 to 400, top Y 280 and size 5 give (200,
                    // 282.5, 0).
                    Point3d labelPos = new Point3d((minPt.X + maxPt.X) / 2, maxPt.Y + (textSize / 2), 0);

                    // The field expression refers to the sheet by its in-memory object id and
                    // displays its Name property, so the label text comes from the sheet itself.
                    string fieldCode = "%<\\AcObjProp Object(%<\\_ObjId " + sheetId.OldIdPtr + ">%).Name>%";

                    // A sheet counts as already labelled when the first field of any collected
                    // MText has a code contained in this sheet's field code; MText without fields
                    // is ignored.
                    foreach (ObjectId textId in texts)
                    {
                        MText userMText = userT.GetObject(textId, OpenMode.ForRead) as MText;
                        if (userMText.HasFields == true)
                        {
                            ObjectId fieldId = userMText.GetField();
                            string fieldText = (userT.GetObject(fieldId, OpenMode.ForRead) as Field).GetFieldCode();
                            if (fieldCode.Contains(fieldText) == true)
                            {
                                nameExists = true;
                                break;
                            }
                        }
                    }

                    if (nameExists == false)
                    {
                        // Bottom-centre attachment puts the bottom of the text at the anchor, so
                        // the label sits just above the sheet, on the ZZZ_Aname layer created
                        // above.
                        MText tempText = new MText { Location = labelPos, TextHeight = textSize, Annotative = AnnotativeStates.True, Attachment = AttachmentPoint.BottomCenter, Layer = "ZZZ_Aname" };
                        // The MText is added to model space and to the transaction first; the
                        // field is then evaluated, attached, and registered with the transaction
                        // after SetField.
                        userBTR.AppendEntity(tempText);
                        userT.AddNewlyCreatedDBObject(tempText, true);
                        Field tempField = new Field(fieldCode);
                        tempField.Evaluate();
                        tempText.SetField(tempField);
                        userT.AddNewlyCreatedDBObject(tempField, true);
                    }
                }
                // Committing once after the loop keeps all new labels in one transaction.
                userT.Commit();
            }
        }

        //rotate objects to viewport
        [CommandMethod("cmd_RotateviewportAnno", CommandFlags.Modal)]
        public static void RotateToViewport()
        {
            Document userDoc = Application.DocumentManager.MdiActiveDocument;
            Editor userEditor = userDoc.Editor;
            Database userDB = userDoc.Database;

            // TILEMODE 1 means the Model tab is current; the command needs a layout because it
            // works from paper-space viewports.
            if (Convert.ToInt16(Application.GetSystemVariable("TILEMODE")) == 1)
            {
                Application.ShowAlertDialog("Command must be run from Layout.\nSwitch to Layout and try again.");
                return;
            }

            // Paper space is made active so the picked point is in layout coordinates, matching
            // the viewport centre and size used in the hit test below.
            userEditor.SwitchToPaperSpace();
            
            using (Transaction userT = userDB.TransactionManager.StartTransaction())
            {
                BlockTable userBT;
                userBT = userT.GetObject(userDB.BlockTableId, OpenMode.ForWrite) as BlockTable;

                BlockTableRecord userBTR = userT.GetObject(userBT[BlockTableRecord.PaperSpace], OpenMode.ForRead) as BlockTableRecord;

                // The draw-order table supplies the sort handles used to choose among overlapping
                // viewports.
                DrawOrderTable userDOT = userT.GetObject(userBTR.DrawOrderTableId, OpenMode.ForRead) as DrawOrderTable;
                LayoutManager lm = LayoutManager.Current;
                Layout layout = (Layout)userT.GetObject(lm.GetLayoutId(lm.CurrentLayout), OpenMode.ForRead);
                ObjectIdCollection vpIds = layout.GetViewports();

                //remove the paper space viewport
                vpIds.RemoveAt(0);

                // These collections stay index-aligned: each hit viewport's id and sort handle are
                // added at the same position, and only the second handle list is sorted later.
                ObjectIdCollection userOIdColl = new ObjectIdCollection();
                List <long> handleValues = new List<long>();
                List <long> handleValues2 = new List<long>();

                PromptPointOptions ppo = new PromptPointOptions("")
                {
                    Message = "\nPick point inside Viewport: "
                };

                bool vptPicked = false;

                // Picking repeats until the point falls strictly inside at least one viewport
                // rectangle; a cancelled or failed pick aborts the transaction and ends the
                // command.
                while (vptPicked == false)
                {
                    PromptPointResult ppr = userEditor.GetPoint(ppo);

                    if (ppr.Status != PromptStatus.OK)
                    {
                        vptPicked = true;
                        userT.Abort();

                        return;
                    }

                    Point3d ptPos = ppr.Value;
                    double x = ptPos.X;
                    double y = ptPos.Y;

                    foreach (ObjectId vptId in vpIds)
                    {
                        Viewport vpt;
                        vpt = userT.GetObject(vptId, OpenMode.ForRead) as Viewport;

                        Point3d vptPosition = vpt.CenterPoint;
                        double doubX = vptPosition.X;
                        double doubY = vptPosition.Y;
                        double width = vpt.Width;
                        double height = vpt.Height;

                        // Bounds from centre and size; e.g. centre (200, 150), width 100 and
                        // height 60 give X 150 to 250 and Y 120 to 180.
                        double minX = doubX - width / 2;
                        double maxX = doubX + width / 2;
                        double minY = doubY - height / 2;
                        double maxY = doubY + height / 2;

                        if (minX < ptPos.X && ptPos.X < maxX && minY < ptPos.Y && ptPos.Y < maxY)
                        {
                            userOIdColl.Add(vptId);
                            handleValues.Add(userDOT.GetSortHandle(vptId).Value);
                            handleValues2.Add(userDOT.GetSortHandle(vptId).Value);
                            vptPicked = true;
                        }
                    }
                }
                // The largest sort handle is taken as the top viewport, and its position in the
                // unsorted list finds the matching id; e.g. handles [42, 49] select the id at
                // index 1.
                handleValues2.Sort();
                ObjectId topVpt = userOIdColl[handleValues.IndexOf(handleValues2[handleValues2.Count - 1])];

                Viewport pickedViewPort = userT.GetObject(topVpt, OpenMode.ForRead) as Viewport;

                //store twist angle of the pickedviewport
                double ang = pickedViewPort.TwistAngle;
                // The viewport number is written to CVPORT later to make this viewport current
                // while working in model space.
                int vptNum = pickedViewPort.Number;

                Acad.Views_Support.CenterViewToEntity(topVpt);

                List<string> userChoices = new List<string>();
                ObjectIdCollection targetOIdColl = new ObjectIdCollection();

                // Only multileaders, MText, text and block references can be picked.
                TypedValue[] filterList = new TypedValue[1] { new TypedValue((int)DxfCode.Start, "MULTILEADER,MTEXT,TEXT,INSERT") };
                SelectionFilter filter = new SelectionFilter(filterList);
                PromptSelectionOptions optionsSelect = new PromptSelectionOptions
                {
                    AllowDuplicates = false
                };
                // Typing byType fires the keyword handler, whose exception leaves GetSelection and
                // lands in the catch block below.
                optionsSelect.Keywords.Add("byType");
                var keywords = optionsSelect.Keywords.GetDisplayString(true);
                optionsSelect.MessageForAdding = "\nAdd objects to selection or " + keywords;
                optionsSelect.MessageForRemoval = "\nRemove objects from selection or " + keywords;
                optionsSelect.KeywordInput += Pso_KeywordInput;
                PromptSelectionResult selRes = null;

                try
                {
                    // Selection runs in model space through the picked viewport, so picks are in
                    // model coordinates.
                    userEditor.SwitchToModelSpace();
                    Application.SetSystemVariable("CVPORT", vptNum);
                    selRes = userEditor.GetSelection(optionsSelect, filter);
                    if (selRes.Status == PromptStatus.OK)
                    {
                        foreach (ObjectId entId in selRes.Value.GetObjectIds())
                        {
                            targetOIdColl.Add(entId);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // An AutoCAD exception with ErrorStatus.OK is the signal from the keyword
                    // handler; it replaces picking with a dialog of object types.
                    if (ex is Autodesk.AutoCAD.Runtime.Exception)
                    {
                        if ((ex as Autodesk.AutoCAD.Runtime.Exception).ErrorStatus == ErrorStatus.OK)
                        {
                            List<object> Options = new List<object>();
                            Options.Add("Text");
                            Options.Add("MText");
                            Options.Add("Multileader");
                            Options.Add("Block Reference");

                            using (ListBoxModalDialog dlgChoices = new ListBoxModalDialog(Options, "Rotate Annotation Objects", "Select object types", true))
                            {
                                // Cancelling the type dialog aborts the transaction and ends the
                                // command.
                                if (Application.ShowModalDialog(Application.MainWindow.Handle, dlgChoices, false) != DialogResult.OK)
                                {
                                    userT.Abort();
                                    return;
                                }

                                foreach (string choice in dlgChoices.Selection)
                                {
                                    userChoices.Add(choice);
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                optionsSelect.KeywordInput -= Pso_KeywordInput;

                // By-type mode collects every object of the chosen types that crosses the
                // viewport's area in model space.
                if (userChoices.Count > 0)
                {
                    Extents3d ext = pickedViewPort.GeometricExtents;
                    Point3d center = pickedViewPort.CenterPoint;
                    Vector3d viewDir = pickedViewPort.ViewDirection;
                    Point2d ViewCenter = pickedViewPort.ViewCenter;
                    Point3d ViewTarget = pickedViewPort.ViewTarget;
                    double height = pickedViewPort.ViewHeight;

                    // mat maps the view's display coordinates to world: plane to world for the
                    // view direction, shifted to the view target, then turned back by the twist
                    // angle about the target.
                    Matrix3d mat = Matrix3d.PlaneToWorld(viewDir);
                    mat = mat.PreMultiplyBy(Matrix3d.Displacement(ViewTarget - Point3d.Origin));
                    mat = mat.PreMultiplyBy(Matrix3d.Rotation(-ang, viewDir, ViewTarget));

                    // mat2 first maps display coordinates to paper space by moving the view centre
                    // to the viewport centre and scaling by paper height over view height;
                    // inverting it and applying mat gives paper space to model space.
                    Matrix3d mat2 = Matrix3d.Displacement(center - new Point3d(ViewCenter.X, ViewCenter.Y, 0));
                    mat2 = mat2.PreMultiplyBy(Matrix3d.Scaling(pickedViewPort.Height / height, center));

                    mat2 = mat2.Inverse();
                    mat2 = mat2.PreMultiplyBy(mat);

                    // The viewport's paper-space extents corners, mapped into model space, become
                    // the corners of the crossing window.
                    Point3d min = ext.MinPoint.TransformBy(mat2);
                    Point3d max = ext.MaxPoint.TransformBy(mat2);

                    userEditor.SwitchToModelSpace();
                    Application.SetSystemVariable("CVPORT", vptNum);

                    string displayString = "";

                    // Builds the type list with a leading comma; e.g. choices Text and Block
                    // Reference give ",Text,Block Reference", which becomes ",TEXT,INSERT" after
                    // the replace and upper-casing.
                    foreach (string txt in userChoices)
                    {
                        displayString += "," + txt;
                    }

                    string obj = displayString.Replace("Block Reference", "INSERT");
                    obj = obj.ToUpper();

                    filterList = new TypedValue[1] { new TypedValue((int)DxfCode.Start, obj) };
                    filter = new SelectionFilter(filterList);
                    PromptSelectionResult selResults = userEditor.SelectCrossingWindow(min, max, filter);

                    SelectionSet selectResult = selResults.Value;

                    // A null selection set means nothing matched, so the command ends with a
                    // message.
                    if (selectResult == null)
                    {
                        userEditor.WriteMessage("\nThere are no objects to rotate.");
                        return;
                    }

                    foreach (ObjectId entId in selectResult.GetObjectIds())
                    {

                        targetOIdColl.Add(entId);
                    }
                }

                // Back in paper space before the objects are changed.
                userEditor.SwitchToPaperSpace();

                // Each target is checked against every annotation scale in the drawing: scales
                // other than the viewport's are removed from it, and only the viewport's own scale
                // leads to rotation, so an object without that scale is not rotated.
                ObjectContextCollection annotationScales = userDB.ObjectContextManager.GetContextCollection("ACDB_ANNOTATIONSCALES");
                ObjectContext ac = pickedViewPort.AnnotationScale;
                int objectsRotated = 0;

                foreach (ObjectContext item in annotationScales)
                {
                    foreach (ObjectId entId in targetOIdColl)
                    {
                        DBObject obj = userT.GetObject(entId, OpenMode.ForWrite);
                        if (obj.HasContext(item))
                        {
                            if (item.Name != ac.Name)
                            {
                                obj.RemoveContext(item);
                            }
                            else
                            {
                                switch (entId.ObjectClass.DxfName)
                                {
                                    case "MTEXT":
                                        MText mtext = (MText)obj;

                                        // Text-like objects are set to the negative twist angle
                                        // and counted when the value actually changes.
                                        if (mtext.Rotation != -ang)
                                        {
                                            mtext.Rotation = -ang;
                                            objectsRotated += 1;
                                        }
                                        mtext.Dispose();
                                        break;

                                    case "TEXT":
                                        DBText dbtext = (DBText)obj;

                                        if (dbtext.Rotation != -ang)
                                        {
                                            dbtext.Rotation = -ang;
                                            objectsRotated += 1;
                                        }
                                        dbtext.Dispose();
                                        break;

                                    case "MULTILEADER":
                                        MLeader mLeader = (MLeader)obj;

                                        if (mLeader.ContentType == ContentType.MTextContent)
                                        {
                                            // The leader's MText is rotated as a separate object
                                            // and then assigned back through the MText property.
                                            MText mtxt = mLeader.MText;
                                            if (mtxt.Rotation != -ang)
                                            {
                                                mtxt.Rotation = -ang;
                                                objectsRotated += 1;
                                            }
                                            mLeader.MText = mtxt;
                                            objectsRotated += 1;
                                            mtxt.Dispose();
                                        }
                                        else if (mLeader.ContentType == ContentType.BlockContent)
                                        {
                                            // For block content the target is compared with the
                                            // first leader's dogleg direction; a dogleg pointing
                                            // left (negative X) is flipped by pi so both sides
                                            // measure alike.
                                            ArrayList indexes = mLeader.GetLeaderIndexes();
                                            Vector3d dogleg = mLeader.GetDogleg(Convert.ToInt32(indexes[0]));
                                            Vector3d dg;
                                            dg = new Vector3d();

                                            if (dogleg.X < 0)
                                            {
                                                dg = dogleg.RotateBy(Math.PI, Vector3d.ZAxis);
                                            }
                                            else
                                            {
                                                dg = dogleg;
                                            }

                                            // Target angle measured on the XY plane in the range 0
                                            // to 2 pi; e.g. ang = pi/6 gives about 5.76 rad, and
                                            // with a dogleg along +X (angle 0) theta is about
                                            // 5.76.
                                            Vector3d vector = new Vector3d(new Plane(), new Vector2d((float)Math.Cos(-ang), (float)Math.Sin(-ang)));
                                            double rotationAngle = vector.AngleOnPlane(new Plane());
                                            double mleaderAngle = dg.AngleOnPlane(new Plane());

                                            double theta = rotationAngle - mleaderAngle;

                                            // Differences under 0.001 rad are treated as already
                                            // aligned.
                                            if (Math.Abs(theta) > 0.001)
                                            {
                                                Matrix3d ucsM = userEditor.CurrentUserCoordinateSystem;
                                                CoordinateSystem3d ucs = ucsM.CoordinateSystem3d;

                                                // The leader index might not start at 0
                                                Point3dCollection fvc = new Point3dCollection();
                                                // First vertices of every leader line are saved so
                                                // the arrowhead points can be put back after the
                                                // rotation moves them.
                                                foreach (int i in mLeader.GetLeaderIndexes())
                                                {
                                                    foreach (int l in mLeader.GetLeaderLineIndexes(i))
                                                    {
                                                        fvc.Add(mLeader.GetFirstVertex(l));
                                                    }
                                                }

                                                // Rotates the whole multileader about its block
                                                // position around the UCS Z axis.
                                                mLeader.TransformBy(Matrix3d.Rotation(theta, ucs.Zaxis, mLeader.BlockPosition));
                                                DBObjectCollection obColl = new DBObjectCollection();
                                                // Exploding into a throwaway collection exposes the
                                                // block reference so its resulting rotation can be
                                                // checked; if it still differs from the target by
                                                // more than 0.001 rad, a further half turn is
                                                // applied.
                                                mLeader.Explode(obColl);

                                                foreach (DBObject ent in obColl)
                                                {
                                                    if (ent.GetType() == typeof(BlockReference))
                                                    {
                                                        if (Math.Abs(((BlockReference)ent).Rotation - rotationAngle) > 0.001)
                                                        {
                                                            mLeader.TransformBy(Matrix3d.Rotation(Math.PI, ucs.Zaxis, mLeader.BlockPosition));
                                                        }
                                                        break;
                                                    }
                                                }

                                                foreach (int i in mLeader.GetLeaderIndexes())
                                                {
                                                    foreach (int l in mLeader.GetLeaderLineIndexes(i))
                                                    {
                                                        // Set the first vertex back to its original position
                                                        mLeader.SetFirstVertex(l, fvc[l]);

                                                    }
                                                }
                                                mLeader.MoveMLeader(new Vector3d(0.01, 0.01, 0.01), MoveType.MoveAllExceptArrowHeaderPoints);
                                                objectsRotated += 1;
                                            }
                                        }
                                        break;


                                    case "INSERT":
                                        BlockReference br = (BlockReference)obj;
                                        // Rotation needed to reach the target; e.g. ang 0.5 with a
                                        // current rotation of 0.2 gives -0.7, applied about the
                                        // insertion point around the block's normal.
                                        double angRotate = -ang - br.Rotation;

                                        if (br.Rotation != -ang)
                                        {
                                            br.TransformBy(Matrix3d.Rotation(angRotate, br.Normal, br.Position));
                                            objectsRotated += 1;
                                        }

                                        break;
                                }
                            }
                        }
                    }
                }
                // Commit applies every rotation and removed scale together; the message reports
                // the running counter.
                userT.Commit();
                userEditor.WriteMessage("\n" + objectsRotated + " objects rotated."); ;
            }
        }

        //call dialog to set text style, size, and width factor
        public static void SetTextStyle(Dictionary<string, List<double>> textStyles, string textStylesSourceFile, string helpKey)
        {
            // IsRunning keeps a second modeless dialog from opening while one is shown.
            if (SetTextStyleModelessDialog.IsRunning == false)
            {
                Acad.SetTextStyleModelessDialog myDialog = new Acad.SetTextStyleModelessDialog(textStyles, textStylesSourceFile, helpKey);
                Application.ShowModelessDialog(Application.MainWindow.Handle, myDialog, false);
            }
        }

        /// <summary>
        /// Turns any keyword typed at the selection prompt into an exception with ErrorStatus.OK
        /// carrying the keyword, which RotateToViewport catches to switch to type selection.
        /// </summary>
        private static void Pso_KeywordInput(object sender, SelectionTextInputEventArgs e)
        {
            throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.OK, e.Input);
        }
    }
}

/*
 * Lets the user drag one end of a Civil 3D pipe inside a profile view, then applies the new end
 * point and, optionally, moves the attached structure. PVTool finds the pipe from the pickfirst
 * set or a prompt and runs PipeJig through Editor.Drag. On every cursor sample the jig rewrites
 * the pipe's end point and the attached structure's position and rotation, while PVTool handles
 * the Grade and Unlock Grade keywords between drags. After the drag, PVTool converts the final
 * profile-view point to a plan position and elevation again, applies it, asks about the structure
 * and reconnects the structures, all inside one transaction. PipePointConverter turns profile-view
 * drawing points into model points for both parts, and ElevationatDistGrade derives elevations
 * from a percent grade.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

namespace DRATENIA
{
    /// <summary>
    /// Static command logic plus the nested jig; the only public entry is ProfileViewTool, and
    /// PipePointConverter is shared with the jig.
    /// </summary>
    public class PipeUtils
    {
        /// <summary>
        /// Public entry that forwards to PVTool.
        /// </summary>
        public static void ProfileViewTool()
        {
            PVTool();
        }

        /// <summary>
        /// Runs the whole command: locate the profile view part, drag with the jig, then apply the
        /// result. Only the Commit at the end keeps anything. The other exits abort or dispose
        /// trans2, which discards the edits the jig made to the opened pipe and structures.
        /// </summary>
        private static void PVTool()
        {
            //document and database
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            //Part 1:
            //search selection for a pipe in a profile view to set as objectId
            //if unsuccessfull user inputs pipe

            //pre-defining values for ObjectId and PVPoint
            ObjectId pipeId = default;
            Point3d pvPoint = default;

            //start transaction
            //search selection for Profile view
            SelectionSet selection = ed.SelectImplied().Value;
            // SelectImplied reads the pickfirst set; the null check covers the case where nothing
            // was preselected, which goes straight to the prompt.
            if (selection != null)
            {
                foreach (SelectedObject selectedObject in selection)
                {
                    // Each selected object gets its own short transaction. The two casts throw
                    // unless the object is a profile view part whose model part is a Pipe, and the
                    // catch aborts and moves on to the next object.
                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {
                        try
                        {
                            ProfileViewPart pvpart = (ProfileViewPart)trans.GetObject(selectedObject.ObjectId, OpenMode.ForRead);
                            Pipe pipe = (Pipe)trans.GetObject(pvpart.ModelPartId, OpenMode.ForRead);

                            // The first match stores the profile view part's id, not the pipe's,
                            // because Part 2 reopens it as a ProfileViewPart and reaches the pipe
                            // through ModelPartId.
                            pipeId = selectedObject.ObjectId;
                            trans.Commit();
                            break;
                        }
                        catch (System.Exception)
                        {
                            trans.Abort();
                            continue;
                        }
                    }
                }
            }

            //user input Pipe
            if (pipeId.Equals(default(ObjectId)))
            {
                //declare prompt entity options
                PromptEntityOptions pipeOptions = new PromptEntityOptions("\nSelect a Pipe in a Profile View");
                pipeOptions.SetRejectMessage("\nNot a Profile View Part");
                // With exact match set to true, only ProfileViewPart itself is accepted; the model
                // part behind it is not checked at this point.
                pipeOptions.AddAllowedClass(typeof(ProfileViewPart), true);

                //get results
                PromptEntityResult pipeResult = ed.GetEntity(pipeOptions);

                //check if prompt status was canceled
                if (pipeResult.Status != PromptStatus.OK)
                {
                    return;
                }

                // The picked point is in profile view drawing coordinates and is kept so Part 2
                // can decide which end was clicked. Only this path sets it, so after a
                // preselection pvPoint stays at its default and the jig starts on the pipe's end
                // point.
                pvPoint = pipeResult.PickedPoint;

                //get object id
                pipeId = pipeResult.ObjectId;
            }

            //Part 2:
            bool invert = true;
            // invert starts true, so the dragged point is read as the pipe's invert; inlet false
            // means the end point is moved unless the click lands nearer the start.
            bool inlet = false;

            //start transaction
            using (Transaction trans2 = db.TransactionManager.StartTransaction())
            {
                try
                {
                    //(re)open profile view part and pipe
                    ProfileViewPart pvPart = (ProfileViewPart)trans2.GetObject(pipeId, OpenMode.ForRead);
                    CivilDocument civildoc = CivilApplication.ActiveDocument;
                    // The pipe and both structures are opened ForWrite because the jig changes
                    // them live during the drag; the same objects are then finalized below.
                    Pipe pipe = (Pipe)trans2.GetObject(pvPart.ModelPartId, OpenMode.ForWrite);

                    //declare Jig variables
                    Point3d thePoint = pvPoint;
                    if (!thePoint.Equals(default(Point3d)))
                    {
                        //check for start or end inlet
                        Point3d modelpoint = PipePointConverter(pipe, pvPoint);
                        // Converted to model space, the click picks the nearer end. Example:
                        // distances of 3.0 to StartPoint and 7.5 to EndPoint make the start the
                        // edited end (inlet true).
                        if (modelpoint.DistanceTo(pipe.StartPoint) < modelpoint.DistanceTo(pipe.EndPoint)) inlet = true;
                    }

                    //get structure and move data
                    Structure startStructure = null;
                    ProfileViewPart startStructureProfilePart = null;

                    Point3d startOrigin = new Point3d();
                    double startRot = 0;

                    // Position and rotation are captured before the jig runs. The No answer below
                    // restores them, and the Yes answer applies the displacement from this
                    // original spot.
                    if (pipe.StartStructureId != ObjectId.Null)
                    {
                        startStructure = (Structure)trans2.GetObject(pipe.StartStructureId, OpenMode.ForWrite);
                        startOrigin = startStructure.Position;
                        startRot = startStructure.Rotation;

                        if (startStructure.ProfileViewPartId != ObjectId.Null) startStructureProfilePart = (ProfileViewPart)trans2.GetObject(startStructure.ProfileViewPartId, OpenMode.ForWrite);
                    }

                    Structure endStructure = null;
                    ProfileViewPart endStructureProfilePart = null;

                    Point3d endOrigin = new Point3d();
                    double endRot = 0;

                    if (pipe.EndStructureId != ObjectId.Null)
                    {
                        endStructure = (Structure)trans2.GetObject(pipe.EndStructureId, OpenMode.ForWrite);
                        endOrigin = endStructure.Position;
                        endRot = endStructure.Rotation;

                        if (endStructure.ProfileViewPartId != ObjectId.Null) endStructureProfilePart = (ProfileViewPart)trans2.GetObject(endStructure.ProfileViewPartId, OpenMode.ForWrite);
                    }

                    //original pipe end points
                    Point3d originalStart = pipe.StartPoint;
                    // The originals are needed later because the jig will already have moved
                    // pipe.StartPoint or EndPoint. The jig is built next with the origin as its
                    // last sampled point, the inlet choice and invert true, and its Grade starts
                    // as NaN (unlocked).
                    Point3d originalEnd = pipe.EndPoint;

                    //declare pipe jig
                    var pipeJig = new PipeJig(pipe, pvPart, new Point3d(), inlet, true, startStructure, startStructureProfilePart, endStructure, endStructureProfilePart);

                    //alter pipe on jig
                    PromptPointResult dragPrompt;
                    // Drag repeats until it returns something other than a keyword. Start, End,
                    // Invert and Crown are handled inside the jig's Sampler, which flips its flags
                    // and resets the geometry. This loop acts only on Grade and Unlock Grade, then
                    // drags again with the jig's state kept.
                    while (true)
                    {
                        dragPrompt = ed.Drag(pipeJig) as PromptPointResult;

                        //check if user entered grade
                        if (dragPrompt.Status == PromptStatus.Keyword)
                        {
                            if (dragPrompt.StringResult == "Grade")
                            {
                                //ask for grade
                                PromptDoubleOptions gradePromptOpts = new PromptDoubleOptions("\nEnter Grade from Start to End Point in % Format:");

                                //set default value to current slope of pipe
                                if (pipeJig.Grade.Equals(double.NaN))
                                {
                                    // With no grade locked, the default is the pipe's Slope times
                                    // 100 (0.015 becomes 1.5%), negated when the flow direction
                                    // method is EndToStart; otherwise the locked grade is offered
                                    // again. The Equals test works because double.Equals, unlike
                                    // ==, treats NaN as equal to NaN.
                                    gradePromptOpts.DefaultValue = pipe.Slope * 100;
                                    if (pipe.FlowDirectionMethod.Equals(FlowDirectionMethodType.EndToStart)) gradePromptOpts.DefaultValue = -gradePromptOpts.DefaultValue;
                                }
                                else gradePromptOpts.DefaultValue = pipeJig.Grade;

                                gradePromptOpts.AllowNegative = true;
                                // Any status other than OK leaves Grade as it was, and the loop
                                // drags again.
                                PromptDoubleResult gradePromptResult = ed.GetDouble(gradePromptOpts);

                                //check status has not been canceled
                                if (gradePromptResult.Status == PromptStatus.OK)
                                {
                                    //iterate values
                                    pipeJig.Grade = gradePromptResult.Value;
                                }
                            }
                            else if (dragPrompt.StringResult == "Unlock Grade")
                            {
                                //remove grade control from pipeJig
                                pipeJig.Grade = Double.NaN;
                            }
                        }
                        else break;
                    }

                    //pipe jig ending
                    if (dragPrompt.Status != PromptStatus.OK)
                    {
                        // Cancel or any other non-point result ends the command; aborting rolls
                        // back the jig's live edits to the pipe and structures.
                        trans2.Abort();
                        return;
                    }

                    //establish boolean values for start and invert controls in pipeJig
                    inlet = pipeJig.Start;
                    // Read the flags back, since the Start/End and Invert/Crown keywords may have
                    // changed them during the drag.
                    invert = pipeJig.Invert;

                    //get all profile views
                    bool validelev = false;
                    ProfileView view = null;

                    double station = double.NaN;
                    double offset = double.NaN;

                    double x = double.NaN;
                    double y = double.NaN;

                    // Finds the profile view under the final drag point, repeating PPConverter's
                    // logic inline so that station, elevation and plan x,y stay available here.
                    // The bounds test is a quick box check. FindStationAndElevationAtXY then
                    // returns the station and the elevation (stored in offset), and the station
                    // must lie within the view's range. Exceptions for points outside a view's
                    // graph are swallowed so the next view is tried.
                    foreach (ObjectId pipePvId in pipe.GetProfileViewsDisplayingMe())
                    {
                        view = (ProfileView)trans2.GetObject(pipePvId, OpenMode.ForRead);

                        try
                        {

                            if (view.Bounds.Value.MaxPoint.X >= dragPrompt.Value.X && view.Bounds.Value.MinPoint.X <= dragPrompt.Value.X && view.Bounds.Value.MaxPoint.Y >= dragPrompt.Value.Y && view.Bounds.Value.MinPoint.Y <= dragPrompt.Value.Y)
                            {
                                view.FindStationAndElevationAtXY(dragPrompt.Value.X, dragPrompt.Value.Y, ref station, ref offset);

                                if (view.StationStart <= station && view.StationEnd >= station)
                                {
                                    //get correlation factor from y value
                                    Alignment alignment = (Alignment)trans2.GetObject(view.AlignmentId, OpenMode.ForRead);
                                    // PointLocation at zero offset gives the plan coordinates of
                                    // that station on the view's alignment, which become the new
                                    // end's X and Y.
                                    alignment.PointLocation(station, 0, ref x, ref y);

                                    validelev = true;
                                    break;
                                }

                            }
                        }
                        catch (Autodesk.Civil.PointNotOnEntityException)
                        {
                            //no op
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception)
                        {
                            //no op
                        }
                    }

                    //check view != null
                    if (!validelev || view == null)
                    {
                        // No view accepted the point; disposing the uncommitted transaction
                        // discards the jig's changes.
                        ed.WriteMessage("\nError: Point not on Profile View");
                        trans2.Dispose();
                        return;
                    }

                    //calculate correlation
                    if (pipeJig.Grade.Equals(double.NaN))
                    {
                        // Without a grade lock, the picked elevation is shifted by half the pipe's
                        // inner diameter: up when it was read as the invert, down when read as the
                        // crown. Example: a 300 mm pipe with invert set adds 0.15.
                        offset += PipeJig.GetPipeCorrFactor(pipe, invert);
                    }
                    else
                    {
                        // With a grade lock, the elevation is recomputed from the pipe's current
                        // end point over the plan distance to the picked location. For the start,
                        // the grade is negated because it is entered from start to end. Example:
                        // 2% over 50 units puts the start 1.0 below the end point's Z.
                        if (inlet)
                        {
                            offset = ElevationatDistGrade(pipe.EndPoint, new Point3d(x, y, offset), -pipeJig.Grade);
                        }
                        else
                        {
                            offset = ElevationatDistGrade(pipe.EndPoint, new Point3d(x, y, offset), pipeJig.Grade);
                        }
                    }

                    //adjust pipe, ask for structure moves

                    if (inlet)
                    {
                        // The displacement takes the original start exactly to (x, y, offset), so
                        // StartPoint becomes the picked point; the same matrix moves the structure
                        // by the identical offset.
                        Matrix3d displacementMatrix = Matrix3d.Displacement(new Vector3d(x - originalStart.X, y - originalStart.Y, offset - originalStart.Z));
                        pipe.StartPoint = originalStart.TransformBy(displacementMatrix);

                        if (startStructure != null)
                        {
                            PromptKeywordOptions moveStart = new PromptKeywordOptions("\nWould you like to move structure " + startStructure.Name + " ?");
                            moveStart.Keywords.Add("Yes");
                            moveStart.Keywords.Add("No");
                            moveStart.Keywords.Default = "Yes";

                            PromptResult userStructResp = ed.GetKeywords(moveStart);
                            // Enter takes the default Yes; any other result puts the structure
                            // back where it was before the drag.
                            if (userStructResp.StringResult == "Yes")
                            {
                                startStructure.Position = startOrigin.TransformBy(displacementMatrix);
                                // Rotation changes by the change in the pipe's plan angle
                                // (Line.Angle, measured in XY) with the end point held fixed.
                                // Example: a pipe turning from 0.20 to 0.35 rad raises a rotation
                                // of 1.00 to 1.15.
                                startStructure.Rotation = startRot + new Line(originalStart.TransformBy(displacementMatrix), originalEnd).Angle - new Line(originalStart, originalEnd).Angle;

                                //reset start connection
                                startStructure.ConnectToPipe(pipe.ObjectId, ConnectorPositionType.Start);
                            }
                            else
                            {
                                //the jig moved the structure with the pipe: put it back
                                startStructure.Position = startOrigin;
                                startStructure.Rotation = startRot;
                            }
                        }

                        if (endStructure != null)
                        {
                            try
                            {
                                // The far end is reconnected after the change; an
                                // InvalidOperationException here is ignored, so the commit still
                                // proceeds.
                                endStructure.ConnectToPipe(pipe.ObjectId, ConnectorPositionType.End);
                            }
                            catch (InvalidOperationException)
                            {
                                //rebuild failed because it would disconnect structures from the pipe
                            }
                        }

                    }
                    else
                    {
                        // Mirror of the inlet branch: the end point moves to (x, y, offset), and
                        // the end structure may be moved by the same displacement.
                        Matrix3d displacementMatrix = Matrix3d.Displacement(new Vector3d(x - originalEnd.X, y - originalEnd.Y, offset - originalEnd.Z));
                        pipe.EndPoint = originalEnd.TransformBy(displacementMatrix);

                        if (endStructure != null)
                        {
                            PromptKeywordOptions moveEnd = new PromptKeywordOptions("\nWould you like to move structure " + endStructure.Name + " ?");
                            moveEnd.Keywords.Add("Yes");
                            moveEnd.Keywords.Add("No");
                            moveEnd.Keywords.Default = "Yes";

                            PromptResult userStructResp = ed.GetKeywords(moveEnd);
                            if (userStructResp.StringResult == "Yes")
                            {
                                endStructure.Position = endOrigin.TransformBy(displacementMatrix);
                                // The angle change is measured with the start held and the end
                                // moved, matching how the jig rotated this structure.
                                endStructure.Rotation = endRot + new Line(originalStart, originalEnd.TransformBy(displacementMatrix)).Angle - new Line(originalStart, originalEnd).Angle;

                                //connect the structure
                                pipe.ConnectToStructure(ConnectorPositionType.End, endStructure.Id, true);
                            }
                            else
                            {
                                //the jig moved the structure with the pipe: put it back
                                endStructure.Position = endOrigin;
                                endStructure.Rotation = endRot;
                            }
                        }

                        if (startStructure != null)
                        {
                            {
                                try
                                {
                                    // The same guarded reconnect as in the inlet branch, here for
                                    // the start structure.
                                    startStructure.ConnectToPipe(pipe.ObjectId, ConnectorPositionType.Start);
                                }
                                catch (InvalidOperationException)
                                {
                                    //rebuild failed because it would disconnect structures from the pipe
                                }
                            }
                        }
                    }


                    //commit
                    trans2.Commit();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    // Autodesk runtime errors roll back everything, including the jig's edits, and
                    // the message is written to the command line.
                    trans2.Abort();
                    ed.WriteMessage(e.Message);
                    return;
                }
            }

        }

        /// <summary>
        /// Public wrapper. It returns the origin when no profile view displaying the pipe contains
        /// the point, and callers treat the origin as the not-found value.
        /// </summary>
        public static Point3d PipePointConverter(Pipe pipe, Point3d pt)
        {
            //get pts from ss system to view direction
            return PPConverter(pipe, pt);
        }

        /// <summary>
        /// Converts a profile view drawing point to a model point: x and y are the plan location on
        /// the view's alignment at the point's station, and z is the elevation read from the view.
        /// Views are tried in the order GetProfileViewsDisplayingMe returns them, and the first one
        /// whose bounds and station range accept the point wins. It opens its own transaction on
        /// the active database, which during PVTool runs nested inside trans2 and only reads.
        /// </summary>
        private static Point3d PPConverter(Pipe pipe, Point3d pt)
        {
            //initialize variables
            ProfileView view = null;

            double station = double.NaN;
            double offset = double.NaN;

            double x = double.NaN;
            double y = double.NaN;

            using (Transaction trans = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                //iterate through all profile views searching for pipe
                foreach (ObjectId pvIdPipe in pipe.GetProfileViewsDisplayingMe())
                {
                    view = (ProfileView)trans.GetObject(pvIdPipe, OpenMode.ForRead);
                    // check bounding point
                    try
                    {

                        if (view.Bounds.Value.MaxPoint.X >= pt.X && view.Bounds.Value.MinPoint.X <= pt.X && view.Bounds.Value.MaxPoint.Y >= pt.Y && view.Bounds.Value.MinPoint.Y <= pt.Y)
                        {
                            view.FindStationAndElevationAtXY(pt.X, pt.Y, ref station, ref offset);
                            if (view.StationStart <= station && view.StationEnd >= station)
                            {
                                //get correlation factor from y value
                                Alignment alignment = (Alignment)trans.GetObject(view.AlignmentId, OpenMode.ForRead);
                                alignment.PointLocation(station, 0, ref x, ref y);

                                trans.Dispose();
                                return new Point3d(x, y, offset);
                            }

                        }
                    }
                    catch (Autodesk.Civil.PointNotOnEntityException)
                    {
                        //no op
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception)
                    {
                        //no op
                    }
                }

                trans.Dispose();
                // The origin signals that no view accepted the point; Sampler compares against new
                // Point3d() to detect this.
                return new Point3d();
            }
        }

        //actual grade calculation method
        private static double ElevationatDistGrade(Point3d start, Point3d end, double grade)
        {
            // Elevation at the end of a slope: start's Z plus the grade percent times the plan
            // (XY) distance; end's Z is ignored. Example: start (0,0,100), end (30,40,any) and
            // grade -2 give a distance of 50 and an elevation of 100 - 1.0 = 99.0.
            double distance = Math.Sqrt(Math.Pow((end.X - start.X), 2) + Math.Pow((end.Y - start.Y), 2));
            return start.Z + (grade / 100) * distance;
        }

        /// <summary>
        /// Draw jig that reshapes the pipe live while the cursor moves. It holds the opened pipe,
        /// its profile view part and the attached structures. It also holds their original
        /// geometry, so every sample, keyword or cancel restarts from the pre-drag state instead of
        /// stacking moves. Start selects which end follows the cursor, Invert decides whether the
        /// cursor marks the invert or the crown, and Grade (NaN when unlocked) is a percent slope
        /// that overrides the cursor's elevation.
        /// </summary>
        private class PipeJig : DrawJig
        {
            //initialize values
            private Pipe ParentPipe { get; set; }
            private ProfileViewPart ProfViewPart { get; set; }
            private Structure StartStructure { get; set; }
            private ProfileViewPart SSPVPart { get; set; }
            private Structure EndStructure { get; set; }
            private ProfileViewPart ESPVPart { get; set; }

            /// <summary>
            /// Last sampled drag point in profile view coordinates, used to skip samples where the
            /// cursor has not moved; it starts as the origin passed in by PVTool.
            /// </summary>
            private Point3d PvPt { get; set; }
            /// <summary>
            /// Pre-drag end points; the displacement of the moving end, and the restores on keyword
            /// and cancel, are measured from these.
            /// </summary>
            private Point3d ParentPipeOriginalStartPoint { get; set; }
            private Point3d ParentPipeOriginalEndPoint { get; set; }

            /// <summary>
            /// Pre-drag structure positions and rotations; they are set only when the structure
            /// exists, and every read of them is guarded by a null check on that structure.
            /// </summary>
            private Point3d StartStructureOriginalPosition { get; set; }
            private Point3d EndStructureOriginalPoint { get; set; }
            private double SSRotation { get; set; }
            private double ESRotation { get; set; }
            public bool Invert { get; set; }

            public bool Start { get; set; }
            /// <summary>
            /// Percent grade from start to end; NaN means no grade lock. PVTool sets it between
            /// drags.
            /// </summary>
            public double Grade { get; set; }

            //public constructor
            public PipeJig(Pipe pipe, ProfileViewPart pvp, Point3d pt, bool inlet = true, bool invert = true, Structure startStructure = null, ProfileViewPart startStructureProfilePart = null, Structure endStructure = null, ProfileViewPart endStructureProfilePart = null)
            {
                //define pipe
                this.ParentPipe = pipe;
                // Originals are captured at construction, so the jig has to be built before any
                // geometry changes.
                this.ParentPipeOriginalStartPoint = pipe.StartPoint;
                this.ParentPipeOriginalEndPoint = pipe.EndPoint;

                this.ProfViewPart = pvp;
                this.PvPt = pt;

                //set inlet = bool Start
                this.Start = inlet;

                //set invert
                this.Invert = invert;

                //establish grade control as NaN unless set otherwise
                this.Grade = Double.NaN;

                //add parameters
                if (startStructure != null)
                {
                    this.StartStructure = startStructure;
                    // Without a structure these fields keep their defaults and are never read.
                    this.StartStructureOriginalPosition = startStructure.Position;
                    this.SSRotation = startStructure.Rotation;

                    if (startStructureProfilePart != null)
                    {
                        this.SSPVPart = startStructureProfilePart;
                    }
                    else
                    {
                        this.SSPVPart = null;
                    }
                }
                else
                {
                    this.StartStructure = null;
                    this.SSPVPart = null;
                }

                if (endStructure != null)
                {
                    this.EndStructure = endStructure;
                    this.EndStructureOriginalPoint = endStructure.Position;
                    this.ESRotation = endStructure.Rotation;

                    if (endStructureProfilePart != null)
                    {
                        this.ESPVPart = endStructureProfilePart;
                    }
                    else
                    {
                        this.ESPVPart = null;
                    }
                }
                else
                {
                    this.EndStructure = null;
                    this.ESPVPart = null;
                }

            }

            //static methods
            public static double GetPipeCorrFactor(Pipe pipe, bool invert)
            {
                //correct variables
                double correlation = (double)pipe.PartData.GetDataFieldBy(PartContextType.PipeInnerDiameter).Value;

                //assume always in m is not designed well, so if/swtch fixes yikes
                switch (pipe.PartData.GetDataFieldBy(PartContextType.PipeInnerDiameter).Units)
                {
                    // The inner diameter is scaled by its unit label: inches are divided by 12
                    // (feet), millimetres by 1000 (metres), and metres are kept; any other label
                    // passes through unchanged.
                    case "inch":
                        correlation = correlation / 12;
                        break;
                    case "mm":
                        correlation = correlation / 1000;
                        break;
                    case "meter":
                        break;
                }

                //if the invert is true, add to elevation
                if (invert)
                {
                    // Half the diameter, signed: positive when the cursor gives the invert,
                    // negative for the crown. Example: 12 inch gives 1.0, then 0.5 with invert or
                    // -0.5 with crown.
                    return correlation / 2;
                }
                else
                {
                    return -correlation / 2;
                }
            }

            //overridden methods
            protected override bool WorldDraw(WorldDraw draw)
            {
                //check validity
                WorldGeometry geometry = draw.Geometry;
                // Redraws the pipe and its profile view part each frame, plus the structure and
                // its profile view part at the end being dragged; returns false and draws nothing
                // when there is no geometry or pipe.
                if (geometry != null && ParentPipe != null)
                {
                    //draw pipe in xy of pipes
                    geometry.Draw(ParentPipe);
                    geometry.Draw(ProfViewPart);

                    //draw old structure
                    if (this.Start)
                    {
                        if (this.StartStructure != null)
                        {
                            geometry.Draw(this.StartStructure);
                            if (this.SSPVPart != null)
                            {
                                geometry.Draw(this.SSPVPart);
                            }
                        }
                    }
                    else
                    {
                        if (this.EndStructure != null)
                        {
                            geometry.Draw(this.EndStructure);
                            if (this.ESPVPart != null)
                            {
                                geometry.Draw(this.ESPVPart);
                            }
                        }
                    }

                    return true;
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Called by Drag for each cursor sample. It builds a prompt whose keywords depend on
            /// the state and acquires a point. It then either handles a keyword, returns NoChange
            /// for an unmoved or unusable point, or applies the point to the pipe and structure and
            /// returns OK so WorldDraw redraws.
            /// </summary>
            protected override SamplerStatus Sampler(JigPrompts prompts)
            {
                //set valid result and jig prompts options
                JigPromptPointOptions opt = new JigPromptPointOptions();

                //user input
                if (this.Start)
                {

                    // With a grade locked, only Unlock Grade and Grade are offered, so the end and
                    // invert/crown cannot be switched until the grade is unlocked.
                    if (!double.NaN.Equals(this.Grade))
                    {
                        opt = new JigPromptPointOptions("Select Start Location, or Reset/Unlock Grade");
                        opt.Keywords.Add("Unlock Grade");
                        opt.Keywords.Add("Grade");
                    }
                    else
                    {
                        // Unlocked: offer the other end, the other of invert/crown, and Grade.
                        if (Invert)
                        {
                            opt = new JigPromptPointOptions("Select Start Invert Location or Enter Grade");
                            opt.Keywords.Add("End");
                            opt.Keywords.Add("Crown");
                            opt.Keywords.Add("Grade");
                        }
                        else
                        {
                            opt = new JigPromptPointOptions("Select Start Crown Location or Enter Grade");
                            opt.Keywords.Add("End");
                            opt.Keywords.Add("Invert");
                            opt.Keywords.Add("Grade");
                        }
                    }

                }
                else
                {

                    if (!double.NaN.Equals(this.Grade))
                    {
                        opt = new JigPromptPointOptions("Select End Location, or Reset/Unlock Grade");
                        opt.Keywords.Add("Unlock Grade");
                        opt.Keywords.Add("Grade");
                    }
                    else
                    {

                        if (Invert)
                        {
                            opt = new JigPromptPointOptions("Select End Invert Location or Enter Grade");
                            opt.Keywords.Add("Start");
                            opt.Keywords.Add("Crown");
                            opt.Keywords.Add("Grade");
                        }
                        else
                        {
                            opt = new JigPromptPointOptions("Select End Crown Location or Enter Grade");
                            opt.Keywords.Add("Start");
                            opt.Keywords.Add("Invert");
                            opt.Keywords.Add("Grade");
                        }
                    }

                }

                //track cursor, filter other keywords
                opt.UserInputControls = (UserInputControls.Accept3dCoordinates | UserInputControls.GovernedByUCSDetect);
                opt.Cursor = CursorType.Crosshair;

                //prompt user
                PromptPointResult pointresult = prompts.AcquirePoint(opt);

                //check exit conditions or keywords
                if (pointresult.Status == PromptStatus.Cancel)
                {
                    // Cancel restores only the pipe's end points; PVTool then aborts its
                    // transaction, which also undoes the structure moves.
                    this.ParentPipe.StartPoint = this.ParentPipeOriginalStartPoint;
                    this.ParentPipe.EndPoint = this.ParentPipeOriginalEndPoint;
                    return SamplerStatus.Cancel;
                }
                else if (pointresult.Status == PromptStatus.Keyword)
                {
                    // Each keyword also ends the current Drag with a Keyword status that PVTool's
                    // loop answers. The flags flip here, while Grade and Unlock Grade are left to
                    // PVTool.
                    if (pointresult.StringResult == "Start") this.Start = true;
                    else if (pointresult.StringResult == "End") this.Start = false;
                    else if (pointresult.StringResult == "Invert") this.Invert = true;
                    else if (pointresult.StringResult == "Crown") this.Invert = false;
                    else if (pointresult.StringResult == "Unlock Grade") ; //grade is unlocked later in the command
                    else if (pointresult.StringResult == "Grade") ; //grade is defined later due to additional oversight

                    //reset values
                    this.ParentPipe.EndPoint = this.ParentPipeOriginalEndPoint;
                    // Geometry returns to the pre-drag state so the next Drag starts clean,
                    // whichever end or mode is now active.
                    this.ParentPipe.StartPoint = this.ParentPipeOriginalStartPoint;

                    if (StartStructure != null)
                    {
                        this.StartStructure.Position = this.StartStructureOriginalPosition;
                        this.StartStructure.Rotation = this.SSRotation;
                    }
                    if (EndStructure != null)
                    {
                        this.EndStructure.Position = this.EndStructureOriginalPoint;
                        this.EndStructure.Rotation = this.ESRotation;
                    }

                    //sample pass
                    return SamplerStatus.OK;

                }
                else if (pointresult.Status == PromptStatus.None)
                {
                    // No input: report OK without changing anything.
                    return SamplerStatus.OK;
                }

                //check if point is the same
                if (pointresult.Value.IsEqualTo(this.PvPt, Tolerance.Global))
                {
                    // The cursor has not moved beyond the global tolerance; NoChange avoids
                    // recomputing and redrawing.
                    return SamplerStatus.NoChange;
                }

                //declare input variables
                this.PvPt = pointresult.Value;
                // The drag point is converted to a model point first. An origin result means no
                // profile view took the point, and the method falls through to NoChange, leaving
                // the pipe as last drawn. Without a grade lock, the elevation is shifted by
                // GetPipeCorrFactor for invert or crown.
                Point3d modelpt = PipePointConverter(this.ParentPipe, this.PvPt);

                //check validitiy of input variable
                if (modelpt != new Point3d())
                {
                    //if grade is NaN, set invert/grade based on prior state
                    if (!double.NaN.Equals(this.Grade))
                    {
                        //change elevation based on distance and grade, altering z direction
                        if (this.Start)
                        {
                            // With a grade lock, the elevation comes from the fixed far end over
                            // the plan distance, so only the cursor's plan position matters.
                            // Dragging the start measures back from the end with the grade
                            // negated; dragging the end measures from the start. Example: 1% from
                            // a start at Z 50 over 20 units gives an end at 50.2.
                            double newElevation = PipeUtils.ElevationatDistGrade(this.ParentPipe.EndPoint, modelpt, -this.Grade);
                            modelpt = new Point3d(modelpt.X, modelpt.Y, newElevation);
                        }
                        else
                        {
                            double newElevation = PipeUtils.ElevationatDistGrade(this.ParentPipe.StartPoint, modelpt, this.Grade);
                            modelpt = new Point3d(modelpt.X, modelpt.Y, newElevation);
                        }
                    }
                    else
                    {
                        //if invert, change elevation
                        modelpt = new Point3d(modelpt.X, modelpt.Y, modelpt.Z + GetPipeCorrFactor(this.ParentPipe, this.Invert));
                    }

                    //change pipe direction and structure
                    if (Start)
                    {
                        //change pipe length
                        this.ParentPipe.StartPoint = modelpt;

                        if (this.StartStructure != null)
                        {
                            // Displacement is measured from the original start, not from the
                            // previous sample, so the structure follows the pipe end without drift
                            // between samples.
                            Matrix3d displacementMatrix = Matrix3d.Displacement(new Vector3d(modelpt.X - this.ParentPipeOriginalStartPoint.X, modelpt.Y - this.ParentPipeOriginalStartPoint.Y, modelpt.Z - this.ParentPipeOriginalStartPoint.Z));

                            //move struct with pipe
                            this.StartStructure.Position = this.StartStructureOriginalPosition.TransformBy(displacementMatrix);
                            // Rotation adds the change in plan angle between the original and the
                            // current pipe, both measured to the current end point.
                            this.StartStructure.Rotation = this.SSRotation + new Line(this.ParentPipe.StartPoint, this.ParentPipe.EndPoint).Angle - new Line(this.ParentPipeOriginalStartPoint, this.ParentPipe.EndPoint).Angle;
                        }
                    }
                    else
                    {
                        //change pipe length
                        this.ParentPipe.EndPoint = modelpt;

                        if (this.EndStructure != null)
                        {
                            Matrix3d displacementMatrix = Matrix3d.Displacement(new Vector3d(modelpt.X - this.ParentPipeOriginalEndPoint.X, modelpt.Y - this.ParentPipeOriginalEndPoint.Y, modelpt.Z - this.ParentPipeOriginalEndPoint.Z));

                            //move struct with pipe
                            this.EndStructure.Position = this.EndStructureOriginalPoint.TransformBy(displacementMatrix);
                            // The same for the end structure: the angle change is measured from
                            // the current start to the original and the new end.
                            this.EndStructure.Rotation = this.ESRotation + new Line(this.ParentPipe.StartPoint, this.ParentPipe.EndPoint).Angle - new Line(this.ParentPipe.StartPoint, this.ParentPipeOriginalEndPoint).Angle;

                        }
                    }

                    //sample pass
                    return SamplerStatus.OK;

                }

                //another condition caught in pass or cancel
                return SamplerStatus.NoChange;

            }
        }
    }
}

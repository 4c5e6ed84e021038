/*
 * Provides view and coordinate-system helpers for the active document. RotateView is an
 * interactive command: it twists the model-space view so a picked line reads horizontally, or it
 * resets the twist to plan. The command restores the running object snap setting on every exit
 * path. Both centering methods take a world-space midpoint through the inverse of the view's
 * twist, direction and target transform before writing it as the view's 2D center. The remaining
 * methods read the screen corners in world coordinates, align the UCS to the current view, or
 * reset it to the world system.
 */
using System;
using System.Drawing;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices.Core;

namespace DalnoLio.Acad
{
    public static class Views
    {
        public static void RotateView()
        {
            var DB = Application.DocumentManager.MdiActiveDocument;
            var editor = DB.Editor;
            var database = DB.Database;

            // Check we are in modelspace
            if (database.CurrentSpaceId != SymbolUtilityServices.GetBlockModelSpaceId(database))
            {
                Application.ShowAlertDialog("Command must be run from Model Space.");
                return;
            }

            // Save setting
            int curOsnapMode = Convert.ToInt16(Application.GetSystemVariable("OSMODE"));
            // The saved center and 1.2 times the current view height are used later for a zoom, so
            // after the twist changes the view returns to the same spot, slightly zoomed out.
            double viewSize = Convert.ToDouble(Application.GetSystemVariable("VIEWSIZE")) * 1.2;
            // VIEWCTR converts to text like "(10,20,0)". Removing "(" and splitting on ',' gives
            // the X and Y strings at indexes 0 and 1. The last piece keeps its ")", but it is
            // never used.
            string[] viewCenter = Convert.ToString(Application.GetSystemVariable("VIEWCTR")).Replace("(", "").Split(',');

            using (Transaction trans = database.TransactionManager.StartTransaction())
            {
                using (ViewTableRecord oldView = editor.GetCurrentView())
                {
                    // Set OSNAP to END
                    Application.SetSystemVariable("OSMODE", 35);

                    // Setup options for picking points
                    var options = new PromptPointOptions("");
                    options.Message = "\nPick left point: ";
                    options.Keywords.Add("Plan");
                    var leftResult = editor.GetPoint(options);

                    // If "Plan", set rotation to 0
                    if (leftResult.Status == PromptStatus.Keyword)
                    {
                        // The "Plan" keyword clears the twist, re-centers the view and sets the
                        // snap angle back to 0.
                        oldView.ViewTwist = 0.0;
                        editor.SetCurrentView(oldView);

                        // Reset Snap angel
                        Application.SetSystemVariable("CMDECHO", 0);
                        editor.Command(new object[] { "zoom", "c", viewCenter[0] + "," + viewCenter[1], viewSize });
                        Application.SetSystemVariable("CMDECHO", 1);
                        Application.SetSystemVariable("SNAPANG", 0);
                        Application.SetSystemVariable("OSMODE", curOsnapMode);

                        trans.Commit();
                        return;
                    }
                    else if (leftResult.Status != PromptStatus.OK)
                    {
                        // On a cancel or any other non-OK status, only the object snap mode is
                        // restored. The transaction is disposed without a commit.
                        Application.SetSystemVariable("OSMODE", curOsnapMode);
                        return;
                    }
                    else
                    {
                        // Setup options for right point
                        Point3d leftPoint = leftResult.Value;
                        Point2d leftPoint2 = new Point2d(leftPoint.X, leftPoint.Y);
                        options.Message = "\nPick right point: ";
                        options.UseBasePoint = true;
                        // Using the left point as the base point shows a rubber-band line from it
                        // while the user picks the right point.
                        options.BasePoint = leftPoint;

                        // Pick Right Point
                        var rightResult = editor.GetPoint(options);

                        if (rightResult.Status != PromptStatus.OK)
                        {
                            Application.SetSystemVariable("OSMODE", curOsnapMode);
                            return;
                        }
                        else
                        {
                            Point3d rightPoint = rightResult.Value;
                            Point2d rightPoint2 = new Point2d(rightPoint.X, rightPoint.Y);

                            // Get angle
                            double angle = leftPoint2.GetVectorTo(rightPoint2).Angle;
                            oldView.ViewTwist = 2 * Math.PI - angle;
                            editor.SetCurrentView(oldView);

                            // Reset Snap angel
                            Application.SetSystemVariable("CMDECHO", 0);
                            editor.Command(new object[] { "zoom", "c", viewCenter[0] + "," + viewCenter[1], viewSize });
                            Application.SetSystemVariable("CMDECHO", 1);
                            // The snap angle is set to the negative of the twist value, so the
                            // same 30° example gives -11π/6.
                            Application.SetSystemVariable("SNAPANG", (2 * Math.PI - angle) * -1);
                            Application.SetSystemVariable("OSMODE", curOsnapMode);
                        }
                    }
                }
                trans.Commit();
            }
        }
    }

    class Views_Support
    {
        internal static void Regen()
        {
            var editor = Application.DocumentManager.MdiActiveDocument.Editor;
            editor.Regen();
        }
        internal static void UpdateScreen()
        {
            var editor = Application.DocumentManager.MdiActiveDocument.Editor;
            editor.UpdateScreen();
        }

        /// <summary>
        /// Does nothing for a null id. Otherwise it centers the view on the midpoint of the
        /// entity's geometric extents. Example: extents from (0,0) to (10,4) give a center of
        /// (5,2). With setExtents, the view height becomes 4 and its width 10.
        /// </summary>
        internal static void CenterViewToEntity(ObjectId objectId, bool setExtents = false)
        {
            var editor = Application.DocumentManager.MdiActiveDocument.Editor;

            if (objectId != ObjectId.Null)
            {
                using (OpenCloseTransaction trans = objectId.Database.TransactionManager.StartOpenCloseTransaction())
                {
                    // Get geometry exents and compute the center
                    Extents3d ext = ((Entity)trans.GetObject(objectId, OpenMode.ForRead)).GeometricExtents;
                    Point3d center = ext.MinPoint + ext.MinPoint.GetVectorTo(ext.MaxPoint) / 2;

                    // Apply the result to the target View's CenterPoint
                    using (Autodesk.AutoCAD.DatabaseServices.ViewTableRecord currentView = editor.GetCurrentView())
                    {
                        // Calculate center point taking into account view's twist angle
                        var rotation = Matrix3d.Rotation(-currentView.ViewTwist, currentView.ViewDirection, currentView.Target) *
                                        Matrix3d.Displacement(currentView.Target - Point3d.Origin) *
                                       Matrix3d.PlaneToWorld(currentView.ViewDirection);
                        // The product maps display coordinates to world coordinates for this view.
                        // Its inverse brings the world center into display coordinates, which is
                        // the space CenterPoint uses.
                        var rotationInv = rotation.Inverse();
                        center = center.TransformBy(rotationInv);
                        currentView.CenterPoint = new Point2d(center.X, center.Y);

                        // Set extents
                        if (setExtents)
                        {
                            // Height and width come straight from the world-space extents, with no
                            // adjustment for the view's twist.
                            currentView.Height = ext.MaxPoint.Y - ext.MinPoint.Y;
                            currentView.Width = ext.MaxPoint.X - ext.MinPoint.X;
                        }

                        // Update the active view
                        editor.SetCurrentView(currentView);
                    }

                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Centers the view on the midpoint of the given box, using the same world-to-display
        /// conversion as CenterViewToEntity. The box is only read, so no transaction is needed.
        /// </summary>
        internal static void CenterViewToExtents(Point3d minPt, Point3d maxPt, bool setExtents = false)
        {
            var editor = Application.DocumentManager.MdiActiveDocument.Editor;

            Point3d center = minPt + minPt.GetVectorTo(maxPt) / 2;

            // Apply the result to the target View's CenterPoint
            using (Autodesk.AutoCAD.DatabaseServices.ViewTableRecord currentView = editor.GetCurrentView())
            {
                // Calculate center point taking into account view's twist angle
                var rotation = Matrix3d.Rotation(-currentView.ViewTwist, currentView.ViewDirection, currentView.Target) *
                                Matrix3d.Displacement(currentView.Target - Point3d.Origin) *
                               Matrix3d.PlaneToWorld(currentView.ViewDirection);
                var rotationInv = rotation.Inverse();
                center = center.TransformBy(rotationInv);
                currentView.CenterPoint = new Point2d(center.X, center.Y);

                // Set extents
                if (setExtents)
                {
                    currentView.Height = maxPt.Y - minPt.Y;
                    currentView.Width = maxPt.X - minPt.X;
                }
                // Update the active view
                editor.SetCurrentView(currentView);
            }
        }

        /// <summary>
        /// SCREENSIZE is in pixels with Y growing downward, so (0, height) is the bottom-left pixel
        /// and (width, 0) is the top-right. Example: a 1600 by 900 viewport uses pixels (0,900) and
        /// (1600,0). Those two pixels are converted to world points, which become the two corners
        /// of the returned extents.
        /// </summary>
        internal static Extents2d GetModelSpaceExtents()
        {
            var editor = Application.DocumentManager.MdiActiveDocument.Editor;

            Point2d pt = (Point2d)Application.GetSystemVariable("SCREENSIZE");

            Point pt1 = new Point(0, (int)pt.Y);
            Point pt2 = new Point((int)pt.X, 0);

            Point3d p1 = editor.PointToWorld(pt1, 0);
            Point3d p2 = editor.PointToWorld(pt2, 0);

            return new Extents2d(p1.X, p1.Y, p2.X, p2.Y);
        }

        internal static void SetUCStoCurrentView()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            var editor = doc.Editor;
            var gsManager = doc.GraphicsManager;

            // CVPORT picks the graphics-system view of the active viewport, and that view's camera
            // defines the new axes.
            short index = (short)Application.GetSystemVariable("CVPORT");
            Autodesk.AutoCAD.GraphicsSystem.View activeView = gsManager.GetCurrentAcGsView(index);

            // Z points from the target toward the camera and Y is the view's up vector, both
            // scaled to unit length. X is Y cross Z, which makes a right-handed system.
            Vector3d zAxis = activeView.Position - activeView.Target;
            zAxis = zAxis.MultiplyBy(1 / zAxis.Length);

            Vector3d yAxis = activeView.UpVector;
            yAxis = yAxis.MultiplyBy(1 / yAxis.Length);
            Vector3d xAxis = yAxis.CrossProduct(zAxis);

            // Maps the world axes onto the view-aligned axes and keeps the origin at the world
            // origin, so only the orientation changes.
            Matrix3d ucs = Matrix3d.AlignCoordinateSystem(
                new Point3d(0, 0, 0),
                Vector3d.XAxis,
                Vector3d.YAxis,
                Vector3d.ZAxis,
                new Point3d(0, 0, 0),
                xAxis,
                yAxis,
                zAxis);

            editor.CurrentUserCoordinateSystem = ucs;
        }

        internal static void SetUCStoWCS()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var editor = doc.Editor;

            editor.CurrentUserCoordinateSystem = Matrix3d.Identity;
        }
    }
}

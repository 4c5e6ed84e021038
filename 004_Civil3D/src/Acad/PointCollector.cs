/*
 * Draws a live preview while points are being collected: on each cursor move, a closed red
 * polyline through the collected points plus the cursor position is shown as a transient graphic.
 * StartMonitor hooks the active editor's point monitor, and StopMonitor unhooks it and erases the
 * preview. The caller fills pts between those two calls.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;


using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;


namespace DalnoLio.Acad
{
    class PointCollector
    {
        /// <summary>
        /// Static, so every instance shares the list of transient markers and the viewport
        /// collection passed to the transient manager.
        /// </summary>
        private static DBObjectCollection m_markers = new DBObjectCollection();
        private static IntegerCollection collectints = new IntegerCollection();


        /// <summary>
        /// Filled by the calling code; the preview uses only X and Y.
        /// </summary>
        internal Point2dCollection pts = new Point2dCollection();

        public void StartMonitor()
        {
            //Active Document
            Document doc = AcApp.DocumentManager.MdiActiveDocument;


            //Editor
            Editor ed = doc.Editor;

            // Must be matched by StopMonitor while the same document is still active, because both
            // calls work on the current active editor.
            ed.PointMonitor += ed_PointMonitor;

        }

        public void StopMonitor()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            ed.PointMonitor -= ed_PointMonitor;
            ClearMarkers();
        }

        void ed_PointMonitor(object sender, PointMonitorEventArgs e)
        {
            // Nothing is drawn until at least one point is collected. With two points, the preview
            // is a triangle whose third corner is the cursor.
            if (pts.Count > 0)
            {
                showPolygon(e.Context.RawPoint);
            }
        }

        void showPolygon(Point3d pt)
        {
            // Erasing first keeps exactly one preview on screen as the cursor moves.
            ClearMarkers();

            var markedPt = new Polyline();
            for (var i = 0; i < pts.Count; i++)
            {
                markedPt.AddVertexAt(i, pts[i], 0, 0, 0);

            }

            markedPt.AddVertexAt(pts.Count, new Point2d(pt.X, pt.Y), 0, 0, 0);
            markedPt.Closed = true;
            markedPt.ColorIndex = 1;
            m_markers.Add(markedPt);

            TransientManager tm = TransientManager.CurrentTransientManager;
            tm.AddTransient(markedPt, TransientDrawingMode.DirectShortTerm, 128, collectints);
        }

        void ClearMarkers()
        {
            TransientManager tm = TransientManager.CurrentTransientManager;

            foreach (Entity ent in m_markers)
            {
                tm.EraseTransient(ent, collectints);
                // Each marker is erased from the display and disposed, and the list is then
                // emptied so each marker is released only once.
                ent.Dispose();
            }
            m_markers.Clear();
        }
    }
}

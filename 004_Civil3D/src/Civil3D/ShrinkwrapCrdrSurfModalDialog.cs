/*
 * Lists every corridor surface of the active drawing in a checked list and, on OK, adds a
 * corridor-extents boundary named by BoundaryName to each checked surface that lacks one,
 * optionally rebuilding the corridors it changed. The constructor and the OK handler both build
 * the same "Corridor: Surface" text, and the handler finds surfaces only by matching that text, so
 * the two formats must stay identical. Help is looked up through the key passed in at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

namespace DalnoLio.Civil3D
{
    // adds an outer boundary from the corridor's extents to the checked corridor surfaces
    internal partial class ShrinkwrapCrdrSurfModalDialog : Form
    {
        // the boundary's name in each surface
        private const string BoundaryName = "Shrinkwrap";

        /// <summary>
        /// Set once by the constructor and only read by the help handler.
        /// </summary>
        private string HelpKey { get; set; }

        // ctor
        public ShrinkwrapCrdrSurfModalDialog(string helpKey)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;

            // every corridor surface as "Corridor: Surface"
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in CivilApplication.ActiveDocument.CorridorCollection)
                {
                    Corridor corridor = tr.GetObject(id, OpenMode.ForRead) as Corridor;
                    foreach (CorridorSurface surface in corridor.CorridorSurfaces)
                    {
                        chkLstBxSurfaces.Items.Add(corridor.Name + ": " + surface.Name);
                    }
                }
                tr.Commit();
            }
        }

        // button click event for Dialog OK button: the boundary goes into each checked surface that has none of that name
        private void BtnClick_OK(object sender, EventArgs e)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            List<string> chosen = chkLstBxSurfaces.CheckedItems.Cast<string>().ToList();
            int added = 0;
            using (doc.LockDocument())
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in CivilApplication.ActiveDocument.CorridorCollection)
                {
                    Corridor corridor = tr.GetObject(id, OpenMode.ForWrite) as Corridor;
                    bool changed = false;
                    foreach (CorridorSurface surface in corridor.CorridorSurfaces)
                    {
                        // Matching is by display text, so surfaces sharing both corridor and
                        // surface names are all treated as checked together. The name test ignores
                        // case, so running this again on a surface that already has a "shrinkwrap"
                        // boundary adds nothing.
                        if (chosen.Contains(corridor.Name + ": " + surface.Name)
                            && !surface.Boundaries.Any(b => string.Equals(b.Name, BoundaryName, StringComparison.OrdinalIgnoreCase)))
                        {
                            surface.Boundaries.AddCorridorExtentsBoundary(BoundaryName);
                            changed = true;
                            added++;
                        }
                    }
                    // A corridor is rebuilt only if at least one of its surfaces got a boundary;
                    // e.g. two checked surfaces on one corridor, one already bounded, gives added
                    // = 1 and a single rebuild.
                    if (changed && chkBxRebuild.Checked)
                    {
                        corridor.Rebuild();
                    }
                }
                tr.Commit();
            }
            // The count covers all corridors, and the dialog closes after this whatever the count,
            // even 0.
            doc.Editor.WriteMessage("\nCorridor extents boundary added to " + added + " surface(s).");
            Close();
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey);
        }
    }
}

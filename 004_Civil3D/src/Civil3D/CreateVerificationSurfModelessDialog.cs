/*
 * Provides a modeless form that builds a TIN surface of elevation differences between two chosen
 * surfaces of the active drawing. The constructor fills both lists with the same sorted surface
 * names and sets the static IsRunning flag, which the FormClosed handler clears. On Create, the
 * inputs are checked first and surface styles are copied in from the template drawing. Then, in a
 * second locked transaction, the difference points are computed and the new surface is created,
 * styled and layered. Finally, it is added to both lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace DalnoLio.Civil3D
{
    partial class TinSurfaces_Support
    {
        /// <summary>
        /// Creates a verification surface: the comparison surface's elevations less the base surface's, at every point of
        /// either where both have one, styled with the template drawing's first surface style.
        /// </summary>
        internal partial class CreateVerificationSurfModelessDialog : Form
        {
            /// <summary>
            /// Determine if the dialog is open.
            /// </summary>
            public static bool IsRunning = false;

            /// <summary>
            /// This is the drawing whose surface styles are imported on each Create; if the file is
            /// missing, the style falls back to the drawing's own.
            /// </summary>
            private string TemplateFile { get; set; }
            private string HelpKey { get; set; }

            // ctor
            public CreateVerificationSurfModelessDialog(string templateFile, string helpKey)
            {
                // this call is required by designer
                InitializeComponent();

                TemplateFile = templateFile;
                HelpKey = helpKey;
                // The flag is static, so it reflects whether any instance of this dialog is open,
                // and it stays true until the form closes.
                IsRunning = true;

                List<string> surfaceNames = GetSurfaceNames();
                surfaceNames.Sort();
                cmbBxBase.Items.AddRange(surfaceNames.ToArray());
                cmbBxComparison.Items.AddRange(surfaceNames.ToArray());
            }

            // button click event for Dialog Create button
            private void BtnClick_Create(object sender, EventArgs e)
            {
                string name = txtBxName.Text.Trim();
                // Both lists always hold the same names in the same order, so equal indexes mean
                // the same surface.
                if (cmbBxBase.SelectedItem == null || cmbBxComparison.SelectedItem == null || cmbBxBase.SelectedIndex == cmbBxComparison.SelectedIndex)
                {
                    lblStatus.Text = "Choose two different surfaces.";
                    return;
                }
                // The name must be non-empty and unused, ignoring case; an empty name also gets
                // the "already exists" message.
                if (name.Length == 0 || GetSurfaceNames().Contains(name, StringComparer.OrdinalIgnoreCase))
                {
                    lblStatus.Text = "Surface name already exists.";
                    return;
                }

                Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                CivilDocument civDoc = CivilApplication.ActiveDocument;
                string styleName;
                // The import runs under its own lock before the transaction starts, so the
                // imported styles are in the drawing when the style is looked up below.
                using (doc.LockDocument())
                {
                    styleName = ImportTemplateStyle(db);
                }

                using (doc.LockDocument())
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    TinSurface baseSurface = tr.GetObject(GetSurfaceIdByName((string)cmbBxBase.SelectedItem), OpenMode.ForRead) as TinSurface;
                    TinSurface comparison = tr.GetObject(GetSurfaceIdByName((string)cmbBxComparison.SelectedItem), OpenMode.ForRead) as TinSurface;

                    // the difference at each point of either surface lying on both
                    Point3dCollection points = new Point3dCollection();
                    // Vertices of both surfaces are sampled, and a location outside either surface
                    // throws and is dropped, so the result covers only their overlap; with a base
                    // of 100.2 and a comparison of 101.0, the point gets z 0.8.
                    foreach (Point3d location in baseSurface.Vertices.Concat(comparison.Vertices).Select(v => v.Location))
                    {
                        try
                        {
                            double difference = comparison.FindElevationAtXY(location.X, location.Y) - baseSurface.FindElevationAtXY(location.X, location.Y);
                            points.Add(new Point3d(location.X, location.Y, difference));
                        }
                        catch (PointNotOnEntityException)
                        {
                        }
                    }

                    SurfaceStyleCollection styles = civDoc.Styles.SurfaceStyles;
                    // This falls back to the drawing's first surface style when the template gave
                    // no name or that name is absent, and to a null id when the drawing has no
                    // surface styles.
                    ObjectId styleId = styleName != null && styles.Contains(styleName) ? styles[styleName] : (styles.Count > 0 ? styles[0] : ObjectId.Null);
                    ObjectId surfaceId = TinSurface.Create(name, styleId);
                    TinSurface verification = tr.GetObject(surfaceId, OpenMode.ForWrite) as TinSurface;
                    verification.AddVertices(points);
                    // The layer comes from Layers_Support for the surface object type and this
                    // surface's name.
                    verification.LayerId = Acad.Layers_Support.CreateDefaultObjectLayer(Autodesk.Civil.Settings.SettingsObjectLayerType.Surface, name);

                    tr.Commit();
                    doc.Editor.WriteMessage("\nVerification surface '" + name + "' created from " + points.Count + " points.");
                    lblStatus.Text = "'" + name + "' created.";
                }

                // The new surface is appended to both lists, after the sorted names, so it can
                // serve as base or comparison in a later run without reopening the dialog.
                cmbBxBase.Items.Add(name);
                cmbBxComparison.Items.Add(name);
            }

            // the template's surface styles come into the drawing; the name of its first one
            private string ImportTemplateStyle(Database db)
            {
                // A null return makes the caller fall back to the drawing's existing styles.
                if (!File.Exists(TemplateFile))
                {
                    return null;
                }
                // Database(false, true) gives an empty database with no document into which the
                // template is read.
                using (Database template = new Database(false, true))
                {
                    // FileShare.ReadWrite lets the template be read even while another process has
                    // it open.
                    template.ReadDwgFile(TemplateFile, FileShare.ReadWrite, true, "");
                    SurfaceStyleCollection styles = CivilDocument.GetCivilDocument(template).Styles.SurfaceStyles;
                    if (styles.Count == 0)
                    {
                        return null;
                    }
                    ObjectIdCollection styleIds = new ObjectIdCollection();
                    foreach (ObjectId id in styles)
                    {
                        styleIds.Add(id);
                    }
                    // Every template style is copied and overwrites any drawing style of the same
                    // name, though only the first one's name is returned.
                    StyleBase.ExportTo(styleIds, db, StyleConflictResolverType.OverwriteAlways);
                    using (Transaction templateTr = template.TransactionManager.StartTransaction())
                    {
                        // The name is read from the template's copy, so the caller finds the style
                        // in the drawing under the same name.
                        return (templateTr.GetObject(styles[0], OpenMode.ForRead) as SurfaceStyle).Name;
                    }
                }
            }

            // button click event for Dialog help button
            private void BtnClick_Help(object sender, EventArgs e)
            {
                Common.GetHelpResources(HelpKey);
            }

            // button click event for Dialog close button
            private void BtnClick_Close(object sender, EventArgs e)
            {
                Close();
            }

            // Form X button click event.  Set IsRunning bool to false.
            private void CreateVerificationSurfModelessDialog_FormClosed(object sender, FormClosedEventArgs e)
            {
                // This runs on every close, including the Close button's call to Close, so
                // IsRunning is cleared whichever way the form ends.
                IsRunning = false;
            }
        }
    }
}

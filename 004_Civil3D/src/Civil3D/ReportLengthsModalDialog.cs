/*
 * A modal Windows Forms dialog that builds a set of curve entity ids in the active drawing, shows
 * how many there are and their summed length, and hands them with the chosen alignment,
 * precisions, file path and worksheet name to Reports_Support.ReportLengths. Ids come either from
 * an on-screen pick, optionally widened to every valid entity on the picked entities' layers, or
 * from a comma-separated list of layer names. Objects is the working set that every handler reads.
 * ObjectsOrig keeps the plain pick so that unticking the by-layer option can restore it.
 * GetObjectIds must run before GetTotalLength, because the total is computed from Objects.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalnoLio.Acad;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace DalnoLio.Civil3D
{
    partial class ReportLengthsModalDialog : Form {

        /// <summary>
        /// DXF class names used as the type filter for both picking and layer queries, so only
        /// these entity types ever reach Objects; GetTotalLength gives the AECC names their own
        /// branches and casts everything else to Curve.
        /// </summary>
        private const string ValidObjectsForAligning = "CIRCLE,ELLIPSE,ARC,LINE,POLYLINE,LWPOLYLINE,POLYLINE2D,POLYLINE3D,SPLINE,AECC_ALIGNMENT,AECC_FEATURE_LINE,AECC_AUTO_CORRIDOR_FEATURE_LINE,AECC_AUTO_FEATURE_LINE,AECC_SVFIGURE";

        public ReportLengthsModalDialog(string helpKey)
        {
            InitializeComponent();

            this.HelpKey = helpKey;

            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            // Checked is false at this point, so the else branch runs: the dialog opens in pick
            // mode, with the layer text box disabled until the layer filter box is ticked.
            chkBxLyrFltr.Checked = false;
            if (chkBxLyrFltr.Checked)
            {
                btnSelObjs.Enabled = false;
                chkBxByLyr.Enabled = false;
                txtBxLyrFltr.Enabled = true;
                txtSelectionCount.Text = " ";
                txtSelectionCount.Enabled = false;
            } else
            {
                btnSelObjs.Enabled = true;
                chkBxByLyr.Enabled = true;
                txtBxLyrFltr.Enabled = false;
                txtSelectionCount.Enabled = true;
            }

            // The empty entry is the "no alignment" choice; after Sort it is at index 0, because
            // an empty string orders before any other string. Selecting index 0 therefore fires
            // SelChanged_Ali, which disables the Output group.
            List<string> alignedFiles = new List<string>() { "" };

            alignedFiles.AddRange(Civil3D.Alignments_Support.GetAlignmentNames(false));
            alignedFiles.Sort();
            foreach (string name in alignedFiles) {
                alignmentsCB.Items.Add(name);
            }

            this.alignmentsCB.SelectedIndex = 0;

            this.saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
        }

        #region EventHandlers
        private void SaveAsButton_Click(object sender, System.EventArgs e) {
            // Clears the red background that btnOK_Click sets when the path is missing.
            this.FilePath.BackColor = SystemColors.Window;

            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK) {
                string pathandfile = this.saveFileDialog1.FileName;
                this.FilePath.Text = pathandfile;
            }
        }

        /// <summary>
        /// Checks happen in a fixed order: required fields are marked red first, then the object
        /// count is checked, then the alignment; any failure returns and leaves the dialog open.
        /// The path and worksheet name are only checked when an alignment is chosen, and the blank
        /// alignment is rejected afterwards anyway. The red marks are cleared elsewhere: the path
        /// in SaveAsButton_Click, the worksheet on a key press in its box, and the layer box in
        /// BtnClick_SelObjs or ChkChg_LyrFltr.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e) {

            // Check for required values to create the worksheets.
            bool missingVals = false;

            if (SelectedAlign != "")
            {
                if (FilePath.Text == "")
                {
                    this.FilePath.BackColor = System.Drawing.Color.Red;
                    missingVals = true;
                }
                if (txtBxWS.Text == "")
                {
                    this.txtBxWS.BackColor = System.Drawing.Color.Red;
                    missingVals = true;
                }
            }

            if (chkBxLyrFltr.Checked && txtBxLyrFltr.Text == "")
            {
                this.txtBxLyrFltr.BackColor = System.Drawing.Color.Red;
                missingVals = true;
            }

            if (missingVals) { return; }

            if (this.Objects.Count == 0)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("No objects selected");
                return;
            }
            if (this.SelectedAlign == "")
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("No alignment selected");
                return;
            }

            // The message given by the MessageBox will appear so make sure the
            // cursor location has been reset on the screen.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The button has no DialogResult, so the dialog stays open after the report and
            // another report can be made; the cursor is reset to the default when the call
            // returns.
            Reports_Support.ReportLengths(this.Objects, this.SelectedAlign, this.LenPrec, this.StaPrec, this.FilePath.Text, txtBxWS.Text);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void btnHelp_Click(object sender, System.EventArgs e) {
            Common.GetHelpResources(HelpKey, true, "https://kb.example/Content/Default.htm");
        }

        string SelectedAlign
        {
            // After the constructor an item is always selected, so this returns either "" or an
            // alignment name.
            get { return (string)this.alignmentsCB.SelectedItem; }
        }

        /// <summary>
        /// The spinners keep the default minimum of 0 and allow whole values only, so these give
        /// 0–4 for length and 0–2 for station and offset.
        /// </summary>
        int LenPrec { get { return System.Convert.ToInt32(lenPrec.Value); } }
        int StaPrec { get { return System.Convert.ToInt32(staPrec.Value); } }
        int OsPrec { get { return System.Convert.ToInt32(osPrec.Value); } }
        string HelpKey { get; set; }
        #endregion

        /// <summary>
        /// The working id set read by the preview, the total and the report; handlers replace or
        /// clear it, and ObjectsOrig mirrors the last plain pick.
        /// </summary>
        ObjectIdCollection Objects = new ObjectIdCollection();
        ObjectIdCollection ObjectsOrig = new ObjectIdCollection();

        private void BtnClick_SelObjs(object sender, System.EventArgs e)
        {
            // Picking clears the red mark on the layer box and blanks the count while the prompt
            // is active.
            this.txtBxLyrFltr.BackColor = SystemColors.Window;

            this.txtSelectionCount.Text = "  ";

            Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;

            // StartUserInteraction gives the editor control from the modal dialog while the pick
            // prompt runs, and returns control to the dialog when disposed.
            using (ed.StartUserInteraction(this))
            {
                Objects =
                    Acad.Doc_Support.SelectObjects(
                        "\nSelect objects: ",
                        ValidObjectsForAligning,
                        false
                        );
            }

            // The raw pick is copied into ObjectsOrig before GetObjectIds, which may add
            // same-layer entities to Objects; unticking "All objects on selected layers" restores
            // this copy.
            ObjectsOrig.Clear();
            foreach (ObjectId o in Objects)
            {
                ObjectsOrig.Add(o);
            }

            GetObjectIds();

            this.txtSelectionCount.Text = Objects.Count.ToString() + " objects selected.";

            GetTotalLength();

            // Removes the selection highlight left by the pick and regenerates so the display
            // matches.
            foreach (ObjectId id in Objects) {
                Doc_Support.UnHighlightEntity(id); 
            }
            ed.Regen();
        }
        private void ChkChg_LyrFltr(object sender, System.EventArgs e)
        {
            txtBxLyrFltr.BackColor = SystemColors.Window;

            // Switching between layer-filter mode and pick mode discards the whole previous set.
            // With the box ticked, GetObjectIds then rebuilds Objects from the layer text; with it
            // unticked, Objects stays empty and the total is blank.
            foreach (ObjectId id in Objects)
            {
                Doc_Support.UnHighlightEntity(id);
            }
            Objects.Clear();
            ObjectsOrig.Clear();
            GetObjectIds();
            GetTotalLength();

            if (chkBxLyrFltr.Checked)
            {
                btnSelObjs.Enabled = false;
                chkBxByLyr.Enabled = false;
                txtBxLyrFltr.Enabled = true;
            }
            else
            {
                btnSelObjs.Enabled = true;
                chkBxByLyr.Enabled = true;
                txtBxLyrFltr.Enabled = false;
            }
        }

        private void BtnClick_Cout(object sender, System.EventArgs e)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;

            using (ed.StartUserInteraction(this))
            {
                // Highlights the current set, then blocks on a string prompt whose default is ESC,
                // so the user can look at the drawing until they answer; the typed value is
                // ignored.
                foreach (ObjectId x in Objects) {
                    Doc_Support.HighlightEntity(x);
                }

                PromptStringOptions pso = new PromptStringOptions("\nTo return, hit ");
                pso.DefaultValue = "ESC";
                pso.UseDefaultValue = true;
                ed.GetString(pso);
            }

            // To ensure highlighting is removed because the cursor has returned to                 
            // Civil3D if Objects appear selected their color may be incorrect.
            foreach (ObjectId id in Objects) {
                Doc_Support.UnHighlightEntity(id);
            }
            ed.Regen();
        }

        // Gets the Ids from the text box.
        private void GetObjectIds()
        {
            // In layer-filter mode the text is split on commas with no trimming, so "A, B" queries
            // the layers "A" and " B", and every valid entity on each named layer is added.
            if (chkBxLyrFltr.Checked)
            {
                Objects.Clear();
                string[] layerarray = txtBxLyrFltr.Text.Split(',');
                foreach (string layer in layerarray)
                {
                    foreach (ObjectId id in Acad.Doc_Support.GetEntitiesOnLayer(layer, ValidObjectsForAligning))
                    {
                        Objects.Add(id);
                    }
                }
            }
            else if (chkBxByLyr.Checked)
            {
                // By-layer mode: the current set is saved to ObjectsOrig, then each entity's layer
                // is read and every valid entity on that layer that is not already present is
                // added. For example, 2 picked lines on a layer that holds 5 valid entities give 5
                // ids.
                Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;

                ObjectsOrig.Clear();
                foreach (ObjectId o in Objects) { ObjectsOrig.Add(o); }

                ObjectIdCollection newObjs = new ObjectIdCollection();
                using (Transaction t = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in Objects)
                    {
                        foreach (ObjectId newId in Acad.Doc_Support.GetEntitiesOnLayer(((Autodesk.AutoCAD.DatabaseServices.Entity)t.GetObject(id, OpenMode.ForRead)).Layer, ValidObjectsForAligning))
                        {
                            if (!Objects.Contains(newId) && !newObjs.Contains(newId))
                            {
                                newObjs.Add(newId);
                            }
                        }
                    }
                }
                foreach (ObjectId cv in newObjs) { Objects.Add(cv); }
            }
            this.txtSelectionCount.Text = Objects.Count.ToString() + " objects selected.";
        }

        // The allows the user to select objects by layer.
        private void ChkChanged_SelLyrs(object sender, System.EventArgs e)
        {
            // Ticking widens the set to the entities on the picked entities' layers; unticking
            // restores the saved pick from ObjectsOrig. Either way the count and total are
            // refreshed.
            foreach (ObjectId id in Objects)
            {
                Doc_Support.UnHighlightEntity(id);
            }
            if (chkBxByLyr.Checked)
            {
                GetObjectIds();
            }
            else
            {
                Objects.Clear();
                foreach (ObjectId id in ObjectsOrig)
                {
                    Objects.Add(id);
                }
            }
            this.txtSelectionCount.Text = Objects.Count.ToString() + " objects selected.";

            GetTotalLength();
        }

        // Hides/shows items dependent upon whether by alignment is selected or not.
        private void SelChanged_Ali(object sender, System.EventArgs e)
        {
            // The Output group (worksheet name and file path) is only usable once a real alignment
            // is chosen.
            if (SelectedAlign == "")
            {
                this.grpBxOutput.Enabled = false;
                return; 
            }
            grpBxOutput.Enabled = true;
        }

        /// <summary>
        /// The unformatted sum is cached so that a precision change or a clipboard copy can
        /// reformat it without reading the drawing again.
        /// </summary>
        private double TotalLength;
        private void GetTotalLength()
        {
            // An empty set blanks the label and tooltip and sets the total to zero without opening
            // a transaction.
            if (Objects.Count == 0)
            {
                TotalLength = 0;
                lblLen.Text = "";
                ToolTip1.SetToolTip(lblLen, "");
                return;
            }

            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            double len = 0;

            using (doc.LockDocument())
            {
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in Objects)
                    {
                        string name = id.ObjectClass.DxfName;

                        double ln = 0;
                        Curve3d c3d;
                        // Alignments use their Length property and feature lines and survey
                        // figures use Length3D. Their ortho projection onto a default Plane is
                        // still converted to a geometry curve, because the code after the branches
                        // reads its parameter interval.
                        if (name == "AECC_ALIGNMENT")
                        {
                            Autodesk.Civil.DatabaseServices.Alignment ali = trans.GetObject(id, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Alignment;
                            ln = ali.Length;

                            var projectedCurve = ali.GetOrthoProjectedCurve(new Plane());
                            c3d = projectedCurve.GetGeCurve();
                            projectedCurve.Dispose();
                        }
                        else if (name == "AECC_SVFIGURE" ||
                            name == "AECC_FEATURE_LINE" ||
                            name == "AECC_AUTO_CORRIDOR_FEATURE_LINE" ||
                            name == "AECC_AUTO_FEATURE_LINE" ||
                            name == "AECC_SVFIGURE")
                        {
                            Autodesk.Civil.DatabaseServices.FeatureLine fl = trans.GetObject(id, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.FeatureLine;
                            ln = fl.Length3D;

                            var projectedCurve = fl.GetOrthoProjectedCurve(new Plane());
                            c3d = projectedCurve.GetGeCurve();
                            projectedCurve.Dispose();
                        }
                        else
                        {
                            // Plain curves keep ln at 0, so their length is measured on the
                            // geometry curve over its full parameter range.
                            Curve crv = trans.GetObject(id, OpenMode.ForRead) as Curve;
                            c3d = crv.GetGeCurve();
                            crv.Dispose();
                        }

                        double low = c3d.GetInterval().LowerBound;
                        double high = c3d.GetInterval().UpperBound;

                        // The measured curve length is only used when the entity gave no length of
                        // its own; a line from (0,0) to (3,4) gives ln = 0, so GetLength returns
                        // 5.
                        if (ln == 0)
                        {
                            ln = c3d.GetLength(low, high, 0);
                        }

                        len = len + ln;
                    }
                    // Nothing is changed; committing just ends the read-only transaction normally.
                    trans.Commit();
                }
            }
            TotalLength = len;
            if (TotalLength > 0)
            {
                // The length spinner sets the decimals: 1234.5678 with precision 2 is shown as
                // "1234.57 FT", and the unit text is always FT.
                lblLen.Text = TotalLength.ToString("F" + lenPrec.Value.ToString()) + " FT";
                ToolTip1.SetToolTip(lblLen, "Total length of selected entities.\nClick to copy value.");
            }
            else
            {
                lblLen.Text = "";
                ToolTip1.SetToolTip(lblLen, "");
            }
        }

        // Copies the total length to the clipboard.
        private void TotalLengthClick_CopyToClipBoard(object sender, System.EventArgs e)
        {
            // Copies the number without the " FT" suffix, using the same precision as the label;
            // the empty-label check means nothing is copied when the total is zero.
            if (this.lblLen.Text != "") {
                System.Windows.Forms.Clipboard.SetText(TotalLength.ToString("F" + lenPrec.Value.ToString()));
                this.ToolTip1.Show("Copied", this, lblLen.Location.X, lblLen.Location.Y, 3000);
            }
        }
        private void PrecChanged_UpdateLength(object sender, System.EventArgs e)
        {
            // Uses the cached TotalLength, so a precision change never reads the drawing again.
            if (TotalLength > 0)
            {
                lblLen.Text = TotalLength.ToString("F" + lenPrec.Value.ToString()) + " FT";
            }
            else
            {
                lblLen.Text = "";
            }
        }
        private void LayerChanged(object sender, System.EventArgs e)
        {
            // Runs on every text change in the layer box, so each keystroke queries the layers
            // again and recomputes the count and total.
            GetObjectIds();
            GetTotalLength();
        }
        private void WS_Typing(object sender, KeyEventArgs e)
        {
            // Any key press in the worksheet box clears the red mark that btnOK_Click sets when
            // the name is missing.
            this.txtBxWS.BackColor = SystemColors.Window;
        }
    }
}

/*
 * Runs a dialog that builds a working set of curve-like drawing entities (polylines, circles,
 * ellipses, splines and Civil 3D parcels, catchments, alignments and feature lines), shows their
 * summed plan area, and passes them with the chosen settings to Reports_Support. The set lives in
 * Objects and is built one of three ways: by picking in the drawing, by picking plus every
 * matching entity on the picked entities' layers, or from every matching entity on layers typed
 * into the filter box. Every change to the set goes through GetObjectIds and then GetTotalArea,
 * which caches the raw sum in TotalArea. The precision and units handlers only reformat that
 * cached value. Create Report checks the output fields and the alignment before handing off.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalnoLio.Civil3D
{
    internal class ReportAreasModalDialog : Form
    {
        /******************************************** Automatically called methods and properties *************************************************/
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Button btnOK;
        private ToolTip ToolTip1;
        private Button SaveAsButton;
        private TextBox FilePath;
        private SaveFileDialog saveFileDialog1;
        private GroupBox groupBox1;
        private NumericUpDown areaPrec;
        private NumericUpDown staPrec;
        private Label label4;
        private Label lblSta;
        private ComboBox unitsCB;
        private Label label2;
        private GroupBox groupBox2;
        private ComboBox alignmentsCB;
        private Button btnHelp;
        private GroupBox groupBox3;
        private TextBox txtBxLyrFltr;
        private CheckBox chkBxLyrFltr;
        private CheckBox chkBxByLyr;
        private Button btnSelObjs;
        private Label txtSelectionCount;
        private Label txtCnt;
        private Button btnCnt;
        private Label lblArea;
        private Button btnLbls;
        private GroupBox grpBx_Output;
        private TextBox txtBxWS;
        private Label lblWS;

        /// <summary>
        /// Returns the alignment name in the combo box. The blank first entry yields an empty
        /// string, which the handlers treat as no alignment chosen.
        /// </summary>
        private string SelectedAlign
        {
            get
            {
                return (string)alignmentsCB.SelectedItem;
            }
        }

        /// <summary>
        /// Whole decimal places for areas, 0 to 4 by the spinner's range, used to build the F0 to
        /// F4 format strings.
        /// </summary>
        private int AreaPrec
        {
            get
            {
                return Convert.ToInt32(areaPrec.Value);
            }
        }

        /// <summary>
        /// Decimal places for stations, 0 to 2 by the spinner's range. It is only passed on to the
        /// report.
        /// </summary>
        private int StaPrec
        {
            get
            {
                return Convert.ToInt32(staPrec.Value);
            }
        }

        /// <summary>
        /// Either SF or SY, the two items of unitsCB. SY makes every displayed and copied area
        /// divide by 9.
        /// </summary>
        private string Units
        {
            get
            {
                return (string)unitsCB.SelectedItem;
            }
        }
        /**********************************************************************************************************************************/

        private double TotalArea;

        /// <summary>
        /// Key handed to Common.GetHelpResources when Help is clicked.
        /// </summary>
        private string HelpKey { get; set; }
        List<string> typeList = new List<string>() { "Polyline", "Polyline2d", "Polyline3d", "Circle", "Ellipse", "Spline", "Parcel",
                                                        "Catchment", "Alignment", "FeatureLine", "CorridorFeatureLine", "AutoFeatureLine"};
        /// <summary>
        /// Current working set: it is passed to the report and to the label command, and it is
        /// rebuilt by every selection handler.
        /// </summary>
        private Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection Objects = new Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection();
        /// <summary>
        /// The user's own pick, saved before the by-layer expansion so it can be restored when that
        /// option is cleared.
        /// </summary>
        private Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection ObjectsOrig = new Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection();

        public ReportAreasModalDialog(string helpKey)
        {
            InitializeComponent();

            HelpKey = helpKey;

            // Close ends the dialog with Cancel. The designer also makes it the CancelButton, so
            // Esc does the same.
            btnCancel.DialogResult = DialogResult.Cancel;

            // The layer filter starts off, so the else branch applies: picking and the by-layer
            // option are enabled and the filter text box is disabled.
            chkBxLyrFltr.Checked = false;

            if (chkBxLyrFltr.Checked)
            {
                btnSelObjs.Enabled = false;
                chkBxByLyr.Enabled = false;
                txtBxLyrFltr.Enabled = true;
                txtSelectionCount.Text = " ";
                txtSelectionCount.Enabled = false;
            }
            else
            {
                btnSelObjs.Enabled = true;
                chkBxByLyr.Enabled = true;
                txtBxLyrFltr.Enabled = false;
                txtSelectionCount.Enabled = true;
            }

            // A blank entry is added before sorting. An empty string sorts ahead of any name, so
            // index 0 is the blank "no alignment" choice.
            List<string> aliList = new List<string> { "" };
            aliList.AddRange(Alignments_Support.GetAlignmentNames(false));
            aliList.Sort();
            foreach (string ali in aliList)
                alignmentsCB.Items.Add(ali);

            // Setting index 0 raises SelChanged_Ali, which disables the Output group until an
            // alignment is chosen. Index 1 of unitsCB makes SY the default unit.
            alignmentsCB.SelectedIndex = 0;
            unitsCB.SelectedIndex = 1;
            saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
        }

        /***************************************** Automatically called methods ****************************************************/
        private void SaveAsButton_Click(object sender, EventArgs e)
        {
            // Clears any red error marking left by a failed Create Report.
            FilePath.BackColor = System.Drawing.SystemColors.Window;

            // Only the chosen path is stored. OverwritePrompt is off in the designer, so an
            // existing workbook can be picked without a confirmation.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                string file_path = saveFileDialog1.FileName;
                FilePath.Text = file_path;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The file path and worksheet name are only required once an alignment is chosen. The
            // filter text is required whenever filter mode is on.
            bool error = false;
            if (SelectedAlign != "")
            {
                if (FilePath.Text == "")
                {
                    FilePath.BackColor = System.Drawing.Color.Red;
                    error = true;
                }
                if (txtBxWS.Text == "")
                {
                    txtBxWS.BackColor = System.Drawing.Color.Red;
                    error = true;
                }
            }
            if (chkBxLyrFltr.Checked == true && txtBxLyrFltr.Text == "")
            {
                txtBxLyrFltr.BackColor = System.Drawing.Color.Red;
                error = true;
            }

            // Every missing field is marked before returning, so the user sees all problems at
            // once.
            if (error)
                return;

            if (Objects.Count == 0)
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("No objects selected");
                return;
            }

            // The report never runs without an alignment, so the file and worksheet checks above
            // always apply to a run.
            if (SelectedAlign == "")
            {
                Autodesk.AutoCAD.ApplicationServices.Application.ShowAlertDialog("No alignment selected");
                return;
            }

            // btnOK has no DialogResult, so the dialog stays open after the report and several
            // reports can be made in one session.
            Cursor.Current = Cursors.WaitCursor;
            Reports_Support.ReportAreas(Objects, SelectedAlign, AreaPrec, StaPrec, Units, FilePath.Text, txtBxWS.Text);
            Cursor.Current = Cursors.Default;
        }

        /****************************************************************************************************************************/

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://helpdesk.example/Content/Default.htm");
        }

        //btnClick: Select objects
        private void BtnClick_SelObjs(object sender, EventArgs e)
        {
            // Clears the red marking from the filter box, since a new pick replaces any
            // filter-based set.
            txtBxLyrFltr.BackColor = System.Drawing.SystemColors.Window;

            txtSelectionCount.Text = "  ";
            Autodesk.AutoCAD.EditorInput.Editor Editor = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            // StartUserInteraction hides the dialog so the user can pick in the drawing, and
            // restores it when the using block ends.
            using (Autodesk.AutoCAD.EditorInput.EditorExtension.StartUserInteraction(Editor, this))
            {
                // The filter limits the pick to the same DXF types that GetObjectIds looks for on
                // layers. The result replaces any earlier set.
                Objects = Acad.Doc_Support.SelectObjects("\nSelect objects: ", "POLYLINE,LWPOLYLINE,POLYLINE2D,POLYLINE3D,CIRCLE,ELLIPSE,SPLINE,AECC_PARCEL,AECC_CATCHMENT,AECC_ALIGNMENT,AECC_FEATURE_LINE,AECC_AUTO_CORRIDOR_FEATURE_LINE,AECC_AUTO_FEATURE_LINE", false);
            }

            // Runs before the count and area, so a checked "All objects on selected layers"
            // expands the fresh pick.
            GetObjectIds();
            txtSelectionCount.Text = Objects.Count.ToString() + " objects selected.";
            GetTotalArea();
            // Picked entities are unhighlighted and the view regenerated so no selection highlight
            // stays behind.
            foreach (var o in Objects)
            {
                Acad.Doc_Support.UnHighlightEntity((Autodesk.AutoCAD.DatabaseServices.ObjectId)o);
            }
            Editor.Regen();
        }

        //ChkChanged: layer filter
        private void ChkChg_LyrFltr(object sender, EventArgs e)
        {
            txtBxLyrFltr.BackColor = System.Drawing.SystemColors.Window;

            // Switching filter mode on or off discards both the set and its snapshot, so nothing
            // from the other mode carries over.
            foreach (var o in Objects)
            {
                Acad.Doc_Support.UnHighlightEntity((Autodesk.AutoCAD.DatabaseServices.ObjectId)o);
            }

            Objects.Clear();
            ObjectsOrig.Clear();
            // When the filter has just been turned on, this rebuilds the set from the text box.
            // Otherwise the set stays empty until objects are picked.
            GetObjectIds();
            GetTotalArea();

            // In filter mode the set comes only from layer names, so picking and the by-layer
            // option are disabled.
            if (chkBxLyrFltr.Checked == true)
            {
                btnSelObjs.Enabled = false;
                chkBxByLyr.Enabled = false;
                txtBxLyrFltr.Enabled = true;
                return;
            }
            else
            {
                btnSelObjs.Enabled = true;
                chkBxByLyr.Enabled = true;
                txtBxLyrFltr.Enabled = false;
            }
        }

        //btnClick: Preview selected objects
        private void BtnClick_Cout(object sender, EventArgs e)
        {
            Autodesk.AutoCAD.EditorInput.Editor Editor = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            // The dialog is hidden while the set is highlighted. GetString simply waits for the
            // user to answer or press Esc before the dialog returns.
            using (Autodesk.AutoCAD.EditorInput.EditorExtension.StartUserInteraction(Editor, this))
            {
                foreach (var o in Objects)
                {
                    Acad.Doc_Support.HighlightEntity((Autodesk.AutoCAD.DatabaseServices.ObjectId)o);
                }
                Autodesk.AutoCAD.EditorInput.PromptStringOptions EscPrompt = new Autodesk.AutoCAD.EditorInput.PromptStringOptions("\nTo return, hit ");
                EscPrompt.DefaultValue = "ESC";
                EscPrompt.UseDefaultValue = true;
                Editor.GetString(EscPrompt);
            }
            // Highlighting is removed and the view regenerated after the pause, whatever the user
            // typed.
            foreach (var o in Objects)
            {
                Acad.Doc_Support.UnHighlightEntity((Autodesk.AutoCAD.DatabaseServices.ObjectId)o);
            }
            Editor.Regen();
        }

        /// <summary>
        /// Compiles the object ids.
        /// </summary>
        private void GetObjectIds()
        {
            // Filter mode rebuilds the whole set from the comma-separated names. Each piece is
            // passed as typed with no trimming, so "A, B" passes " B" with its leading space.
            if (chkBxLyrFltr.Checked == true)
            {
                Objects.Clear();
                foreach (var lyr in txtBxLyrFltr.Text.Split(','))
                {
                    foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oid in Acad.Doc_Support.GetEntitiesOnLayer(lyr, "POLYLINE,LWPOLYLINE,POLYLINE2D,POLYLINE3D,CIRCLE,ELLIPSE,SPLINE,AECC_PARCEL,AECC_CATCHMENT,AECC_ALIGNMENT,AECC_FEATURE_LINE,AECC_AUTO_CORRIDOR_FEATURE_LINE,AECC_AUTO_FEATURE_LINE"))
                    {
                        Objects.Add(oid);
                    }
                }
            }
            else if (chkBxByLyr.Checked == true)
            {
                Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
                
                // Snapshots the current pick so ChkChanged_SelLyrs can restore it when the option
                // is cleared.
                ObjectsOrig.Clear();
                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oid in Objects)
                {
                    ObjectsOrig.Add(oid);
                }

                // New ids are gathered separately and appended after the loop because Objects is
                // being enumerated. Checking both collections keeps each id once: two picked lines
                // on layer X add the rest of X only once.
                Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection more_oid = new Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection();
                using (Autodesk.AutoCAD.DatabaseServices.Transaction Tx = db.TransactionManager.StartTransaction())
                {
                    foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oid in Objects)
                    {
                        // The layer is queried once per picked entity, so picks that share a layer
                        // repeat the query. The Contains checks then discard the repeats.
                        string lyr = ((Autodesk.AutoCAD.DatabaseServices.Entity)Tx.GetObject(oid, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead)).Layer;
                        foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oid_x in Acad.Doc_Support.GetEntitiesOnLayer(lyr, "POLYLINE,LWPOLYLINE,POLYLINE2D,POLYLINE3D,CIRCLE,ELLIPSE,SPLINE,AECC_PARCEL,AECC_CATCHMENT,AECC_ALIGNMENT,AECC_FEATURE_LINE,AECC_AUTO_CORRIDOR_FEATURE_LINE,AECC_AUTO_FEATURE_LINE"))
                        {
                            if (!Objects.Contains(oid_x) && !more_oid.Contains(oid_x))
                            {
                                more_oid.Add(oid_x);
                            }
                        }
                    }
                }
                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oid in more_oid)
                {
                    Objects.Add(oid);
                }
            }

            // Shown in every mode, including when neither box is checked and the set is left
            // unchanged.
            txtSelectionCount.Text = Objects.Count.ToString() + " objects selected.";
        }

        private void ChkChanged_SelLyrs(object sender, EventArgs e)
        {
            foreach (var o in Objects)
            {
                Acad.Doc_Support.UnHighlightEntity((Autodesk.AutoCAD.DatabaseServices.ObjectId)o);
            }

            // Checking the option expands the set through the by-layer branch of GetObjectIds.
            if (chkBxByLyr.Checked == true)
            {
                GetObjectIds();
            }
            else
            {
                // Clearing the option restores the snapshot taken when it was checked, which drops
                // the layer-mates that were added.
                Objects.Clear();
                foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oid in ObjectsOrig)
                {
                    Objects.Add(oid);
                }
            }
            
            txtSelectionCount.Text = Objects.Count.ToString() + " objects selected.";

            GetTotalArea();
        }

        private void SelChanged_Ali(object sender, EventArgs e)
        {
            // The Output group is usable only with an alignment, matching the checks in
            // btnOK_Click.
            if (SelectedAlign == "")
            {
                grpBx_Output.Enabled = false;
            }
            else
            {
                grpBx_Output.Enabled = true;
            }
        }

        private void GetTotalArea()
        {
            // An empty set resets the cached total and clears the label and its tooltip, so no
            // stale value can be copied.
            if (Objects.Count == 0)
            {
                TotalArea = 0.0;
                lblArea.Text = "";
                ToolTip1.SetToolTip(lblArea, "");
                return;
            }

            Autodesk.AutoCAD.ApplicationServices.Document acDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Autodesk.AutoCAD.DatabaseServices.Database acCurDb = acDoc.Database;
            double total = 0.0;
            using (acDoc.LockDocument())
            {
                using (Autodesk.AutoCAD.DatabaseServices.Transaction Tx = acCurDb.TransactionManager.StartTransaction())
                {
                    foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId oid in Objects)
                    {
                        Autodesk.AutoCAD.DatabaseServices.Curve curv = Tx.GetObject(oid, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Curve;
                        if (curv.GetType() != typeof(Autodesk.Civil.DatabaseServices.Site))
                        {
                            // Each curve is projected onto a default Plane before its Area is
                            // read, so the area is measured in plan. A curve whose Area throws
                            // adds nothing to the sum.
                            Autodesk.AutoCAD.DatabaseServices.Curve projCurv = curv.GetOrthoProjectedCurve(new Autodesk.AutoCAD.Geometry.Plane());

                            try
                            {
                                double curArea = projCurv.Area;
                                total += curArea;
                            }
                            catch { }
                            projCurv.Dispose();
                            curv.Dispose();
                        }
                    }
                    // The transaction only reads, so committing changes nothing in the drawing.
                    Tx.Commit();
                }
            }
            TotalArea = total;
            // Example: with a sum of 1350 and SY chosen, the conversion is 9, and an area
            // precision of 2 gives "150.00 SY". With SF the same sum shows "1350.00 SF". A sum of
            // zero clears the label.
            if (TotalArea > 0.0)
            {
                double conversion = 1.0;
                if (Units == "SY")
                    conversion = 9.0;
                lblArea.Text = (TotalArea / conversion).ToString("F" + AreaPrec.ToString()) + " " + Units;
                ToolTip1.SetToolTip(lblArea, "Total area of selected entities.\nClick to copy value.");
            }
            else
            {
                lblArea.Text = "";
                ToolTip1.SetToolTip(lblArea, "");
            }
        }

        private void TotalAreaClick_CopyToClipBoard(object sender, EventArgs e)
        {
            // Copies only when a total is shown. The clipboard gets the number in the label's
            // format without the unit, e.g. 150.00, and the "Copied" tip shows for 3000 ms at the
            // label's position.
            if (lblArea.Text != "")
            {
                double conversion = 1.0;
                if (Units == "SY")
                    conversion = 9.0;
                Clipboard.SetText((TotalArea / conversion).ToString("F" + AreaPrec.ToString()));
                ToolTip1.Show("Copied", this, lblArea.Location.X, lblArea.Location.Y, 3000);
            }
        }

        /// <summary>
        /// Changedprecision update area report.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void PrecChanged_UpdateArea(object sender, EventArgs e)
        {
            // Reformats the cached TotalArea without re-reading the drawing: 1234.5678 SF at
            // precision 1 shows 1234.6 SF.
            if (TotalArea > 0.0)
            {
                double conversion = 1.0;
                if (Units == "SY")
                    conversion = 9.0;
                lblArea.Text = (TotalArea / conversion).ToString("F" + AreaPrec.ToString()) + " " + Units;
            }
            else
            {
                lblArea.Text = "";
            }
        }

        /// <summary>
        /// Refreshes the selection when the layer filter changes.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void LayerChanged(object sender, EventArgs e)
        {
            // TextChanged fires on each keystroke in the filter box, so every edit re-queries the
            // layers and recomputes the area.
            GetObjectIds();
            GetTotalArea();
        }

        private void UnitsChanged_UpdateArea(object sender, EventArgs e)
        {
            // Same reformatting as for precision. Switching from SF to SY turns a cached 900 into
            // 100 at the current precision.
            if (TotalArea > 0.0)
            {
                double conversion = 1.0;
                if (Units == "SY")
                    conversion = 9.0;
                lblArea.Text = (TotalArea / conversion).ToString("F" + AreaPrec.ToString()) + " " + Units;
            }
            else
            {
                lblArea.Text = "";
            }
        }

        private void btnClick_AddLabels(object sender, EventArgs e)
        {
            // Labels whatever is in the working set with the current precision and units, without
            // the checks that Create Report makes.
            Reports_Support.AddAreaLabels(Objects, AreaPrec, Units);
        }

        private void WS_Typing(object sender, KeyEventArgs e)
        {
            // Any key pressed in the worksheet box clears the red marking set by btnOK_Click.
            txtBxWS.BackColor = System.Drawing.SystemColors.Window;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which owns ToolTip1, before the base
            // form cleans up its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It also wires the handlers above, e.g. txtBxLyrFltr.TextChanged to
        /// LayerChanged and lblArea.Click to the clipboard copy. It makes btnOK the AcceptButton,
        /// so Enter creates the report.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.lblSta = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSelectionCount = new System.Windows.Forms.Label();
            this.txtCnt = new System.Windows.Forms.Label();
            this.lblArea = new System.Windows.Forms.Label();
            this.btnLbls = new System.Windows.Forms.Button();
            this.SaveAsButton = new System.Windows.Forms.Button();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.areaPrec = new System.Windows.Forms.NumericUpDown();
            this.staPrec = new System.Windows.Forms.NumericUpDown();
            this.unitsCB = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.alignmentsCB = new System.Windows.Forms.ComboBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnCnt = new System.Windows.Forms.Button();
            this.txtBxLyrFltr = new System.Windows.Forms.TextBox();
            this.chkBxLyrFltr = new System.Windows.Forms.CheckBox();
            this.chkBxByLyr = new System.Windows.Forms.CheckBox();
            this.btnSelObjs = new System.Windows.Forms.Button();
            this.grpBx_Output = new System.Windows.Forms.GroupBox();
            this.txtBxWS = new System.Windows.Forms.TextBox();
            this.lblWS = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.areaPrec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.staPrec)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpBx_Output.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(100, 387);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(9, 387);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Create Report";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(180, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Units:";
            this.ToolTip1.SetToolTip(this.label2, "Area units to report");
            // 
            // lblSta
            // 
            this.lblSta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSta.AutoSize = true;
            this.lblSta.Location = new System.Drawing.Point(6, 22);
            this.lblSta.Name = "lblSta";
            this.lblSta.Size = new System.Drawing.Size(89, 13);
            this.lblSta.TabIndex = 10;
            this.lblSta.Text = "Station Precision:";
            this.ToolTip1.SetToolTip(this.lblSta, "Number of places right of the decimal");
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 51);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Area Precision:";
            this.ToolTip1.SetToolTip(this.label4, "Number of places right of the decimal");
            // 
            // txtSelectionCount
            // 
            this.txtSelectionCount.AutoSize = true;
            this.txtSelectionCount.Location = new System.Drawing.Point(94, 52);
            this.txtSelectionCount.Name = "txtSelectionCount";
            this.txtSelectionCount.Size = new System.Drawing.Size(13, 13);
            this.txtSelectionCount.TabIndex = 20;
            this.txtSelectionCount.Text = "  ";
            this.ToolTip1.SetToolTip(this.txtSelectionCount, "Number of places right of the decimal");
            // 
            // txtCnt
            // 
            this.txtCnt.AutoSize = true;
            this.txtCnt.Location = new System.Drawing.Point(150, 101);
            this.txtCnt.Name = "txtCnt";
            this.txtCnt.Size = new System.Drawing.Size(13, 13);
            this.txtCnt.TabIndex = 22;
            this.txtCnt.Text = "  ";
            this.ToolTip1.SetToolTip(this.txtCnt, "Number of places right of the decimal");
            // 
            // lblArea
            // 
            this.lblArea.AutoSize = true;
            this.lblArea.Location = new System.Drawing.Point(150, 101);
            this.lblArea.Name = "lblArea";
            this.lblArea.Size = new System.Drawing.Size(13, 13);
            this.lblArea.TabIndex = 23;
            this.lblArea.Text = "  ";
            this.ToolTip1.SetToolTip(this.lblArea, "Number of places right of the decimal");
            this.lblArea.Click += new System.EventHandler(this.TotalAreaClick_CopyToClipBoard);
            // 
            // btnLbls
            // 
            this.btnLbls.Location = new System.Drawing.Point(184, 47);
            this.btnLbls.Name = "btnLbls";
            this.btnLbls.Size = new System.Drawing.Size(77, 21);
            this.btnLbls.TabIndex = 22;
            this.btnLbls.Text = "Add Labels";
            this.ToolTip1.SetToolTip(this.btnLbls, "Adds MText area labels to the selected objects");
            this.btnLbls.UseVisualStyleBackColor = true;
            this.btnLbls.Click += new System.EventHandler(this.btnClick_AddLabels);
            // 
            // SaveAsButton
            // 
            this.SaveAsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SaveAsButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SaveAsButton.Image = global::DalnoLio.Properties.Resources.Find16;
            this.SaveAsButton.Location = new System.Drawing.Point(3, 48);
            this.SaveAsButton.Margin = new System.Windows.Forms.Padding(0);
            this.SaveAsButton.Name = "SaveAsButton";
            this.SaveAsButton.Size = new System.Drawing.Size(24, 24);
            this.SaveAsButton.TabIndex = 8;
            this.SaveAsButton.UseVisualStyleBackColor = true;
            this.SaveAsButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // FilePath
            // 
            this.FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FilePath.Location = new System.Drawing.Point(30, 49);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(231, 20);
            this.FilePath.TabIndex = 9;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xlsx";
            this.saveFileDialog1.Filter = "Excel Files|*.xlsx";
            this.saveFileDialog1.OverwritePrompt = false;
            this.saveFileDialog1.Title = "Save File As...";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnLbls);
            this.groupBox1.Controls.Add(this.areaPrec);
            this.groupBox1.Controls.Add(this.staPrec);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lblSta);
            this.groupBox1.Controls.Add(this.unitsCB);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(9, 207);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(267, 84);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Settings";
            // 
            // areaPrec
            // 
            this.areaPrec.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.areaPrec.Location = new System.Drawing.Point(101, 49);
            this.areaPrec.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.areaPrec.Name = "areaPrec";
            this.areaPrec.Size = new System.Drawing.Size(46, 20);
            this.areaPrec.TabIndex = 13;
            this.areaPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.areaPrec.ValueChanged += new System.EventHandler(this.PrecChanged_UpdateArea);
            // 
            // staPrec
            // 
            this.staPrec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.staPrec.Location = new System.Drawing.Point(101, 20);
            this.staPrec.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.staPrec.Name = "staPrec";
            this.staPrec.Size = new System.Drawing.Size(46, 20);
            this.staPrec.TabIndex = 12;
            this.staPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // unitsCB
            // 
            this.unitsCB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.unitsCB.DisplayMember = "1";
            this.unitsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.unitsCB.FormattingEnabled = true;
            this.unitsCB.Items.AddRange(new object[] {
            "SF",
            "SY"});
            this.unitsCB.Location = new System.Drawing.Point(215, 19);
            this.unitsCB.Name = "unitsCB";
            this.unitsCB.Size = new System.Drawing.Size(46, 21);
            this.unitsCB.TabIndex = 8;
            this.unitsCB.SelectedIndexChanged += new System.EventHandler(this.UnitsChanged_UpdateArea);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.alignmentsCB);
            this.groupBox2.Location = new System.Drawing.Point(9, 142);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(267, 59);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Reference Alignment";
            // 
            // alignmentsCB
            // 
            this.alignmentsCB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.alignmentsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.alignmentsCB.FormattingEnabled = true;
            this.alignmentsCB.Location = new System.Drawing.Point(6, 23);
            this.alignmentsCB.Name = "alignmentsCB";
            this.alignmentsCB.Size = new System.Drawing.Size(255, 21);
            this.alignmentsCB.TabIndex = 12;
            this.alignmentsCB.SelectedIndexChanged += new System.EventHandler(this.SelChanged_Ali);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(191, 387);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 12;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.lblArea);
            this.groupBox3.Controls.Add(this.txtCnt);
            this.groupBox3.Controls.Add(this.btnCnt);
            this.groupBox3.Controls.Add(this.txtSelectionCount);
            this.groupBox3.Controls.Add(this.txtBxLyrFltr);
            this.groupBox3.Controls.Add(this.chkBxLyrFltr);
            this.groupBox3.Controls.Add(this.chkBxByLyr);
            this.groupBox3.Controls.Add(this.btnSelObjs);
            this.groupBox3.Location = new System.Drawing.Point(9, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(267, 124);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Selection";
            // 
            // btnCnt
            // 
            this.btnCnt.Location = new System.Drawing.Point(79, 97);
            this.btnCnt.Name = "btnCnt";
            this.btnCnt.Size = new System.Drawing.Size(65, 21);
            this.btnCnt.TabIndex = 21;
            this.btnCnt.Text = "Preview";
            this.btnCnt.UseVisualStyleBackColor = true;
            this.btnCnt.Click += new System.EventHandler(this.BtnClick_Cout);
            // 
            // txtBxLyrFltr
            // 
            this.txtBxLyrFltr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxLyrFltr.Location = new System.Drawing.Point(79, 71);
            this.txtBxLyrFltr.Name = "txtBxLyrFltr";
            this.txtBxLyrFltr.Size = new System.Drawing.Size(182, 20);
            this.txtBxLyrFltr.TabIndex = 19;
            this.txtBxLyrFltr.TextChanged += new System.EventHandler(this.LayerChanged);
            // 
            // chkBxLyrFltr
            // 
            this.chkBxLyrFltr.AutoSize = true;
            this.chkBxLyrFltr.Location = new System.Drawing.Point(6, 73);
            this.chkBxLyrFltr.Name = "chkBxLyrFltr";
            this.chkBxLyrFltr.Size = new System.Drawing.Size(67, 17);
            this.chkBxLyrFltr.TabIndex = 18;
            this.chkBxLyrFltr.Text = "ByLayer:";
            this.chkBxLyrFltr.UseVisualStyleBackColor = true;
            this.chkBxLyrFltr.CheckedChanged += new System.EventHandler(this.ChkChg_LyrFltr);
            // 
            // chkBxByLyr
            // 
            this.chkBxByLyr.AutoSize = true;
            this.chkBxByLyr.Location = new System.Drawing.Point(97, 27);
            this.chkBxByLyr.Name = "chkBxByLyr";
            this.chkBxByLyr.Size = new System.Drawing.Size(162, 17);
            this.chkBxByLyr.TabIndex = 16;
            this.chkBxByLyr.Text = "All objects on selected layers";
            this.chkBxByLyr.UseVisualStyleBackColor = true;
            this.chkBxByLyr.CheckedChanged += new System.EventHandler(this.ChkChanged_SelLyrs);
            // 
            // btnSelObjs
            // 
            this.btnSelObjs.Location = new System.Drawing.Point(6, 19);
            this.btnSelObjs.Name = "btnSelObjs";
            this.btnSelObjs.Size = new System.Drawing.Size(85, 30);
            this.btnSelObjs.TabIndex = 14;
            this.btnSelObjs.Text = "Select Objects";
            this.btnSelObjs.UseVisualStyleBackColor = true;
            this.btnSelObjs.Click += new System.EventHandler(this.BtnClick_SelObjs);
            // 
            // grpBx_Output
            // 
            this.grpBx_Output.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBx_Output.Controls.Add(this.txtBxWS);
            this.grpBx_Output.Controls.Add(this.lblWS);
            this.grpBx_Output.Controls.Add(this.SaveAsButton);
            this.grpBx_Output.Controls.Add(this.FilePath);
            this.grpBx_Output.Location = new System.Drawing.Point(9, 297);
            this.grpBx_Output.Name = "grpBx_Output";
            this.grpBx_Output.Size = new System.Drawing.Size(267, 77);
            this.grpBx_Output.TabIndex = 19;
            this.grpBx_Output.TabStop = false;
            this.grpBx_Output.Text = "Output";
            // 
            // txtBxWS
            // 
            this.txtBxWS.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxWS.Location = new System.Drawing.Point(97, 19);
            this.txtBxWS.Name = "txtBxWS";
            this.txtBxWS.Size = new System.Drawing.Size(164, 20);
            this.txtBxWS.TabIndex = 63;
            this.txtBxWS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WS_Typing);
            // 
            // lblWS
            // 
            this.lblWS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblWS.AutoSize = true;
            this.lblWS.Location = new System.Drawing.Point(3, 22);
            this.lblWS.Name = "lblWS";
            this.lblWS.Size = new System.Drawing.Size(93, 13);
            this.lblWS.TabIndex = 62;
            this.lblWS.Text = "Worksheet Name:";
            // 
            // ReportAreasModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 429);
            this.Controls.Add(this.grpBx_Output);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 468);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 468);
            this.Name = "ReportAreasModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Areas Report";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.areaPrec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.staPrec)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.grpBx_Output.ResumeLayout(false);
            this.grpBx_Output.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}

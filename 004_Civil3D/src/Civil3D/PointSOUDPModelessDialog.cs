/*
 * A modeless WinForms dialog that collects a point group, up to two alignments and a set of
 * radius-detection sources, then passes them to CogoPoints_Support to write station/offset and
 * radius user-defined properties to points. The constructor and the refresh button fill the lists
 * from the alignment, point group and xref helpers. A DocumentActivated subscription refills them
 * whenever another drawing becomes active, and both close paths remove it. Apply writes the
 * alignment properties first and, if radius detection is checked, then finds and applies radii. A
 * completion message follows and is hidden by a five-second timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;

using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace DalnoLio.Civil3D
{
    internal class PointSOUDPModelessDialog : Form
    {
        /// <summary>
        /// Set true in the constructor and false on both close paths; being static, it reflects the
        /// last dialog opened or closed rather than a single instance.
        /// </summary>
        public static bool IsRunning;

        /// <summary>
        /// Each of these casts SelectedItem to string, so each yields null when nothing is
        /// selected.
        /// </summary>
        private string PgNm   => (string)cmbBxPG.SelectedItem;
        private string AliNm1 => (string)cmbBxAli1.SelectedItem;
        private string AliNm2 => (string)cmbBxAli2.SelectedItem;
        private string AliFilter => (string)cmbBxType.SelectedItem;
        /// <summary>
        /// Assigned from this form's Handle in the constructor; static, so a second dialog would
        /// overwrite it.
        /// </summary>
        public static IntPtr Hndl { get; set; }
        private string HelpKey { get; set; }

        /// <summary>
        /// Copies the selected source names into a new list, so later changes to the list box do
        /// not alter the value passed on.
        /// </summary>
        private List<string> XRefs => lstBxRadSrc.SelectedItems.OfType<string>().ToList();


        #region helper methods

        /// <summary>
        /// Index 0 of both boxes is the "&lt;Clear Properties&gt;" entry, ahead of the names, and
        /// it is selected. This leaves both boxes with a selection even when no alignment of the
        /// type exists.
        /// </summary>
        private void PopulateAliListsByType(AlignmentType typ)
        {
            List<string> aliNames = Alignments_Support.GetAlignmentNames(typ);

            cmbBxAli1.Items.Clear();
            cmbBxAli2.Items.Clear();

            cmbBxAli1.Items.Add("<Clear Properties>");
            cmbBxAli2.Items.Add("<Clear Properties>");
            foreach (string nm in aliNames)
            {
                cmbBxAli1.Items.Add(nm);
                cmbBxAli2.Items.Add(nm);
            }

            cmbBxAli1.SelectedIndex = 0;
            cmbBxAli2.SelectedIndex = 0;
        }

        /// <summary>
        /// Expects at least one point group name: with an empty list, setting SelectedIndex to 0
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private void PopulatePointGroupNames()
        {
            List<string> pgNames = CogoPoints_Support.GetPointGroupNames();
            cmbBxPG.Items.Clear();
            foreach (string pgName in pgNames)
            {
                cmbBxPG.Items.Add(pgName);
            }

            cmbBxPG.SelectedIndex = 0;
        }

        /// <summary>
        /// The first entry is preselected so a source is already chosen when radius detection is
        /// switched on; as above, an empty list makes SelectedIndex = 0 throw.
        /// </summary>
        private void PopulateXrefNames()
        {
            List<string> xNames = DalnoLio.Acad.XReferences_Support.GetXRefNames(true, true);
            lstBxRadSrc.Items.Clear();
            foreach (string nm in xNames)
            {
                lstBxRadSrc.Items.Add(nm);
            }

            lstBxRadSrc.SelectedIndex = 0;
        }

        /// <summary>
        /// The case strings must match cmbBxType's items exactly; any other text leaves both
        /// alignment lists unchanged. "Miscellaneous" maps to AlignmentType.Utility, and "All" uses
        /// the bool overload with false instead of a type.
        /// </summary>
        private void PopulateAliNames()
        {
            switch (cmbBxType.SelectedItem.ToString())
            {
                case "All":

                    List<string> aliNames = Alignments_Support.GetAlignmentNames(false);

                    cmbBxAli1.Items.Clear();
                    cmbBxAli2.Items.Clear();

                    cmbBxAli1.Items.Add("<Clear Properties>");
                    cmbBxAli2.Items.Add("<Clear Properties>");
                    foreach (string nm in aliNames)
                    {
                        cmbBxAli1.Items.Add(nm);
                        cmbBxAli2.Items.Add(nm);
                    }

                    cmbBxAli1.SelectedIndex = 0;
                    cmbBxAli2.SelectedIndex = 0;

                    break;

                case "Centerline":

                    PopulateAliListsByType(AlignmentType.Centerline);
                    break;

                case "Offset":

                    PopulateAliListsByType(AlignmentType.Offset);
                    break;

                case "Curb Return":

                    PopulateAliListsByType(AlignmentType.CurbReturn);
                    break;

                case "Miscellaneous":

                    PopulateAliListsByType(AlignmentType.Utility);
                    break;

                case "Rail":

                    PopulateAliListsByType(AlignmentType.Rail);
                    break;
            }
        }
        #endregion




        #region Constructors

        
        /// <summary>
        /// InitializeComponent must run before any control is touched. Setting
        /// cmbBxType.SelectedIndex from -1 to 0 raises SelectedIndexChanged, whose handler fills
        /// the alignment lists. Reading Handle forces the window handle to be created before it is
        /// stored.
        /// </summary>
        public PointSOUDPModelessDialog(string helpKey)
        {
            InitializeComponent();

            HelpKey = helpKey;

            btnCancel.DialogResult = DialogResult.Cancel;

            IsRunning = true;
            PopulatePointGroupNames();
            cmbBxType.SelectedIndex = 0;
            cmbBxConflict.SelectedIndex = 0;
            PopulateXrefNames();

            Hndl = this.Handle;

            // Removal in BtnClick_Close and BtnClick_X works with a new delegate instance because
            // delegates compare equal by target and method.
            Application.DocumentManager.DocumentActivated +=
                new DocumentCollectionEventHandler(DocColEvent);

        }
        #endregion


        #region Process Methods

        /// <summary>
        /// Refills every list for the newly active drawing, so names from the previous drawing are
        /// not offered; events without a document are ignored.
        /// </summary>
        private void DocColEvent(object senderObj,
            DocumentCollectionEventArgs docColDocActEvtArgs)
        {
            if (docColDocActEvtArgs.Document != null)
            {
                PopulatePointGroupNames();
                PopulateAliNames();
                PopulateXrefNames();
            }
        }
        #endregion

        #region button events

        /// <summary>
        /// The alignment step always runs and sets doUpdate, so ReportComplete is reached on every
        /// pass; the radius step runs only when its checkbox is set.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            bool doUpdate = false;

            pBar1.Maximum = 100;
            pBar1.Visible = true;
            lblResult.Text = "Applying Properties...";
            lblResult.Visible = true;
            CogoPoints_Support.ApplySOUDPs(chkBxAli1.Checked, 
                this.AliNm1,
                chkBxAli2.Checked,
                this.AliNm2,
                chkBxOverwrite.Checked,
                this.PgNm);
            doUpdate = true;

            if (chkBxDetectRad.Checked)
            {
                pBar1.Visible = true;
                lblResult.Text = "Finding Radius Points...";
                lblResult.Visible = true;
                Dictionary<uint, Point3dCollection> ids = 
                    CogoPoints_Support.GetRadiusMatches(this.PgNm, this.XRefs);

                lblResult.Text = "Applying Properties...";

                // In "Prompt" mode the form is hidden if any match entry holds more than two
                // points. The Show call after ApplyRadiusUDP brings it back in every mode.
                if (cmbBxConflict.SelectedItem.ToString() == "Prompt" )
                {
                    foreach (KeyValuePair<uint, Point3dCollection> objop in ids)
                    {
                        if (objop.Value.Count > 2)
                        {
                            this.Hide();
                        }
                    }
                }

                // The conflict mode goes through as its display text. Precision comes from
                // intPrec, whose range is 0 to 3 (Minimum default 0, Maximum 3), so the Int32
                // conversion cannot overflow.
                CogoPoints_Support.ApplyRadiusUDP(this.Handle,
                    ids,
                    cmbBxConflict.SelectedItem.ToString(),
                    Convert.ToInt32(intPrec.Value)
                    );

                this.Show();
                doUpdate = true;
            }

            if (doUpdate)
            {
                ReportComplete();
            }

        }

        /// <summary>
        /// Each call adds another Tick handler and restarts a 5000 ms interval; OnTimerEvent
        /// removes one handler per tick.
        /// </summary>
        private void ReportComplete()
        {
            lblResult.Text = "Process Complete";
            pBar1.Visible = false;
            DalnoLio.Acad.Views_Support.UpdateScreen();
            timer1.Interval = 5000;
            timer1.Enabled = true;
            timer1.Tick += new EventHandler(OnTimerEvent);
        }
        private void BtnHelp_Click(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://help.example/Content/Default.htm");
        }

        #endregion

        #region form events
        
        private void SelChanged_AliType(object sender, EventArgs e)
        {
            PopulateAliNames();
        }

        /// <summary>
        /// Keeps the radius source list, conflict choice and precision controls enabled only while
        /// detection is checked.
        /// </summary>
        private void CheckChange_DetectRadius(object sender, EventArgs e)
        {
            if (chkBxDetectRad.Checked)
            {
                lblConflictSel.Enabled = true;
                lstBxRadSrc.Enabled = true;
                lblConflictSel.Enabled = true;
                cmbBxConflict.Enabled = true;
                lblPrec.Enabled = true;
                intPrec.Enabled = true;
            }
            else
            {
                lblConflictSel.Enabled = false;
                lstBxRadSrc.Enabled = false;
                lblConflictSel.Enabled = false;
                cmbBxConflict.Enabled = false;
                lblPrec.Enabled = false;
                intPrec.Enabled = false;
            }
        }

        /// <summary>
        /// The combo box follows its own checkbox, while the overwrite option stays enabled while
        /// either alignment checkbox is set; CheckChanged_Ali2 applies the same rule.
        /// </summary>
        private void CheckChange_Ali1(object sender, EventArgs e)
        {
            if (chkBxAli1.Checked)
            {
                cmbBxAli1.Enabled = true;
            }
            else
            {
                cmbBxAli1.Enabled = false;
            }

            if (chkBxAli1.Checked || chkBxAli2.Checked)
            {
                chkBxOverwrite.Enabled = true;
            }
            else
            {
                chkBxOverwrite.Enabled = false;
            }
       }

        private void CheckChanged_Ali2(object sender, EventArgs e)
        {
            if (chkBxAli2.Checked)
            {
                cmbBxAli2.Enabled = true;
            }
            else
            {
                cmbBxAli2.Enabled = false;
            }
            if (chkBxAli1.Checked || chkBxAli2.Checked)
            {
                chkBxOverwrite.Enabled = true;
            }
            else
            {
                chkBxOverwrite.Enabled = false;
            }
        }

        /// <summary>
        /// Unsubscribes before Close. Close also raises FormClosing, so BtnClick_X runs afterwards
        /// and removes the handler again, which is a no-op for a handler no longer attached.
        /// </summary>
        private void BtnClick_Close(object sender, EventArgs e)
        {
            IsRunning = false;

            Application.DocumentManager.DocumentActivated -=
                new DocumentCollectionEventHandler(DocColEvent);

            Close();

        }
        /// <summary>
        /// Hides the result label and detaches the handler that ReportComplete added for this tick.
        /// </summary>
        private void OnTimerEvent(object sender, EventArgs e)
        {
            lblResult.Visible = false;
            timer1.Tick -= new EventHandler(OnTimerEvent);
        }

        /// <summary>
        /// Clears radius properties only for points in the currently selected point group.
        /// </summary>
        private void BtnClick_ClearRadProps(object sender, EventArgs e)
        {
            pBar1.Visible = true;
            lblResult.Text = "Clearing Properties...";
            lblResult.Visible = true;
            CogoPoints_Support.ClearRadiusProperties(this.PgNm);
            ReportComplete();
        }

        /// <summary>
        /// Alignment names are refilled through the current type filter, so the filter choice is
        /// kept.
        /// </summary>
        private void BtnClick_Refresh(object sender, EventArgs e)
        {
            PopulatePointGroupNames();
            PopulateXrefNames();
            PopulateAliNames();
        }

        /// <summary>
        /// Handles FormClosing, which covers every way the window closes, including the title bar
        /// button.
        /// </summary>
        private void BtnClick_X(object sender, FormClosingEventArgs e)
        {
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.
                DocumentActivated -= new DocumentCollectionEventHandler(DocColEvent);

            IsRunning = false;
        }


        /// <summary>
        /// SendStringToExecute only queues CREATEPOINTGROUP in the active document, and the command
        /// runs after this handler returns. The one-shot Activated handler therefore refreshes the
        /// list when the user comes back to the dialog.
        /// </summary>
        private void BtnClick_CreatePG(object sender, EventArgs e)
        {
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.
                SendStringToExecute("CREATEPOINTGROUP ", true, false, false);

            Activated += this.PointSOUDPModelessDialog_Activated;
        }

        /// <summary>
        /// Refills the point group list only when the count of names differs from the combo box,
        /// then detaches itself so it runs once per button press.
        /// </summary>
        private void PointSOUDPModelessDialog_Activated(object sender, EventArgs e)
        {
            List<string> countPGs = CogoPoints_Support.GetPointGroupNames();
            if (cmbBxPG.Items.Count != countPGs.Count)
            {
                PopulatePointGroupNames();
            }

            Activated -= this.PointSOUDPModelessDialog_Activated;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip and timer created in InitializeComponent, so disposing
            // it releases both.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointSOUDPModelessDialog));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmbBxPG = new System.Windows.Forms.ComboBox();
            this.cmbBxAli1 = new System.Windows.Forms.ComboBox();
            this.chkBxAli1 = new System.Windows.Forms.CheckBox();
            this.chkBxAli2 = new System.Windows.Forms.CheckBox();
            this.cmbBxAli2 = new System.Windows.Forms.ComboBox();
            this.cmbBxType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkBxDetectRad = new System.Windows.Forms.CheckBox();
            this.lstBxRadSrc = new System.Windows.Forms.ListBox();
            this.cmbBxConflict = new System.Windows.Forms.ComboBox();
            this.lblPrec = new System.Windows.Forms.Label();
            this.btnClearRad = new System.Windows.Forms.Button();
            this.intPrec = new System.Windows.Forms.NumericUpDown();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.chkBxOverwrite = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnPg = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblConflictSel = new System.Windows.Forms.Label();
            this.lblSrc = new System.Windows.Forms.Label();
            this.lblResult = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pBar1 = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.intPrec)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(100, 553);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnClick_Close);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(9, 553);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Apply";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // cmbBxPG
            // 
            this.cmbBxPG.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxPG.DisplayMember = "1";
            this.cmbBxPG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxPG.FormattingEnabled = true;
            this.cmbBxPG.Location = new System.Drawing.Point(6, 19);
            this.cmbBxPG.Name = "cmbBxPG";
            this.cmbBxPG.Size = new System.Drawing.Size(219, 21);
            this.cmbBxPG.TabIndex = 12;
            this.ToolTip1.SetToolTip(this.cmbBxPG, "Select the Point Group containing points \r\nto apply the User Defined Properties " +
        "(UDPs).");
            // 
            // cmbBxAli1
            // 
            this.cmbBxAli1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxAli1.DisplayMember = "1";
            this.cmbBxAli1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxAli1.Enabled = false;
            this.cmbBxAli1.FormattingEnabled = true;
            this.cmbBxAli1.Location = new System.Drawing.Point(96, 17);
            this.cmbBxAli1.Name = "cmbBxAli1";
            this.cmbBxAli1.Size = new System.Drawing.Size(158, 21);
            this.cmbBxAli1.TabIndex = 15;
            this.ToolTip1.SetToolTip(this.cmbBxAli1, "Select Alignment 1.");
            // 
            // chkBxAli1
            // 
            this.chkBxAli1.AutoSize = true;
            this.chkBxAli1.Location = new System.Drawing.Point(6, 19);
            this.chkBxAli1.Name = "chkBxAli1";
            this.chkBxAli1.Size = new System.Drawing.Size(84, 17);
            this.chkBxAli1.TabIndex = 16;
            this.chkBxAli1.Text = "Alignment 1:";
            this.ToolTip1.SetToolTip(this.chkBxAli1, "Check to apply point properties \r\nrelative to the selected Alignment 1.");
            this.chkBxAli1.UseVisualStyleBackColor = true;
            this.chkBxAli1.CheckedChanged += new System.EventHandler(this.CheckChange_Ali1);
            // 
            // chkBxAli2
            // 
            this.chkBxAli2.AutoSize = true;
            this.chkBxAli2.Location = new System.Drawing.Point(6, 53);
            this.chkBxAli2.Name = "chkBxAli2";
            this.chkBxAli2.Size = new System.Drawing.Size(84, 17);
            this.chkBxAli2.TabIndex = 17;
            this.chkBxAli2.Text = "Alignment 2:";
            this.ToolTip1.SetToolTip(this.chkBxAli2, "Check to apply point properties \r\nrelative to the selected Alignment 2.\r\n");
            this.chkBxAli2.UseVisualStyleBackColor = true;
            this.chkBxAli2.CheckedChanged += new System.EventHandler(this.CheckChanged_Ali2);
            // 
            // cmbBxAli2
            // 
            this.cmbBxAli2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxAli2.DisplayMember = "1";
            this.cmbBxAli2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxAli2.Enabled = false;
            this.cmbBxAli2.FormattingEnabled = true;
            this.cmbBxAli2.Location = new System.Drawing.Point(96, 51);
            this.cmbBxAli2.Name = "cmbBxAli2";
            this.cmbBxAli2.Size = new System.Drawing.Size(158, 21);
            this.cmbBxAli2.TabIndex = 18;
            this.ToolTip1.SetToolTip(this.cmbBxAli2, "Select Alignment 2.");
            // 
            // cmbBxType
            // 
            this.cmbBxType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxType.DisplayMember = "1";
            this.cmbBxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxType.FormattingEnabled = true;
            this.cmbBxType.Items.AddRange(new object[] {
            "All",
            "Centerline",
            "Offset",
            "Curb Return",
            "Miscellaneous",
            "Rail"});
            this.cmbBxType.Location = new System.Drawing.Point(96, 85);
            this.cmbBxType.Name = "cmbBxType";
            this.cmbBxType.Size = new System.Drawing.Size(158, 21);
            this.cmbBxType.TabIndex = 20;
            this.ToolTip1.SetToolTip(this.cmbBxType, "Filter the alignment selection lists by type.");
            this.cmbBxType.SelectedIndexChanged += new System.EventHandler(this.SelChanged_AliType);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 88);
            this.label5.Margin = new System.Windows.Forms.Padding(3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 13);
            this.label5.TabIndex = 19;
            this.label5.Text = "Type Filter:";
            this.ToolTip1.SetToolTip(this.label5, "Filter list by Alignment Type");
            // 
            // chkBxDetectRad
            // 
            this.chkBxDetectRad.AutoSize = true;
            this.chkBxDetectRad.Location = new System.Drawing.Point(6, 19);
            this.chkBxDetectRad.Name = "chkBxDetectRad";
            this.chkBxDetectRad.Size = new System.Drawing.Size(126, 17);
            this.chkBxDetectRad.TabIndex = 0;
            this.chkBxDetectRad.Text = "Detect Radius Points";
            this.ToolTip1.SetToolTip(this.chkBxDetectRad, "Detect arcs where each cogo point may represent the center point. \r\nThe radius pr" +
        "operty is populated with the detected arc radius.");
            this.chkBxDetectRad.UseVisualStyleBackColor = true;
            this.chkBxDetectRad.CheckedChanged += new System.EventHandler(this.CheckChange_DetectRadius);
            // 
            // lstBxRadSrc
            // 
            this.lstBxRadSrc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxRadSrc.Enabled = false;
            this.lstBxRadSrc.FormattingEnabled = true;
            this.lstBxRadSrc.Location = new System.Drawing.Point(26, 58);
            this.lstBxRadSrc.Name = "lstBxRadSrc";
            this.lstBxRadSrc.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxRadSrc.Size = new System.Drawing.Size(227, 108);
            this.lstBxRadSrc.TabIndex = 1;
            this.ToolTip1.SetToolTip(this.lstBxRadSrc, "Select the source drawing(s) to locate arc objects.\r\nThis list contains the cur" +
        "rent drawing and all XRefs.");
            // 
            // cmbBxConflict
            // 
            this.cmbBxConflict.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbBxConflict.DisplayMember = "1";
            this.cmbBxConflict.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxConflict.Enabled = false;
            this.cmbBxConflict.FormattingEnabled = true;
            this.cmbBxConflict.Items.AddRange(new object[] {
            "Prompt",
            "Use Smallest",
            "Use Largest"});
            this.cmbBxConflict.Location = new System.Drawing.Point(105, 184);
            this.cmbBxConflict.Name = "cmbBxConflict";
            this.cmbBxConflict.Size = new System.Drawing.Size(149, 21);
            this.cmbBxConflict.TabIndex = 21;
            this.ToolTip1.SetToolTip(this.cmbBxConflict, "Logic used to choose the desired radius value\r\nwhen multiple arcs are detected.");
            // 
            // lblPrec
            // 
            this.lblPrec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPrec.AutoSize = true;
            this.lblPrec.Enabled = false;
            this.lblPrec.Location = new System.Drawing.Point(46, 223);
            this.lblPrec.Name = "lblPrec";
            this.lblPrec.Size = new System.Drawing.Size(53, 13);
            this.lblPrec.TabIndex = 23;
            this.lblPrec.Text = "Precision:";
            this.ToolTip1.SetToolTip(this.lblPrec, "Number of places right of the decimal");
            // 
            // btnClearRad
            // 
            this.btnClearRad.Location = new System.Drawing.Point(138, 15);
            this.btnClearRad.Name = "btnClearRad";
            this.btnClearRad.Size = new System.Drawing.Size(115, 23);
            this.btnClearRad.TabIndex = 25;
            this.btnClearRad.Text = "Clear Properties";
            this.ToolTip1.SetToolTip(this.btnClearRad, "Clears the Radius property for all \r\npoints in the selected Point Group.");
            this.btnClearRad.UseVisualStyleBackColor = true;
            this.btnClearRad.Click += new System.EventHandler(this.BtnClick_ClearRadProps);
            // 
            // intPrec
            // 
            this.intPrec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.intPrec.Enabled = false;
            this.intPrec.Location = new System.Drawing.Point(105, 221);
            this.intPrec.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.intPrec.Name = "intPrec";
            this.intPrec.Size = new System.Drawing.Size(46, 20);
            this.intPrec.TabIndex = 24;
            this.intPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ToolTip1.SetToolTip(this.intPrec, "Number of decimal places for the Radius property.");
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.Location = new System.Drawing.Point(228, 14);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(0);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(29, 29);
            this.btnRefresh.TabIndex = 54;
            this.ToolTip1.SetToolTip(this.btnRefresh, "Refreshes all values in the form.\r\n");
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.BtnClick_Refresh);
            // 
            // chkBxOverwrite
            // 
            this.chkBxOverwrite.AutoSize = true;
            this.chkBxOverwrite.Location = new System.Drawing.Point(26, 119);
            this.chkBxOverwrite.Name = "chkBxOverwrite";
            this.chkBxOverwrite.Size = new System.Drawing.Size(182, 17);
            this.chkBxOverwrite.TabIndex = 21;
            this.chkBxOverwrite.Text = "Overwrite Alignment Assignments";
            this.ToolTip1.SetToolTip(this.chkBxOverwrite, "Check to overwrite any existing alignment \r\nproperty assignments. When unchecke" +
        "d, the\r\nthe existing alignment asignments are maintained,\r\nand the station/off" +
        "set values are updated\r\n");
            this.chkBxOverwrite.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.btnRefresh);
            this.groupBox2.Controls.Add(this.btnPg);
            this.groupBox2.Controls.Add(this.cmbBxPG);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(260, 81);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Point Group";
            // 
            // btnPg
            // 
            this.btnPg.Location = new System.Drawing.Point(6, 52);
            this.btnPg.Name = "btnPg";
            this.btnPg.Size = new System.Drawing.Size(126, 23);
            this.btnPg.TabIndex = 13;
            this.btnPg.Text = "Create Point Group";
            this.btnPg.UseVisualStyleBackColor = true;
            this.btnPg.Click += new System.EventHandler(this.BtnClick_CreatePG);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(191, 553);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 12;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.chkBxOverwrite);
            this.groupBox1.Controls.Add(this.cmbBxType);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cmbBxAli2);
            this.groupBox1.Controls.Add(this.chkBxAli2);
            this.groupBox1.Controls.Add(this.chkBxAli1);
            this.groupBox1.Controls.Add(this.cmbBxAli1);
            this.groupBox1.Location = new System.Drawing.Point(12, 99);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(260, 142);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Alignments";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.btnClearRad);
            this.groupBox3.Controls.Add(this.intPrec);
            this.groupBox3.Controls.Add(this.lblPrec);
            this.groupBox3.Controls.Add(this.lblConflictSel);
            this.groupBox3.Controls.Add(this.cmbBxConflict);
            this.groupBox3.Controls.Add(this.lblSrc);
            this.groupBox3.Controls.Add(this.lstBxRadSrc);
            this.groupBox3.Controls.Add(this.chkBxDetectRad);
            this.groupBox3.Location = new System.Drawing.Point(12, 247);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(260, 261);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Radii";
            // 
            // lblConflictSel
            // 
            this.lblConflictSel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblConflictSel.AutoSize = true;
            this.lblConflictSel.Enabled = false;
            this.lblConflictSel.Location = new System.Drawing.Point(6, 187);
            this.lblConflictSel.Name = "lblConflictSel";
            this.lblConflictSel.Size = new System.Drawing.Size(93, 13);
            this.lblConflictSel.TabIndex = 22;
            this.lblConflictSel.Text = "Multiple Detected:";
            // 
            // lblSrc
            // 
            this.lblSrc.AutoSize = true;
            this.lblSrc.Enabled = false;
            this.lblSrc.Location = new System.Drawing.Point(23, 39);
            this.lblSrc.Margin = new System.Windows.Forms.Padding(3);
            this.lblSrc.Name = "lblSrc";
            this.lblSrc.Size = new System.Drawing.Size(49, 13);
            this.lblSrc.TabIndex = 2;
            this.lblSrc.Text = "Sources:";
            // 
            // lblResult
            // 
            this.lblResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(9, 518);
            this.lblResult.Margin = new System.Windows.Forms.Padding(3);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(47, 13);
            this.lblResult.TabIndex = 23;
            this.lblResult.Text = "lblResult";
            this.lblResult.Visible = false;
            // 
            // pBar1
            // 
            this.pBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pBar1.Location = new System.Drawing.Point(133, 514);
            this.pBar1.MarqueeAnimationSpeed = 10;
            this.pBar1.Name = "pBar1";
            this.pBar1.Size = new System.Drawing.Size(139, 21);
            this.pBar1.Step = 1;
            this.pBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pBar1.TabIndex = 24;
            this.pBar1.Visible = false;
            // 
            // PointSOUDPModelessDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 595);
            this.Controls.Add(this.pBar1);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 900);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 550);
            this.Name = "PointSOUDPModelessDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Point Station/Offset to UDP";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BtnClick_X);
            ((System.ComponentModel.ISupportInitialize)(this.intPrec)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        /// <summary>
        /// Container that InitializeComponent passes to the tooltip and timer; it stays null until
        /// InitializeComponent runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ComboBox cmbBxPG;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbBxAli1;
        private System.Windows.Forms.ComboBox cmbBxAli2;
        private System.Windows.Forms.CheckBox chkBxAli2;
        private System.Windows.Forms.CheckBox chkBxAli1;
        private System.Windows.Forms.ComboBox cmbBxType;
        private System.Windows.Forms.Label label5;
        private GroupBox groupBox3;
        private Label lblConflictSel;
        private ComboBox cmbBxConflict;
        private Label lblSrc;
        private ListBox lstBxRadSrc;
        private CheckBox chkBxDetectRad;
        private NumericUpDown intPrec;
        private Label lblPrec;
        private Label lblResult;
        private Timer timer1;
        private Button btnClearRad;
        private ProgressBar pBar1;
        private Button btnPg;
        private Button btnRefresh;
        private CheckBox chkBxOverwrite;
    }
}

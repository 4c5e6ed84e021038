/*
 * Shows a dialog that lists the drawing's alignments and eight fixed superelevation cross-segment
 * rows, so the user can pick which segments to build as profiles and give each a name, style and
 * label set. The constructor fills the alignment combo and the grid, then selects the first
 * alignment; that selection runs Ali_Changed, which writes the profile names and stores AlignId.
 * OK maps each checked row's segment label to a SuperelevationCrossSegmentType, calls
 * Profiles_Support.CreateSuperProfile for it, and shows all returned messages in one alert. The
 * form's width follows the summed grid column widths.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using static Autodesk.AutoCAD.DatabaseServices.OpenMode;

namespace DalnoLio.Civil3D
{
    /// <summary>
    /// Grid column indices 0 to 4 (Build, segment, name, style, label set) are used by number
    /// throughout, so their designer order must not change.
    /// </summary>
    class CreateSuperProfilesModalDialog : Form
    {
        #region private variables

        private IContainer components;
        /// <summary>
        /// Is null while no combo item is selected.
        /// </summary>
        private string AliNm => (string)aliCombo.SelectedItem;
        /// <summary>
        /// Set again on every alignment selection change and read by the OK handler for each
        /// profile it creates.
        /// </summary>
        private ObjectId AlignId { get; set; }
        private bool Exceeds { get; set; }

        #endregion
        private Button btnCancel;
        private Button btnOK;
        private System.Windows.Forms.ToolTip ToolTip1;
        private GroupBox groupBox2;
        private Button btnHelp;
        /// <summary>
        /// Stored from the constructor argument and passed on when Help is clicked.
        /// </summary>
        private string HelpKey { get; set; }
        private ComboBox aliCombo;
        private GroupBox ProfilesGB;
        private DataGridView dgView1;
        private DataGridViewCheckBoxColumn chk;
        private DataGridViewTextBoxColumn Superelevation;
        private DataGridViewTextBoxColumn ProfileName;
        private DataGridViewComboBoxColumn ProfileStyle;
        private DataGridViewComboBoxColumn LabelSet;
        private TextBox txtBxRangeAlert;

        #region Containers
        public CreateSuperProfilesModalDialog(string helpKey)
        {
            InitializeComponent();
            HelpKey = helpKey;
            // Only Cancel carries a DialogResult, so OK creates profiles but leaves the dialog
            // open and the user closes it with Cancel.
            btnCancel.DialogResult = DialogResult.Cancel;

            // The names are sorted so the combo lists them alphabetically and the item selected at
            // the end of the constructor is the first in that order.
            List<string> names = Alignments_Support.GetAlignmentNames(true);
            names.Sort();
            foreach (string name in names)
            {
                aliCombo.Items.Add(name);
            }

            txtBxRangeAlert.Visible = false;

            // Nothing is selected yet, so AliNm is null here; the id OK uses is set again when the
            // first alignment is selected below.
            AlignId = Alignments_Support.GetAlignmentIdByName(AliNm);

            // load default values:
            List<string> styNames = Styles_Support.GetProfileStyleNames();
            // The style list and the label set list must each hold at least one name, because
            // indexing [0] on an empty list throws.
            string defStyName = styNames[0];

            List<string> labNames = Styles_Support.GetProfileLabelSetNames();
            string defLabelName = labNames[0];

            // profileStyles
            foreach (string styName in styNames)
            {
                (dgView1.Columns[3] as DataGridViewComboBoxColumn).Items.Add(styName);
            }

            // profileLabels
            foreach (string labName in labNames)
            {
                (dgView1.Columns[4] as DataGridViewComboBoxColumn).Items.Add(labName);
            }

            #region Rows
            // Row 0:
            dgView1.Rows.Add();
            // This read-only label is what the OK handler's switch matches, so it must equal one
            // of its case strings exactly.
            dgView1.Rows[0].Cells[1].Value = "Left Outside Shoulder";
            // The prefix is empty until an alignment is selected; Ali_Changed rewrites every name
            // as soon as one is.
            dgView1.Rows[0].Cells[2].Value = $"{AliNm}-SE-L-OutShld";

            // Each row uses its named style if the drawing has it, otherwise the first style name
            // returned.
            if (styNames.Contains("SE Shoulder-L"))
            {
                dgView1.Rows[0].Cells[3].Value = "SE Shoulder-L";
            }
            else
            {
                dgView1.Rows[0].Cells[3].Value = defStyName;
            }

            if (labNames.Contains("_No Labels"))
            {
                dgView1.Rows[0].Cells[4].Value = "_No Labels";
            }
            else
            {
                dgView1.Rows[0].Cells[4].Value = defLabelName;
            }

            // Row 1:
            dgView1.Rows.Add();
            dgView1.Rows[1].Cells[1].Value = "Left Inside Shoulder";
            dgView1.Rows[1].Cells[2].Value = $"{AliNm}-SE-L-InShld";

            if (styNames.Contains("SE Shoulder-L"))
            {
                dgView1.Rows[1].Cells[3].Value = "SE Shoulder-L";
            }
            else
            {
                dgView1.Rows[1].Cells[3].Value = defStyName;
            }

            if (labNames.Contains("_No Labels"))
            {
                dgView1.Rows[1].Cells[4].Value = "_No Labels";
            }
            else
            {
                dgView1.Rows[1].Cells[4].Value = defLabelName;
            }

            // Row 2:
            dgView1.Rows.Add();
            dgView1.Rows[2].Cells[1].Value = "Left Outside Lane";
            dgView1.Rows[2].Cells[2].Value = $"{AliNm}-SE-L-OutLn";

            if (styNames.Contains("SE Lane-L"))
            {
                dgView1.Rows[2].Cells[3].Value = "SE Lane-L";
            }
            else
            {
                dgView1.Rows[2].Cells[3].Value = defStyName;
            }

            // Only the two outside lanes default to the Superelevation label set; every other row
            // prefers _No Labels.
            if (labNames.Contains("Superelevation"))
            {
                dgView1.Rows[2].Cells[4].Value = "Superelevation";
            }
            else
            {
                dgView1.Rows[2].Cells[4].Value = defLabelName;
            }

            // Row 3:
            dgView1.Rows.Add();
            dgView1.Rows[3].Cells[1].Value = "Left Inside Lane";
            dgView1.Rows[3].Cells[2].Value = $"{AliNm}-SE-L-InLn";

            if (styNames.Contains("SE Lane-L"))
            {
                dgView1.Rows[3].Cells[3].Value = "SE Lane-L";
            }
            else
            {
                dgView1.Rows[3].Cells[3].Value = defStyName;
            }

            if (labNames.Contains("_No Labels"))
            {
                dgView1.Rows[3].Cells[4].Value = "_No Labels";
            }
            else
            {
                dgView1.Rows[3].Cells[4].Value = defLabelName;
            }

            // Row 4:
            dgView1.Rows.Add();
            dgView1.Rows[4].Cells[1].Value = "Right Inside Lane";
            dgView1.Rows[4].Cells[2].Value = $"{AliNm}-SE-R-InLn";

            if (styNames.Contains("SE Lane-R"))
            {
                dgView1.Rows[4].Cells[3].Value = "SE Lane-R";
            }
            else
            {
                dgView1.Rows[4].Cells[3].Value = defStyName;
            }

            if (labNames.Contains("_No Labels"))
            {
                dgView1.Rows[4].Cells[4].Value = "_No Labels";
            }
            else
            {
                dgView1.Rows[4].Cells[4].Value = defLabelName;
            }

            // Row 5:
            dgView1.Rows.Add();
            dgView1.Rows[5].Cells[1].Value = "Right Outside Lane";
            dgView1.Rows[5].Cells[2].Value = $"{AliNm}-SE-R-OutLn";

            if (styNames.Contains("SE Lane-R"))
            {
                dgView1.Rows[5].Cells[3].Value = "SE Lane-R";
            }
            else
            {
                dgView1.Rows[5].Cells[3].Value = defStyName;
            }

            if (labNames.Contains("Superelevation"))
            {
                dgView1.Rows[5].Cells[4].Value = "Superelevation";
            }
            else
            {
                dgView1.Rows[5].Cells[4].Value = defLabelName;
            }

            // Row 6:
            dgView1.Rows.Add();
            dgView1.Rows[6].Cells[1].Value = "Right Inside Shoulder";
            dgView1.Rows[6].Cells[2].Value = $"{AliNm}-SE-R-InShld";

            if (styNames.Contains("SE Shoulder-R"))
            {
                dgView1.Rows[6].Cells[3].Value = "SE Shoulder-R";
            }
            else
            {
                dgView1.Rows[6].Cells[3].Value = defStyName;
            }

            if (labNames.Contains("_No Labels"))
            {
                dgView1.Rows[6].Cells[4].Value = "_No Labels";
            }
            else
            {
                dgView1.Rows[6].Cells[4].Value = defLabelName;
            }

            // Row 7:
            dgView1.Rows.Add();
            dgView1.Rows[7].Cells[1].Value = "Right Outside Shoulder";
            dgView1.Rows[7].Cells[2].Value = $"{AliNm}-SE-R-OutShld";

            if (styNames.Contains("SE Shoulder-R"))
            {
                dgView1.Rows[7].Cells[3].Value = "SE Shoulder-R";
            }
            else
            {
                dgView1.Rows[7].Cells[3].Value = defStyName;
            }

            if (labNames.Contains("_No Labels"))
            {
                dgView1.Rows[7].Cells[4].Value = "_No Labels";
            }
            else
            {
                dgView1.Rows[7].Cells[4].Value = defLabelName;
            }

            // Setting SelectedIndex raises SelectedIndexChanged and so Ali_Changed, which writes
            // to Rows[0] through Rows[7]; it must stay after the rows are added. With no
            // alignments the names keep the bare -SE-... form.
            if (names.Count > 0)
                aliCombo.SelectedIndex = 0;
            #endregion Rows
        }
        #endregion Containers
        /// <summary>
        /// Walks every grid row and builds one profile per checked row against the alignment
        /// currently selected, then reports the results together.
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            bool ErrCheck = false;

            // With no alignments there is no AlignId to build against, so nothing happens.
            if (aliCombo.Items.Count == 0)
            {
                return;
            }

            if (ErrCheck)
            {
                return;
            }

            string message = "";

            // The initial value only applies if a checked row's label matches no case; otherwise
            // each row sets its own segment type.
            SuperelevationCrossSegmentType seCode = SuperelevationCrossSegmentType.LeftOutsideLane;
            foreach (DataGridViewRow row in dgView1.Rows)
            {
                // An unchecked cell the user never touched holds null, which Convert.ToBoolean
                // turns into false, so such rows are skipped.
                if (Convert.ToBoolean(row.Cells[0].Value) == true)
                {
                    switch ((string)row.Cells[1].Value)
                    {
                        case "Left Outside Shoulder":
                            seCode = SuperelevationCrossSegmentType.LeftOutsideShoulder;
                            break;
                        case "Left Inside Shoulder":
                            seCode = SuperelevationCrossSegmentType.LeftInsideShoulder;
                            break;
                        case "Left Outside Lane":
                            seCode = SuperelevationCrossSegmentType.LeftOutsideLane;
                            break;
                        case "Left Inside Lane":
                            seCode = SuperelevationCrossSegmentType.LeftInsideLane;
                            break;
                        case "Right Inside Lane":
                            seCode = SuperelevationCrossSegmentType.RightInsideLane;
                            break;
                        case "Right Outside Lane":
                            seCode = SuperelevationCrossSegmentType.RightOutsideLane;
                            break;
                        case "Right Inside Shoulder":
                            seCode = SuperelevationCrossSegmentType.RightInsideShoulder;
                            break;
                        case "Right Outside Shoulder":
                            seCode = SuperelevationCrossSegmentType.RightOutsideShoulder;
                            break;
                    }

                    // Each result is prefixed with a newline, so the message is non-empty exactly
                    // when at least one row was checked.
                    message += "\n" + Profiles_Support.CreateSuperProfile(AlignId, seCode, (string)row.Cells[2].Value, (string)row.Cells[3].Value, (string)row.Cells[4].Value);
                }
            }

            if (message.Length > 0)
            {
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog(message);
            }
        }
        /// <summary>
        /// Looks up help for the key given to the constructor.
        /// </summary>
        private void BtnHelp_Click(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey, true, "https://help.example/Content/Default.htm");
        }
        /// <summary>
        /// Rebuilds all eight profile names from the new alignment name and refreshes AlignId. Any
        /// names the user typed are overwritten, and the range alert is hidden again.
        /// </summary>
        private void Ali_Changed(object sender, EventArgs e)
        {
            txtBxRangeAlert.Visible = false;

            dgView1.Rows[0].Cells[2].Value = $"{AliNm}-SE-L-OutShld";
            dgView1.Rows[1].Cells[2].Value = $"{AliNm}-SE-L-InShld";
            dgView1.Rows[2].Cells[2].Value = $"{AliNm}-SE-L-OutLn";
            dgView1.Rows[3].Cells[2].Value = $"{AliNm}-SE-L-InLn";
            dgView1.Rows[4].Cells[2].Value = $"{AliNm}-SE-R-InLn";
            dgView1.Rows[5].Cells[2].Value = $"{AliNm}-SE-R-OutLn";
            dgView1.Rows[6].Cells[2].Value = $"{AliNm}-SE-R-InShld";
            dgView1.Rows[7].Cells[2].Value = $"{AliNm}-SE-R-OutShld";

            AlignId = Alignments_Support.GetAlignmentIdByName(AliNm);
        }

        #region Set dialog width based on grid width

        /// <summary>
        /// Resizes the form to 55 plus the sum of the column widths, since AllCells auto-sizing
        /// widens columns as values change. With the designer widths 36+84+73+68+58 = 319, the form
        /// asks for 374, and the 375 to 600 size limits raise that to 375.
        /// </summary>
        private void DGV_Value_Changed(object sender, DataGridViewCellEventArgs e)
        {
            int w = 55;
            foreach (DataGridViewColumn column in dgView1.Columns)
            {
                w += column.Width;
            }

            Width = w;
        }
        /// <summary>
        /// Runs the same width calculation once the form is visible, when the auto-sized columns
        /// reflect the rows filled in by the constructor; the grid has no scroll bars, so the form
        /// must be wide enough to show every column.
        /// </summary>
        private void Form_Shown(object sender, EventArgs e)
        {
            // so # - scroll / width doesn't create layout defects:
            int w = 55; // the form border - dgv left junk - wierd right margin.
            foreach (DataGridViewColumn column in dgView1.Columns)
            {
                w += column.Width;
            }

            Width = w;
        }
        #endregion Set dialog width based on grid width


        #region Code Resulting from designer 2/25/19, updated 6/10/21

        /// <summary>
        /// Disposes the designer's component container, which owns the tooltip, before the base
        /// form's controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out all controls. Row adding and deleting are turned off, so the grid
        /// only ever holds the eight rows from the constructor. Clicking OK runs BtnOK_Click, a new
        /// alignment selection runs Ali_Changed, a cell value change runs DGV_Value_Changed, and
        /// showing the form runs Form_Shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.aliCombo = new System.Windows.Forms.ComboBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.ProfilesGB = new System.Windows.Forms.GroupBox();
            this.dgView1 = new System.Windows.Forms.DataGridView();
            this.chk = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Superelevation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProfileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ProfileStyle = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.LabelSet = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.txtBxRangeAlert = new System.Windows.Forms.TextBox();
            this.groupBox2.SuspendLayout();
            this.ProfilesGB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgView1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(175, 344);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(84, 344);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.aliCombo);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(335, 54);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Alignment";
            // 
            // aliCombo
            // 
            this.aliCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.aliCombo.DisplayMember = "1";
            this.aliCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.aliCombo.FormattingEnabled = true;
            this.aliCombo.Location = new System.Drawing.Point(6, 19);
            this.aliCombo.Name = "aliCombo";
            this.aliCombo.Size = new System.Drawing.Size(321, 21);
            this.aliCombo.TabIndex = 12;
            this.aliCombo.SelectedIndexChanged += new System.EventHandler(this.Ali_Changed);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(266, 344);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 12;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // ProfilesGB
            // 
            this.ProfilesGB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ProfilesGB.Controls.Add(this.dgView1);
            this.ProfilesGB.Location = new System.Drawing.Point(12, 72);
            this.ProfilesGB.Name = "ProfilesGB";
            this.ProfilesGB.Size = new System.Drawing.Size(335, 223);
            this.ProfilesGB.TabIndex = 13;
            this.ProfilesGB.TabStop = false;
            this.ProfilesGB.Text = "Profiles";
            // 
            // dgView1
            // 
            this.dgView1.AllowUserToAddRows = false;
            this.dgView1.AllowUserToDeleteRows = false;
            this.dgView1.AllowUserToResizeRows = false;
            this.dgView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.chk,
            this.Superelevation,
            this.ProfileName,
            this.ProfileStyle,
            this.LabelSet});
            this.dgView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgView1.Location = new System.Drawing.Point(6, 19);
            this.dgView1.Name = "dgView1";
            this.dgView1.RowHeadersVisible = false;
            this.dgView1.RowHeadersWidth = 4;
            this.dgView1.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgView1.ShowEditingIcon = false;
            this.dgView1.Size = new System.Drawing.Size(323, 198);
            this.dgView1.TabIndex = 1;
            this.dgView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGV_Value_Changed);
            // 
            // chk
            // 
            this.chk.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.chk.HeaderText = "Build";
            this.chk.Name = "chk";
            this.chk.Width = 36;
            // 
            // Superelevation
            // 
            this.Superelevation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.Gainsboro;
            this.Superelevation.DefaultCellStyle = dataGridViewCellStyle5;
            this.Superelevation.HeaderText = "Superelevation";
            this.Superelevation.Name = "Superelevation";
            this.Superelevation.ReadOnly = true;
            this.Superelevation.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Superelevation.Width = 84;
            // 
            // ProfileName
            // 
            this.ProfileName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ProfileName.HeaderText = "Profile Name";
            this.ProfileName.Name = "ProfileName";
            this.ProfileName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ProfileName.Width = 73;
            // 
            // ProfileStyle
            // 
            this.ProfileStyle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ProfileStyle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ProfileStyle.HeaderText = "Profile Style";
            this.ProfileStyle.Name = "ProfileStyle";
            this.ProfileStyle.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ProfileStyle.Width = 68;
            // 
            // LabelSet
            // 
            this.LabelSet.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.LabelSet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LabelSet.HeaderText = "Label Set";
            this.LabelSet.Name = "LabelSet";
            this.LabelSet.Width = 58;
            // 
            // txtBxRangeAlert
            // 
            this.txtBxRangeAlert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxRangeAlert.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxRangeAlert.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxRangeAlert.Cursor = System.Windows.Forms.Cursors.Default;
            this.txtBxRangeAlert.Location = new System.Drawing.Point(12, 301);
            this.txtBxRangeAlert.Multiline = true;
            this.txtBxRangeAlert.Name = "txtBxRangeAlert";
            this.txtBxRangeAlert.ReadOnly = true;
            this.txtBxRangeAlert.Size = new System.Drawing.Size(335, 31);
            this.txtBxRangeAlert.TabIndex = 16;
            this.txtBxRangeAlert.Text = "Superelevation range exceeds alignment limits:\r\nSuperelevation profiles will be t" +
    "runcated to alignment range.";
            this.txtBxRangeAlert.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBxRangeAlert.WordWrap = false;
            // 
            // CreateSuperProfilesModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(359, 386);
            this.Controls.Add(this.txtBxRangeAlert);
            this.Controls.Add(this.ProfilesGB);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 425);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(375, 425);
            this.Name = "CreateSuperProfilesModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Superelevation Profiles";
            this.Shown += new System.EventHandler(this.Form_Shown);
            this.groupBox2.ResumeLayout(false);
            this.ProfilesGB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

namespace DalnoLio.Civil3D
{
    internal partial class AssignCrdrTargetsModalDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.saveFilePath = new System.Windows.Forms.TextBox();
            this.fileOpenButton = new System.Windows.Forms.Button();
            this.openFilePath = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbBxSamples = new System.Windows.Forms.ComboBox();
            this.btnSample = new System.Windows.Forms.Button();
            this.lblSrchDist = new System.Windows.Forms.Label();
            this.txtBxSrchDist = new System.Windows.Forms.TextBox();
            this.chkBxRbld = new System.Windows.Forms.CheckBox();
            this.chkBxRtnTrgts = new System.Windows.Forms.CheckBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.rdBtnExp = new System.Windows.Forms.RadioButton();
            this.rdBtnAsgn = new System.Windows.Forms.RadioButton();
            this.btnHelp = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbBxCrdr = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cmbBxBl = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chkBxZoomTo = new System.Windows.Forms.CheckBox();
            this.cmbBxRgn = new System.Windows.Forms.ComboBox();
            this.txtBxStatus = new System.Windows.Forms.TextBox();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(100, 415);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(9, 415);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // saveFilePath
            // 
            this.saveFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.saveFilePath.Enabled = false;
            this.saveFilePath.Location = new System.Drawing.Point(97, 150);
            this.saveFilePath.Name = "saveFilePath";
            this.saveFilePath.Size = new System.Drawing.Size(161, 20);
            this.saveFilePath.TabIndex = 22;
            this.ToolTip1.SetToolTip(this.saveFilePath, "Save directory");
            // 
            // fileOpenButton
            // 
            this.fileOpenButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fileOpenButton.Image = global::DalnoLio.Properties.Resources.Open16;
            this.fileOpenButton.Location = new System.Drawing.Point(67, 49);
            this.fileOpenButton.Name = "fileOpenButton";
            this.fileOpenButton.Size = new System.Drawing.Size(24, 24);
            this.fileOpenButton.TabIndex = 18;
            this.fileOpenButton.UseVisualStyleBackColor = true;
            this.fileOpenButton.Click += new System.EventHandler(this.FileOpen_Click);
            // 
            // openFilePath
            // 
            this.openFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.openFilePath.Location = new System.Drawing.Point(97, 52);
            this.openFilePath.Name = "openFilePath";
            this.openFilePath.Size = new System.Drawing.Size(161, 20);
            this.openFilePath.TabIndex = 18;
            this.openFilePath.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.cmbBxSamples);
            this.groupBox2.Controls.Add(this.btnSample);
            this.groupBox2.Controls.Add(this.lblSrchDist);
            this.groupBox2.Controls.Add(this.txtBxSrchDist);
            this.groupBox2.Controls.Add(this.chkBxRbld);
            this.groupBox2.Controls.Add(this.chkBxRtnTrgts);
            this.groupBox2.Controls.Add(this.saveFilePath);
            this.groupBox2.Controls.Add(this.BrowseButton);
            this.groupBox2.Controls.Add(this.rdBtnExp);
            this.groupBox2.Controls.Add(this.rdBtnAsgn);
            this.groupBox2.Controls.Add(this.openFilePath);
            this.groupBox2.Controls.Add(this.fileOpenButton);
            this.groupBox2.Location = new System.Drawing.Point(12, 198);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(264, 184);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Targets";
            // 
            // cmbBxSamples
            // 
            this.cmbBxSamples.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxSamples.DisplayMember = "1";
            this.cmbBxSamples.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxSamples.FormattingEnabled = true;
            this.cmbBxSamples.Location = new System.Drawing.Point(102, 19);
            this.cmbBxSamples.Name = "cmbBxSamples";
            this.cmbBxSamples.Size = new System.Drawing.Size(156, 21);
            this.cmbBxSamples.TabIndex = 28;
            // 
            // btnSample
            // 
            this.btnSample.Location = new System.Drawing.Point(6, 18);
            this.btnSample.Name = "btnSample";
            this.btnSample.Size = new System.Drawing.Size(90, 23);
            this.btnSample.TabIndex = 27;
            this.btnSample.Text = "Open Template";
            this.btnSample.UseVisualStyleBackColor = true;
            this.btnSample.Click += new System.EventHandler(this.BtnClick_Sample);
            // 
            // lblSrchDist
            // 
            this.lblSrchDist.AutoSize = true;
            this.lblSrchDist.Location = new System.Drawing.Point(71, 108);
            this.lblSrchDist.Name = "lblSrchDist";
            this.lblSrchDist.Size = new System.Drawing.Size(123, 13);
            this.lblSrchDist.TabIndex = 26;
            this.lblSrchDist.Text = "Target Search Distance:";
            // 
            // txtBxSrchDist
            // 
            this.txtBxSrchDist.Location = new System.Drawing.Point(200, 105);
            this.txtBxSrchDist.Name = "txtBxSrchDist";
            this.txtBxSrchDist.Size = new System.Drawing.Size(58, 20);
            this.txtBxSrchDist.TabIndex = 25;
            this.txtBxSrchDist.Text = "50";
            // 
            // chkBxRbld
            // 
            this.chkBxRbld.AutoSize = true;
            this.chkBxRbld.Location = new System.Drawing.Point(157, 82);
            this.chkBxRbld.Name = "chkBxRbld";
            this.chkBxRbld.Size = new System.Drawing.Size(101, 17);
            this.chkBxRbld.TabIndex = 24;
            this.chkBxRbld.Text = "Rebuild Corridor";
            this.chkBxRbld.UseVisualStyleBackColor = true;
            // 
            // chkBxRtnTrgts
            // 
            this.chkBxRtnTrgts.AutoSize = true;
            this.chkBxRtnTrgts.Location = new System.Drawing.Point(55, 82);
            this.chkBxRtnTrgts.Name = "chkBxRtnTrgts";
            this.chkBxRtnTrgts.Size = new System.Drawing.Size(96, 17);
            this.chkBxRtnTrgts.TabIndex = 23;
            this.chkBxRtnTrgts.Text = "Retain Targets";
            this.chkBxRtnTrgts.UseVisualStyleBackColor = true;
            // 
            // BrowseButton
            // 
            this.BrowseButton.Enabled = false;
            this.BrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BrowseButton.Image = global::DalnoLio.Properties.Resources.Find16;
            this.BrowseButton.Location = new System.Drawing.Point(67, 147);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(24, 24);
            this.BrowseButton.TabIndex = 21;
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // rdBtnExp
            // 
            this.rdBtnExp.AutoSize = true;
            this.rdBtnExp.Location = new System.Drawing.Point(6, 151);
            this.rdBtnExp.Name = "rdBtnExp";
            this.rdBtnExp.Size = new System.Drawing.Size(55, 17);
            this.rdBtnExp.TabIndex = 20;
            this.rdBtnExp.Text = "Export";
            this.rdBtnExp.UseVisualStyleBackColor = true;
            // 
            // rdBtnAsgn
            // 
            this.rdBtnAsgn.AutoSize = true;
            this.rdBtnAsgn.Checked = true;
            this.rdBtnAsgn.Location = new System.Drawing.Point(6, 53);
            this.rdBtnAsgn.Name = "rdBtnAsgn";
            this.rdBtnAsgn.Size = new System.Drawing.Size(56, 17);
            this.rdBtnAsgn.TabIndex = 19;
            this.rdBtnAsgn.TabStop = true;
            this.rdBtnAsgn.Text = "Assign";
            this.rdBtnAsgn.UseVisualStyleBackColor = true;
            this.rdBtnAsgn.CheckedChanged += new System.EventHandler(this.TrgtOpt_Changed);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(191, 415);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 12;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "CSV Files|*.csv";
            this.openFileDialog1.Title = "Select Corridor Targets Data File";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "csv";
            this.saveFileDialog1.Filter = "CSV Files|*.csv";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.cmbBxCrdr);
            this.groupBox3.Location = new System.Drawing.Point(12, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(264, 46);
            this.groupBox3.TabIndex = 16;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Corridor";
            // 
            // cmbBxCrdr
            // 
            this.cmbBxCrdr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxCrdr.DisplayMember = "1";
            this.cmbBxCrdr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxCrdr.FormattingEnabled = true;
            this.cmbBxCrdr.Location = new System.Drawing.Point(6, 19);
            this.cmbBxCrdr.Name = "cmbBxCrdr";
            this.cmbBxCrdr.Size = new System.Drawing.Size(252, 21);
            this.cmbBxCrdr.TabIndex = 16;
            this.cmbBxCrdr.SelectedIndexChanged += new System.EventHandler(this.Crdr_Changed);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.cmbBxBl);
            this.groupBox4.Location = new System.Drawing.Point(12, 64);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(264, 46);
            this.groupBox4.TabIndex = 17;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Baseline (Alignment - Profile/Feature Line)";
            // 
            // cmbBxBl
            // 
            this.cmbBxBl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxBl.DisplayMember = "1";
            this.cmbBxBl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxBl.FormattingEnabled = true;
            this.cmbBxBl.Location = new System.Drawing.Point(6, 19);
            this.cmbBxBl.Name = "cmbBxBl";
            this.cmbBxBl.Size = new System.Drawing.Size(252, 21);
            this.cmbBxBl.TabIndex = 17;
            this.cmbBxBl.SelectedIndexChanged += new System.EventHandler(this.Bl_Changed);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.chkBxZoomTo);
            this.groupBox5.Controls.Add(this.cmbBxRgn);
            this.groupBox5.Location = new System.Drawing.Point(12, 116);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(264, 76);
            this.groupBox5.TabIndex = 18;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Region (Start Station - End Station)";
            // 
            // chkBxZoomTo
            // 
            this.chkBxZoomTo.AutoSize = true;
            this.chkBxZoomTo.Location = new System.Drawing.Point(6, 46);
            this.chkBxZoomTo.Name = "chkBxZoomTo";
            this.chkBxZoomTo.Size = new System.Drawing.Size(102, 17);
            this.chkBxZoomTo.TabIndex = 24;
            this.chkBxZoomTo.Text = "Zoom to Region";
            this.chkBxZoomTo.UseVisualStyleBackColor = true;
            this.chkBxZoomTo.CheckedChanged += new System.EventHandler(this.ZoomTo_Checked);
            // 
            // cmbBxRgn
            // 
            this.cmbBxRgn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxRgn.DisplayMember = "1";
            this.cmbBxRgn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxRgn.FormattingEnabled = true;
            this.cmbBxRgn.Location = new System.Drawing.Point(6, 19);
            this.cmbBxRgn.Name = "cmbBxRgn";
            this.cmbBxRgn.Size = new System.Drawing.Size(252, 21);
            this.cmbBxRgn.TabIndex = 17;
            this.cmbBxRgn.SelectedIndexChanged += new System.EventHandler(this.Rgn_Changed);
            // 
            // txtBxStatus
            // 
            this.txtBxStatus.AcceptsReturn = true;
            this.txtBxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxStatus.BackColor = System.Drawing.SystemColors.Control;
            this.txtBxStatus.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtBxStatus.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtBxStatus.Location = new System.Drawing.Point(12, 388);
            this.txtBxStatus.Name = "txtBxStatus";
            this.txtBxStatus.ReadOnly = true;
            this.txtBxStatus.Size = new System.Drawing.Size(264, 13);
            this.txtBxStatus.TabIndex = 19;
            this.txtBxStatus.Text = "Process Complete.";
            this.txtBxStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtBxStatus.WordWrap = false;
            // 
            // AssignCrdrTargetsModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 457);
            this.Controls.Add(this.txtBxStatus);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 496);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 470);
            this.Name = "AssignCrdrTargetsModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Assign Corridor Targets";
            this.Load += new System.EventHandler(this.FrmLoaded);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.RadioButton rdBtnExp;
        private System.Windows.Forms.RadioButton rdBtnAsgn;
        private System.Windows.Forms.TextBox openFilePath;
        private System.Windows.Forms.Button fileOpenButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.TextBox saveFilePath;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cmbBxCrdr;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox cmbBxBl;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ComboBox cmbBxRgn;
        private System.Windows.Forms.CheckBox chkBxRtnTrgts;
        private System.Windows.Forms.Label lblSrchDist;
        private System.Windows.Forms.TextBox txtBxSrchDist;
        private System.Windows.Forms.CheckBox chkBxRbld;
        private System.Windows.Forms.CheckBox chkBxZoomTo;
        private System.Windows.Forms.TextBox txtBxStatus;
        private System.Windows.Forms.ComboBox cmbBxSamples;
        private System.Windows.Forms.Button btnSample;
    }
}

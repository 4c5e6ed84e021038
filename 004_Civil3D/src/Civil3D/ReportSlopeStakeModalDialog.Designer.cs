namespace DalnoLio.Civil3D
{
    partial class ReportSlopeStakeModalDialog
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnLastSampleLine = new System.Windows.Forms.Button();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.txtBxFilePath = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnEndSampleLine = new System.Windows.Forms.Button();
            this.lblEndSLNm = new System.Windows.Forms.Label();
            this.lblStartSLNm = new System.Windows.Forms.Label();
            this.lblStartSampleLine = new System.Windows.Forms.Label();
            this.btnStartSampleLine = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbBxSurf = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblSlpChng = new System.Windows.Forms.Label();
            this.txtBxWeed = new System.Windows.Forms.TextBox();
            this.chkBxWeed = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(100, 269);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(9, 269);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Create Report";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnLastSampleLine
            // 
            this.btnLastSampleLine.Location = new System.Drawing.Point(35, 53);
            this.btnLastSampleLine.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnLastSampleLine.Name = "btnLastSampleLine";
            this.btnLastSampleLine.Size = new System.Drawing.Size(106, 21);
            this.btnLastSampleLine.TabIndex = 57;
            this.btnLastSampleLine.Text = "End Sample Line:";
            this.ToolTip1.SetToolTip(this.btnLastSampleLine, "Click to use the last sample line in the sample line group.");
            this.btnLastSampleLine.UseVisualStyleBackColor = true;
            this.btnLastSampleLine.Click += new System.EventHandler(this.BtnClick_LastSampleLine);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveAs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSaveAs.Image = global::DalnoLio.Properties.Resources.Find16;
            this.btnSaveAs.Location = new System.Drawing.Point(12, 227);
            this.btnSaveAs.Margin = new System.Windows.Forms.Padding(0);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(24, 24);
            this.btnSaveAs.TabIndex = 8;
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // txtBxFilePath
            // 
            this.txtBxFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBxFilePath.Location = new System.Drawing.Point(39, 230);
            this.txtBxFilePath.Name = "txtBxFilePath";
            this.txtBxFilePath.Size = new System.Drawing.Size(237, 20);
            this.txtBxFilePath.TabIndex = 9;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xlsx";
            this.saveFileDialog1.Filter = "Excel Files|*.xlsx";
            this.saveFileDialog1.Title = "Save File As...";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(191, 269);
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
            this.groupBox1.Controls.Add(this.btnLastSampleLine);
            this.groupBox1.Controls.Add(this.btnEndSampleLine);
            this.groupBox1.Controls.Add(this.lblEndSLNm);
            this.groupBox1.Controls.Add(this.lblStartSLNm);
            this.groupBox1.Controls.Add(this.lblStartSampleLine);
            this.groupBox1.Controls.Add(this.btnStartSampleLine);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(260, 90);
            this.groupBox1.TabIndex = 51;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sample Lines";
            // 
            // btnEndSampleLine
            // 
            this.btnEndSampleLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnEndSampleLine.Image = global::DalnoLio.Properties.Resources.Pick;
            this.btnEndSampleLine.Location = new System.Drawing.Point(8, 51);
            this.btnEndSampleLine.Margin = new System.Windows.Forms.Padding(0);
            this.btnEndSampleLine.Name = "btnEndSampleLine";
            this.btnEndSampleLine.Size = new System.Drawing.Size(24, 24);
            this.btnEndSampleLine.TabIndex = 56;
            this.btnEndSampleLine.UseVisualStyleBackColor = true;
            this.btnEndSampleLine.Click += new System.EventHandler(this.BtnClick_SelSampleLineEnd);
            // 
            // lblEndSLNm
            // 
            this.lblEndSLNm.AutoSize = true;
            this.lblEndSLNm.Location = new System.Drawing.Point(141, 57);
            this.lblEndSLNm.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblEndSLNm.Name = "lblEndSLNm";
            this.lblEndSLNm.Size = new System.Drawing.Size(72, 13);
            this.lblEndSLNm.TabIndex = 55;
            this.lblEndSLNm.Text = "<SL 2 Name>";
            // 
            // lblStartSLNm
            // 
            this.lblStartSLNm.AutoSize = true;
            this.lblStartSLNm.Location = new System.Drawing.Point(141, 24);
            this.lblStartSLNm.Margin = new System.Windows.Forms.Padding(3);
            this.lblStartSLNm.Name = "lblStartSLNm";
            this.lblStartSLNm.Size = new System.Drawing.Size(69, 13);
            this.lblStartSLNm.TabIndex = 54;
            this.lblStartSLNm.Text = "<SL1 Name>";
            // 
            // lblStartSampleLine
            // 
            this.lblStartSampleLine.AutoSize = true;
            this.lblStartSampleLine.Location = new System.Drawing.Point(35, 24);
            this.lblStartSampleLine.Name = "lblStartSampleLine";
            this.lblStartSampleLine.Size = new System.Drawing.Size(93, 13);
            this.lblStartSampleLine.TabIndex = 52;
            this.lblStartSampleLine.Text = "Start Sample Line:";
            // 
            // btnStartSampleLine
            // 
            this.btnStartSampleLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnStartSampleLine.Image = global::DalnoLio.Properties.Resources.Pick;
            this.btnStartSampleLine.Location = new System.Drawing.Point(8, 18);
            this.btnStartSampleLine.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.btnStartSampleLine.Name = "btnStartSampleLine";
            this.btnStartSampleLine.Size = new System.Drawing.Size(24, 24);
            this.btnStartSampleLine.TabIndex = 51;
            this.btnStartSampleLine.UseVisualStyleBackColor = true;
            this.btnStartSampleLine.Click += new System.EventHandler(this.BtnClick_SelSampleLineStart);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.cmbBxSurf);
            this.groupBox2.Location = new System.Drawing.Point(12, 108);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(260, 53);
            this.groupBox2.TabIndex = 52;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Surface";
            // 
            // cmbBxSurf
            // 
            this.cmbBxSurf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxSurf.DisplayMember = "1";
            this.cmbBxSurf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxSurf.FormattingEnabled = true;
            this.cmbBxSurf.Location = new System.Drawing.Point(6, 19);
            this.cmbBxSurf.Name = "cmbBxSurf";
            this.cmbBxSurf.Size = new System.Drawing.Size(248, 21);
            this.cmbBxSurf.TabIndex = 16;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.lblSlpChng);
            this.groupBox3.Controls.Add(this.txtBxWeed);
            this.groupBox3.Controls.Add(this.chkBxWeed);
            this.groupBox3.Location = new System.Drawing.Point(12, 167);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(260, 52);
            this.groupBox3.TabIndex = 55;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Settings";
            // 
            // lblSlpChng
            // 
            this.lblSlpChng.AutoSize = true;
            this.lblSlpChng.Enabled = false;
            this.lblSlpChng.Location = new System.Drawing.Point(169, 20);
            this.lblSlpChng.Name = "lblSlpChng";
            this.lblSlpChng.Size = new System.Drawing.Size(85, 13);
            this.lblSlpChng.TabIndex = 57;
            this.lblSlpChng.Text = "% Slope Change";
            // 
            // txtBxWeed
            // 
            this.txtBxWeed.Enabled = false;
            this.txtBxWeed.Location = new System.Drawing.Point(103, 17);
            this.txtBxWeed.Name = "txtBxWeed";
            this.txtBxWeed.Size = new System.Drawing.Size(60, 20);
            this.txtBxWeed.TabIndex = 56;
            this.txtBxWeed.Text = "0.01";
            // 
            // chkBxWeed
            // 
            this.chkBxWeed.AutoSize = true;
            this.chkBxWeed.Location = new System.Drawing.Point(6, 19);
            this.chkBxWeed.Name = "chkBxWeed";
            this.chkBxWeed.Size = new System.Drawing.Size(102, 17);
            this.chkBxWeed.TabIndex = 55;
            this.chkBxWeed.Text = "Weed Points <=";
            this.chkBxWeed.UseVisualStyleBackColor = true;
            this.chkBxWeed.CheckedChanged += new System.EventHandler(this.ChkChanged_Weed);
            // 
            // ReportSlopeStakeModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 311);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.txtBxFilePath);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 350);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 350);
            this.Name = "ReportSlopeStakeModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Slope Stake Report";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.TextBox txtBxFilePath;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnEndSampleLine;
        private System.Windows.Forms.Label lblEndSLNm;
        private System.Windows.Forms.Label lblStartSLNm;
        private System.Windows.Forms.Label lblStartSampleLine;
        private System.Windows.Forms.Button btnStartSampleLine;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cmbBxSurf;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblSlpChng;
        private System.Windows.Forms.TextBox txtBxWeed;
        private System.Windows.Forms.CheckBox chkBxWeed;
        private System.Windows.Forms.Button btnLastSampleLine;
    }
}

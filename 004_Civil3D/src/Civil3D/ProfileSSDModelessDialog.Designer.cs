namespace DalnoLio.Civil3D
{
    partial class ProfileSSDModelessDialog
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
            this.lblProf = new System.Windows.Forms.Label();
            this.cmbBxProf = new System.Windows.Forms.ComboBox();
            this.lblDist = new System.Windows.Forms.Label();
            this.upDnRqDist = new System.Windows.Forms.NumericUpDown();
            this.lblObjHt = new System.Windows.Forms.Label();
            this.cmbBxObjHt = new System.Windows.Forms.ComboBox();
            this.lblSta1 = new System.Windows.Forms.Label();
            this.txtBxSta1 = new System.Windows.Forms.TextBox();
            this.lblSta2 = new System.Windows.Forms.Label();
            this.txtBxSta2 = new System.Windows.Forms.TextBox();
            this.lblInc = new System.Windows.Forms.Label();
            this.upDnInc = new System.Windows.Forms.NumericUpDown();
            this.chkBxLines = new System.Windows.Forms.CheckBox();
            this.chkBxReport = new System.Windows.Forms.CheckBox();
            this.txtBxSave = new System.Windows.Forms.TextBox();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.chkBxProfile = new System.Windows.Forms.CheckBox();
            this.txtBxProf = new System.Windows.Forms.TextBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.upDnRqDist)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDnInc)).BeginInit();
            this.SuspendLayout();
            // 
            // lblProf
            // 
            this.lblProf.AutoSize = true;
            this.lblProf.Location = new System.Drawing.Point(12, 15);
            this.lblProf.Name = "lblProf";
            this.lblProf.Size = new System.Drawing.Size(39, 13);
            this.lblProf.TabIndex = 0;
            this.lblProf.Text = "Profile:";
            // 
            // cmbBxProf
            // 
            this.cmbBxProf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxProf.FormattingEnabled = true;
            this.cmbBxProf.Location = new System.Drawing.Point(110, 12);
            this.cmbBxProf.Name = "cmbBxProf";
            this.cmbBxProf.Size = new System.Drawing.Size(170, 21);
            this.cmbBxProf.TabIndex = 1;
            this.cmbBxProf.SelectedIndexChanged += new System.EventHandler(this.SelChange_Prof);
            // 
            // lblDist
            // 
            this.lblDist.AutoSize = true;
            this.lblDist.Location = new System.Drawing.Point(12, 42);
            this.lblDist.Name = "lblDist";
            this.lblDist.Size = new System.Drawing.Size(94, 13);
            this.lblDist.TabIndex = 2;
            this.lblDist.Text = "Sight Distance (ft):";
            // 
            // upDnRqDist
            // 
            this.upDnRqDist.Location = new System.Drawing.Point(110, 39);
            this.upDnRqDist.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.upDnRqDist.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDnRqDist.Name = "upDnRqDist";
            this.upDnRqDist.Size = new System.Drawing.Size(60, 20);
            this.upDnRqDist.TabIndex = 3;
            this.upDnRqDist.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // 
            // lblObjHt
            // 
            this.lblObjHt.AutoSize = true;
            this.lblObjHt.Location = new System.Drawing.Point(12, 68);
            this.lblObjHt.Name = "lblObjHt";
            this.lblObjHt.Size = new System.Drawing.Size(75, 13);
            this.lblObjHt.TabIndex = 4;
            this.lblObjHt.Text = "Object Height:";
            // 
            // cmbBxObjHt
            // 
            this.cmbBxObjHt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxObjHt.FormattingEnabled = true;
            this.cmbBxObjHt.Items.AddRange(new object[] {
            "24 in (SSD)",
            "24 in (DSD)",
            "42 in (PSD)"});
            this.cmbBxObjHt.Location = new System.Drawing.Point(110, 65);
            this.cmbBxObjHt.Name = "cmbBxObjHt";
            this.cmbBxObjHt.Size = new System.Drawing.Size(108, 21);
            this.cmbBxObjHt.TabIndex = 5;
            // 
            // lblSta1
            // 
            this.lblSta1.AutoSize = true;
            this.lblSta1.Location = new System.Drawing.Point(12, 95);
            this.lblSta1.Name = "lblSta1";
            this.lblSta1.Size = new System.Drawing.Size(71, 13);
            this.lblSta1.TabIndex = 6;
            this.lblSta1.Text = "Start Station:";
            // 
            // txtBxSta1
            // 
            this.txtBxSta1.Location = new System.Drawing.Point(110, 92);
            this.txtBxSta1.Name = "txtBxSta1";
            this.txtBxSta1.Size = new System.Drawing.Size(100, 20);
            this.txtBxSta1.TabIndex = 7;
            this.txtBxSta1.TextChanged += new System.EventHandler(this.TxtChange_Reset);
            // 
            // lblSta2
            // 
            this.lblSta2.AutoSize = true;
            this.lblSta2.Location = new System.Drawing.Point(12, 121);
            this.lblSta2.Name = "lblSta2";
            this.lblSta2.Size = new System.Drawing.Size(68, 13);
            this.lblSta2.TabIndex = 8;
            this.lblSta2.Text = "End Station:";
            // 
            // txtBxSta2
            // 
            this.txtBxSta2.Location = new System.Drawing.Point(110, 118);
            this.txtBxSta2.Name = "txtBxSta2";
            this.txtBxSta2.Size = new System.Drawing.Size(100, 20);
            this.txtBxSta2.TabIndex = 9;
            this.txtBxSta2.TextChanged += new System.EventHandler(this.TxtChange_Reset);
            // 
            // lblInc
            // 
            this.lblInc.AutoSize = true;
            this.lblInc.Location = new System.Drawing.Point(12, 147);
            this.lblInc.Name = "lblInc";
            this.lblInc.Size = new System.Drawing.Size(73, 13);
            this.lblInc.TabIndex = 10;
            this.lblInc.Text = "Increment (ft):";
            // 
            // upDnInc
            // 
            this.upDnInc.Location = new System.Drawing.Point(110, 144);
            this.upDnInc.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.upDnInc.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upDnInc.Name = "upDnInc";
            this.upDnInc.Size = new System.Drawing.Size(60, 20);
            this.upDnInc.TabIndex = 11;
            this.upDnInc.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // chkBxLines
            // 
            this.chkBxLines.AutoSize = true;
            this.chkBxLines.Location = new System.Drawing.Point(12, 173);
            this.chkBxLines.Name = "chkBxLines";
            this.chkBxLines.Size = new System.Drawing.Size(110, 17);
            this.chkBxLines.TabIndex = 12;
            this.chkBxLines.Text = "Draw Sight Lines";
            this.chkBxLines.UseVisualStyleBackColor = true;
            // 
            // chkBxReport
            // 
            this.chkBxReport.AutoSize = true;
            this.chkBxReport.Location = new System.Drawing.Point(12, 198);
            this.chkBxReport.Name = "chkBxReport";
            this.chkBxReport.Size = new System.Drawing.Size(95, 17);
            this.chkBxReport.TabIndex = 13;
            this.chkBxReport.Text = "Create Report";
            this.chkBxReport.UseVisualStyleBackColor = true;
            this.chkBxReport.CheckedChanged += new System.EventHandler(this.CkChange_Report);
            // 
            // txtBxSave
            // 
            this.txtBxSave.Location = new System.Drawing.Point(12, 221);
            this.txtBxSave.Name = "txtBxSave";
            this.txtBxSave.Size = new System.Drawing.Size(238, 20);
            this.txtBxSave.TabIndex = 14;
            this.txtBxSave.TextChanged += new System.EventHandler(this.TxtChange_Reset);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new System.Drawing.Point(256, 219);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(24, 23);
            this.btnSaveAs.TabIndex = 15;
            this.btnSaveAs.Text = "...";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.BtnClick_SaveAs);
            // 
            // chkBxProfile
            // 
            this.chkBxProfile.AutoSize = true;
            this.chkBxProfile.Location = new System.Drawing.Point(12, 250);
            this.chkBxProfile.Name = "chkBxProfile";
            this.chkBxProfile.Size = new System.Drawing.Size(89, 17);
            this.chkBxProfile.TabIndex = 16;
            this.chkBxProfile.Text = "Create Profile";
            this.chkBxProfile.UseVisualStyleBackColor = true;
            this.chkBxProfile.CheckedChanged += new System.EventHandler(this.CkChange_Profile);
            // 
            // txtBxProf
            // 
            this.txtBxProf.Location = new System.Drawing.Point(110, 248);
            this.txtBxProf.Name = "txtBxProf";
            this.txtBxProf.Size = new System.Drawing.Size(170, 20);
            this.txtBxProf.TabIndex = 17;
            this.txtBxProf.TextChanged += new System.EventHandler(this.TxtChange_Reset);
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(12, 278);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(47, 13);
            this.lblResult.TabIndex = 18;
            this.lblResult.Text = "lblResult";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(12, 300);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 19;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnClick_OK);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(103, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 20;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnClick_Close);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(195, 300);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 21;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnClick_Help);
            // 
            // ProfileSSDModelessDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 342);
            this.Controls.Add(this.lblProf);
            this.Controls.Add(this.cmbBxProf);
            this.Controls.Add(this.lblDist);
            this.Controls.Add(this.upDnRqDist);
            this.Controls.Add(this.lblObjHt);
            this.Controls.Add(this.cmbBxObjHt);
            this.Controls.Add(this.lblSta1);
            this.Controls.Add(this.txtBxSta1);
            this.Controls.Add(this.lblSta2);
            this.Controls.Add(this.txtBxSta2);
            this.Controls.Add(this.lblInc);
            this.Controls.Add(this.upDnInc);
            this.Controls.Add(this.chkBxLines);
            this.Controls.Add(this.chkBxReport);
            this.Controls.Add(this.txtBxSave);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.chkBxProfile);
            this.Controls.Add(this.txtBxProf);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProfileSSDModelessDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Profile Stopping Sight Distance";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BtnClick_X);
            ((System.ComponentModel.ISupportInitialize)(this.upDnRqDist)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDnInc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblProf;
        private System.Windows.Forms.ComboBox cmbBxProf;
        private System.Windows.Forms.Label lblDist;
        private System.Windows.Forms.NumericUpDown upDnRqDist;
        private System.Windows.Forms.Label lblObjHt;
        private System.Windows.Forms.ComboBox cmbBxObjHt;
        private System.Windows.Forms.Label lblSta1;
        private System.Windows.Forms.TextBox txtBxSta1;
        private System.Windows.Forms.Label lblSta2;
        private System.Windows.Forms.TextBox txtBxSta2;
        private System.Windows.Forms.Label lblInc;
        private System.Windows.Forms.NumericUpDown upDnInc;
        private System.Windows.Forms.CheckBox chkBxLines;
        private System.Windows.Forms.CheckBox chkBxReport;
        private System.Windows.Forms.TextBox txtBxSave;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.CheckBox chkBxProfile;
        private System.Windows.Forms.TextBox txtBxProf;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}

namespace DalnoLio.Civil3D
{
    partial class ISDModelessDialog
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
            this.lblAli = new System.Windows.Forms.Label();
            this.cmbBxAli = new System.Windows.Forms.ComboBox();
            this.lblSurf = new System.Windows.Forms.Label();
            this.cmbBxSurf = new System.Windows.Forms.ComboBox();
            this.lblEye = new System.Windows.Forms.Label();
            this.txtBxEye = new System.Windows.Forms.TextBox();
            this.btnEye = new System.Windows.Forms.Button();
            this.lblEyeHt = new System.Windows.Forms.Label();
            this.upDnEyeHt = new System.Windows.Forms.NumericUpDown();
            this.lblOs = new System.Windows.Forms.Label();
            this.upDnOs = new System.Windows.Forms.NumericUpDown();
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
            this.lblResult = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.upDnEyeHt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDnOs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDnInc)).BeginInit();
            this.SuspendLayout();
            // 
            // lblAli
            // 
            this.lblAli.AutoSize = true;
            this.lblAli.Location = new System.Drawing.Point(12, 15);
            this.lblAli.Name = "lblAli";
            this.lblAli.Size = new System.Drawing.Size(56, 13);
            this.lblAli.TabIndex = 0;
            this.lblAli.Text = "Alignment:";
            // 
            // cmbBxAli
            // 
            this.cmbBxAli.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxAli.FormattingEnabled = true;
            this.cmbBxAli.Location = new System.Drawing.Point(110, 12);
            this.cmbBxAli.Name = "cmbBxAli";
            this.cmbBxAli.Size = new System.Drawing.Size(170, 21);
            this.cmbBxAli.TabIndex = 1;
            this.cmbBxAli.SelectedIndexChanged += new System.EventHandler(this.SelChange_Ali);
            // 
            // lblSurf
            // 
            this.lblSurf.AutoSize = true;
            this.lblSurf.Location = new System.Drawing.Point(12, 42);
            this.lblSurf.Name = "lblSurf";
            this.lblSurf.Size = new System.Drawing.Size(83, 13);
            this.lblSurf.TabIndex = 2;
            this.lblSurf.Text = "Terrain Surface:";
            // 
            // cmbBxSurf
            // 
            this.cmbBxSurf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxSurf.FormattingEnabled = true;
            this.cmbBxSurf.Location = new System.Drawing.Point(110, 39);
            this.cmbBxSurf.Name = "cmbBxSurf";
            this.cmbBxSurf.Size = new System.Drawing.Size(170, 21);
            this.cmbBxSurf.TabIndex = 3;
            // 
            // lblEye
            // 
            this.lblEye.AutoSize = true;
            this.lblEye.Location = new System.Drawing.Point(12, 69);
            this.lblEye.Name = "lblEye";
            this.lblEye.Size = new System.Drawing.Size(86, 13);
            this.lblEye.TabIndex = 4;
            this.lblEye.Text = "Eye point (x,y):";
            // 
            // txtBxEye
            // 
            this.txtBxEye.Location = new System.Drawing.Point(110, 66);
            this.txtBxEye.Name = "txtBxEye";
            this.txtBxEye.Size = new System.Drawing.Size(140, 20);
            this.txtBxEye.TabIndex = 5;
            this.txtBxEye.TextChanged += new System.EventHandler(this.TxtChange_Reset);
            // 
            // btnEye
            // 
            this.btnEye.Location = new System.Drawing.Point(256, 64);
            this.btnEye.Name = "btnEye";
            this.btnEye.Size = new System.Drawing.Size(24, 23);
            this.btnEye.TabIndex = 6;
            this.btnEye.Text = "...";
            this.btnEye.UseVisualStyleBackColor = true;
            this.btnEye.Click += new System.EventHandler(this.BtnClick_Eye);
            // 
            // lblEyeHt
            // 
            this.lblEyeHt.AutoSize = true;
            this.lblEyeHt.Location = new System.Drawing.Point(12, 95);
            this.lblEyeHt.Name = "lblEyeHt";
            this.lblEyeHt.Size = new System.Drawing.Size(80, 13);
            this.lblEyeHt.TabIndex = 7;
            this.lblEyeHt.Text = "Eye Height (ft):";
            // 
            // upDnEyeHt
            // 
            this.upDnEyeHt.Location = new System.Drawing.Point(110, 92);
            this.upDnEyeHt.DecimalPlaces = 1;
            this.upDnEyeHt.Name = "upDnEyeHt";
            this.upDnEyeHt.Size = new System.Drawing.Size(60, 20);
            this.upDnEyeHt.TabIndex = 8;
            this.upDnEyeHt.Value = new decimal(new int[] {
            35,
            0,
            0,
            65536});
            // 
            // lblOs
            // 
            this.lblOs.AutoSize = true;
            this.lblOs.Location = new System.Drawing.Point(12, 121);
            this.lblOs.Name = "lblOs";
            this.lblOs.Size = new System.Drawing.Size(90, 13);
            this.lblOs.TabIndex = 9;
            this.lblOs.Text = "Object Offset (ft):";
            // 
            // upDnOs
            // 
            this.upDnOs.Location = new System.Drawing.Point(110, 118);
            this.upDnOs.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.upDnOs.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.upDnOs.Name = "upDnOs";
            this.upDnOs.Size = new System.Drawing.Size(60, 20);
            this.upDnOs.TabIndex = 10;
            // 
            // lblSta1
            // 
            this.lblSta1.AutoSize = true;
            this.lblSta1.Location = new System.Drawing.Point(12, 147);
            this.lblSta1.Name = "lblSta1";
            this.lblSta1.Size = new System.Drawing.Size(71, 13);
            this.lblSta1.TabIndex = 11;
            this.lblSta1.Text = "Start Station:";
            // 
            // txtBxSta1
            // 
            this.txtBxSta1.Location = new System.Drawing.Point(110, 144);
            this.txtBxSta1.Name = "txtBxSta1";
            this.txtBxSta1.Size = new System.Drawing.Size(100, 20);
            this.txtBxSta1.TabIndex = 12;
            this.txtBxSta1.TextChanged += new System.EventHandler(this.TxtChange_Reset);
            // 
            // lblSta2
            // 
            this.lblSta2.AutoSize = true;
            this.lblSta2.Location = new System.Drawing.Point(12, 173);
            this.lblSta2.Name = "lblSta2";
            this.lblSta2.Size = new System.Drawing.Size(68, 13);
            this.lblSta2.TabIndex = 13;
            this.lblSta2.Text = "End Station:";
            // 
            // txtBxSta2
            // 
            this.txtBxSta2.Location = new System.Drawing.Point(110, 170);
            this.txtBxSta2.Name = "txtBxSta2";
            this.txtBxSta2.Size = new System.Drawing.Size(100, 20);
            this.txtBxSta2.TabIndex = 14;
            this.txtBxSta2.TextChanged += new System.EventHandler(this.TxtChange_Reset);
            // 
            // lblInc
            // 
            this.lblInc.AutoSize = true;
            this.lblInc.Location = new System.Drawing.Point(12, 199);
            this.lblInc.Name = "lblInc";
            this.lblInc.Size = new System.Drawing.Size(73, 13);
            this.lblInc.TabIndex = 15;
            this.lblInc.Text = "Increment (ft):";
            // 
            // upDnInc
            // 
            this.upDnInc.Location = new System.Drawing.Point(110, 196);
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
            this.upDnInc.TabIndex = 16;
            this.upDnInc.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // chkBxLines
            // 
            this.chkBxLines.AutoSize = true;
            this.chkBxLines.Location = new System.Drawing.Point(12, 225);
            this.chkBxLines.Name = "chkBxLines";
            this.chkBxLines.Size = new System.Drawing.Size(110, 17);
            this.chkBxLines.TabIndex = 17;
            this.chkBxLines.Text = "Draw Sight Lines";
            this.chkBxLines.UseVisualStyleBackColor = true;
            // 
            // chkBxReport
            // 
            this.chkBxReport.AutoSize = true;
            this.chkBxReport.Location = new System.Drawing.Point(12, 250);
            this.chkBxReport.Name = "chkBxReport";
            this.chkBxReport.Size = new System.Drawing.Size(95, 17);
            this.chkBxReport.TabIndex = 18;
            this.chkBxReport.Text = "Create Report";
            this.chkBxReport.UseVisualStyleBackColor = true;
            this.chkBxReport.CheckedChanged += new System.EventHandler(this.CkChange_Report);
            // 
            // txtBxSave
            // 
            this.txtBxSave.Location = new System.Drawing.Point(12, 273);
            this.txtBxSave.Name = "txtBxSave";
            this.txtBxSave.Size = new System.Drawing.Size(238, 20);
            this.txtBxSave.TabIndex = 19;
            this.txtBxSave.TextChanged += new System.EventHandler(this.TxtChange_Reset);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new System.Drawing.Point(256, 271);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(24, 23);
            this.btnSaveAs.TabIndex = 20;
            this.btnSaveAs.Text = "...";
            this.btnSaveAs.UseVisualStyleBackColor = true;
            this.btnSaveAs.Click += new System.EventHandler(this.BtnClick_SaveAs);
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(12, 302);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(47, 13);
            this.lblResult.TabIndex = 21;
            this.lblResult.Text = "lblResult";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(12, 324);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 22;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnClick_OK);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(103, 324);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnClick_Close);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(195, 324);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 24;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnClick_Help);
            // 
            // ISDModelessDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 366);
            this.Controls.Add(this.lblAli);
            this.Controls.Add(this.cmbBxAli);
            this.Controls.Add(this.lblSurf);
            this.Controls.Add(this.cmbBxSurf);
            this.Controls.Add(this.lblEye);
            this.Controls.Add(this.txtBxEye);
            this.Controls.Add(this.btnEye);
            this.Controls.Add(this.lblEyeHt);
            this.Controls.Add(this.upDnEyeHt);
            this.Controls.Add(this.lblOs);
            this.Controls.Add(this.upDnOs);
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
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ISDModelessDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Intersection Sight Distance";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BtnClick_X);
            ((System.ComponentModel.ISupportInitialize)(this.upDnEyeHt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDnOs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDnInc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblAli;
        private System.Windows.Forms.ComboBox cmbBxAli;
        private System.Windows.Forms.Label lblSurf;
        private System.Windows.Forms.ComboBox cmbBxSurf;
        private System.Windows.Forms.Label lblEye;
        private System.Windows.Forms.TextBox txtBxEye;
        private System.Windows.Forms.Button btnEye;
        private System.Windows.Forms.Label lblEyeHt;
        private System.Windows.Forms.NumericUpDown upDnEyeHt;
        private System.Windows.Forms.Label lblOs;
        private System.Windows.Forms.NumericUpDown upDnOs;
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
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}

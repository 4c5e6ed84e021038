namespace DalnoLio.Civil3D
{
    partial class AlignFromPIAliModalDialog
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
            this.lblFile = new System.Windows.Forms.Label();
            this.txtBxFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.txtBxName = new System.Windows.Forms.TextBox();
            this.lblSta = new System.Windows.Forms.Label();
            this.txtBxSta = new System.Windows.Forms.TextBox();
            this.lblStyle = new System.Windows.Forms.Label();
            this.cmbBxStyle = new System.Windows.Forms.ComboBox();
            this.lblLabelSet = new System.Windows.Forms.Label();
            this.cmbBxLabelSet = new System.Windows.Forms.ComboBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(12, 15);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(26, 13);
            this.lblFile.TabIndex = 0;
            this.lblFile.Text = "File:";
            // 
            // txtBxFile
            // 
            this.txtBxFile.Location = new System.Drawing.Point(90, 12);
            this.txtBxFile.Name = "txtBxFile";
            this.txtBxFile.Size = new System.Drawing.Size(200, 20);
            this.txtBxFile.TabIndex = 1;
            this.txtBxFile.TextChanged += new System.EventHandler(this.TxtChange_Reset);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(296, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(24, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.BtnClick_Browse);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 41);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 13);
            this.lblName.TabIndex = 3;
            this.lblName.Text = "Name:";
            // 
            // txtBxName
            // 
            this.txtBxName.Location = new System.Drawing.Point(90, 38);
            this.txtBxName.Name = "txtBxName";
            this.txtBxName.Size = new System.Drawing.Size(230, 20);
            this.txtBxName.TabIndex = 4;
            this.txtBxName.TextChanged += new System.EventHandler(this.TxtChange_Reset);
            // 
            // lblSta
            // 
            this.lblSta.AutoSize = true;
            this.lblSta.Location = new System.Drawing.Point(12, 67);
            this.lblSta.Name = "lblSta";
            this.lblSta.Size = new System.Drawing.Size(73, 13);
            this.lblSta.TabIndex = 5;
            this.lblSta.Text = "Start station:";
            // 
            // txtBxSta
            // 
            this.txtBxSta.Location = new System.Drawing.Point(90, 64);
            this.txtBxSta.Name = "txtBxSta";
            this.txtBxSta.Size = new System.Drawing.Size(100, 20);
            this.txtBxSta.TabIndex = 6;
            this.txtBxSta.Text = "0+00";
            this.txtBxSta.TextChanged += new System.EventHandler(this.TxtChange_Reset);
            // 
            // lblStyle
            // 
            this.lblStyle.AutoSize = true;
            this.lblStyle.Location = new System.Drawing.Point(12, 93);
            this.lblStyle.Name = "lblStyle";
            this.lblStyle.Size = new System.Drawing.Size(33, 13);
            this.lblStyle.TabIndex = 7;
            this.lblStyle.Text = "Style:";
            // 
            // cmbBxStyle
            // 
            this.cmbBxStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxStyle.FormattingEnabled = true;
            this.cmbBxStyle.Location = new System.Drawing.Point(90, 90);
            this.cmbBxStyle.Name = "cmbBxStyle";
            this.cmbBxStyle.Size = new System.Drawing.Size(230, 21);
            this.cmbBxStyle.TabIndex = 8;
            // 
            // lblLabelSet
            // 
            this.lblLabelSet.AutoSize = true;
            this.lblLabelSet.Location = new System.Drawing.Point(12, 120);
            this.lblLabelSet.Name = "lblLabelSet";
            this.lblLabelSet.Size = new System.Drawing.Size(54, 13);
            this.lblLabelSet.TabIndex = 9;
            this.lblLabelSet.Text = "Label set:";
            // 
            // cmbBxLabelSet
            // 
            this.cmbBxLabelSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxLabelSet.FormattingEnabled = true;
            this.cmbBxLabelSet.Location = new System.Drawing.Point(90, 117);
            this.cmbBxLabelSet.Name = "cmbBxLabelSet";
            this.cmbBxLabelSet.Size = new System.Drawing.Size(230, 21);
            this.cmbBxLabelSet.TabIndex = 10;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(12, 148);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(47, 13);
            this.lblResult.TabIndex = 11;
            this.lblResult.Text = "lblResult";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(12, 170);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnClick_OK);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(103, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(235, 170);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 14;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnClick_Help);
            // 
            // AlignFromPIAliModalDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(334, 212);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtBxFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtBxName);
            this.Controls.Add(this.lblSta);
            this.Controls.Add(this.txtBxSta);
            this.Controls.Add(this.lblStyle);
            this.Controls.Add(this.cmbBxStyle);
            this.Controls.Add(this.lblLabelSet);
            this.Controls.Add(this.cmbBxLabelSet);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlignFromPIAliModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Alignment from SDMS PI File";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtBxFile;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtBxName;
        private System.Windows.Forms.Label lblSta;
        private System.Windows.Forms.TextBox txtBxSta;
        private System.Windows.Forms.Label lblStyle;
        private System.Windows.Forms.ComboBox cmbBxStyle;
        private System.Windows.Forms.Label lblLabelSet;
        private System.Windows.Forms.ComboBox cmbBxLabelSet;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}

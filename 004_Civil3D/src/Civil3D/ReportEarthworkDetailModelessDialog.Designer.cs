using System.Windows.Forms;

namespace DalnoLio.Civil3D {
    partial class ReportEarthworkDetailModelessDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            this.lblSLG = new System.Windows.Forms.Label();
            this.cmbBxSLG = new System.Windows.Forms.ComboBox();
            this.lblEG = new System.Windows.Forms.Label();
            this.cmbBxEG = new System.Windows.Forms.ComboBox();
            this.lblFG = new System.Windows.Forms.Label();
            this.cmbBxFG = new System.Windows.Forms.ComboBox();
            this.lblFile = new System.Windows.Forms.Label();
            this.SaveAsButton = new System.Windows.Forms.Button();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // lblSLG
            // 
            this.lblSLG.AutoSize = true;
            this.lblSLG.Location = new System.Drawing.Point(9, 12);
            this.lblSLG.Name = "lblSLG";
            this.lblSLG.Size = new System.Drawing.Size(75, 13);
            this.lblSLG.TabIndex = 0;
            this.lblSLG.Text = "Sample lines:";
            // 
            // cmbBxSLG
            // 
            this.cmbBxSLG.Location = new System.Drawing.Point(100, 9);
            this.cmbBxSLG.Name = "cmbBxSLG";
            this.cmbBxSLG.Size = new System.Drawing.Size(176, 21);
            this.cmbBxSLG.TabIndex = 1;
            this.cmbBxSLG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblEG
            // 
            this.lblEG.AutoSize = true;
            this.lblEG.Location = new System.Drawing.Point(9, 39);
            this.lblEG.Name = "lblEG";
            this.lblEG.Size = new System.Drawing.Size(85, 13);
            this.lblEG.TabIndex = 2;
            this.lblEG.Text = "Existing surface:";
            // 
            // cmbBxEG
            // 
            this.cmbBxEG.Location = new System.Drawing.Point(100, 36);
            this.cmbBxEG.Name = "cmbBxEG";
            this.cmbBxEG.Size = new System.Drawing.Size(176, 21);
            this.cmbBxEG.TabIndex = 3;
            this.cmbBxEG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxEG.SelectedIndexChanged += new System.EventHandler(this.SelChanged_Reset);
            // 
            // lblFG
            // 
            this.lblFG.AutoSize = true;
            this.lblFG.Location = new System.Drawing.Point(9, 66);
            this.lblFG.Name = "lblFG";
            this.lblFG.Size = new System.Drawing.Size(85, 13);
            this.lblFG.TabIndex = 4;
            this.lblFG.Text = "Design surface:";
            // 
            // cmbBxFG
            // 
            this.cmbBxFG.Location = new System.Drawing.Point(100, 63);
            this.cmbBxFG.Name = "cmbBxFG";
            this.cmbBxFG.Size = new System.Drawing.Size(176, 21);
            this.cmbBxFG.TabIndex = 5;
            this.cmbBxFG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxFG.SelectedIndexChanged += new System.EventHandler(this.SelChanged_Reset);
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(9, 94);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(60, 13);
            this.lblFile.TabIndex = 6;
            this.lblFile.Text = "Excel file:";
            // 
            // SaveAsButton
            // 
            this.SaveAsButton.Location = new System.Drawing.Point(9, 110);
            this.SaveAsButton.Name = "SaveAsButton";
            this.SaveAsButton.Size = new System.Drawing.Size(24, 24);
            this.SaveAsButton.TabIndex = 7;
            this.SaveAsButton.Image = global::DalnoLio.Properties.Resources.Find16;
            this.SaveAsButton.UseVisualStyleBackColor = true;
            this.SaveAsButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // FilePath
            // 
            this.FilePath.Location = new System.Drawing.Point(36, 113);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(239, 20);
            this.FilePath.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(9, 146);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "Create Report";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(100, 146);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnClick_Close);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(191, 146);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 11;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xlsx";
            this.saveFileDialog1.Filter = "Excel Files|*.xlsx";
            this.saveFileDialog1.OverwritePrompt = false;
            this.saveFileDialog1.Title = "Save File As...";
            // 
            // ReportEarthworkDetailModelessDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 186);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.FilePath);
            this.Controls.Add(this.SaveAsButton);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.cmbBxFG);
            this.Controls.Add(this.lblFG);
            this.Controls.Add(this.cmbBxEG);
            this.Controls.Add(this.lblEG);
            this.Controls.Add(this.cmbBxSLG);
            this.Controls.Add(this.lblSLG);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportEarthworkDetailModelessDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Earthwork Detail Report";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BtnClick_X);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lblSLG;
        private ComboBox cmbBxSLG;
        private Label lblEG;
        private ComboBox cmbBxEG;
        private Label lblFG;
        private ComboBox cmbBxFG;
        private Label lblFile;
        private Button SaveAsButton;
        private TextBox FilePath;
        private Button btnOK;
        private Button btnCancel;
        private Button btnHelp;
        private SaveFileDialog saveFileDialog1;
    }
}

using System.Windows.Forms;

namespace DalnoLio.Civil3D {
    partial class ReportAlignDescModalDialog {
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
            this.lblAligns = new System.Windows.Forms.Label();
            this.lstBxAligns = new System.Windows.Forms.ListBox();
            this.lblFile = new System.Windows.Forms.Label();
            this.SaveAsButton = new System.Windows.Forms.Button();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // lblAligns
            // 
            this.lblAligns.AutoSize = true;
            this.lblAligns.Location = new System.Drawing.Point(9, 9);
            this.lblAligns.Name = "lblAligns";
            this.lblAligns.Size = new System.Drawing.Size(120, 13);
            this.lblAligns.TabIndex = 0;
            this.lblAligns.Text = "Alignments:";
            // 
            // lstBxAligns
            // 
            this.lstBxAligns.Location = new System.Drawing.Point(9, 27);
            this.lstBxAligns.Name = "lstBxAligns";
            this.lstBxAligns.Size = new System.Drawing.Size(267, 134);
            this.lstBxAligns.TabIndex = 1;
            this.lstBxAligns.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(9, 174);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(60, 13);
            this.lblFile.TabIndex = 2;
            this.lblFile.Text = "Excel file:";
            // 
            // SaveAsButton
            // 
            this.SaveAsButton.Location = new System.Drawing.Point(9, 190);
            this.SaveAsButton.Name = "SaveAsButton";
            this.SaveAsButton.Size = new System.Drawing.Size(24, 24);
            this.SaveAsButton.TabIndex = 3;
            this.SaveAsButton.Image = global::DalnoLio.Properties.Resources.Find16;
            this.SaveAsButton.UseVisualStyleBackColor = true;
            this.SaveAsButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // FilePath
            // 
            this.FilePath.Location = new System.Drawing.Point(36, 193);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(239, 20);
            this.FilePath.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(9, 226);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Create Report";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(100, 226);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(191, 226);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 7;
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
            // ReportAlignDescModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 266);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.FilePath);
            this.Controls.Add(this.SaveAsButton);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.lstBxAligns);
            this.Controls.Add(this.lblAligns);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportAlignDescModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Alignment Descriptions Report";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lblAligns;
        private ListBox lstBxAligns;
        private Label lblFile;
        private Button SaveAsButton;
        private TextBox FilePath;
        private Button btnOK;
        private Button btnCancel;
        private Button btnHelp;
        private SaveFileDialog saveFileDialog1;
    }
}

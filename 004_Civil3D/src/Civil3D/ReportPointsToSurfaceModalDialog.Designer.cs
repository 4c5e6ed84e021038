using System.Windows.Forms;

namespace DalnoLio.Civil3D {
    partial class ReportPointsToSurfaceModalDialog {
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
            this.lblSurface = new System.Windows.Forms.Label();
            this.cmbBxSurface = new System.Windows.Forms.ComboBox();
            this.rdoPointGroup = new System.Windows.Forms.RadioButton();
            this.cmbBxPointGroup = new System.Windows.Forms.ComboBox();
            this.rdoPointFile = new System.Windows.Forms.RadioButton();
            this.btnPointFile = new System.Windows.Forms.Button();
            this.txtBxPointFile = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lblFile = new System.Windows.Forms.Label();
            this.SaveAsButton = new System.Windows.Forms.Button();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // lblSurface
            // 
            this.lblSurface.AutoSize = true;
            this.lblSurface.Location = new System.Drawing.Point(9, 12);
            this.lblSurface.Name = "lblSurface";
            this.lblSurface.Size = new System.Drawing.Size(50, 13);
            this.lblSurface.TabIndex = 0;
            this.lblSurface.Text = "Surface:";
            // 
            // cmbBxSurface
            // 
            this.cmbBxSurface.Location = new System.Drawing.Point(90, 9);
            this.cmbBxSurface.Name = "cmbBxSurface";
            this.cmbBxSurface.Size = new System.Drawing.Size(186, 21);
            this.cmbBxSurface.TabIndex = 1;
            this.cmbBxSurface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // rdoPointGroup
            // 
            this.rdoPointGroup.AutoSize = true;
            this.rdoPointGroup.Location = new System.Drawing.Point(9, 42);
            this.rdoPointGroup.Name = "rdoPointGroup";
            this.rdoPointGroup.Size = new System.Drawing.Size(80, 17);
            this.rdoPointGroup.TabIndex = 2;
            this.rdoPointGroup.Text = "Point group:";
            this.rdoPointGroup.UseVisualStyleBackColor = true;
            this.rdoPointGroup.CheckedChanged += new System.EventHandler(this.PointSourceChanged);
            // 
            // cmbBxPointGroup
            // 
            this.cmbBxPointGroup.Location = new System.Drawing.Point(90, 40);
            this.cmbBxPointGroup.Name = "cmbBxPointGroup";
            this.cmbBxPointGroup.Size = new System.Drawing.Size(186, 21);
            this.cmbBxPointGroup.TabIndex = 3;
            this.cmbBxPointGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // rdoPointFile
            // 
            this.rdoPointFile.AutoSize = true;
            this.rdoPointFile.Location = new System.Drawing.Point(9, 72);
            this.rdoPointFile.Name = "rdoPointFile";
            this.rdoPointFile.Size = new System.Drawing.Size(70, 17);
            this.rdoPointFile.TabIndex = 4;
            this.rdoPointFile.Text = "Point file:";
            this.rdoPointFile.UseVisualStyleBackColor = true;
            this.rdoPointFile.CheckedChanged += new System.EventHandler(this.PointSourceChanged);
            // 
            // btnPointFile
            // 
            this.btnPointFile.Location = new System.Drawing.Point(90, 68);
            this.btnPointFile.Name = "btnPointFile";
            this.btnPointFile.Size = new System.Drawing.Size(24, 24);
            this.btnPointFile.TabIndex = 5;
            this.btnPointFile.Image = global::DalnoLio.Properties.Resources.Find16;
            this.btnPointFile.UseVisualStyleBackColor = true;
            this.btnPointFile.Click += new System.EventHandler(this.btnPointFile_Click);
            // 
            // txtBxPointFile
            // 
            this.txtBxPointFile.Location = new System.Drawing.Point(117, 71);
            this.txtBxPointFile.Name = "txtBxPointFile";
            this.txtBxPointFile.Size = new System.Drawing.Size(159, 20);
            this.txtBxPointFile.TabIndex = 6;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Point Files|*.txt;*.csv;*.pnt|All Files|*.*";
            this.openFileDialog1.Title = "Point File";
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(9, 108);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(60, 13);
            this.lblFile.TabIndex = 7;
            this.lblFile.Text = "Excel file:";
            // 
            // SaveAsButton
            // 
            this.SaveAsButton.Location = new System.Drawing.Point(9, 124);
            this.SaveAsButton.Name = "SaveAsButton";
            this.SaveAsButton.Size = new System.Drawing.Size(24, 24);
            this.SaveAsButton.TabIndex = 8;
            this.SaveAsButton.Image = global::DalnoLio.Properties.Resources.Find16;
            this.SaveAsButton.UseVisualStyleBackColor = true;
            this.SaveAsButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // FilePath
            // 
            this.FilePath.Location = new System.Drawing.Point(36, 127);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(239, 20);
            this.FilePath.TabIndex = 9;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(9, 160);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "Create Report";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(100, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(191, 160);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 12;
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
            // ReportPointsToSurfaceModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 200);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.FilePath);
            this.Controls.Add(this.SaveAsButton);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtBxPointFile);
            this.Controls.Add(this.btnPointFile);
            this.Controls.Add(this.rdoPointFile);
            this.Controls.Add(this.cmbBxPointGroup);
            this.Controls.Add(this.rdoPointGroup);
            this.Controls.Add(this.cmbBxSurface);
            this.Controls.Add(this.lblSurface);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportPointsToSurfaceModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Points to Surface Comparison Report";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lblSurface;
        private ComboBox cmbBxSurface;
        private RadioButton rdoPointGroup;
        private ComboBox cmbBxPointGroup;
        private RadioButton rdoPointFile;
        private Button btnPointFile;
        private TextBox txtBxPointFile;
        private OpenFileDialog openFileDialog1;
        private Label lblFile;
        private Button SaveAsButton;
        private TextBox FilePath;
        private Button btnOK;
        private Button btnCancel;
        private Button btnHelp;
        private SaveFileDialog saveFileDialog1;
    }
}

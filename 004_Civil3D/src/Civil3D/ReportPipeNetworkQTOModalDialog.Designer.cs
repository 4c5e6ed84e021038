using System.Windows.Forms;

namespace DalnoLio.Civil3D {
    partial class ReportPipeNetworkQTOModalDialog {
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
            this.lblNetworks = new System.Windows.Forms.Label();
            this.lstBxNetworks = new System.Windows.Forms.ListBox();
            this.rdoCulverts = new System.Windows.Forms.RadioButton();
            this.rdoPipes = new System.Windows.Forms.RadioButton();
            this.rdoStructures = new System.Windows.Forms.RadioButton();
            this.lblRingHeight = new System.Windows.Forms.Label();
            this.numRingHeight = new System.Windows.Forms.NumericUpDown();
            this.lblPayItemFile = new System.Windows.Forms.Label();
            this.btnPayItemFile = new System.Windows.Forms.Button();
            this.txtBxPayItemFile = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lblFile = new System.Windows.Forms.Label();
            this.SaveAsButton = new System.Windows.Forms.Button();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numRingHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNetworks
            // 
            this.lblNetworks.AutoSize = true;
            this.lblNetworks.Location = new System.Drawing.Point(9, 9);
            this.lblNetworks.Name = "lblNetworks";
            this.lblNetworks.Size = new System.Drawing.Size(80, 13);
            this.lblNetworks.TabIndex = 0;
            this.lblNetworks.Text = "Pipe networks:";
            // 
            // lstBxNetworks
            // 
            this.lstBxNetworks.Location = new System.Drawing.Point(9, 27);
            this.lstBxNetworks.Name = "lstBxNetworks";
            this.lstBxNetworks.Size = new System.Drawing.Size(267, 95);
            this.lstBxNetworks.TabIndex = 1;
            this.lstBxNetworks.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // rdoCulverts
            // 
            this.rdoCulverts.AutoSize = true;
            this.rdoCulverts.Location = new System.Drawing.Point(9, 130);
            this.rdoCulverts.Name = "rdoCulverts";
            this.rdoCulverts.Size = new System.Drawing.Size(65, 17);
            this.rdoCulverts.TabIndex = 2;
            this.rdoCulverts.Text = "Culverts";
            this.rdoCulverts.UseVisualStyleBackColor = true;
            this.rdoCulverts.CheckedChanged += new System.EventHandler(this.ReportChanged);
            // 
            // rdoPipes
            // 
            this.rdoPipes.AutoSize = true;
            this.rdoPipes.Location = new System.Drawing.Point(9, 153);
            this.rdoPipes.Name = "rdoPipes";
            this.rdoPipes.Size = new System.Drawing.Size(115, 17);
            this.rdoPipes.TabIndex = 3;
            this.rdoPipes.Text = "Storm sewer pipes";
            this.rdoPipes.UseVisualStyleBackColor = true;
            this.rdoPipes.CheckedChanged += new System.EventHandler(this.ReportChanged);
            // 
            // rdoStructures
            // 
            this.rdoStructures.AutoSize = true;
            this.rdoStructures.Location = new System.Drawing.Point(9, 176);
            this.rdoStructures.Name = "rdoStructures";
            this.rdoStructures.Size = new System.Drawing.Size(135, 17);
            this.rdoStructures.TabIndex = 4;
            this.rdoStructures.Text = "Storm sewer structures";
            this.rdoStructures.UseVisualStyleBackColor = true;
            this.rdoStructures.CheckedChanged += new System.EventHandler(this.ReportChanged);
            // 
            // lblRingHeight
            // 
            this.lblRingHeight.AutoSize = true;
            this.lblRingHeight.Location = new System.Drawing.Point(150, 178);
            this.lblRingHeight.Name = "lblRingHeight";
            this.lblRingHeight.Size = new System.Drawing.Size(75, 13);
            this.lblRingHeight.TabIndex = 5;
            this.lblRingHeight.Text = "Ring height (in):";
            // 
            // numRingHeight
            // 
            this.numRingHeight.Location = new System.Drawing.Point(230, 175);
            this.numRingHeight.Name = "numRingHeight";
            this.numRingHeight.Size = new System.Drawing.Size(46, 20);
            this.numRingHeight.TabIndex = 6;
            this.numRingHeight.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
            this.numRingHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblPayItemFile
            // 
            this.lblPayItemFile.AutoSize = true;
            this.lblPayItemFile.Location = new System.Drawing.Point(9, 203);
            this.lblPayItemFile.Name = "lblPayItemFile";
            this.lblPayItemFile.Size = new System.Drawing.Size(75, 13);
            this.lblPayItemFile.TabIndex = 7;
            this.lblPayItemFile.Text = "Pay item file:";
            // 
            // btnPayItemFile
            // 
            this.btnPayItemFile.Location = new System.Drawing.Point(9, 219);
            this.btnPayItemFile.Name = "btnPayItemFile";
            this.btnPayItemFile.Size = new System.Drawing.Size(24, 24);
            this.btnPayItemFile.TabIndex = 8;
            this.btnPayItemFile.Image = global::DalnoLio.Properties.Resources.Find16;
            this.btnPayItemFile.UseVisualStyleBackColor = true;
            this.btnPayItemFile.Click += new System.EventHandler(this.btnPayItemFile_Click);
            // 
            // txtBxPayItemFile
            // 
            this.txtBxPayItemFile.Location = new System.Drawing.Point(36, 222);
            this.txtBxPayItemFile.Name = "txtBxPayItemFile";
            this.txtBxPayItemFile.Size = new System.Drawing.Size(240, 20);
            this.txtBxPayItemFile.TabIndex = 9;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "csv";
            this.openFileDialog1.Filter = "Pay Item Files|*.csv;*.txt";
            this.openFileDialog1.Title = "Pay Item File";
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(9, 252);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(60, 13);
            this.lblFile.TabIndex = 10;
            this.lblFile.Text = "Excel file:";
            // 
            // SaveAsButton
            // 
            this.SaveAsButton.Location = new System.Drawing.Point(9, 268);
            this.SaveAsButton.Name = "SaveAsButton";
            this.SaveAsButton.Size = new System.Drawing.Size(24, 24);
            this.SaveAsButton.TabIndex = 11;
            this.SaveAsButton.Image = global::DalnoLio.Properties.Resources.Find16;
            this.SaveAsButton.UseVisualStyleBackColor = true;
            this.SaveAsButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // FilePath
            // 
            this.FilePath.Location = new System.Drawing.Point(36, 271);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(239, 20);
            this.FilePath.TabIndex = 12;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(9, 304);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "Create Report";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(100, 304);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(191, 304);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 15;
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
            // ReportPipeNetworkQTOModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 344);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.FilePath);
            this.Controls.Add(this.SaveAsButton);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtBxPayItemFile);
            this.Controls.Add(this.btnPayItemFile);
            this.Controls.Add(this.lblPayItemFile);
            this.Controls.Add(this.numRingHeight);
            this.Controls.Add(this.lblRingHeight);
            this.Controls.Add(this.rdoStructures);
            this.Controls.Add(this.rdoPipes);
            this.Controls.Add(this.rdoCulverts);
            this.Controls.Add(this.lstBxNetworks);
            this.Controls.Add(this.lblNetworks);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportPipeNetworkQTOModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Culvert and Storm Sewer QTO Report";
            ((System.ComponentModel.ISupportInitialize)(this.numRingHeight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lblNetworks;
        private ListBox lstBxNetworks;
        private RadioButton rdoCulverts;
        private RadioButton rdoPipes;
        private RadioButton rdoStructures;
        private Label lblRingHeight;
        private NumericUpDown numRingHeight;
        private Label lblPayItemFile;
        private Button btnPayItemFile;
        private TextBox txtBxPayItemFile;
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

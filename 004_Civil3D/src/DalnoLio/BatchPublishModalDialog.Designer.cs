namespace DalnoLio
{
    partial class BatchPublishModalDialog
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
            this.btnRun = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblConfig = new System.Windows.Forms.Label();
            this.btnAddCol = new System.Windows.Forms.Button();
            this.btnRemoveCol = new System.Windows.Forms.Button();
            this.btnRemoveDSD = new System.Windows.Forms.Button();
            this.btnAddDSD = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbBxCol = new System.Windows.Forms.ComboBox();
            this.lstBxDSD = new System.Windows.Forms.ListBox();
            this.grpBxCol = new System.Windows.Forms.GroupBox();
            this.grpBxDSD = new System.Windows.Forms.GroupBox();
            this.grpBxConfig = new System.Windows.Forms.GroupBox();
            this.cmbBxConfig = new System.Windows.Forms.ComboBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.grpBxCol.SuspendLayout();
            this.grpBxDSD.SuspendLayout();
            this.grpBxConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(193, 379);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.ToolTip1.SetToolTip(this.btnCancel, "Close this dialog.");
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnRun
            // 
            this.btnRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRun.Location = new System.Drawing.Point(102, 379);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(85, 30);
            this.btnRun.TabIndex = 5;
            this.btnRun.Text = "Run";
            this.ToolTip1.SetToolTip(this.btnRun, "Run the Publish Collection in AcCoreConsole.exe.");
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.BtnClick_Run);
            // 
            // lblConfig
            // 
            this.lblConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblConfig.AutoSize = true;
            this.lblConfig.Location = new System.Drawing.Point(7, 19);
            this.lblConfig.Name = "lblConfig";
            this.lblConfig.Size = new System.Drawing.Size(91, 13);
            this.lblConfig.TabIndex = 23;
            this.lblConfig.Text = "Configuration File:";
            this.ToolTip1.SetToolTip(this.lblConfig, "Triangulate gaps of the specified tolerance between adjacent Regions of the same" +
        " Baseline.");
            // 
            // btnAddCol
            // 
            this.btnAddCol.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAddCol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAddCol.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddCol.Image = global::DalnoLio.Properties.Resources.Plus16;
            this.btnAddCol.Location = new System.Drawing.Point(6, 19);
            this.btnAddCol.Name = "btnAddCol";
            this.btnAddCol.Size = new System.Drawing.Size(24, 24);
            this.btnAddCol.TabIndex = 60;
            this.ToolTip1.SetToolTip(this.btnAddCol, "Add a Publish Collection");
            this.btnAddCol.UseVisualStyleBackColor = true;
            this.btnAddCol.Click += new System.EventHandler(this.BtnClick_AddCol);
            // 
            // btnRemoveCol
            // 
            this.btnRemoveCol.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRemoveCol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRemoveCol.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRemoveCol.Image = global::DalnoLio.Properties.Resources.X16;
            this.btnRemoveCol.Location = new System.Drawing.Point(36, 19);
            this.btnRemoveCol.Name = "btnRemoveCol";
            this.btnRemoveCol.Size = new System.Drawing.Size(24, 24);
            this.btnRemoveCol.TabIndex = 61;
            this.ToolTip1.SetToolTip(this.btnRemoveCol, "Remove the current Publish Collection.");
            this.btnRemoveCol.UseVisualStyleBackColor = true;
            this.btnRemoveCol.Click += new System.EventHandler(this.BtnClick_RemoveCol);
            // 
            // btnRemoveDSD
            // 
            this.btnRemoveDSD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemoveDSD.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRemoveDSD.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRemoveDSD.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRemoveDSD.Image = global::DalnoLio.Properties.Resources.X16;
            this.btnRemoveDSD.Location = new System.Drawing.Point(36, 210);
            this.btnRemoveDSD.Name = "btnRemoveDSD";
            this.btnRemoveDSD.Size = new System.Drawing.Size(24, 24);
            this.btnRemoveDSD.TabIndex = 63;
            this.ToolTip1.SetToolTip(this.btnRemoveDSD, "Remove DSD file(s) from the Publish Collection.");
            this.btnRemoveDSD.UseVisualStyleBackColor = true;
            this.btnRemoveDSD.Click += new System.EventHandler(this.BtnClickRemoveFile);
            // 
            // btnAddDSD
            // 
            this.btnAddDSD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddDSD.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAddDSD.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAddDSD.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnAddDSD.Image = global::DalnoLio.Properties.Resources.Plus16;
            this.btnAddDSD.Location = new System.Drawing.Point(6, 210);
            this.btnAddDSD.Name = "btnAddDSD";
            this.btnAddDSD.Size = new System.Drawing.Size(24, 24);
            this.btnAddDSD.TabIndex = 62;
            this.ToolTip1.SetToolTip(this.btnAddDSD, "Add DSD file(s) to the Publish Collection.");
            this.btnAddDSD.UseVisualStyleBackColor = true;
            this.btnAddDSD.Click += new System.EventHandler(this.BtnClickAddFile);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(284, 379);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 12;
            this.btnHelp.Text = "Help";
            this.ToolTip1.SetToolTip(this.btnHelp, "C3DKB");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(11, 379);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 30);
            this.btnSave.TabIndex = 30;
            this.btnSave.Text = "Save";
            this.ToolTip1.SetToolTip(this.btnSave, "Save the Publish Collection.");
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.BtnClick_Save);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(143, 54);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 21;
            this.label3.Text = "Link Codes:";
            // 
            // cmbBxCol
            // 
            this.cmbBxCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxCol.FormattingEnabled = true;
            this.cmbBxCol.Location = new System.Drawing.Point(66, 22);
            this.cmbBxCol.Name = "cmbBxCol";
            this.cmbBxCol.Size = new System.Drawing.Size(284, 21);
            this.cmbBxCol.Sorted = true;
            this.cmbBxCol.TabIndex = 14;
            this.cmbBxCol.SelectedIndexChanged += new System.EventHandler(this.ColSel_Changed);
            // 
            // lstBxDSD
            // 
            this.lstBxDSD.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstBxDSD.FormattingEnabled = true;
            this.lstBxDSD.HorizontalScrollbar = true;
            this.lstBxDSD.Location = new System.Drawing.Point(6, 19);
            this.lstBxDSD.Name = "lstBxDSD";
            this.lstBxDSD.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxDSD.Size = new System.Drawing.Size(344, 186);
            this.lstBxDSD.TabIndex = 20;
            // 
            // grpBxCol
            // 
            this.grpBxCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxCol.Controls.Add(this.btnRemoveCol);
            this.grpBxCol.Controls.Add(this.btnAddCol);
            this.grpBxCol.Controls.Add(this.cmbBxCol);
            this.grpBxCol.Location = new System.Drawing.Point(12, 12);
            this.grpBxCol.Name = "grpBxCol";
            this.grpBxCol.Size = new System.Drawing.Size(356, 55);
            this.grpBxCol.TabIndex = 27;
            this.grpBxCol.TabStop = false;
            this.grpBxCol.Text = "Publish Collection";
            // 
            // grpBxDSD
            // 
            this.grpBxDSD.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxDSD.Controls.Add(this.btnRemoveDSD);
            this.grpBxDSD.Controls.Add(this.btnAddDSD);
            this.grpBxDSD.Controls.Add(this.lstBxDSD);
            this.grpBxDSD.Location = new System.Drawing.Point(12, 73);
            this.grpBxDSD.Name = "grpBxDSD";
            this.grpBxDSD.Size = new System.Drawing.Size(356, 240);
            this.grpBxDSD.TabIndex = 28;
            this.grpBxDSD.TabStop = false;
            this.grpBxDSD.Text = "DSD Files";
            // 
            // grpBxConfig
            // 
            this.grpBxConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBxConfig.Controls.Add(this.cmbBxConfig);
            this.grpBxConfig.Controls.Add(this.lblConfig);
            this.grpBxConfig.Location = new System.Drawing.Point(12, 319);
            this.grpBxConfig.Name = "grpBxConfig";
            this.grpBxConfig.Size = new System.Drawing.Size(356, 45);
            this.grpBxConfig.TabIndex = 29;
            this.grpBxConfig.TabStop = false;
            this.grpBxConfig.Text = "Settings";
            // 
            // cmbBxConfig
            // 
            this.cmbBxConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbBxConfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxConfig.FormattingEnabled = true;
            this.cmbBxConfig.Location = new System.Drawing.Point(104, 16);
            this.cmbBxConfig.Name = "cmbBxConfig";
            this.cmbBxConfig.Size = new System.Drawing.Size(246, 21);
            this.cmbBxConfig.Sorted = true;
            this.cmbBxConfig.TabIndex = 24;
            this.cmbBxConfig.SelectedIndexChanged += new System.EventHandler(this.SelChanged_ConfigFile);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "dsd";
            this.openFileDialog1.Filter = "DSD files|*.dsd";
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Title = "Select DSD file(s)";
            // 
            // BatchPublishModalDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(380, 421);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.grpBxConfig);
            this.Controls.Add(this.grpBxDSD);
            this.Controls.Add(this.grpBxCol);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(900, 600);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(396, 400);
            this.Name = "BatchPublishModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Publish Collections Manager";
            this.grpBxCol.ResumeLayout(false);
            this.grpBxDSD.ResumeLayout(false);
            this.grpBxConfig.ResumeLayout(false);
            this.grpBxConfig.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ComboBox cmbBxCol;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox lstBxDSD;
        private System.Windows.Forms.Label lblConfig;
        private System.Windows.Forms.GroupBox grpBxCol;
        private System.Windows.Forms.GroupBox grpBxDSD;
        private System.Windows.Forms.GroupBox grpBxConfig;
        private System.Windows.Forms.ComboBox cmbBxConfig;
        private System.Windows.Forms.Button btnAddCol;
        private System.Windows.Forms.Button btnRemoveCol;
        private System.Windows.Forms.Button btnRemoveDSD;
        private System.Windows.Forms.Button btnAddDSD;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}

namespace DalnoLio.Acad
{
    partial class CreateDataLinksTabModelessDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblWorkbook = new System.Windows.Forms.Label();
            this.txtBxWorkbook = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblRanges = new System.Windows.Forms.Label();
            this.chkLstBxRanges = new System.Windows.Forms.CheckedListBox();
            this.lblTableStyle = new System.Windows.Forms.Label();
            this.cmbBxTableStyle = new System.Windows.Forms.ComboBox();
            this.chkBxRelativePath = new System.Windows.Forms.CheckBox();
            this.chkBxAllowWrite = new System.Windows.Forms.CheckBox();
            this.chkBxUseFormat = new System.Windows.Forms.CheckBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblWorkbook
            // 
            this.lblWorkbook.AutoSize = true;
            this.lblWorkbook.Location = new System.Drawing.Point( 12, 15 );
            this.lblWorkbook.Name = "lblWorkbook";
            this.lblWorkbook.Size = new System.Drawing.Size( 59, 13 );
            this.lblWorkbook.TabIndex = 0;
            this.lblWorkbook.Text = "Workbook:";
            // 
            // txtBxWorkbook
            // 
            this.txtBxWorkbook.Location = new System.Drawing.Point( 85, 12 );
            this.txtBxWorkbook.Name = "txtBxWorkbook";
            this.txtBxWorkbook.Size = new System.Drawing.Size( 236, 20 );
            this.txtBxWorkbook.TabIndex = 1;
            this.txtBxWorkbook.TextChanged += new System.EventHandler( this.TxtBxWorkbook_TextChanged );
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point( 327, 10 );
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size( 25, 23 );
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler( this.BtnClick_Browse );
            // 
            // lblRanges
            // 
            this.lblRanges.AutoSize = true;
            this.lblRanges.Location = new System.Drawing.Point( 12, 42 );
            this.lblRanges.Name = "lblRanges";
            this.lblRanges.Size = new System.Drawing.Size( 80, 13 );
            this.lblRanges.TabIndex = 3;
            this.lblRanges.Text = "Named ranges:";
            // 
            // chkLstBxRanges
            // 
            this.chkLstBxRanges.CheckOnClick = true;
            this.chkLstBxRanges.FormattingEnabled = true;
            this.chkLstBxRanges.Location = new System.Drawing.Point( 15, 58 );
            this.chkLstBxRanges.Name = "chkLstBxRanges";
            this.chkLstBxRanges.Size = new System.Drawing.Size( 337, 124 );
            this.chkLstBxRanges.TabIndex = 4;
            // 
            // lblTableStyle
            // 
            this.lblTableStyle.AutoSize = true;
            this.lblTableStyle.Location = new System.Drawing.Point( 12, 194 );
            this.lblTableStyle.Name = "lblTableStyle";
            this.lblTableStyle.Size = new System.Drawing.Size( 62, 13 );
            this.lblTableStyle.TabIndex = 5;
            this.lblTableStyle.Text = "Table style:";
            // 
            // cmbBxTableStyle
            // 
            this.cmbBxTableStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxTableStyle.FormattingEnabled = true;
            this.cmbBxTableStyle.Location = new System.Drawing.Point( 85, 191 );
            this.cmbBxTableStyle.Name = "cmbBxTableStyle";
            this.cmbBxTableStyle.Size = new System.Drawing.Size( 267, 21 );
            this.cmbBxTableStyle.TabIndex = 6;
            // 
            // chkBxRelativePath
            // 
            this.chkBxRelativePath.AutoSize = true;
            this.chkBxRelativePath.Location = new System.Drawing.Point( 15, 222 );
            this.chkBxRelativePath.Name = "chkBxRelativePath";
            this.chkBxRelativePath.Size = new System.Drawing.Size( 89, 17 );
            this.chkBxRelativePath.TabIndex = 7;
            this.chkBxRelativePath.Text = "Relative path";
            this.chkBxRelativePath.UseVisualStyleBackColor = true;
            // 
            // chkBxAllowWrite
            // 
            this.chkBxAllowWrite.AutoSize = true;
            this.chkBxAllowWrite.Location = new System.Drawing.Point( 15, 245 );
            this.chkBxAllowWrite.Name = "chkBxAllowWrite";
            this.chkBxAllowWrite.Size = new System.Drawing.Size( 138, 17 );
            this.chkBxAllowWrite.TabIndex = 8;
            this.chkBxAllowWrite.Text = "Allow writing to source";
            this.chkBxAllowWrite.UseVisualStyleBackColor = true;
            // 
            // chkBxUseFormat
            // 
            this.chkBxUseFormat.AutoSize = true;
            this.chkBxUseFormat.Checked = true;
            this.chkBxUseFormat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBxUseFormat.Location = new System.Drawing.Point( 15, 268 );
            this.chkBxUseFormat.Name = "chkBxUseFormat";
            this.chkBxUseFormat.Size = new System.Drawing.Size( 135, 17 );
            this.chkBxUseFormat.TabIndex = 9;
            this.chkBxUseFormat.Text = "Keep source formatting";
            this.chkBxUseFormat.UseVisualStyleBackColor = true;
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point( 115, 298 );
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size( 75, 23 );
            this.btnCreate.TabIndex = 10;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler( this.BtnClick_Create );
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point( 196, 298 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 75, 23 );
            this.btnHelp.TabIndex = 11;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point( 277, 298 );
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size( 75, 23 );
            this.btnClose.TabIndex = 12;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler( this.BtnClick_Close );
            // 
            // CreateDataLinksTabModelessDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 364, 333 );
            this.Controls.Add( this.btnClose );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnCreate );
            this.Controls.Add( this.chkBxUseFormat );
            this.Controls.Add( this.chkBxAllowWrite );
            this.Controls.Add( this.chkBxRelativePath );
            this.Controls.Add( this.cmbBxTableStyle );
            this.Controls.Add( this.lblTableStyle );
            this.Controls.Add( this.chkLstBxRanges );
            this.Controls.Add( this.lblRanges );
            this.Controls.Add( this.btnBrowse );
            this.Controls.Add( this.txtBxWorkbook );
            this.Controls.Add( this.lblWorkbook );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateDataLinksTabModelessDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Data Links and Tables";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.CreateDataLinksTabModelessDialog_FormClosed );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblWorkbook;
        private System.Windows.Forms.TextBox txtBxWorkbook;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblRanges;
        private System.Windows.Forms.CheckedListBox chkLstBxRanges;
        private System.Windows.Forms.Label lblTableStyle;
        private System.Windows.Forms.ComboBox cmbBxTableStyle;
        private System.Windows.Forms.CheckBox chkBxRelativePath;
        private System.Windows.Forms.CheckBox chkBxAllowWrite;
        private System.Windows.Forms.CheckBox chkBxUseFormat;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnClose;
    }
}

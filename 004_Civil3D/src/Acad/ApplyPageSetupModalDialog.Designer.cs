namespace DalnoLio.Acad
{
    partial class ApplyPageSetupModalDialog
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
            this.lblPageSetup = new System.Windows.Forms.Label();
            this.cmbBxPageSetups = new System.Windows.Forms.ComboBox();
            this.lblLayouts = new System.Windows.Forms.Label();
            this.chkLstBxLayouts = new System.Windows.Forms.CheckedListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPageSetup
            // 
            this.lblPageSetup.AutoSize = true;
            this.lblPageSetup.Location = new System.Drawing.Point( 12, 9 );
            this.lblPageSetup.Name = "lblPageSetup";
            this.lblPageSetup.Size = new System.Drawing.Size( 65, 13 );
            this.lblPageSetup.TabIndex = 0;
            this.lblPageSetup.Text = "Page setup:";
            // 
            // cmbBxPageSetups
            // 
            this.cmbBxPageSetups.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.cmbBxPageSetups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxPageSetups.FormattingEnabled = true;
            this.cmbBxPageSetups.Location = new System.Drawing.Point( 12, 28 );
            this.cmbBxPageSetups.Name = "cmbBxPageSetups";
            this.cmbBxPageSetups.Size = new System.Drawing.Size( 260, 21 );
            this.cmbBxPageSetups.TabIndex = 1;
            // 
            // lblLayouts
            // 
            this.lblLayouts.AutoSize = true;
            this.lblLayouts.Location = new System.Drawing.Point( 12, 58 );
            this.lblLayouts.Name = "lblLayouts";
            this.lblLayouts.Size = new System.Drawing.Size( 47, 13 );
            this.lblLayouts.TabIndex = 2;
            this.lblLayouts.Text = "Layouts:";
            // 
            // chkLstBxLayouts
            // 
            this.chkLstBxLayouts.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.chkLstBxLayouts.CheckOnClick = true;
            this.chkLstBxLayouts.FormattingEnabled = true;
            this.chkLstBxLayouts.Location = new System.Drawing.Point( 12, 77 );
            this.chkLstBxLayouts.Name = "chkLstBxLayouts";
            this.chkLstBxLayouts.Size = new System.Drawing.Size( 260, 180 );
            this.chkLstBxLayouts.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point( 35, 266 );
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size( 75, 23 );
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler( this.BtnClick_OK );
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point( 116, 266 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnHelp.Location = new System.Drawing.Point( 197, 266 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 75, 23 );
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
            // 
            // ApplyPageSetupModalDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size( 284, 301 );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOk );
            this.Controls.Add( this.chkLstBxLayouts );
            this.Controls.Add( this.lblLayouts );
            this.Controls.Add( this.cmbBxPageSetups );
            this.Controls.Add( this.lblPageSetup );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplyPageSetupModalDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Apply Page Setup";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPageSetup;
        private System.Windows.Forms.ComboBox cmbBxPageSetups;
        private System.Windows.Forms.Label lblLayouts;
        private System.Windows.Forms.CheckedListBox chkLstBxLayouts;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}

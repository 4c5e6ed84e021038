namespace DalnoLio.Civil3D
{
    partial class ShrinkwrapCrdrSurfModalDialog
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
            this.lblSurfaces = new System.Windows.Forms.Label();
            this.chkLstBxSurfaces = new System.Windows.Forms.CheckedListBox();
            this.chkBxRebuild = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSurfaces
            // 
            this.lblSurfaces.AutoSize = true;
            this.lblSurfaces.Location = new System.Drawing.Point( 12, 9 );
            this.lblSurfaces.Name = "lblSurfaces";
            this.lblSurfaces.Size = new System.Drawing.Size( 175, 13 );
            this.lblSurfaces.TabIndex = 0;
            this.lblSurfaces.Text = "Corridor surfaces to shrinkwrap:";
            // 
            // chkLstBxSurfaces
            // 
            this.chkLstBxSurfaces.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.chkLstBxSurfaces.CheckOnClick = true;
            this.chkLstBxSurfaces.FormattingEnabled = true;
            this.chkLstBxSurfaces.Location = new System.Drawing.Point( 12, 28 );
            this.chkLstBxSurfaces.Name = "chkLstBxSurfaces";
            this.chkLstBxSurfaces.Size = new System.Drawing.Size( 260, 199 );
            this.chkLstBxSurfaces.TabIndex = 1;
            // 
            // chkBxRebuild
            // 
            this.chkBxRebuild.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.chkBxRebuild.AutoSize = true;
            this.chkBxRebuild.Checked = true;
            this.chkBxRebuild.Location = new System.Drawing.Point( 12, 237 );
            this.chkBxRebuild.Name = "chkBxRebuild";
            this.chkBxRebuild.Size = new System.Drawing.Size( 110, 17 );
            this.chkBxRebuild.TabIndex = 2;
            this.chkBxRebuild.Text = "Rebuild Corridor";
            this.chkBxRebuild.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnOk.Location = new System.Drawing.Point( 116, 266 );
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size( 50, 23 );
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler( this.BtnClick_OK );
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point( 169, 266 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 50, 23 );
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnHelp.Location = new System.Drawing.Point( 222, 266 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 50, 23 );
            this.btnHelp.TabIndex = 5;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
            // 
            // ShrinkwrapCrdrSurfModalDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size( 284, 301 );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOk );
            this.Controls.Add( this.chkBxRebuild );
            this.Controls.Add( this.chkLstBxSurfaces );
            this.Controls.Add( this.lblSurfaces );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShrinkwrapCrdrSurfModalDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Shrinkwrap Corridor Surfaces";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblSurfaces;
        private System.Windows.Forms.CheckedListBox chkLstBxSurfaces;
        private System.Windows.Forms.CheckBox chkBxRebuild;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}

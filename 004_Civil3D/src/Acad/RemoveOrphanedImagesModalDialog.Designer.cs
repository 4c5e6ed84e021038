namespace DalnoLio.Acad
{
    partial class RemoveOrphanedImagesModalDialog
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
            this.lblImages = new System.Windows.Forms.Label();
            this.chkLstBxImages = new System.Windows.Forms.CheckedListBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblImages
            // 
            this.lblImages.AutoSize = true;
            this.lblImages.Location = new System.Drawing.Point( 12, 9 );
            this.lblImages.Name = "lblImages";
            this.lblImages.Size = new System.Drawing.Size( 180, 13 );
            this.lblImages.TabIndex = 0;
            this.lblImages.Text = "Images no drawing in the folder uses:";
            // 
            // chkLstBxImages
            // 
            this.chkLstBxImages.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.chkLstBxImages.CheckOnClick = true;
            this.chkLstBxImages.FormattingEnabled = true;
            this.chkLstBxImages.Location = new System.Drawing.Point( 12, 28 );
            this.chkLstBxImages.Name = "chkLstBxImages";
            this.chkLstBxImages.Size = new System.Drawing.Size( 360, 229 );
            this.chkLstBxImages.TabIndex = 1;
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnDelete.Location = new System.Drawing.Point( 135, 266 );
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size( 75, 23 );
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler( this.BtnClick_Delete );
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnClose.Location = new System.Drawing.Point( 216, 266 );
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size( 75, 23 );
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler( this.BtnClick_Close );
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnHelp.Location = new System.Drawing.Point( 297, 266 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 75, 23 );
            this.btnHelp.TabIndex = 4;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
            // 
            // RemoveOrphanedImagesModalDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 384, 301 );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnClose );
            this.Controls.Add( this.btnDelete );
            this.Controls.Add( this.chkLstBxImages );
            this.Controls.Add( this.lblImages );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoveOrphanedImagesModalDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Remove Orphaned Images";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.RemoveOrphanedImagesModalDialog_FormClosed );
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblImages;
        private System.Windows.Forms.CheckedListBox chkLstBxImages;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnHelp;
    }
}

namespace DalnoLio.Civil3D
{
    partial class ResetSubCodes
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
            this.lblCodes = new System.Windows.Forms.Label();
            this.lstBxCodes = new System.Windows.Forms.ListBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCodes
            // 
            this.lblCodes.AutoSize = true;
            this.lblCodes.Location = new System.Drawing.Point( 12, 9 );
            this.lblCodes.Name = "lblCodes";
            this.lblCodes.Size = new System.Drawing.Size( 175, 13 );
            this.lblCodes.TabIndex = 0;
            this.lblCodes.Text = "Codes to restore to their defaults:";
            // 
            // lstBxCodes
            // 
            this.lstBxCodes.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lstBxCodes.FormattingEnabled = true;
            this.lstBxCodes.Location = new System.Drawing.Point( 12, 28 );
            this.lstBxCodes.Name = "lstBxCodes";
            this.lstBxCodes.Size = new System.Drawing.Size( 360, 225 );
            this.lstBxCodes.TabIndex = 1;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnReset.Location = new System.Drawing.Point( 246, 266 );
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size( 60, 23 );
            this.btnReset.TabIndex = 2;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler( this.BtnClick_Reset );
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point( 312, 266 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 60, 23 );
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ResetSubCodes
            // 
            this.AcceptButton = this.btnReset;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size( 384, 301 );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnReset );
            this.Controls.Add( this.lstBxCodes );
            this.Controls.Add( this.lblCodes );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResetSubCodes";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reset Subassembly Codes";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblCodes;
        private System.Windows.Forms.ListBox lstBxCodes;
        private System.Windows.Forms.Button btnReset;
        private System.Windows.Forms.Button btnCancel;
    }
}

namespace DalnoLio.Acad
{
    partial class SetTextStyleModelessDialog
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
            this.lblTextStyle = new System.Windows.Forms.Label();
            this.cmbBxTextStyle = new System.Windows.Forms.ComboBox();
            this.lblFont = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.txtBxHeight = new System.Windows.Forms.TextBox();
            this.lblWidthFactor = new System.Windows.Forms.Label();
            this.txtBxWidthFactor = new System.Windows.Forms.TextBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTextStyle
            // 
            this.lblTextStyle.AutoSize = true;
            this.lblTextStyle.Location = new System.Drawing.Point( 12, 15 );
            this.lblTextStyle.Name = "lblTextStyle";
            this.lblTextStyle.Size = new System.Drawing.Size( 55, 13 );
            this.lblTextStyle.TabIndex = 0;
            this.lblTextStyle.Text = "Text style:";
            // 
            // cmbBxTextStyle
            // 
            this.cmbBxTextStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxTextStyle.FormattingEnabled = true;
            this.cmbBxTextStyle.Location = new System.Drawing.Point( 85, 12 );
            this.cmbBxTextStyle.Name = "cmbBxTextStyle";
            this.cmbBxTextStyle.Size = new System.Drawing.Size( 187, 21 );
            this.cmbBxTextStyle.TabIndex = 1;
            this.cmbBxTextStyle.SelectedIndexChanged += new System.EventHandler( this.CmbBxTextStyle_SelectedIndexChanged );
            // 
            // lblFont
            // 
            this.lblFont.AutoSize = true;
            this.lblFont.Location = new System.Drawing.Point( 82, 40 );
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size( 31, 13 );
            this.lblFont.TabIndex = 2;
            this.lblFont.Text = "Font:";
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point( 12, 67 );
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size( 41, 13 );
            this.lblHeight.TabIndex = 3;
            this.lblHeight.Text = "Height:";
            // 
            // txtBxHeight
            // 
            this.txtBxHeight.Location = new System.Drawing.Point( 85, 64 );
            this.txtBxHeight.Name = "txtBxHeight";
            this.txtBxHeight.Size = new System.Drawing.Size( 80, 20 );
            this.txtBxHeight.TabIndex = 4;
            // 
            // lblWidthFactor
            // 
            this.lblWidthFactor.AutoSize = true;
            this.lblWidthFactor.Location = new System.Drawing.Point( 12, 93 );
            this.lblWidthFactor.Name = "lblWidthFactor";
            this.lblWidthFactor.Size = new System.Drawing.Size( 70, 13 );
            this.lblWidthFactor.TabIndex = 5;
            this.lblWidthFactor.Text = "Width factor:";
            // 
            // txtBxWidthFactor
            // 
            this.txtBxWidthFactor.Location = new System.Drawing.Point( 85, 90 );
            this.txtBxWidthFactor.Name = "txtBxWidthFactor";
            this.txtBxWidthFactor.Size = new System.Drawing.Size( 80, 20 );
            this.txtBxWidthFactor.TabIndex = 6;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point( 35, 124 );
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size( 75, 23 );
            this.btnApply.TabIndex = 7;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler( this.BtnClick_Apply );
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point( 116, 124 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 75, 23 );
            this.btnHelp.TabIndex = 8;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point( 197, 124 );
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size( 75, 23 );
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler( this.BtnClick_Close );
            // 
            // SetTextStyleModelessDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 284, 159 );
            this.Controls.Add( this.btnClose );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnApply );
            this.Controls.Add( this.txtBxWidthFactor );
            this.Controls.Add( this.lblWidthFactor );
            this.Controls.Add( this.txtBxHeight );
            this.Controls.Add( this.lblHeight );
            this.Controls.Add( this.lblFont );
            this.Controls.Add( this.cmbBxTextStyle );
            this.Controls.Add( this.lblTextStyle );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetTextStyleModelessDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set Text Style";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.SetTextStyleModelessDialog_FormClosed );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblTextStyle;
        private System.Windows.Forms.ComboBox cmbBxTextStyle;
        private System.Windows.Forms.Label lblFont;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.TextBox txtBxHeight;
        private System.Windows.Forms.Label lblWidthFactor;
        private System.Windows.Forms.TextBox txtBxWidthFactor;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnClose;
    }
}

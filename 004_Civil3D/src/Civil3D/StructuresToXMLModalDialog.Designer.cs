namespace DalnoLio.Civil3D
{
    partial class StructuresToXMLModalDialog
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
            this.lblNetworks = new System.Windows.Forms.Label();
            this.lstBxNetworks = new System.Windows.Forms.ListBox();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtBxFile = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblNetworks
            // 
            this.lblNetworks.AutoSize = true;
            this.lblNetworks.Text = "Pipe networks:";
            this.lblNetworks.Location = new System.Drawing.Point( 12, 9 );
            this.lblNetworks.Name = "lblNetworks";
            this.lblNetworks.Size = new System.Drawing.Size( 80, 13 );
            this.lblNetworks.TabIndex = 0;
            // 
            // lstBxNetworks
            // 
            this.lstBxNetworks.FormattingEnabled = true;
            this.lstBxNetworks.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxNetworks.Location = new System.Drawing.Point( 12, 25 );
            this.lstBxNetworks.Name = "lstBxNetworks";
            this.lstBxNetworks.Size = new System.Drawing.Size( 328, 134 );
            this.lstBxNetworks.TabIndex = 1;
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Text = "LandXML file:";
            this.lblFile.Location = new System.Drawing.Point( 12, 168 );
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size( 80, 13 );
            this.lblFile.TabIndex = 2;
            // 
            // txtBxFile
            // 
            this.txtBxFile.Location = new System.Drawing.Point( 12, 184 );
            this.txtBxFile.Name = "txtBxFile";
            this.txtBxFile.Size = new System.Drawing.Size( 328, 20 );
            this.txtBxFile.TabIndex = 3;
            // 
            // btnOk
            // 
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler( this.BtnOK_Click );
            this.btnOk.Location = new System.Drawing.Point( 184, 215 );
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size( 50, 23 );
            this.btnOk.TabIndex = 4;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point( 237, 215 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 50, 23 );
            this.btnCancel.TabIndex = 5;
            // 
            // btnHelp
            // 
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
            this.btnHelp.Location = new System.Drawing.Point( 290, 215 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 50, 23 );
            this.btnHelp.TabIndex = 6;
            // 
            // StructuresToXMLModalDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size( 352, 250 );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOk );
            this.Controls.Add( this.txtBxFile );
            this.Controls.Add( this.lblFile );
            this.Controls.Add( this.lstBxNetworks );
            this.Controls.Add( this.lblNetworks );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StructuresToXMLModalDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Structures to LandXML Points";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblNetworks;
        private System.Windows.Forms.ListBox lstBxNetworks;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtBxFile;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}

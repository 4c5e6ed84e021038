namespace DalnoLio.Civil3D
{
    partial class TinSurfaces_Support
    {
        partial class CreateVerificationSurfModelessDialog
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
                this.lblBase = new System.Windows.Forms.Label();
                this.cmbBxBase = new System.Windows.Forms.ComboBox();
                this.lblComparison = new System.Windows.Forms.Label();
                this.cmbBxComparison = new System.Windows.Forms.ComboBox();
                this.lblName = new System.Windows.Forms.Label();
                this.txtBxName = new System.Windows.Forms.TextBox();
                this.lblStatus = new System.Windows.Forms.Label();
                this.btnCreate = new System.Windows.Forms.Button();
                this.btnClose = new System.Windows.Forms.Button();
                this.btnHelp = new System.Windows.Forms.Button();
                this.SuspendLayout();
                // 
                // lblBase
                // 
                this.lblBase.AutoSize = true;
                this.lblBase.Location = new System.Drawing.Point( 12, 9 );
                this.lblBase.Name = "lblBase";
                this.lblBase.Size = new System.Drawing.Size( 73, 13 );
                this.lblBase.TabIndex = 0;
                this.lblBase.Text = "Base surface:";
                // 
                // cmbBxBase
                // 
                this.cmbBxBase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cmbBxBase.FormattingEnabled = true;
                this.cmbBxBase.Location = new System.Drawing.Point( 12, 25 );
                this.cmbBxBase.Name = "cmbBxBase";
                this.cmbBxBase.Size = new System.Drawing.Size( 260, 21 );
                this.cmbBxBase.TabIndex = 1;
                // 
                // lblComparison
                // 
                this.lblComparison.AutoSize = true;
                this.lblComparison.Location = new System.Drawing.Point( 12, 53 );
                this.lblComparison.Name = "lblComparison";
                this.lblComparison.Size = new System.Drawing.Size( 104, 13 );
                this.lblComparison.TabIndex = 2;
                this.lblComparison.Text = "Comparison surface:";
                // 
                // cmbBxComparison
                // 
                this.cmbBxComparison.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.cmbBxComparison.FormattingEnabled = true;
                this.cmbBxComparison.Location = new System.Drawing.Point( 12, 69 );
                this.cmbBxComparison.Name = "cmbBxComparison";
                this.cmbBxComparison.Size = new System.Drawing.Size( 260, 21 );
                this.cmbBxComparison.TabIndex = 3;
                // 
                // lblName
                // 
                this.lblName.AutoSize = true;
                this.lblName.Location = new System.Drawing.Point( 12, 97 );
                this.lblName.Name = "lblName";
                this.lblName.Size = new System.Drawing.Size( 133, 13 );
                this.lblName.TabIndex = 4;
                this.lblName.Text = "Verification surface name:";
                // 
                // txtBxName
                // 
                this.txtBxName.Location = new System.Drawing.Point( 12, 113 );
                this.txtBxName.Name = "txtBxName";
                this.txtBxName.Size = new System.Drawing.Size( 260, 20 );
                this.txtBxName.TabIndex = 5;
                this.txtBxName.Text = "Verification";
                // 
                // lblStatus
                // 
                this.lblStatus.Location = new System.Drawing.Point( 12, 140 );
                this.lblStatus.Name = "lblStatus";
                this.lblStatus.Size = new System.Drawing.Size( 260, 13 );
                this.lblStatus.TabIndex = 6;
                // 
                // btnCreate
                // 
                this.btnCreate.Location = new System.Drawing.Point( 110, 162 );
                this.btnCreate.Name = "btnCreate";
                this.btnCreate.Size = new System.Drawing.Size( 50, 23 );
                this.btnCreate.TabIndex = 7;
                this.btnCreate.Text = "Create";
                this.btnCreate.UseVisualStyleBackColor = true;
                this.btnCreate.Click += new System.EventHandler( this.BtnClick_Create );
                // 
                // btnClose
                // 
                this.btnClose.Location = new System.Drawing.Point( 166, 162 );
                this.btnClose.Name = "btnClose";
                this.btnClose.Size = new System.Drawing.Size( 50, 23 );
                this.btnClose.TabIndex = 8;
                this.btnClose.Text = "Close";
                this.btnClose.UseVisualStyleBackColor = true;
                this.btnClose.Click += new System.EventHandler( this.BtnClick_Close );
                // 
                // btnHelp
                // 
                this.btnHelp.Location = new System.Drawing.Point( 222, 162 );
                this.btnHelp.Name = "btnHelp";
                this.btnHelp.Size = new System.Drawing.Size( 50, 23 );
                this.btnHelp.TabIndex = 9;
                this.btnHelp.Text = "Help";
                this.btnHelp.UseVisualStyleBackColor = true;
                this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
                // 
                // CreateVerificationSurfModelessDialog
                // 
                this.AcceptButton = this.btnCreate;
                this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size( 284, 197 );
                this.Controls.Add( this.btnHelp );
                this.Controls.Add( this.btnClose );
                this.Controls.Add( this.btnCreate );
                this.Controls.Add( this.lblStatus );
                this.Controls.Add( this.txtBxName );
                this.Controls.Add( this.lblName );
                this.Controls.Add( this.cmbBxComparison );
                this.Controls.Add( this.lblComparison );
                this.Controls.Add( this.cmbBxBase );
                this.Controls.Add( this.lblBase );
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "CreateVerificationSurfModelessDialog";
                this.ShowIcon = false;
                this.ShowInTaskbar = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                this.Text = "Create Verification Surface";
                this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.CreateVerificationSurfModelessDialog_FormClosed );
                this.ResumeLayout( false );
                this.PerformLayout();
            }

            private System.Windows.Forms.Label lblBase;
            private System.Windows.Forms.ComboBox cmbBxBase;
            private System.Windows.Forms.Label lblComparison;
            private System.Windows.Forms.ComboBox cmbBxComparison;
            private System.Windows.Forms.Label lblName;
            private System.Windows.Forms.TextBox txtBxName;
            private System.Windows.Forms.Label lblStatus;
            private System.Windows.Forms.Button btnCreate;
            private System.Windows.Forms.Button btnClose;
            private System.Windows.Forms.Button btnHelp;
        }
    }
}

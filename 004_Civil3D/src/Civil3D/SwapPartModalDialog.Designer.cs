namespace DalnoLio.Civil3D
{
    partial class SwapPartModalDialog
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
            this.lblPartsList = new System.Windows.Forms.Label();
            this.cmbBxPartsList = new System.Windows.Forms.ComboBox();
            this.lblFamily = new System.Windows.Forms.Label();
            this.cmbBxFamily = new System.Windows.Forms.ComboBox();
            this.lblSize = new System.Windows.Forms.Label();
            this.cmbBxSize = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPartsList
            // 
            this.lblPartsList.AutoSize = true;
            this.lblPartsList.Location = new System.Drawing.Point( 12, 15 );
            this.lblPartsList.Name = "lblPartsList";
            this.lblPartsList.Size = new System.Drawing.Size( 60, 13 );
            this.lblPartsList.TabIndex = 0;
            this.lblPartsList.Text = "Parts list:";
            // 
            // cmbBxPartsList
            // 
            this.cmbBxPartsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxPartsList.FormattingEnabled = true;
            this.cmbBxPartsList.Location = new System.Drawing.Point( 80, 12 );
            this.cmbBxPartsList.Name = "cmbBxPartsList";
            this.cmbBxPartsList.Size = new System.Drawing.Size( 260, 21 );
            this.cmbBxPartsList.TabIndex = 1;
            this.cmbBxPartsList.SelectedIndexChanged += new System.EventHandler( this.CmbBxPartsList_SelectedIndexChanged );
            // 
            // lblFamily
            // 
            this.lblFamily.AutoSize = true;
            this.lblFamily.Location = new System.Drawing.Point( 12, 42 );
            this.lblFamily.Name = "lblFamily";
            this.lblFamily.Size = new System.Drawing.Size( 60, 13 );
            this.lblFamily.TabIndex = 2;
            this.lblFamily.Text = "Family:";
            // 
            // cmbBxFamily
            // 
            this.cmbBxFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxFamily.FormattingEnabled = true;
            this.cmbBxFamily.Location = new System.Drawing.Point( 80, 39 );
            this.cmbBxFamily.Name = "cmbBxFamily";
            this.cmbBxFamily.Size = new System.Drawing.Size( 260, 21 );
            this.cmbBxFamily.TabIndex = 3;
            this.cmbBxFamily.SelectedIndexChanged += new System.EventHandler( this.CmbBxFamily_SelectedIndexChanged );
            // 
            // lblSize
            // 
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point( 12, 69 );
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new System.Drawing.Size( 60, 13 );
            this.lblSize.TabIndex = 4;
            this.lblSize.Text = "Size:";
            // 
            // cmbBxSize
            // 
            this.cmbBxSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxSize.FormattingEnabled = true;
            this.cmbBxSize.Location = new System.Drawing.Point( 80, 66 );
            this.cmbBxSize.Name = "cmbBxSize";
            this.cmbBxSize.Size = new System.Drawing.Size( 260, 21 );
            this.cmbBxSize.TabIndex = 5;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point( 184, 98 );
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size( 50, 23 );
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point( 237, 98 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 50, 23 );
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point( 290, 98 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 50, 23 );
            this.btnHelp.TabIndex = 8;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
            // 
            // SwapPartModalDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size( 352, 133 );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOk );
            this.Controls.Add( this.cmbBxSize );
            this.Controls.Add( this.lblSize );
            this.Controls.Add( this.cmbBxFamily );
            this.Controls.Add( this.lblFamily );
            this.Controls.Add( this.cmbBxPartsList );
            this.Controls.Add( this.lblPartsList );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SwapPartModalDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPartsList;
        private System.Windows.Forms.ComboBox cmbBxPartsList;
        private System.Windows.Forms.Label lblFamily;
        private System.Windows.Forms.ComboBox cmbBxFamily;
        private System.Windows.Forms.Label lblSize;
        private System.Windows.Forms.ComboBox cmbBxSize;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}

namespace DalnoLio.Civil3D
{
    partial class SwapPartsListStylesModalDialog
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
            this.lblFrom = new System.Windows.Forms.Label();
            this.cmbBxFrom = new System.Windows.Forms.ComboBox();
            this.lblTo = new System.Windows.Forms.Label();
            this.cmbBxTo = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPartsList
            // 
            this.lblPartsList.AutoSize = true;
            this.lblPartsList.Text = "Parts list:";
            this.lblPartsList.Location = new System.Drawing.Point( 12, 15 );
            this.lblPartsList.Name = "lblPartsList";
            this.lblPartsList.Size = new System.Drawing.Size( 80, 13 );
            this.lblPartsList.TabIndex = 0;
            // 
            // cmbBxPartsList
            // 
            this.cmbBxPartsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxPartsList.FormattingEnabled = true;
            this.cmbBxPartsList.SelectedIndexChanged += new System.EventHandler( this.CmbBxPartsList_SelectedIndexChanged );
            this.cmbBxPartsList.Location = new System.Drawing.Point( 80, 12 );
            this.cmbBxPartsList.Name = "cmbBxPartsList";
            this.cmbBxPartsList.Size = new System.Drawing.Size( 260, 21 );
            this.cmbBxPartsList.TabIndex = 1;
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Text = "Style used:";
            this.lblFrom.Location = new System.Drawing.Point( 12, 42 );
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size( 80, 13 );
            this.lblFrom.TabIndex = 2;
            // 
            // cmbBxFrom
            // 
            this.cmbBxFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxFrom.FormattingEnabled = true;
            this.cmbBxFrom.SelectedIndexChanged += new System.EventHandler( this.CmbBxFrom_SelectedIndexChanged );
            this.cmbBxFrom.Location = new System.Drawing.Point( 80, 39 );
            this.cmbBxFrom.Name = "cmbBxFrom";
            this.cmbBxFrom.Size = new System.Drawing.Size( 260, 21 );
            this.cmbBxFrom.TabIndex = 3;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Text = "Swap to:";
            this.lblTo.Location = new System.Drawing.Point( 12, 69 );
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size( 80, 13 );
            this.lblTo.TabIndex = 4;
            // 
            // cmbBxTo
            // 
            this.cmbBxTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxTo.FormattingEnabled = true;
            this.cmbBxTo.Location = new System.Drawing.Point( 80, 66 );
            this.cmbBxTo.Name = "cmbBxTo";
            this.cmbBxTo.Size = new System.Drawing.Size( 260, 21 );
            this.cmbBxTo.TabIndex = 5;
            // 
            // btnOk
            // 
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler( this.BtnOK_Click );
            this.btnOk.Location = new System.Drawing.Point( 184, 98 );
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size( 50, 23 );
            this.btnOk.TabIndex = 6;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point( 237, 98 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 50, 23 );
            this.btnCancel.TabIndex = 7;
            // 
            // btnHelp
            // 
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
            this.btnHelp.Location = new System.Drawing.Point( 290, 98 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 50, 23 );
            this.btnHelp.TabIndex = 8;
            // 
            // SwapPartsListStylesModalDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size( 352, 133 );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOk );
            this.Controls.Add( this.cmbBxTo );
            this.Controls.Add( this.lblTo );
            this.Controls.Add( this.cmbBxFrom );
            this.Controls.Add( this.lblFrom );
            this.Controls.Add( this.cmbBxPartsList );
            this.Controls.Add( this.lblPartsList );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SwapPartsListStylesModalDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Swap Parts List Styles";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPartsList;
        private System.Windows.Forms.ComboBox cmbBxPartsList;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.ComboBox cmbBxFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.ComboBox cmbBxTo;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}

namespace DalnoLio.Civil3D
{
    partial class PartsListOrganizerModalDialog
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
            this.lblName = new System.Windows.Forms.Label();
            this.txtBxName = new System.Windows.Forms.TextBox();
            this.lblPipes = new System.Windows.Forms.Label();
            this.trVwPipes = new System.Windows.Forms.TreeView();
            this.lblStructures = new System.Windows.Forms.Label();
            this.trVwStructures = new System.Windows.Forms.TreeView();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPartsList
            // 
            this.lblPartsList.AutoSize = true;
            this.lblPartsList.Text = "Source parts list:";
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
            this.cmbBxPartsList.Location = new System.Drawing.Point( 110, 12 );
            this.cmbBxPartsList.Name = "cmbBxPartsList";
            this.cmbBxPartsList.Size = new System.Drawing.Size( 280, 21 );
            this.cmbBxPartsList.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Text = "New parts list:";
            this.lblName.Location = new System.Drawing.Point( 12, 42 );
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size( 80, 13 );
            this.lblName.TabIndex = 2;
            // 
            // txtBxName
            // 
            this.txtBxName.Location = new System.Drawing.Point( 110, 39 );
            this.txtBxName.Name = "txtBxName";
            this.txtBxName.Size = new System.Drawing.Size( 280, 20 );
            this.txtBxName.TabIndex = 3;
            // 
            // lblPipes
            // 
            this.lblPipes.AutoSize = true;
            this.lblPipes.Text = "Pipes:";
            this.lblPipes.Location = new System.Drawing.Point( 12, 68 );
            this.lblPipes.Name = "lblPipes";
            this.lblPipes.Size = new System.Drawing.Size( 80, 13 );
            this.lblPipes.TabIndex = 4;
            // 
            // trVwPipes
            // 
            this.trVwPipes.HideSelection = false;
            this.trVwPipes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.TrVw_AfterSelect );
            this.trVwPipes.Location = new System.Drawing.Point( 12, 84 );
            this.trVwPipes.Name = "trVwPipes";
            this.trVwPipes.Size = new System.Drawing.Size( 185, 250 );
            this.trVwPipes.TabIndex = 5;
            // 
            // lblStructures
            // 
            this.lblStructures.AutoSize = true;
            this.lblStructures.Text = "Structures:";
            this.lblStructures.Location = new System.Drawing.Point( 205, 68 );
            this.lblStructures.Name = "lblStructures";
            this.lblStructures.Size = new System.Drawing.Size( 80, 13 );
            this.lblStructures.TabIndex = 6;
            // 
            // trVwStructures
            // 
            this.trVwStructures.HideSelection = false;
            this.trVwStructures.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.TrVw_AfterSelect );
            this.trVwStructures.Location = new System.Drawing.Point( 205, 84 );
            this.trVwStructures.Name = "trVwStructures";
            this.trVwStructures.Size = new System.Drawing.Size( 185, 250 );
            this.trVwStructures.TabIndex = 7;
            // 
            // btnUp
            // 
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler( this.BtnClick_Up );
            this.btnUp.Location = new System.Drawing.Point( 398, 84 );
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size( 60, 23 );
            this.btnUp.TabIndex = 8;
            // 
            // btnDown
            // 
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler( this.BtnClick_Down );
            this.btnDown.Location = new System.Drawing.Point( 398, 113 );
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size( 60, 23 );
            this.btnDown.TabIndex = 9;
            // 
            // btnRemove
            // 
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler( this.BtnClick_Remove );
            this.btnRemove.Location = new System.Drawing.Point( 398, 142 );
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size( 60, 23 );
            this.btnRemove.TabIndex = 10;
            // 
            // btnOk
            // 
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler( this.BtnOK_Click );
            this.btnOk.Location = new System.Drawing.Point( 287, 342 );
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size( 50, 23 );
            this.btnOk.TabIndex = 11;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Location = new System.Drawing.Point( 340, 342 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 50, 23 );
            this.btnCancel.TabIndex = 12;
            // 
            // btnHelp
            // 
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
            this.btnHelp.Location = new System.Drawing.Point( 393, 342 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 50, 23 );
            this.btnHelp.TabIndex = 13;
            // 
            // PartsListOrganizerModalDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size( 464, 377 );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOk );
            this.Controls.Add( this.btnRemove );
            this.Controls.Add( this.btnDown );
            this.Controls.Add( this.btnUp );
            this.Controls.Add( this.trVwStructures );
            this.Controls.Add( this.lblStructures );
            this.Controls.Add( this.trVwPipes );
            this.Controls.Add( this.lblPipes );
            this.Controls.Add( this.txtBxName );
            this.Controls.Add( this.lblName );
            this.Controls.Add( this.cmbBxPartsList );
            this.Controls.Add( this.lblPartsList );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PartsListOrganizerModalDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parts List Organizer";
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblPartsList;
        private System.Windows.Forms.ComboBox cmbBxPartsList;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtBxName;
        private System.Windows.Forms.Label lblPipes;
        private System.Windows.Forms.TreeView trVwPipes;
        private System.Windows.Forms.Label lblStructures;
        private System.Windows.Forms.TreeView trVwStructures;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}

namespace DalnoLio.Acad
{
    partial class LayerColorsManagerModelessDialog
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
            this.lblFilter = new System.Windows.Forms.Label();
            this.cmbBxFilter = new System.Windows.Forms.ComboBox();
            this.lstBxLayers = new System.Windows.Forms.ListBox();
            this.btnAciToRgb = new System.Windows.Forms.Button();
            this.btnRgbToAci = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point( 12, 15 );
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size( 61, 13 );
            this.lblFilter.TabIndex = 0;
            this.lblFilter.Text = "Layer filter:";
            // 
            // cmbBxFilter
            // 
            this.cmbBxFilter.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.cmbBxFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxFilter.FormattingEnabled = true;
            this.cmbBxFilter.Location = new System.Drawing.Point( 79, 12 );
            this.cmbBxFilter.Name = "cmbBxFilter";
            this.cmbBxFilter.Size = new System.Drawing.Size( 273, 21 );
            this.cmbBxFilter.TabIndex = 1;
            this.cmbBxFilter.SelectedIndexChanged += new System.EventHandler( this.CmbBxFilter_SelectedIndexChanged );
            // 
            // lstBxLayers
            // 
            this.lstBxLayers.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lstBxLayers.FormattingEnabled = true;
            this.lstBxLayers.Location = new System.Drawing.Point( 12, 39 );
            this.lstBxLayers.Name = "lstBxLayers";
            this.lstBxLayers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxLayers.Size = new System.Drawing.Size( 340, 212 );
            this.lstBxLayers.TabIndex = 2;
            // 
            // btnAciToRgb
            // 
            this.btnAciToRgb.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.btnAciToRgb.Location = new System.Drawing.Point( 12, 262 );
            this.btnAciToRgb.Name = "btnAciToRgb";
            this.btnAciToRgb.Size = new System.Drawing.Size( 80, 23 );
            this.btnAciToRgb.TabIndex = 3;
            this.btnAciToRgb.Text = "ACI to RGB";
            this.btnAciToRgb.UseVisualStyleBackColor = true;
            this.btnAciToRgb.Click += new System.EventHandler( this.BtnClick_AciToRgb );
            // 
            // btnRgbToAci
            // 
            this.btnRgbToAci.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.btnRgbToAci.Location = new System.Drawing.Point( 98, 262 );
            this.btnRgbToAci.Name = "btnRgbToAci";
            this.btnRgbToAci.Size = new System.Drawing.Size( 80, 23 );
            this.btnRgbToAci.TabIndex = 4;
            this.btnRgbToAci.Text = "RGB to ACI";
            this.btnRgbToAci.UseVisualStyleBackColor = true;
            this.btnRgbToAci.Click += new System.EventHandler( this.BtnClick_RgbToAci );
            // 
            // btnImport
            // 
            this.btnImport.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.btnImport.Location = new System.Drawing.Point( 184, 262 );
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size( 168, 23 );
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "Import Standard Layers";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler( this.BtnClick_Import );
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnHelp.Location = new System.Drawing.Point( 196, 296 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 75, 23 );
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnClose.Location = new System.Drawing.Point( 277, 296 );
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size( 75, 23 );
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler( this.BtnClick_Close );
            // 
            // LayerColorsManagerModelessDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 364, 331 );
            this.Controls.Add( this.btnClose );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.btnImport );
            this.Controls.Add( this.btnRgbToAci );
            this.Controls.Add( this.btnAciToRgb );
            this.Controls.Add( this.lstBxLayers );
            this.Controls.Add( this.cmbBxFilter );
            this.Controls.Add( this.lblFilter );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayerColorsManagerModelessDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Layer Colors Manager";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler( this.LayerColorsManagerModelessDialog_FormClosed );
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.ComboBox cmbBxFilter;
        private System.Windows.Forms.ListBox lstBxLayers;
        private System.Windows.Forms.Button btnAciToRgb;
        private System.Windows.Forms.Button btnRgbToAci;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnClose;
    }
}

namespace DalnoLio.Acad
{
    partial class ApplyLayerStateModalDialog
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
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.CmbBx1 = new System.Windows.Forms.ComboBox();
            this.chkBxXrefs = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this.btnSelAll = new System.Windows.Forms.Button();
            this.btnClrAll = new System.Windows.Forms.Button();
            this.grpBxStates = new System.Windows.Forms.GroupBox();
            this.grpBxProps = new System.Windows.Forms.GroupBox();
            this.chkBxNewVP = new System.Windows.Forms.CheckBox();
            this.chkBxPlotStyle = new System.Windows.Forms.CheckBox();
            this.chkBxTrans = new System.Windows.Forms.CheckBox();
            this.chkBxLw = new System.Windows.Forms.CheckBox();
            this.chkBxLt = new System.Windows.Forms.CheckBox();
            this.chkBxClr = new System.Windows.Forms.CheckBox();
            this.chkBxPlot = new System.Windows.Forms.CheckBox();
            this.chkBxLkNoLk = new System.Windows.Forms.CheckBox();
            this.chkBxVPVis = new System.Windows.Forms.CheckBox();
            this.chkBxFrozThaw = new System.Windows.Forms.CheckBox();
            this.chkBxOnOff = new System.Windows.Forms.CheckBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.grpBxStates.SuspendLayout();
            this.grpBxProps.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point( 179, 301 );
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size( 75, 23 );
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnOk.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOk.Location = new System.Drawing.Point( 98, 301 );
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size( 75, 23 );
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler( this.BtnClick_OK );
            // 
            // CmbBx1
            // 
            this.CmbBx1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.CmbBx1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbBx1.FormattingEnabled = true;
            this.CmbBx1.Location = new System.Drawing.Point( 6, 22 );
            this.CmbBx1.Margin = new System.Windows.Forms.Padding( 3, 6, 3, 3 );
            this.CmbBx1.Name = "CmbBx1";
            this.CmbBx1.Size = new System.Drawing.Size( 311, 21 );
            this.CmbBx1.TabIndex = 6;
            this.toolTip1.SetToolTip( this.CmbBx1, "Select Layer State to apply." );
            // 
            // chkBxXrefs
            // 
            this.chkBxXrefs.AutoSize = true;
            this.chkBxXrefs.Checked = true;
            this.chkBxXrefs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBxXrefs.Location = new System.Drawing.Point( 16, 61 );
            this.chkBxXrefs.Name = "chkBxXrefs";
            this.chkBxXrefs.Size = new System.Drawing.Size( 211, 17 );
            this.chkBxXrefs.TabIndex = 8;
            this.chkBxXrefs.Text = "Apply to XRef Layers not in Layer State";
            this.toolTip1.SetToolTip( this.chkBxXrefs, "Apply to XReference layers not included in the \r\nLayer State, and add them to the" +
                    " selected Layer State." );
            this.chkBxXrefs.UseVisualStyleBackColor = true;
            // 
            // btnSelAll
            // 
            this.btnSelAll.Location = new System.Drawing.Point( 161, 134 );
            this.btnSelAll.Name = "btnSelAll";
            this.btnSelAll.Size = new System.Drawing.Size( 75, 23 );
            this.btnSelAll.TabIndex = 11;
            this.btnSelAll.Text = "Select All";
            this.toolTip1.SetToolTip( this.btnSelAll, "Select all properties" );
            this.btnSelAll.UseVisualStyleBackColor = true;
            this.btnSelAll.Click += new System.EventHandler( this.BtnClick_SelAll );
            // 
            // btnClrAll
            // 
            this.btnClrAll.Location = new System.Drawing.Point( 242, 134 );
            this.btnClrAll.Name = "btnClrAll";
            this.btnClrAll.Size = new System.Drawing.Size( 75, 23 );
            this.btnClrAll.TabIndex = 12;
            this.btnClrAll.Text = "Clear All";
            this.toolTip1.SetToolTip( this.btnClrAll, "Clear all properties" );
            this.btnClrAll.UseVisualStyleBackColor = true;
            this.btnClrAll.Click += new System.EventHandler( this.BtnClick_ClrAll );
            // 
            // grpBxStates
            // 
            this.grpBxStates.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.grpBxStates.Controls.Add( this.CmbBx1 );
            this.grpBxStates.Controls.Add( this.chkBxXrefs );
            this.grpBxStates.Location = new System.Drawing.Point( 12, 12 );
            this.grpBxStates.Name = "grpBxStates";
            this.grpBxStates.Size = new System.Drawing.Size( 323, 96 );
            this.grpBxStates.TabIndex = 9;
            this.grpBxStates.TabStop = false;
            this.grpBxStates.Text = "Layer states";
            // 
            // grpBxProps
            // 
            this.grpBxProps.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.grpBxProps.Controls.Add( this.btnClrAll );
            this.grpBxProps.Controls.Add( this.btnSelAll );
            this.grpBxProps.Controls.Add( this.chkBxNewVP );
            this.grpBxProps.Controls.Add( this.chkBxPlotStyle );
            this.grpBxProps.Controls.Add( this.chkBxTrans );
            this.grpBxProps.Controls.Add( this.chkBxLw );
            this.grpBxProps.Controls.Add( this.chkBxLt );
            this.grpBxProps.Controls.Add( this.chkBxClr );
            this.grpBxProps.Controls.Add( this.chkBxPlot );
            this.grpBxProps.Controls.Add( this.chkBxLkNoLk );
            this.grpBxProps.Controls.Add( this.chkBxVPVis );
            this.grpBxProps.Controls.Add( this.chkBxFrozThaw );
            this.grpBxProps.Controls.Add( this.chkBxOnOff );
            this.grpBxProps.Location = new System.Drawing.Point( 12, 114 );
            this.grpBxProps.Name = "grpBxProps";
            this.grpBxProps.Size = new System.Drawing.Size( 323, 169 );
            this.grpBxProps.TabIndex = 10;
            this.grpBxProps.TabStop = false;
            this.grpBxProps.Text = "Layer properties to restore";
            // 
            // chkBxNewVP
            // 
            this.chkBxNewVP.AutoSize = true;
            this.chkBxNewVP.Location = new System.Drawing.Point( 161, 111 );
            this.chkBxNewVP.Name = "chkBxNewVP";
            this.chkBxNewVP.Size = new System.Drawing.Size( 150, 17 );
            this.chkBxNewVP.TabIndex = 10;
            this.chkBxNewVP.Text = "New VP Frozen / Thawed";
            this.chkBxNewVP.UseVisualStyleBackColor = true;
            // 
            // chkBxPlotStyle
            // 
            this.chkBxPlotStyle.AutoSize = true;
            this.chkBxPlotStyle.Location = new System.Drawing.Point( 161, 88 );
            this.chkBxPlotStyle.Name = "chkBxPlotStyle";
            this.chkBxPlotStyle.Size = new System.Drawing.Size( 70, 17 );
            this.chkBxPlotStyle.TabIndex = 9;
            this.chkBxPlotStyle.Text = "Plot Style";
            this.chkBxPlotStyle.UseVisualStyleBackColor = true;
            // 
            // chkBxTrans
            // 
            this.chkBxTrans.AutoSize = true;
            this.chkBxTrans.Location = new System.Drawing.Point( 161, 65 );
            this.chkBxTrans.Name = "chkBxTrans";
            this.chkBxTrans.Size = new System.Drawing.Size( 91, 17 );
            this.chkBxTrans.TabIndex = 8;
            this.chkBxTrans.Text = "Transparency";
            this.chkBxTrans.UseVisualStyleBackColor = true;
            // 
            // chkBxLw
            // 
            this.chkBxLw.AutoSize = true;
            this.chkBxLw.Location = new System.Drawing.Point( 161, 42 );
            this.chkBxLw.Name = "chkBxLw";
            this.chkBxLw.Size = new System.Drawing.Size( 77, 17 );
            this.chkBxLw.TabIndex = 7;
            this.chkBxLw.Text = "Lineweight";
            this.chkBxLw.UseVisualStyleBackColor = true;
            // 
            // chkBxLt
            // 
            this.chkBxLt.AutoSize = true;
            this.chkBxLt.Location = new System.Drawing.Point( 161, 19 );
            this.chkBxLt.Name = "chkBxLt";
            this.chkBxLt.Size = new System.Drawing.Size( 66, 17 );
            this.chkBxLt.TabIndex = 6;
            this.chkBxLt.Text = "Linetype";
            this.chkBxLt.UseVisualStyleBackColor = true;
            // 
            // chkBxClr
            // 
            this.chkBxClr.AutoSize = true;
            this.chkBxClr.Location = new System.Drawing.Point( 6, 134 );
            this.chkBxClr.Name = "chkBxClr";
            this.chkBxClr.Size = new System.Drawing.Size( 50, 17 );
            this.chkBxClr.TabIndex = 5;
            this.chkBxClr.Text = "Color";
            this.chkBxClr.UseVisualStyleBackColor = true;
            // 
            // chkBxPlot
            // 
            this.chkBxPlot.AutoSize = true;
            this.chkBxPlot.Location = new System.Drawing.Point( 6, 111 );
            this.chkBxPlot.Name = "chkBxPlot";
            this.chkBxPlot.Size = new System.Drawing.Size( 90, 17 );
            this.chkBxPlot.TabIndex = 4;
            this.chkBxPlot.Text = "Plot / No Plot";
            this.chkBxPlot.UseVisualStyleBackColor = true;
            // 
            // chkBxLkNoLk
            // 
            this.chkBxLkNoLk.AutoSize = true;
            this.chkBxLkNoLk.Location = new System.Drawing.Point( 6, 88 );
            this.chkBxLkNoLk.Name = "chkBxLkNoLk";
            this.chkBxLkNoLk.Size = new System.Drawing.Size( 119, 17 );
            this.chkBxLkNoLk.TabIndex = 3;
            this.chkBxLkNoLk.Text = "Locked / Unlocked";
            this.chkBxLkNoLk.UseVisualStyleBackColor = true;
            // 
            // chkBxVPVis
            // 
            this.chkBxVPVis.AutoSize = true;
            this.chkBxVPVis.Location = new System.Drawing.Point( 6, 65 );
            this.chkBxVPVis.Name = "chkBxVPVis";
            this.chkBxVPVis.Size = new System.Drawing.Size( 127, 17 );
            this.chkBxVPVis.TabIndex = 2;
            this.chkBxVPVis.Text = "Visibility in Current VP";
            this.chkBxVPVis.UseVisualStyleBackColor = true;
            // 
            // chkBxFrozThaw
            // 
            this.chkBxFrozThaw.AutoSize = true;
            this.chkBxFrozThaw.Location = new System.Drawing.Point( 6, 42 );
            this.chkBxFrozThaw.Name = "chkBxFrozThaw";
            this.chkBxFrozThaw.Size = new System.Drawing.Size( 108, 17 );
            this.chkBxFrozThaw.TabIndex = 1;
            this.chkBxFrozThaw.Text = "Frozen / Thawed";
            this.chkBxFrozThaw.UseVisualStyleBackColor = true;
            // 
            // chkBxOnOff
            // 
            this.chkBxOnOff.AutoSize = true;
            this.chkBxOnOff.Location = new System.Drawing.Point( 6, 19 );
            this.chkBxOnOff.Name = "chkBxOnOff";
            this.chkBxOnOff.Size = new System.Drawing.Size( 65, 17 );
            this.chkBxOnOff.TabIndex = 0;
            this.chkBxOnOff.Text = "On / Off";
            this.chkBxOnOff.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.btnHelp.Location = new System.Drawing.Point( 260, 301 );
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size( 75, 23 );
            this.btnHelp.TabIndex = 13;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler( this.BtnClick_Help );
            // 
            // ApplyLayerStateModalDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size( 347, 336 );
            this.Controls.Add( this.btnHelp );
            this.Controls.Add( this.grpBxProps );
            this.Controls.Add( this.grpBxStates );
            this.Controls.Add( this.btnCancel );
            this.Controls.Add( this.btnOk );
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size( 363, 375 );
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size( 363, 375 );
            this.Name = "ApplyLayerStateModalDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Apply Layer State";
            this.grpBxStates.ResumeLayout( false );
            this.grpBxStates.PerformLayout();
            this.grpBxProps.ResumeLayout( false );
            this.grpBxProps.PerformLayout();
            this.ResumeLayout( false );

        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ComboBox CmbBx1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkBxXrefs;
        private System.Windows.Forms.GroupBox grpBxStates;
        private System.Windows.Forms.GroupBox grpBxProps;
        private System.Windows.Forms.Button btnClrAll;
        private System.Windows.Forms.Button btnSelAll;
        private System.Windows.Forms.Button btnHelp;
    }
}

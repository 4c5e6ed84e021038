using System.Windows.Forms;

namespace DalnoLio.Civil3D {
    partial class ReportLengthsModalDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblSta = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSelectionCount = new System.Windows.Forms.Label();
            this.txtCnt = new System.Windows.Forms.Label();
            this.lblOs = new System.Windows.Forms.Label();
            this.lblLen = new System.Windows.Forms.Label();
            this.SaveAsButton = new System.Windows.Forms.Button();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lenPrec = new System.Windows.Forms.NumericUpDown();
            this.staPrec = new System.Windows.Forms.NumericUpDown();
            this.osPrec = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.alignmentsCB = new System.Windows.Forms.ComboBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnCnt = new System.Windows.Forms.Button();
            this.txtBxLyrFltr = new System.Windows.Forms.TextBox();
            this.chkBxLyrFltr = new System.Windows.Forms.CheckBox();
            this.chkBxByLyr = new System.Windows.Forms.CheckBox();
            this.btnSelObjs = new System.Windows.Forms.Button();
            this.grpBxOutput = new System.Windows.Forms.GroupBox();
            this.txtBxWS = new System.Windows.Forms.TextBox();
            this.lblWS = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lenPrec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.staPrec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.osPrec)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpBxOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(100, 347);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(9, 347);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Create Report";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblSta
            // 
            this.lblSta.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblSta.AutoSize = true;
            this.lblSta.Location = new System.Drawing.Point(6, 23);
            this.lblSta.Name = "lblSta";
            this.lblSta.Size = new System.Drawing.Size(43, 13);
            this.lblSta.TabIndex = 10;
            this.lblSta.Text = "Station:";
            this.ToolTip1.SetToolTip(this.lblSta, "Number of places right of the decimal");
            // 
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(162, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Length:";
            this.ToolTip1.SetToolTip(this.label4, "Number of places right of the decimal");
            // 
            // txtSelectionCount
            // 
            this.txtSelectionCount.AutoSize = true;
            this.txtSelectionCount.Location = new System.Drawing.Point(94, 52);
            this.txtSelectionCount.Name = "txtSelectionCount";
            this.txtSelectionCount.Size = new System.Drawing.Size(13, 13);
            this.txtSelectionCount.TabIndex = 20;
            this.txtSelectionCount.Text = "  ";
            this.ToolTip1.SetToolTip(this.txtSelectionCount, "Number of selected entities");
            // 
            // txtCnt
            // 
            this.txtCnt.AutoSize = true;
            this.txtCnt.Location = new System.Drawing.Point(150, 101);
            this.txtCnt.Name = "txtCnt";
            this.txtCnt.Size = new System.Drawing.Size(13, 13);
            this.txtCnt.TabIndex = 22;
            this.txtCnt.Text = "  ";
            this.ToolTip1.SetToolTip(this.txtCnt, "Number of places right of the decimal");
            // 
            // lblOs
            // 
            this.lblOs.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblOs.AutoSize = true;
            this.lblOs.Location = new System.Drawing.Point(107, 23);
            this.lblOs.Name = "lblOs";
            this.lblOs.Size = new System.Drawing.Size(38, 13);
            this.lblOs.TabIndex = 14;
            this.lblOs.Text = "Offset:";
            this.ToolTip1.SetToolTip(this.lblOs, "Number of places right of the decimal");
            this.lblOs.Visible = false;
            // 
            // lblLen
            // 
            this.lblLen.AutoSize = true;
            this.lblLen.Location = new System.Drawing.Point(148, 101);
            this.lblLen.Name = "lblLen";
            this.lblLen.Size = new System.Drawing.Size(13, 13);
            this.lblLen.TabIndex = 23;
            this.lblLen.Text = "  ";
            this.lblLen.Click += new System.EventHandler(this.TotalLengthClick_CopyToClipBoard);
            // 
            // SaveAsButton
            // 
            this.SaveAsButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.SaveAsButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SaveAsButton.Image = global::DalnoLio.Properties.Resources.Find16;
            this.SaveAsButton.Location = new System.Drawing.Point(3, 41);
            this.SaveAsButton.Margin = new Padding(0);
            this.SaveAsButton.Name = "SaveAsButton";
            this.SaveAsButton.Size = new System.Drawing.Size(24, 24);
            this.SaveAsButton.TabIndex = 8;
            this.SaveAsButton.UseVisualStyleBackColor = true;
            this.SaveAsButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // FilePath
            // 
            this.FilePath.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.FilePath.Location = new System.Drawing.Point(30, 44);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(231, 20);
            this.FilePath.TabIndex = 9;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xlsx";
            this.saveFileDialog1.Filter = "Excel Files|*.xlsx";
            this.saveFileDialog1.OverwritePrompt = false;
            this.saveFileDialog1.Title = "Save File As...";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lblOs);
            this.groupBox1.Controls.Add(this.lenPrec);
            this.groupBox1.Controls.Add(this.staPrec);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.lblSta);
            this.groupBox1.Controls.Add(this.osPrec);
            this.groupBox1.Location = new System.Drawing.Point(9, 207);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(267, 52);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Precision";
            // 
            // lenPrec
            // 
            this.lenPrec.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.lenPrec.Location = new System.Drawing.Point(211, 21);
            this.lenPrec.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.lenPrec.Name = "lenPrec";
            this.lenPrec.Size = new System.Drawing.Size(46, 20);
            this.lenPrec.TabIndex = 13;
            this.lenPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.lenPrec.ValueChanged += new System.EventHandler(this.PrecChanged_UpdateLength);
            // 
            // staPrec
            // 
            this.staPrec.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.staPrec.Location = new System.Drawing.Point(55, 21);
            this.staPrec.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.staPrec.Name = "staPrec";
            this.staPrec.Size = new System.Drawing.Size(46, 20);
            this.staPrec.TabIndex = 12;
            this.staPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // osPrec
            // 
            this.osPrec.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.osPrec.Location = new System.Drawing.Point(151, 21);
            this.osPrec.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.osPrec.Name = "osPrec";
            this.osPrec.Size = new System.Drawing.Size(46, 20);
            this.osPrec.TabIndex = 15;
            this.osPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.osPrec.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.alignmentsCB);
            this.groupBox2.Location = new System.Drawing.Point(9, 142);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(267, 59);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Reference Alignment";
            // 
            // alignmentsCB
            // 
            this.alignmentsCB.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            this.alignmentsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.alignmentsCB.FormattingEnabled = true;
            this.alignmentsCB.Location = new System.Drawing.Point(6, 23);
            this.alignmentsCB.Name = "alignmentsCB";
            this.alignmentsCB.Size = new System.Drawing.Size(255, 21);
            this.alignmentsCB.TabIndex = 12;
            this.alignmentsCB.SelectedIndexChanged += new System.EventHandler(this.SelChanged_Ali);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(191, 347);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 12;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.lblLen);
            this.groupBox3.Controls.Add(this.txtCnt);
            this.groupBox3.Controls.Add(this.btnCnt);
            this.groupBox3.Controls.Add(this.txtSelectionCount);
            this.groupBox3.Controls.Add(this.txtBxLyrFltr);
            this.groupBox3.Controls.Add(this.chkBxLyrFltr);
            this.groupBox3.Controls.Add(this.chkBxByLyr);
            this.groupBox3.Controls.Add(this.btnSelObjs);
            this.groupBox3.Location = new System.Drawing.Point(9, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(267, 124);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Selection";
            // 
            // btnCnt
            // 
            this.btnCnt.Location = new System.Drawing.Point(79, 97);
            this.btnCnt.Name = "btnCnt";
            this.btnCnt.Size = new System.Drawing.Size(65, 21);
            this.btnCnt.TabIndex = 21;
            this.btnCnt.Text = "Preview";
            this.btnCnt.UseVisualStyleBackColor = true;
            this.btnCnt.Click += new System.EventHandler(this.BtnClick_Cout);
            // 
            // txtBxLyrFltr
            // 
            this.txtBxLyrFltr.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.txtBxLyrFltr.Location = new System.Drawing.Point(79, 71);
            this.txtBxLyrFltr.Name = "txtBxLyrFltr";
            this.txtBxLyrFltr.Size = new System.Drawing.Size(182, 20);
            this.txtBxLyrFltr.TabIndex = 19;
            this.txtBxLyrFltr.TextChanged += new System.EventHandler(this.LayerChanged);
            // 
            // chkBxLyrFltr
            // 
            this.chkBxLyrFltr.AutoSize = true;
            this.chkBxLyrFltr.Location = new System.Drawing.Point(6, 73);
            this.chkBxLyrFltr.Name = "chkBxLyrFltr";
            this.chkBxLyrFltr.Size = new System.Drawing.Size(67, 17);
            this.chkBxLyrFltr.TabIndex = 18;
            this.chkBxLyrFltr.Text = "ByLayer:";
            this.chkBxLyrFltr.UseVisualStyleBackColor = true;
            this.chkBxLyrFltr.CheckedChanged += new System.EventHandler(this.ChkChg_LyrFltr);
            // 
            // chkBxByLyr
            // 
            this.chkBxByLyr.AutoSize = true;
            this.chkBxByLyr.Location = new System.Drawing.Point(97, 27);
            this.chkBxByLyr.Name = "chkBxByLyr";
            this.chkBxByLyr.Size = new System.Drawing.Size(162, 17);
            this.chkBxByLyr.TabIndex = 16;
            this.chkBxByLyr.Text = "All objects on selected layers";
            this.chkBxByLyr.UseVisualStyleBackColor = true;
            this.chkBxByLyr.CheckedChanged += new System.EventHandler(this.ChkChanged_SelLyrs);
            // 
            // btnSelObjs
            // 
            this.btnSelObjs.Location = new System.Drawing.Point(6, 19);
            this.btnSelObjs.Name = "btnSelObjs";
            this.btnSelObjs.Size = new System.Drawing.Size(85, 30);
            this.btnSelObjs.TabIndex = 14;
            this.btnSelObjs.Text = "Select Objects";
            this.btnSelObjs.UseVisualStyleBackColor = true;
            this.btnSelObjs.Click += new System.EventHandler(this.BtnClick_SelObjs);
            // 
            // grpBxOutput
            // 
            this.grpBxOutput.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.grpBxOutput.Controls.Add(this.txtBxWS);
            this.grpBxOutput.Controls.Add(this.lblWS);
            this.grpBxOutput.Controls.Add(this.FilePath);
            this.grpBxOutput.Controls.Add(this.SaveAsButton);
            this.grpBxOutput.Location = new System.Drawing.Point(9, 265);
            this.grpBxOutput.Name = "grpBxOutput";
            this.grpBxOutput.Size = new System.Drawing.Size(267, 71);
            this.grpBxOutput.TabIndex = 19;
            this.grpBxOutput.TabStop = false;
            this.grpBxOutput.Text = "Output";
            // 
            // txtBxWS
            // 
            this.txtBxWS.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.txtBxWS.Location = new System.Drawing.Point(105, 16);
            this.txtBxWS.Name = "txtBxWS";
            this.txtBxWS.Size = new System.Drawing.Size(156, 20);
            this.txtBxWS.TabIndex = 61;
            this.txtBxWS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.WS_Typing);
            // 
            // lblWS
            // 
            this.lblWS.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblWS.AutoSize = true;
            this.lblWS.Location = new System.Drawing.Point(6, 19);
            this.lblWS.Name = "lblWS";
            this.lblWS.Size = new System.Drawing.Size(93, 13);
            this.lblWS.TabIndex = 60;
            this.lblWS.Text = "Worksheet Name:";
            // 
            // ReportLengthsModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 389);
            this.Controls.Add(this.grpBxOutput);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(600, 428);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 428);
            this.Name = "ReportLengthsModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Lengths Report";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lenPrec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.staPrec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.osPrec)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.grpBxOutput.ResumeLayout(false);
            this.grpBxOutput.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Button btnCancel;
        private Button btnOK;
        private ToolTip ToolTip1;
        private Button SaveAsButton;
        private TextBox FilePath;
        private SaveFileDialog saveFileDialog1;
        private GroupBox groupBox1;
        private Label lblSta;
        private NumericUpDown lenPrec;
        private NumericUpDown staPrec;
        private Label label4;
        private GroupBox groupBox2;
        private ComboBox alignmentsCB;
        private Button btnHelp;
        private GroupBox groupBox3;
        private TextBox txtBxLyrFltr;
        private CheckBox chkBxLyrFltr;
        private CheckBox chkBxByLyr;
        private Button btnSelObjs;
        private Label txtSelectionCount;
        private Label txtCnt;
        private Button btnCnt;
        private NumericUpDown osPrec;
        private Label lblOs;
        private Label lblLen;
        private GroupBox grpBxOutput;
        private TextBox txtBxWS;
        private Label lblWS;
    }
}

namespace DalnoLio.Civil3D
{
    internal partial class ReportParcelLegalDescModalDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportParcelLegalDescModalDialog));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.parcelButton = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.btnDeselect = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ctyCmbBox = new System.Windows.Forms.ComboBox();
            this.qCmbBox = new System.Windows.Forms.ComboBox();
            this.qqCmbBox = new System.Windows.Forms.ComboBox();
            this.trCheckBox = new System.Windows.Forms.CheckBox();
            this.rangeHelpLabel = new System.Windows.Forms.Label();
            this.townHelpLabel = new System.Windows.Forms.Label();
            this.ctyLabel = new System.Windows.Forms.Label();
            this.townshpLabel = new System.Windows.Forms.Label();
            this.townshipTextBox = new System.Windows.Forms.TextBox();
            this.rangeLabel = new System.Windows.Forms.Label();
            this.townLabel = new System.Windows.Forms.Label();
            this.secLabel = new System.Windows.Forms.Label();
            this.qLabel = new System.Windows.Forms.Label();
            this.qqLabel = new System.Windows.Forms.Label();
            this.rangeTextBox = new System.Windows.Forms.TextBox();
            this.townTextBox = new System.Windows.Forms.TextBox();
            this.secTextBox = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.unitsCmbBox = new System.Windows.Forms.ComboBox();
            this.aUnitsLabel = new System.Windows.Forms.Label();
            this.coordPrec = new System.Windows.Forms.NumericUpDown();
            this.areaPrec = new System.Windows.Forms.NumericUpDown();
            this.cPrecLabel = new System.Windows.Forms.Label();
            this.aPrecLabel = new System.Windows.Forms.Label();
            this.ctrlPtCheckBox = new System.Windows.Forms.CheckBox();
            this.ptCmbBox = new System.Windows.Forms.ComboBox();
            this.ptSelLabel = new System.Windows.Forms.Label();
            this.ctrlPtButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.coordPrec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaPrec)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(350, 419);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(259, 419);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Create Report";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BrowseButton
            // 
            this.BrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BrowseButton.Image = global::DalnoLio.Properties.Resources.Find16;
            this.BrowseButton.Location = new System.Drawing.Point(9, 390);
            this.BrowseButton.Margin = new System.Windows.Forms.Padding(0);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(24, 24);
            this.BrowseButton.TabIndex = 8;
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // FilePath
            // 
            this.FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FilePath.Location = new System.Drawing.Point(36, 393);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(489, 20);
            this.FilePath.TabIndex = 9;
            this.FilePath.Click += new System.EventHandler(this.FileTextBox_Clicked);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox2.Controls.Add(this.parcelButton);
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Controls.Add(this.listBox1);
            this.groupBox2.Controls.Add(this.btnDeselect);
            this.groupBox2.Controls.Add(this.btnSelect);
            this.groupBox2.Location = new System.Drawing.Point(9, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(195, 372);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Parcels";
            // 
            // parcelButton
            // 
            this.parcelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.parcelButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.parcelButton.Image = global::DalnoLio.Properties.Resources.Pick;
            this.parcelButton.Location = new System.Drawing.Point(163, 19);
            this.parcelButton.Margin = new System.Windows.Forms.Padding(0);
            this.parcelButton.Name = "parcelButton";
            this.parcelButton.Size = new System.Drawing.Size(24, 24);
            this.parcelButton.TabIndex = 10;
            this.parcelButton.UseVisualStyleBackColor = true;
            this.parcelButton.Click += new System.EventHandler(this.SelParcelButton_Clicked);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Location = new System.Drawing.Point(236, 84);
            this.button1.Margin = new System.Windows.Forms.Padding(0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(29, 29);
            this.button1.TabIndex = 9;
            this.button1.UseVisualStyleBackColor = true;
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(6, 19);
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBox1.Size = new System.Drawing.Size(154, 303);
            this.listBox1.TabIndex = 6;
            this.listBox1.Click += new System.EventHandler(this.ListBox1_Click);
            // 
            // btnDeselect
            // 
            this.btnDeselect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeselect.Location = new System.Drawing.Point(85, 343);
            this.btnDeselect.Name = "btnDeselect";
            this.btnDeselect.Size = new System.Drawing.Size(75, 23);
            this.btnDeselect.TabIndex = 5;
            this.btnDeselect.Text = "Deselect All";
            this.btnDeselect.UseVisualStyleBackColor = true;
            this.btnDeselect.Click += new System.EventHandler(this.DeSelAllBtn_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelect.Location = new System.Drawing.Point(3, 343);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 4;
            this.btnSelect.Text = "Select All";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.SelAllBtn_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(441, 419);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 12;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.ctyCmbBox);
            this.groupBox4.Controls.Add(this.qCmbBox);
            this.groupBox4.Controls.Add(this.qqCmbBox);
            this.groupBox4.Controls.Add(this.trCheckBox);
            this.groupBox4.Controls.Add(this.rangeHelpLabel);
            this.groupBox4.Controls.Add(this.townHelpLabel);
            this.groupBox4.Controls.Add(this.ctyLabel);
            this.groupBox4.Controls.Add(this.townshpLabel);
            this.groupBox4.Controls.Add(this.townshipTextBox);
            this.groupBox4.Controls.Add(this.rangeLabel);
            this.groupBox4.Controls.Add(this.townLabel);
            this.groupBox4.Controls.Add(this.secLabel);
            this.groupBox4.Controls.Add(this.qLabel);
            this.groupBox4.Controls.Add(this.qqLabel);
            this.groupBox4.Controls.Add(this.rangeTextBox);
            this.groupBox4.Controls.Add(this.townTextBox);
            this.groupBox4.Controls.Add(this.secTextBox);
            this.groupBox4.Location = new System.Drawing.Point(210, 94);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(315, 203);
            this.groupBox4.TabIndex = 14;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Town-Range Header";
            // 
            // ctyCmbBox
            // 
            this.ctyCmbBox.DisplayMember = "1";
            this.ctyCmbBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctyCmbBox.Enabled = false;
            this.ctyCmbBox.FormattingEnabled = true;
            this.ctyCmbBox.Location = new System.Drawing.Point(98, 167);
            this.ctyCmbBox.Name = "ctyCmbBox";
            this.ctyCmbBox.Size = new System.Drawing.Size(148, 21);
            this.ctyCmbBox.TabIndex = 36;
            // 
            // qCmbBox
            // 
            this.qCmbBox.DisplayMember = "1";
            this.qCmbBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qCmbBox.FormattingEnabled = true;
            this.qCmbBox.Items.AddRange(new object[] {
            "NE",
            "NW",
            "SE",
            "SW"});
            this.qCmbBox.Location = new System.Drawing.Point(98, 77);
            this.qCmbBox.Name = "qCmbBox";
            this.qCmbBox.Size = new System.Drawing.Size(58, 21);
            this.qCmbBox.TabIndex = 35;
            // 
            // qqCmbBox
            // 
            this.qqCmbBox.DisplayMember = "1";
            this.qqCmbBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.qqCmbBox.FormattingEnabled = true;
            this.qqCmbBox.Items.AddRange(new object[] {
            "NE",
            "NW",
            "SE",
            "SW"});
            this.qqCmbBox.Location = new System.Drawing.Point(98, 50);
            this.qqCmbBox.Name = "qqCmbBox";
            this.qqCmbBox.Size = new System.Drawing.Size(58, 21);
            this.qqCmbBox.TabIndex = 34;
            // 
            // trCheckBox
            // 
            this.trCheckBox.AutoSize = true;
            this.trCheckBox.Location = new System.Drawing.Point(6, 19);
            this.trCheckBox.Name = "trCheckBox";
            this.trCheckBox.Size = new System.Drawing.Size(164, 17);
            this.trCheckBox.TabIndex = 33;
            this.trCheckBox.Text = "Include Town-Range Header";
            this.trCheckBox.UseVisualStyleBackColor = true;
            this.trCheckBox.CheckedChanged += new System.EventHandler(this.TrHeaderCheck_Changed);
            // 
            // rangeHelpLabel
            // 
            this.rangeHelpLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rangeHelpLabel.AutoSize = true;
            this.rangeHelpLabel.Enabled = false;
            this.rangeHelpLabel.Location = new System.Drawing.Point(256, 80);
            this.rangeHelpLabel.Name = "rangeHelpLabel";
            this.rangeHelpLabel.Size = new System.Drawing.Size(53, 13);
            this.rangeHelpLabel.TabIndex = 32;
            this.rangeHelpLabel.Text = "(ex. \"4E\")";
            // 
            // townHelpLabel
            // 
            this.townHelpLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.townHelpLabel.AutoSize = true;
            this.townHelpLabel.Enabled = false;
            this.townHelpLabel.Location = new System.Drawing.Point(256, 54);
            this.townHelpLabel.Name = "townHelpLabel";
            this.townHelpLabel.Size = new System.Drawing.Size(54, 13);
            this.townHelpLabel.TabIndex = 31;
            this.townHelpLabel.Text = "(ex. \"4N\")";
            // 
            // ctyLabel
            // 
            this.ctyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ctyLabel.AutoSize = true;
            this.ctyLabel.Enabled = false;
            this.ctyLabel.Location = new System.Drawing.Point(49, 170);
            this.ctyLabel.Name = "ctyLabel";
            this.ctyLabel.Size = new System.Drawing.Size(43, 13);
            this.ctyLabel.TabIndex = 30;
            this.ctyLabel.Text = "County:";
            // 
            // townshpLabel
            // 
            this.townshpLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.townshpLabel.AutoSize = true;
            this.townshpLabel.Enabled = false;
            this.townshpLabel.Location = new System.Drawing.Point(36, 144);
            this.townshpLabel.Name = "townshpLabel";
            this.townshpLabel.Size = new System.Drawing.Size(56, 13);
            this.townshpLabel.TabIndex = 28;
            this.townshpLabel.Text = "Township:";
            // 
            // townshipTextBox
            // 
            this.townshipTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.townshipTextBox.Enabled = false;
            this.townshipTextBox.Location = new System.Drawing.Point(98, 141);
            this.townshipTextBox.Name = "townshipTextBox";
            this.townshipTextBox.Size = new System.Drawing.Size(148, 20);
            this.townshipTextBox.TabIndex = 27;
            // 
            // rangeLabel
            // 
            this.rangeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rangeLabel.AutoSize = true;
            this.rangeLabel.Enabled = false;
            this.rangeLabel.Location = new System.Drawing.Point(162, 80);
            this.rangeLabel.Name = "rangeLabel";
            this.rangeLabel.Size = new System.Drawing.Size(42, 13);
            this.rangeLabel.TabIndex = 26;
            this.rangeLabel.Text = "Range:";
            // 
            // townLabel
            // 
            this.townLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.townLabel.AutoSize = true;
            this.townLabel.Enabled = false;
            this.townLabel.Location = new System.Drawing.Point(167, 54);
            this.townLabel.Name = "townLabel";
            this.townLabel.Size = new System.Drawing.Size(37, 13);
            this.townLabel.TabIndex = 25;
            this.townLabel.Text = "Town:";
            // 
            // secLabel
            // 
            this.secLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.secLabel.AutoSize = true;
            this.secLabel.Enabled = false;
            this.secLabel.Location = new System.Drawing.Point(46, 107);
            this.secLabel.Name = "secLabel";
            this.secLabel.Size = new System.Drawing.Size(46, 13);
            this.secLabel.TabIndex = 24;
            this.secLabel.Text = "Section:";
            // 
            // qLabel
            // 
            this.qLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.qLabel.AutoSize = true;
            this.qLabel.Enabled = false;
            this.qLabel.Location = new System.Drawing.Point(26, 80);
            this.qLabel.Name = "qLabel";
            this.qLabel.Size = new System.Drawing.Size(66, 13);
            this.qLabel.TabIndex = 23;
            this.qLabel.Text = "1/4 Section:";
            // 
            // qqLabel
            // 
            this.qqLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.qqLabel.AutoSize = true;
            this.qqLabel.Enabled = false;
            this.qqLabel.Location = new System.Drawing.Point(6, 54);
            this.qqLabel.Name = "qqLabel";
            this.qqLabel.Size = new System.Drawing.Size(86, 13);
            this.qqLabel.TabIndex = 22;
            this.qqLabel.Text = "1/4-1/4 Section:";
            // 
            // rangeTextBox
            // 
            this.rangeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rangeTextBox.Enabled = false;
            this.rangeTextBox.Location = new System.Drawing.Point(210, 77);
            this.rangeTextBox.Name = "rangeTextBox";
            this.rangeTextBox.Size = new System.Drawing.Size(40, 20);
            this.rangeTextBox.TabIndex = 21;
            // 
            // townTextBox
            // 
            this.townTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.townTextBox.Enabled = false;
            this.townTextBox.Location = new System.Drawing.Point(210, 51);
            this.townTextBox.Name = "townTextBox";
            this.townTextBox.Size = new System.Drawing.Size(40, 20);
            this.townTextBox.TabIndex = 20;
            // 
            // secTextBox
            // 
            this.secTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.secTextBox.Enabled = false;
            this.secTextBox.Location = new System.Drawing.Point(98, 104);
            this.secTextBox.Name = "secTextBox";
            this.secTextBox.Size = new System.Drawing.Size(40, 20);
            this.secTextBox.TabIndex = 19;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xlsx";
            this.saveFileDialog1.Filter = "Text Files|*.txt";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.unitsCmbBox);
            this.groupBox3.Controls.Add(this.aUnitsLabel);
            this.groupBox3.Controls.Add(this.coordPrec);
            this.groupBox3.Controls.Add(this.areaPrec);
            this.groupBox3.Controls.Add(this.cPrecLabel);
            this.groupBox3.Controls.Add(this.aPrecLabel);
            this.groupBox3.Location = new System.Drawing.Point(210, 303);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(314, 81);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Settings";
            // 
            // unitsCmbBox
            // 
            this.unitsCmbBox.DisplayMember = "1";
            this.unitsCmbBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.unitsCmbBox.FormattingEnabled = true;
            this.unitsCmbBox.Items.AddRange(new object[] {
            "ACRES",
            "SQUARE FEET"});
            this.unitsCmbBox.Location = new System.Drawing.Point(71, 19);
            this.unitsCmbBox.Name = "unitsCmbBox";
            this.unitsCmbBox.Size = new System.Drawing.Size(99, 21);
            this.unitsCmbBox.TabIndex = 21;
            // 
            // aUnitsLabel
            // 
            this.aUnitsLabel.AutoSize = true;
            this.aUnitsLabel.Location = new System.Drawing.Point(6, 22);
            this.aUnitsLabel.Name = "aUnitsLabel";
            this.aUnitsLabel.Size = new System.Drawing.Size(59, 13);
            this.aUnitsLabel.TabIndex = 20;
            this.aUnitsLabel.Text = "Area Units:";
            // 
            // coordPrec
            // 
            this.coordPrec.Location = new System.Drawing.Point(262, 46);
            this.coordPrec.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.coordPrec.Name = "coordPrec";
            this.coordPrec.Size = new System.Drawing.Size(46, 20);
            this.coordPrec.TabIndex = 19;
            this.coordPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.coordPrec.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // areaPrec
            // 
            this.areaPrec.Location = new System.Drawing.Point(262, 20);
            this.areaPrec.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.areaPrec.Name = "areaPrec";
            this.areaPrec.Size = new System.Drawing.Size(46, 20);
            this.areaPrec.TabIndex = 18;
            this.areaPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.areaPrec.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // cPrecLabel
            // 
            this.cPrecLabel.AutoSize = true;
            this.cPrecLabel.Location = new System.Drawing.Point(149, 48);
            this.cPrecLabel.Name = "cPrecLabel";
            this.cPrecLabel.Size = new System.Drawing.Size(107, 13);
            this.cPrecLabel.TabIndex = 17;
            this.cPrecLabel.Text = "Coordinate Precision:";
            // 
            // aPrecLabel
            // 
            this.aPrecLabel.AutoSize = true;
            this.aPrecLabel.Location = new System.Drawing.Point(179, 22);
            this.aPrecLabel.Name = "aPrecLabel";
            this.aPrecLabel.Size = new System.Drawing.Size(78, 13);
            this.aPrecLabel.TabIndex = 16;
            this.aPrecLabel.Text = "Area Precision:";
            // 
            // ctrlPtCheckBox
            // 
            this.ctrlPtCheckBox.AutoSize = true;
            this.ctrlPtCheckBox.Location = new System.Drawing.Point(6, 23);
            this.ctrlPtCheckBox.Name = "ctrlPtCheckBox";
            this.ctrlPtCheckBox.Size = new System.Drawing.Size(108, 17);
            this.ctrlPtCheckBox.TabIndex = 19;
            this.ctrlPtCheckBox.Text = "Use Control Point";
            this.ctrlPtCheckBox.UseVisualStyleBackColor = true;
            this.ctrlPtCheckBox.CheckedChanged += new System.EventHandler(this.CtrlPtCheck_Change);
            // 
            // ptCmbBox
            // 
            this.ptCmbBox.DisplayMember = "1";
            this.ptCmbBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ptCmbBox.Enabled = false;
            this.ptCmbBox.FormattingEnabled = true;
            this.ptCmbBox.Location = new System.Drawing.Point(165, 40);
            this.ptCmbBox.Name = "ptCmbBox";
            this.ptCmbBox.Size = new System.Drawing.Size(52, 21);
            this.ptCmbBox.TabIndex = 20;
            // 
            // ptSelLabel
            // 
            this.ptSelLabel.AutoSize = true;
            this.ptSelLabel.Enabled = false;
            this.ptSelLabel.Location = new System.Drawing.Point(22, 43);
            this.ptSelLabel.Margin = new System.Windows.Forms.Padding(3, 0, 5, 0);
            this.ptSelLabel.Name = "ptSelLabel";
            this.ptSelLabel.Size = new System.Drawing.Size(135, 13);
            this.ptSelLabel.TabIndex = 21;
            this.ptSelLabel.Text = "Select Cogo Point Number:";
            // 
            // ctrlPtButton
            // 
            this.ctrlPtButton.Enabled = false;
            this.ctrlPtButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ctrlPtButton.Image = global::DalnoLio.Properties.Resources.Pick;
            this.ctrlPtButton.Location = new System.Drawing.Point(222, 37);
            this.ctrlPtButton.Margin = new System.Windows.Forms.Padding(0);
            this.ctrlPtButton.Name = "ctrlPtButton";
            this.ctrlPtButton.Size = new System.Drawing.Size(24, 24);
            this.ctrlPtButton.TabIndex = 22;
            this.ctrlPtButton.UseVisualStyleBackColor = true;
            this.ctrlPtButton.Click += new System.EventHandler(this.SelPtButton_Clicked);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ctrlPtButton);
            this.groupBox1.Controls.Add(this.ptSelLabel);
            this.groupBox1.Controls.Add(this.ptCmbBox);
            this.groupBox1.Controls.Add(this.ctrlPtCheckBox);
            this.groupBox1.Location = new System.Drawing.Point(210, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(315, 76);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Control Point";
            // 
            // ReportParcelLegalDescModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(534, 461);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.FilePath);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(550, 700);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(550, 500);
            this.Name = "ReportParcelLegalDescModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parcel Legal Description Report";
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.coordPrec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.areaPrec)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.TextBox FilePath;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button btnDeselect;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button parcelButton;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label ctyLabel;
        private System.Windows.Forms.Label townshpLabel;
        private System.Windows.Forms.TextBox townshipTextBox;
        private System.Windows.Forms.Label rangeLabel;
        private System.Windows.Forms.Label townLabel;
        private System.Windows.Forms.Label secLabel;
        private System.Windows.Forms.Label qLabel;
        private System.Windows.Forms.Label qqLabel;
        private System.Windows.Forms.TextBox rangeTextBox;
        private System.Windows.Forms.TextBox townTextBox;
        private System.Windows.Forms.TextBox secTextBox;
        private System.Windows.Forms.CheckBox trCheckBox;
        private System.Windows.Forms.Label rangeHelpLabel;
        private System.Windows.Forms.Label townHelpLabel;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ComboBox ctyCmbBox;
        private System.Windows.Forms.ComboBox qCmbBox;
        private System.Windows.Forms.ComboBox qqCmbBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox unitsCmbBox;
        private System.Windows.Forms.Label aUnitsLabel;
        private System.Windows.Forms.NumericUpDown coordPrec;
        private System.Windows.Forms.NumericUpDown areaPrec;
        private System.Windows.Forms.Label cPrecLabel;
        private System.Windows.Forms.Label aPrecLabel;
        private System.Windows.Forms.CheckBox ctrlPtCheckBox;
        private System.Windows.Forms.ComboBox ptCmbBox;
        private System.Windows.Forms.Label ptSelLabel;
        private System.Windows.Forms.Button ctrlPtButton;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}

using System;
using System.Drawing;

namespace DalnoLio.Civil3D
{
    partial class ReportCourseTableModalDialog
    {
        private int CoordPrec
        { get {return Convert.ToInt32(this.coordPrec.Value); } }
            
        private int DistPrec
        { get {return Convert.ToInt32(this.distPrec.Value); }}

        private int BearPrec
        { get {return Convert.ToInt32(this.bearPrec.Value); }}

        private string HelpKey { get; set; }



        /// <summary>
        /// Constructor
        /// </summary>
        /// 
        public ReportCourseTableModalDialog(string helpKey)
        {
            InitializeComponent();

            this.HelpKey = helpKey;

            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            // No item selected on initial dialog.
            this.listBox1.ClearSelected();

            // default output path is to same folder as document being reported on.
            saveFileDialog1.InitialDirectory = Acad.Doc_Support.CurrentDirectory();
            
        }

        /// <summary>
        /// Method uses SaveFileDialog to save file to user selected path.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveAsButton_Click(object sender, EventArgs e)
        {

            // Clear path color
            this.FilePath.BackColor = SystemColors.Window;

            // Displays a SaveFileDialog so the user can choose 
            // the path of the report.  
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string file_path = saveFileDialog1.FileName;
                FilePath.Text = file_path;

            }
        }

        /// <summary>
        /// Help button calls function to open web-based help in browser.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHelp_Click(System.Object sender, System.EventArgs e)
        {
            Common.GetHelpResources(this.HelpKey, true, "https://kb.example/Content/Default.htm");
        }

        /// <summary>
        /// Method clears listbox (which changes colors on selection)..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListBox1_Click(object sender, EventArgs e)
        {
            // Reset listbox color
            this.listBox1.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Method clears filepath textbox (which changes colors on selection).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FileTextBox_Clicked(object sender, EventArgs e)
        {
            this.FilePath.BackColor = SystemColors.Window;
        }


        /// <summary>
        /// Method generates a list box of selected points and arcs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelPtsButton_Clicked(object sender, EventArgs e)
        {
            // Hide modal dialog
            this.Hide();

            // Clear the listbox
            listBox1.ClearSelected();

            // Clear point selection highlight if any.
            listBox1.BackColor = SystemColors.Window;

            // get "EntityCollection" of selected entities
            Autodesk.AutoCAD.DatabaseServices.ObjectIdCollection selcol = Acad.Doc_Support.SelectObjects("\nSelect Cogo Points and Arcs in course order: ", "AECC_COGO_POINT,ARC", true);
            
            // populate the listbox
            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId item in selcol)
            {
                if ( item.ObjectClass.DxfName == "ARC")
                {                    
                    listBox1.Items.Add("ARC - " + item.Handle);                    
                }
                else
                {
                    uint? id = CogoPoints_Support.GetCogoPtNumber(item);
                    string name = CogoPoints_Support.GetCogoPtName(item);                    
                    listBox1.Items.Add(id.ToString() + " - " + name);                    
                }
            }

            // Ok show dialog
            this.Show();

        }

        /// <summary>
        /// Method removed item from list box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RmvPtsButton_Clicked(object sender, EventArgs e)
        {
            // if nothing is selected, then we can't remove it.
            if (listBox1.SelectedItems.Count == 0) { return; }

            // get selecte item
            int idx = listBox1.SelectedIndex;

            // remove it            
            this.listBox1.Items.RemoveAt(idx);

            // select prev. item
            if (idx != 0)
                this.listBox1.SelectedIndex = idx - 1;


        }

        /// <summary>
        /// Method moves item up list one position.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMvUp_Click(object sender, EventArgs e)
        {
            // if nothing is selected, then we can't move it.
            if (listBox1.SelectedItems.Count == 0) { return; }

            // get selecte item
            int idx = listBox1.SelectedIndex;

            // if it's the first item then don't move it.
            if (idx == 0) { return; }

            // saves string to new list.
            var new_idx = listBox1.SelectedItem;

            // remove it            
            this.listBox1.Items.RemoveAt(idx);

            // insert it into move one higher.
            this.listBox1.Items.Insert(idx - 1, new_idx);
            
            // select item 
            this.listBox1.SelectedIndex = idx - 1;


        }

        /// <summary>
        /// Method moves selected item down list one position.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnMvDn_Click(object sender, EventArgs e)
        {
            // if nothing is selected, then we can't move it.
            if (listBox1.SelectedItems.Count == 0) { return; }

            // get selecte item
            int idx = listBox1.SelectedIndex;

            // if it's the last item then don't move it.
            if (idx == listBox1.Items.Count - 1) return;

            // saves string to new list.
            var new_idx = listBox1.SelectedItem;

            // remove it            
            this.listBox1.Items.RemoveAt(idx);

            // insert it into move one lower.
            this.listBox1.Items.Insert(idx + 1, new_idx);

            // select item 
            this.listBox1.SelectedIndex = idx + 1;


        }

        /// <summary>
        /// Method handles changing state of selected item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PtSelect_Changed(object sender, EventArgs e)
        {
            // if nothing is selected, then we can't highlight it.
            if (listBox1.SelectedItems.Count == 0) { return; }


            // unselect a point whenever list box selection changes.
            // object containter to use in either case below.
            Autodesk.AutoCAD.DatabaseServices.ObjectId oid;

            // loop through list
            foreach (var item in listBox1.Items)
            {
                // unhighlight based on what's there.
                if (item.ToString().StartsWith("ARC"))
                {
                    // unhighlight arc with handle.
                    Acad.Doc_Support.UnHighlightEntity(Acad.Doc_Support.GetObjectIdByHandle(item.ToString().Split('-')[1].Replace(" ", "")));
                }
                else
                {
                    // unhighlight point with id.
                    Acad.Doc_Support.UnHighlightEntity(CogoPoints_Support.GetCogoPtId(Convert.ToUInt32(item.ToString().Split('-')[0].Replace(" ",""))));
                }
            }

            // determine if the selected item is a point or an Arc.
            string type = listBox1.SelectedItem.ToString().Split('-')[0].Replace(" ","");      
            
            // if this errors we're sunk because it's not legit.
            oid = Autodesk.AutoCAD.DatabaseServices.ObjectId.Null;
            {
                if (type == "ARC")
                {
                    // assign objectid
                    oid = Acad.Doc_Support.GetObjectIdByHandle(listBox1.SelectedItem.ToString().Split('-')[1].Replace(" ", ""));
                }
                else
                {
                    // if it's a point get the ObjectId from a cogo point ID.
                    oid = CogoPoints_Support.GetCogoPtId(Convert.ToUInt32(listBox1.SelectedItem.ToString().Split('-')[0].Replace(" ", "")));                    
                }
            }

            if (this.chkBxFollow.Checked)
            {
                // Center Viewport to the selected entity.
                Acad.Views_Support.CenterViewToEntity(oid, false);
            }

            // highlights object selected.
            Acad.Doc_Support.HighlightEntity(oid);
        }

        /// <summary>
        /// clean up any resources being used.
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
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.FilePath = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkBxFollow = new System.Windows.Forms.CheckBox();
            this.mvDwnButton = new System.Windows.Forms.Button();
            this.mvUpButton = new System.Windows.Forms.Button();
            this.rmvPtsButton = new System.Windows.Forms.Button();
            this.selPtsButton = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkBxClosure = new System.Windows.Forms.CheckBox();
            this.chkBxPtCoord = new System.Windows.Forms.CheckBox();
            this.chkBxPtDesc = new System.Windows.Forms.CheckBox();
            this.chkBxPtNm = new System.Windows.Forms.CheckBox();
            this.bearPrec = new System.Windows.Forms.NumericUpDown();
            this.bearPrecLbl = new System.Windows.Forms.Label();
            this.coordPrec = new System.Windows.Forms.NumericUpDown();
            this.distPrec = new System.Windows.Forms.NumericUpDown();
            this.coordPrecLabel = new System.Windows.Forms.Label();
            this.distPrecLabel = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.BrowseButton = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bearPrec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.coordPrec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.distPrec)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(100, 299);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(9, 299);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 30);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Create Report";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // FilePath
            // 
            this.FilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.FilePath.Location = new System.Drawing.Point(36, 273);
            this.FilePath.Name = "FilePath";
            this.FilePath.Size = new System.Drawing.Size(240, 20);
            this.FilePath.TabIndex = 9;
            this.FilePath.Click += new System.EventHandler(this.FileTextBox_Clicked);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.chkBxFollow);
            this.groupBox2.Controls.Add(this.mvDwnButton);
            this.groupBox2.Controls.Add(this.mvUpButton);
            this.groupBox2.Controls.Add(this.rmvPtsButton);
            this.groupBox2.Controls.Add(this.selPtsButton);
            this.groupBox2.Controls.Add(this.listBox1);
            this.groupBox2.Location = new System.Drawing.Point(9, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(122, 244);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Cogo Points/Arcs";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 17);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 46;
            this.label1.Text = "Number - Name";
            // 
            // chkBxFollow
            // 
            this.chkBxFollow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkBxFollow.AutoSize = true;
            this.chkBxFollow.Location = new System.Drawing.Point(6, 221);
            this.chkBxFollow.Name = "chkBxFollow";
            this.chkBxFollow.Size = new System.Drawing.Size(56, 17);
            this.chkBxFollow.TabIndex = 45;
            this.chkBxFollow.Text = "Follow";
            this.toolTip1.SetToolTip(this.chkBxFollow, "\"When selected, view will center to selected point.");
            this.chkBxFollow.UseVisualStyleBackColor = true;
            // 
            // mvDwnButton
            // 
            this.mvDwnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mvDwnButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mvDwnButton.Location = new System.Drawing.Point(90, 143);
            this.mvDwnButton.Margin = new System.Windows.Forms.Padding(0);
            this.mvDwnButton.Name = "mvDwnButton";
            this.mvDwnButton.Size = new System.Drawing.Size(29, 29);
            this.mvDwnButton.TabIndex = 44;
            this.mvDwnButton.Text = "\\/";
            this.toolTip1.SetToolTip(this.mvDwnButton, "Move selected point down in the list.");
            this.mvDwnButton.UseVisualStyleBackColor = true;
            this.mvDwnButton.Click += new System.EventHandler(this.BtnMvDn_Click);
            // 
            // mvUpButton
            // 
            this.mvUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mvUpButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.mvUpButton.Location = new System.Drawing.Point(90, 114);
            this.mvUpButton.Margin = new System.Windows.Forms.Padding(0);
            this.mvUpButton.Name = "mvUpButton";
            this.mvUpButton.Size = new System.Drawing.Size(29, 29);
            this.mvUpButton.TabIndex = 43;
            this.mvUpButton.Text = "/\\";
            this.toolTip1.SetToolTip(this.mvUpButton, "Move selected point up in the list.");
            this.mvUpButton.UseVisualStyleBackColor = true;
            this.mvUpButton.Click += new System.EventHandler(this.BtnMvUp_Click);
            // 
            // rmvPtsButton
            // 
            this.rmvPtsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rmvPtsButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rmvPtsButton.Image = global::DalnoLio.Properties.Resources.X16;
            this.rmvPtsButton.Location = new System.Drawing.Point(90, 75);
            this.rmvPtsButton.Margin = new System.Windows.Forms.Padding(0);
            this.rmvPtsButton.Name = "rmvPtsButton";
            this.rmvPtsButton.Size = new System.Drawing.Size(29, 29);
            this.rmvPtsButton.TabIndex = 42;
            this.toolTip1.SetToolTip(this.rmvPtsButton, "Remove selected point from list.");
            this.rmvPtsButton.UseVisualStyleBackColor = true;
            this.rmvPtsButton.Click += new System.EventHandler(this.RmvPtsButton_Clicked);
            // 
            // selPtsButton
            // 
            this.selPtsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.selPtsButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.selPtsButton.Image = global::DalnoLio.Properties.Resources.Pick;
            this.selPtsButton.Location = new System.Drawing.Point(90, 36);
            this.selPtsButton.Margin = new System.Windows.Forms.Padding(0);
            this.selPtsButton.Name = "selPtsButton";
            this.selPtsButton.Size = new System.Drawing.Size(29, 29);
            this.selPtsButton.TabIndex = 10;
            this.toolTip1.SetToolTip(this.selPtsButton, "Select points.");
            this.selPtsButton.UseVisualStyleBackColor = true;
            this.selPtsButton.Click += new System.EventHandler(this.SelPtsButton_Clicked);
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(6, 36);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(81, 173);
            this.listBox1.TabIndex = 6;
            this.listBox1.Click += new System.EventHandler(this.ListBox1_Click);
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.PtSelect_Changed);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(191, 299);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(85, 30);
            this.btnHelp.TabIndex = 12;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "xlsx";
            this.saveFileDialog1.Filter = "Excel Files|*.xlsx";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.chkBxClosure);
            this.groupBox3.Controls.Add(this.chkBxPtCoord);
            this.groupBox3.Controls.Add(this.chkBxPtDesc);
            this.groupBox3.Controls.Add(this.chkBxPtNm);
            this.groupBox3.Controls.Add(this.bearPrec);
            this.groupBox3.Controls.Add(this.bearPrecLbl);
            this.groupBox3.Controls.Add(this.coordPrec);
            this.groupBox3.Controls.Add(this.distPrec);
            this.groupBox3.Controls.Add(this.coordPrecLabel);
            this.groupBox3.Controls.Add(this.distPrecLabel);
            this.groupBox3.Location = new System.Drawing.Point(137, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(139, 244);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Settings";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 138);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "Precision:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 26;
            this.label2.Text = "Include:";
            // 
            // chkBxClosure
            // 
            this.chkBxClosure.AutoSize = true;
            this.chkBxClosure.Location = new System.Drawing.Point(19, 107);
            this.chkBxClosure.Name = "chkBxClosure";
            this.chkBxClosure.Size = new System.Drawing.Size(96, 17);
            this.chkBxClosure.TabIndex = 25;
            this.chkBxClosure.Text = "Closure Report";
            this.chkBxClosure.UseVisualStyleBackColor = true;
            // 
            // chkBxPtCoord
            // 
            this.chkBxPtCoord.AutoSize = true;
            this.chkBxPtCoord.Location = new System.Drawing.Point(19, 84);
            this.chkBxPtCoord.Name = "chkBxPtCoord";
            this.chkBxPtCoord.Size = new System.Drawing.Size(109, 17);
            this.chkBxPtCoord.TabIndex = 24;
            this.chkBxPtCoord.Text = "Point Coordinates";
            this.chkBxPtCoord.UseVisualStyleBackColor = true;
            // 
            // chkBxPtDesc
            // 
            this.chkBxPtDesc.AutoSize = true;
            this.chkBxPtDesc.Location = new System.Drawing.Point(19, 61);
            this.chkBxPtDesc.Name = "chkBxPtDesc";
            this.chkBxPtDesc.Size = new System.Drawing.Size(111, 17);
            this.chkBxPtDesc.TabIndex = 23;
            this.chkBxPtDesc.Text = "Point Descriptions";
            this.chkBxPtDesc.UseVisualStyleBackColor = true;
            // 
            // chkBxPtNm
            // 
            this.chkBxPtNm.AutoSize = true;
            this.chkBxPtNm.Location = new System.Drawing.Point(19, 38);
            this.chkBxPtNm.Name = "chkBxPtNm";
            this.chkBxPtNm.Size = new System.Drawing.Size(86, 17);
            this.chkBxPtNm.TabIndex = 22;
            this.chkBxPtNm.Text = "Point Names";
            this.chkBxPtNm.UseVisualStyleBackColor = true;
            // 
            // bearPrec
            // 
            this.bearPrec.Location = new System.Drawing.Point(84, 211);
            this.bearPrec.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.bearPrec.Name = "bearPrec";
            this.bearPrec.Size = new System.Drawing.Size(46, 20);
            this.bearPrec.TabIndex = 21;
            this.bearPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.bearPrec, "Number of place right of the decimal.");
            // 
            // bearPrecLbl
            // 
            this.bearPrecLbl.AutoSize = true;
            this.bearPrecLbl.Location = new System.Drawing.Point(32, 213);
            this.bearPrecLbl.Name = "bearPrecLbl";
            this.bearPrecLbl.Size = new System.Drawing.Size(46, 13);
            this.bearPrecLbl.TabIndex = 20;
            this.bearPrecLbl.Text = "Bearing:";
            this.toolTip1.SetToolTip(this.bearPrecLbl, "Number of place right of the decimal.");
            // 
            // coordPrec
            // 
            this.coordPrec.Location = new System.Drawing.Point(84, 185);
            this.coordPrec.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.coordPrec.Name = "coordPrec";
            this.coordPrec.Size = new System.Drawing.Size(46, 20);
            this.coordPrec.TabIndex = 19;
            this.coordPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.coordPrec, "Number of place right of the decimal.");
            this.coordPrec.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // distPrec
            // 
            this.distPrec.Location = new System.Drawing.Point(84, 159);
            this.distPrec.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.distPrec.Name = "distPrec";
            this.distPrec.Size = new System.Drawing.Size(46, 20);
            this.distPrec.TabIndex = 18;
            this.distPrec.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.distPrec, "Number of place right of the decimal.");
            this.distPrec.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // coordPrecLabel
            // 
            this.coordPrecLabel.AutoSize = true;
            this.coordPrecLabel.Location = new System.Drawing.Point(17, 187);
            this.coordPrecLabel.Name = "coordPrecLabel";
            this.coordPrecLabel.Size = new System.Drawing.Size(61, 13);
            this.coordPrecLabel.TabIndex = 17;
            this.coordPrecLabel.Text = "Coordinate:";
            this.toolTip1.SetToolTip(this.coordPrecLabel, "Number of place right of the decimal.");
            // 
            // distPrecLabel
            // 
            this.distPrecLabel.AutoSize = true;
            this.distPrecLabel.Location = new System.Drawing.Point(26, 161);
            this.distPrecLabel.Name = "distPrecLabel";
            this.distPrecLabel.Size = new System.Drawing.Size(52, 13);
            this.distPrecLabel.TabIndex = 16;
            this.distPrecLabel.Text = "Distance:";
            this.toolTip1.SetToolTip(this.distPrecLabel, "Number of place right of the decimal.");
            // 
            // BrowseButton
            // 
            this.BrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BrowseButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.BrowseButton.Image = global::DalnoLio.Properties.Resources.Find16;
            this.BrowseButton.Location = new System.Drawing.Point(9, 270);
            this.BrowseButton.Margin = new System.Windows.Forms.Padding(0);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(24, 24);
            this.BrowseButton.TabIndex = 8;
            this.toolTip1.SetToolTip(this.BrowseButton, "Save report as...");
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // ReportCourseTableModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 341);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.FilePath);
            this.Controls.Add(this.BrowseButton);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(550, 700);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 380);
            this.Name = "ReportCourseTableModalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Course Table Report";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bearPrec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.coordPrec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.distPrec)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.TextBox FilePath;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button selPtsButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.NumericUpDown coordPrec;
        private System.Windows.Forms.NumericUpDown distPrec;
        private System.Windows.Forms.Label coordPrecLabel;
        private System.Windows.Forms.Label distPrecLabel;
        private System.Windows.Forms.NumericUpDown bearPrec;
        private System.Windows.Forms.Label bearPrecLbl;
        private System.Windows.Forms.CheckBox chkBxClosure;
        private System.Windows.Forms.CheckBox chkBxPtCoord;
        private System.Windows.Forms.CheckBox chkBxPtDesc;
        private System.Windows.Forms.CheckBox chkBxPtNm;
        private System.Windows.Forms.Button rmvPtsButton;
        private System.Windows.Forms.Button mvDwnButton;
        private System.Windows.Forms.Button mvUpButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkBxFollow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
    }
}

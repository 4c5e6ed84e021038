namespace DalnoLio.Civil3D
{
  partial class PurgeRefsModalDialog
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.ToolTip ToolTip1;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Button btnHelp;
    private System.Windows.Forms.TreeView tvRefs;
    private System.Windows.Forms.CheckBox chkBx_ZoomTo;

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
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Surfaces");
      System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Alignments");
      System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Profiles");
      System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Sample Line Groups");
      System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Pipe Networks");
      System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Pressure Networks");
      System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Corridors");
      System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("View Frame Groups");
      System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Data References", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8});
      System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("XReferences");
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.tvRefs = new System.Windows.Forms.TreeView();
      this.btnHelp = new System.Windows.Forms.Button();
      this.chkBx_ZoomTo = new System.Windows.Forms.CheckBox();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(100, 418);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(85, 30);
      this.btnCancel.TabIndex = 4;
      this.btnCancel.Text = "Close";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.Location = new System.Drawing.Point(9, 418);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(85, 30);
      this.btnOK.TabIndex = 5;
      this.btnOK.Text = "Purge";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.BtnClick_Purge);
      // 
      // groupBox2
      // 
      this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.groupBox2.Controls.Add(this.tvRefs);
      this.groupBox2.Location = new System.Drawing.Point(9, 12);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(267, 377);
      this.groupBox2.TabIndex = 11;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Select References";
      // 
      // tvRefs
      // 
      this.tvRefs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tvRefs.CheckBoxes = true;
      this.tvRefs.ItemHeight = 20;
      this.tvRefs.Location = new System.Drawing.Point(6, 19);
      this.tvRefs.Name = "tvRefs";
      treeNode1.Name = "Surfaces";
      treeNode1.Text = "Surfaces";
      treeNode2.Name = "Alignments";
      treeNode2.Text = "Alignments";
      treeNode3.Name = "Profiles";
      treeNode3.Text = "Profiles";
      treeNode4.Name = "SampleLineGroups";
      treeNode4.Text = "Sample Line Groups";
      treeNode5.Name = "PipeNetworks";
      treeNode5.Text = "Pipe Networks";
      treeNode6.Name = "PressureNetworks";
      treeNode6.Text = "Pressure Networks";
      treeNode7.Name = "Corridors";
      treeNode7.Text = "Corridors";
      treeNode8.Name = "ViewFrameGroups";
      treeNode8.Text = "View Frame Groups";
      treeNode9.Name = "DRefs";
      treeNode9.Text = "Data References";
      treeNode10.Name = "XRefs";
      treeNode10.Text = "XReferences";
      this.tvRefs.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode9,
            treeNode10});
      this.tvRefs.ShowNodeToolTips = true;
      this.tvRefs.Size = new System.Drawing.Size(255, 352);
      this.tvRefs.TabIndex = 0;
      this.tvRefs.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.Node_BeforeCheck);
      this.tvRefs.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.Node_AfterCheck);
      this.tvRefs.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewAfterExpand);
      this.tvRefs.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewAfterExpand);
      this.tvRefs.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.BeforeSelectionChanged);
      this.tvRefs.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.AfterSelectionChanged);
      // 
      // btnHelp
      // 
      this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnHelp.Location = new System.Drawing.Point(191, 418);
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.Size = new System.Drawing.Size(85, 30);
      this.btnHelp.TabIndex = 12;
      this.btnHelp.Text = "Help";
      this.btnHelp.UseVisualStyleBackColor = true;
      this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
      // 
      // chkBx_ZoomTo
      // 
      this.chkBx_ZoomTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.chkBx_ZoomTo.AutoSize = true;
      this.chkBx_ZoomTo.Enabled = false;
      this.chkBx_ZoomTo.Location = new System.Drawing.Point(15, 395);
      this.chkBx_ZoomTo.Name = "chkBx_ZoomTo";
      this.chkBx_ZoomTo.Size = new System.Drawing.Size(187, 17);
      this.chkBx_ZoomTo.TabIndex = 13;
      this.chkBx_ZoomTo.Text = "Zoom to selected Data Reference";
      this.chkBx_ZoomTo.UseVisualStyleBackColor = true;
      this.chkBx_ZoomTo.Visible = false;
      this.chkBx_ZoomTo.CheckedChanged += new System.EventHandler(this.ChkChng_ZoomTo);
      // 
      // PurgeRefsModalDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(284, 460);
      this.Controls.Add(this.chkBx_ZoomTo);
      this.Controls.Add(this.btnHelp);
      this.Controls.Add(this.groupBox2);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnCancel);
      this.ForeColor = System.Drawing.SystemColors.ControlText;
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(600, 900);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(300, 300);
      this.Name = "PurgeRefsModalDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Purge Unused References";
      this.Load += new System.EventHandler(this.FormLoaded);
      this.groupBox2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}

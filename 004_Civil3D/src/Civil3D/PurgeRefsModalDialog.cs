using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalnoLio.Acad;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Entity = Autodesk.Civil.DatabaseServices.Entity;
using Surface = Autodesk.Civil.DatabaseServices.Surface;


namespace DalnoLio.Civil3D
{
  /// <summary>
  /// Modal dialog box to purge unused data references from current drawing.
  /// </summary>
  /// <remarks>Data references will be found for Alignments, Corridors, Pipe Networks,
  /// Pressure networks, Profiles, Sample line groups, Surfaces,
  /// View frame groups and Xrefs.
  /// </remarks>
  internal partial class PurgeRefsModalDialog : Form
  {
    #region Class Constructors
    /// <summary>
    /// Dialog constructor - opens dialog
    /// </summary>
    ///
    public PurgeRefsModalDialog(string helpKey)
    {
      InitializeComponent();

      HelpKey = helpKey;

      // use local image list and images
      ImageList imgList = new ImageListManager().DOTImageList;
      // Each source image is drawn 6 px from the left on a 22x16 canvas. A 16x16 icon thus gets a
      // 6 px blank strip on its left.
      Point imgOffset = new Point(6, 0);
      Size imgSize = new Size(22, 16);

      tvRefs.ImageList = new ImageList();
      // set image sizing
      tvRefs.ImageList.ImageSize = imgSize;

      // add images from local list to tvRefs image list, in the order received.
      // Node must use valid image key to have an image displayed!
      foreach (string imgKey in imgList.Images.Keys)
      {
        // Images keep their source keys. The keys given to SetNodeImage below must be among them,
        // or the node shows no image.
        Bitmap imgOldSize = new Bitmap(imgSize.Width, imgSize.Height);
        Graphics graphics = Graphics.FromImage(imgOldSize);
        graphics.DrawImage(imgList.Images[imgKey], imgOffset);
        graphics.Dispose();
        tvRefs.ImageList.Images.Add(imgKey, imgOldSize);
      }

      btnCancel.DialogResult = DialogResult.Cancel;

      // The category nodes come from the designer tree, found by name each time they are used. A
      // missing name gives null here.
      SetNodeImage(DRefNode, "DRef16");
      SetNodeImage(SurfNode, "DRef_Surf16");
      SetNodeImage(AliNode, "DRef_Ali16");
      SetNodeImage(ProfNode, "DRef_Prof16");
      SetNodeImage(SlgNode, "DRef_SLG16");
      SetNodeImage(PnNode, "DRef_PipeNet16");
      SetNodeImage(PressNode, "DRef_PressNet16");
      SetNodeImage(CrdrNode, "DRef_Crdr16");
      SetNodeImage(VfgNode, "DRef_VFG16");
      SetNodeImage(XRefNode, "Attach16");

      PopulateTree();
    }
    #endregion  // Class Constructors


    #region Class Properties
    private TreeNode DRefNode
    {
      get { return tvRefs.Nodes["DRefs"]; }
    }

    private TreeNode SurfNode
    {
      get { return DRefNode.Nodes["Surfaces"]; }
    }

    private TreeNode AliNode
    {
      get { return DRefNode.Nodes["Alignments"]; }
    }

    private TreeNode ProfNode
    {
      get { return DRefNode.Nodes["Profiles"]; }
    }

    private TreeNode SlgNode
    {
      get { return DRefNode.Nodes["SampleLineGroups"]; }
    }

    private TreeNode PnNode
    {
      get { return DRefNode.Nodes["PipeNetworks"]; }
    }

    private TreeNode PressNode
    {
      get { return DRefNode.Nodes["PressureNetworks"]; }
    }

    private TreeNode CrdrNode
    {
      get { return DRefNode.Nodes["Corridors"]; }
    }

    private TreeNode VfgNode
    {
      get { return DRefNode.Nodes["ViewFrameGroups"]; }
    }

    private TreeNode XRefNode
    {
      get { return tvRefs.Nodes["XRefs"]; }
    }

    private string HelpKey { get; set; }

    /// <summary>
    /// CurrentOid is the entity highlighted for the selected node. LastOid holds the previous one
    /// until AfterSelectionChanged unhighlights it.
    /// </summary>
    ObjectId CurrentOid;
    ObjectId LastOid;
    /// <summary>
    /// Right edge of the widest visible node, rebuilt on each expand or collapse.
    /// </summary>
    int MaxRight;
    #endregion  // Class Properties


    #region Class Methods
    /// <summary>
    /// Populate dialog tree with results from search for existing reference data.
    /// </summary>
    void PopulateTree()
    {
      Database db = Application.DocumentManager.MdiActiveDocument.Database;

      // Add references to tree - retrieve list of data in drawing
      List<ObjectId> drefIds = Common.GetReferences();

      using (Transaction tr = db.TransactionManager.StartTransaction())
      {
        foreach (ObjectId id in drefIds)
        {
          DBObject obj = tr.GetObject(id, OpenMode.ForRead);
          TreeNode node;

          // Objects are sorted into categories by runtime type. Corridor nodes get no path
          // tooltip.
          if (obj is Surface)
          {
            Surface sfc = obj as Surface;
            node = new TreeNode(sfc.Name);
            node.Tag = sfc.ObjectId;
            node.ToolTipText = "Path:  " + sfc.SourceFilePath;
            SurfNode.Nodes.Add(node);
          }
          else if (obj is Alignment)
          {
            Alignment ali = obj as Alignment;
            node = new TreeNode(ali.Name);
            node.Tag = ali.ObjectId;
            node.ToolTipText = "Path:  " + ali.SourceFilePath;
            AliNode.Nodes.Add(node);
          }
          else if (obj is Profile)
          {
            Profile prof = obj as Profile;
            node = new TreeNode(prof.Name);
            node.Tag = prof.ObjectId;
            node.ToolTipText = "Path:  " + prof.SourceFilePath;
            ProfNode.Nodes.Add(node);
          }
          else if (obj is SampleLineGroup)
          {
            SampleLineGroup slg = obj as SampleLineGroup;
            node = new TreeNode(slg.Name);
            node.Tag = slg.ObjectId;
            node.ToolTipText = "Path:  " + slg.SourceFilePath;
            SlgNode.Nodes.Add(node);
          }
          else if (obj is Network)
          {
            Network pn = obj as Network;
            node = new TreeNode(pn.Name);
            node.Tag = pn.ObjectId;
            node.ToolTipText = "Path:  " + pn.SourceFilePath;
            PnNode.Nodes.Add(node);
          }
          else if (obj is PressureNetwork)
          {
            PressureNetwork pn = obj as PressureNetwork;
            node = new TreeNode(pn.Name);
            node.Tag = pn.ObjectId;
            node.ToolTipText = "Path:  " + pn.SourceFilePath;
            PressNode.Nodes.Add(node);
          }
          else if (obj is Corridor)
          {
            Corridor crdr = obj as Corridor;
            node = new TreeNode(crdr.Name);
            node.Tag = crdr.ObjectId;
            CrdrNode.Nodes.Add(node);
          }
          else if (obj is ViewFrameGroup)
          {
            ViewFrameGroup vfg = obj as ViewFrameGroup;
            node = new TreeNode(vfg.Name);
            node.Tag = vfg.ObjectId;
            node.ToolTipText = "Path:  " + vfg.SourceFilePath;
            VfgNode.Nodes.Add(node);
          }
          else                  // Xref
          {
            // Anything not matched above is taken as an xref. Objects that are not block table
            // records are left out of the tree.
            BlockTableRecord btr = obj as BlockTableRecord;
            if (btr == null) continue;

            node = new TreeNode(btr.Name);
            node.Tag = btr.ObjectId;
            node.ToolTipText = "Path:  " + btr.PathName;
            XRefNode.Nodes.Add(node);
          }
        }

        tr.Commit();
      }

      // Sort nodes alphabetically
      DRefNode.TreeView.TreeViewNodeSorter = new Sorter();
    }

    /// <summary>
    /// Clear all tree nodes
    /// </summary>
    void ClearTree()
    {
      // Category checks are cleared together with their children, so no check carries into the
      // rebuilt tree. These programmatic changes arrive with Action Unknown and do not cascade.
      SurfNode.Nodes.Clear();
      SurfNode.Checked = false;
      AliNode.Nodes.Clear();
      AliNode.Checked = false;
      ProfNode.Nodes.Clear();
      ProfNode.Checked = false;
      SlgNode.Nodes.Clear();
      SlgNode.Checked = false;
      PnNode.Nodes.Clear();
      PnNode.Checked = false;
      PressNode.Nodes.Clear();
      PressNode.Checked = false;
      CrdrNode.Nodes.Clear();
      CrdrNode.Checked = false;
      VfgNode.Nodes.Clear();
      VfgNode.Checked = false;
      XRefNode.Nodes.Clear();
      XRefNode.Checked = false;
      DRefNode.Checked = false;
    }

    /// <summary>
    /// Shortcut to setting tvRefs TreeNode's three image properties
    /// </summary>
    /// <param name="node">TreeNode</param>
    /// <param name="imgKey">Image key used for assignment</param>
    void SetNodeImage(TreeNode node, string imgKey)
    {
      node.ImageKey = imgKey;
      node.SelectedImageKey = imgKey;
      node.StateImageKey = imgKey;
    }
    #endregion // Class Methods


    #region Event Handlers
    /// <summary>
    /// Open helpwindow
    /// </summary>
    private void BtnHelp_Click(object sender, EventArgs e)
    {
      Common.GetHelpResources(
        HelpKey,
        true,                                       // show intranet-based helpfile
        @"https://kb.example/Content/Default.htm"
      );
    }

    /// <summary>
    /// Checks/Unchecks all child nodes checked or unchecks all parents
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Node_AfterCheck(object sender, TreeViewEventArgs e)
    {
      // Checks set from code, including those made below, raise this event with Action Unknown.
      // Skipping them stops the cascades from re-entering this handler.
      if (e.Action != TreeViewAction.Unknown)
      {
        // For uncheck event, clear checks on parent nodes
        if (!e.Node.Checked) UnCheckAllParentNodes(e.Node);

        // Check/uncheck all children to match parent
        if (e.Node.Nodes.Count > 0) CheckAllChildNodes(e.Node, e.Node.Checked);
      }
    }

    /// <summary>
    /// Sets checked node's children to similar state or vice versa.
    /// </summary>
    /// <param name="treeNode">Node to check</param>
    /// <param name="nodeChecked">State to check for</param>
    void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
    {
      foreach (TreeNode node in treeNode.Nodes)
      {
        node.Checked = nodeChecked;
        if (node.Nodes.Count > 0)
        {
          this.CheckAllChildNodes(node, nodeChecked);
        }
      }
    }

    /// <summary>
    /// Sets all nodes from node up to 'uncheck' check status (DRef root up to Xrefs root).
    /// </summary>
    /// <param name="treeNode">Node to work with</param>
    void UnCheckAllParentNodes(TreeNode treeNode)
    {
      TreeNode parentNode = treeNode.Parent;
      if (parentNode != null)
      {
        parentNode.Checked = false;
        this.UnCheckAllParentNodes(parentNode);
      }
    }

    /// <summary>
    /// Runs Purge command to remove any selected data references.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void BtnClick_Purge(object sender, EventArgs e)
    {
      // Only leaf nodes are collected: items under each DRef category and items under XRefs. Root
      // and category checks purge nothing by themselves.
      List<TreeNode> checkedNodes = new List<TreeNode>();

      foreach (TreeNode node in DRefNode.Nodes)
      {
        foreach (TreeNode n in node.Nodes)
        {
          if (n.Checked)
            checkedNodes.Add(n);
        }
      }

      foreach (TreeNode node in XRefNode.Nodes)
      {
        if (node.Checked)
          checkedNodes.Add(node);
      }

      // The count shown is the number of checked leaves, not the number that will erase without
      // error.
      if (Common.WinMessageBox(
          "Purge Unused References",
          checkedNodes.Count.ToString() +
            " entities will be erased from this drawing." +
            "\nAre you sure you want to proceed?",
          @"OKCancel",
          "Warning") == "OK"
        )
      {
        PurgeEntities(checkedNodes);
      }
    }

    /// <summary>
    /// Performs the actual purge of references from drawing.
    /// </summary>
    /// <param name="checkedNodes">List of nodes with checks on them.</param>
    void PurgeEntities(List<TreeNode> checkedNodes)
    {
      // the selected object may be erased: unhighlight it now, as the refreshed tree selects anew
      Doc_Support.UnHighlightEntity(CurrentOid);
      // Cleared so later handlers do not highlight or zoom to an id that may now be erased.
      CurrentOid = ObjectId.Null;

      Database db = Application.DocumentManager.MdiActiveDocument.Database;
      using (Transaction tr = db.TransactionManager.StartTransaction())
      {
        foreach (TreeNode node in checkedNodes)
        {

          // Data references are erased. Nodes under XRefs are detached instead.
          if (node.Parent != XRefNode)   // DataReference
          {
            // A failure to open or erase one object is swallowed, so the remaining nodes are still
            // processed.
            try
            {
              Entity obj = tr.GetObject((ObjectId)node.Tag, OpenMode.ForWrite) as Entity;
              obj.Erase();
            }
            catch { }
          }
          else                            // Xref
          {
            db.DetachXref((ObjectId)node.Tag);
          }
        }

        tr.Commit();
      }

      // Refresh data shown in dialog
      ClearTree();
      PopulateTree();
      Views_Support.UpdateScreen();
    }

    /// <summary>
    /// Handles adjustment to width of form when treeview nodes expand/collapse.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void TreeViewAfterExpand(object sender, TreeViewEventArgs e)
    {
      this.SuspendLayout();

      MaxRight = 0;
      foreach (TreeNode node in tvRefs.Nodes)
      {
        GetMaxWidth(node);
      }

      // Width is the widest visible node plus a 50 px margin and a scroll bar, never below the
      // minimum. For example, a right edge of 300 with a 17 px scroll bar gives 367. Height is
      // capped at 900.
      int w = Math.Max(MinimumSize.Width, MaxRight + 50 + SystemInformation.VerticalScrollBarWidth);
      this.MaximumSize = new Size(w, 900);
      this.Size = new Size(w, this.Height);

      this.ResumeLayout();
    }

    void GetMaxWidth(TreeNode treeNode)
    {
      foreach (TreeNode node in treeNode.Nodes)
      {
        MaxRight = Math.Max(MaxRight, node.Bounds.Right);
        // Only expanded nodes are descended into, since collapsed children are not shown.
        if (node.IsExpanded) GetMaxWidth(node);
      }
    }

    /// <summary>
    /// Don't allow check on grayed-out nodes.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Node_BeforeCheck(object sender, TreeViewCancelEventArgs e)
    {
      if (e.Node.ForeColor == Color.Gray)
        e.Cancel = true;
    }

    /// <summary>
    /// Unhighlight last selected item and highlight current selection.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void AfterSelectionChanged(object sender, TreeViewEventArgs e)
    {
      // LastOid was set from CurrentOid in BeforeSelectionChanged.
      if (!LastOid.IsNull)
      {
        Doc_Support.UnHighlightEntity(LastOid);
        Views_Support.UpdateScreen();
      }

      // Root and category nodes carry no Tag, and xrefs are never highlighted. For these,
      // CurrentOid keeps its previous value.
      if (tvRefs.SelectedNode.Tag != null && tvRefs.SelectedNode.Parent != XRefNode)
      {
        CurrentOid = (ObjectId)tvRefs.SelectedNode.Tag;
        // Highlighting happens only with zoom on. Turning zoom on later is handled in
        // ChkChng_ZoomTo.
        if (!CurrentOid.IsNull && chkBx_ZoomTo.Checked)
        {
          Doc_Support.HighlightEntity(CurrentOid);
          Views_Support.CenterViewToEntity(CurrentOid, true);
        }
      }
    }

    /// <summary>
    /// Get rid of any extra highlighting of entities when changing current item.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void BeforeSelectionChanged(object sender, TreeViewCancelEventArgs e)
    {
      // Captured before the selection moves, so the old entity can be unhighlighted afterwards.
      LastOid = CurrentOid;
    }

    /// <summary>
    /// Handle zoom to selection on check/uncheck - don't unhighlight last selection.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void ChkChng_ZoomTo(object sender, EventArgs e)
    {
      if (!chkBx_ZoomTo.Checked)
      {
        // unhighlight any highlighted objects
        if (!LastOid.IsNull)
        {
          Doc_Support.UnHighlightEntity(LastOid);
        }
        if (!CurrentOid.IsNull)
        {
          Doc_Support.UnHighlightEntity(CurrentOid);
        }
        Views_Support.UpdateScreen();
      }
      else if (tvRefs.SelectedNode != null && tvRefs.SelectedNode.Tag != null && !CurrentOid.IsNull)
      {
        Doc_Support.HighlightEntity(CurrentOid);
        Views_Support.CenterViewToEntity(CurrentOid, true);
      }
    }

    /// <summary>
    /// Expand data reference and xref nodes.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void FormLoaded(object sender, System.EventArgs e)
    {
      DRefNode.Expand();
      XRefNode.Expand();
    }
    #endregion // Event Handlers
  } // class PurgeRefsModalDialog

  /// <summary>
  /// Local class to sort TreeNodes
  /// </summary>
  class Sorter : System.Collections.IComparer
  {
    /// <summary>
    /// Nodes below the root level are ordered by text. Any pair with a root node keeps its
    /// insertion order, so DRefs and XRefs are not reordered.
    /// </summary>
    public int Compare(object x, object y)
    {
      TreeNode tx = x as TreeNode;
      TreeNode ty = y as TreeNode;

      if ((tx.Nodes == null && ty.Nodes == null)
          ||
          (tx.Level != 0 && ty.Level != 0)
        )
        return string.Compare(tx.Text, ty.Text);
      else
        return (tx.Index - ty.Index);
    }
  }
} // namespace DalnoLio.Civil3D

using System;
using System.Windows.Forms;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

namespace DalnoLio.Civil3D
{
    // builds a new parts list from a source one: its pipe and structure families and sizes, in the order given here
    internal partial class PartsListOrganizerModalDialog : Form
    {
        private string HelpKey { get; set; }

        // the node last selected in either tree
        private TreeNode current;

        // ctor
        public PartsListOrganizerModalDialog(string helpKey)
        {
            // this call is required by designer
            InitializeComponent();

            HelpKey = helpKey;
            // Setting SelectedIndex raises SelectedIndexChanged, which fills both trees. With no
            // parts lists, the trees stay empty and OK does nothing.
            cmbBxPartsList.Items.AddRange(Networks_Support.GetPartsListsNames().ToArray());
            if (cmbBxPartsList.Items.Count > 0)
                cmbBxPartsList.SelectedIndex = 0;
        }

        // the families (with their sizes) of the chosen parts list
        private void CmbBxPartsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillTree(trVwPipes, DomainType.Pipe);
            FillTree(trVwStructures, DomainType.Structure);
            // Clear dropped the old nodes, so the old selection must not be kept.
            current = null;
        }

        private void FillTree(TreeView tree, DomainType domain)
        {
            tree.Nodes.Clear();
            foreach (string family in Networks_Support.GetPartFamilyNames(cmbBxPartsList.Text, domain))
            {
                TreeNode familyNode = tree.Nodes.Add(family);
                foreach (string size in Networks_Support.GetPartSizeNames(cmbBxPartsList.Text, family))
                    familyNode.Nodes.Add(size);
            }
        }

        private void TrVw_AfterSelect(object sender, TreeViewEventArgs e)
        {
            current = e.Node;
        }

        // moves the selected family or size among its own by the step
        private void MoveCurrent(int step)
        {
            if (current == null)
                return;

            // Families sit at the tree root and sizes under their family, so a move never crosses
            // levels.
            TreeNodeCollection siblings = current.Parent != null ? current.Parent.Nodes : current.TreeView.Nodes;
            int index = current.Index + step;
            // Moving past either end is ignored, for example moving the first node up.
            if (index < 0 || index >= siblings.Count)
                return;

            TreeNode node = current;
            // The tree is read before Remove, since a removed node no longer belongs to a tree.
            TreeView tree = node.TreeView;
            siblings.Remove(node);
            siblings.Insert(index, node);
            tree.SelectedNode = node;
            current = node;
        }

        private void BtnClick_Up(object sender, EventArgs e)
        {
            MoveCurrent(-1);
        }

        private void BtnClick_Down(object sender, EventArgs e)
        {
            MoveCurrent(1);
        }

        private void BtnClick_Remove(object sender, EventArgs e)
        {
            if (current == null)
                return;

            // Removing a family also removes its sizes.
            current.Remove();
            current = null;
        }

        // builds the new parts list
        private void BtnOK_Click(object sender, EventArgs e)
        {
            // A blank name or no source list leaves the dialog open.
            if (txtBxName.Text.Trim().Length == 0 || cmbBxPartsList.SelectedIndex < 0)
                return;

            // Counts families plus sizes. For example, 2 families with 3 and 1 sizes give 2+3+1 =
            // 6.
            int nodeCount = 0;
            foreach (TreeNode node in trVwPipes.Nodes)
                nodeCount += 1 + node.Nodes.Count;
            foreach (TreeNode node in trVwStructures.Nodes)
                nodeCount += 1 + node.Nodes.Count;

            Networks_Support.CreatedOrganizedPartsList(txtBxName.Text.Trim(), CivilApplication.ActiveDocument.Styles.PartsListSet[cmbBxPartsList.Text],
                trVwPipes.Nodes, trVwStructures.Nodes, nodeCount);

            // Setting DialogResult closes the modal form.
            DialogResult = DialogResult.OK;
        }

        // button click event for Dialog help button
        private void BtnClick_Help(object sender, EventArgs e)
        {
            Common.GetHelpResources(HelpKey);
        }
    }
}

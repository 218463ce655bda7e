using System;
using System.IO;
using System.Windows.Forms;

namespace TS2017_Raildriver_And_Joystick_Interface
{
    /// <summary>
    /// Lets the user choose a folder in the tree below path. selectedDirectory is the chosen folder
    /// without a trailing separator, and stays empty when nothing is chosen.
    /// </summary>
    internal partial class frmGetDirectory : Form
    {
        internal frmGetDirectory()
        {
            InitializeComponent();
        }

        internal string path;
        internal string selectedDirectory = string.Empty;

        private void frmGetDirectory_Load(object sender, EventArgs e)
        {
            string root = path.TrimEnd('\\', '/');
            if (!Directory.Exists(root))
            {
                MessageBox.Show("The folder\r\n" + path + "\r\ndoes not exist", "Folder Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                DialogResult = DialogResult.Cancel;
                return;
            }
            TreeNode node = AddNode(tvwFolders.Nodes, root, root);
            node.Expand();
            tvwFolders.SelectedNode = node;
        }

        /// <summary>
        /// Sub folders are listed when a folder is expanded; a placeholder child shows the plus sign
        /// until then.
        /// </summary>
        private TreeNode AddNode(TreeNodeCollection nodes, string folder, string text)
        {
            TreeNode node = nodes.Add(text);
            node.Tag = folder;
            if (Directory.GetDirectories(folder).Length > 0)
            {
                node.Nodes.Add(string.Empty);
            }
            return node;
        }

        private void tvwFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag == null)
            {
                e.Node.Nodes.Clear();
                string[] folders = Directory.GetDirectories((string)e.Node.Tag);
                Array.Sort(folders, StringComparer.OrdinalIgnoreCase);
                foreach (string folder in folders)
                {
                    AddNode(e.Node.Nodes, folder, Path.GetFileName(folder));
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (tvwFolders.SelectedNode != null)
            {
                selectedDirectory = ((string)tvwFolders.SelectedNode.Tag).TrimEnd('\\', '/');
            }
        }
    }
}

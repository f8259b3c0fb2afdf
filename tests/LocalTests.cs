/*
 * Tests the local pane on real folders under Ui.Home: creating and renaming a folder from the
 * tree, deleting a file, the three checksum commands, and opening a folder by double-clicking its
 * row. Local walks the tree to a folder by path, edits a node label, reads the grid's first column
 * and selects rows by it. Handlers are called through Ui.Invoke as their menu items would call
 * them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Starksoft.FreeFTP;
using Xunit;

namespace FreeFTP.Tests
{
    public class LocalTests
    {
        [Fact]
        public void TreeNewFolderIsRenamedInPlaceOnDisk()
        {
            string dir = Local.NewDir();
            MainForm f = Ui.Show();
            Local.Open(f, dir);

            Ui.Invoke(f, "tsmiLocalTreeNew_Click");

            // The new folder is made on disk at once, before any name is typed.
            Assert.True(Directory.Exists(Path.Combine(dir, "New Folder")));
            TreeNode node = Local.Edit(f, "Reports");
            Assert.True(Directory.Exists(Path.Combine(dir, "Reports")));
            Assert.False(Directory.Exists(Path.Combine(dir, "New Folder")));
            // The tree keys each node by its full path, so the rename must update Name too.
            Assert.Equal(Path.Combine(dir, "Reports"), node.Name);
            Assert.Contains("Reports", Local.Names(f));
        }

        [Fact]
        public void EmptyNameLeavesNewFolderAsItWas()
        {
            string dir = Local.NewDir();
            MainForm f = Ui.Show();
            Local.Open(f, dir);
            Ui.Invoke(f, "tsmiLocalTreeNew_Click");

            // A blank name is refused with a box, and the folder and its label stay as they were.
            TreeNode node = Local.Edit(f, " ");

            Assert.Equal("New Folder", node.Text);
            Assert.True(Directory.Exists(Path.Combine(dir, "New Folder")));
            Assert.Contains(Ui.Boxes, b => b.Contains("The name is empty."));
        }

        [Fact]
        public void DeleteRemovesSelectedFile()
        {
            string dir = Local.NewDir();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "b");
            MainForm f = Ui.Show();
            // This is set after Ui.Show, which resets Answer to OK, so the delete's box is
            // answered Yes.
            Ui.Answer = DialogResult.Yes;
            Local.Open(f, dir);
            Local.Select(f, "a.txt");

            Ui.Invoke(f, "tsmiLocalGridViewDelete_Click");

            Assert.False(File.Exists(Path.Combine(dir, "a.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "b.txt")));
            Assert.Equal(new[] { "b.txt" }, Local.Names(f));
        }

        [Fact]
        public void ChecksumsOfKnownContentAreTheKnownValues()
        {
            string dir = Local.NewDir();
            // Fixed content gives fixed digests, so each handler's line can be matched exactly.
            File.WriteAllText(Path.Combine(dir, "check.txt"), "123456789");
            MainForm f = Ui.Show();
            Local.Open(f, dir);
            Local.Select(f, "check.txt");

            Ui.Invoke(f, "tsmiLocalGridViewIntegrityMd5_Click");
            Ui.Invoke(f, "tsmiLocalGridViewIntegrityCrc32_Click");
            Ui.Invoke(f, "tsmiLocalGridViewIntegritySha1_Click");

            string dialog = Ui.Field<RichTextBox>(f, "rtbDialog").Text;
            Assert.Contains("check.txt MD5: 25f9e794323b453885f5181f1b624d0b", dialog);
            Assert.Contains("check.txt CRC32: cbf43926", dialog);
            Assert.Contains("check.txt SHA1: f7c3bc1d808e04732adf679965ccc34ca7ae3441", dialog);
        }

        [Fact]
        public void DoubleClickOnFolderRowListsThatFolder()
        {
            string dir = Local.NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "sub", "inner.txt"), "x");
            MainForm f = Ui.Show();
            Local.Open(f, dir);
            int row = Array.IndexOf(Local.Names(f), "sub");

            // Column 0, the folder's row, and a left-button double click at (0,0).
            Ui.Invoke(f, "gvLocal_CellMouseDoubleClick", new DataGridViewCellMouseEventArgs(0, row, 0, 0,
                new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));

            Assert.Equal(new[] { "inner.txt" }, Local.Names(f));
            // The tree follows the grid, selecting the node keyed by the folder's full path.
            Assert.Equal(Path.Combine(dir, "sub"), Ui.Field<TreeView>(f, "tvLocal").SelectedNode.Name);
        }
    }

    /// <summary>The local tree and grid as the tests walk, read and pick them.</summary>
    static class Local
    {
        public static string NewDir()
        {
            // A GUID name keeps each test's folder apart inside the temporary home.
            return Directory.CreateDirectory(Path.Combine(Ui.Home, Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>Clicks down the local tree from the drive's node to dir.</summary>
        public static void Open(MainForm f, string dir)
        {
            TreeView tree = Ui.Field<TreeView>(f, "tvLocal");
            // The root node is keyed by the path root, e.g. "/"; the walk then matches each
            // further part by label, e.g. /tmp/x as tmp, then x.
            TreeNode node = tree.Nodes.Find(Path.GetPathRoot(dir), false)[0];
            tree.SelectedNode = node;
            foreach (string part in dir.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
            {
                node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == part);
                // Selecting each node must fill in its children, since the next Single looks among
                // them and throws if the part is not there.
                tree.SelectedNode = node;
            }
        }

        /// <summary>Types name into the label edit the tree has open and ends it with Enter.</summary>
        public static TreeNode Edit(MainForm f, string name)
        {
            TreeView tree = Ui.Field<TreeView>(f, "tvLocal");
            // The label edit shows as a visible TextBox among the tree's child controls.
            TextBox box = tree.Controls.OfType<TextBox>().Single(b => b.Visible);
            box.Text = name;
            // The edited node is a child of the selected folder; EndEdit(false) commits the typed
            // name instead of cancelling it.
            TreeNode node = tree.SelectedNode.Nodes.Cast<TreeNode>().Single(n => n.IsEditing);
            node.EndEdit(false);
            return node;
        }

        public static string[] Names(MainForm f)
        {
            return Ui.Field<DataGridView>(f, "gvLocal").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
        }

        public static void Select(MainForm f, params string[] names)
        {
            DataGridView grid = Ui.Field<DataGridView>(f, "gvLocal");
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Rows whose first cell is not named are left unselected.
                row.Selected = names.Contains((string)row.Cells[0].Value);
            }
        }
    }
}

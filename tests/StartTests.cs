/*
 * Shows the form with one profile and checks what startup fills in. The profile combo lists that
 * profile and no message box opens. The local tree selects and expands the drive root of the temp
 * path, with the same folders in the tree and the same entries in the grid as on disk. The version
 * check runs after the form is shown, so its message is polled for in the dialog text box.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Starksoft.FreeFTP;
using Xunit;

namespace FreeFTP.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsProfilesSystemDriveAndVersionCheck()
        {
            MainForm f = Ui.Show(s => s.Profiles.Add(new Profile { Name = "Home site", Host = "127.0.0.1", Port = "21" }));

            Assert.Equal(new object[] { "Home site" }, Ui.Field<ToolStripComboBox>(f, "tscbProfiles").Items.Cast<object>());
            Assert.Empty(Ui.Boxes);

            DirectoryInfo root = new DirectoryInfo(Path.GetPathRoot(Path.GetTempPath()));
            TreeNode node = Ui.Field<TreeView>(f, "tvLocal").SelectedNode;
            Assert.Equal(root.FullName, node.Name);
            Assert.True(node.IsExpanded);
            // Both sides are sorted, so only the set of names counts, not the order the form lists
            // them in.
            Assert.Equal(root.GetDirectories().Select(d => d.Name).OrderBy(n => n), node.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));
            DataGridView grid = Ui.Field<DataGridView>(f, "gvLocal");
            Assert.Equal(root.GetFileSystemInfos().Select(i => i.Name).OrderBy(n => n), grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).OrderBy(n => n));

            RichTextBox dialog = Ui.Field<RichTextBox>(f, "rtbDialog");
            // The check is expected to end with this failure message.
            Ui.PumpUntil(() => dialog.Text.Contains("Unable to check for new version"), "the version check's outcome");
        }
    }
}

/*
 * Drives MainForm's remote pane against local FtpServer instances, using the toolbar fields and
 * click handlers a user would use. Connecting must fill the remote tree and grid and open the
 * profile's local folder. A wrong password, two connections switched through their tree roots and
 * closed in turn, creating, renaming and deleting, and a TLS server are each checked by reading
 * form fields through Ui.Field. Ui.Input and Ui.Answer supply the replies to name prompts and
 * message boxes, and Ui.Boxes holds the boxes that were shown. The Remote helper reads and selects
 * grid rows by their first cell and decides when the pane is idle.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Starksoft.FreeFTP;
using Starksoft.Net.Ftp;
using Xunit;

namespace FreeFTP.Tests
{
    public class RemoteTests
    {
        [Fact]
        public void ConnectListsRootFoldersInTreeAndItemsInGrid()
        {
            using (FtpServer server = new FtpServer())
            {
                Directory.CreateDirectory(Path.Combine(server.Root, "docs"));
                File.WriteAllText(Path.Combine(server.Root, "a.txt"), "hello");
                string local = Local.NewDir();
                File.WriteAllText(Path.Combine(local, "here.txt"), "x");
                // Giving the profile a local directory makes connecting also open that folder in
                // the local pane.
                MainForm f = Ui.Show(s => { Profile p = server.Profile(); p.LocalDirectory = local; s.Profiles.Add(p); });

                Ui.Connect(f, server);

                // One connection gives exactly one root node; its children list folders only, so
                // a.txt is absent from the tree.
                TreeNode root = Ui.Field<TreeView>(f, "tvRemote").Nodes.Cast<TreeNode>().Single();
                Assert.Equal(new[] { "docs" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // The grid lists folders before files.
                Assert.Equal(new[] { "docs", "a.txt" }, Remote.Names(f));
                Assert.Equal("Connected", Ui.Field<ToolStripStatusLabel>(f, "tslStatus").Text);
                // the profile's local folder is opened in the local pane
                Assert.Equal(local, Ui.Field<TreeView>(f, "tvLocal").SelectedNode.Name);
                Assert.Equal(new[] { "here.txt" }, Local.Names(f));

                // a folder the server refuses to enter (here: not logged in after REIN) empties the grid and says why
                Ui.Field<FtpClient>(f, "_ftp").Quote("REIN");
                Ui.Field<TreeView>(f, "tvRemote").SelectedNode = root.Nodes[0];
                Ui.PumpUntil(() => Remote.Idle(f), "the refused folder");
                // A null DataSource means the grid was emptied, not left showing the old listing.
                Assert.Null(Ui.Field<DataGridView>(f, "gvRemote").DataSource);
                Assert.Contains("Failed to change directory.  Log in with USER and PASS first.", Ui.Field<RichTextBox>(f, "rtbDialog").Text);
            }
        }

        [Fact]
        public void WrongPasswordShowsLoginError()
        {
            using (FtpServer server = new FtpServer())
            {
                MainForm f = Ui.Show(s => s.Profiles.Add(server.Profile()));
                Ui.Field<ToolStripComboBox>(f, "tscbProfiles").Text = server.Name;
                Ui.Field<ToolStripTextBox>(f, "tstbUserName").Text = server.User;
                Ui.Field<ToolStripTextBox>(f, "tstbPassword").Text = "wrong";

                Ui.Invoke(f, "tsbtnConnect_Click");

                // Polls because the login fails only after the handler has returned.
                Ui.PumpUntil(() => Ui.Field<ToolStripStatusLabel>(f, "tslStatus").Text == "Login Error", "Login Error");
                Assert.Empty(Ui.Field<TreeView>(f, "tvRemote").Nodes);
                Assert.Contains("A login error occured.", Ui.Field<RichTextBox>(f, "rtbDialog").Text);
            }
        }

        [Fact]
        public void TwoServersSwitchByRootAndCloseHandsOver()
        {
            using (FtpServer one = new FtpServer())
            using (FtpServer two = new FtpServer())
            {
                File.WriteAllText(Path.Combine(one.Root, "one.txt"), "1");
                File.WriteAllText(Path.Combine(two.Root, "two.txt"), "2");
                MainForm f = Ui.Show(s => { s.Profiles.Add(one.Profile()); s.Profiles.Add(two.Profile()); });
                TreeView tree = Ui.Field<TreeView>(f, "tvRemote");
                Ui.Connect(f, one);
                Ui.Connect(f, two);
                // After the second connection, the grid shows the second server.
                Remote.WaitFor(f, "two.txt");

                // Selecting the first root must make its client the active one and reload its
                // listing.
                tree.SelectedNode = tree.Nodes[0];

                Remote.WaitFor(f, "one.txt");
                // The active client is the one stored in the root node's FtpContext tag.
                Assert.Same(((FtpContext)tree.Nodes[0].Tag).Ftp, Ui.Field<FtpClient>(f, "_ftp"));

                // Closing the active connection hands the form over to the remaining one and
                // reloads its listing.
                Ui.Invoke(f, "tsmiRemoteTreeClose_Click");

                Assert.Equal(new[] { two.Name }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Remote.WaitFor(f, "two.txt");
                Assert.Same(((FtpContext)tree.Nodes[0].Tag).Ftp, Ui.Field<FtpClient>(f, "_ftp"));

                // Closing the last connection leaves no root nodes, an emptied grid and a
                // Disconnected status.
                Ui.Invoke(f, "tsmiRemoteTreeClose_Click");

                Assert.Empty(tree.Nodes);
                Assert.Null(Ui.Field<DataGridView>(f, "gvRemote").DataSource);
                Assert.Equal("Disconnected", Ui.Field<ToolStripStatusLabel>(f, "tslStatus").Text);
            }
        }

        [Fact]
        public void NewDirectoryRenameAndDeleteChangeTheServer()
        {
            using (FtpServer server = new FtpServer())
            {
                File.WriteAllText(Path.Combine(server.Root, "a.txt"), "hello");
                MainForm f = Ui.Show(s => s.Profiles.Add(server.Profile()));
                Ui.Connect(f, server);

                // Ui.Input answers the name prompt that the new-folder command shows.
                Ui.Input = "made";
                Ui.Invoke(f, "tsmiRemoteGridViewNew_Click");
                Remote.WaitFor(f, "made");
                Assert.True(Directory.Exists(Path.Combine(server.Root, "made")));

                // Written directly on disk, so the later delete has to remove a folder that is not
                // empty.
                File.WriteAllText(Path.Combine(server.Root, "made", "inside.txt"), "x");
                Remote.Select(f, "a.txt");
                Ui.Input = "b.txt";
                Ui.Invoke(f, "tsmiRemoteGridViewChangeProperties_Click");
                Remote.WaitFor(f, "b.txt");
                Assert.Equal("hello", File.ReadAllText(Path.Combine(server.Root, "b.txt")));
                // The properties box shows the old name and the size of "hello", which is 5 bytes.
                Assert.Contains(Ui.Boxes, b => b.Contains("a.txt") && b.Contains("Size: 5"));

                Ui.Input = null;
                // Yes confirms the delete prompt, and a null Input means no name prompt is
                // expected.
                Ui.Answer = DialogResult.Yes;
                Remote.Select(f, "made", "b.txt");
                Ui.Invoke(f, "tsmiRemoteGridViewDelete_Click");
                Ui.PumpUntil(() => Remote.Idle(f) && Remote.Names(f).Length == 0, "the emptied listing");
                Assert.Empty(Directory.GetFileSystemEntries(server.Root));
            }
        }

        [Fact]
        public void SslProfileReachesTlsServerAfterTheCertificateIsAccepted()
        {
            using (FtpServer server = new FtpServer(tls: true))
            {
                File.WriteAllText(Path.Combine(server.Root, "secure.txt"), "s");
                MainForm f = Ui.Show(s => s.Profiles.Add(server.Profile()));
                // Yes is the reply to the certificate prompt, and without it the TLS connection is
                // not expected to go on.
                Ui.Answer = DialogResult.Yes;

                Ui.Connect(f, server);

                Assert.Equal(new[] { "secure.txt" }, Remote.Names(f));
                Assert.Contains(Ui.Boxes, b => b.StartsWith("Accept SSL Certificate?"));
                Assert.True(Ui.Field<ToolStripStatusLabel>(f, "tslSsl").Visible);
            }
        }
    }

    /// <summary>The remote grid as the tests read and pick it.</summary>
    static class Remote
    {
        /// <summary>
        /// The first cell of each row as a string, in grid order.
        /// </summary>
        public static string[] Names(MainForm f)
        {
            return Ui.Field<DataGridView>(f, "gvRemote").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
        }

        /// <summary>Nothing runs: the toggles are back on and the client is idle.</summary>
        public static bool Idle(MainForm f)
        {
            // Both must hold: the download button is enabled again and the client reports it is
            // not busy.
            return Ui.Field<Button>(f, "btnDownload").Enabled && !Ui.Field<FtpClient>(f, "_ftp").IsBusy;
        }

        public static void WaitFor(MainForm f, string name)
        {
            Ui.PumpUntil(() => Idle(f) && Names(f).Contains(name), name + " in the remote grid");
        }

        public static void Select(MainForm f, params string[] names)
        {
            DataGridView grid = Ui.Field<DataGridView>(f, "gvRemote");
            // Clears first, so rows left out of names end up unselected; names must match a cell
            // exactly.
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows)
            {
                row.Selected = names.Contains((string)row.Cells[0].Value);
            }
        }
    }
}

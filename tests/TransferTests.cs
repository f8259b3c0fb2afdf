/*
 * Runs transfers through MainForm against a local FtpServer, using files of random bytes so that a
 * match can't happen by chance. Folder makes a unique folder under Ui.Home, PickLocal clicks down
 * the local tree to it, Connect shows the form and logs in, and Run clicks a handler and then
 * waits until the work is over. Together they cover downloading a file and a nested folder,
 * resuming and refusing to overwrite, uploading from the grid, the tree and a drag-drop, saving
 * from the editor, and opening a file through xdg-open.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Starksoft.FreeFTP;
using Xunit;

namespace FreeFTP.Tests
{
    public class TransferTests
    {
        /// <summary>
        /// Shared by all the tests, so every file gets its own random content.
        /// </summary>
        static readonly Random Rnd = new Random();

        static byte[] Bytes(int n)
        {
            byte[] b = new byte[n];
            Rnd.NextBytes(b);
            return b;
        }

        static string Folder(string name)
        {
            // A GUID in "N" format adds 32 hex digits with no dashes, so folders from separate
            // runs never collide.
            string dir = Path.Combine(Ui.Home, name + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static void Write(string path, byte[] data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }

        /// <summary>Opens dir in the local tree, folder by folder from its drive, as a user clicks down to it.</summary>
        static void PickLocal(MainForm f, string dir)
        {
            TreeView tree = Ui.Field<TreeView>(f, "tvLocal");
            // Starts at the drive root node, found by its Name, which holds the full path, without
            // searching deeper than the top level.
            string path = Path.GetPathRoot(dir);
            TreeNode node = tree.Nodes.Find(path, false)[0];
            // Each node is selected before its children are searched, so the form has loaded them.
            // For example, /a/b walks /, then /a, then /a/b, each matched by its full path.
            foreach (string part in dir.Substring(path.Length).Split(Path.DirectorySeparatorChar))
            {
                tree.SelectedNode = node;
                path = Path.Combine(path, part);
                node = node.Nodes.Cast<TreeNode>().First(n => n.Name == path);
            }
            tree.SelectedNode = node;
        }

        static MainForm Connect(FtpServer server)
        {
            MainForm f = Ui.Show(s => s.Profiles.Add(server.Profile()));
            Ui.Connect(f, server);
            return f;
        }

        static void Run(MainForm f, string handler, string what, EventArgs e = null)
        {
            Ui.Invoke(f, handler, e);
            // Waits for both the idle pane and the hidden progress bar, since either one alone may
            // show the work as done too early.
            Ui.PumpUntil(() => Remote.Idle(f) && !Ui.Field<ToolStripProgressBar>(f, "barProgress").Visible, what);
        }

        [Fact]
        public void DownloadSelectedFileAndNestedFolder()
        {
            using (FtpServer server = new FtpServer())
            {
                byte[] file = Bytes(300000), deep = Bytes(5000), top = Bytes(20);
                Write(Path.Combine(server.Root, "f.bin"), file);
                Write(Path.Combine(server.Root, "dir", "sub", "deep.bin"), deep);
                Write(Path.Combine(server.Root, "dir", "top.bin"), top);
                string local = Folder("down");
                MainForm f = Connect(server);
                PickLocal(f, local);
                Remote.Select(f, "f.bin", "dir");

                Run(f, "tsmiRemoteGridViewDownload_Click", "the download");

                Assert.Equal(file, File.ReadAllBytes(Path.Combine(local, "f.bin")));
                Assert.Equal(deep, File.ReadAllBytes(Path.Combine(local, "dir", "sub", "deep.bin")));
                Assert.Equal(top, File.ReadAllBytes(Path.Combine(local, "dir", "top.bin")));
                // The local grid is refreshed to show the downloaded folder.
                Assert.Contains("dir", Ui.Field<DataGridView>(f, "gvLocal").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
            }
        }

        [Fact]
        public void ResumeAppendsTheMissingPartAndDoNotOverwriteKeepsTheFile()
        {
            using (FtpServer server = new FtpServer())
            {
                byte[] whole = Bytes(50000);
                Write(Path.Combine(server.Root, "r.bin"), whole);
                File.WriteAllText(Path.Combine(server.Root, "keep.txt"), "server");
                string local = Folder("resume");
                // the partial copy's own bytes differ, so a full download would show
                byte[] partial = new byte[20000];
                Write(Path.Combine(local, "r.bin"), partial);
                File.WriteAllText(Path.Combine(local, "keep.txt"), "local");
                MainForm f = Connect(server);
                PickLocal(f, local);
                ToolStripComboBox mode = Ui.Field<ToolStripComboBox>(f, "tscbRemoteFileMode");

                // The mode at index 3 must resume, so the first 20000 local bytes stay and only
                // the other 30000 server bytes are appended.
                mode.SelectedIndex = 3;
                Remote.Select(f, "r.bin");
                Run(f, "tsmiRemoteGridViewDownload_Click", "the resume");

                Assert.Equal(partial.Concat(whole.Skip(20000)), File.ReadAllBytes(Path.Combine(local, "r.bin")));

                // The mode at index 1 has to leave the existing local file alone and log the
                // download as failed.
                mode.SelectedIndex = 1;
                Remote.Select(f, "keep.txt");
                Run(f, "tsmiRemoteGridViewDownload_Click", "the refused download");

                Assert.Equal("local", File.ReadAllText(Path.Combine(local, "keep.txt")));
                Assert.Contains("keep.txt' download failed", Ui.Field<RichTextBox>(f, "rtbDialog").Text);
            }
        }

        [Fact]
        public void UploadSelectedFilesFolderAndDroppedPaths()
        {
            using (FtpServer server = new FtpServer())
            {
                string local = Folder("up"), dropped = Folder("drop");
                byte[] a = Bytes(70000), b = Bytes(10), deep = Bytes(3000), loose = Bytes(400), inDrop = Bytes(50);
                Write(Path.Combine(local, "a.bin"), a);
                Write(Path.Combine(local, "b.bin"), b);
                Write(Path.Combine(local, "tree", "in", "deep.bin"), deep);
                Write(Path.Combine(dropped, "loose.bin"), loose);
                Write(Path.Combine(dropped, "box", "in.bin"), inDrop);
                MainForm f = Connect(server);
                PickLocal(f, local);
                DataGridView grid = Ui.Field<DataGridView>(f, "gvLocal");
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Only the .bin rows are selected, so the tree folder is left for the tree
                    // upload below.
                    row.Selected = ((string)row.Cells[0].Value).EndsWith(".bin");
                }

                Run(f, "tsmiLocalGridViewUpload_Click", "the upload of the selected files");
                PickLocal(f, Path.Combine(local, "tree"));
                Run(f, "tsmiLocalTreeUpload_Click", "the upload of the folder");
                // A dropped file and a dropped folder, both of which must land in the server root.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { Path.Combine(dropped, "loose.bin"), Path.Combine(dropped, "box") });
                Run(f, "gvRemote_DragDrop", "the upload of the dropped paths",
                    new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

                Assert.Equal(a, File.ReadAllBytes(Path.Combine(server.Root, "a.bin")));
                Assert.Equal(b, File.ReadAllBytes(Path.Combine(server.Root, "b.bin")));
                Assert.Equal(deep, File.ReadAllBytes(Path.Combine(server.Root, "tree", "in", "deep.bin")));
                Assert.Equal(loose, File.ReadAllBytes(Path.Combine(server.Root, "loose.bin")));
                Assert.Equal(inDrop, File.ReadAllBytes(Path.Combine(server.Root, "box", "in.bin")));
                // Folders come first and then files, each group in name order.
                Assert.Equal(new[] { "box", "tree", "a.bin", "b.bin", "loose.bin" }, Remote.Names(f));
            }
        }

        [Fact]
        public void EditChangeAndSaveUpdateTheServerFile()
        {
            using (FtpServer server = new FtpServer())
            {
                string path = Path.Combine(server.Root, "notes.txt");
                File.WriteAllText(path, "first line\nsecond line\n");
                MainForm f = Connect(server);
                RichTextBox editor = Ui.Field<RichTextBox>(f, "rtbEditor");
                Remote.Select(f, "notes.txt");

                Run(f, "tsmiRemoteGridViewEdit_Click", "the file in the editor");

                Assert.Equal("first line\nsecond line\n", editor.Text);
                Assert.True(editor.Enabled);
                Assert.Same(Ui.Field<TabPage>(f, "tpEditor"), Ui.Field<TabControl>(f, "tcInfo").SelectedTab);
                Assert.EndsWith("/notes.txt", Ui.Field<Label>(f, "lblEditorFileName").Text);

                // Characters 0 to 5 are "first", which becomes "1st".
                editor.Select(0, 5);
                editor.SelectedText = "1st";
                Ui.Invoke(f, "btnEditorSave_Click");

                // Waits for the Saved status and the idle pane, so the upload is finished before
                // the file is read.
                Ui.PumpUntil(() => Ui.Field<Label>(f, "lblEditorStatus").Text == "Saved" && Remote.Idle(f), "Saved");
                Assert.Equal("1st line\nsecond line\n", File.ReadAllText(path));
            }
        }

        [Fact]
        public void OpenDownloadsToTempAndHandsTheFileToTheOpener()
        {
            // a stand-in for the desktop opener: under mono the program opens files through xdg-open
            string bin = Folder("bin"), record = Path.Combine(bin, "opened");
            // The script writes its first argument into the record file, which shows which path
            // the form handed over.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + record + "\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(bin, "xdg-open") + "\"").WaitForExit();
            // The script's folder goes first in PATH, so it is found before any other xdg-open for
            // the rest of this process.
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            using (FtpServer server = new FtpServer())
            {
                File.WriteAllText(Path.Combine(server.Root, "view.txt"), "look");
                MainForm f = Connect(server);
                Remote.Select(f, "view.txt");

                Ui.Invoke(f, "tsmiRemoteGridViewView_Click");

                Ui.PumpUntil(() => File.Exists(record), "the opener to run");
                string opened = File.ReadAllText(record).Trim();
                // The file is expected in a fixed folder under the temp path, under its remote
                // name, and holding the server's content.
                Assert.Equal(Path.Combine(Path.GetTempPath(), "Starksoft FreeFTP", "view.txt"), opened);
                Assert.Equal("look", File.ReadAllText(opened));
            }
        }
    }
}

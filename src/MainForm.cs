/*
 * Runs the main window of an FTP client: a local file browser (drive tree plus a sortable file
 * grid), connecting from saved or typed site profiles, a raw command console, OpenPGP encryption
 * of local files through a GnuPG wrapper, and a startup check for a newer release. Main_Load
 * builds the shared state in order: settings first, since the profile list, splash choice and
 * GnuPG options all read them, then the drive tree, the GnuPG object and the queue. Local tree
 * nodes carry full paths in Name, and remote tree roots carry an FtpContext in Tag, which
 * keep-alive and closing walk. Failures of file, network and GnuPG steps are written to the Dialog
 * pane in red.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Security.Cryptography;

using Starksoft.Net.Ftp;
using Starksoft.Net.Proxy;
using Starksoft.Cryptography.OpenPGP;
using Starksoft.Cryptography;

namespace Starksoft.FreeFTP
{
    public partial class MainForm : Form
    {
        private const Int32 UNIT_KILOBYTE = 1024;
        private const Int32 UNIT_MEGABYTE = 1048576;

        /// <summary>
        /// Replaced with a new object on every SettingsLoad, including the reloads after profile
        /// edits, so code reads it through this field each time.
        /// </summary>
        private Settings _settings;
        /// <summary>
        /// The profile of the connection OpenFtp is starting: a saved one looked up by the site
        /// text, or one InitNewProfile creates and saves.
        /// </summary>
        private Profile _profile;
        /// <summary>
        /// The client made by the latest OpenFtp; earlier connections stay reachable through the
        /// FtpContext in each remote tree root's Tag. Null until the first connect, which
        /// SetRemoteTransferType and CommandSend check for.
        /// </summary>
        private FtpClient _ftp;

        /// <summary>
        /// The folder and tree node shown in the local grid; LocalLoad sets both together, and the
        /// delete, new-folder, rename and OpenPGP code reload the grid from them.
        /// </summary>
        private DirectoryInfo _curLocalItems;
        private TreeNode _curLocalNode;
        private FtpItemCollection _curRemoteItems;
        private TreeNode _curRemoteNode;

        private MemoryStream _memStream;
        private FtpContext _editFtpContext;
        private String _editFilePath;
        private String _viewFilePath;
        private UserAction _userAction;
        private ProgressBarUnit _progBarUnit;
        private Int32 _progBarStepBytes;
        private Int32 _bytesTransferred;
        /// <summary>
        /// Set at the start of FormClosing, before the open connections are closed.
        /// </summary>
        private Boolean _formClosing;
        /// <summary>
        /// Set after the first bind has given the local grid its headers and widths, so later binds
        /// only hide columns again.
        /// </summary>
        private Boolean _localGridViewLoaded;
        private Boolean _remoteGridViewLoaded;
        private String[] _localDropPathList;
        /// <summary>
        /// The FileAction picked by the file-mode box: overwrite, create new only, append, or
        /// resume.
        /// </summary>
        private FileAction _transferFileAction;
        private QueueBuilder _queue;
        private QueueItem _transQItem;
        private Boolean _connecting;

        /// <summary>
        /// State of one OpenPGP run, which handles the selected files one at a time: the action,
        /// the open streams and paths of the file in progress, the files still waiting, and the
        /// running success and failure counts. _gpgIsRunning refuses a second run until
        /// GnuPGCompleted has finished the last file.
        /// </summary>
        private GnuPGAction _gpgAction;
        private FileStream _gpgSource;
        private FileStream _gpgDest;
        private String _gpgSourceFile;
        private String _gpgDestFile;
        private GnuPG _gpg;
        private Boolean _gpgIsRunning = false;
        private Stack<String> _gpgSelectedFiles;
        private Int32 _gpgSuccessCount;
        private Int32 _gpgErrorCount;

        /// <summary>
        /// Offset in rtbCommand where the current command line begins, just after the last '&gt;';
        /// the key handlers keep the text before it from being edited, and CommandSend reads the
        /// command from here to the end.
        /// </summary>
        private Int32 _commandIndex = 0;
        /// <summary>
        /// Position in _commandHistory shown on the command line: 0 is the empty entry, and higher
        /// numbers are older commands.
        /// </summary>
        private Int32 _commandHistoryIndex = 0;

        /// <summary>
        /// Command history with the empty line at index 0 and the newest sent command at index 1.
        /// </summary>
        List<String> _commandHistory;

        private System.ComponentModel.IContainer components;
        private StatusStrip ssMain;
        private ToolStripProgressBar barProgress;
        private MenuStrip mnuMain;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem tsmiSettingsApplication;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem tsmiHelpAbout;
        private SplitContainer scMain;
        private SplitContainer scLocalRemote;
        private Button btnDownload;
        private Button btnUpload;
        private SplitContainer scRemote;
        private TreeView tvRemote;
        private TabControl tcInfo;
        private TabPage tpEditor;
        private DataGridView gvRemote;
        private RichTextBox rtbEditor;
        private TextBox tbLocalCurrentDir;
        private TextBox tbRemoteCurrentDir;
        private ToolStripStatusLabel tslTransferProgress;
        private ContextMenuStrip cmsRemoteTree;
        private ContextMenuStrip cmsRemoteGridView;
        private ToolStripMenuItem tsmiRemoteGridViewDelete;
        private ToolStripMenuItem tsmiRemoteGridViewOpen;
        private ToolStripMenuItem tsmiRemoteGridViewEdit;
        private ToolStripMenuItem tsmiRemoteGridViewProperties;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem tsmiSettingsServerProfiles;
        private ToolStrip tsEditor;
        private ToolStripButton btnEditorSave;
        private ToolStripButton btnEditorCopyToClipboard;
        private SplitContainer scLocal;
        private TreeView tvLocal;
        private DataGridView gvLocal;
        private ToolStripMenuItem tsmiRemoteTreeNew;
        private ToolStripMenuItem tsmiOpenPGP;
        private ToolStripMenuItem tsmiHelpContents;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem tsmiViewLocal;
        private ToolStripMenuItem tsmiViewDialog;
        private ContextMenuStrip cmsLocalGridView;
        private ToolStripMenuItem tsmiLocalGridViewDelete;
        private ToolStripMenuItem tsmiLocalGridViewOpen;
        private ToolStripSeparator toolStripSeparator3;
        private ContextMenuStrip cmsEditor;
        private ToolStripMenuItem tsmiEditorCut;
        private ToolStripMenuItem tsmiEditorCopy;
        private ToolStripMenuItem tsmiEditorPaste;
        private ToolStripMenuItem tsmiEditorDelete;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem tsmiEditorSelectAll;
        private ToolStripMenuItem tsmiEditorUndo;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem tsmiEditorRedo;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton btnEditorCut;
        private ToolStripButton btnEditorCopy;
        private ToolStripButton btnEditorPaste;
        private ToolStripButton btnEditorUndo;
        private ToolStripButton btnEditorRedo;
        private ToolStripSeparator toolStripSeparator7;
        private Label lblEditorFileName;
        private Label lblEditorStatus;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripSeparator toolStripMenuItem7;
        private TabPage tpDialog;
        private RichTextBox rtbDialog;
        private System.Windows.Forms.Timer tmKeepAlive;
        private ContextMenuStrip cmsLocalTree;
        private ToolStripMenuItem tsmiLocalTreeNew;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmiLocalTreeDelete;
        private ToolStrip tsMain;
        private ToolStripLabel toolStripLabel3;
        private ToolStripComboBox tscbProfiles;
        private ToolStripButton tsbtnOpen;
        private ToolStripButton tsbtnStop;
        private ToolStripButton tsbtnRefresh;
        private ToolStripLabel toolStripLabel1;
        private ToolStripTextBox tstbUserName;
        private ToolStripLabel toolStripLabel2;
        private ToolStripTextBox tstbPassword;
        private LinkLabel lnkStarksoft;
        private ToolStripStatusLabel tslStatus;
        private ToolStripStatusLabel tslRemoteDir;
        private ToolStripButton tsbtnEncrypt;
        private ToolStripButton tsbtnDecrypt;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton tsbtnRemoteDirUp;
        private ContextMenuStrip cmsDialog;
        private ToolStripMenuItem tsmiDialogCopy;
        private ToolStripMenuItem tsmiDialogSelectAll;
        private ToolStripSeparator toolStripSeparator10;
        private TabPage tpCommand;
        private RichTextBox rtbCommand;
        private ContextMenuStrip cmsCommand;
        private ToolStripMenuItem tsmiCommandCut;
        private ToolStripMenuItem tsmiCommandCopy;
        private ToolStripMenuItem tsmiCommandPaste;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsmiCommandClearAll;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem tsmiDialogClearAll;
        private ToolStripMenuItem tsmiLocalTreeOpen;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem tsmiRemoteGridViewDownload;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem tsmiLocalGridViewUpload;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem tsmiRemoteTreeClose;
        private ToolStripComboBox tscbRemoteFileTransferType;
        private ToolStripComboBox tscbRemoteFileMode;
        private ToolStripMenuItem tsmiRemoteTreeDownload;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem tsmiLocalTreeUpload;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem tsmiRemoteTreeDirUp;
        private ToolStripStatusLabel tslSsl;
        private ToolStripStatusLabel tslCompression;
        private ToolStripStatusLabel tslHost;
        private ToolStripButton tsbtnEdit;
        private ToolStripMenuItem tsmiRemoteTreeDelete;
        private ToolStripMenuItem tsmiLocalGridViewProperties;
        private ToolStripMenuItem tsmiLocalTreeProperties;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem tsmiRemoteGridViewNew;
        private ToolStripMenuItem tsmiLocalGridViewNew;
        private ToolStripMenuItem tsmiLocalGridViewIntegrity;
        private ToolStripMenuItem tsmiLocalGridViewIntegrityMd5;
        private ToolStripMenuItem tsmiLocalGridViewIntegrityCrc32;
        private ToolStripMenuItem tsmiLocalGridViewIntegritySha1;
        private ToolStripMenuItem tsmiLocalGridViewPGP;
        private ToolStripMenuItem tsmiLocalGridViewPGPEncrypt;
        private ToolStripMenuItem tsmiLocalGridViewPGPDecrypt;

        public MainForm()
        {
            InitializeComponent();
        }

        #region Main Form Init and Event Methods

        /// <summary>
        /// Order matters: settings are loaded before the profile list and the splash check read
        /// them, and GnuPGInit creates _gpg before the OpenPGP handlers use it.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            // check for the latest version via the website
            CheckCurrentVersion();

            SettingsLoad();
            ProfileLoadDropDownList();
            LocalInitDrives();

            // The remote pane and the editor start switched off; OpenFtp switches them off again
            // before each connect.
            RemoteToggle(false);
            EditorToggle(false);

            GnuPGInit();
            QueueInit();

            // OpenFtp shows the bar as a marquee while a connection is being made.
            barProgress.Visible = false;
            tstbPassword.TextBox.UseSystemPasswordChar = true;
            // Mono sizes a toolbar text box to its text, so an empty one has no width: keep the
            // designer's width of 125.
            tstbUserName.TextBox.MinimumSize = new Size(125, 0);
            tstbPassword.TextBox.MinimumSize = new Size(125, 0);

            tslStatus.Text = "Disconnected";
            tslTransferProgress.Text = String.Empty;
            lblEditorFileName.Text = String.Empty;
            lblEditorStatus.Text = String.Empty;
            tslRemoteDir.Text = String.Empty;
            tslCompression.Text = "Zlib Compression Enabled";
            tslHost.Text = String.Empty;

            tslSsl.Visible = false;
            tslCompression.Visible = false;

            rtbCommand.AppendText("Type raw FTP commands in this command window. (example: >HELP)\n>");

            lblEditorStatus.Text = "Right mouse click 'Edit' on the remote file to use this in memory editor.  Edit and update a text file located on an FTP server.";

            DialogAppend("Kestrelware FreeFTP is powered by the 100% pure .NET FtpClient, Proxy, and OpenPGP libraries which", Color.Blue);
            DialogAppend("are available for purchase at http://www.kestrelware.example.  Include the Kestrelware libraries in your next .NET application.", Color.Blue);

            this.tscbRemoteFileTransferType.SelectedIndex = 1; // set to binary
            this.tscbRemoteFileMode.SelectedIndex = 0; // set to overwrite

            // _commandIndex now points just past the banner's '>', where typing starts.
            _commandIndex = this.rtbCommand.Text.Length;
            // Forty is only the starting capacity; the list grows as commands are sent.
            _commandHistory = new List<String>(40); // history buffer
            // The empty slot lets stepping Down past the newest command bring back a blank command
            // line.
            _commandHistory.Add(String.Empty); // first entry is equal to empty

            // An empty setting, as before the first save, shows the splash, as does "true" in any
            // case; any other text hides it.
            if (_settings[SettingOptions.SplashScreen] == "" || _settings[SettingOptions.SplashScreen].ToLower() == "true")
            {
                AboutShow();
            }

        }

        /// <summary>
        /// Starts an asynchronous download of the version file and returns at once, so startup goes
        /// on; the result is handled in starksoft_DownloadStringCompleted.
        /// </summary>
        private void CheckCurrentVersion()
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.DownloadStringCompleted += new System.Net.DownloadStringCompletedEventHandler(starksoft_DownloadStringCompleted);
            wc.DownloadStringAsync(new Uri("http://www.kestrelware.example/download/checkversion.xml"));
        }

        /// <summary>
        /// A network error, bad XML or a missing version or notes node (its InnerText read then
        /// throws) prints one red line. A version text that differs from Application.ProductVersion
        /// prints the notice and the notes in green; the test is plain string equality, so any
        /// difference counts, not only a higher number.
        /// </summary>
        private void starksoft_DownloadStringCompleted(object sender, System.Net.DownloadStringCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                DialogAppend("Unable to check for new version.  Please check http://www.kestrelware.example for new versions.", Color.Red);
                return;
            }

            String currentVersion = Application.ProductVersion;
            String starksoftVersion = String.Empty;
            String starksoftNotes = String.Empty;

            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // With no resolver, LoadXml fetches no external DTDs or entities named in the
                // downloaded text.
                doc.XmlResolver = null;
                doc.LoadXml(e.Result);

                starksoftVersion = doc.SelectSingleNode("products/starksoft-freeftp/version").InnerText;
                starksoftNotes = doc.SelectSingleNode("products/starksoft-freeftp/notes").InnerText;
            }
            catch
            {
                DialogAppend("Unable to check for new version.  Please check http://www.kestrelware.example for new versions.", Color.Red);
                return;
            }

            if (currentVersion != starksoftVersion)
            {
                DialogAppend(String.Format("\rYou are currently using version {0} but a new version {1} is available to download.", currentVersion, starksoftVersion), Color.Green);
                DialogAppend(starksoftNotes, Color.Green);
            }
        }

        /// <summary>
        /// Maps the transfer-type box to the client: index 0 is ASCII and every other index, -1 for
        /// no selection included, is binary. With no client yet it does nothing; a server refusal
        /// is logged and shown with the server's last reply.
        /// </summary>
        private void SetRemoteTransferType()
        {
            if (_ftp == null)
            {
                return;
            }

            TransferType transType;

            switch (tscbRemoteFileTransferType.SelectedIndex)
            {
                case 0:
                    transType = TransferType.Ascii;
                    break;
                default:
                    transType = TransferType.Binary;
                    break;
            }

            try
            {
                _ftp.FileTransferType = transType;
            }
            catch (FtpException fe)
            {
                Utils.LogAppend(fe);
                DialogAppend(_ftp, String.Format("Unable to set the transfer type to {0} because {1}", transType.ToString(), _ftp.LastResponse.Text), Color.Red);
            }
            catch (Exception ex)
            {
                Utils.LogAppend(ex);
                DialogAppend(_ftp, String.Format("An unexpected error occurred while trying to set the transfer type to {0}.", transType.ToString()), Color.Red);
            }
        }

        /// <summary>
        /// Maps the file-mode box to _transferFileAction and echoes the choice in the Dialog pane;
        /// an index outside 0 to 3, such as -1, leaves the previous action in place.
        /// </summary>
        private void SetRemoteFileMode()
        {
            switch (tscbRemoteFileMode.SelectedIndex)
            {
                case 0:
                    _transferFileAction = FileAction.Create;
                    DialogAppend("Set to Overwrite Existing.  Any existing file with the same name will be overwritten on a data transfer.", Color.Green);
                    break;
                case 1:
                    _transferFileAction = FileAction.CreateNew;
                    DialogAppend("Set to Do Not Overwrite Existing.  Any existing file with the same name will NOT be overwritten on a data transfer.", Color.Green);
                    break;
                case 2:
                    _transferFileAction = FileAction.CreateOrAppend;
                    DialogAppend("Set to Append.  Any existing file with the same name will be appended to on a data transfer.", Color.Green);
                    break;
                case 3:
                    _transferFileAction = FileAction.ResumeOrCreate;
                    DialogAppend("Set to Append.  Any existing files with the same name but smaller byte size will be treated as a resume transfer.", Color.Green);
                    break;
            }
        }

        /// <summary>
        /// Creates the single GnuPG instance used by every run and routes both completion events to
        /// GnuPGCompleted, so encrypt and decrypt share one per-file loop.
        /// </summary>
        private void GnuPGInit()
        {
            _gpg = new GnuPG();
            _gpg.EncryptAsyncCompleted += new EventHandler<EncryptAsyncCompletedEventArgs>(_gpg_EncryptAsyncCompleted);
            _gpg.DecryptAsyncCompleted += new EventHandler<DecryptAsyncCompletedEventArgs>(_gpg_DecryptAsyncCompleted);
            _gpgSelectedFiles = new Stack<String>();
        }

        private void QueueInit()
        {
            _queue = new QueueBuilder();
        }

        /// <summary>
        /// Replaces _settings with a new object and loads it; if loading fails, the new object is
        /// kept as it stands and the form still starts.
        /// </summary>
        private void SettingsLoad()
        {
            _settings = new Settings();
            
            try
            {
                _settings.Load();
            }
            catch (Exception ex)
            {
                Utils.LogAppend(ex);
                // _ftp is still null at startup, so the message is logged without a client
                // context.
                DialogAppend("An error occurred while trying to load the application configuration settings.", Color.Red);
            }
        }

        /// <summary>
        /// Shows the About box with its startup check box taken from the setting, and saves only a
        /// changed choice. Example: with the setting empty the box gets "True"; closing it
        /// unchanged gives "true", which differs from "" and is saved as "true".
        /// </summary>
        private void AboutShow()
        {
            AboutForm f = new AboutForm();
            // An empty setting counts as "show", as at start.
            f.ShowAtStartup = (_settings[SettingOptions.SplashScreen].ToLower() != "false").ToString();
            f.ShowDialog(this);

            if (f.ShowAtStartup.ToLower() != _settings[SettingOptions.SplashScreen])
            {
                _settings[SettingOptions.SplashScreen] = f.ShowAtStartup.ToLower();
                _settings.Save();
            }
        }

        /// <summary>
        /// Runs once the window is visible: focuses the site box and updates the Edit button for
        /// whatever text the box already holds.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            tscbProfiles.Focus();
            tscbProfiles_TextChanged(sender, e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Under mono the grids move to the next row on Enter and drop the selected rows on Delete
            // before their own events are raised, and the FTP Site box's autocomplete takes Enter
            // before its KeyDown, so these keys go to their handlers first.
            if (keyData == Keys.Enter && tscbProfiles.Focused)
            {
                tscbProfiles_KeyDown(tscbProfiles, new KeyEventArgs(keyData));
                return true;
            }

            // Only a focused grid with a selection and Enter or Delete is rerouted; every other
            // key, and these keys with nothing selected, take the normal path.
            DataGridView grid = gvLocal.Focused ? gvLocal : (gvRemote.Focused ? gvRemote : null);

            if (grid == null || grid.SelectedRows.Count == 0 || (keyData != Keys.Enter && keyData != Keys.Delete))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            if (keyData == Keys.Enter && grid == gvLocal)
            {
                gvLocal_KeyPress(grid, new KeyPressEventArgs((char)Keys.Enter));
            }
            else if (keyData == Keys.Enter)
            {
                gvRemote_KeyPress(grid, new KeyPressEventArgs((char)Keys.Enter));
            }
            else if (grid == gvLocal)
            {
                // The first selected row is still selected, so gvLocal_UserDeletingRow takes the
                // whole selection in one delete.
                gvLocal_UserDeletingRow(grid, new DataGridViewRowCancelEventArgs(grid.SelectedRows[0]));
            }
            else
            {
                gvRemote_UserDeletingRow(grid, new DataGridViewRowCancelEventArgs(grid.SelectedRows[0]));
            }

            // true tells WinForms the key is handled, so the grid does not also act on it.
            return true;
        }

        /// <summary>
        /// Marks the form as closing, then closes the client of every open remote root; a failure
        /// on one is logged and the others are still closed.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _formClosing = true;

            foreach (TreeNode root in tvRemote.Nodes)
            {
                try
                {
                    ((FtpContext)root.Tag).Ftp.Close();
                }
                catch (Exception ex)
                {
                    Utils.LogAppend(ex);
                }
            }
        }

        private void tsmiViewLocal_CheckStateChanged(object sender, EventArgs e)
        {
            // Collapsing hides a panel without disposing it, so its contents come back as they
            // were when it is shown again.
            scLocalRemote.Panel1Collapsed = !tsmiViewLocal.Checked;
        }

        private void tsmiViewDialog_CheckStateChanged(object sender, EventArgs e)
        {
            scMain.Panel2Collapsed = !tsmiViewDialog.Checked;
        }

        private void tsmiHelpContents_Click(object sender, EventArgs e)
        {
            SystemOpen("http://www.kestrelware.example/freeftp/help");
        }

        private void tsmiHelpAbout_Click(object sender, EventArgs e)
        {
            AboutShow();
        }

        private void lnkStarksoft_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SystemOpen("http://www.kestrelware.example");
        }

        private void rtbDialog_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            SystemOpen(e.LinkText);
        }

        private void tsmiDialogCopy_Click(object sender, EventArgs e)
        {
            rtbDialog.Copy();
        }

        private void tsmiDialogSelectAll_Click(object sender, EventArgs e)
        {
            rtbDialog.SelectAll();
        }

        private void tsmiDialogClearAll_Click(object sender, EventArgs e)
        {
            rtbDialog.Clear();
        }

        // Opens a file, folder or link with the system's program for it.
        private void SystemOpen(String target)
        {
            // Failures, such as no program for the target, are shown in the Dialog pane instead of
            // thrown, so callers need no try block.
            try
            {
                // Mono does not hand documents and links to the desktop, so xdg-open does it there.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    // The target is quoted so a path with spaces reaches xdg-open as one argument.
                    System.Diagnostics.Process.Start("xdg-open", "\"" + target + "\"");
                }
                else
                {
                    System.Diagnostics.Process.Start(target);
                }
            }
            catch (Exception ex)
            {
                DialogAppend(String.Format("Unable to open '{0}'. {1}", target, ex.Message), Color.Red);
            }
        }

        #endregion

        #region Local File Browser Methods

        /// <summary>
        /// Selecting a local tree node, by the user or by code setting SelectedNode, lists that
        /// folder.
        /// </summary>
        private void tvLocal_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LocalLoad(e.Node);
        }

        /// <summary>
        /// node.Name holds the full path (a drive name or a folder's FullName), which is what gets
        /// opened. The node's children are rebuilt before the grid is bound, and both
        /// current-folder fields are updated last.
        /// </summary>
        private void LocalLoad(TreeNode node)
        {
            DirectoryInfo dir = new DirectoryInfo(node.Name);
            LocalLoadTreeView(node, dir);
            LocalLoadGridView(dir);

            node.Expand();
            _curLocalItems = dir;
            _curLocalNode = node;
        }

        private void LocalLoadGridView(DirectoryInfo dir)
        {
            // Sorting on Type first puts rows typed "Directory" before "File", as D comes before
            // F, then names run A to Z inside each group.
            DataView fileTable = new FileItemDataTable(dir).DefaultView;
            fileTable.Sort = "Type ASC, Name ASC";

            gvLocal.DataSource = fileTable;

            // Mono makes the columns anew on every bind, so the hidden ones are hidden each time.
            gvLocal.Columns[1].Visible = false;
            // Column 1 holds the full path that open, delete, properties and checksums read, and
            // column 5 the type text they test, so both stay in the data even while hidden.
            gvLocal.Columns[2].Visible = false;

            if (!_localGridViewLoaded)
            {
                gvLocal.Columns[0].HeaderText = "Name";
                gvLocal.Columns[0].Width = 50;

                gvLocal.Columns[3].HeaderText = "Modified";
                gvLocal.Columns[3].Width = 40;

                gvLocal.Columns[4].HeaderText = "Size";
                gvLocal.Columns[4].Width = 30;
                
                gvLocal.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                
                gvLocal.Columns[5].HeaderText = "Type";
                gvLocal.Columns[5].Width = 30;
                gvLocal.Columns[6].HeaderText = "Extension";
                gvLocal.Columns[6].Width = 30;

                // This replaces the widths set above with sizes that fit every cell of the first
                // listing.
                gvLocal.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                _localGridViewLoaded = true;
            }
        }

        /// <summary>
        /// Clears the node's children and rebuilds them two levels deep, so each child shows an
        /// expand mark when it has subfolders of its own.
        /// </summary>
        private void LocalLoadTreeView(TreeNode node, DirectoryInfo dir)
        {
            tvLocal.SelectedNode = node;

            TreeNodeCollection nodes = node.Nodes;
            nodes.Clear();

            LocalAddDirsToTreeView(node, dir, 2); // two levels deep
        }

        private void LocalInitDrives()
        {
            LocalLoadDrives();

            // Opens the root of the system's drive: C:\ on a usual Windows install, / under mono
            // on Linux, where SystemDirectory is empty and only the separator is left.
            _curLocalItems = new DirectoryInfo(Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar));
            // The match works because a drive node's Name (DriveInfo.Name) and a root
            // DirectoryInfo's Name are the same text, such as C:\.
            TreeNode node = tvLocal.Nodes.Find(_curLocalItems.Name, false)[0];

            LocalAddDirsToTreeView(node, _curLocalItems, 2);

            node.Expand();
            tvLocal.SelectedNode = node;

            LocalLoadGridView(_curLocalItems);
        }

        /// <summary>
        /// Adds one root node per drive, with Name and Text both the drive name and an icon chosen
        /// by drive type; any type not listed, such as a RAM disk or an unknown drive, gets the
        /// plain drive icon.
        /// </summary>
        private void LocalLoadDrives()
        {
            String driveImage;
            DriveInfo[] localDrives = DriveInfo.GetDrives();
            TreeNode node;

            foreach (DriveInfo dInfo in localDrives)
            {
                node = new TreeNode();

                switch (dInfo.DriveType)
                {
                    case DriveType.CDRom:
                        driveImage = "CdDrive";
                        break;
                    case DriveType.Fixed:
                        driveImage = "Drive";
                        break;
                    case DriveType.Network:
                        driveImage = "NetworkDrive";
                        break;
                    case DriveType.Removable:
                        driveImage = "FloppyDrive";
                        break;
                    default:
                        driveImage = "Drive";
                        break;
                }

                node.Text = dInfo.Name;
                node.Name = dInfo.Name;
                node.ImageKey = driveImage;
                node.SelectedImageKey = driveImage;

                tvLocal.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Adds subfolders below node, depth levels deep: depth 2 adds children and grandchildren,
        /// and the call for each grandchild stops at depth 0. A folder that cannot be read, for
        /// lack of permission or a drive with no disc, just gets no children.
        /// </summary>
        private void LocalAddDirsToTreeView(TreeNode node, DirectoryInfo dir, Int32 depth)
        {
            if (depth == 0)
            {
                return;
            }

            DirectoryInfo[] subDirs = null;

            try
            {
                subDirs = dir.GetDirectories();
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }
            catch (IOException)
            {
                return;
            }

            if (subDirs == null)
            {
                return;
            }

            TreeNode subNode;

            foreach (DirectoryInfo subDir in subDirs)
            {
                subNode = new TreeNode();
                
                subNode.Text = subDir.Name;
                // The full path as Name is the key that LocalLoad and the Find calls use.
                subNode.Name = subDir.FullName;
                subNode.SelectedImageKey = "FolderOpen";
                subNode.ImageKey = "Folder";

                node.Nodes.Add(subNode);

                LocalAddDirsToTreeView(subNode, subDir, depth - 1);
            }
        }

        private void gvLocal_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            GridCellMouseDown(gvLocal, e);
        }

        private void gvLocal_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex is -1 on the header row, which opens nothing.
            if (e.RowIndex >= 0)
            {
                LocalOpenRow(gvLocal.Rows[e.RowIndex]);
            }
        }

        private void gvLocal_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter && gvLocal.CurrentRow != null)
            {
                // Handled keeps the grid from also acting on Enter.
                e.Handled = true;
                LocalOpenRow(gvLocal.CurrentRow);
            }
        }

        private void tsmiLocalGridViewView_Click(object sender, EventArgs e)
        {
            // cmsLocalGridView_Opening cancels the menu when no row is selected, so index 0 exists
            // here.
            LocalOpenRow(gvLocal.SelectedRows[0]);
        }

        /// <summary>
        /// Files go to the system program; a folder row selects the matching child node, looked up
        /// by full path among the current node's direct children only.
        /// </summary>
        private void LocalOpenRow(DataGridViewRow row)
        {
            String path = (String)row.Cells[1].Value;

            if ((String)row.Cells[5].Value != "Directory")
            {
                SystemOpen(path);
                return;
            }

            TreeNode[] nodes = _curLocalNode.Nodes.Find(path, false);
            if (nodes.Length > 0)
            {
                // its AfterSelect lists the folder
                tvLocal.SelectedNode = nodes[0];
            }
            else
            {
                // The folder is newer than the tree, so the current folder is read again.
                LocalLoad(_curLocalNode);
            }
        }

        private void tsmiLocalTreeOpen_Click(object sender, EventArgs e)
        {
            SystemOpen(tvLocal.SelectedNode.Name);
        }

        private void tsmiLocalTreeNew_Click(object sender, EventArgs e)
        {
            LocalNewFolder(tvLocal.SelectedNode);
        }

        private void tsmiLocalGridViewNew_Click(object sender, EventArgs e)
        {
            LocalNewFolder(_curLocalNode);
        }

        private void LocalNewFolder(TreeNode parent)
        {
            // "New Folder", or "New Folder (2)" and so on while the name is taken.
            String path = Path.Combine(parent.Name, "New Folder");
            // If "New Folder" and "New Folder (2)" exist, i reaches 3 and the path becomes "New
            // Folder (3)"; a file with the name also counts as taken.
            for (Int32 i = 2; Directory.Exists(path) || File.Exists(path); i++)
            {
                path = Path.Combine(parent.Name, String.Format("New Folder ({0})", i));
            }

            try
            {
                Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                DialogAppend(String.Format("Unable to create the folder '{0}'. {1}", path, ex.Message), Color.Red);
                return;
            }

            // Keyed by full path, the same way as every other folder node.
            TreeNode node = parent.Nodes.Add(path, Path.GetFileName(path), "Folder", "FolderOpen");
            parent.Expand();
            if (parent == _curLocalNode)
            {
                LocalLoadGridView(_curLocalItems);
            }

            // Label editing is on only while a new folder is named, so that no other node is
            // renamed by a slow click.
            tvLocal.LabelEdit = true;
            node.BeginEdit();
        }

        private void tvLocal_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Turned off first, so every way out of this handler leaves label editing disabled.
            tvLocal.LabelEdit = false;

            // Label is null when the edit ended without a change.
            if (e.Label == null || e.Label == e.Node.Text)
            {
                return;
            }

            String path;
            try
            {
                // A blank name takes the same path as a failed move: the label is put back and a
                // warning shown.
                if (e.Label.Trim().Length == 0)
                {
                    throw new IOException("The name is empty.");
                }
                // Only a new folder's label is ever edited, and its parent node's Name is the
                // folder it was made in.
                path = Path.Combine(e.Node.Parent.Name, e.Label);
                Directory.Move(e.Node.Name, path);
            }
            catch (Exception ex)
            {
                e.CancelEdit = true;
                MessageBox.Show(this, String.Format("Unable to rename the folder '{0}'. {1}", e.Node.Text, ex.Message),
                    "Rename Folder", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Re-keyed by the new path so later opens, deletes and renames find the moved folder.
            e.Node.Name = path;
            if (e.Node.Parent == _curLocalNode)
            {
                LocalLoadGridView(_curLocalItems);
            }
        }

        private void tsmiLocalTreeDelete_Click(object sender, EventArgs e)
        {
            // The parent is listed again afterwards, since the deleted folder's own node goes
            // away.
            LocalDelete(new String[] { tvLocal.SelectedNode.Name }, tvLocal.SelectedNode.Parent);
        }

        private void tsmiLocalGridViewDelete_Click(object sender, EventArgs e)
        {
            LocalDelete(LocalSelectedPaths(false), _curLocalNode);
        }

        private void gvLocal_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // Raised for each selected row: the first takes the whole selection and clears it, so
            // the later ones pass. The grid keeps its rows; the delete, which reloads the folder,
            // waits until the grid has ended its own loop over them.
            e.Cancel = true;
            if (e.Row.Selected)
            {
                String[] paths = LocalSelectedPaths(false);
                gvLocal.ClearSelection();
                BeginInvoke(new MethodInvoker(delegate { LocalDelete(paths, _curLocalNode); }));
            }
        }

        /// <summary>
        /// Asks once for all paths, then deletes each: a folder with everything inside it, anything
        /// else as a file. A failed item is reported and the rest go on; after a Yes, the reload
        /// node is listed again even if every delete failed.
        /// </summary>
        private void LocalDelete(String[] paths, TreeNode reload)
        {
            if (MessageBox.Show(this, String.Format("Delete {0}?", String.Join(", ", paths)), "Confirm Delete",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            foreach (String path in paths)
            {
                try
                {
                    if (Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                    }
                    else
                    {
                        File.Delete(path);
                    }
                }
                catch (Exception ex)
                {
                    DialogAppend(String.Format("Unable to delete '{0}'. {1}", path, ex.Message), Color.Red);
                }
            }

            LocalLoad(reload);
        }

        // The full paths of the selected grid rows, or of the files among them only.
        private String[] LocalSelectedPaths(Boolean filesOnly)
        {
            List<String> paths = new List<String>();
            foreach (DataGridViewRow row in gvLocal.SelectedRows)
            {
                // Rows typed "File" are kept; folder rows are dropped when filesOnly is true.
                if (!filesOnly || (String)row.Cells[5].Value == "File")
                {
                    paths.Add((String)row.Cells[1].Value);
                }
            }
            return paths.ToArray();
        }

        private void tsmiLocalTreeProperties_Click(object sender, EventArgs e)
        {
            LocalShowProperties(tvLocal.SelectedNode.Name);
        }

        private void tsmiLocalGridViewProperties_Click(object sender, EventArgs e)
        {
            LocalShowProperties((String)gvLocal.SelectedRows[0].Cells[1].Value);
        }

        /// <summary>
        /// FileInfo.Exists is false for a folder, so a folder path falls back to DirectoryInfo. The
        /// size uses the N0 format: 1234567 bytes shows as "1,234,567 bytes" in an English culture.
        /// </summary>
        private void LocalShowProperties(String path)
        {
            FileInfo file = new FileInfo(path);
            FileSystemInfo item = file.Exists ? (FileSystemInfo)file : new DirectoryInfo(path);

            MessageBox.Show(this, String.Format("Path: {0}\nSize: {1}\nCreated: {2}\nModified: {3}\nAccessed: {4}\nAttributes: {5}",
                item.FullName, file.Exists ? file.Length.ToString("N0") + " bytes" : "(folder)",
                item.CreationTime, item.LastWriteTime, item.LastAccessTime, item.Attributes),
                "Properties", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void tsmiLocalGridViewIntegrityMd5_Click(object sender, EventArgs e)
        {
            LocalChecksum("MD5", MD5.Create());
        }

        private void tsmiLocalGridViewIntegrityCrc32_Click(object sender, EventArgs e)
        {
            LocalChecksum("CRC32", new Crc32());
        }

        private void tsmiLocalGridViewIntegritySha1_Click(object sender, EventArgs e)
        {
            LocalChecksum("SHA1", SHA1.Create());
        }

        /// <summary>
        /// One hash object serves every selected file, ComputeHash is called once per file, and the
        /// using block disposes the object after the loop. Output is lowercase hex with the dashes
        /// removed, so bytes 0xAB 0x01 give "ab01"; folders are skipped, and an unreadable file is
        /// reported without stopping the rest.
        /// </summary>
        private void LocalChecksum(String name, HashAlgorithm hash)
        {
            using (hash)
            {
                foreach (String path in LocalSelectedPaths(true))
                {
                    try
                    {
                        using (FileStream fs = File.OpenRead(path))
                        {
                            DialogAppend(String.Format("{0} {1}: {2}", Path.GetFileName(path), name,
                                BitConverter.ToString(hash.ComputeHash(fs)).Replace("-", "").ToLower()), Color.Green);
                        }
                    }
                    catch (Exception ex)
                    {
                        DialogAppend(String.Format("Unable to read '{0}'. {1}", path, ex.Message), Color.Red);
                    }
                }
            }
        }

        private void cmsLocalTree_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no node selected the menu is cancelled, and the Delete line below then skips
            // reading the node.
            e.Cancel = tvLocal.SelectedNode == null;
            // RemoteToggle enables the Upload button only with a connection open and idle.
            tsmiLocalTreeUpload.Enabled = btnUpload.Enabled;
            // a drive is never deleted
            tsmiLocalTreeDelete.Enabled = !e.Cancel && tvLocal.SelectedNode.Parent != null;
        }

        private void cmsLocalGridView_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelled when no row is selected, which lets the grid menu handlers read
            // SelectedRows[0].
            e.Cancel = gvLocal.SelectedRows.Count == 0;
            tsmiLocalGridViewUpload.Enabled = btnUpload.Enabled;
        }

        #endregion

        #region Settings Methods

        private void tsmiSettingsApplication_Click(object sender, EventArgs e)
        {
            SettingsForm f = new SettingsForm(_settings);
            f.ShowDialog(this);
        }

        private void tsmiOpenPGP_Click(object sender, EventArgs e)
        {
            SettingsForm f = new SettingsForm(_settings);
            f.ShowOpenPgpPage = true;
            f.ShowDialog(this);
        }

        #endregion

        #region Profile Methods

        /// <summary>
        /// Lists profile names in the order the Profiles dictionary gives them.
        /// </summary>
        private void ProfileLoadDropDownList()
        {
            tscbProfiles.Items.Clear();

            foreach (Profile p in _settings.Profiles.Values)
            {
                tscbProfiles.Items.Add(p.Name);
            }
        }

        private void tsmiSettingsServerProfiles_Click(object sender, EventArgs e)
        {
            ProfileEdit(null);
        }

        private void tsbtnEdit_Click(object sender, EventArgs e)
        {
            ProfileEdit(tscbProfiles.Text);
        }

        /// <summary>
        /// Opens the profile dialog at name, which is null from the Settings menu, and only when
        /// something changed reloads the settings and the list.
        /// </summary>
        private void ProfileEdit(String name)
        {
            ProfileForm f = new ProfileForm();
            f.SelectedProfileName = name;
            f.ShowDialog(this);

            if (f.IsUpdated)
            {
                // The current text is kept because the list is refilled below; from the Settings
                // menu it is put back as typed.
                String text = tscbProfiles.Text;
                SettingsLoad();
                ProfileLoadDropDownList();
                // After Edit the box names the profile the dialog showed last, so a rename is followed.
                tscbProfiles.Text = name == null ? text : f.SelectedProfileName;
                // Called directly so the Edit button matches the text just set.
                tscbProfiles_TextChanged(this, EventArgs.Empty);
            }
        }

        private void tscbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a saved profile fills the user name and password boxes; -1, for text typed
            // by hand, leaves them alone.
            if (tscbProfiles.SelectedIndex != -1)
            {
                Profile p = _settings.Profiles[(String)tscbProfiles.SelectedItem];
                tstbUserName.Text = p.UserName;
                tstbPassword.Text = p.Password;
            }
        }

        private void tscbProfiles_TextChanged(object sender, EventArgs e)
        {
            // Edit is enabled only when the text names a saved profile exactly.
            tsbtnEdit.Enabled = _settings.Profiles.ContainsKey(tscbProfiles.Text);
        }

        #endregion

        #region FtpClient Methods

        private void OpenFtp()
        {
            if (tscbProfiles.Text.Length == 0)
            {
                DialogAppend("Please select or enter a FTP site.", Color.Red);
                return;
            }

            // Only the latest client is checked; while it is busy no other site is opened.
            if (_ftp != null && _ftp.IsBusy)
            {
                DialogAppend("Kestrelware FreeFTP client is busy.  Please try again later.", Color.Red);
                return;
            }

            if (tscbProfiles.Text.Length > 6 && tscbProfiles.Text.Substring(0, 6).ToLower() == "ftp://")
            {
                tscbProfiles.Text = tscbProfiles.Text.Substring(6);
            }

            Int32 slashPos = tscbProfiles.Text.IndexOf("/");

            String initialPath = String.Empty;

            // A slash at index 0 is not split off, so that text is used whole as the host.
            if (slashPos != -1 && slashPos > 0)
            {
                initialPath = tscbProfiles.Text.Substring(tscbProfiles.Text.IndexOf("/"));
                tscbProfiles.Text = tscbProfiles.Text.Substring(0, tscbProfiles.Text.IndexOf("/"));
            }

            // Open sites are the remote tree roots, whose Text is compared with the host.
            foreach (TreeNode nd in tvRemote.Nodes)
            {
                if (nd.Text == tscbProfiles.Text)
                {
                    DialogAppend(String.Format("The ftp site {0} is already open.", tscbProfiles.Text), Color.Red);
                    return;
                }
            }

            EditorToggle(false);
            RemoteToggle(false);

            this.tcInfo.SelectedIndex = 0;

            // An empty user name means an anonymous login with a placeholder e-mail password.
            if (tstbUserName.Text.Length == 0)
            {
                tstbUserName.Text = "anonymous";
                tstbPassword.Text = "user@domain.com";
            }

            // A saved profile is used as it is, so initialPath from the text is stored only when a
            // new profile is made.
            if (_settings.Profiles.ContainsKey(tscbProfiles.Text))
            {
                _profile = _settings.Profiles[tscbProfiles.Text];
            }
            else
            {
                InitNewProfile(initialPath);
            }

            // Host and port come from the profile; Int32.Parse throws on a port that is not a
            // number.
            _ftp = new FtpClient(_profile.Host, Int32.Parse(_profile.Port));
            InitializeFtpClient();
            _ftp.OpenAsync(tstbUserName.Text, tstbPassword.Text);
                
            _connecting = true;

            tslStatus.Text = "Connecting";
            tslSsl.Visible = _ftp.IsSslEnabled;
            tslCompression.Visible = _ftp.IsCompressionEnabled;
            tslHost.Text = _ftp.Host;
            
            barProgress.Style = ProgressBarStyle.Marquee;
            barProgress.Visible = true;
        }

        /// <summary>
        /// Creates, saves and shows a profile for a site typed by hand: the host text as both name
        /// and host, port 21, the selected transfer type, TransferMode "1" and the starting folder.
        /// The password is stored only for the user names ftp and anonymous, in any case; when the
        /// profile ends up with an empty password, the typed one is put back in the box below.
        /// </summary>
        private void InitNewProfile(String initialPath)
        {
                // Refilling the list below can select the new profile (mono's autocomplete does as
                // the box loses focus), which puts its stored password, often none, in the box.
                String password = tstbPassword.Text;
                _profile = new Profile();
                _profile.Name = tscbProfiles.Text;
                _profile.Host = tscbProfiles.Text;
                _profile.UserName = tstbUserName.Text;

                if (String.Compare(tstbUserName.Text, "ftp", true) == 0 || String.Compare(tstbUserName.Text, "anonymous", true) == 0)
                {
                    _profile.Password = tstbPassword.Text;
                }

                _profile.Port = "21";
                _profile.FileTransferType = tscbRemoteFileTransferType.SelectedIndex.ToString();
                _profile.TransferMode = "1";
                _profile.RemoteDirectory = initialPath;

                _settings.Profiles.Add(_profile);
                _settings.Save();

                ProfileForm f = new ProfileForm();
                // The list is refilled so the new name appears among the saved sites.
                ProfileLoadDropDownList();
                f.SelectedProfileName = _profile.Name;
                f.ShowConnectView = true;
                f.ShowDialog(this);

                // After an edit, settings are reloaded from storage and the profile is looked up
                // again under the name the dialog last showed, so a rename in the dialog is
                // followed; a profile deleted there leaves the one made here for this connection.
                if (f.IsUpdated)
                {
                    SettingsLoad();
                    ProfileLoadDropDownList();
                    _profile = _settings.Profiles.ContainsKey(f.SelectedProfileName) ? _settings.Profiles[f.SelectedProfileName] : _profile;
                    tscbProfiles.Text = _profile.Name;
                }

                if (_profile.Password.Length == 0)
                {
                    tstbPassword.Text = password;
                }
        }

        private void tsbtnConnect_Click(object sender, EventArgs e)
        {
            OpenFtp();
        }

        // Enter in any of the toolbar's boxes connects; the other boxes' KeyDown come here.
        private void tscbProfiles_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Keeps the Enter key press from reaching the box once the connect has begun.
                e.SuppressKeyPress = true;
                OpenFtp();
            }
        }

        private void tstbUserName_KeyDown(object sender, KeyEventArgs e)
        {
            tscbProfiles_KeyDown(sender, e);
        }

        private void tstbPassword_KeyDown(object sender, KeyEventArgs e)
        {
            tscbProfiles_KeyDown(sender, e);
        }

        private void tscbRemoteFileTransferType_KeyDown(object sender, KeyEventArgs e)
        {
            tscbProfiles_KeyDown(sender, e);
        }

        private void tscbRemoteFileMode_KeyDown(object sender, KeyEventArgs e)
        {
            tscbProfiles_KeyDown(sender, e);
        }

        private void tscbRemoteTransferType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetRemoteTransferType();
        }

        private void tscbRemoteFileMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetRemoteFileMode();
        }

        /// <summary>
        /// Sends a keep-alive to each open connection that is idle; busy ones are skipped so a
        /// transfer is not interrupted. A failed keep-alive is reported, and a client no longer
        /// connected is closed.
        /// </summary>
        private void tmKeepAlive_Tick(object sender, EventArgs e)
        {
            // a copy, since closing a dropped connection removes its root
            TreeNode[] roots = new TreeNode[tvRemote.Nodes.Count];
            tvRemote.Nodes.CopyTo(roots, 0);

            foreach (TreeNode root in roots)
            {
                // Each remote root's Tag holds the FtpContext of its connection.
                FtpClient ftp = ((FtpContext)root.Tag).Ftp;
                if (ftp.IsBusy)
                {
                    continue;
                }

                try
                {
                    ftp.NoOperation();
                }
                catch (Exception ex)
                {
                    DialogAppend(ftp, "Keep-alive failed. " + ex.Message, Color.Red);
                    // A dropped connection may already be closed through its ConnectionClosed event.
                    if (!ftp.IsConnected && root.TreeView != null)
                    {
                        CloseFtp(ftp, true);
                    }
                }
            }
        }

        #endregion

        #region OpenPGP Methods

        private void tsbtnEncrypt_Click(object sender, EventArgs e)
        {
            GnuPGStart(GnuPGAction.Encrypt);
        }

        private void tsmiLocalGridViewPGPEncrypt_Click(object sender, EventArgs e)
        {
            GnuPGStart(GnuPGAction.Encrypt);
        }

        private void tsbtnDecrypt_Click(object sender, EventArgs e)
        {
            GnuPGStart(GnuPGAction.Decrypt);
        }

        private void tsmiLocalGridViewPGPDecrypt_Click(object sender, EventArgs e)
        {
            GnuPGStart(GnuPGAction.Decrypt);
        }

        /// <summary>
        /// Collects the selected local files: every file for encryption, only .gpg or .pgp files
        /// (extension in any case) for decryption. The GnuPG options are copied into _gpg at each
        /// start, so changes in the settings dialog apply to the next run. The files go on a stack,
        /// so the last one pushed is handled first.
        /// </summary>
        private void GnuPGStart(GnuPGAction action)
        {
            if (_gpgIsRunning)
            {
                DialogAppend("OpenPGP is still working on the files chosen before.  Please try again when it is done.", Color.Red);
                return;
            }

            _gpgSelectedFiles.Clear();
            foreach (String path in LocalSelectedPaths(true))
            {
                String ext = Path.GetExtension(path).ToLower();
                if (action == GnuPGAction.Encrypt || ext == ".gpg" || ext == ".pgp")
                {
                    _gpgSelectedFiles.Push(path);
                }
            }

            if (_gpgSelectedFiles.Count == 0)
            {
                DialogAppend(action == GnuPGAction.Encrypt ? "Please select the local files to encrypt."
                    : "Please select the local .gpg or .pgp files to decrypt.", Color.Red);
                return;
            }

            // An empty gpg path leaves the default; an empty home path is gpg's own default.
            if (_settings[SettingOptions.GnuPGBinaryPath].Length > 0)
            {
                _gpg.BinaryPath = _settings[SettingOptions.GnuPGBinaryPath];
            }
            _gpg.HomePath = _settings[SettingOptions.GnuPGHomePath];
            _gpg.Recipient = _settings[SettingOptions.GnuPGRecipient];
            _gpg.Passphrase = _settings[SettingOptions.GnuPGPassphrase];

            _gpgAction = action;
            _gpgSuccessCount = 0;
            _gpgErrorCount = 0;
            // Set before the first file starts, so a second click during the run is refused.
            _gpgIsRunning = true;
            GnuPGNextFile();
        }

        /// <summary>
        /// Opens the next file and its output and starts the asynchronous job; GnuPGCompleted runs
        /// when the job ends and calls back here while files remain. Example: "notes.txt" encrypts
        /// to "notes.txt.gpg", and "notes.txt.pgp" decrypts to "notes.txt", since the extension is
        /// four characters.
        /// </summary>
        private void GnuPGNextFile()
        {
            _gpgSourceFile = _gpgSelectedFiles.Pop();
            // FILE.gpg beside FILE; decrypting drops the .gpg or .pgp extension
            _gpgDestFile = _gpgAction == GnuPGAction.Encrypt ? _gpgSourceFile + ".gpg"
                : _gpgSourceFile.Substring(0, _gpgSourceFile.Length - 4);

            try
            {
                _gpgSource = File.OpenRead(_gpgSourceFile);
                // CreateNew: an existing file is neither overwritten nor, on a failure, removed.
                _gpgDest = new FileStream(_gpgDestFile, FileMode.CreateNew);
            }
            catch (Exception ex)
            {
                // An open failure is counted like a failed job, and GnuPGCompleted moves on to the
                // next file at once, with no event to wait for.
                GnuPGCompleted(ex);
                return;
            }

            if (_gpgAction == GnuPGAction.Encrypt)
            {
                _gpg.EncryptAsync(_gpgSource, _gpgDest);
            }
            else
            {
                _gpg.DecryptAsync(_gpgSource, _gpgDest);
            }
        }

        private void _gpg_EncryptAsyncCompleted(object sender, EncryptAsyncCompletedEventArgs e)
        {
            GnuPGCompleted(e.Error);
        }

        private void _gpg_DecryptAsyncCompleted(object sender, DecryptAsyncCompletedEventArgs e)
        {
            GnuPGCompleted(e.Error);
        }

        /// <summary>
        /// Ends one file: closes both streams, counts and reports it, then starts the next file or,
        /// with the stack empty, clears the running flag, prints the totals and relists the current
        /// folder so new output files show. The past tense adds "ed", so "encrypt" prints as
        /// "encrypted".
        /// </summary>
        private void GnuPGCompleted(Exception error)
        {
            if (_gpgSource != null)
            {
                _gpgSource.Close();
            }
            if (_gpgDest != null)
            {
                _gpgDest.Close();
            }

            if (error == null)
            {
                _gpgSuccessCount++;
                DialogAppend(String.Format("'{0}' --> '{1}' {2}ed", _gpgSourceFile, _gpgDestFile, _gpgAction.ToString().ToLower()), Color.Green);
            }
            else
            {
                _gpgErrorCount++;
                // the partial output, only where this run made it
                if (_gpgDest != null)
                {
                    File.Delete(_gpgDestFile);
                }
                DialogAppend(String.Format("'{0}' {1} failed. {2}", _gpgSourceFile, _gpgAction.ToString().ToLower(), error.Message), Color.Red);
            }
            // Cleared so that if the next file fails to open, this file's finished output is
            // neither closed again nor deleted.
            _gpgSource = null;
            _gpgDest = null;

            if (_gpgSelectedFiles.Count > 0)
            {
                GnuPGNextFile();
                return;
            }

            _gpgIsRunning = false;
            DialogAppend(String.Format("OpenPGP {0}: {1} succeeded, {2} failed.", _gpgAction.ToString().ToLower(),
                _gpgSuccessCount, _gpgErrorCount), _gpgErrorCount == 0 ? Color.Green : Color.Red);
            LocalLoadGridView(_curLocalItems);
        }

        #endregion

        #region Command Methods

        private void rtbCommand_KeyDown(object sender, KeyEventArgs e)
        {
            // The text before _commandIndex (banner, earlier prompts and answers) stays as it is.
            Boolean beforePrompt = rtbCommand.SelectionStart < _commandIndex;

            switch (e.KeyCode)
            {
                case Keys.Enter:
                    e.SuppressKeyPress = true;
                    CommandSend();
                    break;
                case Keys.Up:
                case Keys.Down:
                    e.SuppressKeyPress = true;
                    CommandHistoryStep(e.KeyCode == Keys.Up ? 1 : -1);
                    break;
                case Keys.Back:
                    // Backspace is blocked before the prompt and right at it with no selection,
                    // where it would erase the '>'; a selection starting at the prompt may still
                    // be deleted.
                    e.SuppressKeyPress = beforePrompt || (rtbCommand.SelectionStart == _commandIndex && rtbCommand.SelectionLength == 0);
                    break;
                case Keys.Delete:
                    e.SuppressKeyPress = beforePrompt;
                    break;
                case Keys.X:
                case Keys.V:
                    // Ctrl+X and Ctrl+V go through the menu handlers, which keep cuts and pastes
                    // out of the protected text; copying is allowed anywhere.
                    if (e.Control)
                    {
                        e.SuppressKeyPress = true;
                        if (e.KeyCode == Keys.X)
                        {
                            tsmiCommandCut_Click(sender, e);
                        }
                        else
                        {
                            tsmiCommandPaste_Click(sender, e);
                        }
                    }
                    break;
            }
        }

        private void rtbCommand_KeyPress(object sender, KeyPressEventArgs e)
        {
            // typing before the prompt goes to the end of the command line instead
            if (rtbCommand.SelectionStart < _commandIndex)
            {
                rtbCommand.Select(rtbCommand.TextLength, 0);
            }
        }

        /// <summary>
        /// Sends the text after the prompt as a raw FTP command and appends the reply, or the
        /// reason nothing was sent, on a new line followed by a fresh '&gt;'. An empty line is
        /// neither stored nor sent and only adds a new prompt. Afterwards the prompt index moves to
        /// the end and history browsing starts again from the empty slot.
        /// </summary>
        private void CommandSend()
        {
            String command = rtbCommand.Text.Substring(_commandIndex).Trim();
            String answer = String.Empty;

            if (command.Length > 0)
            {
                // slot 0 stays the empty line; the newest command comes next
                _commandHistory.Insert(1, command);

                if (_ftp == null || !_ftp.IsConnected)
                {
                    answer = "no connection open";
                }
                else if (_ftp.IsBusy)
                {
                    answer = "the connection is busy; please try again later";
                }
                else
                {
                    // The client logs the command and its answer in the Dialog pane too.
                    try
                    {
                        // Trailing line breaks of the reply are trimmed so exactly one newline
                        // comes before the next prompt.
                        answer = _ftp.Quote(command).RawText.TrimEnd();
                    }
                    catch (Exception ex)
                    {
                        answer = ex.Message;
                    }
                }
                answer = "\n" + answer;
            }

            rtbCommand.AppendText(answer + "\n>");
            _commandIndex = rtbCommand.TextLength;
            _commandHistoryIndex = 0;
            rtbCommand.Select(_commandIndex, 0);
            rtbCommand.ScrollToCaret();
        }

        // Replaces the command line with the next older (step 1) or newer (step -1) command.
        private void CommandHistoryStep(Int32 step)
        {
            // Clamped to the list: with history ["", "PWD", "HELP"], Up from 0 shows PWD, then
            // HELP, and stays on HELP; Down goes back to PWD and then the empty line.
            _commandHistoryIndex = Math.Max(0, Math.Min(_commandHistory.Count - 1, _commandHistoryIndex + step));
            // Selecting from the prompt to the end and replacing the selection swaps out the whole
            // command line.
            rtbCommand.Select(_commandIndex, rtbCommand.TextLength - _commandIndex);
            rtbCommand.SelectedText = _commandHistory[_commandHistoryIndex];
        }

        private void tsmiCommandCut_Click(object sender, EventArgs e)
        {
            // Cuts only a selection that starts inside the command line.
            if (rtbCommand.SelectionStart >= _commandIndex)
            {
                rtbCommand.Cut();
            }
        }

        private void tsmiCommandCopy_Click(object sender, EventArgs e)
        {
            rtbCommand.Copy();
        }

        private void tsmiCommandPaste_Click(object sender, EventArgs e)
        {
            // A paste with the caret before the prompt goes to the end of the command instead.
            if (rtbCommand.SelectionStart < _commandIndex)
            {
                rtbCommand.Select(rtbCommand.TextLength, 0);
            }
            rtbCommand.SelectedText = Clipboard.GetText();
        }

        private void tsmiCommandClearAll_Click(object sender, EventArgs e)
        {
            // Only the text is reset; the command history is kept.
            rtbCommand.Text = ">";
            _commandIndex = rtbCommand.TextLength;
        }

        #endregion
    }
}

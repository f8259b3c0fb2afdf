using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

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

        private Settings _settings;
        private Profile _profile;
        private FtpClient _ftp;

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
        private Boolean _formClosing;
        private Boolean _localGridViewLoaded;
        private Boolean _remoteGridViewLoaded;
        private String[] _localDropPathList;
        private FileAction _transferFileAction;
        private QueueBuilder _queue;
        private QueueItem _transQItem;
        private Boolean _connecting;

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

        private Int32 _commandIndex = 0;
        private Int32 _commandHistoryIndex = 0;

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

        private void Main_Load(object sender, EventArgs e)
        {
            // check for the latest version via the website
            CheckCurrentVersion();

            SettingsLoad();
            ProfileLoadDropDownList();
            LocalInitDrives();

            RemoteToggle(false);
            EditorToggle(false);

            GnuPGInit();
            QueueInit();

            barProgress.Visible = false;
            tstbPassword.TextBox.UseSystemPasswordChar = true;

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

            // Marks where user input starts in the command box. Text before this index is the
            // prompt and banner.
            _commandIndex = this.rtbCommand.Text.Length;
            _commandHistory = new List<String>(40); // history buffer
            // Slot 0 is an empty entry so that stepping through the history can return to a blank
            // command line.
            _commandHistory.Add(String.Empty); // first entry is equal to empty

            // An empty setting counts as "show", so the splash appears on first run until the user
            // turns it off.
            if (_settings[SettingOptions.SplashScreen] == "" || _settings[SettingOptions.SplashScreen].ToLower() == "true")
            {
                AboutForm f = new AboutForm();
                f.ShowDialog(this);

                // The setting is only written when the choice has changed, which avoids a save on
                // every start.
                if (f.ShowAtStartup.ToLower() != _settings[SettingOptions.SplashScreen])
                {
                    _settings[SettingOptions.SplashScreen] = f.ShowAtStartup.ToLower();
                    _settings.Save();
                }
            }

        }

        private void CheckCurrentVersion()
        {
            System.Net.WebClient wc = new System.Net.WebClient();
            wc.DownloadStringCompleted += new System.Net.DownloadStringCompletedEventHandler(starksoft_DownloadStringCompleted);
            wc.DownloadStringAsync(new Uri("http://www.kestrelware.example/download/checkversion.xml"));
        }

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
                // With no resolver, external entities and DTDs in the downloaded XML are not
                // fetched.
                doc.XmlResolver = null;
                doc.LoadXml(e.Result);

                // A missing node makes SelectSingleNode return null, so InnerText throws and the
                // catch below reports a failed check.
                starksoftVersion = doc.SelectSingleNode("products/starksoft-freeftp/version").InnerText;
                starksoftNotes = doc.SelectSingleNode("products/starksoft-freeftp/notes").InnerText;
            }
            catch
            {
                DialogAppend("Unable to check for new version.  Please check http://www.kestrelware.example for new versions.", Color.Red);
                return;
            }

            // Any difference between the strings counts as a new version, including a remote
            // version that is older. The comparison is plain string equality, not ordering.
            if (currentVersion != starksoftVersion)
            {
                DialogAppend(String.Format("\rYou are currently using version {0} but a new version {1} is available to download.", currentVersion, starksoftVersion), Color.Green);
                DialogAppend(starksoftNotes, Color.Green);
            }
        }

        private void SetRemoteTransferType()
        {
            if (_ftp == null)
            {
                return;
            }

            TransferType transType;

            // Index 0 means ASCII, and every other index, including -1 when nothing is selected,
            // falls back to binary.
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
                // LastResponse gives the server's reply text, so the message shows why the server
                // refused the TYPE change.
                DialogAppend(_ftp, String.Format("Unable to set the transfer type to {0} because {1}", transType.ToString(), _ftp.LastResponse.Text), Color.Red);
            }
            catch (Exception ex)
            {
                Utils.LogAppend(ex);
                DialogAppend(_ftp, String.Format("An unexpected error occurred while trying to set the transfer type to {0}.", transType.ToString()), Color.Red);
            }
        }

        private void SetRemoteFileMode()
        {
            // The combo order must match these cases. An index outside 0 to 3 leaves the previous
            // file action unchanged and logs nothing.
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
                    // Resume applies to existing files that are smaller than the source. The
                    // remaining bytes are appended.
                    _transferFileAction = FileAction.ResumeOrCreate;
                    DialogAppend("Set to Append.  Any existing files with the same name but smaller byte size will be treated as a resume transfer.", Color.Green);
                    break;
            }
        }

        private void GnuPGInit()
        {
            _gpg = new GnuPG();
            _gpg.EncryptAsyncCompleted += new EventHandler<EncryptAsyncCompletedEventArgs>(_gpg_EncryptAsyncCompleted);
            _gpg.DecryptAsyncCompleted += new EventHandler<DecryptAsyncCompletedEventArgs>(_gpg_DecryptAsyncCompleted);
            // A stack, so the selected files are processed in reverse order of selection.
            _gpgSelectedFiles = new Stack<String>();
        }

        private void QueueInit()
        {
            _queue = new QueueBuilder();
        }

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
                // _ftp is usually still null at startup, so the message is logged without a client
                // context.
                DialogAppend(_ftp, "An error occurred while trying to load the application configuration settings.", Color.Red);
            }
        }

        #endregion

        #region Local File Browser Methods

        private void tvLocal_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LocalLoad(e.Node);
        }

        private void LocalLoad(TreeNode node)
        {
            // Local tree node names hold full paths, and drive nodes hold the root name such as
            // "C:\", so the name can be used directly as a directory.
            DirectoryInfo dir = new DirectoryInfo(node.Name);
            LocalLocalTreeView(node, dir);
            LocalLoadGridView(dir);

            node.Expand();
            _curLocalItems = dir;
            _curLocalNode = node;
        }

        private void LocalLoadGridView(DirectoryInfo dir)
        {
            DataView fileTable = new FileItemDataTable(dir).DefaultView;
            // Sorting by Type first groups folders and files apart before ordering by name.
            fileTable.Sort = "Type ASC, Name ASC";

            gvLocal.DataSource = fileTable;

            // Column captions and widths are set only on the first bind. Later rebinds keep the
            // same column order from FileItemDataTable.
            if (!_localGridViewLoaded)
            {
                gvLocal.Columns[0].HeaderText = "Name";
                gvLocal.Columns[0].Width = 50;

                gvLocal.Columns[1].Visible = false;
                gvLocal.Columns[2].Visible = false;

                gvLocal.Columns[3].HeaderText = "Modified";
                gvLocal.Columns[3].Width = 40;

                gvLocal.Columns[4].HeaderText = "Size";
                gvLocal.Columns[4].Width = 30;
                
                gvLocal.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                
                gvLocal.Columns[5].HeaderText = "Type";
                gvLocal.Columns[5].Width = 30;
                gvLocal.Columns[6].HeaderText = "Extension";
                gvLocal.Columns[6].Width = 30;

                // Auto-resize runs after the fixed widths and overrides them to fit the content.
                gvLocal.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                _localGridViewLoaded = true;
            }
        }

        private void LocalLocalTreeView(TreeNode node, DirectoryInfo dir)
        {
            tvLocal.SelectedNode = node;

            TreeNodeCollection nodes = node.Nodes;
            // Children are cleared and rebuilt on every select, so the tree reflects the disk each
            // time a node is visited.
            nodes.Clear();

            // Two levels are loaded so that the child nodes already show an expand marker when
            // their own subfolders exist.
            LocalAddDirsToTreeView(node, dir, 2); // two levels deep
        }

        private void LocalInitDrives()
        {
            LocalLoadDrives();

            // Assumes a C: drive exists. Find(...)[0] throws if no drive node is named "C:\".
            _curLocalItems = new DirectoryInfo(@"C:\");
            TreeNode node = tvLocal.Nodes.Find(@"C:\", false)[0];

            LocalAddDirsToTreeView(node, _curLocalItems, 2);

            node.Expand();
            tvLocal.SelectedNode = node;

            LocalLoadGridView(_curLocalItems);
        }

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

        private void LocalAddDirsToTreeView(TreeNode node, DirectoryInfo dir, Int32 depth)
        {
            // Depth counts down with each recursion and stops at zero, which bounds how many
            // directory levels a single select reads.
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
                // The full path is stored in Name because LocalLoad uses it to open the directory,
                // while Text shows only the short name.
                subNode.Name = subDir.FullName;
                subNode.SelectedImageKey = "FolderOpen";
                subNode.ImageKey = "Folder";

                node.Nodes.Add(subNode);

                LocalAddDirsToTreeView(subNode, subDir, depth - 1);
            }
        }

        #endregion

        #region Settings Methods

        private void tsmiSettingsApplication_Click(object sender, EventArgs e)
        {
            SettingsForm f = new SettingsForm(_settings);
            f.ShowDialog(this);
        }

        #endregion

        #region Profile Methods

        private void ProfileLoadDropDownList()
        {
            tscbProfiles.Items.Clear();

            foreach (Profile p in _settings.Profiles.Values)
            {
                tscbProfiles.Items.Add(p.Name);
            }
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

            if (_ftp != null && _ftp.IsBusy)
            {
                DialogAppend("Kestrelware FreeFTP client is busy.  Please try again later.", Color.Red);
                return;
            }

            if (tscbProfiles.Text.Length > 6 && tscbProfiles.Text.Substring(0, 6).ToLower() == "ftp://")
            {
                tscbProfiles.Text = tscbProfiles.Text.Substring(6);
            }

            // Splits "host/path" into host and initial directory. A slash at position 0 is
            // ignored, so "/dir" stays whole as the host text.
            Int32 slashPos = tscbProfiles.Text.IndexOf("/");

            String initialPath = String.Empty;

            if (slashPos != -1 && slashPos > 0)
            {
                // The initial path keeps its leading slash. For example "example.org/pub/docs"
                // gives host "example.org" and path "/pub/docs".
                initialPath = tscbProfiles.Text.Substring(tscbProfiles.Text.IndexOf("/"));
                tscbProfiles.Text = tscbProfiles.Text.Substring(0, tscbProfiles.Text.IndexOf("/"));
            }

            // Tree roots are matched by their display text against the host part only, so the same
            // host cannot be opened twice even with a different starting path.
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

            // An empty user name falls back to anonymous login, and the password box is
            // overwritten with a placeholder address.
            if (tstbUserName.Text.Length == 0)
            {
                tstbUserName.Text = "anonymous";
                tstbPassword.Text = "user@domain.com";
            }

            // Profiles are keyed by the host text as typed. An unknown host creates and saves a
            // new profile before connecting.
            if (_settings.Profiles.ContainsKey(tscbProfiles.Text))
            {
                _profile = _settings.Profiles[tscbProfiles.Text];
            }
            else
            {
                InitNewProfile(initialPath);
            }

            // Int32.Parse throws on a non-numeric port, and nothing here catches it, so a bad port
            // stored in a profile ends the connect attempt with an exception.
            _ftp = new FtpClient(_profile.Host, Int32.Parse(_profile.Port));
            InitializeFtpClient();
            // OpenAsync returns at once. The status, SSL and compression labels below are set from
            // the client's settings, not from a finished connection.
            _ftp.OpenAsync(tstbUserName.Text, tstbPassword.Text);
                
            // Set after OpenAsync has been started, so anything reading this flag sees it only
            // once an open is under way.
            _connecting = true;

            tslStatus.Text = "Connecting";
            tslSsl.Visible = _ftp.IsSslEnabled;
            tslCompression.Visible = _ftp.IsCompressionEnabled;
            tslHost.Text = _ftp.Host;
            
            // A marquee bar is used because connecting has no measurable progress.
            barProgress.Style = ProgressBarStyle.Marquee;
            barProgress.Visible = true;
        }

        private void InitNewProfile(String initialPath)
        {
                _profile = new Profile();
                _profile.Name = tscbProfiles.Text;
                _profile.Host = tscbProfiles.Text;
                _profile.UserName = tstbUserName.Text;

                // Only the anonymous or "ftp" user has the password stored in the profile. For
                // other users the password stays out of saved settings.
                if (String.Compare(tstbUserName.Text, "ftp", true) == 0 || String.Compare(tstbUserName.Text, "anonymous", true) == 0)
                {
                    _profile.Password = tstbPassword.Text;
                }

                _profile.Port = "21";
                _profile.FileTransferType = tscbRemoteFileTransferType.SelectedIndex.ToString();
                // New profiles always get transfer mode "1", whatever is shown in the UI. The
                // transfer type is stored as the combo index as text, so "1" means binary here.
                _profile.TransferMode = "1";
                _profile.RemoteDirectory = initialPath;

                // The profile is saved before the dialog opens, so it stays even if the user
                // cancels the profile form.
                _settings.Profiles.Add(_profile);
                _settings.Save();

                ProfileForm f = new ProfileForm();
                // The drop-down is refilled before the dialog so the new profile is listed while
                // it is being edited.
                ProfileLoadDropDownList();
                f.SelectedProfileName = _profile.Name;
                f.ShowConnectView = true;
                f.ShowDialog(this);

                // After an edit, settings are reloaded from storage and the profile is looked up
                // again by the combo text. A rename in the dialog can leave that key missing and
                // throw here.
                if (f.IsUpdated)
                {
                    SettingsLoad();
                    ProfileLoadDropDownList();
                    _profile = _settings.Profiles[tscbProfiles.Text];
                    tscbProfiles.Text = _profile.Name;
                }
        }

        #endregion
    }
}

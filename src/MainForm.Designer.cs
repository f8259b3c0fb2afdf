using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Net.Sockets;
using System.ComponentModel;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Starksoft.Net.Ftp;

namespace Starksoft.FreeFTP
{
public partial class MainForm : System.Windows.Forms.Form
{
#region Private Methods

/// <summary>
/// Layout is suspended until the end so the docked splitters, grids and toolstrips size once after
/// all properties are set.
/// </summary>
private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Windows.Forms.ImageList ilLocal;
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        System.Windows.Forms.ImageList ilRemote;
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
        this.ssMain = new System.Windows.Forms.StatusStrip();
        this.tslStatus = new System.Windows.Forms.ToolStripStatusLabel();
        this.barProgress = new System.Windows.Forms.ToolStripProgressBar();
        this.tslTransferProgress = new System.Windows.Forms.ToolStripStatusLabel();
        this.tslSsl = new System.Windows.Forms.ToolStripStatusLabel();
        this.tslHost = new System.Windows.Forms.ToolStripStatusLabel();
        this.tslRemoteDir = new System.Windows.Forms.ToolStripStatusLabel();
        this.tslCompression = new System.Windows.Forms.ToolStripStatusLabel();
        this.mnuMain = new System.Windows.Forms.MenuStrip();
        this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiSettingsApplication = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiSettingsServerProfiles = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiOpenPGP = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiViewLocal = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiViewDialog = new System.Windows.Forms.ToolStripMenuItem();
        this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiHelpContents = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
        this.scMain = new System.Windows.Forms.SplitContainer();
        this.scLocalRemote = new System.Windows.Forms.SplitContainer();
        this.scLocal = new System.Windows.Forms.SplitContainer();
        this.tvLocal = new System.Windows.Forms.TreeView();
        this.cmsLocalTree = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiLocalTreeUpload = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiLocalTreeOpen = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiLocalTreeNew = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiLocalTreeDelete = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiLocalTreeProperties = new System.Windows.Forms.ToolStripMenuItem();
        this.gvLocal = new System.Windows.Forms.DataGridView();
        this.cmsLocalGridView = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiLocalGridViewUpload = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiLocalGridViewOpen = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiLocalGridViewIntegrity = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiLocalGridViewIntegrityMd5 = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiLocalGridViewIntegrityCrc32 = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiLocalGridViewIntegritySha1 = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiLocalGridViewPGP = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiLocalGridViewPGPEncrypt = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiLocalGridViewPGPDecrypt = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiLocalGridViewNew = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiLocalGridViewDelete = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiLocalGridViewProperties = new System.Windows.Forms.ToolStripMenuItem();
        this.tbLocalCurrentDir = new System.Windows.Forms.TextBox();
        this.btnDownload = new System.Windows.Forms.Button();
        this.btnUpload = new System.Windows.Forms.Button();
        this.tbRemoteCurrentDir = new System.Windows.Forms.TextBox();
        this.scRemote = new System.Windows.Forms.SplitContainer();
        this.tvRemote = new System.Windows.Forms.TreeView();
        this.cmsRemoteTree = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiRemoteTreeDownload = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiRemoteTreeDirUp = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiRemoteTreeNew = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiRemoteTreeDelete = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiRemoteTreeClose = new System.Windows.Forms.ToolStripMenuItem();
        this.gvRemote = new System.Windows.Forms.DataGridView();
        this.cmsRemoteGridView = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiRemoteGridViewDownload = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiRemoteGridViewOpen = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiRemoteGridViewEdit = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiRemoteGridViewNew = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiRemoteGridViewDelete = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiRemoteGridViewProperties = new System.Windows.Forms.ToolStripMenuItem();
        this.tcInfo = new System.Windows.Forms.TabControl();
        this.tpDialog = new System.Windows.Forms.TabPage();
        this.rtbDialog = new System.Windows.Forms.RichTextBox();
        this.cmsDialog = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiDialogCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiDialogSelectAll = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiDialogClearAll = new System.Windows.Forms.ToolStripMenuItem();
        this.tpEditor = new System.Windows.Forms.TabPage();
        this.lblEditorStatus = new System.Windows.Forms.Label();
        this.lblEditorFileName = new System.Windows.Forms.Label();
        this.tsEditor = new System.Windows.Forms.ToolStrip();
        this.btnEditorSave = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
        this.btnEditorCut = new System.Windows.Forms.ToolStripButton();
        this.btnEditorCopy = new System.Windows.Forms.ToolStripButton();
        this.btnEditorPaste = new System.Windows.Forms.ToolStripButton();
        this.btnEditorCopyToClipboard = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
        this.btnEditorUndo = new System.Windows.Forms.ToolStripButton();
        this.btnEditorRedo = new System.Windows.Forms.ToolStripButton();
        this.rtbEditor = new System.Windows.Forms.RichTextBox();
        this.cmsEditor = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiEditorRedo = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiEditorUndo = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiEditorCut = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiEditorCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiEditorPaste = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiEditorDelete = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiEditorSelectAll = new System.Windows.Forms.ToolStripMenuItem();
        this.tpCommand = new System.Windows.Forms.TabPage();
        this.rtbCommand = new System.Windows.Forms.RichTextBox();
        this.cmsCommand = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tsmiCommandCut = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiCommandCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.tsmiCommandPaste = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.tsmiCommandClearAll = new System.Windows.Forms.ToolStripMenuItem();
        this.tmKeepAlive = new System.Windows.Forms.Timer(this.components);
        ilLocal = new System.Windows.Forms.ImageList(this.components);
        this.tsMain = new System.Windows.Forms.ToolStrip();
        this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
        this.tscbProfiles = new System.Windows.Forms.ToolStripComboBox();
        this.tsbtnEdit = new System.Windows.Forms.ToolStripButton();
        this.tsbtnOpen = new System.Windows.Forms.ToolStripButton();
        this.tsbtnStop = new System.Windows.Forms.ToolStripButton();
        this.tsbtnRefresh = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
        this.tsbtnEncrypt = new System.Windows.Forms.ToolStripButton();
        this.tsbtnDecrypt = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
        this.tstbUserName = new System.Windows.Forms.ToolStripTextBox();
        this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
        this.tstbPassword = new System.Windows.Forms.ToolStripTextBox();
        this.tsbtnRemoteDirUp = new System.Windows.Forms.ToolStripButton();
        this.tscbRemoteFileTransferType = new System.Windows.Forms.ToolStripComboBox();
        this.tscbRemoteFileMode = new System.Windows.Forms.ToolStripComboBox();
        ilRemote = new System.Windows.Forms.ImageList(this.components);
        this.lnkStarksoft = new System.Windows.Forms.LinkLabel();
        this.ssMain.SuspendLayout();
        this.mnuMain.SuspendLayout();
        this.scMain.Panel1.SuspendLayout();
        this.scMain.Panel2.SuspendLayout();
        this.scMain.SuspendLayout();
        this.scLocalRemote.Panel1.SuspendLayout();
        this.scLocalRemote.Panel2.SuspendLayout();
        this.scLocalRemote.SuspendLayout();
        this.scLocal.Panel1.SuspendLayout();
        this.scLocal.Panel2.SuspendLayout();
        this.scLocal.SuspendLayout();
        this.cmsLocalTree.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gvLocal)).BeginInit();
        this.cmsLocalGridView.SuspendLayout();
        this.scRemote.Panel1.SuspendLayout();
        this.scRemote.Panel2.SuspendLayout();
        this.scRemote.SuspendLayout();
        this.cmsRemoteTree.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gvRemote)).BeginInit();
        this.cmsRemoteGridView.SuspendLayout();
        this.tcInfo.SuspendLayout();
        this.tpDialog.SuspendLayout();
        this.cmsDialog.SuspendLayout();
        this.tpEditor.SuspendLayout();
        this.tsEditor.SuspendLayout();
        this.cmsEditor.SuspendLayout();
        this.tpCommand.SuspendLayout();
        this.cmsCommand.SuspendLayout();
        this.tsMain.SuspendLayout();
        this.SuspendLayout();
        //
        // ilLocal
        //
        ilLocal.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilLocal.ImageStream")));
        ilLocal.TransparentColor = System.Drawing.Color.Transparent;
        ilLocal.Images.SetKeyName(0, "FolderOpen");
        ilLocal.Images.SetKeyName(1, "FloppyDrive");
        ilLocal.Images.SetKeyName(2, "CdDrive");
        ilLocal.Images.SetKeyName(3, "Drive");
        ilLocal.Images.SetKeyName(4, "NetworkDrive");
        ilLocal.Images.SetKeyName(5, "Folder");
        //
        // ilRemote
        //
        ilRemote.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRemote.ImageStream")));
        ilRemote.TransparentColor = System.Drawing.Color.Transparent;
        ilRemote.Images.SetKeyName(0, "SymbolicLink");
        ilRemote.Images.SetKeyName(1, "FolderOpen");
        ilRemote.Images.SetKeyName(2, "NetworkDrive");
        ilRemote.Images.SetKeyName(3, "Folder");
        //
        // ssMain
        //
        this.ssMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslStatus,
            this.barProgress,
            this.tslTransferProgress,
            this.tslSsl,
            this.tslHost,
            this.tslRemoteDir,
            this.tslCompression});
        this.ssMain.Location = new System.Drawing.Point(0, 427);
        this.ssMain.Name = "ssMain";
        this.ssMain.Size = new System.Drawing.Size(1109, 22);
        this.ssMain.TabIndex = 5;
        this.ssMain.Text = "statusStrip1";
        //
        // tslStatus
        //
        this.tslStatus.AutoSize = false;
        this.tslStatus.Name = "tslStatus";
        this.tslStatus.Size = new System.Drawing.Size(150, 17);
        this.tslStatus.Text = "tslStatus";
        this.tslStatus.TextAlign = ContentAlignment.MiddleLeft;
        //
        // barProgress
        //
        this.barProgress.Name = "barProgress";
        this.barProgress.Size = new System.Drawing.Size(150, 16);
        this.barProgress.Step = 1;
        //
        // tslTransferProgress
        //
        this.tslTransferProgress.AutoSize = false;
        this.tslTransferProgress.Name = "tslTransferProgress";
        this.tslTransferProgress.Size = new System.Drawing.Size(300, 17);
        this.tslTransferProgress.Tag = "";
        this.tslTransferProgress.Text = "tslTransferProgress";
        this.tslTransferProgress.TextAlign = ContentAlignment.MiddleLeft;
        //
        // tslSsl
        //
        this.tslSsl.Image = ((System.Drawing.Image)(resources.GetObject("tslSsl.Image")));
        this.tslSsl.Name = "tslSsl";
        this.tslSsl.Size = new System.Drawing.Size(16, 17);
        //
        // tslHost
        //
        this.tslHost.Name = "tslHost";
        this.tslHost.Size = new System.Drawing.Size(40, 17);
        this.tslHost.Text = "tslHost";
        //
        // tslRemoteDir
        //
        this.tslRemoteDir.Margin = new System.Windows.Forms.Padding(5, 3, 0, 2);
        this.tslRemoteDir.Name = "tslRemoteDir";
        this.tslRemoteDir.Size = new System.Drawing.Size(68, 17);
        this.tslRemoteDir.Text = "tslRemoteDir";
        //
        // tslCompression
        //
        this.tslCompression.Margin = new System.Windows.Forms.Padding(50, 3, 0, 2);
        this.tslCompression.Name = "tslCompression";
        this.tslCompression.Size = new System.Drawing.Size(79, 17);
        this.tslCompression.Text = "tslCompression";
        //
        // mnuMain
        //
        this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolsToolStripMenuItem,
            this.toolStripMenuItem3,
            this.helpToolStripMenuItem});
        this.mnuMain.Location = new System.Drawing.Point(0, 0);
        this.mnuMain.Name = "mnuMain";
        this.mnuMain.Size = new System.Drawing.Size(1109, 24);
        this.mnuMain.TabIndex = 2;
        this.mnuMain.Text = "menuStrip1";
        //
        // toolsToolStripMenuItem
        //
        this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSettingsApplication,
            this.toolStripMenuItem8,
            this.tsmiSettingsServerProfiles,
            this.tsmiOpenPGP});
        this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
        this.toolsToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
        this.toolsToolStripMenuItem.Text = "Settings";
        //
        // tsmiSettingsApplication
        //
        this.tsmiSettingsApplication.Name = "tsmiSettingsApplication";
        this.tsmiSettingsApplication.Size = new System.Drawing.Size(155, 22);
        this.tsmiSettingsApplication.Text = "Application";
        this.tsmiSettingsApplication.Click += new System.EventHandler(this.tsmiSettingsApplication_Click);
        //
        // toolStripMenuItem8
        //
        this.toolStripMenuItem8.Name = "toolStripMenuItem8";
        this.toolStripMenuItem8.Size = new System.Drawing.Size(152, 6);
        //
        // tsmiSettingsServerProfiles
        //
        this.tsmiSettingsServerProfiles.Name = "tsmiSettingsServerProfiles";
        this.tsmiSettingsServerProfiles.Size = new System.Drawing.Size(155, 22);
        this.tsmiSettingsServerProfiles.Text = "Server Profiles";
        this.tsmiSettingsServerProfiles.Click += new System.EventHandler(this.tsmiSettingsServerProfiles_Click);
        //
        // tsmiOpenPGP
        //
        this.tsmiOpenPGP.Name = "tsmiOpenPGP";
        this.tsmiOpenPGP.Size = new System.Drawing.Size(155, 22);
        this.tsmiOpenPGP.Text = "Open PGP";
        this.tsmiOpenPGP.Click += new System.EventHandler(this.tsmiOpenPGP_Click);
        //
        // toolStripMenuItem3
        //
        this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiViewLocal,
            this.tsmiViewDialog});
        this.toolStripMenuItem3.Name = "toolStripMenuItem3";
        this.toolStripMenuItem3.Size = new System.Drawing.Size(41, 20);
        this.toolStripMenuItem3.Text = "View";
        //
        // tsmiViewLocal
        //
        this.tsmiViewLocal.Checked = true;
        this.tsmiViewLocal.CheckOnClick = true;
        this.tsmiViewLocal.CheckState = System.Windows.Forms.CheckState.Checked;
        this.tsmiViewLocal.Name = "tsmiViewLocal";
        this.tsmiViewLocal.Size = new System.Drawing.Size(181, 22);
        this.tsmiViewLocal.Text = "Show Local Files";
        this.tsmiViewLocal.CheckStateChanged += new System.EventHandler(this.tsmiViewLocal_CheckStateChanged);
        //
        // tsmiViewDialog
        //
        this.tsmiViewDialog.Checked = true;
        this.tsmiViewDialog.CheckOnClick = true;
        this.tsmiViewDialog.CheckState = System.Windows.Forms.CheckState.Checked;
        this.tsmiViewDialog.Name = "tsmiViewDialog";
        this.tsmiViewDialog.Size = new System.Drawing.Size(181, 22);
        this.tsmiViewDialog.Text = "Show Dialog / Editor";
        this.tsmiViewDialog.CheckStateChanged += new System.EventHandler(this.tsmiViewDialog_CheckStateChanged);
        //
        // helpToolStripMenuItem
        //
        this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHelpContents,
            this.tsmiHelpAbout});
        this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
        this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
        this.helpToolStripMenuItem.Text = "Help";
        //
        // tsmiHelpContents
        //
        this.tsmiHelpContents.Name = "tsmiHelpContents";
        this.tsmiHelpContents.Size = new System.Drawing.Size(129, 22);
        this.tsmiHelpContents.Text = "Contents";
        this.tsmiHelpContents.Click += new System.EventHandler(this.tsmiHelpContents_Click);
        //
        // tsmiHelpAbout
        //
        this.tsmiHelpAbout.Name = "tsmiHelpAbout";
        this.tsmiHelpAbout.Size = new System.Drawing.Size(129, 22);
        this.tsmiHelpAbout.Text = "About";
        this.tsmiHelpAbout.Click += new System.EventHandler(this.tsmiHelpAbout_Click);
        //
        // scMain
        //
        this.scMain.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
        this.scMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.scMain.Location = new System.Drawing.Point(0, 24);
        this.scMain.Name = "scMain";
        this.scMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
        //
        // scMain.Panel1
        //
        this.scMain.Panel1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
        this.scMain.Panel1.Controls.Add(this.scLocalRemote);
        //
        // scMain.Panel2
        //
        this.scMain.Panel2.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
        this.scMain.Panel2.Controls.Add(this.tcInfo);
        this.scMain.Size = new System.Drawing.Size(1109, 403);
        this.scMain.SplitterDistance = 262;
        this.scMain.TabIndex = 6;
        //
        // scLocalRemote
        //
        this.scLocalRemote.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
        this.scLocalRemote.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.scLocalRemote.Dock = System.Windows.Forms.DockStyle.Fill;
        this.scLocalRemote.Location = new System.Drawing.Point(0, 0);
        this.scLocalRemote.Name = "scLocalRemote";
        //
        // scLocalRemote.Panel1
        //
        this.scLocalRemote.Panel1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
        this.scLocalRemote.Panel1.Controls.Add(this.scLocal);
        this.scLocalRemote.Panel1.Controls.Add(this.tbLocalCurrentDir);
        this.scLocalRemote.Panel1.Controls.Add(this.btnDownload);
        this.scLocalRemote.Panel1.Controls.Add(this.btnUpload);
        this.scLocalRemote.Panel1.Padding = new System.Windows.Forms.Padding(2, 25, 40, 2);
        this.scLocalRemote.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        //
        // scLocalRemote.Panel2
        //
        this.scLocalRemote.Panel2.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
        this.scLocalRemote.Panel2.Controls.Add(this.tbRemoteCurrentDir);
        this.scLocalRemote.Panel2.Controls.Add(this.scRemote);
        this.scLocalRemote.Panel2.Padding = new System.Windows.Forms.Padding(2, 25, 2, 2);
        this.scLocalRemote.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.scLocalRemote.Size = new System.Drawing.Size(1109, 262);
        this.scLocalRemote.SplitterDistance = 544;
        this.scLocalRemote.TabIndex = 7;
        //
        // scLocal
        //
        this.scLocal.Dock = System.Windows.Forms.DockStyle.Fill;
        this.scLocal.Location = new System.Drawing.Point(2, 25);
        this.scLocal.Name = "scLocal";
        //
        // scLocal.Panel1
        //
        this.scLocal.Panel1.Controls.Add(this.tvLocal);
        //
        // scLocal.Panel2
        //
        this.scLocal.Panel2.Controls.Add(this.gvLocal);
        this.scLocal.Size = new System.Drawing.Size(498, 231);
        this.scLocal.SplitterDistance = 151;
        this.scLocal.TabIndex = 20;
        //
        // tvLocal
        //
        this.tvLocal.ContextMenuStrip = this.cmsLocalTree;
        this.tvLocal.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tvLocal.HideSelection = false;
        this.tvLocal.ImageIndex = 0;
        this.tvLocal.ImageList = ilLocal;
        this.tvLocal.Location = new System.Drawing.Point(0, 0);
        this.tvLocal.Name = "tvLocal";
        this.tvLocal.SelectedImageIndex = 0;
        this.tvLocal.ShowNodeToolTips = true;
        this.tvLocal.Size = new System.Drawing.Size(151, 231);
        this.tvLocal.TabIndex = 8;
        this.tvLocal.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvLocal_AfterLabelEdit);
        this.tvLocal.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvLocal_AfterSelect);
        //
        // cmsLocalTree
        //
        this.cmsLocalTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLocalTreeUpload,
            this.toolStripSeparator17,
            this.tsmiLocalTreeOpen,
            this.toolStripSeparator12,
            this.tsmiLocalTreeNew,
            this.tsmiLocalTreeDelete,
            this.toolStripSeparator1,
            this.tsmiLocalTreeProperties});
        this.cmsLocalTree.Name = "cmsRemoteTree";
        this.cmsLocalTree.Size = new System.Drawing.Size(140, 132);
        this.cmsLocalTree.Opening += new System.ComponentModel.CancelEventHandler(this.cmsLocalTree_Opening);
        //
        // tsmiLocalTreeUpload
        //
        this.tsmiLocalTreeUpload.Name = "tsmiLocalTreeUpload";
        this.tsmiLocalTreeUpload.Size = new System.Drawing.Size(139, 22);
        this.tsmiLocalTreeUpload.Text = "Upload";
        this.tsmiLocalTreeUpload.Click += new System.EventHandler(this.tsmiLocalTreeUpload_Click);
        //
        // toolStripSeparator17
        //
        this.toolStripSeparator17.Name = "toolStripSeparator17";
        this.toolStripSeparator17.Size = new System.Drawing.Size(136, 6);
        //
        // tsmiLocalTreeOpen
        //
        this.tsmiLocalTreeOpen.Name = "tsmiLocalTreeOpen";
        this.tsmiLocalTreeOpen.Size = new System.Drawing.Size(139, 22);
        this.tsmiLocalTreeOpen.Text = "Open";
        this.tsmiLocalTreeOpen.Click += new System.EventHandler(this.tsmiLocalTreeOpen_Click);
        //
        // toolStripSeparator12
        //
        this.toolStripSeparator12.Name = "toolStripSeparator12";
        this.toolStripSeparator12.Size = new System.Drawing.Size(136, 6);
        //
        // tsmiLocalTreeNew
        //
        this.tsmiLocalTreeNew.Name = "tsmiLocalTreeNew";
        this.tsmiLocalTreeNew.Size = new System.Drawing.Size(139, 22);
        this.tsmiLocalTreeNew.Text = "New Folder";
        this.tsmiLocalTreeNew.Click += new System.EventHandler(this.tsmiLocalTreeNew_Click);
        //
        // tsmiLocalTreeDelete
        //
        this.tsmiLocalTreeDelete.Name = "tsmiLocalTreeDelete";
        this.tsmiLocalTreeDelete.Size = new System.Drawing.Size(139, 22);
        this.tsmiLocalTreeDelete.Text = "Delete";
        this.tsmiLocalTreeDelete.Click += new System.EventHandler(this.tsmiLocalTreeDelete_Click);
        //
        // toolStripSeparator1
        //
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(136, 6);
        //
        // tsmiLocalTreeProperties
        //
        this.tsmiLocalTreeProperties.Name = "tsmiLocalTreeProperties";
        this.tsmiLocalTreeProperties.Size = new System.Drawing.Size(139, 22);
        this.tsmiLocalTreeProperties.Text = "Properties";
        this.tsmiLocalTreeProperties.Click += new System.EventHandler(this.tsmiLocalTreeProperties_Click);
        //
        // gvLocal
        //
        this.gvLocal.AllowUserToAddRows = false;
        this.gvLocal.AllowUserToOrderColumns = true;
        this.gvLocal.AllowUserToResizeRows = false;
        this.gvLocal.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
        this.gvLocal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.gvLocal.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
        this.gvLocal.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.gvLocal.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.gvLocal.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.gvLocal.ContextMenuStrip = this.cmsLocalGridView;
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.gvLocal.DefaultCellStyle = dataGridViewCellStyle2;
        this.gvLocal.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gvLocal.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
        this.gvLocal.GridColor = System.Drawing.SystemColors.ControlLightLight;
        this.gvLocal.Location = new System.Drawing.Point(0, 0);
        this.gvLocal.Name = "gvLocal";
        this.gvLocal.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.gvLocal.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
        this.gvLocal.RowHeadersVisible = false;
        this.gvLocal.RowHeadersWidth = 20;
        this.gvLocal.RowTemplate.Height = 17;
        this.gvLocal.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.gvLocal.Size = new System.Drawing.Size(343, 231);
        this.gvLocal.TabIndex = 8;
        this.gvLocal.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.gvLocal_UserDeletingRow);
        this.gvLocal.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvLocal_CellMouseDown);
        this.gvLocal.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvLocal_CellMouseDoubleClick);
        this.gvLocal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gvLocal_KeyPress);
        //
        // cmsLocalGridView
        //
        this.cmsLocalGridView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLocalGridViewUpload,
            this.toolStripMenuItem6,
            this.tsmiLocalGridViewOpen,
            this.toolStripSeparator14,
            this.tsmiLocalGridViewIntegrity,
            this.tsmiLocalGridViewPGP,
            this.toolStripSeparator3,
            this.tsmiLocalGridViewNew,
            this.tsmiLocalGridViewDelete,
            this.toolStripMenuItem1,
            this.tsmiLocalGridViewProperties});
        this.cmsLocalGridView.Name = "cmsRemoteTree";
        this.cmsLocalGridView.Size = new System.Drawing.Size(206, 182);
        this.cmsLocalGridView.Opening += new System.ComponentModel.CancelEventHandler(this.cmsLocalGridView_Opening);
        //
        // tsmiLocalGridViewUpload
        //
        this.tsmiLocalGridViewUpload.Name = "tsmiLocalGridViewUpload";
        this.tsmiLocalGridViewUpload.Size = new System.Drawing.Size(205, 22);
        this.tsmiLocalGridViewUpload.Text = "Upload";
        this.tsmiLocalGridViewUpload.Click += new System.EventHandler(this.tsmiLocalGridViewUpload_Click);
        //
        // toolStripMenuItem6
        //
        this.toolStripMenuItem6.Name = "toolStripMenuItem6";
        this.toolStripMenuItem6.Size = new System.Drawing.Size(202, 6);
        //
        // tsmiLocalGridViewOpen
        //
        this.tsmiLocalGridViewOpen.Name = "tsmiLocalGridViewOpen";
        this.tsmiLocalGridViewOpen.Size = new System.Drawing.Size(205, 22);
        this.tsmiLocalGridViewOpen.Text = "Open";
        this.tsmiLocalGridViewOpen.Click += new System.EventHandler(this.tsmiLocalGridViewView_Click);
        //
        // toolStripSeparator14
        //
        this.toolStripSeparator14.Name = "toolStripSeparator14";
        this.toolStripSeparator14.Size = new System.Drawing.Size(202, 6);
        //
        // tsmiLocalGridViewIntegrity
        //
        this.tsmiLocalGridViewIntegrity.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLocalGridViewIntegrityMd5,
            this.tsmiLocalGridViewIntegrityCrc32,
            this.tsmiLocalGridViewIntegritySha1});
        this.tsmiLocalGridViewIntegrity.Name = "tsmiLocalGridViewIntegrity";
        this.tsmiLocalGridViewIntegrity.Size = new System.Drawing.Size(205, 22);
        this.tsmiLocalGridViewIntegrity.Text = "File Integrity (Checksum)";
        //
        // tsmiLocalGridViewIntegrityMd5
        //
        this.tsmiLocalGridViewIntegrityMd5.Name = "tsmiLocalGridViewIntegrityMd5";
        this.tsmiLocalGridViewIntegrityMd5.Size = new System.Drawing.Size(118, 22);
        this.tsmiLocalGridViewIntegrityMd5.Text = "MD5";
        this.tsmiLocalGridViewIntegrityMd5.Click += new System.EventHandler(this.tsmiLocalGridViewIntegrityMd5_Click);
        //
        // tsmiLocalGridViewIntegrityCrc32
        //
        this.tsmiLocalGridViewIntegrityCrc32.Name = "tsmiLocalGridViewIntegrityCrc32";
        this.tsmiLocalGridViewIntegrityCrc32.Size = new System.Drawing.Size(118, 22);
        this.tsmiLocalGridViewIntegrityCrc32.Text = "CRC32";
        this.tsmiLocalGridViewIntegrityCrc32.Click += new System.EventHandler(this.tsmiLocalGridViewIntegrityCrc32_Click);
        //
        // tsmiLocalGridViewIntegritySha1
        //
        this.tsmiLocalGridViewIntegritySha1.Name = "tsmiLocalGridViewIntegritySha1";
        this.tsmiLocalGridViewIntegritySha1.Size = new System.Drawing.Size(118, 22);
        this.tsmiLocalGridViewIntegritySha1.Text = "SHA1";
        this.tsmiLocalGridViewIntegritySha1.Click += new System.EventHandler(this.tsmiLocalGridViewIntegritySha1_Click);
        //
        // tsmiLocalGridViewPGP
        //
        this.tsmiLocalGridViewPGP.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLocalGridViewPGPEncrypt,
            this.tsmiLocalGridViewPGPDecrypt});
        this.tsmiLocalGridViewPGP.Name = "tsmiLocalGridViewPGP";
        this.tsmiLocalGridViewPGP.Size = new System.Drawing.Size(205, 22);
        this.tsmiLocalGridViewPGP.Text = "PGP";
        //
        // tsmiLocalGridViewPGPEncrypt
        //
        this.tsmiLocalGridViewPGPEncrypt.Name = "tsmiLocalGridViewPGPEncrypt";
        this.tsmiLocalGridViewPGPEncrypt.Size = new System.Drawing.Size(123, 22);
        this.tsmiLocalGridViewPGPEncrypt.Text = "Encrypt";
        this.tsmiLocalGridViewPGPEncrypt.Click += new System.EventHandler(this.tsmiLocalGridViewPGPEncrypt_Click);
        //
        // tsmiLocalGridViewPGPDecrypt
        //
        this.tsmiLocalGridViewPGPDecrypt.Name = "tsmiLocalGridViewPGPDecrypt";
        this.tsmiLocalGridViewPGPDecrypt.Size = new System.Drawing.Size(123, 22);
        this.tsmiLocalGridViewPGPDecrypt.Text = "Decrypt";
        this.tsmiLocalGridViewPGPDecrypt.Click += new System.EventHandler(this.tsmiLocalGridViewPGPDecrypt_Click);
        //
        // toolStripSeparator3
        //
        this.toolStripSeparator3.Name = "toolStripSeparator3";
        this.toolStripSeparator3.Size = new System.Drawing.Size(202, 6);
        //
        // tsmiLocalGridViewNew
        //
        this.tsmiLocalGridViewNew.Name = "tsmiLocalGridViewNew";
        this.tsmiLocalGridViewNew.Size = new System.Drawing.Size(205, 22);
        this.tsmiLocalGridViewNew.Text = "New Folder";
        this.tsmiLocalGridViewNew.Click += new System.EventHandler(this.tsmiLocalGridViewNew_Click);
        //
        // tsmiLocalGridViewDelete
        //
        this.tsmiLocalGridViewDelete.Name = "tsmiLocalGridViewDelete";
        this.tsmiLocalGridViewDelete.Size = new System.Drawing.Size(205, 22);
        this.tsmiLocalGridViewDelete.Text = "Delete";
        this.tsmiLocalGridViewDelete.Click += new System.EventHandler(this.tsmiLocalGridViewDelete_Click);
        //
        // toolStripMenuItem1
        //
        this.toolStripMenuItem1.Name = "toolStripMenuItem1";
        this.toolStripMenuItem1.Size = new System.Drawing.Size(202, 6);
        //
        // tsmiLocalGridViewProperties
        //
        this.tsmiLocalGridViewProperties.Name = "tsmiLocalGridViewProperties";
        this.tsmiLocalGridViewProperties.Size = new System.Drawing.Size(205, 22);
        this.tsmiLocalGridViewProperties.Text = "Properties";
        this.tsmiLocalGridViewProperties.Click += new System.EventHandler(this.tsmiLocalGridViewProperties_Click);
        //
        // tbLocalCurrentDir
        //
        this.tbLocalCurrentDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right));
        this.tbLocalCurrentDir.BackColor = System.Drawing.SystemColors.Info;
        this.tbLocalCurrentDir.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.tbLocalCurrentDir.Location = new System.Drawing.Point(7, 6);
        this.tbLocalCurrentDir.Name = "tbLocalCurrentDir";
        this.tbLocalCurrentDir.Size = new System.Drawing.Size(452, 13);
        this.tbLocalCurrentDir.TabIndex = 18;
        //
        // btnDownload
        //
        this.btnDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnDownload.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
        this.btnDownload.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.btnDownload.Image = ((System.Drawing.Image)(resources.GetObject("btnDownload.Image")));
        this.btnDownload.Location = new System.Drawing.Point(503, 94);
        this.btnDownload.Name = "btnDownload";
        this.btnDownload.Size = new System.Drawing.Size(32, 20);
        this.btnDownload.TabIndex = 9;
        this.btnDownload.UseVisualStyleBackColor = false;
        this.btnDownload.Click += new System.EventHandler(this.btnTransferRemoteToLocal_Click);
        //
        // btnUpload
        //
        this.btnUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnUpload.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
        this.btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        this.btnUpload.Image = ((System.Drawing.Image)(resources.GetObject("btnUpload.Image")));
        this.btnUpload.Location = new System.Drawing.Point(503, 70);
        this.btnUpload.Name = "btnUpload";
        this.btnUpload.Size = new System.Drawing.Size(32, 20);
        this.btnUpload.TabIndex = 8;
        this.btnUpload.UseVisualStyleBackColor = false;
        this.btnUpload.Click += new System.EventHandler(this.btnTransferLocalToRemote_Click);
        //
        // tbRemoteCurrentDir
        //
        this.tbRemoteCurrentDir.AcceptsReturn = true;
        this.tbRemoteCurrentDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right));
        this.tbRemoteCurrentDir.BackColor = System.Drawing.SystemColors.Info;
        this.tbRemoteCurrentDir.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.tbRemoteCurrentDir.Location = new System.Drawing.Point(6, 6);
        this.tbRemoteCurrentDir.Name = "tbRemoteCurrentDir";
        this.tbRemoteCurrentDir.Size = new System.Drawing.Size(438, 13);
        this.tbRemoteCurrentDir.TabIndex = 22;
        //
        // scRemote
        //
        this.scRemote.Dock = System.Windows.Forms.DockStyle.Fill;
        this.scRemote.Location = new System.Drawing.Point(2, 25);
        this.scRemote.Name = "scRemote";
        //
        // scRemote.Panel1
        //
        this.scRemote.Panel1.Controls.Add(this.tvRemote);
        //
        // scRemote.Panel2
        //
        this.scRemote.Panel2.Controls.Add(this.gvRemote);
        this.scRemote.Size = new System.Drawing.Size(553, 231);
        this.scRemote.SplitterDistance = 175;
        this.scRemote.TabIndex = 1;
        //
        // tvRemote
        //
        this.tvRemote.ContextMenuStrip = this.cmsRemoteTree;
        this.tvRemote.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tvRemote.HideSelection = false;
        this.tvRemote.ImageIndex = 0;
        this.tvRemote.ImageList = ilRemote;
        this.tvRemote.Location = new System.Drawing.Point(0, 0);
        this.tvRemote.Name = "tvRemote";
        this.tvRemote.SelectedImageIndex = 0;
        this.tvRemote.Size = new System.Drawing.Size(175, 231);
        this.tvRemote.StateImageList = ilLocal;
        this.tvRemote.TabIndex = 0;
        this.tvRemote.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvRemote_AfterSelect);
        //
        // cmsRemoteTree
        //
        this.cmsRemoteTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRemoteTreeDownload,
            this.toolStripSeparator16,
            this.tsmiRemoteTreeDirUp,
            this.toolStripMenuItem5,
            this.tsmiRemoteTreeNew,
            this.tsmiRemoteTreeDelete,
            this.toolStripSeparator15,
            this.tsmiRemoteTreeClose});
        this.cmsRemoteTree.Name = "cmsRemoteTree";
        this.cmsRemoteTree.Size = new System.Drawing.Size(154, 132);
        this.cmsRemoteTree.Opening += new System.ComponentModel.CancelEventHandler(this.cmsRemoteTree_Opening);
        //
        // tsmiRemoteTreeDownload
        //
        this.tsmiRemoteTreeDownload.Name = "tsmiRemoteTreeDownload";
        this.tsmiRemoteTreeDownload.Size = new System.Drawing.Size(153, 22);
        this.tsmiRemoteTreeDownload.Text = "Download";
        this.tsmiRemoteTreeDownload.Click += new System.EventHandler(this.tsmiRemoteTreeDownload_Click);
        //
        // toolStripSeparator16
        //
        this.toolStripSeparator16.Name = "toolStripSeparator16";
        this.toolStripSeparator16.Size = new System.Drawing.Size(150, 6);
        //
        // tsmiRemoteTreeDirUp
        //
        this.tsmiRemoteTreeDirUp.Name = "tsmiRemoteTreeDirUp";
        this.tsmiRemoteTreeDirUp.Size = new System.Drawing.Size(153, 22);
        this.tsmiRemoteTreeDirUp.Text = "Up";
        this.tsmiRemoteTreeDirUp.Click += new System.EventHandler(this.tsmiRemoteTreeDirUp_Click);
        //
        // toolStripMenuItem5
        //
        this.toolStripMenuItem5.Name = "toolStripMenuItem5";
        this.toolStripMenuItem5.Size = new System.Drawing.Size(150, 6);
        //
        // tsmiRemoteTreeNew
        //
        this.tsmiRemoteTreeNew.Name = "tsmiRemoteTreeNew";
        this.tsmiRemoteTreeNew.Size = new System.Drawing.Size(153, 22);
        this.tsmiRemoteTreeNew.Text = "New Directory";
        this.tsmiRemoteTreeNew.Click += new System.EventHandler(this.tsmiRemoteTreeNew_Click);
        //
        // tsmiRemoteTreeDelete
        //
        this.tsmiRemoteTreeDelete.Name = "tsmiRemoteTreeDelete";
        this.tsmiRemoteTreeDelete.Size = new System.Drawing.Size(153, 22);
        this.tsmiRemoteTreeDelete.Text = "Delete";
        this.tsmiRemoteTreeDelete.Click += new System.EventHandler(this.tsmiRemoteTreeDelete_Click);
        //
        // toolStripSeparator15
        //
        this.toolStripSeparator15.Name = "toolStripSeparator15";
        this.toolStripSeparator15.Size = new System.Drawing.Size(150, 6);
        //
        // tsmiRemoteTreeClose
        //
        this.tsmiRemoteTreeClose.Name = "tsmiRemoteTreeClose";
        this.tsmiRemoteTreeClose.Size = new System.Drawing.Size(153, 22);
        this.tsmiRemoteTreeClose.Text = "Close";
        this.tsmiRemoteTreeClose.Click += new System.EventHandler(this.tsmiRemoteTreeClose_Click);
        //
        // gvRemote
        //
        this.gvRemote.AllowDrop = true;
        this.gvRemote.AllowUserToAddRows = false;
        this.gvRemote.AllowUserToOrderColumns = true;
        this.gvRemote.AllowUserToResizeRows = false;
        this.gvRemote.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
        this.gvRemote.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.gvRemote.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
        this.gvRemote.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.gvRemote.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
        this.gvRemote.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.gvRemote.ContextMenuStrip = this.cmsRemoteGridView;
        dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.gvRemote.DefaultCellStyle = dataGridViewCellStyle5;
        this.gvRemote.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gvRemote.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
        this.gvRemote.GridColor = System.Drawing.SystemColors.ControlLightLight;
        this.gvRemote.Location = new System.Drawing.Point(0, 0);
        this.gvRemote.Name = "gvRemote";
        this.gvRemote.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.gvRemote.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
        this.gvRemote.RowHeadersVisible = false;
        this.gvRemote.RowHeadersWidth = 20;
        this.gvRemote.RowTemplate.Height = 17;
        this.gvRemote.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.gvRemote.Size = new System.Drawing.Size(374, 231);
        this.gvRemote.TabIndex = 7;
        this.gvRemote.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.gvRemote_UserDeletingRow);
        this.gvRemote.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvRemote_CellMouseDown);
        this.gvRemote.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvRemote_CellMouseDoubleClick);
        this.gvRemote.DragEnter += new System.Windows.Forms.DragEventHandler(this.gvRemote_DragEnter);
        this.gvRemote.DragDrop += new System.Windows.Forms.DragEventHandler(this.gvRemote_DragDrop);
        this.gvRemote.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gvRemote_KeyPress);
        //
        // cmsRemoteGridView
        //
        this.cmsRemoteGridView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiRemoteGridViewDownload,
            this.toolStripMenuItem7,
            this.tsmiRemoteGridViewOpen,
            this.tsmiRemoteGridViewEdit,
            this.toolStripMenuItem2,
            this.tsmiRemoteGridViewNew,
            this.tsmiRemoteGridViewDelete,
            this.toolStripSeparator13,
            this.tsmiRemoteGridViewProperties});
        this.cmsRemoteGridView.Name = "cmsRemoteTree";
        this.cmsRemoteGridView.Size = new System.Drawing.Size(154, 154);
        this.cmsRemoteGridView.Opening += new System.ComponentModel.CancelEventHandler(this.cmsRemoteGridView_Opening);
        //
        // tsmiRemoteGridViewDownload
        //
        this.tsmiRemoteGridViewDownload.Name = "tsmiRemoteGridViewDownload";
        this.tsmiRemoteGridViewDownload.Size = new System.Drawing.Size(153, 22);
        this.tsmiRemoteGridViewDownload.Text = "Download";
        this.tsmiRemoteGridViewDownload.Click += new System.EventHandler(this.tsmiRemoteGridViewDownload_Click);
        //
        // toolStripMenuItem7
        //
        this.toolStripMenuItem7.Name = "toolStripMenuItem7";
        this.toolStripMenuItem7.Size = new System.Drawing.Size(150, 6);
        //
        // tsmiRemoteGridViewOpen
        //
        this.tsmiRemoteGridViewOpen.Name = "tsmiRemoteGridViewOpen";
        this.tsmiRemoteGridViewOpen.Size = new System.Drawing.Size(153, 22);
        this.tsmiRemoteGridViewOpen.Text = "Open";
        this.tsmiRemoteGridViewOpen.Click += new System.EventHandler(this.tsmiRemoteGridViewView_Click);
        //
        // tsmiRemoteGridViewEdit
        //
        this.tsmiRemoteGridViewEdit.Name = "tsmiRemoteGridViewEdit";
        this.tsmiRemoteGridViewEdit.Size = new System.Drawing.Size(153, 22);
        this.tsmiRemoteGridViewEdit.Text = "Edit";
        this.tsmiRemoteGridViewEdit.Click += new System.EventHandler(this.tsmiRemoteGridViewEdit_Click);
        //
        // toolStripMenuItem2
        //
        this.toolStripMenuItem2.Name = "toolStripMenuItem2";
        this.toolStripMenuItem2.Size = new System.Drawing.Size(150, 6);
        //
        // tsmiRemoteGridViewNew
        //
        this.tsmiRemoteGridViewNew.Name = "tsmiRemoteGridViewNew";
        this.tsmiRemoteGridViewNew.Size = new System.Drawing.Size(153, 22);
        this.tsmiRemoteGridViewNew.Text = "New Directory";
        this.tsmiRemoteGridViewNew.Click += new System.EventHandler(this.tsmiRemoteGridViewNew_Click);
        //
        // tsmiRemoteGridViewDelete
        //
        this.tsmiRemoteGridViewDelete.Name = "tsmiRemoteGridViewDelete";
        this.tsmiRemoteGridViewDelete.Size = new System.Drawing.Size(153, 22);
        this.tsmiRemoteGridViewDelete.Text = "Delete";
        this.tsmiRemoteGridViewDelete.Click += new System.EventHandler(this.tsmiRemoteGridViewDelete_Click);
        //
        // toolStripSeparator13
        //
        this.toolStripSeparator13.Name = "toolStripSeparator13";
        this.toolStripSeparator13.Size = new System.Drawing.Size(150, 6);
        //
        // tsmiRemoteGridViewProperties
        //
        this.tsmiRemoteGridViewProperties.Name = "tsmiRemoteGridViewProperties";
        this.tsmiRemoteGridViewProperties.Size = new System.Drawing.Size(153, 22);
        this.tsmiRemoteGridViewProperties.Text = "Properties";
        this.tsmiRemoteGridViewProperties.Click += new System.EventHandler(this.tsmiRemoteGridViewChangeProperties_Click);
        //
        // tcInfo
        //
        this.tcInfo.Controls.Add(this.tpDialog);
        this.tcInfo.Controls.Add(this.tpEditor);
        this.tcInfo.Controls.Add(this.tpCommand);
        this.tcInfo.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tcInfo.Location = new System.Drawing.Point(0, 0);
        this.tcInfo.Margin = new System.Windows.Forms.Padding(0);
        this.tcInfo.Multiline = true;
        this.tcInfo.Name = "tcInfo";
        this.tcInfo.Padding = new System.Drawing.Point(0, 0);
        this.tcInfo.SelectedIndex = 0;
        this.tcInfo.Size = new System.Drawing.Size(1105, 133);
        this.tcInfo.TabIndex = 0;
        //
        // tpDialog
        //
        this.tpDialog.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
        this.tpDialog.Controls.Add(this.rtbDialog);
        this.tpDialog.Location = new System.Drawing.Point(4, 22);
        this.tpDialog.Margin = new System.Windows.Forms.Padding(5, 50, 5, 5);
        this.tpDialog.Name = "tpDialog";
        this.tpDialog.Padding = new System.Windows.Forms.Padding(5);
        this.tpDialog.Size = new System.Drawing.Size(1097, 107);
        this.tpDialog.TabIndex = 0;
        this.tpDialog.Text = "Dialog";
        //
        // rtbDialog
        //
        this.rtbDialog.BackColor = System.Drawing.SystemColors.Window;
        this.rtbDialog.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.rtbDialog.ContextMenuStrip = this.cmsDialog;
        this.rtbDialog.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rtbDialog.Location = new System.Drawing.Point(5, 5);
        this.rtbDialog.Name = "rtbDialog";
        this.rtbDialog.ReadOnly = true;
        this.rtbDialog.Size = new System.Drawing.Size(1087, 97);
        this.rtbDialog.TabIndex = 2;
        this.rtbDialog.Text = "";
        this.rtbDialog.WordWrap = false;
        this.rtbDialog.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rtbDialog_LinkClicked);
        //
        // cmsDialog
        //
        this.cmsDialog.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDialogCopy,
            this.toolStripSeparator10,
            this.tsmiDialogSelectAll,
            this.toolStripSeparator11,
            this.tsmiDialogClearAll});
        this.cmsDialog.Name = "cmsRemoteTree";
        this.cmsDialog.Size = new System.Drawing.Size(129, 82);
        //
        // tsmiDialogCopy
        //
        this.tsmiDialogCopy.Name = "tsmiDialogCopy";
        this.tsmiDialogCopy.Size = new System.Drawing.Size(128, 22);
        this.tsmiDialogCopy.Text = "Copy";
        this.tsmiDialogCopy.Click += new System.EventHandler(this.tsmiDialogCopy_Click);
        //
        // toolStripSeparator10
        //
        this.toolStripSeparator10.Name = "toolStripSeparator10";
        this.toolStripSeparator10.Size = new System.Drawing.Size(125, 6);
        //
        // tsmiDialogSelectAll
        //
        this.tsmiDialogSelectAll.Name = "tsmiDialogSelectAll";
        this.tsmiDialogSelectAll.Size = new System.Drawing.Size(128, 22);
        this.tsmiDialogSelectAll.Text = "Select All";
        this.tsmiDialogSelectAll.Click += new System.EventHandler(this.tsmiDialogSelectAll_Click);
        //
        // toolStripSeparator11
        //
        this.toolStripSeparator11.Name = "toolStripSeparator11";
        this.toolStripSeparator11.Size = new System.Drawing.Size(125, 6);
        //
        // tsmiDialogClearAll
        //
        this.tsmiDialogClearAll.Name = "tsmiDialogClearAll";
        this.tsmiDialogClearAll.Size = new System.Drawing.Size(128, 22);
        this.tsmiDialogClearAll.Text = "Clear All";
        this.tsmiDialogClearAll.Click += new System.EventHandler(this.tsmiDialogClearAll_Click);
        //
        // tpEditor
        //
        this.tpEditor.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
        this.tpEditor.Controls.Add(this.lblEditorStatus);
        this.tpEditor.Controls.Add(this.lblEditorFileName);
        this.tpEditor.Controls.Add(this.tsEditor);
        this.tpEditor.Controls.Add(this.rtbEditor);
        this.tpEditor.Location = new System.Drawing.Point(4, 22);
        this.tpEditor.Margin = new System.Windows.Forms.Padding(5);
        this.tpEditor.Name = "tpEditor";
        this.tpEditor.Padding = new System.Windows.Forms.Padding(5);
        this.tpEditor.Size = new System.Drawing.Size(1097, 107);
        this.tpEditor.TabIndex = 1;
        this.tpEditor.Text = "Editor";
        //
        // lblEditorStatus
        //
        this.lblEditorStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.lblEditorStatus.AutoSize = true;
        this.lblEditorStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblEditorStatus.ForeColor = System.Drawing.Color.Green;
        this.lblEditorStatus.Location = new System.Drawing.Point(6, 77);
        this.lblEditorStatus.Name = "lblEditorStatus";
        this.lblEditorStatus.Size = new System.Drawing.Size(74, 13);
        this.lblEditorStatus.TabIndex = 7;
        this.lblEditorStatus.Text = "lblEditorStatus";
        this.lblEditorStatus.TextAlign = ContentAlignment.BottomLeft;
        //
        // lblEditorFileName
        //
        this.lblEditorFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.lblEditorFileName.AutoSize = true;
        this.lblEditorFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblEditorFileName.Location = new System.Drawing.Point(106, 78);
        this.lblEditorFileName.Name = "lblEditorFileName";
        this.lblEditorFileName.Size = new System.Drawing.Size(87, 13);
        this.lblEditorFileName.TabIndex = 6;
        this.lblEditorFileName.Text = "lblEditorFileName";
        //
        // tsEditor
        //
        this.tsEditor.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.tsEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnEditorSave,
            this.toolStripSeparator6,
            this.btnEditorCut,
            this.btnEditorCopy,
            this.btnEditorPaste,
            this.btnEditorCopyToClipboard,
            this.toolStripSeparator7,
            this.btnEditorUndo,
            this.btnEditorRedo});
        this.tsEditor.Location = new System.Drawing.Point(5, 5);
        this.tsEditor.Name = "tsEditor";
        this.tsEditor.Size = new System.Drawing.Size(1087, 25);
        this.tsEditor.TabIndex = 4;
        //
        // btnEditorSave
        //
        this.btnEditorSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnEditorSave.Enabled = false;
        this.btnEditorSave.Image = ((System.Drawing.Image)(resources.GetObject("btnEditorSave.Image")));
        this.btnEditorSave.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnEditorSave.Name = "btnEditorSave";
        this.btnEditorSave.Size = new System.Drawing.Size(23, 22);
        this.btnEditorSave.ToolTipText = "Save to Server";
        this.btnEditorSave.Click += new System.EventHandler(this.btnEditorSave_Click);
        //
        // toolStripSeparator6
        //
        this.toolStripSeparator6.Name = "toolStripSeparator6";
        this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
        //
        // btnEditorCut
        //
        this.btnEditorCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnEditorCut.Enabled = false;
        this.btnEditorCut.Image = ((System.Drawing.Image)(resources.GetObject("btnEditorCut.Image")));
        this.btnEditorCut.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnEditorCut.Name = "btnEditorCut";
        this.btnEditorCut.Size = new System.Drawing.Size(23, 22);
        this.btnEditorCut.Text = "toolStripButton1";
        this.btnEditorCut.ToolTipText = "Cut";
        this.btnEditorCut.Click += new System.EventHandler(this.btnEditorCut_Click);
        //
        // btnEditorCopy
        //
        this.btnEditorCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnEditorCopy.Enabled = false;
        this.btnEditorCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnEditorCopy.Image")));
        this.btnEditorCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnEditorCopy.Name = "btnEditorCopy";
        this.btnEditorCopy.Size = new System.Drawing.Size(23, 22);
        this.btnEditorCopy.Text = "toolStripButton2";
        this.btnEditorCopy.ToolTipText = "Copy";
        this.btnEditorCopy.Click += new System.EventHandler(this.btnEditorCopy_Click);
        //
        // btnEditorPaste
        //
        this.btnEditorPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnEditorPaste.Enabled = false;
        this.btnEditorPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnEditorPaste.Image")));
        this.btnEditorPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnEditorPaste.Name = "btnEditorPaste";
        this.btnEditorPaste.Size = new System.Drawing.Size(23, 22);
        this.btnEditorPaste.Text = "toolStripButton3";
        this.btnEditorPaste.ToolTipText = "Paste";
        this.btnEditorPaste.Click += new System.EventHandler(this.btnEditorPaste_Click);
        //
        // btnEditorCopyToClipboard
        //
        this.btnEditorCopyToClipboard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnEditorCopyToClipboard.Image = ((System.Drawing.Image)(resources.GetObject("btnEditorCopyToClipboard.Image")));
        this.btnEditorCopyToClipboard.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnEditorCopyToClipboard.Name = "btnEditorCopyToClipboard";
        this.btnEditorCopyToClipboard.Size = new System.Drawing.Size(23, 22);
        this.btnEditorCopyToClipboard.ToolTipText = "Copy to Clipboard";
        this.btnEditorCopyToClipboard.Click += new System.EventHandler(this.btnEditorCopyToClipboard_Click);
        //
        // toolStripSeparator7
        //
        this.toolStripSeparator7.Name = "toolStripSeparator7";
        this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
        //
        // btnEditorUndo
        //
        this.btnEditorUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnEditorUndo.Enabled = false;
        this.btnEditorUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnEditorUndo.Image")));
        this.btnEditorUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnEditorUndo.Name = "btnEditorUndo";
        this.btnEditorUndo.Size = new System.Drawing.Size(23, 22);
        this.btnEditorUndo.Text = "toolStripButton4";
        this.btnEditorUndo.ToolTipText = "Undo";
        this.btnEditorUndo.Click += new System.EventHandler(this.btnEditorUndo_Click);
        //
        // btnEditorRedo
        //
        this.btnEditorRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnEditorRedo.Enabled = false;
        this.btnEditorRedo.Image = ((System.Drawing.Image)(resources.GetObject("btnEditorRedo.Image")));
        this.btnEditorRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnEditorRedo.Name = "btnEditorRedo";
        this.btnEditorRedo.Size = new System.Drawing.Size(23, 22);
        this.btnEditorRedo.Text = "toolStripButton5";
        this.btnEditorRedo.ToolTipText = "Redo";
        this.btnEditorRedo.Click += new System.EventHandler(this.btnEditorRedo_Click);
        //
        // rtbEditor
        //
        this.rtbEditor.AcceptsTab = true;
        this.rtbEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.rtbEditor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.rtbEditor.ContextMenuStrip = this.cmsEditor;
        this.rtbEditor.DetectUrls = false;
        this.rtbEditor.Enabled = false;
        this.rtbEditor.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.rtbEditor.Location = new System.Drawing.Point(3, 29);
        this.rtbEditor.Name = "rtbEditor";
        this.rtbEditor.Size = new System.Drawing.Size(1086, 47);
        this.rtbEditor.TabIndex = 3;
        this.rtbEditor.Text = "";
        //
        // cmsEditor
        //
        this.cmsEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEditorRedo,
            this.tsmiEditorUndo,
            this.toolStripSeparator4,
            this.tsmiEditorCut,
            this.tsmiEditorCopy,
            this.tsmiEditorPaste,
            this.tsmiEditorDelete,
            this.toolStripSeparator5,
            this.tsmiEditorSelectAll});
        this.cmsEditor.Name = "cmsRemoteTree";
        this.cmsEditor.Size = new System.Drawing.Size(129, 170);
        //
        // tsmiEditorRedo
        //
        this.tsmiEditorRedo.Image = ((System.Drawing.Image)(resources.GetObject("tsmiEditorRedo.Image")));
        this.tsmiEditorRedo.Name = "tsmiEditorRedo";
        this.tsmiEditorRedo.Size = new System.Drawing.Size(128, 22);
        this.tsmiEditorRedo.Text = "Redo";
        this.tsmiEditorRedo.Click += new System.EventHandler(this.tsmiEditorRedo_Click);
        //
        // tsmiEditorUndo
        //
        this.tsmiEditorUndo.Image = ((System.Drawing.Image)(resources.GetObject("tsmiEditorUndo.Image")));
        this.tsmiEditorUndo.Name = "tsmiEditorUndo";
        this.tsmiEditorUndo.Size = new System.Drawing.Size(128, 22);
        this.tsmiEditorUndo.Text = "Undo";
        this.tsmiEditorUndo.Click += new System.EventHandler(this.tsmiEditorUndo_Click);
        //
        // toolStripSeparator4
        //
        this.toolStripSeparator4.Name = "toolStripSeparator4";
        this.toolStripSeparator4.Size = new System.Drawing.Size(125, 6);
        //
        // tsmiEditorCut
        //
        this.tsmiEditorCut.Image = ((System.Drawing.Image)(resources.GetObject("tsmiEditorCut.Image")));
        this.tsmiEditorCut.Name = "tsmiEditorCut";
        this.tsmiEditorCut.Size = new System.Drawing.Size(128, 22);
        this.tsmiEditorCut.Text = "Cut";
        this.tsmiEditorCut.Click += new System.EventHandler(this.tsmiEditorCut_Click);
        //
        // tsmiEditorCopy
        //
        this.tsmiEditorCopy.Image = ((System.Drawing.Image)(resources.GetObject("tsmiEditorCopy.Image")));
        this.tsmiEditorCopy.Name = "tsmiEditorCopy";
        this.tsmiEditorCopy.Size = new System.Drawing.Size(128, 22);
        this.tsmiEditorCopy.Text = "Copy";
        this.tsmiEditorCopy.Click += new System.EventHandler(this.tsmiEditorCopy_Click);
        //
        // tsmiEditorPaste
        //
        this.tsmiEditorPaste.Image = ((System.Drawing.Image)(resources.GetObject("tsmiEditorPaste.Image")));
        this.tsmiEditorPaste.Name = "tsmiEditorPaste";
        this.tsmiEditorPaste.Size = new System.Drawing.Size(128, 22);
        this.tsmiEditorPaste.Text = "Paste";
        this.tsmiEditorPaste.Click += new System.EventHandler(this.tsmiEditorPaste_Click);
        //
        // tsmiEditorDelete
        //
        this.tsmiEditorDelete.Name = "tsmiEditorDelete";
        this.tsmiEditorDelete.Size = new System.Drawing.Size(128, 22);
        this.tsmiEditorDelete.Text = "Delete";
        this.tsmiEditorDelete.Click += new System.EventHandler(this.tsmiEditorDelete_Click);
        //
        // toolStripSeparator5
        //
        this.toolStripSeparator5.Name = "toolStripSeparator5";
        this.toolStripSeparator5.Size = new System.Drawing.Size(125, 6);
        //
        // tsmiEditorSelectAll
        //
        this.tsmiEditorSelectAll.Name = "tsmiEditorSelectAll";
        this.tsmiEditorSelectAll.Size = new System.Drawing.Size(128, 22);
        this.tsmiEditorSelectAll.Text = "Select All";
        this.tsmiEditorSelectAll.Click += new System.EventHandler(this.tsmiEditorSelectAll_Click);
        //
        // tpCommand
        //
        this.tpCommand.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
        this.tpCommand.Controls.Add(this.rtbCommand);
        this.tpCommand.Location = new System.Drawing.Point(4, 22);
        this.tpCommand.Margin = new System.Windows.Forms.Padding(5);
        this.tpCommand.Name = "tpCommand";
        this.tpCommand.Padding = new System.Windows.Forms.Padding(5);
        this.tpCommand.Size = new System.Drawing.Size(1097, 107);
        this.tpCommand.TabIndex = 2;
        this.tpCommand.Text = "Command";
        //
        // rtbCommand
        //
        this.rtbCommand.BackColor = System.Drawing.SystemColors.Window;
        this.rtbCommand.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.rtbCommand.ContextMenuStrip = this.cmsCommand;
        this.rtbCommand.DetectUrls = false;
        this.rtbCommand.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rtbCommand.Location = new System.Drawing.Point(5, 5);
        this.rtbCommand.Name = "rtbCommand";
        this.rtbCommand.Size = new System.Drawing.Size(1087, 97);
        this.rtbCommand.TabIndex = 3;
        this.rtbCommand.Text = "";
        this.rtbCommand.WordWrap = false;
        this.rtbCommand.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtbCommand_KeyDown);
        this.rtbCommand.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rtbCommand_KeyPress);
        //
        // cmsCommand
        //
        this.cmsCommand.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCommandCut,
            this.tsmiCommandCopy,
            this.tsmiCommandPaste,
            this.toolStripSeparator2,
            this.tsmiCommandClearAll});
        this.cmsCommand.Name = "cmsRemoteTree";
        this.cmsCommand.Size = new System.Drawing.Size(125, 98);
        //
        // tsmiCommandCut
        //
        this.tsmiCommandCut.Name = "tsmiCommandCut";
        this.tsmiCommandCut.Size = new System.Drawing.Size(124, 22);
        this.tsmiCommandCut.Text = "Cut";
        this.tsmiCommandCut.Click += new System.EventHandler(this.tsmiCommandCut_Click);
        //
        // tsmiCommandCopy
        //
        this.tsmiCommandCopy.Name = "tsmiCommandCopy";
        this.tsmiCommandCopy.Size = new System.Drawing.Size(124, 22);
        this.tsmiCommandCopy.Text = "Copy";
        this.tsmiCommandCopy.Click += new System.EventHandler(this.tsmiCommandCopy_Click);
        //
        // tsmiCommandPaste
        //
        this.tsmiCommandPaste.Name = "tsmiCommandPaste";
        this.tsmiCommandPaste.Size = new System.Drawing.Size(124, 22);
        this.tsmiCommandPaste.Text = "Paste";
        this.tsmiCommandPaste.Click += new System.EventHandler(this.tsmiCommandPaste_Click);
        //
        // toolStripSeparator2
        //
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(121, 6);
        //
        // tsmiCommandClearAll
        //
        this.tsmiCommandClearAll.Name = "tsmiCommandClearAll";
        this.tsmiCommandClearAll.Size = new System.Drawing.Size(124, 22);
        this.tsmiCommandClearAll.Text = "Clear All";
        this.tsmiCommandClearAll.Click += new System.EventHandler(this.tsmiCommandClearAll_Click);
        //
        // tmKeepAlive
        //
        this.tmKeepAlive.Enabled = true;
        this.tmKeepAlive.Interval = 60000;
        this.tmKeepAlive.Tick += new System.EventHandler(this.tmKeepAlive_Tick);
        //
        // tsMain
        //
        this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3,
            this.tscbProfiles,
            this.tsbtnEdit,
            this.tsbtnOpen,
            this.tsbtnStop,
            this.tsbtnRefresh,
            this.toolStripSeparator9,
            this.tsbtnEncrypt,
            this.tsbtnDecrypt,
            this.toolStripSeparator8,
            this.toolStripLabel1,
            this.tstbUserName,
            this.toolStripLabel2,
            this.tstbPassword,
            this.tsbtnRemoteDirUp,
            this.tscbRemoteFileTransferType,
            this.tscbRemoteFileMode});
        this.tsMain.Location = new System.Drawing.Point(0, 24);
        this.tsMain.Name = "tsMain";
        this.tsMain.Size = new System.Drawing.Size(1109, 25);
        this.tsMain.TabIndex = 37;
        this.tsMain.Text = "toolStrip1";
        //
        // toolStripLabel3
        //
        this.toolStripLabel3.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
        this.toolStripLabel3.Name = "toolStripLabel3";
        this.toolStripLabel3.Size = new System.Drawing.Size(46, 22);
        this.toolStripLabel3.Text = "FTP Site";
        //
        // tscbProfiles
        //
        this.tscbProfiles.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.tscbProfiles.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.tscbProfiles.AutoToolTip = true;
        this.tscbProfiles.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
        this.tscbProfiles.MaxDropDownItems = 12;
        this.tscbProfiles.Name = "tscbProfiles";
        this.tscbProfiles.Size = new System.Drawing.Size(180, 25);
        this.tscbProfiles.Sorted = true;
        this.tscbProfiles.ToolTipText = "Hostname, Profile Name or IP address of FTP server";
        this.tscbProfiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tscbProfiles_KeyDown);
        this.tscbProfiles.SelectedIndexChanged += new System.EventHandler(this.tscbProfiles_SelectedIndexChanged);
        this.tscbProfiles.TextChanged += new System.EventHandler(this.tscbProfiles_TextChanged);
        //
        // tsbtnEdit
        //
        this.tsbtnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbtnEdit.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnEdit.Image")));
        this.tsbtnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbtnEdit.Name = "tsbtnEdit";
        this.tsbtnEdit.Size = new System.Drawing.Size(23, 22);
        this.tsbtnEdit.Text = "Edit FTP Profile";
        this.tsbtnEdit.Click += new System.EventHandler(this.tsbtnEdit_Click);
        //
        // tsbtnOpen
        //
        this.tsbtnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbtnOpen.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnOpen.Image")));
        this.tsbtnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbtnOpen.Name = "tsbtnOpen";
        this.tsbtnOpen.Size = new System.Drawing.Size(23, 22);
        this.tsbtnOpen.ToolTipText = "Connect to FTP Server";
        this.tsbtnOpen.Click += new System.EventHandler(this.tsbtnConnect_Click);
        //
        // tsbtnStop
        //
        this.tsbtnStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbtnStop.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnStop.Image")));
        this.tsbtnStop.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbtnStop.Name = "tsbtnStop";
        this.tsbtnStop.Size = new System.Drawing.Size(23, 22);
        this.tsbtnStop.Text = "toolStripButton3";
        this.tsbtnStop.ToolTipText = "Stop";
        this.tsbtnStop.Click += new System.EventHandler(this.tsbtnStop_Click);
        //
        // tsbtnRefresh
        //
        this.tsbtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbtnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRefresh.Image")));
        this.tsbtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbtnRefresh.Name = "tsbtnRefresh";
        this.tsbtnRefresh.Size = new System.Drawing.Size(23, 22);
        this.tsbtnRefresh.Text = "toolStripButton1";
        this.tsbtnRefresh.ToolTipText = "Refresh";
        this.tsbtnRefresh.Click += new System.EventHandler(this.tsbtnRefresh_Click);
        //
        // toolStripSeparator9
        //
        this.toolStripSeparator9.Name = "toolStripSeparator9";
        this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
        //
        // tsbtnEncrypt
        //
        this.tsbtnEncrypt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbtnEncrypt.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnEncrypt.Image")));
        this.tsbtnEncrypt.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbtnEncrypt.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
        this.tsbtnEncrypt.Name = "tsbtnEncrypt";
        this.tsbtnEncrypt.Size = new System.Drawing.Size(23, 22);
        this.tsbtnEncrypt.Text = "toolStripButton2";
        this.tsbtnEncrypt.ToolTipText = "Encrypt (OpenPGP)";
        this.tsbtnEncrypt.Click += new System.EventHandler(this.tsbtnEncrypt_Click);
        //
        // tsbtnDecrypt
        //
        this.tsbtnDecrypt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbtnDecrypt.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnDecrypt.Image")));
        this.tsbtnDecrypt.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbtnDecrypt.Name = "tsbtnDecrypt";
        this.tsbtnDecrypt.Size = new System.Drawing.Size(23, 22);
        this.tsbtnDecrypt.Text = "toolStripButton1";
        this.tsbtnDecrypt.ToolTipText = "Decrypt (OpenPGP)";
        this.tsbtnDecrypt.Click += new System.EventHandler(this.tsbtnDecrypt_Click);
        //
        // toolStripSeparator8
        //
        this.toolStripSeparator8.Name = "toolStripSeparator8";
        this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
        //
        // toolStripLabel1
        //
        this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
        this.toolStripLabel1.Name = "toolStripLabel1";
        this.toolStripLabel1.Size = new System.Drawing.Size(55, 22);
        this.toolStripLabel1.Text = "Username";
        //
        // tstbUserName
        //
        this.tstbUserName.AcceptsReturn = true;
        this.tstbUserName.MaxLength = 100;
        this.tstbUserName.Name = "tstbUserName";
        this.tstbUserName.Size = new System.Drawing.Size(125, 25);
        this.tstbUserName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tstbUserName_KeyDown);
        //
        // toolStripLabel2
        //
        this.toolStripLabel2.Margin = new System.Windows.Forms.Padding(15, 1, 0, 2);
        this.toolStripLabel2.Name = "toolStripLabel2";
        this.toolStripLabel2.Size = new System.Drawing.Size(53, 22);
        this.toolStripLabel2.Text = "Password";
        //
        // tstbPassword
        //
        this.tstbPassword.MaxLength = 100;
        this.tstbPassword.Name = "tstbPassword";
        this.tstbPassword.Size = new System.Drawing.Size(125, 25);
        this.tstbPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tstbPassword_KeyDown);
        //
        // tsbtnRemoteDirUp
        //
        this.tsbtnRemoteDirUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbtnRemoteDirUp.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRemoteDirUp.Image")));
        this.tsbtnRemoteDirUp.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbtnRemoteDirUp.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
        this.tsbtnRemoteDirUp.Name = "tsbtnRemoteDirUp";
        this.tsbtnRemoteDirUp.Size = new System.Drawing.Size(23, 22);
        this.tsbtnRemoteDirUp.Text = "toolStripButton1";
        this.tsbtnRemoteDirUp.ToolTipText = "Parent Directory";
        this.tsbtnRemoteDirUp.Click += new System.EventHandler(this.tsbtnRemoteDirUp_Click);
        //
        // tscbRemoteFileTransferType
        //
        this.tscbRemoteFileTransferType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.tscbRemoteFileTransferType.DropDownWidth = 120;
        this.tscbRemoteFileTransferType.Items.AddRange(new object[] {
            "Ascii",
            "Binary"});
        this.tscbRemoteFileTransferType.Name = "tscbRemoteFileTransferType";
        this.tscbRemoteFileTransferType.Size = new System.Drawing.Size(75, 25);
        this.tscbRemoteFileTransferType.ToolTipText = "File Transfer Type";
        this.tscbRemoteFileTransferType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tscbRemoteFileTransferType_KeyDown);
        this.tscbRemoteFileTransferType.SelectedIndexChanged += new System.EventHandler(this.tscbRemoteTransferType_SelectedIndexChanged);
        //
        // tscbRemoteFileMode
        //
        this.tscbRemoteFileMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.tscbRemoteFileMode.Items.AddRange(new object[] {
            "Overwrite Existing ",
            "Do Not Overwrite Existing",
            "Append",
            "Resume"});
        this.tscbRemoteFileMode.Name = "tscbRemoteFileMode";
        this.tscbRemoteFileMode.Size = new System.Drawing.Size(150, 25);
        this.tscbRemoteFileMode.ToolTipText = "FileTransfer Mode";
        this.tscbRemoteFileMode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tscbRemoteFileMode_KeyDown);
        this.tscbRemoteFileMode.SelectedIndexChanged += new System.EventHandler(this.tscbRemoteFileMode_SelectedIndexChanged);
        //
        // lnkStarksoft
        //
        this.lnkStarksoft.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.lnkStarksoft.AutoSize = true;
        this.lnkStarksoft.BackColor = System.Drawing.Color.Transparent;
        this.lnkStarksoft.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lnkStarksoft.ForeColor = System.Drawing.Color.Black;
        this.lnkStarksoft.LinkColor = System.Drawing.Color.Black;
        this.lnkStarksoft.Location = new System.Drawing.Point(928, 5);
        this.lnkStarksoft.Name = "lnkStarksoft";
        this.lnkStarksoft.Size = new System.Drawing.Size(177, 16);
        this.lnkStarksoft.TabIndex = 38;
        this.lnkStarksoft.TabStop = true;
        this.lnkStarksoft.Text = "powered by starksoft libraries";
        this.lnkStarksoft.VisitedLinkColor = System.Drawing.Color.Black;
        this.lnkStarksoft.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkStarksoft_LinkClicked);
        //
        // MainForm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1109, 449);
        this.Controls.Add(this.lnkStarksoft);
        this.Controls.Add(this.tsMain);
        this.Controls.Add(this.scMain);
        this.Controls.Add(this.mnuMain);
        this.Controls.Add(this.ssMain);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MainMenuStrip = this.mnuMain;
        this.Name = "MainForm";
        this.Text = "Starksoft FreeFTP";
        this.Shown += new System.EventHandler(this.MainForm_Shown);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
        this.Load += new System.EventHandler(this.Main_Load);
        this.ssMain.ResumeLayout(false);
        this.ssMain.PerformLayout();
        this.mnuMain.ResumeLayout(false);
        this.mnuMain.PerformLayout();
        this.scMain.Panel1.ResumeLayout(false);
        this.scMain.Panel2.ResumeLayout(false);
        this.scMain.ResumeLayout(false);
        this.scLocalRemote.Panel1.ResumeLayout(false);
        this.scLocalRemote.Panel1.PerformLayout();
        this.scLocalRemote.Panel2.ResumeLayout(false);
        this.scLocalRemote.Panel2.PerformLayout();
        this.scLocalRemote.ResumeLayout(false);
        this.scLocal.Panel1.ResumeLayout(false);
        this.scLocal.Panel2.ResumeLayout(false);
        this.scLocal.ResumeLayout(false);
        this.cmsLocalTree.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gvLocal)).EndInit();
        this.cmsLocalGridView.ResumeLayout(false);
        this.scRemote.Panel1.ResumeLayout(false);
        this.scRemote.Panel2.ResumeLayout(false);
        this.scRemote.ResumeLayout(false);
        this.cmsRemoteTree.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gvRemote)).EndInit();
        this.cmsRemoteGridView.ResumeLayout(false);
        this.tcInfo.ResumeLayout(false);
        this.tpDialog.ResumeLayout(false);
        this.cmsDialog.ResumeLayout(false);
        this.tpEditor.ResumeLayout(false);
        this.tpEditor.PerformLayout();
        this.tsEditor.ResumeLayout(false);
        this.tsEditor.PerformLayout();
        this.cmsEditor.ResumeLayout(false);
        this.tpCommand.ResumeLayout(false);
        this.cmsCommand.ResumeLayout(false);
        this.tsMain.ResumeLayout(false);
        this.tsMain.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
#endregion
}
}

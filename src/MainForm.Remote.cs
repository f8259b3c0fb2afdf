using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Starksoft.Net.Proxy;
using Starksoft.Net.Ftp;

namespace Starksoft.FreeFTP
{
    public partial class MainForm : Form
    {
        #region Private Methods (100) 

        // init the ftp client param settings
        private void InitializeFtpClient()
        {
            // determine the data transfer mode; passive is the default
            if (_profile.TransferMode == "0") // active
            {
                _ftp.DataTransferMode = TransferMode.Active;
            }

            // set our IsCompressionEnabled
            if (_profile.Compression.ToLower() == "true")
            {
                _ftp.IsCompressionEnabled = true;
            }

            // set our MaxDownloadSpeed
            if (_profile.MaxDownloadSpeed.Length > 0)
            {
                _ftp.MaxDownloadSpeed = int.Parse(_profile.MaxDownloadSpeed);
            }

            // set our MaxUploadSpeed
            if (_profile.MaxUploadSpeed.Length > 0)
            {
                _ftp.MaxUploadSpeed = int.Parse(_profile.MaxUploadSpeed);
            }

            // set our SSl value
            if (_profile.Ssl.ToLower() == "true")
            {
                _ftp.IsSslEnabled = true;
            }

            // set our ChecksumValidation value
            if (_profile.FileIntegrity.Length > 0)
            {
                _ftp.ChecksumValidation = (HashingFunction)
                    Enum.Parse(typeof(HashingFunction), _profile.FileIntegrity);
            }

            // set our ActivePortRangeMin value
            if (_settings[SettingOptions.ActivePortRangeMin].Length > 0)
            {
                _ftp.ActivePortRangeMin = int.Parse(_settings[SettingOptions.ActivePortRangeMin]);
            }

            // set our ActivePortRangeMax value
            if (_settings[SettingOptions.ActivePortRangeMax].Length > 0)
            {
                _ftp.ActivePortRangeMax = int.Parse(_settings[SettingOptions.ActivePortRangeMax]);
            }

            // set our TcpTimeout value
            if (_settings[SettingOptions.TcpTimeout].Length > 0)
            {
                _ftp.TcpTimeout = int.Parse(_settings[SettingOptions.TcpTimeout]);
            }

            // set our TcpBufferSize value
            if (_settings[SettingOptions.TcpBufferSize].Length > 0)
            {
                _ftp.TcpBufferSize = int.Parse(_settings[SettingOptions.TcpBufferSize]);
            }

            // set our TransferTimeout value
            if (_settings[SettingOptions.TransferTimeout].Length > 0)
            {
                _ftp.TransferTimeout = int.Parse(_settings[SettingOptions.TransferTimeout]);
            }

            // set our CommandTimeout value
            if (_settings[SettingOptions.CommandTimeout].Length > 0)
            {
                _ftp.CommandTimeout = int.Parse(_settings[SettingOptions.CommandTimeout]);
            }

            // set the file transfer mode
            tscbRemoteFileTransferType.SelectedIndex = 
                int.Parse(_profile.FileTransferType);

            // setting our proxy values
            if (_settings[SettingOptions.ProxyEnabled].ToLower() == "true")
            {
                switch (_settings[SettingOptions.ProxyProtocol])
                {
                    case "socks4":

                        _ftp.Proxy = new Socks4ProxyClient(_settings[SettingOptions.ProxyHost], int.Parse(_settings[SettingOptions.ProxyPort]));

                        break;

                    case "socks4a":

                        _ftp.Proxy = new Socks4aProxyClient(
                            _settings[SettingOptions.ProxyHost],
                            int.Parse(_settings[SettingOptions.ProxyPort]),
                            _settings[SettingOptions.ProxyUserName]);


                        break;

                    case "socks5":

                        _ftp.Proxy = new Socks5ProxyClient(
                            _settings[SettingOptions.ProxyHost],
                            int.Parse(_settings[SettingOptions.ProxyPort]),
                            _settings[SettingOptions.ProxyUserName],
                            _settings[SettingOptions.ProxyPassword]);


                        break;

                    case "http":

                        _ftp.Proxy = new HttpProxyClient(
                            _settings[SettingOptions.ProxyHost],
                            int.Parse(_settings[SettingOptions.ProxyPort]));


                        break;
                }
            }

            // attach our event handlers
			_ftp.ClientRequest += new EventHandler<FtpRequestEventArgs>(_ftp_ClientRequest);
			_ftp.ServerResponse += new EventHandler<FtpResponseEventArgs>(_ftp_ServerResponse);
			_ftp.GetDirListAsyncCompleted += new EventHandler<GetDirListAsyncCompletedEventArgs>(_ftp_GetDirListAsyncCompleted);
			_ftp.GetFileAsyncCompleted += new EventHandler<GetFileAsyncCompletedEventArgs>(_ftp_GetFileAsyncCompleted);
			_ftp.PutFileAsyncCompleted += new EventHandler<PutFileAsyncCompletedEventArgs>(_ftp_PutFileAsyncCompleted);
			_ftp.TransferProgress += new EventHandler<TransferProgressEventArgs>(_ftp_TransferProgress);
			_ftp.TransferComplete += new EventHandler<TransferCompleteEventArgs>(_ftp_TransferComplete);
			_ftp.OpenAsyncCompleted += new EventHandler<OpenAsyncCompletedEventArgs>(_ftp_OpenAsyncCompleted);
			_ftp.ValidateServerCertificate += new EventHandler<ValidateServerCertificateEventArgs>(_ftp_ValidateServerCertificate);
			_ftp.ConnectionClosed += new EventHandler<ConnectionClosedEventArgs>(_ftp_ConnectionClosed);
        }

        void _ftp_ConnectionClosed(object sender, ConnectionClosedEventArgs e)
        {
            // make sure we are not already shutting things down  
            if (_formClosing) { return; }

            // The sender is matched against each root node's context, because several connections
            // can be open at once. The close is marshalled to the UI thread with Invoke, since
            // this event is raised off it.
            foreach (TreeNode treeNode in tvRemote.Nodes)
            {
                FtpContext context = (FtpContext)treeNode.Tag;

                // found our matching ftp connection
                if (context.Ftp.Equals(sender))
                {
                    // create our call back delegate
                    this.Invoke(new CloseFtpDelegate(
                        CloseFtp), new object[] { context.Ftp, true });

                    // we have what we came for, get out now
                    break;
                }
            }
        }

        void _ftp_ValidateServerCertificate(object sender, ValidateServerCertificateEventArgs e)
        {

            DialogResult dr = MessageBox.Show(e.Certificate.ToString(),
                       "Accept SSL Certificate?",
                       MessageBoxButtons.YesNo,
                       MessageBoxIcon.Warning,
                       MessageBoxDefaultButton.Button1);

            if (dr == DialogResult.Yes)
            {
                // The certificate is accepted only on an explicit Yes. Leaving IsCertificateValid
                // unset rejects it.
                e.IsCertificateValid = true;
            }

        }

        /// <summary>
        /// Event handler for FTP connection completed event.
        /// </summary>
        /// <param name="sender">Event object.</param>
        /// <param name="e"></param>
        void _ftp_OpenAsyncCompleted(object sender, OpenAsyncCompletedEventArgs e)
        {
            // indicate we are no longer connecting with the ftp client
            _connecting = false;

            // set toggles
            RemoteToggle(true);
            EditorToggle(true);
            barProgress.Style = ProgressBarStyle.Continuous;
            barProgress.Visible = false;

            // error connecting
            if (e.Error != null)
            {
                AfterOpenAsyncHandleError(sender, e);

                // close ftp connection to play safe
                CloseFtp(_ftp, false);

                return;
            }

            // cancelled connection
            if (e.Cancelled)
            {
                tslStatus.Text = "Cancelled";

                DialogAppend((FtpClient)sender, "Connection cancelled.", Color.Red);

                return;
            }

            // connected
            try
            {
                // set the local directory
                AfterOpenAsyncSetLocalDirectory();

                // create the root remote tree node
                TreeNode rootNode = 
                    AfterOpenAsyncCreateRemoteRootNode();

                // set the remote directory
                AfterOpenAsyncSetRemoteDirectory(rootNode);

                tslStatus.Text = "Connected";
            }
            catch (Exception ex)
            {
                tslStatus.Text = "Error";

                // write our error to the dialog rich text box
                DialogAppend((FtpClient)sender, ex.Message, Color.Red);
            }
        }

        private TreeNode AfterOpenAsyncCreateRemoteRootNode()
        {
            // create remote root node
            TreeNode root = new TreeNode(_profile.Name);
            root.ImageKey = "NetworkDrive";
            root.SelectedImageKey = "NetworkDrive";
            // This tag is the per-connection state that GetCurrentContextObject and
            // SwitchFtpContext read back through the root node.
            root.Tag = new FtpContext(_ftp, _profile);
            tvRemote.Nodes.Add(root);
            return root;
        }

        // sets our remote directory after connecting ftp
        private void AfterOpenAsyncSetRemoteDirectory(TreeNode rootNode)
        {
            // setting our remote
            if (_profile.RemoteDirectory.Length > 0 &&
                _ftp.Exists(_profile.RemoteDirectory))
            {
                // setting remote directory
                char[] charArray = { '/', '\\' };
                string[] dirs = _profile.RemoteDirectory.Split(
                    charArray, StringSplitOptions.RemoveEmptyEntries);

                // create the subdirectorys for the root tree node to make the
                // selected remote directory visible.

                TreeNode current = rootNode;
                for (int i = 0; i < dirs.Length; i++)
                {
                    TreeNode node = new TreeNode();
                    node.Text = dirs[i];
                    node.Name = dirs[i];

                    current.Nodes.Add(node);
                    current = node;
                }

                // Selecting the deepest node fires AfterSelect, which starts the remote listing
                // for that path.
                tvRemote.SelectedNode = current;
            }
            // selecting the root node.
            else
            {
                // Selecting the root fires AfterSelect, which loads "/".
                tvRemote.SelectedNode = rootNode;
            }

        }

        // sets out local directory after connecting ftp
        private void AfterOpenAsyncSetLocalDirectory()
        {
            // setting our local directory after the profiled local
            // directory is valid and property set.
            if (_profile.LocalDirectory.Length > 0 &&
                Directory.Exists(_profile.LocalDirectory))
            {
                char[] charArray = { '/', '\\' };
                string key = Path.GetPathRoot(_profile.LocalDirectory);
                string[] dirs = _profile.LocalDirectory.Substring(key.Length).Split(
                    charArray, StringSplitOptions.RemoveEmptyEntries);
                
                // Local tree root nodes are keyed by the path's root, for example "C:\" or "/".
                // Each child key built below is the full path of its folder, as LocalLoad opens
                // it, for example "C:\Temp" or "/tmp".
                TreeNode[] root = tvLocal.Nodes.Find(key, false);
                if (root.Length > 0)
                {
                    TreeNode current = root[0];
                    // The existing children of the drive node are replaced by just the chain that
                    // leads to the profile folder.
                    current.Nodes.Clear();
                    for (int x = 0; x < dirs.Length; x++)
                    {
                        key = Path.Combine(key, dirs[x]);
                        TreeNode node = new TreeNode();
                        node.Text = dirs[x];
                        node.Name = key;
                        current.Nodes.Add(node);
                        current = node;
                    }

                    tvLocal.SelectedNode = current;
                }
            }
        }

        void AfterOpenAsyncHandleError(object sender, OpenAsyncCompletedEventArgs e)
        {
            // error connecting from login exception
            if (e.Error is FtpLoginException)
            {
                tslStatus.Text = "Login Error";

                DialogAppend((FtpClient)sender,
                    string.Format("A login error occured. {0}", e.Error.Message), Color.Red);
            }
            // other error
            else if (e.Error != null)
            {
                tslStatus.Text = "Error";

                DialogAppend((FtpClient)sender, e.Error.Message, Color.Red);
            }
        }

        /// <summary>
        /// Event handler for file upload completed event.
        /// </summary>
        /// <param name="sender">Event object.</param>
        /// <param name="e">Event arguments.</param>
        void _ftp_PutFileAsyncCompleted(object sender, PutFileAsyncCompletedEventArgs e)
        {
            FtpClient ftp = (FtpClient)sender;

            // error occurrred on upload
            if (e.Error != null)
            {
                DialogAppend(ftp, string.Format(
                    "'{0}' --> '{1}' upload failed - reason: {2}",
                        _transQItem.LocalPath, _transQItem.RemotePath, e.Error.Message), Color.Red);

                if (_userAction == UserAction.UploadEdit)
                {
                    lblEditorStatus.ForeColor = Color.Red;
                    lblEditorStatus.Text = "Save failed";
                }

                // After an integrity failure, the uploaded remote copy is deleted so that a
                // corrupt file is not left on the server.
                if (e.Error is FtpFileIntegrityException &&
                    ftp.Exists(_transQItem.RemotePath))
                {
                    // delete the ftp file
                    try
                    {
                        ftp.DeleteFile(_transQItem.RemotePath);
                    }
                    catch (Exception ex)
                    {
                        DialogAppend(ftp, string.Format(
                            "Unable to delete remote file {0}.  Exception: {1}",
                                _transQItem.RemotePath, ex.Message), Color.Red);
                    }
                }

                RemoteToggle(true);
                EditorToggle(true);

                return;
            }


            // no error occured on upload
            if (_userAction == UserAction.UploadEdit && !e.Cancelled)
            {
                lblEditorStatus.ForeColor = Color.Green;
                lblEditorStatus.Text = "Saved";
            }

            // was the operation was cancelled?
            if (e.Cancelled)
            {
                DialogAppend(ftp, string.Format(
                    "'{0}' --> '{1}' upload cancelled", _transQItem.LocalPath, _transQItem.RemotePath), Color.Red);
            }
            // was the operation completed
            else
            {
                DialogAppend(ftp, string.Format(
                    "'{0}' --> '{1}' upload successful", _transQItem.LocalPath, _transQItem.RemotePath), Color.Green);
            }

            barProgress.Value = barProgress.Maximum;

            // see if there are any more items to upload
            if (!e.Cancelled && _queue.Count > 0)
            {
                LocalToRemoteNextItem();
            }
            else
            {
                // if this was not an edit save type of put file then
                // we need to refresh our grid view
                if (_userAction != UserAction.UploadEdit)
                {
                    RemoteLoadAsync(_curRemoteNode);
                }

                // clear status
                tslTransferProgress.Text = string.Empty;

                barProgress.Visible = false;
                RemoteToggle(true);
                EditorToggle(true);
            }
        }

        /// <summary>
        /// Event handler to update the dialog at the end of a transfer.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        void _ftp_TransferComplete(object sender, TransferCompleteEventArgs e)
        {
			// Directory listings also raise transfer events, and these are kept out of the dialog
			// and the progress bar.
			if (_userAction != UserAction.DirectoryListing)
            {
                this.rtbDialog.Invoke(new UpdateDialogDelegate(
                    DialogAppend),
                    new object[] { 
                        (FtpClient)sender, 
                        String.Format("{0} bytes transferred at {1} KB/sec",
                            e.BytesTransferred.ToString(), e.KilobytesPerSecond.ToString()), 
                        Color.DarkCyan});

                ssMain.Invoke(new MethodInvoker(delegate { tslTransferProgress.Text = string.Empty; }));
            }
        }

        /// <summary>
        /// Event handler for file transfers.
        /// </summary>
        /// <param name="e">Event argument.</param>
        void _ftp_TransferProgress(object sender, TransferProgressEventArgs e)
        {
			if (_userAction != UserAction.DirectoryListing)
            {
                // The handler runs off the UI thread, so the update is marshalled through the
                // status strip.
                ssMain.Invoke(new UpdateProgressBarDelegate(ProgressBarUpdate), 
                    new object[] { e.BytesTransferred, e.BytesPerSecond, e.ElapsedTime });
            }
        }

        private void ProgressBarUpdate(int bytesTransferred, int bytesPerSecond, TimeSpan elapsedTime)
        {
            // The bytes are accumulated until a whole display unit is reached. _progBarStepBytes
            // is reset only after a step is performed, so partial chunks carry over to the next
            // event.
            _progBarStepBytes += bytesTransferred;

            // track bytes transfered
            _bytesTransferred += bytesTransferred;
            bool updateProgressAndDisplay = false;
            string displayNote = string.Empty;
            int unitNumber = 0;

            switch (_progBarUnit)
            {
                case ProgressBarUnit.Byte:

                    // adjust the back to a nice and usable unit for display purposes
                    unitNumber = 1;

                    // step by the raw number of bytes
                    barProgress.Step = _progBarStepBytes;

                    updateProgressAndDisplay = true;
                    displayNote = "bytes";
                    break;

                case ProgressBarUnit.Kilobyte:

                    // adjust the back to a nice and usable unit for display purposes
                    unitNumber = UNIT_KILOBYTE;

                    // make sure that we are over one kilobyte before update
                    if (_progBarStepBytes > UNIT_KILOBYTE)
                    {
                        updateProgressAndDisplay = true;
                    }

                    // round the step to the nearest multiple of 1024 and
                    // convert to kilobytes
                    barProgress.Step = Convert.ToInt32(Math.Round((_progBarStepBytes /
                        (decimal)UNIT_KILOBYTE)));

                    displayNote = "KB";
                    break;

                case ProgressBarUnit.Megabyte:

                    // adjust the back to a nice and usable unit for display purposes
                    unitNumber = UNIT_MEGABYTE;

                    // make sure that we are over one megabyte before update
                    if (_progBarStepBytes > UNIT_MEGABYTE)
                    {
                        updateProgressAndDisplay = true;
                    }

                    // step one megabyte
                    barProgress.Step = 1;

                    displayNote = "MB";
                    break;
            }

            // update the progress bar
            if (updateProgressAndDisplay)
            {
                barProgress.PerformStep();

                // reset the current step bytes value
                _progBarStepBytes = 0;

                // force a back draw to the status progress update bar
                ssMain.Refresh();
            }

            // update the progress display
            if (updateProgressAndDisplay || (!updateProgressAndDisplay && _progBarUnit == ProgressBarUnit.Megabyte))
            {
                this.tslTransferProgress.Text = String.Format(
                    "{0} {1} transferred at {2} Kb/sec; elapsed time {3}:{4}:{5}",
                    ((float)_bytesTransferred / unitNumber).ToString(
                    "#.##"), displayNote,
                        bytesPerSecond / UNIT_KILOBYTE,
                            elapsedTime.Hours.ToString("0#"),
                                elapsedTime.Minutes.ToString("0#"),
                                    elapsedTime.Seconds.ToString("0#"));
            }
        }

        /// <summary>
        /// Event handler for the directory listing completed event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        void _ftp_GetDirListAsyncCompleted(object sender, GetDirListAsyncCompletedEventArgs e)
        {
            RemoteToggle(true);

            // error occured
            if (e.Error != null)
            {
                DialogAppend((FtpClient)sender,
                    string.Format("An error occurred while retrieving the directory list.  Reason: {0}",
                        e.Error.Message), Color.Red);

                return;
            }

            // copy root again
            TreeNode root = _curRemoteNode;

            // assign remote items to private member
            _curRemoteItems = e.DirectoryListingResult;

            // populate the remote tree view
            foreach (FtpItem item in _curRemoteItems)
            {
                // add directory and symbolic link items
                if (item.ItemType == FtpItemType.Directory ||
                    item.ItemType == FtpItemType.SymbolicLink)
                {
                    TreeNode node = new TreeNode();
                    node.Text = item.Name;

                    // if this is a symbolic link we want to use the symbolic link
                    // name and not the item name
                    if (item.ItemType == FtpItemType.SymbolicLink)
                    {
                        // we do not want to cache any symbolic files.  for
                        // now we do not know the difference between a file or
                        // a directory
                        if (item.Name.IndexOf(".") != -1)
                        {
                            continue;
                        }

                        node.SelectedImageKey = "SymbolicLink";
                        node.ImageKey = "SymbolicLink";
                        // A link node is named by its target so that the path walk follows the
                        // link and not the displayed name.
                        node.Name = item.SymbolicLink;
                    }
                    else
                    {
                        node.SelectedImageKey = "FolderOpen";
                        node.ImageKey = "Folder";
                        node.Name = item.Name;
                    }
                   
                    root.Nodes.Add(node);
                }
            }

            if (root.Nodes.Count != 0)
            {
                root.Expand();
            }
        
            // load the items into the remote grid view
            RemoteLoadGridView(_curRemoteItems);

            // set the focus on the tree view to preserve the green highlight
            // on the grid view
            tvRemote.Focus();

            barProgress.Value = barProgress.Maximum;
        }

        /// <summary>
        /// Event handler to update the dialog window.
        /// </summary>
        /// <param name="e">Event argument.</param>
        void _ftp_ClientRequest(object sender, FtpRequestEventArgs e)
        {
            string text = e.Request.Text;

            // hide passwords
            if (text.Length > 4)
            {
                // Only the PASS command text is masked before it is logged. Commands of four or
                // fewer characters are written unchanged.
                if (text.Substring(0, 4) == "PASS")
                {
                    text = "PASS **********";
                }
            }

            // update the richtextbox
            this.rtbDialog.Invoke(new UpdateDialogDelegate(
                DialogAppend), new object [] { (FtpClient)sender, text, Color.DarkCyan });
        }

        /// <summary>
        /// Event handler to update the dialog window.
        /// </summary>
        /// <param name="e">Event argument.</param>
        void _ftp_ServerResponse(object sender, FtpResponseEventArgs e)
        {
            // update the richtextbox
            this.rtbDialog.Invoke(new UpdateDialogDelegate(
                DialogAppend), new object[] { (FtpClient)sender, e.Response.RawText, Color.Blue });
        }

        /// <summary>
        /// Append the text to the dialog window.
        /// </summary>
        /// <param name="text">Text to append.</param>
        /// <param name="textColor">Color of the text.</param>
        private void DialogAppend(FtpClient client, string text, Color textColor)
        {
            DialogAppend(string.Format("[{0}] {1}", client.Host, text), textColor);
        }

        private void DialogAppend(string text, Color textColor)
        {
            string newText = text + "\r\n";
            rtbDialog.AppendText(newText);
            // AppendText adds the "\r\n" to the box text, but a RichTextBox keeps each line break
            // as a single "\n". The select start backs up by the new text length less one to allow
            // for that. Example: "[h] OK\r\n" is 8 characters but adds 7, so the start moves back
            // 7 and lands on the first new character.
            rtbDialog.Select(rtbDialog.Text.Length - (newText.Length-1), newText.Length);
            rtbDialog.SelectionColor = textColor;
            // This collapses the selection to the end so that later appends and typing do not pick
            // up the last colour.
            rtbDialog.Select(rtbDialog.Text.Length, 0);
            rtbDialog.ScrollToCaret();
        }

        /// <summary>
        /// Reload the remote grid view data.
        /// </summary>
        /// <param name="node">TreeNode whose path needs to be loaded into grid view.</param>
        private void RemoteLoadAsync(TreeNode node)
        {
            if (!_ftp.IsConnected)
            {
                return;
            }
            
            string path = RemoteGetNodePath(node);
            tslRemoteDir.Text = path; // update the status bar

            _curRemoteNode = node;

            // disable remote toggle
            RemoteToggle(false);
			_userAction = UserAction.DirectoryListing;

			// A path with any dot is treated as a symbolic link target and listed directly by
			// path. A plain folder name containing a dot takes this route too.
			if (path.IndexOf(".") == -1)
			{
				try
				{
					// clear change the directory
					_ftp.ChangeDirectory(path);
				}
				catch // any refusal (file unavailable, not logged in, ...) clears the grid view
				{
                    gvRemote.DataSource = null;

                    DialogAppend(_ftp, "Failed to change directory.  " + 
                        _ftp.LastResponse.Text, Color.Red);

                    RemoteToggle(true);
                    return;
				}

				// get directory listing
				_ftp.GetDirListAsync();
			}
			else // is symbolic link
			{
				// clear change the directory
				_ftp.GetDirListAsync(path);
			}
            
            // clear all children
            node.Nodes.Clear();
        }

        /// <summary>
        /// Update the remote gridview control with the list of remote items.
        /// </summary>
        /// <param name="list"></param>
        private void RemoteLoadGridView(FtpItemCollection list)
        {
            DataView view = list.ToDataTable().DefaultView;
            view.Sort = "Type ASC, Name ASC";
            gvRemote.DataSource = view;

            // Mono makes the columns anew on every bind, so the raw text is hidden each time.
            gvRemote.Columns[6].Visible = false;

            // set to remember column widths
            if (!_remoteGridViewLoaded)
            {
                gvRemote.Columns[0].HeaderText = "Name";
                gvRemote.Columns[0].Width = 80;
                gvRemote.Columns[1].HeaderText = "Modified";
                gvRemote.Columns[2].HeaderText = "Size";
                gvRemote.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                gvRemote.Columns[3].HeaderText = "Type";
                gvRemote.Columns[4].HeaderText = "Attributes";
                gvRemote.Columns[5].HeaderText = "Symbolic Link";
                gvRemote.Columns[6].HeaderText = "Raw Text";
                gvRemote.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

                _remoteGridViewLoaded = true;
            }
        }

        private TreeNode GetRootNode(TreeNode node)
        {
            if (node.Parent == null) { return node; }
            else
            {
                return GetRootNode(node.Parent);
            }
        }

        private void tvRemote_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SwitchFtpContext(GetCurrentContextObject());

            // reload the tree view
            RemoteLoadAsync(e.Node);
        }

        private void SwitchFtpContext(FtpContext context)
        {
            // The form-level _ftp and _profile are swapped only when the selection moves to
            // another connection's tree. Every action then works on that client.
            if (!_ftp.Equals(context.Ftp))
            {
                _ftp = context.Ftp;
                _profile = context.Profile;

                // set the file transfer mode
                tscbRemoteFileTransferType.SelectedIndex =
                    int.Parse(_profile.FileTransferType);

                // update the status bar
                tslSsl.Visible = _ftp.IsSslEnabled;
                tslCompression.Visible = _ftp.IsCompressionEnabled;
                tslHost.Text = _ftp.Host;

                if (_ftp.IsConnected)
                {
                    tslStatus.Text = "Connected";
                }
                else
                {
                    tslStatus.Text = "Disconnected";
                }
            }
        }

        private string LocalGetNodePath(TreeNode node)
        {
            // adjust the string if this is a root drive node
            if (node.Name.EndsWith("\\"))
            {
                // remove the extra backslash
                return node.Name.Substring(0, node.Name.Length-1);
            }
            else
            {
                return node.Name;
            }
        }

        /// <summary>
        /// Get the path name of the remote node.
        /// </summary>
        /// <param name="node">Node to get.</param>
        /// <returns></returns>
        private string RemoteGetNodePath(TreeNode node)
        {
            // Level 0 is the connection node and maps to the server root "/". Deeper nodes walk up
            // to build paths like "/a/b".
            if (node.Level != 0)
            {
                // recursively walk the node backwards to get the file path
                return RemoteWalkNodePath(node);
            }
            else // root node
            {
                return "/";
            }
        }

        /// <summary>
        /// Recursively walk the treeview node to get the folder path.
        /// </summary>
        /// <param name="node">Node to walk.</param>
        /// <returns></returns>
        private string RemoteWalkNodePath(TreeNode node)
        {
            if (node.Level == 0)
            {
                return string.Empty;
            }

            return string.Format("{0}/{1}", RemoteWalkNodePath(node.Parent), node.Name);
        }

        /// <summary>
        /// Get the current file path from the grid view.
        /// </summary>
        /// <returns></returns>
        private string RemoteGetPath(DataGridViewRow row)
        {
            string name = (string)row.Cells[0].Value;
            string path;

            // A name containing "/" is used as an absolute path as it stands. Otherwise it is
            // joined to the current remote folder.
            if (name.IndexOf("/") > -1)
            {
                path = name;
            }
            else
            {
                path = RemoteGetNodePath(_curRemoteNode) + "/" +
                    name;
            }

            return path;
        }

        /// <summary>
        /// Get the current file name from the grid view.
        /// </summary>
        /// <returns></returns>
        private string RemoteGetFilename(int rowIndex)
        {
            string name = (string)gvRemote.SelectedRows[rowIndex].Cells[0].Value;
            string filename;

            if (name.IndexOf("/") > -1)
            {
                filename = name.Substring(name.LastIndexOf("/") + 1);
            }
            else
            {
                filename = name;
            }

            return filename;
        }

        // transfer a file from the remote ftp to the local drive
        private void btnTransferRemoteToLocal_Click(object sender, EventArgs e)
        {
            RemoteToLocal(InputSource.GridView);
        }

        /// <summary>
        /// Trasfer the files from the remote to the local.
        /// </summary>
        /// <param name="source">Grid view or tree view as the source of the file list.</param>
        private void RemoteToLocal(InputSource source)
        {
            SwitchFtpContext(GetCurrentContextObject());

            RemoteToggle(false);
            EditorToggle(false);

            // call refresh so the buttons disable immediately
            this.Refresh();

            _userAction = UserAction.Download;
            _queue.Clear(); // clear any old data

            // The local root must be captured before the queue is loaded, because queue paths are
            // built relative to it.
            _queue.LocalRoot = LocalGetNodePath(_curLocalNode);

            // process the different transfer types
            try
            {
                switch (source)
                {
                    case InputSource.GridView:
                        _queue.RemoteRoot = RemoteGetNodePath(_curRemoteNode);
                        _queue.LoadRemoteToLocal(this.gvRemote.SelectedRows, _ftp);
                        break;

                    case InputSource.TreeView:
                        // we want the parent of the current node since the nodes
                        // in the children collection of the current node
                        // should be downloaded
                        _queue.RemoteRoot = RemoteGetNodePath(_curRemoteNode.Parent);
                        _queue.LoadRemoteToLocal(RemoteGetNodePath(_curRemoteNode), _ftp);
                        break;
                }
            }
            catch (Exception ex)
            {
                // write our exception to the console
                DialogAppend(_ftp, string.Format(
                    "An error occurred while building the queue list of items to download. Error: {0}",
                        ex.Message), Color.Red);

                RemoteToggle(true);
                EditorToggle(true);
                return;
            }

            // see if the queue contains any items to transfer
            if (_queue.Count == 0)
            {
                DialogAppend(_ftp, "No files found to download.", Color.Red);
                RemoteToggle(true);
                EditorToggle(true);
                return;
            }

            // do the transfer
            RemoteToLocalNextItem();
        }

        private void RemoteToLocalNextItem()
        {
            // pop the new item from the queue
            _transQItem = _queue.Pop();

            // create the directory on the local harddrive
            if (_transQItem.ActionType == QueueActionType.CreateLocalDirectory)
            {
                if (!Directory.Exists(_transQItem.LocalPath))
                {
                    try
                    {
                        Directory.CreateDirectory(_transQItem.LocalPath);

                        DialogAppend(_ftp, string.Format("Local directory '{0}' created.",
                            _transQItem.LocalPath), Color.Green);
                    }
                    catch (Exception)
                    {
                        DialogAppend(_ftp, string.Format(
                            "File download error.  Unable to create local directory '{0}'.",
                                _transQItem.LocalPath), Color.Red);

                        RemoteToggle(true);
                        EditorToggle(true);
                        return;
                    }
                }

                // Directory items finish synchronously, so this recurses straight to the next
                // item. A long run of directories deepens the call stack.
                if (_queue.Count > 0)
                {
                    // do the next item
                    RemoteToLocalNextItem();
                }
                else
                {
                    RemoteToggle(true);
                    EditorToggle(true);
                }

                return;
            }

            // clear and reset progress bar
            ProgressBarReset(_transQItem.RemoteSize);

            // remove the read only attribute if it exists on the file about
            // to be downloaded
            if (File.Exists(_transQItem.LocalPath))
            {
                try
                {
                    // remove the read only flag if it exists since there is no
                    // way to know before the transfer and, of course, we cannot
                    // leave the read-only flag set as it will block the resume
                    // capabilities.
                    FileInfo fi = new FileInfo(_transQItem.LocalPath);
                    if (fi.IsReadOnly)
                    {
                        // A read-only target would block an overwrite or resume, so the flag is
                        // cleared before the download.
                        File.SetAttributes(_transQItem.LocalPath, FileAttributes.Normal);
                    }
                }
                catch
                {
                    DialogAppend(_ftp, string.Format(
                        "File download error.  Unable to remove read-only attribute on '{0}'.",
                            _transQItem.LocalPath), Color.Red);

                    RemoteToggle(true);
                    EditorToggle(true);
                    return;
                }
            }

            // asynchronously download file from the remote ftp server
            _ftp.GetFileAsync(_transQItem.RemotePath, _transQItem.LocalPath, _transferFileAction);
        }


        private void ProgressBarReset(long size)
        {
            // convert long size to an int type for the scoped size of the ProgressBar max size
            barProgress.Value = 0;
            int maxSize;

            // if over 10 megabytes calculate in megabytes for ProgressBar
            if (size > (10 * UNIT_MEGABYTE))
            {
                _progBarUnit = ProgressBarUnit.Megabyte;
                // size / UNIT_MEGABYTE is integer division, so it truncates before the rounding.
                // The +1 keeps the Maximum above the steps performed. Example: 25,500,000 bytes
                // gives 24 + 1 = 25.
                maxSize = Convert.ToInt32(Math.Round(Convert.ToDouble(size / UNIT_MEGABYTE))) + 1;
            }
            // if over 10 kilobytes calculate in kilobytes for ProgressBar
            else if (size > 10 * UNIT_KILOBYTE)
            {
                _progBarUnit = ProgressBarUnit.Kilobyte;
                // This also uses integer division followed by +1. Example: 50,000 bytes gives 48 +
                // 1 = 49 kilobyte steps.
                maxSize = Convert.ToInt32(Math.Round(Convert.ToDouble(size / UNIT_KILOBYTE))) + 1;
            }
            // just display in raw byte values 
            else
            {
                _progBarUnit = ProgressBarUnit.Byte;
                // This branch is only reached for sizes of at most 10 kilobytes, so the int
                // conversion cannot overflow here. A size of 0 gives a Maximum of 0.
                maxSize = Convert.ToInt32(size);
            }

            barProgress.Maximum = maxSize;
            barProgress.Visible = true;
            tslTransferProgress.Text = string.Empty;
            _bytesTransferred = 0;

            // call refresh to show changes
            this.Refresh();
        }

        /// <summary>
        /// Download the selected file and view it with the default viewer.
        /// </summary>
        private void RemoteViewFile()
        {
            string name = (string)gvRemote.SelectedRows[0].Cells[0].Value;
            long size = (long)gvRemote.SelectedRows[0].Cells[2].Value;
            string filename;
            string path;

            if (name.IndexOf("/") > -1)
            {
                filename = name.Substring(name.LastIndexOf("/") + 1);
                path = name;
            }
            else
            {
                filename = name;
                path = RemoteGetNodePath(_curRemoteNode) + "/" +
                    filename;
            }

            // build full local path inside the temp view directory
            string viewDir = Path.GetFullPath(Path.Combine(Path.GetTempPath(), "Starksoft FreeFTP"));
            string localPath = Path.GetFullPath(Path.Combine(viewDir, Path.GetFileName(filename)));
            // Only the last name segment is taken, and the result must still sit inside the temp
            // view directory with a trailing separator. A name such as ".." or one that resolves
            // outside it is refused before anything is downloaded. The separator check also stops
            // a sibling folder like "Starksoft FreeFTP2" from matching.
            if (!localPath.StartsWith(viewDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar,
                StringComparison.OrdinalIgnoreCase))
            {
                DialogAppend(_ftp, string.Format(
                    "Unable to open '{0}'.  The file name is not a valid local file name.", name), Color.Red);
                return;
            }

            // clear and reset progress bar
            ProgressBarReset(size);

            // make sure directory exists
            if (!Directory.Exists(Path.Combine(Path.GetTempPath(), "Starksoft FreeFTP")))
            {
                Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Starksoft FreeFTP"));
            }

            // set full local path
            _viewFilePath = localPath;

            _userAction = UserAction.DownloadOpen;
            _transQItem = new QueueItem(
                QueueActionType.TransferRemoteToLocal, filename, path, size);

            // The queue item's local path is pointed at the temp file, so that completion and
            // error messages name where the file went.
            _transQItem.LocalPath = _viewFilePath;

            // download the file to the temp directory and open it
            _ftp.GetFileAsync(path, _viewFilePath, FileAction.Create);
        }

        /// <summary>
        /// Download the selected file and edit with the internal editor.
        /// </summary>
        private void RemoteEditFile()
        {
            string name = (string)gvRemote.SelectedRows[0].Cells[0].Value;
            // This narrows the long size to int. Files of 2 GB or more would wrap here, so edit
            // only suits small files.
            int size = (int)((long)gvRemote.SelectedRows[0].Cells[2].Value);
            string filename;
            string path;

            if (name.IndexOf("/") > -1)
            {
                filename = name.Substring(name.LastIndexOf("/") + 1);
                path = name;
            }
            else
            {
                filename = name;
                path = RemoteGetNodePath(_curRemoteNode) + "/" +
                    filename;
            }

            // clear and reset progress bar
            ProgressBarReset(size);

            // disable toggles so no actions can be done before the edit complete
            RemoteToggle(false);
            EditorToggle(false);

            // create new memory stream
            _memStream = new MemoryStream();

            // save the current context object 
            _editFtpContext = GetCurrentContextObject();

            // set the edit file path
            _editFilePath = path;

            _userAction = UserAction.DownloadEdit;
            _transQItem = new QueueItem(QueueActionType.TransferRemoteToLocal,
                filename, path, size);

            // This is a label only, used in dialog messages. The data goes to _memStream.
            _transQItem.LocalPath = "in-memory editor";

            // download the file to a memory stream
            _ftp.GetFileAsync(path, _memStream, false);
        }

        private FtpContext GetCurrentContextObject()
        {
            // The tag is always read from the root node, so any selected child resolves to its
            // connection. This assumes a node is selected.
            return (FtpContext)GetRootNode(tvRemote.SelectedNode).Tag;
        }

        /// <summary>
        /// Enables the remote controls only with a connection open and nothing running.
        /// </summary>
        private void RemoteToggle(bool enabled)
        {
            bool on = enabled && tvRemote.Nodes.Count > 0;
            tvRemote.Enabled = gvRemote.Enabled = btnUpload.Enabled = btnDownload.Enabled = on;
            tsbtnRefresh.Enabled = tsbtnRemoteDirUp.Enabled = on;
            tscbRemoteFileTransferType.Enabled = tscbRemoteFileMode.Enabled = on;

            // Something can run once a client exists, or while OpenFtp starts one (it toggles off
            // only with a site named).
            tsbtnStop.Enabled = !enabled && (_ftp != null || tscbProfiles.Text.Length > 0);
        }

        /// <summary>
        /// Enables the editor only with a file loaded in it whose connection is still open.
        /// </summary>
        private void EditorToggle(bool enabled)
        {
            bool on = enabled && lblEditorFileName.Text.Length > 0
                && _editFtpContext != null && _editFtpContext.Ftp.IsConnected;
            rtbEditor.Enabled = btnEditorSave.Enabled = btnEditorCut.Enabled = btnEditorCopy.Enabled = on;
            btnEditorPaste.Enabled = btnEditorUndo.Enabled = btnEditorRedo.Enabled = btnEditorCopyToClipboard.Enabled = on;
        }

        private void tsbtnRefresh_Click(object sender, EventArgs e)
        {
            RemoteLoadAsync(_curRemoteNode);
        }

        private void tsbtnRemoteDirUp_Click(object sender, EventArgs e)
        {
            // the parent's AfterSelect lists it
            if (_curRemoteNode.Parent != null)
            {
                tvRemote.SelectedNode = _curRemoteNode.Parent;
            }
        }

        private void tsmiRemoteTreeDirUp_Click(object sender, EventArgs e)
        {
            tsbtnRemoteDirUp_Click(sender, e);
        }

        private void tsbtnStop_Click(object sender, EventArgs e)
        {
            _ftp.CancelAsync();
        }

        /// <summary>
        /// Closes the client and removes its tree root; another open connection takes over.
        /// </summary>
        private void CloseFtp(FtpClient ftp, bool connectionLost)
        {
            ftp.Close();

            if (connectionLost)
            {
                DialogAppend(ftp, "The connection was lost.", Color.Red);
            }

            foreach (TreeNode root in tvRemote.Nodes)
            {
                if (((FtpContext)root.Tag).Ftp.Equals(ftp))
                {
                    if (_curRemoteNode != null && GetRootNode(_curRemoteNode) == root)
                    {
                        _curRemoteNode = null;
                        gvRemote.DataSource = null;
                    }

                    root.Remove();

                    if (tvRemote.Nodes.Count == 0)
                    {
                        tslStatus.Text = "Disconnected";
                        tslHost.Text = tslRemoteDir.Text = String.Empty;
                        tslSsl.Visible = tslCompression.Visible = false;
                    }
                    break;
                }
            }

            RemoteToggle(true);
            EditorToggle(true);

            if (tvRemote.Nodes.Count > 0)
            {
                if (_curRemoteNode == null)
                {
                    tvRemote.SelectedNode = tvRemote.Nodes[0];
                }
                else
                {
                    SwitchFtpContext(GetCurrentContextObject());
                }
            }
        }

        private void tsmiRemoteTreeClose_Click(object sender, EventArgs e)
        {
            CloseFtp(GetCurrentContextObject().Ftp, false);
        }

        private void cmsRemoteTree_Opening(object sender, CancelEventArgs e)
        {
            e.Cancel = !tvRemote.Enabled;

            // the connection's root is not a folder to download, delete or go up from
            tsmiRemoteTreeDownload.Enabled = tsmiRemoteTreeDirUp.Enabled = tsmiRemoteTreeDelete.Enabled =
                !e.Cancel && _curRemoteNode.Level > 0;
        }

        private void cmsRemoteGridView_Opening(object sender, CancelEventArgs e)
        {
            e.Cancel = !gvRemote.Enabled;

            bool row = gvRemote.SelectedRows.Count > 0;
            bool file = row && (string)gvRemote.SelectedRows[0].Cells[3].Value != "Directory";
            tsmiRemoteGridViewDownload.Enabled = tsmiRemoteGridViewDelete.Enabled = tsmiRemoteGridViewProperties.Enabled = row;
            tsmiRemoteGridViewOpen.Enabled = tsmiRemoteGridViewEdit.Enabled = file;
        }

        private void gvRemote_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            GridCellMouseDown(gvRemote, e);
        }

        /// <summary>
        /// A right click selects the row under the mouse, unless it is already part of the
        /// selection, so that the menu acts on it.
        /// </summary>
        private void GridCellMouseDown(DataGridView grid, DataGridViewCellMouseEventArgs e)
        {
            // mono starts editing a cell clicked a second time, which would swallow a double click
            grid.EndEdit();

            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && !grid.Rows[e.RowIndex].Selected)
            {
                grid.ClearSelection();
                grid.Rows[e.RowIndex].Selected = true;
            }
        }

        private void gvRemote_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                RemoteOpenRow(gvRemote.Rows[e.RowIndex]);
            }
        }

        private void gvRemote_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter && gvRemote.SelectedRows.Count > 0)
            {
                RemoteOpenRow(gvRemote.SelectedRows[0]);
                e.Handled = true;
            }
        }

        /// <summary>
        /// A folder or link row opens through its tree node; a file row downloads.
        /// </summary>
        private void RemoteOpenRow(DataGridViewRow row)
        {
            string type = (string)row.Cells[3].Value;
            // tree nodes of links are named by their target
            object key = row.Cells[type == "SymbolicLink" ? 5 : 0].Value;

            foreach (TreeNode node in _curRemoteNode.Nodes)
            {
                if (type != "File" && key.Equals(node.Name))
                {
                    tvRemote.SelectedNode = node;
                    return;
                }
            }

            RemoteToLocal(InputSource.GridView);
        }

        private void tsmiRemoteGridViewNew_Click(object sender, EventArgs e)
        {
            string name = Microsoft.VisualBasic.Interaction.InputBox(
                "Name of the new directory:", "New Directory", String.Empty, -1, -1);

            if (name.Length > 0)
            {
                RemoteCommand(delegate { _ftp.MakeDirectory(RemoteGetFolderPath(name)); }, _curRemoteNode);
            }
        }

        private void tsmiRemoteTreeNew_Click(object sender, EventArgs e)
        {
            tsmiRemoteGridViewNew_Click(sender, e);
        }

        private void tsmiRemoteGridViewDelete_Click(object sender, EventArgs e)
        {
            RemoteDelete(false);
        }

        private void tsmiRemoteTreeDelete_Click(object sender, EventArgs e)
        {
            RemoteDelete(true);
        }

        private void gvRemote_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // The grid raises this for each selected row; the first selected one deletes them all.
            // The row stays, the listing reloads.
            e.Cancel = true;

            if (e.Row == gvRemote.SelectedRows[0])
            {
                RemoteDelete(false);
            }
        }

        /// <summary>
        /// After a confirmation deletes the current tree folder or the selected grid rows, folders with what they hold.
        /// </summary>
        private void RemoteDelete(bool tree)
        {
            List<string> files = new List<string>();
            List<string> dirs = new List<string>();

            if (tree)
            {
                dirs.Add(RemoteGetNodePath(_curRemoteNode));
            }
            else
            {
                foreach (DataGridViewRow row in gvRemote.SelectedRows)
                {
                    ((string)row.Cells[3].Value == "Directory" ? dirs : files).Add(RemoteGetPath(row));
                }
            }

            string list = String.Join("\n", dirs.Concat(files).ToArray());
            if (MessageBox.Show("Delete these items from the server?\n\n" + list, "Delete",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                RemoteCommand(delegate
                {
                    files.ForEach(_ftp.DeleteFile);
                    dirs.ForEach(_ftp.DeleteDirectory);
                }, tree ? _curRemoteNode.Parent : _curRemoteNode);
            }
        }

        private void tsmiRemoteGridViewChangeProperties_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = gvRemote.SelectedRows[0];
            string name = RemoteGetFilename(0);

            string prompt = String.Format("Name: {0}\nSize: {1}\nModified: {2}\nAttributes: {3}\nSymbolic link: {4}\n{5}",
                name, row.Cells[2].Value, row.Cells[1].Value, row.Cells[4].Value, row.Cells[5].Value, row.Cells[6].Value);
            string newName = Microsoft.VisualBasic.Interaction.InputBox(prompt, "Properties", name, -1, -1);

            // an empty answer is Cancel
            if (newName.Length > 0 && newName != name)
            {
                RemoteCommand(delegate { _ftp.Rename(RemoteGetPath(row), RemoteGetFolderPath(newName)); }, _curRemoteNode);
            }
        }

        /// <summary>
        /// Runs a command on the current server, reports its failure, then lists the folder.
        /// </summary>
        private void RemoteCommand(Action command, TreeNode folder)
        {
            try
            {
                command();
            }
            catch (FtpException ex)
            {
                DialogAppend(_ftp, ex.Message, Color.Red);
            }

            if (folder == _curRemoteNode)
            {
                RemoteLoadAsync(folder);
            }
            else
            {
                tvRemote.SelectedNode = folder;
            }
        }

        private string RemoteGetFolderPath(string name)
        {
            return RemoteGetNodePath(_curRemoteNode).TrimEnd('/') + "/" + name;
        }

        private void tsmiRemoteGridViewDownload_Click(object sender, EventArgs e)
        {
            RemoteToLocal(InputSource.GridView);
        }

        private void tsmiRemoteTreeDownload_Click(object sender, EventArgs e)
        {
            RemoteToLocal(InputSource.TreeView);
        }

        private void btnTransferLocalToRemote_Click(object sender, EventArgs e)
        {
            LocalToRemote(delegate { _queue.LoadLocalToRemote(gvLocal.SelectedRows); });
        }

        private void tsmiLocalGridViewUpload_Click(object sender, EventArgs e)
        {
            btnTransferLocalToRemote_Click(sender, e);
        }

        private void tsmiLocalTreeUpload_Click(object sender, EventArgs e)
        {
            LocalToRemote(delegate { _queue.LoadLocalToRemote(LocalGetNodePath(_curLocalNode)); });
        }

        private void gvRemote_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = btnUpload.Enabled && e.Data.GetDataPresent(DataFormats.FileDrop)
                ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void gvRemote_DragDrop(object sender, DragEventArgs e)
        {
            _localDropPathList = (string[])e.Data.GetData(DataFormats.FileDrop);
            LocalToRemote(delegate { _queue.LoadLocalToRemote(_localDropPathList); });
        }

        /// <summary>
        /// Transfer local files and folders to the current remote folder.
        /// </summary>
        /// <param name="loadQueue">Fills the queue from the grid rows, the tree folder or the dropped paths.</param>
        private void LocalToRemote(Action loadQueue)
        {
            // The local menus can be used with no connection open or while one is busy; the
            // Upload button is enabled only when neither is so.
            if (!btnUpload.Enabled)
            {
                return;
            }

            SwitchFtpContext(GetCurrentContextObject());

            RemoteToggle(false);
            EditorToggle(false);
            this.Refresh();

            _userAction = UserAction.Upload;
            _queue.Clear();
            _queue.RemoteRoot = RemoteGetNodePath(_curRemoteNode);

            string error = null;
            try
            {
                loadQueue();
                if (_queue.Count == 0)
                {
                    error = "No files found to upload.";
                }
            }
            catch (Exception ex)
            {
                error = String.Format(
                    "An error occurred while building the queue list of items to upload. Error: {0}", ex.Message);
            }

            if (error != null)
            {
                DialogAppend(_ftp, error, Color.Red);
                RemoteToggle(true);
                EditorToggle(true);
                return;
            }

            LocalToRemoteNextItem();
        }

        private void LocalToRemoteNextItem()
        {
            _transQItem = _queue.Pop();

            if (_transQItem.ActionType == QueueActionType.CreateRemoteDirectory)
            {
                // A directory that cannot be made, most often because it is there already, is
                // reported and the queue goes on.
                try
                {
                    _ftp.MakeDirectory(_transQItem.RemotePath);
                    DialogAppend(_ftp, String.Format("Remote directory '{0}' created.", _transQItem.RemotePath), Color.Green);
                }
                catch (FtpException ex)
                {
                    DialogAppend(_ftp, String.Format("Remote directory '{0}' not created: {1}", _transQItem.RemotePath, ex.Message), Color.DarkCyan);
                }

                if (_queue.Count > 0)
                {
                    LocalToRemoteNextItem();
                }
                else
                {
                    RemoteLoadAsync(_curRemoteNode);
                    EditorToggle(true);
                }

                return;
            }

            ProgressBarReset(_transQItem.LocalSize);
            _ftp.PutFileAsync(_transQItem.LocalPath, _transQItem.RemotePath, _transferFileAction);
        }

        /// <summary>
        /// Event handler for file download completed event.
        /// </summary>
        void _ftp_GetFileAsyncCompleted(object sender, GetFileAsyncCompletedEventArgs e)
        {
            FtpClient ftp = (FtpClient)sender;
            bool done = e.Error == null && !e.Cancelled;

            if (e.Error != null)
            {
                DialogAppend(ftp, String.Format("'{0}' --> '{1}' download failed - reason: {2}",
                    _transQItem.RemotePath, _transQItem.LocalPath, e.Error.Message), Color.Red);

                // a copy that failed its integrity check is not left behind
                if (e.Error is FtpFileIntegrityException && _userAction != UserAction.DownloadEdit)
                {
                    File.Delete(_transQItem.LocalPath);
                }
            }
            else
            {
                DialogAppend(ftp, String.Format("'{0}' --> '{1}' download {2}", _transQItem.RemotePath, _transQItem.LocalPath,
                    e.Cancelled ? "cancelled" : "successful"), e.Cancelled ? Color.Red : Color.Green);
            }

            // a failed file does not stop the queue, a cancel does
            if (_userAction == UserAction.Download && !e.Cancelled && _queue.Count > 0)
            {
                RemoteToLocalNextItem();
                return;
            }

            tslTransferProgress.Text = String.Empty;
            barProgress.Visible = false;

            switch (_userAction)
            {
                case UserAction.Download:
                    LocalLoad(_curLocalNode);
                    break;

                case UserAction.DownloadOpen:
                    if (done)
                    {
                        SystemOpen(_viewFilePath);
                    }
                    break;

                case UserAction.DownloadEdit:
                    // the editor stays off when the file did not load
                    lblEditorFileName.Text = done ? _editFilePath : String.Empty;
                    if (done)
                    {
                        rtbEditor.Text = Encoding.UTF8.GetString(_memStream.ToArray());
                        lblEditorStatus.Text = String.Empty;
                        tcInfo.SelectedTab = tpEditor;
                    }
                    break;
            }

            RemoteToggle(true);
            EditorToggle(true);
        }

        private void tsmiRemoteGridViewView_Click(object sender, EventArgs e)
        {
            RemoteViewFile();

            // nothing else starts while the file downloads (a refused name starts nothing)
            RemoteToggle(!_ftp.IsBusy);
            EditorToggle(!_ftp.IsBusy);
        }

        private void tsmiRemoteGridViewEdit_Click(object sender, EventArgs e)
        {
            RemoteEditFile();
        }

        private void btnEditorSave_Click(object sender, EventArgs e)
        {
            byte[] data = Encoding.UTF8.GetBytes(rtbEditor.Text);

            // _ftp_PutFileAsyncCompleted reports _transQItem and would go on with a queue left over
            _userAction = UserAction.UploadEdit;
            _queue.Clear();
            _transQItem = new QueueItem(QueueActionType.TransferLocalToRemote,
                Utils.ExtractPathItemName(_editFilePath), _editFilePath, data.Length);
            _transQItem.LocalPath = "in-memory editor";

            RemoteToggle(false);
            EditorToggle(false);
            ProgressBarReset(data.Length);
            lblEditorStatus.Text = String.Empty;

            _editFtpContext.Ftp.PutFileAsync(new MemoryStream(data), _editFilePath, FileAction.Create);
        }

        private void btnEditorCut_Click(object sender, EventArgs e)
        {
            rtbEditor.Cut();
        }

        private void btnEditorCopy_Click(object sender, EventArgs e)
        {
            rtbEditor.Copy();
        }

        private void btnEditorPaste_Click(object sender, EventArgs e)
        {
            rtbEditor.Paste();
        }

        private void btnEditorUndo_Click(object sender, EventArgs e)
        {
            rtbEditor.Undo();
        }

        private void btnEditorRedo_Click(object sender, EventArgs e)
        {
            rtbEditor.Redo();
        }

        private void btnEditorCopyToClipboard_Click(object sender, EventArgs e)
        {
            rtbEditor.SelectAll();
            rtbEditor.Copy();
        }

        private void tsmiEditorCut_Click(object sender, EventArgs e)
        {
            rtbEditor.Cut();
        }

        private void tsmiEditorCopy_Click(object sender, EventArgs e)
        {
            rtbEditor.Copy();
        }

        private void tsmiEditorPaste_Click(object sender, EventArgs e)
        {
            rtbEditor.Paste();
        }

        private void tsmiEditorDelete_Click(object sender, EventArgs e)
        {
            rtbEditor.SelectedText = String.Empty;
        }

        private void tsmiEditorSelectAll_Click(object sender, EventArgs e)
        {
            rtbEditor.SelectAll();
        }

        private void tsmiEditorUndo_Click(object sender, EventArgs e)
        {
            rtbEditor.Undo();
        }

        private void tsmiEditorRedo_Click(object sender, EventArgs e)
        {
            rtbEditor.Redo();
        }


        #endregion

        /// <summary>
        /// Input source to determine the file list.
        /// </summary>
        internal enum InputSource { GridView, TreeView }

        /// <summary>
        /// User action to determine what to do when async operations finish.
        /// </summary>
        internal enum UserAction 
        { 
            /// <summary>
            /// The completion handlers branch on this value. It must be set before each async call
            /// starts.
            /// </summary>
            View, 
            Download, 
            DownloadOpen, 
            DownloadEdit, 
            UploadEdit, 
            Upload,
            DirectoryListing 
        }

        /// <summary>
        /// Unit of measurement to display the transfer values.
        /// </summary>
        internal enum ProgressBarUnit { Byte, Kilobyte, Megabyte }

        /// <summary>
        /// Crypto action of the running gpg call.
        /// </summary>
        internal enum GnuPGAction { Encrypt, Decrypt }

        private delegate void UpdateDialogDelegate(FtpClient client, string text, Color textColor);
        private delegate void UpdateProgressBarDelegate(int bytesTransferred, int bytesPerSecond, TimeSpan elapsedTime);
        private delegate void CloseFtpDelegate(FtpClient ftp, bool connectionLost);
    }
}

using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Starksoft.Net.Ftp;

namespace Starksoft.FreeFTP
{
    /// <summary>
    /// The transfer queue, first in first out: a directory comes before everything inside it,
    /// and inside a directory its subdirectories (with their content) come before its files.
    /// </summary>
    public class QueueBuilder
    {
        private Queue<QueueItem> _queue = new Queue<QueueItem>();

        /// <summary>
        /// Local folder that downloads go into and uploads are made relative to.
        /// </summary>
        public string LocalRoot { get; set; }

        /// <summary>
        /// Remote folder that uploads go into and downloads are made relative to.
        /// </summary>
        public string RemoteRoot { get; set; }

        public int Count
        {
            get { return _queue.Count; }
        }

        public void Clear()
        {
            _queue.Clear();
        }

        public QueueItem Pop()
        {
            return _queue.Dequeue();
        }

        /// <summary>
        /// Queues the selected remote grid rows (Cells[0] name, Cells[2] size, Cells[3] type);
        /// a directory row brings its whole tree, read through the client.
        /// </summary>
        public void LoadRemoteToLocal(DataGridViewSelectedRowCollection remoteRows, FtpClient ftp)
        {
            foreach (DataGridViewRow row in remoteRows)
            {
                string path = RemoteCombine(RemoteRoot, (string)row.Cells[0].Value);
                if ((string)row.Cells[3].Value == "Directory")
                {
                    AddRemoteDirectory(path, ftp);
                }
                else
                {
                    AddRemote(QueueActionType.TransferRemoteToLocal, path, (long)row.Cells[2].Value);
                }
            }
        }

        /// <summary>
        /// Queues one remote folder and everything below it.
        /// </summary>
        public void LoadRemoteToLocal(string remotePath, FtpClient ftp)
        {
            AddRemoteDirectory(remotePath, ftp);
        }

        /// <summary>
        /// Queues the selected local grid rows (Cells[1] full path, Cells[5] type).
        /// </summary>
        public void LoadLocalToRemote(DataGridViewSelectedRowCollection localRows)
        {
            foreach (DataGridViewRow row in localRows)
            {
                AddLocal((string)row.Cells[1].Value, (string)row.Cells[5].Value == "Directory", RemoteRoot);
            }
        }

        /// <summary>
        /// Queues one local folder and everything below it.
        /// </summary>
        public void LoadLocalToRemote(string localPath)
        {
            AddLocal(localPath, true, RemoteRoot);
        }

        /// <summary>
        /// Queues dropped files and folders.
        /// </summary>
        public void LoadLocalToRemote(string[] localPaths)
        {
            foreach (string path in localPaths)
            {
                AddLocal(path, Directory.Exists(path), RemoteRoot);
            }
        }

        private void AddRemoteDirectory(string path, FtpClient ftp)
        {
            AddRemote(QueueActionType.CreateLocalDirectory, path, 0);

            List<FtpItem> files = new List<FtpItem>();
            foreach (FtpItem item in ftp.GetDirList(path))
            {
                if (item.ItemType == FtpItemType.Directory)
                {
                    AddRemoteDirectory(RemoteCombine(path, item.Name), ftp);
                }
                else
                {
                    files.Add(item);
                }
            }

            foreach (FtpItem item in files)
            {
                AddRemote(QueueActionType.TransferRemoteToLocal, RemoteCombine(path, item.Name), item.Size);
            }
        }

        private void AddRemote(QueueActionType actionType, string remotePath, long size)
        {
            // The local path is LocalRoot plus the path below RemoteRoot.
            string below = remotePath.Substring(RemoteRoot.TrimEnd('/').Length).TrimStart('/');
            QueueItem item = new QueueItem(actionType, Utils.ExtractPathItemName(remotePath), remotePath, size);
            item.LocalPath = LocalRoot.TrimEnd('/', '\\') + Path.DirectorySeparatorChar
                + below.Replace('/', Path.DirectorySeparatorChar);
            _queue.Enqueue(item);
        }

        private void AddLocal(string localPath, bool isDirectory, string remoteFolder)
        {
            string name = Path.GetFileName(localPath);
            string remotePath = RemoteCombine(remoteFolder, name);
            QueueItem item = new QueueItem(isDirectory ? QueueActionType.CreateRemoteDirectory
                : QueueActionType.TransferLocalToRemote, name, remotePath, 0);
            item.LocalPath = localPath;
            _queue.Enqueue(item);

            if (isDirectory)
            {
                foreach (string dir in Directory.GetDirectories(localPath))
                {
                    AddLocal(dir, true, remotePath);
                }
                foreach (string file in Directory.GetFiles(localPath))
                {
                    AddLocal(file, false, remotePath);
                }
            }
        }

        private static string RemoteCombine(string folder, string name)
        {
            return folder.TrimEnd('/') + "/" + name;
        }
    }
}

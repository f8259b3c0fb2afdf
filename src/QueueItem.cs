using System.IO;

namespace Starksoft.FreeFTP
{
    public enum QueueActionType
    {
        TransferRemoteToLocal,
        TransferLocalToRemote,
        CreateLocalDirectory,
        CreateRemoteDirectory
    }

    /// <summary>
    /// One step of a transfer: a file to move or a directory to make.
    /// </summary>
    public class QueueItem
    {
        public QueueItem(QueueActionType actionType, string fileName, string remotePath, long size)
        {
            ActionType = actionType;
            FileName = fileName;
            RemotePath = remotePath;
            RemoteSize = size;
        }

        public QueueActionType ActionType { get; private set; }
        public string FileName { get; private set; }
        public string LocalPath { get; set; }
        public string RemotePath { get; private set; }
        public long RemoteSize { get; private set; }

        /// <summary>
        /// Length of the file at LocalPath, 0 if there is none.
        /// </summary>
        public long LocalSize
        {
            get { return File.Exists(LocalPath) ? new FileInfo(LocalPath).Length : 0; }
        }
    }
}

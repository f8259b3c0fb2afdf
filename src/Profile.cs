using System;

namespace Starksoft.FreeFTP
{
    /// <summary>
    /// A saved FTP site. Every value is text and starts empty, never null.
    /// </summary>
    public class Profile
    {
        public string Name { get; set; } = String.Empty;
        public string Host { get; set; } = String.Empty;
        public string Port { get; set; } = String.Empty;
        public string UserName { get; set; } = String.Empty;
        public string Password { get; set; } = String.Empty;
        public string RemoteDirectory { get; set; } = String.Empty;
        public string LocalDirectory { get; set; } = String.Empty;
        // "0" is active, anything else passive.
        public string TransferMode { get; set; } = String.Empty;
        // The transfer type combo's index as text.
        public string FileTransferType { get; set; } = String.Empty;
        // "true" or "false".
        public string Ssl { get; set; } = String.Empty;
        public string Compression { get; set; } = String.Empty;
        public string MaxDownloadSpeed { get; set; } = String.Empty;
        public string MaxUploadSpeed { get; set; } = String.Empty;
        // A HashingFunction name, or empty.
        public string FileIntegrity { get; set; } = String.Empty;
    }
}

// Stand-in for the Starksoft.Net.Ftp library: FtpClient hands every call on to FluentFTP's synchronous
// FtpClient (NuGet FluentFTP 55.1.0); commands and replies are read from FluentFTP's log.
// FluentFTP has no MODE Z: IsCompressionEnabled is kept (the status bar shows it), but transfers go uncompressed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using FluentFTP;
using FluentFTP.Proxy.SyncProxy;
using Starksoft.Net.Proxy;

namespace Starksoft.Net.Ftp
{
    public enum TransferMode { Active, Passive }
    public enum TransferType { Ascii, Binary }
    public enum FileAction { Create, CreateNew, CreateOrAppend, ResumeOrCreate }
    public enum HashingFunction { None, Crc32, Md5, Sha1 }
    public enum FtpItemType { Directory, File, SymbolicLink, Unknown }

    public enum FtpResponseCode
    {
        None = 0,
        RestartMarkerReply = 110, ServiceReadyInMinutes = 120, DataConnectionAlreadyOpen = 125, FileStatusOk = 150,
        CommandOk = 200, CommandSuperfluous = 202, SystemStatus = 211, DirectoryStatus = 212, FileStatus = 213,
        HelpMessage = 214, SystemType = 215, ServiceReady = 220, ServiceClosingControlConnection = 221,
        DataConnectionOpen = 225, ClosingDataConnection = 226, EnteringPassiveMode = 227, EnteringExtendedPassiveMode = 229,
        UserLoggedIn = 230, SecurityDataExchangeComplete = 234, RequestedFileActionOk = 250, PathnameCreated = 257,
        UserNameOkNeedPassword = 331, NeedAccount = 332, RequestedFileActionPendingInformation = 350,
        ServiceNotAvailable = 421, CannotOpenDataConnection = 425, ConnectionClosedTransferAborted = 426,
        RequestedFileActionNotTaken = 450, LocalProcessingError = 451, InsufficientStorage = 452,
        SyntaxError = 500, SyntaxErrorInParameters = 501, CommandNotImplemented = 502, BadSequenceOfCommands = 503,
        ParameterNotImplemented = 504, NotLoggedIn = 530, NeedAccountForStoringFiles = 532,
        RequestedActionNotTakenFileUnavailable = 550, PageTypeUnknown = 551, ExceededStorageAllocation = 552,
        FileNameNotAllowed = 553
    }

    public class FtpRequest
    {
        public FtpRequest(string text) { Text = text; }
        public string Text { get; }
    }

    public class FtpResponse
    {
        // rawText is the whole reply; its last line holds the final code and text
        public FtpResponse(string rawText)
        {
            RawText = rawText;
            string last = rawText.Substring(rawText.LastIndexOf('\n') + 1);
            int code;
            Int32.TryParse(last.Length > 3 ? last.Substring(0, 3) : last, out code);
            Code = (FtpResponseCode)code;
            Text = last.Length > 4 ? last.Substring(4) : String.Empty;
        }
        public FtpResponseCode Code { get; }
        public string Text { get; }
        public string RawText { get; }
    }

    public class FtpItem
    {
        internal FtpItem(FtpListItem item)
        {
            Name = item.Name;
            Modified = item.Modified;
            Size = item.Size;
            ItemType = item.Type == FtpObjectType.Directory ? FtpItemType.Directory
                : item.Type == FtpObjectType.Link ? FtpItemType.SymbolicLink : FtpItemType.File;
            Attributes = item.RawPermissions ?? String.Empty;
            SymbolicLink = item.LinkTarget ?? String.Empty;
            RawText = item.Input;
        }
        public string Name { get; }
        public DateTime Modified { get; }
        public long Size { get; }
        public FtpItemType ItemType { get; }
        public string Attributes { get; }
        public string SymbolicLink { get; }
        public string RawText { get; }
    }

    public class FtpItemCollection : IEnumerable<FtpItem>
    {
        private List<FtpItem> _items;
        internal FtpItemCollection(IEnumerable<FtpItem> items) { _items = new List<FtpItem>(items); }
        public int Count { get { return _items.Count; } }
        public FtpItem this[int index] { get { return _items[index]; } }
        public IEnumerator<FtpItem> GetEnumerator() { return _items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }

        public DataTable ToDataTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Modified", typeof(DateTime));
            table.Columns.Add("Size", typeof(long));
            table.Columns.Add("Type", typeof(string));
            table.Columns.Add("Attributes", typeof(string));
            table.Columns.Add("SymbolicLink", typeof(string));
            table.Columns.Add("RawText", typeof(string));
            foreach (FtpItem i in _items)
            {
                table.Rows.Add(i.Name, i.Modified, i.Size, i.ItemType.ToString(), i.Attributes, i.SymbolicLink, i.RawText);
            }
            return table;
        }
    }

    public class FtpException : Exception
    {
        public FtpException(string message) : base(message) { }
        public FtpException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class FtpLoginException : FtpException
    {
        public FtpLoginException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class FtpFileIntegrityException : FtpException
    {
        public FtpFileIntegrityException(string message) : base(message) { }
    }

    public class FtpRequestEventArgs : EventArgs
    {
        public FtpRequestEventArgs(FtpRequest request) { Request = request; }
        public FtpRequest Request { get; }
    }

    public class FtpResponseEventArgs : EventArgs
    {
        public FtpResponseEventArgs(FtpResponse response) { Response = response; }
        public FtpResponse Response { get; }
    }

    public class OpenAsyncCompletedEventArgs : AsyncCompletedEventArgs
    {
        public OpenAsyncCompletedEventArgs(Exception error, bool cancelled) : base(error, cancelled, null) { }
    }

    public class GetFileAsyncCompletedEventArgs : AsyncCompletedEventArgs
    {
        public GetFileAsyncCompletedEventArgs(Exception error, bool cancelled) : base(error, cancelled, null) { }
    }

    public class PutFileAsyncCompletedEventArgs : AsyncCompletedEventArgs
    {
        public PutFileAsyncCompletedEventArgs(Exception error, bool cancelled) : base(error, cancelled, null) { }
    }

    public class GetDirListAsyncCompletedEventArgs : AsyncCompletedEventArgs
    {
        public GetDirListAsyncCompletedEventArgs(Exception error, bool cancelled, FtpItemCollection result)
            : base(error, cancelled, null) { DirectoryListingResult = result; }
        public FtpItemCollection DirectoryListingResult { get; }
    }

    public class TransferProgressEventArgs : EventArgs
    {
        public TransferProgressEventArgs(int bytesTransferred, int bytesPerSecond, TimeSpan elapsedTime)
        {
            BytesTransferred = bytesTransferred;
            BytesPerSecond = bytesPerSecond;
            ElapsedTime = elapsedTime;
        }
        // bytes moved since the previous event
        public int BytesTransferred { get; }
        public int BytesPerSecond { get; }
        public TimeSpan ElapsedTime { get; }
    }

    public class TransferCompleteEventArgs : EventArgs
    {
        public TransferCompleteEventArgs(long bytesTransferred, int kilobytesPerSecond)
        {
            BytesTransferred = bytesTransferred;
            KilobytesPerSecond = kilobytesPerSecond;
        }
        public long BytesTransferred { get; }
        public int KilobytesPerSecond { get; }
    }

    public class ValidateServerCertificateEventArgs : EventArgs
    {
        public ValidateServerCertificateEventArgs(X509Certificate2 certificate) { Certificate = certificate; }
        public X509Certificate2 Certificate { get; }
        // left false, the certificate is refused
        public bool IsCertificateValid { get; set; }
    }

    public class ConnectionClosedEventArgs : EventArgs { }

    public class FtpClient : IDisposable
    {
        private static readonly FtpHashAlgorithm[] Algorithms =
            { FtpHashAlgorithm.NONE, FtpHashAlgorithm.CRC, FtpHashAlgorithm.MD5, FtpHashAlgorithm.SHA1 };
        private FluentFTP.FtpClient _client;
        private FtpConfig _config = new FtpConfig();
        private int _port, _portMin, _portMax;
        private volatile bool _busy, _open;
        private CancellationTokenSource _cancel;
        private SynchronizationContext _context;
        private string _replyLines = String.Empty;

        public FtpClient(string host, int port)
        {
            Host = host;
            _port = port;
            LastResponse = new FtpResponse(String.Empty);
            // a dropped connection must fail the next command, not be redialled behind the caller's back
            _config.SelfConnectMode = FtpSelfConnectMode.Never;
            _config.SslSessionLength = 0;
            _config.LogDurations = false;
            _config.LogUserName = true;
            _config.DataConnectionType = FtpDataConnectionType.AutoPassive;
        }

        public event EventHandler<FtpRequestEventArgs> ClientRequest;
        public event EventHandler<FtpResponseEventArgs> ServerResponse;
        public event EventHandler<TransferProgressEventArgs> TransferProgress;
        public event EventHandler<TransferCompleteEventArgs> TransferComplete;
        public event EventHandler<ConnectionClosedEventArgs> ConnectionClosed;
        public event EventHandler<ValidateServerCertificateEventArgs> ValidateServerCertificate;
        public event EventHandler<OpenAsyncCompletedEventArgs> OpenAsyncCompleted;
        public event EventHandler<GetDirListAsyncCompletedEventArgs> GetDirListAsyncCompleted;
        public event EventHandler<GetFileAsyncCompletedEventArgs> GetFileAsyncCompleted;
        public event EventHandler<PutFileAsyncCompletedEventArgs> PutFileAsyncCompleted;

        public string Host { get; }
        public bool IsConnected { get { return _client != null && _client.IsConnected; } }
        public bool IsBusy { get { return _busy; } }
        public FtpResponse LastResponse { get; private set; }
        public IProxyClient Proxy { get; set; }
        public bool IsCompressionEnabled { get; set; }
        public HashingFunction ChecksumValidation { get; set; }
        public string CurrentDirectory { get { return Call(() => _client.GetWorkingDirectory()); } }

        public TransferMode DataTransferMode
        {
            get { return _config.DataConnectionType == FtpDataConnectionType.AutoActive ? TransferMode.Active : TransferMode.Passive; }
            set { _config.DataConnectionType = value == TransferMode.Active ? FtpDataConnectionType.AutoActive : FtpDataConnectionType.AutoPassive; }
        }

        public TransferType FileTransferType
        {
            get { return _config.DownloadDataType == FtpDataType.ASCII ? TransferType.Ascii : TransferType.Binary; }
            set
            {
                // FluentFTP sends TYPE again before each transfer whenever it differs from its own
                if (IsConnected && !_busy)
                {
                    Check(Quote(value == TransferType.Ascii ? "TYPE A" : "TYPE I"));
                }
                _config.DownloadDataType = _config.UploadDataType = value == TransferType.Ascii ? FtpDataType.ASCII : FtpDataType.Binary;
            }
        }

        public bool IsSslEnabled
        {
            get { return _config.EncryptionMode == FtpEncryptionMode.Explicit; }
            set { _config.EncryptionMode = value ? FtpEncryptionMode.Explicit : FtpEncryptionMode.None; }
        }

        public int MaxDownloadSpeed
        {
            get { return (int)_config.DownloadRateLimit; }
            set { _config.DownloadRateLimit = (uint)value; }
        }

        public int MaxUploadSpeed
        {
            get { return (int)_config.UploadRateLimit; }
            set { _config.UploadRateLimit = (uint)value; }
        }

        public int ActivePortRangeMin
        {
            get { return _portMin; }
            set { _portMin = value; SetActivePorts(); }
        }

        public int ActivePortRangeMax
        {
            get { return _portMax; }
            set { _portMax = value; SetActivePorts(); }
        }

        public int TcpTimeout
        {
            get { return _config.ConnectTimeout; }
            set { _config.ConnectTimeout = _config.DataConnectionConnectTimeout = value; }
        }

        public int TcpBufferSize
        {
            get { return _config.TransferChunkSize; }
            set { _config.TransferChunkSize = value; }
        }

        public int TransferTimeout
        {
            get { return _config.DataConnectionReadTimeout; }
            set { _config.DataConnectionReadTimeout = value; }
        }

        public int CommandTimeout
        {
            get { return _config.ReadTimeout; }
            set { _config.ReadTimeout = value; }
        }

        public void OpenAsync(string user, string password)
        {
            Begin(() =>
            {
                _client = NewClient();
                _client.Host = Host;
                _client.Port = _port;
                _client.Credentials = new NetworkCredential(user, password);
                _client.Config = _config;
                _client.LegacyLogger = Log;
                _client.ValidateCertificate += OnValidateCertificate;
                try
                {
                    Call(() => _client.Connect());
                }
                catch (FtpLoginException)
                {
                    // FluentFTP stays connected after a refused login
                    _client.Disconnect();
                    throw;
                }
                _open = true;
                if (_cancel.IsCancellationRequested)
                {
                    Close();
                }
            }, (error, cancelled) => OpenAsyncCompleted?.Invoke(this, new OpenAsyncCompletedEventArgs(error, cancelled)));
        }

        public void GetDirListAsync()
        {
            GetDirListAsync(String.Empty);
        }

        public void GetDirListAsync(string path)
        {
            FtpItemCollection list = null;
            Begin(() => list = GetDirList(path),
                (error, cancelled) => GetDirListAsyncCompleted?.Invoke(this, new GetDirListAsyncCompletedEventArgs(error, cancelled, list)));
        }

        public void GetFileAsync(string remotePath, string localPath, FileAction action)
        {
            Begin(() =>
            {
                FileMode mode = action == FileAction.Create ? FileMode.Create
                    : action == FileAction.CreateNew ? FileMode.CreateNew : FileMode.OpenOrCreate;
                using (FileStream file = new FileStream(localPath, mode, FileAccess.ReadWrite))
                {
                    long length = file.Seek(0, SeekOrigin.End);
                    Download(remotePath, file, action == FileAction.ResumeOrCreate ? length : 0, action != FileAction.CreateOrAppend);
                }
            }, (error, cancelled) => GetFileAsyncCompleted?.Invoke(this, new GetFileAsyncCompletedEventArgs(error, cancelled)));
        }

        public void GetFileAsync(string remotePath, Stream outStream, bool restart)
        {
            Begin(() => Download(remotePath, outStream, restart ? outStream.Seek(0, SeekOrigin.End) : 0, true),
                (error, cancelled) => GetFileAsyncCompleted?.Invoke(this, new GetFileAsyncCompletedEventArgs(error, cancelled)));
        }

        public void PutFileAsync(string localPath, string remotePath, FileAction action)
        {
            Begin(() =>
            {
                using (FileStream file = File.OpenRead(localPath))
                {
                    Upload(file, remotePath, action);
                }
            }, (error, cancelled) => PutFileAsyncCompleted?.Invoke(this, new PutFileAsyncCompletedEventArgs(error, cancelled)));
        }

        public void PutFileAsync(Stream inputStream, string remotePath, FileAction action)
        {
            Begin(() => Upload(inputStream, remotePath, action),
                (error, cancelled) => PutFileAsyncCompleted?.Invoke(this, new PutFileAsyncCompletedEventArgs(error, cancelled)));
        }

        public void CancelAsync()
        {
            if (_busy)
            {
                _cancel.Cancel();
            }
        }

        public void ChangeDirectory(string path) { Call(() => _client.SetWorkingDirectory(path)); }
        public bool Exists(string path) { return Call(() => _client.FileExists(path) || _client.DirectoryExists(path)); }
        public void DeleteFile(string path) { Call(() => _client.DeleteFile(path)); }
        public void MakeDirectory(string path) { Check(Quote("MKD " + path)); }
        // removes everything below the directory too
        public void DeleteDirectory(string path) { Call(() => _client.DeleteDirectory(path)); }
        public void Rename(string from, string to) { Call(() => _client.Rename(from, to)); }
        public void NoOperation() { Check(Quote("NOOP")); }

        public FtpItemCollection GetDirList(string path)
        {
            return Call(() => new FtpItemCollection(
                _client.GetListing(path, FtpListOption.ForceList).Select(i => new FtpItem(i))));
        }

        // the command's own reply, whatever the library sends after it
        public FtpResponse Quote(string command)
        {
            FtpReply reply = Call(() => _client.Execute(command));
            return new FtpResponse((String.IsNullOrEmpty(reply.InfoMessages) ? String.Empty : reply.InfoMessages + "\n") + reply.Code + " " + reply.Message);
        }

        public void Close()
        {
            _open = false;
            if (_client != null)
            {
                _client.Disconnect();
            }
        }

        public void Dispose()
        {
            Close();
            if (_client != null)
            {
                _client.Dispose();
            }
        }

        private void SetActivePorts()
        {
            _config.ActivePorts = _portMin > 0 && _portMax >= _portMin ? Enumerable.Range(_portMin, _portMax - _portMin + 1) : null;
        }

        private FluentFTP.FtpClient NewClient()
        {
            if (Proxy == null)
            {
                return new FluentFTP.FtpClient();
            }
            FtpProxyProfile profile = new FtpProxyProfile { ProxyHost = Proxy.ProxyHost, ProxyPort = Proxy.ProxyPort };
            Socks5ProxyClient socks5 = Proxy as Socks5ProxyClient;
            if (socks5 != null)
            {
                if (!String.IsNullOrEmpty(socks5.UserName))
                {
                    profile.ProxyCredentials = new NetworkCredential(socks5.UserName, socks5.Password);
                }
                return new FtpClientSocks5Proxy(profile);
            }
            if (Proxy is Socks4aProxyClient)
            {
                return new FtpClientSocks4aProxy(profile);
            }
            if (Proxy is Socks4ProxyClient)
            {
                return new FtpClientSocks4Proxy(profile);
            }
            return new FtpClientHttp11Proxy(profile);
        }

        // Runs the work on a worker thread; the completed event is raised through an AsyncOperation made here,
        // so under WinForms it arrives on the calling (UI) thread.
        private void Begin(Action work, Action<Exception, bool> completed)
        {
            if (_busy)
            {
                throw new FtpException("Another operation is still running.");
            }
            _busy = true;
            _cancel = new CancellationTokenSource();
            AsyncOperation op = AsyncOperationManager.CreateOperation(null);
            _context = op.SynchronizationContext;
            new Thread(() =>
            {
                Exception error = null;
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                bool cancelled = _cancel.IsCancellationRequested;
                // busy until the completed event runs, so nothing sees the client idle before it
                op.PostOperationCompleted(state =>
                {
                    _busy = false;
                    completed(cancelled ? null : error, cancelled);
                }, null);
            }) { IsBackground = true }.Start();
        }

        // Hands a call on to FluentFTP, turning its exceptions into this library's, and tells of a dropped connection.
        private T Call<T>(Func<T> work)
        {
            try
            {
                return work();
            }
            catch (Exception ex) when (!(ex is FtpException))
            {
                Exception inner = ex.GetBaseException();
                if (inner is FluentFTP.Exceptions.FtpAuthenticationException)
                {
                    throw new FtpLoginException(LastResponse.Text, ex);
                }
                // FluentFTP asks to reconnect when the line has dropped or the server left a stray reply
                // (a 421 before it hung up): the connection is closed without waiting on a QUIT
                if (ex.Message.EndsWith("(\"SelfConnectMode\")"))
                {
                    _config.DisconnectWithQuit = false;
                    _client.Disconnect();
                    throw new FtpException("The connection to the server has been closed.", ex);
                }
                throw new FtpException(inner.Message, ex);
            }
            finally
            {
                if (_open && !_client.IsConnected)
                {
                    _open = false;
                    ConnectionClosed?.Invoke(this, new ConnectionClosedEventArgs());
                }
            }
        }

        private void Call(Action work)
        {
            Call(() => { work(); return 0; });
        }

        private void Check(FtpResponse response)
        {
            if ((int)response.Code >= 400)
            {
                throw new FtpException(response.Text);
            }
        }

        // FluentFTP logs "Command:  X" for each command and "Response: X" for each reply line;
        // the lines of a multi-line reply ("211-...") come first in one entry of their own.
        private void Log(FtpTraceLevel level, string message)
        {
            if (message.StartsWith("Command:  "))
            {
                ClientRequest?.Invoke(this, new FtpRequestEventArgs(new FtpRequest(message.Substring(10))));
            }
            else if (message.StartsWith("Response: "))
            {
                string raw = message.Substring(10).Replace("\nResponse: ", "\n");
                if (raw.Length > 3 && raw[3] == '-')
                {
                    _replyLines += raw + "\n";
                    return;
                }
                LastResponse = new FtpResponse(_replyLines + raw);
                _replyLines = String.Empty;
                ServerResponse?.Invoke(this, new FtpResponseEventArgs(LastResponse));
            }
        }

        private void OnValidateCertificate(FluentFTP.Client.BaseClient.BaseFtpClient control, FtpSslValidationEventArgs e)
        {
            ValidateServerCertificateEventArgs args = new ValidateServerCertificateEventArgs(new X509Certificate2(e.Certificate));
            // sent to the caller's thread, since the handler may ask the user
            _context.Send(state => ValidateServerCertificate?.Invoke(this, args), null);
            e.Accept = args.IsCertificateValid;
        }

        private void Download(string remotePath, Stream local, long restart, bool verify)
        {
            Transfer(local, remotePath, verify, stream =>
            {
                if (!_client.DownloadStream(stream, remotePath, restart, null, 0))
                {
                    throw new FtpException(LastResponse.Text);
                }
            });
        }

        private void Upload(Stream local, string remotePath, FileAction action)
        {
            FtpRemoteExists mode = action == FileAction.Create ? FtpRemoteExists.OverwriteInPlace
                : action == FileAction.CreateNew ? FtpRemoteExists.Skip
                : action == FileAction.CreateOrAppend ? FtpRemoteExists.AddToEnd : FtpRemoteExists.Resume;
            Transfer(local, remotePath, action != FileAction.CreateOrAppend, stream =>
            {
                FtpStatus status = _client.UploadStream(stream, remotePath, mode, false, null);
                if (status == FtpStatus.Failed || (status == FtpStatus.Skipped && action == FileAction.CreateNew))
                {
                    throw new FtpException(status == FtpStatus.Failed ? LastResponse.Text
                        : String.Format("'{0}' already exists.", remotePath));
                }
            });
        }

        // Moves the data through a counting stream that raises TransferProgress and stops on CancelAsync,
        // then checks the whole file's hash against the server's (not after an append: the two differ by design).
        private void Transfer(Stream local, string remotePath, bool verify, Action<Stream> move)
        {
            ProgressStream stream = new ProgressStream(this, local, _cancel.Token);
            try
            {
                Call(() => move(stream));
            }
            catch (FtpException) when (_cancel.IsCancellationRequested)
            {
                // FluentFTP leaves the stopped transfer's closing reply unread; it is taken here, else the next
                // command would find it as stale data and FluentFTP would ask to reconnect
                Call(() => _client.GetReply());
                throw;
            }
            stream.Report();
            TransferComplete?.Invoke(this, new TransferCompleteEventArgs(stream.Total,
                (int)(stream.Total / 1024 / Math.Max(stream.Elapsed.TotalSeconds, 0.001))));
            if (verify && ChecksumValidation != HashingFunction.None)
            {
                FtpHash hash = Call(() => _client.GetChecksum(remotePath, Algorithms[(int)ChecksumValidation]));
                local.Position = 0;
                if (!hash.Verify(local))
                {
                    throw new FtpFileIntegrityException(String.Format(
                        "The {0} hash of '{1}' does not match the server's.", ChecksumValidation, remotePath));
                }
            }
        }

        private class ProgressStream : Stream
        {
            private FtpClient _owner;
            private Stream _inner;
            private CancellationToken _token;
            private Stopwatch _watch = Stopwatch.StartNew();
            private long _reported;
            private TimeSpan _lastReport;

            public ProgressStream(FtpClient owner, Stream inner, CancellationToken token)
            {
                _owner = owner;
                _inner = inner;
                _token = token;
            }

            public long Total { get; private set; }
            public TimeSpan Elapsed { get { return _watch.Elapsed; } }

            // raises TransferProgress with the bytes moved since the last one
            public void Report()
            {
                _lastReport = _watch.Elapsed;
                int bytes = (int)(Total - _reported);
                _reported = Total;
                _owner.TransferProgress?.Invoke(_owner, new TransferProgressEventArgs(
                    bytes, (int)(Total / Math.Max(_lastReport.TotalSeconds, 0.001)), _lastReport));
            }

            private void Count(int bytes)
            {
                Total += bytes;
                if (_watch.Elapsed - _lastReport >= TimeSpan.FromMilliseconds(100))
                {
                    Report();
                }
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                _token.ThrowIfCancellationRequested();
                int read = _inner.Read(buffer, offset, count);
                Count(read);
                return read;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                _token.ThrowIfCancellationRequested();
                _inner.Write(buffer, offset, count);
                Count(count);
            }

            public override bool CanRead { get { return _inner.CanRead; } }
            public override bool CanSeek { get { return _inner.CanSeek; } }
            public override bool CanWrite { get { return _inner.CanWrite; } }
            public override long Length { get { return _inner.Length; } }
            public override long Position { get { return _inner.Position; } set { _inner.Position = value; } }
            public override void Flush() { _inner.Flush(); }
            public override long Seek(long offset, SeekOrigin origin) { return _inner.Seek(offset, origin); }
            public override void SetLength(long value) { _inner.SetLength(value); }
        }
    }
}

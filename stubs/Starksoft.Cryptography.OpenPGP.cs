// Stand-in for the Starksoft.Cryptography.OpenPGP library: GnuPG hands encryption and decryption on to
// the gpg program, run in batch mode with the data piped through its standard input and output.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Starksoft.Cryptography.OpenPGP
{
    public class EncryptAsyncCompletedEventArgs : AsyncCompletedEventArgs
    {
        public EncryptAsyncCompletedEventArgs(Exception error, bool cancelled) : base(error, cancelled, null) { }
    }

    public class DecryptAsyncCompletedEventArgs : AsyncCompletedEventArgs
    {
        public DecryptAsyncCompletedEventArgs(Exception error, bool cancelled) : base(error, cancelled, null) { }
    }

    public class GnuPG
    {
        public GnuPG()
        {
            BinaryPath = "gpg";
            HomePath = Recipient = Passphrase = String.Empty;
        }

        public string BinaryPath { get; set; }
        // empty: gpg's own default home folder
        public string HomePath { get; set; }
        public string Recipient { get; set; }
        public string Passphrase { get; set; }

        public event EventHandler<EncryptAsyncCompletedEventArgs> EncryptAsyncCompleted;
        public event EventHandler<DecryptAsyncCompletedEventArgs> DecryptAsyncCompleted;

        public void EncryptAsync(Stream source, Stream destination)
        {
            Run("--encrypt --recipient " + Quote(Recipient), null, source, destination,
                error => EncryptAsyncCompleted?.Invoke(this, new EncryptAsyncCompletedEventArgs(error, false)));
        }

        public void DecryptAsync(Stream source, Stream destination)
        {
            // gpg reads the passphrase's line from standard input at start, before the data that follows it
            Run("--pinentry-mode loopback --passphrase-fd 0 --decrypt", Passphrase + "\n", source, destination,
                error => DecryptAsyncCompleted?.Invoke(this, new DecryptAsyncCompletedEventArgs(error, false)));
        }

        // Runs gpg on a worker thread; the completed event is raised through an AsyncOperation made here,
        // so under WinForms it arrives on the calling thread. A nonzero exit is an error carrying gpg's message.
        private void Run(string command, string firstLine, Stream source, Stream destination, Action<Exception> completed)
        {
            AsyncOperation op = AsyncOperationManager.CreateOperation(null);
            ProcessStartInfo info = new ProcessStartInfo(BinaryPath,
                "--batch --yes --no-tty --trust-model always "
                + (HomePath.Length > 0 ? "--homedir " + Quote(HomePath) + " " : String.Empty) + command);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardInput = info.RedirectStandardOutput = info.RedirectStandardError = true;
            new Thread(() =>
            {
                Exception error = null;
                try
                {
                    using (Process gpg = Process.Start(info))
                    {
                        Task<string> messages = gpg.StandardError.ReadToEndAsync();
                        Task input = Task.Run(() =>
                        {
                            // gpg stops reading early when it fails (say, an unknown recipient); its message tells why
                            try
                            {
                                Stream stdin = gpg.StandardInput.BaseStream;
                                if (firstLine != null)
                                {
                                    byte[] line = Encoding.UTF8.GetBytes(firstLine);
                                    stdin.Write(line, 0, line.Length);
                                }
                                source.CopyTo(stdin);
                                stdin.Close();
                            }
                            catch (IOException) { }
                        });
                        gpg.StandardOutput.BaseStream.CopyTo(destination);
                        gpg.WaitForExit();
                        input.Wait();
                        if (gpg.ExitCode != 0)
                        {
                            error = new Exception(messages.Result.Trim());
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                op.PostOperationCompleted(state => completed(error), null);
            }) { IsBackground = true }.Start();
        }

        private static string Quote(string argument)
        {
            return "\"" + argument.Replace("\"", "\\\"") + "\"";
        }
    }
}

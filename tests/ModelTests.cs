/*
 * Checks the settings store and the transfer-queue builder directly, without a form. The first
 * test writes a profile to disk and reads it back. The second builds a download queue from a
 * folder on a local FtpServer over an FtpClient that is already logged in. The third builds an
 * upload queue from a local folder tree. Drain turns each popped queue item into one line of text,
 * so a whole queue compares as one sequence of strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Linq;
using System.Reflection;
using Starksoft.FreeFTP;
using Starksoft.Net.Ftp;
using Xunit;

namespace FreeFTP.Tests
{
    public class ModelTests
    {
        [Fact]
        public void SavedProfileAndSettingLoadBackWhole()
        {
            Profile p = new Profile();
            // Every public property gets a string, so this assumes each property of Profile is a
            // writable string; SetValue throws on any other type.
            PropertyInfo[] props = typeof(Profile).GetProperties();
            foreach (PropertyInfo prop in props)
                prop.SetValue(p, prop.Name + " <&\" value");
            Settings s = new Settings();
            s[SettingOptions.ProxyHost] = "127.0.0.1";
            s.Profiles.Add(p);
            s.Save();

            // A fresh Settings has nothing in memory, so its values can only come from what Save
            // wrote.
            Settings loaded = new Settings();
            loaded.Load();

            Assert.Equal("127.0.0.1", loaded[SettingOptions.ProxyHost]);
            // Profiles are looked up by name, and here the name itself holds the special
            // characters.
            Profile back = loaded.Profiles[p.Name];
            // Compares values property by property, in the same GetProperties order for both
            // profiles.
            Assert.Equal(props.Select(prop => prop.GetValue(p)), props.Select(prop => prop.GetValue(back)));
        }

        [Fact]
        public void DownloadQueueOfNestedRemoteFolder()
        {
            using (FtpServer server = new FtpServer())
            {
                Directory.CreateDirectory(Path.Combine(server.Root, "top", "sub", "deep"));
                File.WriteAllText(Path.Combine(server.Root, "top", "sub", "b.txt"), "bb");
                File.WriteAllText(Path.Combine(server.Root, "top", "sub", "deep", "c.txt"), "c");
                FtpClient ftp = new FtpClient("127.0.0.1", server.Port);
                // the login completes through this thread's context, as it does in MainForm
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                ftp.OpenAsync(server.User, server.Password);
                Ui.PumpUntil(() => ftp.IsConnected && !ftp.IsBusy, "the login");
                string local = Path.Combine(Ui.Home, "down");
                // The tree menu's case: the folder below the remote root, into the local folder.
                QueueBuilder q = new QueueBuilder { LocalRoot = local, RemoteRoot = "/top" };

                // Local paths come from the remote path relative to RemoteRoot, so /top/sub maps
                // to local/sub and not to local/top/sub.
                q.LoadRemoteToLocal("/top/sub", ftp);
                ftp.Close();

                // Folders come first with size 0, then files as Pop returns them: c.txt is 1 byte
                // and b.txt is 2 bytes ("bb").
                Assert.Equal(new[]
                {
                    "CreateLocalDirectory /top/sub " + Path.Combine(local, "sub") + " 0",
                    "CreateLocalDirectory /top/sub/deep " + Path.Combine(local, "sub", "deep") + " 0",
                    "TransferRemoteToLocal /top/sub/deep/c.txt " + Path.Combine(local, "sub", "deep", "c.txt") + " 1",
                    "TransferRemoteToLocal /top/sub/b.txt " + Path.Combine(local, "sub", "b.txt") + " 2",
                }, Drain(q));
            }
        }

        [Fact]
        public void UploadQueueOfNestedLocalFolder()
        {
            string up = Path.Combine(Ui.Home, "up");
            Directory.CreateDirectory(Path.Combine(up, "inner"));
            File.WriteAllText(Path.Combine(up, "x.txt"), "x");
            File.WriteAllText(Path.Combine(up, "inner", "y.txt"), "yy");
            // The server root: no doubled slash.
            QueueBuilder q = new QueueBuilder { LocalRoot = Ui.Home, RemoteRoot = "/" };

            q.LoadLocalToRemote(up);

            // The last number is the local size: y.txt holds "yy" (2), x.txt holds "x" (1), and
            // folders are 0.
            Assert.Equal(new[]
            {
                "CreateRemoteDirectory /up " + up + " 0",
                "CreateRemoteDirectory /up/inner " + Path.Combine(up, "inner") + " 0",
                "TransferLocalToRemote /up/inner/y.txt " + Path.Combine(up, "inner", "y.txt") + " 2",
                "TransferLocalToRemote /up/x.txt " + Path.Combine(up, "x.txt") + " 1",
            }, Drain(q));
        }

        /// <summary>
        /// Pops items until Count reaches zero, so the builder is empty afterwards. Uploads report
        /// LocalSize; every other item type reports RemoteSize.
        /// </summary>
        static List<string> Drain(QueueBuilder q)
        {
            List<string> items = new List<string>();
            while (q.Count > 0)
            {
                QueueItem i = q.Pop();
                items.Add(String.Join(" ", i.ActionType, i.RemotePath, i.LocalPath,
                    i.ActionType == QueueActionType.TransferLocalToRemote ? i.LocalSize : i.RemoteSize));
            }
            return items;
        }
    }
}

// Drives MainForm as a user does. Threading: tests are plain synchronous methods on xunit's thread (never async);
// Mono keeps a message queue per thread, so forms made by successive tests work even when xunit changes threads.
// Ui.Show installs a WindowsFormsSynchronizationContext there, so the program's async completions come back to
// that thread when Ui.PumpUntil pumps. Settings: the module initializer below points HOME and XDG_CONFIG_HOME at a
// fresh temp folder before any test runs, so Application.UserAppDataPath (mono: $XDG_CONFIG_HOME/<Company>/<Product>/
// <version>) and the settings.xml beside it are never the user's; it also drops http_proxy so the version check
// fails offline. Modal boxes (MessageBox, InputBox, dialogs) a path opens are closed by a WinForms timer: OnModal if
// set (it must close the box, e.g. by setting DialogResult), else a box with a TextBox gets Input typed and OK when
// Input is set (an InputBox's answer), any other box gets Answer; Boxes records each box's caption and text.
// After each test, UiCleanup closes and disposes the forms it left open and stops its FtpServers. The runner must use
// -noappdomain (tests/run.sh does): unloading a test AppDomain that held WinForms crashes mono.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Starksoft.FreeFTP;

[assembly: FreeFTP.Tests.UiCleanup]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)] sealed class ModuleInitializerAttribute : Attribute { }
}

namespace FreeFTP.Tests
{
    public static class Ui
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        public static string Home { get; private set; }
        public static DialogResult Answer = DialogResult.OK;
        public static string Input;
        public static Action<Form> OnModal;
        public static readonly List<string> Boxes = new List<string>();

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            Home = Path.Combine(Path.GetTempPath(), "freeftp-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            AppDomain.CurrentDomain.ProcessExit += (o, e) => { try { Directory.Delete(Home, true); } catch (IOException) { } };
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, ".config"));
            foreach (string v in new[] { "http_proxy", "HTTP_PROXY", "https_proxy", "HTTPS_PROXY", "all_proxy", "ALL_PROXY" })
                Environment.SetEnvironmentVariable(v, null);
        }

        /// <summary>Writes a fresh settings file (splash off, then setup), shows a new MainForm and lets it start.</summary>
        public static MainForm Show(Action<Settings> setup = null)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Answer = DialogResult.OK; Input = null; OnModal = null; Boxes.Clear();
            Settings s = new Settings();
            s[SettingOptions.SplashScreen] = "false";
            setup?.Invoke(s);
            s.Save();
            MainForm f = new MainForm();
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (o, e) => CloseModals();
            f.FormClosed += (o, e) => t.Dispose();
            t.Start();
            f.Show();
            PumpUntil(() => f.Visible && Field<TreeView>(f, "tvLocal").Nodes.Count > 0, "the main window to start");
            return f;
        }

        static void CloseModals()
        {
            foreach (Form m in Application.OpenForms.Cast<Form>().Where(o => o.Modal && o.Visible && o.DialogResult == DialogResult.None).ToList())
            {
                FieldInfo text = m.GetType().GetField("msgbox_text", All);
                Boxes.Add(m.Text + ": " + (text != null ? text.GetValue(m) : String.Join(" ", m.Controls.OfType<Label>().Select(l => l.Text))));
                if (OnModal != null) { OnModal(m); continue; }
                TextBox box = m.Controls.OfType<TextBox>().FirstOrDefault();
                if (Input != null && box != null) box.Text = Input;
                m.DialogResult = Input != null && box != null ? DialogResult.OK : Answer;
            }
        }

        /// <summary>Calls a (private) handler as the designer wires it: handler(sender ?? target, e).</summary>
        public static void Invoke(object target, string handlerName, EventArgs e = null, object sender = null)
        {
            MethodInfo m = target.GetType().GetMethod(handlerName, All);
            if (m == null) throw new MissingMethodException(target.GetType().Name, handlerName);
            Type argType = m.GetParameters()[1].ParameterType;
            try { m.Invoke(target, new object[] { sender ?? target, e ?? (argType == typeof(EventArgs) ? EventArgs.Empty : null) }); }
            catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
        }

        /// <summary>A (private) field of target, e.g. a control of MainForm.</summary>
        public static T Field<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>Pumps Application.DoEvents() until condition holds; fails the test after timeoutMs.</summary>
        public static void PumpUntil(Func<bool> condition, string what, int timeoutMs = 20000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.ElapsedMilliseconds > timeoutMs)
                {
                    Form f = Application.OpenForms.OfType<MainForm>().LastOrDefault();
                    string dialog = f == null ? "" : Field<RichTextBox>(f, "rtbDialog").Text;
                    throw new TimeoutException("Timed out waiting for " + what + ". Boxes: " + String.Join(" | ", Boxes) + "\nDialog pane:\n" + dialog);
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Picks server's saved profile (add server.Profile() in Show's setup) in the FTP Site box, types user and
        /// password, clicks Connect and waits until its remote tree root and grid listing are there.</summary>
        public static void Connect(MainForm f, FtpServer server)
        {
            Field<ToolStripComboBox>(f, "tscbProfiles").Text = server.Name;
            Field<ToolStripTextBox>(f, "tstbUserName").Text = server.User;
            Field<ToolStripTextBox>(f, "tstbPassword").Text = server.Password;
            Invoke(f, "tsbtnConnect_Click");
            TreeView tree = Field<TreeView>(f, "tvRemote");
            DataGridView grid = Field<DataGridView>(f, "gvRemote");
            PumpUntil(() =>
            {
                TreeNode root = tree.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == server.Name);
                return root != null && root.Tag is FtpContext c && !c.Ftp.IsBusy && grid.DataSource != null;
            }, "the connection to " + server.Name + " and its listing");
        }
    }

    /// <summary>After every test: closes and disposes the forms it left open (mono's finalizers crash on undisposed
    /// tool strips at exit), then stops the FtpServers it started.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class UiCleanupAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(o => !o.InvokeRequired).ToList())
            {
                f.Close();
                f.Dispose();
            }
            Application.DoEvents();
            foreach (FtpServer s in FtpServer.Started.ToList())
                s.Dispose();
        }
    }

    /// <summary>A real pyftpdlib server on 127.0.0.1, a free port and a fresh root folder; tls: explicit FTPS with a
    /// self-signed certificate. Stopped by Dispose or at the end of the test.</summary>
    public sealed class FtpServer : IDisposable
    {
        const string TlsScript = "import sys;from pyftpdlib.authorizers import DummyAuthorizer as A;from pyftpdlib.handlers import TLS_FTPHandler as H;"
            + "from pyftpdlib.servers import FTPServer as S;a=A();a.add_user(*sys.argv[3:7]);H.authorizer=a;H.certfile,H.keyfile=sys.argv[7:9];"
            + "S((sys.argv[1],int(sys.argv[2])),H).serve_forever()";
        readonly string _dir;
        readonly Process _process;
        internal static readonly List<FtpServer> Started = new List<FtpServer>();
        public int Port { get; }
        public string Root { get; }
        public string User => "user";
        public string Password => "pass";
        public bool Tls { get; }
        public string Name => "ftp" + Port;

        public FtpServer(bool tls = false)
        {
            Tls = tls;
            _dir = Path.Combine(Path.GetTempPath(), "freeftp-server-" + Guid.NewGuid().ToString("N"));
            Root = Path.Combine(_dir, "root");
            Directory.CreateDirectory(Root);
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string args = String.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -u {1} -P {2} -d \"{3}\" -w", Port, User, Password, Root);
            if (tls)
            {
                string cert = Path.Combine(_dir, "cert.pem"), key = Path.Combine(_dir, "key.pem");
                Run("openssl", String.Format("req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=127.0.0.1 -keyout \"{0}\" -out \"{1}\"", key, cert)).WaitForExit();
                args = String.Format("-c \"{0}\" 127.0.0.1 {1} {2} {3} \"{4}\" elradfmwMT \"{5}\" \"{6}\"", TlsScript, Port, User, Password, Root, cert, key);
            }
            _process = Run("/usr/bin/python3", args);
            Started.Add(this);
            for (Stopwatch sw = Stopwatch.StartNew(); ; Thread.Sleep(50))
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) when (!_process.HasExited && sw.ElapsedMilliseconds < 15000) { }
            }
        }

        public Profile Profile()
        {
            return new Profile { Name = Name, Host = "127.0.0.1", Port = Port.ToString(), UserName = User, Password = Password,
                TransferMode = "1", FileTransferType = "1", Ssl = Tls ? "true" : "false" };
        }

        static Process Run(string file, string args)
        {
            Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            p.OutputDataReceived += (o, e) => { };
            p.ErrorDataReceived += (o, e) => { };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        public void Dispose()
        {
            Started.Remove(this);
            try { _process.Kill(); _process.WaitForExit(5000); } catch (InvalidOperationException) { }
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }
    }
}

/*
 * Tests the Command tab, the keep-alive timer and window closing on a real MainForm connected to a
 * local FtpServer. Keys reach the RichTextBox as window messages through Key, so the control's own
 * key handling runs, and Command must first put the caret after the prompt. Sessions counts the
 * server's established connections from the Linux kernel's TCP table.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Starksoft.FreeFTP;
using Xunit;

namespace FreeFTP.Tests
{
    // The harness stops each server after the test, once the window has closed it.
    public class ConsoleTests
    {
        [Fact]
        public void CommandGetsServerAnswerAndUpBringsItBack()
        {
            FtpServer server = new FtpServer();
            Directory.CreateDirectory(Path.Combine(server.Root, "docs"));
            MainForm f = Ui.Show(s => s.Profiles.Add(server.Profile()));
            Ui.Connect(f, server);
            RichTextBox rtb = Command(f);

            // the library follows CWD with a PWD of its own; the tab shows CWD's reply
            Type(rtb, "CWD docs\r");

            // The typed line is echoed, then the reply, then a fresh ">" prompt, each on its own
            // line.
            Assert.EndsWith(">CWD docs\n250 \"/docs\" is the current directory.\n>", rtb.Text);

            Type(rtb, "SYST\r");

            Assert.EndsWith(">SYST\n215 UNIX Type: L8\n>", rtb.Text);
            Assert.Contains("SYST", Ui.Field<RichTextBox>(f, "rtbDialog").Text);

            // Up has no character, so only WM_KEYDOWN is sent; it brings SYST back after the new
            // prompt.
            Key(rtb, Keys.Up, '\0');

            Assert.EndsWith("L8\n>SYST", rtb.Text);
        }

        [Fact]
        public void BackspaceAtPromptDeletesNothingBeforeIt()
        {
            MainForm f = Ui.Show();
            RichTextBox rtb = Command(f);
            string start = rtb.Text;

            // Two backspaces remove A and B; the other two land on the prompt and must leave it
            // whole.
            Type(rtb, "AB\b\b\b\b");

            Assert.Equal(start, rtb.Text);
        }

        [Fact]
        public void KeepAliveTickShowsNoopAndItsAnswer()
        {
            FtpServer server = new FtpServer();
            MainForm f = Ui.Show(s => s.Profiles.Add(server.Profile()));
            Ui.Connect(f, server);

            // No pumping follows, so the NOOP and its 200 reply must both be logged by the time
            // the handler returns; searching after the last NOOP makes the reply count only if it
            // follows the command.
            Ui.Invoke(f, "tmKeepAlive_Tick");

            string dialog = Ui.Field<RichTextBox>(f, "rtbDialog").Text;
            Assert.Contains("] NOOP", dialog);
            Assert.Contains("] 200 ", dialog.Substring(dialog.LastIndexOf("] NOOP")));
        }

        [Fact]
        public void ClosingWindowEndsServerSessions()
        {
            FtpServer server = new FtpServer();
            MainForm f = Ui.Show(s => s.Profiles.Add(server.Profile()));
            Ui.Connect(f, server);
            Assert.NotEqual(0, Sessions(server.Port));

            f.Close();

            // Pumps until the count drops to zero, or PumpUntil's timeout fails the test.
            Ui.PumpUntil(() => Sessions(server.Port) == 0, "the server's sessions to end");
        }

        static RichTextBox Command(MainForm f)
        {
            Ui.Field<TabControl>(f, "tcInfo").SelectedTab = Ui.Field<TabPage>(f, "tpCommand");
            RichTextBox rtb = Ui.Field<RichTextBox>(f, "rtbCommand");
            rtb.Focus();
            rtb.Select(rtb.TextLength, 0);
            return rtb;
        }

        static void Type(Control c, string text)
        {
            foreach (char ch in text)
            {
                // Other characters use the Keys value of their upper-case form, which equals the
                // character code for letters and digits.
                Key(c, ch == '\r' ? Keys.Enter : ch == '\b' ? Keys.Back : (Keys)char.ToUpper(ch), ch);
            }
        }

        /// <summary>Hands the control a key's messages as the keyboard would (WM_KEYDOWN, then WM_CHAR for a character).</summary>
        static void Key(Control c, Keys key, char ch)
        {
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            wndProc.Invoke(c, new object[] { Message.Create(c.Handle, 0x100, (IntPtr)key, IntPtr.Zero) });
            if (ch != '\0')
            {
                wndProc.Invoke(c, new object[] { Message.Create(c.Handle, 0x102, (IntPtr)ch, IntPtr.Zero) });
            }
            Application.DoEvents();
        }

        /// <summary>Established TCP connections whose local end is the server's port (its sessions).</summary>
        static int Sessions(int port)
        {
            string local = ":" + port.ToString("X4");
            // Ports are written as four upper-case hex digits, e.g. 2121 as ":0849"; Skip(1) drops
            // the header, column 1 is the local address and column 3 the state, where 01 means
            // established, so the listening socket is not counted.
            return File.ReadAllLines("/proc/net/tcp").Skip(1)
                .Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Count(p => p[1].EndsWith(local) && p[3] == "01");
        }
    }
}

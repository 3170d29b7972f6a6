/*
 * Test helpers that run all window work on one dedicated UI thread while the test thread waits on
 * it. They also reach private members of forms by reflection, answer message boxes and make fresh
 * config folders. StubSite starts a local HTTP server script once, on the first read of Proxy, and
 * exports its address as http_proxy. AppCollection gives every test in the App collection one
 * shared StubSite, so the server is killed after those tests.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Vector人気順位グラフ化アプリ;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VectorRankGraph.Tests
{
    /// <summary>
    /// One UI thread with its own message loop for every form of the tests; the test thread hands
    /// work to it and waits, so modal message boxes can be answered from the test thread.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Its handle is created on the UI thread, so Invoke and BeginInvoke on it run work there.
        /// </summary>
        static readonly Control invoker;
        /// <summary>
        /// Encoding of the config and CSV files the tests write and read.
        /// </summary>
        public static readonly Encoding Sjis = Encoding.GetEncoding("Shift-JIS");

        static Ui()
        {
            var ready = new ManualResetEvent(false);
            Control control = null;
            var thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                // Reading Handle forces the window handle to exist on this thread before the test
                // thread invokes through it.
                IntPtr handle = control.Handle;
                ready.Set();
                // Runs a message loop with no main form, so it lasts until the process ends; being
                // a background thread, it does not keep the process alive.
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            invoker = control;
        }

        /// <summary>
        /// Invoke blocks until the action has run on the UI thread. Post returns at once, which is
        /// needed when the action itself waits in a modal loop.
        /// </summary>
        public static void Run(Action action) { invoker.Invoke(action); }
        public static T Run<T>(Func<T> func) { return (T)invoker.Invoke(func); }
        public static void Post(Action action) { invoker.BeginInvoke(action); }

        /// <summary>Waits until the condition, checked on the UI thread, holds.</summary>
        public static void WaitFor(Func<bool> condition, int timeout = 20000)
        {
            var watch = Stopwatch.StartNew();
            // The condition is checked on the UI thread every 50 ms. The test fails with the
            // timeout message once 20000 ms (the default) have passed.
            while (!Run(condition))
            {
                Assert.True(watch.ElapsedMilliseconds < timeout, "timed out");
                Thread.Sleep(50);
            }
        }

        /// <summary>Waits for a message box, answers it and returns its caption and text.</summary>
        public static string Answer(DialogResult result)
        {
            Form box = null;
            // Message boxes are found by a type name containing MessageBox. Their text comes from
            // the box form's non-public field msgbox_text.
            WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"))) != null);
            return Run(() =>
            {
                string text = box.Text + "\n" + Get<string>(box, "msgbox_text");
                // Setting DialogResult on a modal form closes it, which lets the blocked call that
                // showed the box return.
                box.DialogResult = result;
                return text;
            });
        }

        public static T Get<T>(object target, string name)
        {
            // Walks up the base types, because reflection with NonPublic does not return private
            // members declared in a base class. On each level a field wins over a property of the
            // same name.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
                FieldInfo field = type.GetField(name, flags);
                if (field != null) return (T)field.GetValue(target);
                PropertyInfo property = type.GetProperty(name, flags);
                if (property != null) return (T)property.GetValue(target);
            }
            throw new MissingMemberException(name);
        }

        public static void Click(Form form, string item) { Run(() => Get<ToolStripItem>(form, item).PerformClick()); }

        /// <summary>Calls a non-public method, such as a control's OnKeyDown, on the UI thread.</summary>
        public static object Call(object target, string name, params object[] args)
        {
            // Takes the first method with that name and parameter count, so overloads are told
            // apart only by how many parameters they have.
            return Run(() => target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args));
        }

        /// <summary>Starts the main window as Program.Main does and waits until its list is read.</summary>
        public static MainForm Open(string config)
        {
            MainForm form = Run(() => { var f = new MainForm(config, false); f.Show(); return f; });
            // Once the list is read, the status label shows the file name after ファイル, as the start
            // test checks.
            WaitFor(() => Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text.StartsWith("ファイル"));
            return form;
        }

        public static DataGridView Grid(MainForm form) { return Get<DataGridView>(form, "dataGridView1"); }

        /// <summary>The formatted text of every cell of the entry rows, as the grid shows them.</summary>
        public static string[][] Rows(MainForm form)
        {
            DataGridView grid = Grid(form);
            // Skips the placeholder row for new entries and uses FormattedValue, so the strings
            // match what is on screen rather than the stored values.
            return Run(() => grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.FormattedValue)).ToArray()).ToArray());
        }

        /// <summary>Closes every open window without the discard question.</summary>
        public static void CloseAll()
        {
            Run(() =>
            {
                // Copied to an array first because closing a form removes it from OpenForms during
                // the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // The worker is asked to cancel before the form closes; clearing _editFlag is
                    // what avoids the question.
                    if (form is MainForm) Get<BackgroundWorker>(form, "backgroundWorker1").CancelAsync();
                    if (form is MainForm) typeof(MainForm).GetField("_editFlag", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, false);
                    form.Close();
                }
            });
        }

        public static string TempDir()
        {
            // A GUID in N format gives 32 hex digits, so each call gets a new, empty folder.
            string dir = Path.Combine(Path.GetTempPath(), "vrg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string WriteConfig(string dir, params string[] lines)
        {
            // The file is always named Config.txt, which the status text checked by the start test
            // relies on.
            string file = Path.Combine(dir, "Config.txt");
            File.WriteAllLines(file, lines, Sjis);
            return file;
        }
    }

    /// <summary>Starts the catalogue site stand-in on first use, points http_proxy at it and stops it after the tests.</summary>
    public class StubSite : IDisposable
    {
        public const string Util = "http://www.vector.co.jp/soft/cat/win/util";
        public const string Table = "http://www.vector.co.jp/soft/cat/win/game/table";
        static Process process;
        /// <summary>
        /// Lazy runs Start only once, on the first read of Proxy, however many callers ask.
        /// </summary>
        static readonly Lazy<string> proxy = new Lazy<string>(Start);
        public static string Proxy { get { return proxy.Value; } }

        static string Start()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "vector_site.py"))) root = Path.GetDirectoryName(root);
            // Binding port 0 lets the system pick a free port; the listener is stopped so the
            // script can bind that port itself.
            var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var info = new ProcessStartInfo("python3", string.Format("\"{0}\" {1}", Path.Combine(root, "stubs", "vector_site.py"), port))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            process = Process.Start(info);
            // Blocks until the script writes its first output line, so the address is returned
            // only after the script has reported.
            process.StandardOutput.ReadLine();
            // Standard error is read asynchronously so that a full error pipe cannot stall the
            // script.
            process.BeginErrorReadLine();
            string url = "http://127.0.0.1:" + port;
            // Set for this process, so code run here and processes started later that inherit the
            // environment see the proxy.
            Environment.SetEnvironmentVariable("http_proxy", url);
            return url;
        }

        public void Dispose()
        {
            // The server process exists only if Proxy was read.
            if (process != null) process.Kill();
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<StubSite> { }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Npgsql;
using Xunit;

namespace BomVmLogViewer.Tests
{
    /// <summary>
    /// The archive RequestManage opens (always named bom6_archive), created from bom6_archive.sql
    /// and the test archive of BomVmCommon's tests, and dropped at the end. Only this project uses
    /// that name; its tests run one after another in this collection, and two runs of them at once
    /// (a whole-solution run beside a run of this project) take turns on a file lock.
    /// </summary>
    [CollectionDefinition("viewer")]
    public class ViewerCollection : ICollectionFixture<ArchiveFixture>
    {
    }

    public sealed class ArchiveFixture : IDisposable
    {
        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags, int mode);
        [DllImport("libc")]
        private static extern int flock(int fd, int operation);
        [DllImport("libc")]
        private static extern int close(int fd);

        private readonly int _Lock;

        public ArchiveFixture()
        {
            // O_RDWR | O_CREAT, then LOCK_EX: waits while another run holds the archive.
            _Lock = open(Path.Combine(Path.GetTempPath(), "bom6_archive.lock"), 2 | 64, Convert.ToInt32("666", 8));
            Assert.True(_Lock >= 0 && flock(_Lock, 2) == 0, "cannot lock the archive");
            Execute("postgres", "DROP DATABASE IF EXISTS bom6_archive WITH (FORCE)");
            Execute("postgres", "CREATE DATABASE bom6_archive");
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The performance period begins one scale width before the last sampling step (a minute):
            // seeded early in a 20 minute step, the last hour would hold one sample more,
            // and near the step's end the tests would run on into the next one.
            long phase;
            while ((phase = DateTimeOffset.UtcNow.ToUnixTimeSeconds() % 1200) < 90 || phase > 1110)
            {
                Thread.Sleep(1000);
            }
            Execute("bom6_archive", File.ReadAllText(Path.Combine(dir, "bom6_archive.sql")) + File.ReadAllText(Path.Combine(dir, "archive_seed.sql")));
            // The viewer shows the hours up to now: the samples are moved by whole 20 minute
            // steps so that the last one falls within the past 20 minutes.
            const string shift = "(floor(extract(epoch from now() - timestamptz '2026-11-02 23:40+00') / 1200) * interval '20 minutes')";
            foreach (string table in new[] { "T_AM_InventoryJournal", "T_AM_HostStorageJournal", "T_PF_CounterDetailedData" })
            {
                Execute("bom6_archive", "UPDATE " + table + " SET CollectTime = CollectTime + " + shift);
            }
            Execute("bom6_archive", "UPDATE T_PF_HourlyPerformanceValueData SET CollectTime = date_trunc('hour', CollectTime + " + shift + ")");
        }

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            Execute("postgres", "DROP DATABASE IF EXISTS bom6_archive WITH (FORCE)");
            close(_Lock);
        }

        public static void Execute(string database, string sql)
        {
            var builder = new NpgsqlConnectionStringBuilder
            {
                Host = Environment.GetEnvironmentVariable("PGHOST") ?? "127.0.0.1",
                Username = Environment.GetEnvironmentVariable("PGUSER") ?? "postgres",
                Password = Environment.GetEnvironmentVariable("PGPASSWORD") ?? "postgres",
                Database = database,
                Pooling = false,
            };
            using (var connection = new NpgsqlConnection(builder.ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// The main window as Main creates it, on a UI thread of its own; the test thread calls its
    /// handlers on that thread and waits for what the request worker hands back.
    /// </summary>
    public sealed class Viewer : IDisposable
    {
        public static readonly string[] Args = { "-c:Archive", "-i:VMINST01", "-h:127.0.0.1", "-s:BOMSRV", "-u:postgres", "-wd:postgres" };

        public FormMain Form { get; private set; }

        /// <summary>The viewer's Properties.Settings.Default.</summary>
        public static System.Configuration.ApplicationSettingsBase Settings =>
            (System.Configuration.ApplicationSettingsBase)typeof(FormMain).Assembly.GetType("BomVmLogViewer.Properties.Settings").GetProperty("Default").GetValue(null);

        /// <summary>The thread of the window's request queue.</summary>
        public Thread Worker => (Thread)typeof(RequestQueue).GetField("_Thread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Get<RequestManage>("_RequestManage"));
        private readonly Thread _Ui;

        public Viewer(Action settings = null)
        {
            // Each test starts as a first start: no saved settings.
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            foreach (string saved in Directory.Exists(local) ? Directory.GetFiles(local, "user.config", SearchOption.AllDirectories) : new string[0])
            {
                if (saved.Contains("BomVmLogViewer.Tests")) File.Delete(saved);
            }
            Settings.Reload();
            Assert.True(Property.ParseArgument(Args), Property.LastErrorMessage);
            settings?.Invoke();
            var shown = new ManualResetEventSlim();
            _Ui = new Thread(() =>
            {
                Form = new FormMain();
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            });
            _Ui.SetApartmentState(ApartmentState.STA);
            _Ui.IsBackground = true;
            _Ui.Start();
            Assert.True(shown.Wait(30000), "the main window did not show");
            Until(() => Get<TreeView>("treeviewTarget").Nodes.Count == 1 && Get<TreeView>("treeviewTarget").Nodes[0].Nodes.Count == 2);
        }

        /// <summary>Runs f on the UI thread.</summary>
        public T Ui<T>(Func<T> f) => (T)Form.Invoke(f);
        public void Ui(Action a) => Form.Invoke(a);

        /// <summary>A field of FormMain (a control or state).</summary>
        public T Get<T>(string field) => (T)typeof(FormMain).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);

        /// <summary>Calls one of FormMain's handlers on the UI thread; a message box it shows fails the test.</summary>
        public void Call(string handler, params object[] args)
        {
            MethodInfo method = typeof(FormMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            IAsyncResult call = Form.BeginInvoke(new MethodInvoker(() => method.Invoke(Form, args.Length == 0 ? new object[] { Form, EventArgs.Empty } : args)));
            while (!call.AsyncWaitHandle.WaitOne(50))
            {
                if (Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"))
                {
                    Assert.Fail("message box: " + Box());
                }
            }
            Form.EndInvoke(call);
        }

        /// <summary>Calls a handler that opens a modal window, and returns that window once it shows.</summary>
        public T Modal<T>(string handler, params object[] args) where T : Form
        {
            MethodInfo method = typeof(FormMain).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Form.BeginInvoke(new MethodInvoker(() => method.Invoke(Form, args.Length == 0 ? new object[] { Form, EventArgs.Empty } : args)));
            return Window<T>();
        }

        /// <summary>The first visible window of type T, once one shows.</summary>
        public T Window<T>() where T : Form
        {
            T window = null;
            Until(() => (window = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null);
            return window;
        }

        /// <summary>Waits until cond (run on the UI thread) holds; a message box shown meanwhile fails the test.</summary>
        public void Until(Func<bool> cond, int timeoutMs = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (true)
            {
                if (Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"))
                {
                    Assert.Fail("message box: " + Box());
                }
                if (Ui(cond)) return;
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        /// <summary>The text of the message box that shows next; the box is closed.</summary>
        public string Box()
        {
            Form box = null;
            DateTime end = DateTime.Now.AddSeconds(30);
            while ((box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) == null)
            {
                Assert.True(DateTime.Now < end, "no message box");
                Thread.Sleep(50);
            }
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            box.Invoke(new MethodInvoker(() => box.Close()));
            return text;
        }

        /// <summary>Holds or releases Alt in Mono's X11 keyboard state (Control.ModifierKeys).</summary>
        public static void Alt(bool down)
        {
            Type x11 = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            object keyboard = x11.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var state = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
            state[0x12] = (byte)(down ? 0x80 : 0);
        }

        /// <summary>Selects the tree node at the path (0 = host, 0/i = guest i) as a click does.</summary>
        public void Select(params int[] path)
        {
            Ui(() =>
            {
                TreeNode node = Get<TreeView>("treeviewTarget").Nodes[path[0]];
                if (path.Length > 1) node = node.Nodes[path[1]];
                Get<TreeView>("treeviewTarget").SelectedNode = node;
            });
        }

        /// <summary>Whether the UI thread (Application.Run) ends within ms.</summary>
        public bool Ended(int ms) => _Ui.Join(ms);

        public void Dispose()
        {
            if (_Ui.IsAlive)
            {
                // Dialogs and message boxes left open by a failed test go first.
                foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList())
                {
                    other.BeginInvoke(new MethodInvoker(() => other.Close()));
                }
                Form.BeginInvoke(new MethodInvoker(() => Form.Close()));
                // Not asserted, so that a test's own failure is the one reported; the UI thread is
                // a background thread, and closing is tested by itself.
                _Ui.Join(30000);
            }
            // The next test starts once this one's request worker has stopped (it saves settings).
            Worker?.Join(30000);
        }
    }
}

using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BomVmLogViewer.Tests
{
    /// <summary>
    /// Starts the viewer through its Main on a UI thread of its own, as the program is started.
    /// </summary>
    [Collection("viewer")]
    public class StartTests
    {
        private static readonly MethodInfo Main = typeof(FormMain).Assembly.EntryPoint;

        /// <summary>Runs Main(args), hands the first open form to inspect on its own thread, closes it and waits for Main to end.</summary>
        private static void RunMain(string[] args, Action<Form> inspect)
        {
            Exception error = null;
            var ui = new Thread(() => Main.Invoke(null, new object[] { args }));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();

            Form form = null;
            for (int i = 0; i < 300 && form == null; i++)
            {
                Thread.Sleep(100);
                form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
            }
            Assert.NotNull(form);
            form.Invoke(new MethodInvoker(() =>
            {
                try { inspect(form); } catch (Exception ex) { error = ex; }
                form.Close();
            }));
            Assert.True(ui.Join(30000), "Main did not return after its window closed");
            if (error != null) throw error;
        }

        [Fact]
        public void MainOpensTheMainWindowForAnArchive()
        {
            RunMain(Viewer.Args, form =>
            {
                Assert.IsType<FormMain>(form);
                Assert.EndsWith("[BOMSRV$VMINST01]", form.Text);
                // The guest summary waits for a guest to be selected.
                var tabs = (TabControl)form.Controls.Find("tabControl", true).Single();
                Assert.Equal(new[] { "tabpageSummaryHost", "tabpagePerformance", "tabpageHardWare" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Name));
            });
        }

        [Fact]
        public void MainWithoutInstanceIdShowsItsMessage()
        {
            RunMain(new[] { "-c:Archive", "-h:127.0.0.1" }, form =>
            {
                Assert.IsNotType<FormMain>(form);
                Assert.Equal("エラー", form.Text);
            });
            Assert.Equal("必須のパラメータ i が指定されていません。", Property.LastErrorMessage);
        }
    }
}

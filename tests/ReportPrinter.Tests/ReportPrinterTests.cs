/*
 * Drives ReportPrinter.Program through reflection: Main with full argument lists, and execute and
 * DesignPrepare with a PrinterProperty built by Parsed. Args builds the argument list from
 * Defaults plus an -out path in the test's temp folder. Parsed runs ParseArgument on that list and
 * fills EnableLicenceInfo. Call invokes a non-public static Program method while capturing
 * Console.Out. The export tests then read the files written under _dir, whose names come from the
 * rep_123456 out name and the layout names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ReportPrinter.Arguments;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReportPrinter.Tests
{
    /// <summary>
    /// ReportPrinter through its Main (which ends at the licence check, the licence stand-in refusing
    /// every key) and, behind the check, through its export code with a property parsed as Main parses it.
    /// The layouts and settings are the ones shipped beside ReportPrinter.exe.
    /// </summary>
    public class ReportPrinterTests : IDisposable
    {
        /// <summary>
        /// Program is reached through the assembly of the public PrinterProperty type and looked up
        /// by its full name.
        /// </summary>
        private static readonly Type ProgramType = typeof(PrinterProperty).Assembly.GetType("ReportPrinter.Program");
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "rp_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        private static object Call(string name, out string output, params object[] args)
        {
            var old = Console.Out;
            var sw = new StringWriter();
            Console.SetOut(sw);
            try
            {
                // Only static non-public methods are found this way, and Main, execute and
                // DesignPrepare are all invoked through it. An exception thrown inside arrives
                // wrapped in TargetInvocationException.
                return ProgramType.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
            }
            finally
            {
                Console.SetOut(old);
                // This is assigned in finally, so output is set even when the invoked method
                // throws.
                output = sw.ToString();
            }
        }

        /// <summary>
        /// There are two layouts, so an export writes two files unless -ad is given.
        /// </summary>
        private static readonly string[] Defaults = { "-l:TEST-KEY", "-iid:1", "-hid:5", "-frx:sales.frx", "-frx:stock.frx", "-rds:Bom6Report" };

        /// <summary>The default arguments, each change replacing the defaults of its option ("!-x" drops them).</summary>
        private string[] Args(params string[] changes)
        {
            // -out is not part of Defaults, so it is appended here with the per-test folder. Its
            // rep_123456 name is what the export tests expect in file names and page text.
            var args = Defaults.Concat(new[] { "-out:" + Path.Combine(_dir, "rep_123456") }).ToList();
            foreach (var c in changes)
            {
                var name = c.TrimStart('!').Split(':')[0];
                // Only default arguments and -out are removed, so changes to the same option
                // accumulate. With -frx:missing.frx|-frx:missing2.frx, the first change removes
                // both default layouts and adds missing.frx; the second keeps missing.frx and adds
                // missing2.frx. The option name is the text before the first colon, for example
                // -hid for -hid:0.
                args.RemoveAll(a => a.Split(':')[0] == name && (Defaults.Contains(a) || a.StartsWith("-out:")));
                if (!c.StartsWith("!")) args.Add(c);
            }
            return args.ToArray();
        }

        /// <summary>Parses as Main does; the refused licence is the only error, and the export code runs behind it.</summary>
        private PrinterProperty Parsed(params string[] more)
        {
            var prop = new PrinterProperty();
            Assert.False(prop.ParseArgument(Args(more)));
            Assert.Equal(new[] { "l" }, prop.ErrorMessages.Keys.ToArray());
            // EnableLicenceInfo is set from the parsed key before the property is handed to
            // execute or DesignPrepare.
            prop.EnableLicenceInfo = new ReportETLConfigure.LicenseInfo(prop.LicenceKey);
            return prop;
        }

        [Fact]
        public void Main_RefusesTheLicenceKey()
        {
            var ret = Call("Main", out var output, (object)Args());
            Assert.Equal(1, ret);
            Assert.Contains("l:認証エラー", output);
            // This passes when _dir was never created or holds no files.
            Assert.False(Directory.Exists(_dir) && Directory.GetFiles(_dir).Any());
        }

        [Theory]
        [InlineData("!-l", "l:引数エラー：lの指定が不足しています。")]
        [InlineData("!-iid", "iid:引数エラー：iidの指定が不足しています。")]
        [InlineData("!-out", "out:引数エラー：outの指定が不足しています。")]
        [InlineData("-hid:0", "hid:引数エラー：hidの指定が不足しています。")]
        // A second error for the same option (not a number, then none given; a second missing
        // layout) is still exit 1 with the first message.
        [InlineData("-iid:abc", "iid:引数エラー：パラメータ名が不正です。")]
        [InlineData("-frx:missing.frx|-frx:missing2.frx", "frx:引数エラー：パラメータ名が不正です。")]
        public void Main_RejectsArguments(string changes, string message)
        {
            // Several changes for one case are joined with a vertical bar.
            var args = Args(changes.Split('|'));
            var ret = Call("Main", out var output, (object)args);
            Assert.Equal(1, ret);
            // StartsWith requires the failing option's message to come first in the output. In the
            // -hid:0 case, zero is reported the same way as a missing -hid.
            Assert.StartsWith(message, output);
        }

        [Fact]
        public void ParseArgument_TakesEachValueAfterItsName()
        {
            string outPath = Path.Combine(_dir, "my-reports", "rep_123456");
            var prop = new PrinterProperty();
            // Names and values are given as separate tokens here. The out path has a hyphen inside
            // a folder name and must still be read as the value of -out.
            Assert.False(prop.ParseArgument(new[] { "-l", "TEST-KEY", "-iid", "1", "-hid", "5", "-frx", "sales.frx", "-rds", "Bom6Report", "-out", outPath }));
            Assert.Equal(new[] { "l" }, prop.ErrorMessages.Keys.ToArray());
            Assert.Equal("TEST-KEY", prop.LicenceKey);
            Assert.Equal(outPath, prop.OutPath);
            // a bare file name goes to the current folder
            Assert.Equal("rep_123456", Parsed("-out:rep_123456").OutPath);
        }

        [Theory]
        [InlineData("pdf", ".pdf", "%PDF")]
        [InlineData("excelx", ".xlsx", "PK")]
        [InlineData("mhtml", ".mht", "MIME-Version")]
        public void Export_EachLayoutToItsOwnFile(string mode, string ext, string head)
        {
            // -m picks the format, and each of the two layouts gets its own
            // rep_123456_<layout><ext> file beside the out path.
            var ret = Call("execute", out var output, Parsed("-m:" + mode));
            Assert.Equal(0, ret);
            foreach (var name in new[] { "sales", "stock" })
            {
                var file = Path.Combine(_dir, "rep_123456_" + name + ext);
                // ReadAllText decodes the binary files as text, but the ASCII markers at their
                // start survive: %PDF for PDF, PK for the xlsx zip and MIME-Version for MHTML.
                Assert.StartsWith(head, File.ReadAllText(file));
                Assert.Contains("データを", output);
            }
            if (mode == "pdf")
            {
                var pdf = File.ReadAllText(Path.Combine(_dir, "rep_123456_sales.pdf"));
                // The page text carries 123456 from the out name, together with the -iid and -hid
                // values 1 and 5.
                Assert.Contains("(Sales 123456) '", pdf);
                Assert.Contains("(instance 1 history 5) '", pdf);
                Assert.Contains("(evaluation True) '", pdf);
            }
        }

        [Fact]
        public void Export_AggregateWritesOneFile()
        {
            var ret = Call("execute", out var output, Parsed("-ad"));
            Assert.Equal(0, ret);
            // With -ad both layouts go into one file named after the out path, and no other file
            // is written.
            Assert.Equal(new[] { "rep_123456.pdf" }, Directory.GetFiles(_dir).Select(Path.GetFileName).ToArray());
            var pdf = File.ReadAllText(Path.Combine(_dir, "rep_123456.pdf"));
            // /Count 2 in the PDF page tree means one page for each layout.
            Assert.Contains("/Count 2", pdf);
            Assert.Contains("(Sales 123456) '", pdf);
            Assert.Contains("(Stock 123456) '", pdf);
        }

        [Fact]
        public void Export_FailsWhenNoLayoutCanBePrepared()
        {
            // An out name without the _yymmdd date, and a data source the layouts lack.
            var ret = Call("execute", out var output, Parsed("-out:" + Path.Combine(_dir, "rep")));
            // 2 is the export failure code, distinct from the 1 that Main returns for argument
            // errors.
            Assert.Equal(2, ret);
            Assert.Contains("OutPath Format Error", output);
            // The second call names a data source that neither layout has, and the output must
            // name it.
            ret = Call("execute", out output, Parsed("-rds:NoSuchSource", "-rsn:dbhost"));
            Assert.Equal(2, ret);
            Assert.Contains("NoSuchSource", output);
            // Neither failing call may leave a file behind in _dir.
            Assert.Empty(Directory.GetFiles(_dir));
        }

        /// <summary>
        /// The first case uses integrated security with no user, and the second a plain user and
        /// password. The third passes -rsdu and -rsdp in encoded form and expects the same
        /// connection string as the second.
        /// </summary>
        [Theory]
        [InlineData(new[] { "-rsn:dbhost", "-rsdn:bomdb", "-rsaw" }, "Data Source=dbhost;Initial Catalog=bomdb;Integrated Security=True;Persist Security Info=False")]
        [InlineData(new[] { "-rsn:dbhost", "-rsdn:bomdb", "-rsdup:repuser", "-rsdpp:secret" }, "Data Source=dbhost;Initial Catalog=bomdb;Integrated Security=False;Persist Security Info=False;User ID=repuser;Password=secret")]
        [InlineData(new[] { "-rsn:dbhost", "-rsdn:bomdb", "-rsdu:cmVwdXNlcg==", "-rsdp:c2VjcmV0" }, "Data Source=dbhost;Initial Catalog=bomdb;Integrated Security=False;Persist Security Info=False;User ID=repuser;Password=secret")]
        public void DesignPrepare_RewritesTheReportConnection(string[] db, string expected)
        {
            // The extra-source options are added to every case, so each run checks the Bom6Report
            // and ExtraUserDB connections together.
            var prop = Parsed(db.Concat(new[] { "-esn:exthost", "-esdn:extdb", "-esdup:extuser", "-esdpp:extpass", "-eds:ExtraUserDB" }).ToArray());
            var rpt = new FastReport.Report();
            // FrxPaths holds the layout paths as parsed, and stock.frx is picked out by the end of
            // its path.
            rpt.Load(prop.FrxPaths.Single(p => p.EndsWith("stock.frx")));
            var args = new object[] { rpt, prop };
            Call("DesignPrepare", out _, args);
            var conn = new Func<string, string>(n => ((FastReport.Data.MsSqlDataConnection)rpt.FindObject(n)).ConnectionString);
            // Both strings go through Sorted, so only the set of key=value pairs matters, not
            // their order.
            Assert.Equal(Sorted(expected), Sorted(conn("Bom6Report")));
            Assert.Equal(Sorted("Data Source=exthost;Initial Catalog=extdb;Integrated Security=False;Persist Security Info=False;User ID=extuser;Password=extpass"), Sorted(conn("ExtraUserDB")));
        }

        private static string Sorted(string connectionString)
        {
            // For example, B=2;A=1 becomes A=1;B=2.
            return string.Join(";", connectionString.Split(';').OrderBy(s => s));
        }

        [Fact]
        public void ToPrinterCommandLine_WritesFlagsWithoutValue()
        {
            var prop = Parsed("-ad", "-rsn:dbhost", "-rsdn:bomdb", "-rsaw");
            string cmd = null;
            // cmd is filled through ref, and its options are separated by single spaces.
            prop.ToPrinterCommandLine(ref cmd);
            var parts = cmd.Split(' ');
            // Options that take no value are written bare, without a colon.
            Assert.Contains("-ad", parts);
            Assert.Contains("-rsaw", parts);
            Assert.Contains(parts, p => p.StartsWith("-frx:") && p.EndsWith("sales.frx"));
            Assert.Contains("-l:TEST-KEY", parts);
        }
    }
}

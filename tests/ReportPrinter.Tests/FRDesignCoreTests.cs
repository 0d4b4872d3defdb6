/*
 * Runs the FRDesignCore example program end to end and checks the argument and file errors its
 * library raises. Each test gets its own temp folder path, which Dispose removes if it exists. The
 * example run captures Console.Out so the printed tables can be matched, then opens the written
 * xlsx as a zip and reads the first sheet. The error tests check only the exception type, its
 * ParamName and the start of its message.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using FRDesignCore;
using Xunit;

namespace ReportPrinter.Tests
{
    /// <summary>FRDesignCore through its example program and the error paths its jobs rest on.</summary>
    public class FRDesignCoreTests : IDisposable
    {
        /// <summary>
        /// Not created here. The example run writes its output into it, and ReadErrorsNameThePath
        /// needs it to be absent, which is why Dispose checks that it exists first.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "frd_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        [Fact]
        public void Example_BuildsTablesAndExports()
        {
            // -in and -data are relative: they resolve beside the program, not beside mono.
            var main = Assembly.Load("FRDesignCore.Example").GetType("FRDesignCore.Example.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            var outFile = Path.Combine(_dir, "report.xlsx");
            var old = Console.Out;
            var sw = new StringWriter();
            // Console.Out is process-wide, so the finally block restores it; an exception from
            // Main then cannot leave later output captured.
            Console.SetOut(sw);
            object ret;
            try
            {
                ret = main.Invoke(null, new object[] { new[] { "-in:report.frx", "-data:data", "-out:" + outFile, "-format:xlsx", "-params:title:Monthly:Sales" } });
            }
            finally
            {
                Console.SetOut(old);
            }
            // Main returns an int, which Invoke boxes; 0 is the success code.
            Assert.Equal(0, ret);
            var output = sw.ToString();
            Assert.Contains("Orders: 2 rows", output);
            Assert.Contains("  Globex, 75", output);
            Assert.Contains("Events: 2 rows", output);
            Assert.Contains("  09:05, WARN", output);
            using (var zip = ZipFile.OpenRead(outFile))
            using (var sheet = new StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml").Open()))
            {
                // The value title:Monthly:Sales must reach the sheet as Monthly:Sales, so only the
                // first colon after the parameter name splits it.
                Assert.Contains("<t>Monthly:Sales</t>", sheet.ReadToEnd());
            }
        }

        [Theory]
        [InlineData("in", "-in:nothere.frx", "-out:x.pdf")]
        [InlineData("out", "-in:report.frx")]
        [InlineData("format", "-in:report.frx", "-out:x.pdf", "-format:gif")]
        [InlineData("pagebreaks", "-in:report.frx", "-out:x.pdf", "-pagebreaks:maybe")]
        [InlineData("params", "-in:report.frx", "-out:x.pdf", "-params:novalue")]
        [InlineData("params", "-in:report.frx", "-out:x.pdf", "-params:a:1", "-params:a:2")]
        public void OptionArgs_RejectsBadValues(string param, params string[] args)
        {
            // The first InlineData value is the option the exception must name, and the rest are
            // the arguments. A -params without a value and a repeated -params name both report
            // params.
            var ex = Assert.Throws<ArgumentException>(() => new FROptionArgs(args));
            Assert.Equal(param, ex.ParamName);
            Assert.StartsWith("パラメータの指定が不正です。", ex.Message);
        }

        [Fact]
        public void ReadErrorsNameThePath()
        {
            var missing = Path.Combine(_dir, "none.json");
            // _dir is never created in this test, so both the JSON file and its folder are
            // missing. Each message must start with a fixed text followed by the path in brackets.
            var ex = Assert.Throws<DataAccessException>(() => CollectSerializer.JsonToObject<DataBaseDefine>(missing));
            Assert.StartsWith("データソースの読み込みに失敗しました。[" + missing + "]", ex.Message);
            var dirEx = Assert.Throws<DirectoryNotFoundException>(() => FileSystemUtil.GetValidDirectory(_dir));
            Assert.Equal("ディレクトリが見つかりません。[" + _dir + "]", dirEx.Message);
        }
    }
}

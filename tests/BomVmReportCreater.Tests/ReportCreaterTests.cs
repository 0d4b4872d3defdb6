/*
 * Tests the report creator from end to end. One test starts the built exe as a separate process,
 * with arguments built by CommandLine, and reads its progress from redirected stdout. The other
 * tests call the non-public static Program.Main through reflection, with Console.Out swapped for a
 * writer they can inspect. Each test instance gets its own empty output folder under the temp
 * path, created in the constructor and deleted with its contents in Dispose. Reports are checked
 * through ReadMhtml, which splits the MHTML file on its boundary, maps each part's
 * Content-Location to its Content-Type and decodes the first part as the HTML root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BomVmCommon;
using BomVmCommon.Tests;
using Xunit;

namespace BomVmReportCreater.Tests
{
    /// <summary>
    /// On the test archive of BomVmCommon's tests, read in local helper mode through the
    /// BomHelperWrap stand-in (PGDATABASE).
    /// </summary>
    public class ReportCreaterTests : IClassFixture<ArchiveFixture>, IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so every test instance writes to a
        /// folder no other test uses. The space in the name puts a space into the -outdir value.
        /// </summary>
        private readonly string _OutDir = Path.Combine(Path.GetTempPath(), "VmReport " + Guid.NewGuid().ToString("N"));

        public ReportCreaterTests()
        {
            Directory.CreateDirectory(_OutDir);
        }

        public void Dispose()
        {
            // The recursive delete removes the folder together with every report a test wrote into
            // it.
            Directory.Delete(_OutDir, true);
        }

        /// <summary>
        /// The viewer's report wizard: the exe beside it, its arguments as FormReport builds them,
        /// progress read from stdout line by line, the exit code.
        /// </summary>
        [Fact]
        public void WizardRunWritesAllSheetsForTwoVms()
        {
            CommandLine commandLine = new CommandLine();
            // AddParam is called once per value. Parameters given several times, such as sheet and
            // vm below, are repeated on the command line.
            commandLine.AddParam("c", "Local");
            commandLine.AddParam("i", "VMINST01");
            commandLine.AddParam("begin", "20261101");
            commandLine.AddParam("end", "20261102");
            commandLine.AddParam("outdir", _OutDir);
            commandLine.AddParam("sampling", 0);
            foreach (string sheet in new[] { "Summary", "VmList", "System", "Hardware", "Performance" })
            {
                commandLine.AddParam("sheet", sheet);
            }
            // Exactly two guests are selected; the progress total checked below counts the host
            // plus these two.
            commandLine.AddParam("vm", "vm-guest01");
            commandLine.AddParam("vm", "vm-guest02");
            commandLine.AddParam("cpuid", "5");
            commandLine.AddParam("memoryid", "65611");
            commandLine.AddParam("diskid", "131073");
            commandLine.AddParam("networkid", "196609");

            // BaseDirectory is the test output folder, where the exe is looked for beside the test
            // assembly. The working directory is set to the same folder so that relative lookups
            // by the exe resolve there.
            string exePath = AppDomain.CurrentDomain.BaseDirectory;
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(exePath, "BomVmReportCreater.exe"));
            startInfo.WorkingDirectory = exePath;
            startInfo.Arguments = commandLine.CreateCommandLine();
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            // UseShellExecute must be false for RedirectStandardOutput to be allowed.
            startInfo.UseShellExecute = false;
            List<string> progress = new List<string>();
            using (Process process = Process.Start(startInfo))
            {
                // Reading until ReadLine returns null drains the pipe before WaitForExit. Waiting
                // first could block once the child has filled the pipe buffer.
                for (string line = process.StandardOutput.ReadLine(); line != null; line = process.StandardOutput.ReadLine())
                {
                    progress.Add(line);
                }
                process.WaitForExit();
                // The collected lines become the assertion message, so a nonzero exit shows the
                // whole progress log.
                Assert.True(process.ExitCode == 0, string.Join("\n", progress));
            }
            // 1 + 3 × (four sheets + performance of the host and the two guests) + 1
            Assert.Equal("(23/23)", progress.Last(line => Regex.IsMatch(line, @"\(([0-9]+)/([0-9]+)\)$")));

            // The report is named after the begin date. ReadMhtml also asserts that the root part
            // starts with the HTML doctype.
            Dictionary<string, string> parts = ReadMhtml(Path.Combine(_OutDir, "VmReport_20261101.mhtml"), out string html);
            Assert.Contains("<li><a href=\"#Performance.vm-guest02\">", html);
            Assert.Contains("<td>Microsoft Windows Server 2019 (64-bit)</td>", html);
            Assert.Contains("<td>datastore2</td>", html);
            Assert.Contains("<td>CPU1 Temp</td>", html);
            Assert.Contains("<h3>mem.consumed [KB]</h3>", html);
            // The non-greedy Singleline pattern removes comments that span lines. Only markup
            // outside comments is then tested for CDATA and counted for references.
            string shown = Regex.Replace(html, "<!--.*?-->", "", RegexOptions.Singleline);
            Assert.DoesNotContain("<![CDATA[", shown);
            // Every image and the style sheet are parts of the report.
            MatchCollection references = Regex.Matches(shown, "(?:src|href)=\"([^#\"]+)\"");
            // The expected total is 58 attribute values. Values containing a # cannot match the
            // pattern, so in-page links such as the table of contents are not counted.
            Assert.Equal(5 + 4 + 3 * 16 + 1, references.Count);
            foreach (Match reference in references)
            {
                Assert.True(parts.ContainsKey(reference.Groups[1].Value), reference.Value);
            }
        }

        /// <summary>
        /// One sheet alone: the other sections go, and an existing report is not overwritten.
        /// </summary>
        [Fact]
        public void OneSheetGoesToTheNextFreeName()
        {
            // An empty file already holds the default name, so the run has to choose another one.
            // The check below that the file is still empty shows it was not overwritten.
            File.WriteAllText(Path.Combine(_OutDir, "VmReport_20261101.mhtml"), "");
            StringWriter output = new StringWriter();

            // Arguments appends these two values to the five base arguments.
            Assert.Equal(0, RunMain(Arguments("-sheet:Hardware", "-sampling:600"), output));

            Assert.Contains("(5/5)", output.ToString());
            Assert.Equal("", File.ReadAllText(Path.Combine(_OutDir, "VmReport_20261101.mhtml")));
            // The next free name puts "(2)" before the extension.
            ReadMhtml(Path.Combine(_OutDir, "VmReport_20261101(2).mhtml"), out string html);
            Assert.Contains("<td>CPU1 Temp</td>", html);
            // Only links outside comments are counted, and exactly one list entry remains: the
            // Hardware section's.
            Assert.Single(Regex.Matches(Regex.Replace(html, "<!--.*?-->", "", RegexOptions.Singleline), "<li><a href=").Cast<Match>());
            foreach (string section in new[] { "SUMMARY", "VMLIST", "SYSTEM", "PERFORMANCE" })
            {
                // The html here is not stripped of comments, so the other sections' _BEGIN markers
                // must be absent even inside comments.
                Assert.DoesNotContain(section + "_BEGIN", html);
            }
        }

        /// <summary>
        /// Closing the hidden window aborts the run: exit code above 0, nothing saved.
        /// </summary>
        [Fact]
        public void ClosingTheWindowAborts()
        {
            // The writer closes the program's window as soon as the first "(1/" progress step is
            // written to it.
            CloseOnFirstStep output = new CloseOnFirstStep();

            // Exit code 1 marks the abort. The captured output becomes the message if the code
            // differs.
            Assert.True(RunMain(Arguments(), output) == 1, output.ToString());

            Assert.True(output.Closed);
            Assert.Empty(Directory.GetFiles(_OutDir));
        }

        /// <summary>
        /// An archive without targets is an error: exit code below 0, the message on stdout.
        /// </summary>
        [Fact]
        public void NoTargetsFails()
        {
            StringWriter output = new StringWriter();
            string[] args = Arguments();
            // Index 1 is the -i argument in the order Arguments builds, so the run points at an
            // instance the archive does not hold.
            args[1] = "-i:NOSUCHINSTANCE";

            Assert.Equal(-1, RunMain(args, output));

            Assert.Contains(Properties.Resources.ERROR_NO_DATA, output.ToString());
            Assert.Empty(Directory.GetFiles(_OutDir));
        }

        [Fact]
        public void MissingArgumentFails()
        {
            StringWriter output = new StringWriter();

            // Every argument except -outdir is passed.
            Assert.Equal(-1, RunMain(Arguments().Where(arg => !arg.StartsWith("-outdir:")).ToArray(), output));

            // The expected message is the resource format filled with an empty string and
            // "outdir".
            Assert.Contains(string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, "", "outdir"), output.ToString());
        }

        private string[] Arguments(params string[] more)
        {
            // The order is fixed and tests index into it; NoTargetsFails replaces element 1.
            return new[] { "-c:Local", "-i:VMINST01", "-begin:20261101", "-end:20261102", "-outdir:" + _OutDir }.Concat(more).ToArray();
        }

        private static int RunMain(string[] args, TextWriter output)
        {
            TextWriter saved = Console.Out;
            Console.SetOut(output);
            try
            {
                // Main is looked up as non-public and static and invoked with the array as its
                // single argument. The cast requires Main to return an int, and an exception
                // thrown inside Main arrives wrapped in a TargetInvocationException.
                return (int)typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            }
            finally
            {
                // Restoring in finally puts the real console back even when Main throws, so later
                // tests do not write into this test's writer.
                Console.SetOut(saved);
            }
        }

        /// <summary>
        /// Content-Location file name → Content-Type of each part; the first part (the root) as text.
        /// </summary>
        private static Dictionary<string, string> ReadMhtml(string path, out string html)
        {
            string text = File.ReadAllText(path);
            // The boundary is taken from the first boundary="…" parameter in the file's headers.
            string boundary = Regex.Match(text, "boundary=\"([^\"]+)\"").Groups[1].Value;
            Dictionary<string, string> parts = new Dictionary<string, string>();
            html = null;
            // Skip(1) drops the text before the first boundary. The closing boundary's trailing
            // "--" leaves a last piece whose headers do not match, and it is ignored.
            foreach (string part in text.Split(new[] { "--" + boundary }, StringSplitOptions.None).Skip(1))
            {
                // Singleline lets .*? cross the header lines between Content-Type and
                // Content-Location. (.*) takes the whole body after the blank line.
                Match header = Regex.Match(part, "Content-Type: ([^;\r\n]+).*?Content-Location: http://localhost/([^\r\n]+)\r\n\r\n(.*)", RegexOptions.Singleline);
                if (header.Success)
                {
                    parts.Add(header.Groups[2].Value, header.Groups[1].Value);
                    // The ?? keeps only the first matching part's body, decoded from base64 and
                    // then as UTF-8.
                    html = html ?? Encoding.UTF8.GetString(Convert.FromBase64String(header.Groups[3].Value.Trim()));
                }
            }
            // A leading byte-order mark is trimmed before the doctype check.
            Assert.StartsWith("<!DOCTYPE html>", html.TrimStart('\uFEFF'));
            return parts;
        }

        /// <summary>
        /// Closes the program's window, as the wizard's abort does, when the first step is written.
        /// </summary>
        private class CloseOnFirstStep : StringWriter
        {
            public bool Closed { get; private set; }

            /// <summary>
            /// The program writes its progress through Console.Out, which RunMain points at this
            /// writer. The check sees each Write(string) call separately, so the step text must
            /// start the value it arrives in.
            /// </summary>
            public override void Write(string value)
            {
                base.Write(value);
                // Closed makes the close happen only once, whatever is written afterwards.
                if (!Closed && value.StartsWith("(1/"))
                {
                    // Mono keeps a form that was never shown out of Application.OpenForms; its table of windows holds it.
                    Hashtable windows = (Hashtable)typeof(Form).Assembly.GetType("System.Windows.Forms.Hwnd").GetField("windows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                    Form form;
                    lock (windows)
                    {
                        // Each entry's Handle is read through reflection and turned into a
                        // Control, and the first Form that is not disposed is taken. The table
                        // stays locked while its values are enumerated.
                        form = windows.Values.Cast<object>().Select(hwnd => Control.FromHandle((IntPtr)hwnd.GetType().GetProperty("Handle").GetValue(hwnd)) as Form).First(found => (found != null) && !found.IsDisposed);
                    }
                    // BeginInvoke queues Close on the form's own thread and returns without
                    // waiting, so the writer is not blocked while the window closes.
                    form.BeginInvoke(new MethodInvoker(form.Close));
                    Closed = true;
                }
            }
        }
    }
}

/*
 * Tests the TorvaTra.RALTALIX collector end to end by starting its built exe under mono as a child
 * process and reading the zip and log it writes, plus direct tests of ProcessUtil and
 * OutputArchive. Run sets the child's environment: stubs/bin first on PATH and as SystemRoot, the
 * WMI and directory data files, and MONO_IOMAP. The definition-file tests check each sequence's
 * status in result.json (1 collected, 0 skipped by a failing check, -1 failed), timeouts and SDDL
 * parsing. The default-sequence test seeds a Mono registry and a WinNT directory file, then checks
 * each collector's entry. Every test gets a fresh temp folder, which is also the child's working
 * directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using TorvaTra.RALTALIX;
using TorvaTra.RALTALIX.Util;
using Xunit;

namespace TorvaTra.RALTALIX.Tests
{
    /// <summary>
    /// Each job through the program's Main, run as `mono TorvaTra.RALTALIX.exe` with the stand-ins:
    /// stubs/bin on PATH (gpresult; SystemRoot for secedit), the WMI data file, a private Mono
    /// registry, and pwsh on PATH.
    /// </summary>
    public class CollectTests : IDisposable
    {
        /// <summary>
        /// The folder of the test binaries; Run takes the exe and wmi.xml from here.
        /// </summary>
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Computed once for the type; Run resolves stubs/bin relative to it.
        /// </summary>
        private static readonly string Root = FindRoot(Bin);
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "torvatra-" + Guid.NewGuid().ToString("N"));

        public CollectTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Help_PrintsTitleCopyrightAndUsage()
        {
            var (code, output) = Run("-h");

            Assert.Equal(0, code);
            Assert.Contains("Copyright", output);
            Assert.Contains("Version 1.0.0", output);
            foreach (var option in new[] { "-out", "-def", "-log", "-timeout" }) Assert.Contains(option, output);
        }

        [Fact]
        public void MissingOutAndBadTimeout_GiveTheirMessages()
        {
            // Only -log is given, so the missing -out alone causes exit 1.
            var (code, output) = Run("-log", Path.Combine(_dir, "r.log"));
            Assert.Equal(1, code);
            Assert.Contains("無效的輸出路徑", output);

            (code, output) = Run("-out", Path.Combine(_dir, "r.zip"), "-log", Path.Combine(_dir, "r.log"), "-timeout", "10x");
            // "10x" is not a number. The run fails with exit 1 and writes no zip, even though -out
            // is a usable path.
            Assert.Equal(1, code);
            Assert.Contains("無效的逾時時間", output);
            Assert.False(File.Exists(Path.Combine(_dir, "r.zip")));
        }

        [Fact]
        public void DefSequence_RunsPowerShellChecksAndMethods_IntoZipResultsAndLog()
        {
            string def = Path.Combine(_dir, "seq.xml");
            // Four sequences: a PowerShell command behind a passing check, one behind a failing
            // check, a SID translation through a named class and method, and a class that does not
            // exist.
            File.WriteAllText(def, @"<SequenceDatas>
  <Sequence index=""1"" title=""Sum"" type=""text"" source=""powershell"" output=""ps/sum.txt"">
    <Param type=""check"">1 -eq 1</Param>
    <Param type=""command"">'a' + (1+2)</Param>
  </Sequence>
  <Sequence index=""2"" title=""Skipped"" type=""text"" source=""powershell"" output=""ps/skipped.txt"">
    <Param type=""check"">1 -eq 2</Param>
    <Param type=""command"">'never'</Param>
  </Sequence>
  <Sequence index=""3"" title=""Admins"" type=""text"" source=""sid"" output=""sid/admins.txt"">
    <Param type=""class"">TorvaTra.RALTALIX.SidCommon</Param>
    <Param type=""method"">GetTranslate</Param>
    <Param type=""param"">S-1-5-32-544</Param>
  </Sequence>
  <Sequence index=""4"" title=""NoClass"" type=""xml"" source=""none"" output=""none.xml"">
    <Param type=""class"">TorvaTra.RALTALIX.NoSuchCollector</Param>
  </Sequence>
</SequenceDatas>");
            // The out folder is not created beforehand, so the run itself has to create the parent
            // folder of both paths.
            string zip = Path.Combine(_dir, "out", "r.zip"), log = Path.Combine(_dir, "out", "r.log");

            var (code, _) = Run("-def", def, "-out", zip, "-log", log, "-timeout", "120");

            Assert.Equal(0, code);
            using (var archive = ZipFile.OpenRead(zip))
            {
                // Exactly three entries: the skipped and failed sequences write no file, and
                // result.json sits beside the collected outputs.
                Assert.Equal(new[] { "ps/sum.txt", "result.json", "sid/admins.txt" }, archive.Entries.Select(e => e.FullName).OrderBy(n => n));
                // 'a' + (1+2) evaluates to a3 in PowerShell, showing the command ran after its
                // check passed.
                Assert.Equal("a3", Read(archive, "ps/sum.txt"));
                Assert.Equal(@"BUILTIN\Administrators", Read(archive, "sid/admins.txt"));
                string json = Read(archive, "result.json");
                // The fields appear in alphabetical order, a missing message is written as null,
                // and '/' is escaped as '\/'.
                Assert.Contains(@"""index"":1,""message"":null,""output"":""ps\/sum.txt"",""source"":""powershell""", json);
                Assert.Contains(@"""status"":1,""title"":""Sum""", json);
                Assert.Contains(@"""status"":0,""title"":""Skipped""", json);
                Assert.Contains(@"""status"":1,""title"":""Admins""", json);
                Assert.Contains(@"""status"":-1,""title"":""NoClass""", json);
                // The failure text naming the missing class is stored in result.json, and the log
                // separately reports that the sequence's data could not be obtained.
                Assert.Contains("生成 TorvaTra.RALTALIX.NoSuchCollector 類別失敗", json);
            }
            string logText = File.ReadAllText(log);
            Assert.Contains("<Title>Sum</Title>", logText);
            Assert.Contains("無法取得 NoClass 的資料", logText);
            // The log still ends with Completed although one sequence failed.
            Assert.EndsWith("Completed", logText.TrimEnd());
        }

        [Fact]
        public void DefSequence_StopsACommandAtTheTimeoutAndKeepsEverySddlSection()
        {
            string def = Path.Combine(_dir, "seq.xml");
            // Sequence 1 sleeps 60 seconds against a 3-second -timeout. Sequence 3 passes an SDDL
            // string with both a DACL (D:) and a SACL (S:) section.
            File.WriteAllText(def, @"<SequenceDatas>
  <Sequence index=""1"" title=""Slow"" type=""text"" source=""powershell"" output=""ps/slow.txt"">
    <Param type=""command"">Start-Sleep -Seconds 60</Param>
  </Sequence>
  <Sequence index=""2"" title=""Tasks"" type=""xml"" source=""com"" output=""tasks.xml"">
    <Param type=""class"">TorvaTra.RALTALIX.ComputerManagement.ScheduleService</Param>
  </Sequence>
  <Sequence index=""3"" title=""SDDL"" type=""xml"" source=""sddl"" output=""sddl.xml"">
    <Param type=""class"">TorvaTra.RALTALIX.Security.SDDL</Param>
    <Param type=""param"">O:BAG:SYD:(A;;GA;;;SY)S:(AU;SA;GA;;;WD)</Param>
  </Sequence>
</SequenceDatas>");
            string zip = Path.Combine(_dir, "r.zip"), log = Path.Combine(_dir, "r.log");
            var watch = Stopwatch.StartNew();

            var (code, _) = Run("-def", def, "-out", zip, "-log", log, "-timeout", "3");

            // The 40-second bound is well below the 60-second sleep, so passing shows the command
            // was stopped rather than waited out.
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(40), watch.Elapsed.ToString());
            Assert.Equal(0, code);
            using (var archive = ZipFile.OpenRead(zip))
            {
                string json = Read(archive, "result.json");
                Assert.Contains(@"""status"":-1,""title"":""Slow""", json);
                // Both failed sequences still leave exit code 0, because failures are reported per
                // sequence.
                Assert.Contains(@"""status"":-1,""title"":""Tasks""", json);
                string sddl = Read(archive, "sddl.xml");
                // One ACE from each section must appear: A from the DACL and AU from the SACL.
                Assert.Contains("<AceType>A</AceType>", sddl);
                Assert.Contains("<AceType>AU</AceType>", sddl);
            }
        }

        [Fact]
        public void DefaultSequence_CollectsEachCollectorFromRegistryWmiAndPrograms()
        {
            string registry = Path.Combine(_dir, "registry");
            // Set in this process before any Registry call, so the seeding below and the child,
            // whose ProcessStartInfo copies this environment, use the same registry directory.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            // CrashDumpEnabled 1 and FilterPages 1 are expected back as WriteDebuggingInformation
            // 1-1.
            Seed(@"SYSTEM\CurrentControlSet\Control\CrashControl", "CrashDumpEnabled", "1", "FilterPages", "1", "AutoReboot", "1");
            Seed(@"SYSTEM\CurrentControlSet\Services\W32Time\Parameters", "Type", "NTP", "NtpServer", "time.example.org,0x9");
            Seed(@"SYSTEM\CurrentControlSet\Services\W32Time\TimeProviders\NtpClient", "Enabled", "1");
            Seed(@"SYSTEM\CurrentControlSet\Control\TimeZoneInformation", "TimeZoneKeyName", "UTC", "DynamicDaylightTimeDisabled", "0");
            Seed(@"SYSTEM\CurrentControlSet\Services\tzautoupdate", "Start", "3");
            Seed(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\App1", "DisplayName", "App One", "DisplayVersion", "1.2", "InstallDate", "20200101", "UninstallString", "app1.exe /x");
            Seed(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "Windows Server 2019 Standard");
            Seed(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System", "EnableLUA", "1");
            Seed(@"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update", "AUOptions", "4");
            // Rules are stored as pipe-separated strings. The collectors emit them raw in the .txt
            // entries and split into fields in the .xml entries, e.g. LPort=3389 becomes
            // <LPort><String>3389</String></LPort>.
            Seed(@"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\FirewallRules",
                "RemoteDesktop-UserMode-In-TCP", "v2.10|Action=Allow|Active=TRUE|Dir=In|Protocol=6|LPort=3389|Name=RDP|");
            Seed(@"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\ConSecRules",
                "IPsecRule-1", "v2.10|Action=RequireInRequestOut|EP1_4=10.0.0.0/8|Protocol=6|Name=Rule1|");
            Seed(@"SOFTWARE\Policies\Microsoft\WindowsFirewall\ConSecRules", "IPsecRule-1", "v2.10|Action=SecureServer|Name=GpoRule|");
            // The only value seeded as an integer, and under CurrentConfig rather than
            // LocalMachine; it comes back as the text 96.
            using (var key = Registry.CurrentConfig.CreateSubKey(@"Software\Fonts")) key.SetValue("LogPixels", 96);
            string host = Environment.MachineName;
            // Describes the local machine by name as a WinNT computer holding user Administrator
            // and group Administrators, whose one member is that user. SIDs are base64 because the
            // properties are typed binary.
            File.WriteAllText(Path.Combine(_dir, "directory.xml"), $@"<Directory>
  <Entry path=""WinNT://WORKGROUP/{host}"" bind=""WinNT://{host},computer"" class=""Computer"">
    <Entry path=""WinNT://WORKGROUP/{host}/Administrator"" class=""User""><Property name=""objectSid"" type=""binary"">{Sid("S-1-5-21-1-2-3-500")}</Property></Entry>
    <Entry path=""WinNT://WORKGROUP/{host}/Administrators"" class=""Group""><Property name=""objectSid"" type=""binary"">{Sid("S-1-5-32-544")}</Property>
      <Member>WinNT://WORKGROUP/{host}/Administrator</Member></Entry>
  </Entry>
</Directory>");
            string zip = Path.Combine(_dir, "r.zip"), log = Path.Combine(_dir, "r.log");

            // No -def is given, so the program's default sequence runs.
            var (code, _) = Run("-out", zip, "-log", log);

            Assert.Equal(0, code);
            using (var archive = ZipFile.OpenRead(zip))
            {
                Assert.Contains("<WriteDebuggingInformation>1-1</WriteDebuggingInformation>", Read(archive, "SystemInfo/CrashControl.xml"));
                Assert.Contains("<DisplayName>App One</DisplayName>", Read(archive, "SystemInfo/InstalledPrograms.xml"));
                Assert.Contains("<UninstallString>app1.exe /x</UninstallString>", Read(archive, "SystemInfo/InstalledPrograms.xml"));
                // Values not seeded in this method, such as this hotfix id, the computer name, the
                // drive letters, the team and the share ACE, come from the environment Run sets
                // up.
                Assert.Contains("<HotfixId>KB4566424</HotfixId>", Read(archive, "SystemInfo/UpdatePrograms.xml"));
                Assert.Contains("<NtpServer>time.example.org,0x9</NtpServer>", Read(archive, "DateAndTime/W32Time.xml"));
                Assert.Contains("<NtpClientEnabled>True</NtpClientEnabled>", Read(archive, "DateAndTime/W32Time.xml"));
                Assert.Contains("<TimeZoneKeyName>UTC</TimeZoneKeyName>", Read(archive, "DateAndTime/TimeZoneInformation.xml"));
                Assert.Contains("<TimeDate><Clocks>", Read(archive, "DateAndTime/TimeDate.xml"));
                Assert.Contains("<Start>3</Start>", Read(archive, "DateAndTime/TZAutoUpdate.xml"));
                Assert.Contains("<ProductName>Windows Server 2019 Standard</ProductName>", Read(archive, "Registry/CurrentVersion.xml"));
                Assert.Contains("<EnableLUA>1</EnableLUA>", Read(archive, "Registry/Policies.xml"));
                Assert.Contains("<AUOptions>4</AUOptions>", Read(archive, "Registry/WindowsUpdate.xml"));
                Assert.Equal("96", Read(archive, "Registry/LogPixels.txt"));
                Assert.Contains("LPort=3389", Read(archive, "Firewall/FirewallRuleData.txt"));
                Assert.Contains("<LPort><String>3389</String></LPort>", Read(archive, "Firewall/FirewallRule.xml"));
                Assert.Contains("EP1_4=10.0.0.0/8", Read(archive, "Firewall/IPsecRuleData.txt"));
                Assert.Contains("Name=GpoRule", Read(archive, "Firewall/IPsecRuleDataGpo.txt"));
                Assert.Contains("<EP1><String>10.0.0.0/8</String></EP1>", Read(archive, "Firewall/IPsecRule.xml"));
                Assert.Contains("<AceType>A</AceType>", Read(archive, "Security/SDDL.xml"));
                Assert.Equal(@"BUILTIN\Administrators", Read(archive, "Security/Administrators.txt"));
                Assert.Contains("<MaximumPasswordAge>", Read(archive, "Policy/AccountPolicy.xml"));
                Assert.Contains("COMPUTER SETTINGS", Read(archive, "Policy/GPResult.txt"));
                Assert.Contains("<Rsop", Read(archive, "Policy/GPResult.xml"));
                Assert.Contains("<Edition>Microsoft Windows Server 2019 Standard</Edition>", Read(archive, "WMI/OperatingSystem.xml"));
                Assert.Contains("<FullComputerName>srv01</FullComputerName>", Read(archive, "WMI/ComputerSystem.xml"));
                Assert.Equal("C:", Read(archive, "WMI/SystemDrive.txt"));
                Assert.Contains("<DiffVolumeDriveLetter>D:</DiffVolumeDriveLetter>", Read(archive, "WMI/ShadowStorage.xml"));
                Assert.Contains("<Team>Team1</Team>", Read(archive, "WMI/NetLbfo.xml"));
                Assert.Contains("<AccountSid>WD</AccountSid></DirSecACE></ShareACEs>", Read(archive, "ComputerManagement/SharedFolders.xml"));
                // The user's groups and the group's users both come from the single Member link in
                // directory.xml.
                string users = Read(archive, "ComputerManagement/LocalUsersAndGroups.xml");
                Assert.Contains($"<ADSI><Path>WinNT://WORKGROUP/{host}/Administrator</Path></ADSI>", users);
                Assert.Contains("<Groups><String>Administrators</String></Groups>", users);
                Assert.Contains("<Users><String>Administrator</String></Users>", users);
                // LocalComputer keys the member list by group SID.
                Assert.Contains("<S-1-5-32-544><String>Administrator</String></S-1-5-32-544>", Read(archive, "ComputerManagement/LocalComputer.xml"));
            }
        }

        [Fact]
        public void ProcessUtil_FailingProgram_ThrowsExternalProgramException()
        {
            // sh writes to stderr and exits 3. The exception message mentions the error code, and
            // the InnerException carries the stderr text.
            var ex = Assert.Throws<ExternalProgramException>(() => ProcessUtil.Execute("sh", "-c \"echo broken >&2; exit 3\"", 10000));
            Assert.Contains("錯誤代碼", ex.Message);
            Assert.Contains("broken", ex.InnerException.Message);

            // A program that cannot be started raises the same exception type.
            Assert.Throws<ExternalProgramException>(() => ProcessUtil.Execute("no-such-program-here", "", 10000));
        }

        [Fact]
        public void OutputArchive_KeepsFileBytesWithAByteOrderMarkEncoding()
        {
            string zip = Path.Combine(_dir, "bom.zip");
            // UTF8 here carries a byte order mark preamble; the check below shows it is not
            // prepended to binary content.
            using (var output = new OutputArchive(zip, Encoding.UTF8))
            {
                // The leading slash is dropped, so the entry is read back as a.bin.
                output.AddFile(new byte[] { 1, 2, 3 }, "/a.bin");
                output.SaveArchive();
            }
            using (var archive = ZipFile.OpenRead(zip))
            using (var stored = new MemoryStream())
            {
                archive.GetEntry("a.bin").Open().CopyTo(stored);
                Assert.Equal(new byte[] { 1, 2, 3 }, stored.ToArray());
            }
        }

        private static void Seed(string subKey, params string[] nameValues)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(subKey))
            {
                // Arguments are name/value pairs, all stored as strings; an odd count would index
                // past the end.
                for (int i = 0; i < nameValues.Length; i += 2) key.SetValue(nameValues[i], nameValues[i + 1]);
            }
        }

        /// <summary>
        /// Converts the SID string to its binary form and then to base64, for the binary-typed
        /// properties in directory.xml.
        /// </summary>
        private static string Sid(string sid) => Convert.ToBase64String(SidCommon.ToBytesSidString(sid));

        private static string Read(ZipArchive archive, string name)
        {
            // GetEntry returns null for a missing name, so an absent entry makes the test fail
            // with an exception. StreamReader drops a UTF-8 BOM, so content compares without it.
            using (var reader = new StreamReader(archive.GetEntry(name).Open(), Encoding.UTF8)) return reader.ReadToEnd();
        }

        private (int, string) Run(params string[] args)
        {
            // Each argument is wrapped in double quotes, so paths with spaces stay one argument.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "TorvaTra.RALTALIX.exe") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = _dir,
            };
            // stubs/bin goes first on PATH, so programs such as gpresult resolve there before any
            // system copy; SystemRoot points at it too.
            string stubs = Path.Combine(Root, "stubs", "bin");
            info.EnvironmentVariables["PATH"] = stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            info.EnvironmentVariables["SystemRoot"] = stubs;
            info.EnvironmentVariables["WMI_DATA_FILE"] = Path.Combine(Bin, "wmi.xml");
            info.EnvironmentVariables["DIRECTORY_DATA_FILE"] = Path.Combine(_dir, "directory.xml");
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(info))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // block the child while the test waits on it.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        /// <summary>
        /// Walks up one folder at a time until one holds All.sln. If no ancestor does,
        /// GetDirectoryName eventually returns null and Path.Combine throws.
        /// </summary>
        private static string FindRoot(string dir)
        {
            while (!File.Exists(Path.Combine(dir, "All.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }
}

/*
 * Runs BomEasySettingInstaller.exe under mono in a throwaway folder tree and checks its exit code,
 * the external commands it ran and the files it left. The constructor copies the exe, its config
 * and the DTF library into root/app. It then builds Installer/BOM8.msi from two .idt tables with
 * msibuild and writes CRLF ini files for two instances, licence files and objects.dat. Run finds
 * stubs/bin by walking up from the test output folder, puts it first on PATH and points
 * SystemDrive, the Mono registry and the stub log and data variables into root. Commands reads
 * back the command lines logged to stubs.log, and is empty when none ran.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace MonitorBase.Tests
{
    /// <summary>
    /// Each test lays out the installer's folder (Installer\BOM8.msi built with msibuild, Config,
    /// Instances, License) in a temporary directory, starts BomEasySettingInstaller.exe there with
    /// mono, with stubs/bin first on PATH, its own Mono registry and SystemDrive, and checks the exit
    /// code, the commands the stand-ins recorded and the files the run wrote.
    /// </summary>
    public class InstallerRunTests : IDisposable
    {
        /// <summary>
        /// The product code goes into the Property table. InstalledProductEndsWith4BeforeInstalling
        /// uses its lowercase form as an Uninstall registry key name.
        /// </summary>
        private const string ProductCode = "{1B2C3D4E-0000-4000-8000-00000000BEEF}";
        /// <summary>
        /// Each test instance gets its own root, which Dispose deletes recursively.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "bomsetup-" + Guid.NewGuid().ToString("N"));
        private string App => Path.Combine(root, "app");
        /// <summary>
        /// Instances end up under root/sys/BOM/Data, because SystemDrive points to root/sys.
        /// </summary>
        private string Data => Path.Combine(root, "sys", "BOM", "Data", "Instances");

        public InstallerRunTests()
        {
            string here = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(root, "sys"));
            Directory.CreateDirectory(Path.Combine(App, "Installer"));
            foreach (string f in new[] { "BomEasySettingInstaller.exe", "BomEasySettingInstaller.exe.config", "WixToolset.Dtf.WindowsInstaller.dll" })
            {
                File.Copy(Path.Combine(here, f), Path.Combine(App, f));
            }
            // The .idt layout is one row of column names, one row of column types and one row
            // holding the table name and key column, followed by the data rows.
            Write(@"Installer\Property.idt", "Property\tValue\ns72\tl0\nProperty\tProperty\nProductCode\t" + ProductCode + "\n");
            // Root 2 is HKEY_LOCAL_MACHINE in the Windows Installer Registry table. All three
            // values are built from [INSTALLDIR].
            Write(@"Installer\Registry.idt", "Registry\tRoot\tKey\tName\tValue\tComponent_\ns72\ti2\tl255\tL255\tL0\ts72\nRegistry\tRegistry\n" +
                "Install\t2\tSOFTWARE\\BOM\\BOM8\tInstallDir\t[INSTALLDIR]\tMain\nBin\t2\tSOFTWARE\\BOM\\BOM8\tBinDir\t[INSTALLDIR]Bin\tMain\n" +
                "Data\t2\tSOFTWARE\\BOM\\BOM8\tDataDir\t[INSTALLDIR]Data\tMain\n");
            // Only WaitForExit is called, so the .msi is in place before any test starts the
            // installer.
            Process.Start(new ProcessStartInfo("msibuild", "BOM8.msi -i Property.idt Registry.idt")
            { WorkingDirectory = Path.Combine(App, "Installer"), UseShellExecute = false }).WaitForExit();

            // CRLF files, as written on Windows
            Write(@"Config\BomConfig.ini", "mode=site\r\n");
            Write(@"Instances\Brh_ARC.ini", "[ARC_XML]\r\nServerName=archive.example\r\nInterval=60\r\nBind=*\r\nFileOut=ON\r\n");
            // The localhost and server01 folders are the two instances. Each PARAMETER value
            // reappears in a BomCmdInstance command, with -i and -k appended.
            Write(@"Instances\localhost\BOMCmd.ini", "[BOMCMD MAKEINSTANCE]\r\nPARAMETER=-contype:0\r\n[Service]\r\nstartup=auto\r\n");
            Write(@"Instances\server01\BOMCmd.ini", "[BOMCMD MAKEINSTANCE]\r\nPARAMETER=-host:server01 -user:admin -pw:secret -contype:1\r\n[Service]\r\nstartup=demand\r\n");
            Write(@"Instances\server01\Brh_ARC.ini", "[ARC_XML]\r\nStartup=delayed-auto\r\n");
            // Only server01 has a Templates.cab, so only server01 gets an ImportSetting command.
            Write(@"Instances\server01\Templates.cab", "cab");
            // the licence files are only read for a key to hand on and a monitor count
            Write(@"License\localhost", "[LICENSE]\r\nKEY=test-key\r\nLICENSE=50\r\n");
            Write(@"License\server01", "[LICENSE]\r\nKEY=test-key\r\nLICENSE=50\r\n");
            // the disks and adapters BomComExec.exe lists: "<DriveLetter or perf index><TAB>name"
            File.WriteAllText(Path.Combine(root, "objects.dat"), "DriveLetter\tC:\nDriveLetter\tD:\n234\t0 C:\n234\t1 D:\n234\t_Total\n" +
                "236\tC:\n236\tD:\n236\t_Total\n510\tEthernet0\n510\tEthernet1\n510\tisatap.local\n1820\tEthernet0\n1820\tEthernet1\n");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private void Write(string relative, string text)
        {
            // Paths are given with backslashes and converted to the platform separator before
            // writing.
            string path = Path.Combine(App, relative.Replace('\\', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private string Commands => File.Exists(Path.Combine(root, "stubs.log")) ? File.ReadAllText(Path.Combine(root, "stubs.log")) : "";

        private int Run()
        {
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up parent folders until one contains stubs/bin.
            while (!Directory.Exists(Path.Combine(stubs, "stubs", "bin")))
            {
                stubs = Path.GetDirectoryName(stubs);
            }
            // Stdout is redirected only so that Run can drain it.
            var info = new ProcessStartInfo("mono", "BomEasySettingInstaller.exe")
            {
                WorkingDirectory = App,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            // ':' is the Unix PATH separator. Putting stubs/bin first makes its programs take the
            // place of real commands of the same name.
            info.EnvironmentVariables["PATH"] = Path.Combine(stubs, "stubs", "bin") + ":" + Environment.GetEnvironmentVariable("PATH");
            // The expected msiexec line shows INSTALLDIR derived from this value, as root/sys\BOM.
            info.EnvironmentVariables["SystemDrive"] = Path.Combine(root, "sys");
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Mono keeps its registry as folders holding values.xml files under this path.
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "registry");
            info.EnvironmentVariables["BOM_STUBS_LOG"] = Path.Combine(root, "stubs.log");
            info.EnvironmentVariables["BOMCOMEXEC_DATA"] = Path.Combine(root, "objects.dat");
            using (Process p = Process.Start(info))
            {
                // Stdout is drained before waiting so a full pipe cannot stall the child. The wait
                // is limited to 120,000 ms, two minutes, and a timeout fails the assertion.
                p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(120000));
                return p.ExitCode;
            }
        }

        private static string Xml(string path) => File.ReadAllText(path);

        [Fact]
        public void FullRunInstallsAndSetsUpBothInstances()
        {
            Assert.Equal(0, Run());

            // The localhost folder becomes an instance named after this machine.
            string host = Environment.MachineName;
            string[] local =
            {
                "BomCmdInstance.exe -contype:0 -i:" + host + " -k:test-key",
                "sc config BOM8Agent_" + host + " start= auto",
                "BomArchiveService.exe -install -I:" + host + " -name:BOM8Archive_" + host + " -start:auto",
                "sc failure BOM8Archive_" + host + " reset= 0 actions= restart/60000/restart/60000/none/60000",
            };
            string[] server =
            {
                "BomCmdInstance.exe -host:server01 -user:admin -pw:secret -contype:1 -i:server01 -k:test-key",
                "sc config BOM8Agent_server01 start= demand",
                "BomCmd.exe ImportSetting -in:" + App + "/Instances/server01/Templates.cab -i:server01",
                "BomArchiveService.exe -install -I:server01 -name:BOM8Archive_server01 -start:auto",
                "sc failure BOM8Archive_server01 reset= 0 actions= restart/60000/restart/60000/none/60000",
                "sc config BOM8Archive_server01 start= delayed-auto",
            };
            // cmd and BomComExec lines are filtered out, so only the install and setup steps are
            // compared in order. steps[0] is msiexec and steps[1] is the first instance's
            // BomCmdInstance command.
            string[] steps = Commands.Split('\n').Where(l => l.Length > 0 && !l.StartsWith("cmd ") && !l.StartsWith("BomComExec")).ToArray();
            // the instance folders are taken in the order the file system lists them
            string[] instances = steps[1].Contains(host) ? local.Concat(server).ToArray() : server.Concat(local).ToArray();
            // The full expected order is msiexec, both instances' commands, then the two MxSysConf
            // starts.
            Assert.Equal(new[]
            {
                "msiexec /i " + App + "/\\Installer/BOM8.msi /passive /norestart /l*v+ " + App + "/logs/installer.log INSTALL_HELPER=1 INSTALL_ARCHIVE=1 " +
                "INSTALL_OP_LINUX=1 INSTALL_OP_VM=1 INSTALL_CONTROL=1 INSTALL_MNG=1 INSTALLDIR=" + root + "/sys\\BOM",
            }.Concat(instances).Concat(new[] { "MxSysConf.exe -start_mxagent", "MxSysConf.exe -start_mxarchive" }), steps);
            // The config file is copied with its CRLF line ends kept.
            Assert.Equal("mode=site\r\n", File.ReadAllText(Path.Combine(root, "sys", "BOM", "Data", "Config", "BomConfig.ini")));

            foreach (string instance in new[] { host, "server01" })
            {
                // GRP02 is the group the run creates; GRP01 holds the template monitors.
                string grp = Path.Combine(Data, instance, "Monitor", "GRP02");
                Assert.Contains("自動生成グループ01", Xml(Path.Combine(grp, "GRP.xml")));
                // one monitor per listed object without one: D: disk, disk 1, Ethernet1 (+ isatap) and the five counters
                Assert.Equal(10, Directory.GetFiles(grp, "MON*.xml").Length);
                // both counters of \LogicalDisk(C:) are copied to D:
                Assert.Contains(@"<ObjectName>\LogicalDisk(D:)\% Free Space</ObjectName>", Xml(Path.Combine(grp, "MON06.xml")));
                // D: gets MON06 and MON07, one for each counter copied from C:.
                Assert.Contains(@"<ObjectName>\LogicalDisk(D:)\Free Megabytes</ObjectName>", Xml(Path.Combine(grp, "MON07.xml")));
                Assert.Contains(@"<ObjectName>\Network Adapter(Ethernet1)\Bytes Total/sec</ObjectName>", Xml(Path.Combine(grp, "MON10.xml")));
                // the template monitors of listed objects stay enabled
                Assert.All(Directory.GetFiles(Path.Combine(Data, instance, "Monitor", "GRP01"), "MON*.xml"),
                    f => Assert.Contains("<Enabled>true</Enabled>", Xml(f)));
                // Only the root Brh_ARC.ini holds Interval=60; server01's own Brh_ARC.ini has only
                // Startup.
                string arc = Xml(Path.Combine(Data, instance, "BOMArcSettings.xml"));
                Assert.Contains("<DbName>CSV</DbName>", arc);
                Assert.Contains("<InterVal>60</InterVal>", arc);
            }
        }

        [Fact]
        public void IniValuesWithEqualsSignsRepeatedKeysAndMultibyteCounterNames()
        {
            // a password holding '=', and a key given twice (the first counts)
            Write(@"Instances\server01\BOMCmd.ini", "[BOMCMD MAKEINSTANCE]\r\nPARAMETER=-host:server01 -user:admin -pw:se=cret -contype:1\r\n[Service]\r\nstartup=demand\r\nstartup=auto\r\n");
            // an adapter whose counter monitor name is under 127 characters but over 127 bytes
            string adapter = string.Concat(Enumerable.Repeat("イーサネット", 5));
            // Replaces the object list with one drive and two adapters, one of them with the
            // multibyte name.
            File.WriteAllText(Path.Combine(root, "objects.dat"), "DriveLetter\tC:\n234\t0 C:\n236\tC:\n1820\tEthernet0\n1820\t" + adapter + "\n");

            Assert.Equal(0, Run());
            // The '=' inside the password survives, so a line is split only at its first '='.
            Assert.Contains("-pw:se=cret -contype:1 -i:server01", Commands);
            // demand is the first of the two startup values.
            Assert.Contains("sc config BOM8Agent_server01 start= demand", Commands);
            string mon = Directory.GetFiles(Path.Combine(Data, "server01", "Monitor", "GRP02"), "MON*.xml").Select(Xml)
                .Single(x => x.Contains(@"<ObjectName>\Network Adapter(" + adapter + @")\Bytes Total/sec</ObjectName>"));
            string name = System.Xml.Linq.XElement.Parse(mon).Element("Name").Value;
            Assert.StartsWith(adapter, name);
            // The adapter name is 30 characters and 90 UTF-8 bytes, at 3 bytes per katakana. Any
            // name starting with it leaves at most 37 bytes for the rest.
            Assert.True(System.Text.Encoding.UTF8.GetByteCount(name) <= 127, name);
        }

        [Fact]
        public void LicenceCountLimitsTheAutoCreatedMonitorsAndEndsWith15()
        {
            // 9 default monitors and a licence for 10: the first instance set up gets one monitor more
            Write(@"License\localhost", "[LICENSE]\r\nKEY=test-key\r\nLICENSE=10\r\n");
            Write(@"License\server01", "[LICENSE]\r\nKEY=test-key\r\nLICENSE=10\r\n");

            // Exit code 15 reports that the licence count limited the created monitors.
            Assert.Equal(15, Run());
            // Across both instances, exactly one monitor file is created in a GRP02 folder.
            Assert.Single(Directory.GetFiles(Data, "MON*.xml", SearchOption.AllDirectories).Where(f => f.Contains("GRP02")));
        }

        [Fact]
        public void InstalledProductEndsWith4BeforeInstalling()
        {
            // Mono lowercases registry key paths and places them under LocalMachine. A values.xml
            // without values is enough for the key to exist.
            string key = Path.Combine(root, "registry", "LocalMachine", "software", "microsoft", "windows", "currentversion", "uninstall", ProductCode.ToLowerInvariant());
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values>\n</values>\n");

            Assert.Equal(4, Run());
            // An installed product ends the run before msiexec is started.
            Assert.DoesNotContain("msiexec", Commands);
        }

        [Fact]
        public void MissingInstallerEndsWith21()
        {
            File.Delete(Path.Combine(App, "Installer", "BOM8.msi"));

            Assert.Equal(21, Run());
            // No command at all is recorded: the missing .msi is detected before anything runs.
            Assert.Equal("", Commands);
        }

        [Fact]
        public void MissingLicenceFileEndsWith11BeforeThatInstanceIsCreated()
        {
            // Only server01 loses its licence file.
            File.Delete(Path.Combine(App, "License", "server01"));

            Assert.Equal(11, Run());
            // msiexec still ran, so the licence is checked per instance after the install.
            Assert.Contains("msiexec /i ", Commands);
            Assert.DoesNotContain("-i:server01", Commands);
            // No MxSysConf start follows the failed instance.
            Assert.DoesNotContain("MxSysConf", Commands);
        }

        [Fact]
        public void FailingCustomHookEndsWith1()
        {
            // more output than a pipe holds, then a failure
            Write(@"custom\CreateInstanceBefore.bat", "seq 1 20000\nexit 3\n");

            // "seq 1 20000" prints about 108 KB, more than a 64 KiB pipe holds, before the script
            // exits with 3. The run ends with 1.
            Assert.Equal(1, Run());
            // The hook runs through "cmd /c" with its full path.
            Assert.Contains("cmd /c " + Path.Combine(App, "custom", "CreateInstanceBefore.bat"), Commands);
            Assert.Contains("msiexec /i ", Commands);
            // No instance is created after the hook fails.
            Assert.DoesNotContain("BomCmdInstance", Commands);
        }
    }
}

// Stand-in for the ReportETLConfigure library (the product's configuration and licence library, not in
// the tree): only the members ReportPrinter and Common call. BomETLConfigure reads its roots, report
// database and licence keys from a plain settings file, BomETLConfigure.conf beside the program
// (key=value lines; relative roots are taken from the file's folder). LicenseInfo refuses every key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ReportETLConfigure
{
    /// <summary>A licence key. This stand-in accepts none: no key is a report licence.</summary>
    public class LicenseInfo
    {
        public LicenseInfo(string key)
        {
            LicenseKey = key;
        }

        public string LicenseKey { get; }

        public bool IsReportLicense
        {
            get { return false; }
        }

        public bool IsEvaluationVersion()
        {
            return !IsReportLicense;
        }
    }
}

namespace ReportETLConfigure.ETL
{
    public class BomETLConfigure
    {
        private readonly string _path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BomETLConfigure.conf");
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>();

        public BomETLConfigure()
        {
            if (File.Exists(_path))
            {
                foreach (string line in File.ReadAllLines(_path))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && !line.TrimStart().StartsWith("#"))
                    {
                        _settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
            }
            BFDConfRoot = Root("BFDConfRoot");
            DesignerRoot = Root("DesignerRoot");
            WizardRoot = Root("WizardRoot");
            PrinterRoot = Root("PrinterRoot");
        }

        public string BFDConfRoot { get; }
        public string DesignerRoot { get; }
        public string WizardRoot { get; }
        public string PrinterRoot { get; }

        private string Root(string key)
        {
            string value;
            return _settings.TryGetValue(key, out value) ? Path.GetFullPath(Path.Combine(Path.GetDirectoryName(_path), value)) : null;
        }

        /// <summary>False without the settings file; a missing root throws KeyNotFoundException.</summary>
        public bool Load()
        {
            if (!File.Exists(_path))
            {
                return false;
            }
            foreach (string key in new[] { "BFDConfRoot", "DesignerRoot", "WizardRoot", "PrinterRoot" })
            {
                if (!_settings.ContainsKey(key))
                {
                    throw new KeyNotFoundException(key);
                }
            }
            return true;
        }

        /// <summary>The report database, when the settings name its server.</summary>
        public bool TryGetLoading(out Loading loading)
        {
            loading = null;
            string server;
            if (!_settings.TryGetValue("ReportServer", out server))
            {
                return false;
            }
            string value;
            loading = new Loading
            {
                Server = server,
                Name = _settings.TryGetValue("ReportDBName", out value) ? value : null,
                User = _settings.TryGetValue("ReportDBUser", out value) ? value : null,
                Pass = _settings.TryGetValue("ReportDBPass", out value) ? value : null,
                AuthWindows = _settings.TryGetValue("ReportAuthWindows", out value) && bool.Parse(value),
                DesignDataSource = _settings.TryGetValue("ReportDataSource", out value) ? value : null,
            };
            return true;
        }

        /// <summary>The keys listed under Licenses (comma separated).</summary>
        public List<LicenseInfo> GetLicenseList()
        {
            string keys;
            return (_settings.TryGetValue("Licenses", out keys) ? keys.Split(',') : new string[0])
                .Select(k => new LicenseInfo(k.Trim())).ToList();
        }

        public LicenseInfo GetActiveLicense()
        {
            return GetLicenseList().FirstOrDefault(l => l.IsReportLicense);
        }

        public bool ActivateLicenseKey(string key)
        {
            return new LicenseInfo(key).IsReportLicense;
        }
    }

    /// <summary>A database the settings name (plain user and password).</summary>
    public class Loading
    {
        internal string Server;
        internal string Name;
        internal string User;
        internal string Pass;
        internal bool AuthWindows;
        internal string DesignDataSource;
    }

    /// <summary>
    /// A database connection. User and Pass are the encoded forms of UserPlain and PassPlain (this
    /// stand-in encodes reversibly with Base64 where the product encrypts).
    /// </summary>
    public class DbConnectInfo
    {
        /// <summary>A connection to the named database, disabled.</summary>
        public DbConnectInfo(string name)
        {
            Name = name;
        }

        public DbConnectInfo(Loading loading)
        {
            IsEnable = !string.IsNullOrEmpty(loading.Server);
            Server = loading.Server;
            Name = loading.Name;
            UserPlain = loading.User;
            PassPlain = loading.Pass;
            AuthWindows = loading.AuthWindows;
            DesignDataSource = loading.DesignDataSource;
        }

        public bool IsEnable { get; set; }
        public bool AuthWindows { get; set; }
        public string Server { get; set; }
        public string Name { get; set; }
        public string UserPlain { get; set; }
        public string PassPlain { get; set; }
        public string DesignDataSource { get; set; }

        public string User
        {
            get { return Encode(UserPlain); }
            set { UserPlain = Decode(value); }
        }

        public string Pass
        {
            get { return Encode(PassPlain); }
            set { PassPlain = Decode(value); }
        }

        private static string Encode(string plain)
        {
            return plain == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(plain));
        }

        private static string Decode(string coded)
        {
            return coded == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(coded));
        }
    }
}

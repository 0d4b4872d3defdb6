// Stand-in for the FastReport report engine (not served): the report object only, with the members
// ReportPrinter and FRDesignCore call. Load reads the .frx layout XML (its data connections,
// parameters and pages); Prepare lays out the text of each page with the parameter values put in;
// Export hands the prepared pages to an export, which writes the named file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Export;

namespace FastReport
{
    /// <summary>A named object of a loaded layout.</summary>
    public class Base
    {
        public string Name { get; set; }
    }

    public class Report : Base, IDisposable
    {
        private readonly List<Base> _objects = new List<Base>();
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private List<XElement> _pages = new List<XElement>();

        /// <summary>The prepared pages, each a list of text lines.</summary>
        internal List<List<string>> PreparedPages { get; } = new List<List<string>>();

        /// <summary>Replaces the design; pages prepared before are kept.</summary>
        public void Load(string fileName)
        {
            XElement root = XDocument.Load(fileName).Root;
            if (root == null || root.Name.LocalName != "Report")
            {
                throw new FormatException("Not a report layout: " + fileName);
            }
            _objects.Clear();
            _parameters.Clear();
            foreach (XElement e in root.Descendants())
            {
                string name = (string)e.Attribute("Name");
                if (e.Name.LocalName == "Parameter")
                {
                    _parameters[name] = (string)e.Attribute("Value");
                }
                else if (e.Name.LocalName == "MsSqlDataConnection")
                {
                    _objects.Add(new MsSqlDataConnection { Name = name, ConnectionString = (string)e.Attribute("ConnectionString") });
                }
                else if (name != null)
                {
                    _objects.Add(new Base { Name = name });
                }
            }
            _pages = root.Elements("ReportPage").ToList();
        }

        public void SetParameterValue(string complexName, object value)
        {
            _parameters[complexName] = value;
        }

        public Base FindObject(string name)
        {
            return _objects.FirstOrDefault(o => o.Name == name);
        }

        public bool Prepare()
        {
            return Prepare(false);
        }

        /// <summary>Lays out every page of the design; with append the pages follow those already prepared.</summary>
        public bool Prepare(bool append)
        {
            if (!append)
            {
                PreparedPages.Clear();
            }
            foreach (XElement page in _pages)
            {
                PreparedPages.Add(page.Descendants()
                    .Select(e => (string)e.Attribute("Text"))
                    .Where(t => t != null)
                    .Select(t => Regex.Replace(t, @"\[([^\[\]]+)\]", m =>
                        _parameters.TryGetValue(m.Groups[1].Value, out object v) ? Convert.ToString(v) : m.Value))
                    .ToList());
            }
            return _pages.Count > 0;
        }

        public void Export(ExportBase export, string fileName)
        {
            export.Export(this, fileName);
        }

        public void Dispose()
        {
            _objects.Clear();
            PreparedPages.Clear();
        }
    }

    /// <summary>Report settings of the environment.</summary>
    public class ReportSettings
    {
        public bool ShowProgress { get; set; } = true;
    }

    /// <summary>The engine's settings shared by all reports.</summary>
    public class EnvironmentSettings : IDisposable
    {
        public ReportSettings ReportSettings { get; } = new ReportSettings();
        public Design.DesignerSettings DesignerSettings { get; } = new Design.DesignerSettings();

        /// <summary>Raised by the designer when it opens or saves a layout (no designer here).</summary>
        public event Design.OpenSaveDialogEventHandler CustomOpenDialog;
        public event Design.OpenSaveDialogEventHandler CustomSaveDialog;

        public void Dispose()
        {
            CustomOpenDialog = null;
            CustomSaveDialog = null;
        }
    }
}

namespace FastReport.Data
{
    public class MsSqlDataConnection : Base
    {
        public string ConnectionString { get; set; }
    }
}

namespace FastReport.Design
{
    public class DesignerSettings
    {
        public System.Drawing.Icon Icon { get; set; }
        public System.Drawing.Font DefaultFont { get; set; }
    }

    public delegate void OpenSaveDialogEventHandler(object sender, OpenSaveDialogEventArgs e);

    public class OpenSaveDialogEventArgs : EventArgs
    {
        public string FileName { get; set; }
        public bool Cancel { get; set; }
    }
}

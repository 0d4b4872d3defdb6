// Stand-in for System.DirectoryServices (ADSI: the WinNT and LDAP providers), which Mono cannot
// bind on this machine. It holds only the members TorvaTra.RALTALIX calls. The directory is the XML
// file named by the environment variable DIRECTORY_DATA_FILE: nested <Entry> elements, each with a
// path (its ADsPath), an optional bind (another path that binds to it, e.g. "WinNT://HOST,computer"),
// a class (schema class name) and a name (else the path's last part); <Property name=".."> children
// hold values (type="binary": base64 bytes), <Member> children the paths of a group's members.
// A path that is not in the file throws COMException when the entry is used, as an unreachable
// directory does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.DirectoryServices
{
    public class DirectoryEntry : IDisposable
    {
        public const string DataFileVariable = "DIRECTORY_DATA_FILE";

        private readonly string _bindPath;
        private XElement _element;

        public DirectoryEntry() { }

        public DirectoryEntry(string path) { _bindPath = path; }

        public DirectoryEntry(string path, string username, string password) : this(path) { }

        /// <summary>Wraps a member object that Invoke("Members") returned.</summary>
        public DirectoryEntry(object adsObject) { _element = (XElement)adsObject; }

        internal XElement Element
        {
            get
            {
                if (_element == null)
                {
                    _element = Find(_bindPath);
                    if (_element == null) throw new COMException("The directory object " + _bindPath + " was not found.");
                }
                return _element;
            }
        }

        public string Path => _element == null && _bindPath != null ? _bindPath : (string)Element.Attribute("path");

        public string Name => (string)Element.Attribute("name") ?? Path.Substring(Path.LastIndexOf('/') + 1);

        public string SchemaClassName => (string)Element.Attribute("class");

        public DirectoryEntry Parent => new DirectoryEntry(Element.Parent);

        public DirectoryEntries Children => new DirectoryEntries(Element);

        public PropertyCollection Properties => new PropertyCollection(Element);

        /// <summary>Only "Members": the member objects of a group.</summary>
        public object Invoke(string methodName, params object[] args)
        {
            if (methodName != "Members") throw new NotSupportedException(methodName);
            return Element.Elements("Member").Select(m => Find(m.Value)).Where(e => e != null).ToList();
        }

        public void Dispose() { }

        internal static XElement Find(string path)
        {
            string file = Environment.GetEnvironmentVariable(DataFileVariable);
            if (string.IsNullOrEmpty(file) || path == null) return null;
            return XDocument.Load(file).Descendants("Entry").FirstOrDefault(e =>
                string.Equals((string)e.Attribute("path"), path, StringComparison.OrdinalIgnoreCase) ||
                string.Equals((string)e.Attribute("bind"), path, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class DirectoryEntries : IEnumerable
    {
        private readonly XElement _parent;
        internal DirectoryEntries(XElement parent) { _parent = parent; }

        public IEnumerator GetEnumerator() => _parent.Elements("Entry").Select(e => new DirectoryEntry(e)).GetEnumerator();

        public DirectoryEntry Find(string name)
        {
            var found = _parent.Elements("Entry").Select(e => new DirectoryEntry(e))
                .FirstOrDefault(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
            if (found == null) throw new COMException("There is no such object on the server: " + name);
            return found;
        }
    }

    public class PropertyCollection
    {
        private readonly XElement _element;
        internal PropertyCollection(XElement element) { _element = element; }

        public PropertyValueCollection this[string propertyName] => new PropertyValueCollection(
            _element.Elements("Property").Where(p => string.Equals((string)p.Attribute("name"), propertyName, StringComparison.OrdinalIgnoreCase))
                .Select(p => (string)p.Attribute("type") == "binary" ? (object)Convert.FromBase64String(p.Value) : p.Value).ToArray());
    }

    public class PropertyValueCollection
    {
        private readonly object[] _values;
        internal PropertyValueCollection(object[] values) { _values = values; }

        /// <summary>null, the single value, or all values.</summary>
        public object Value => _values.Length == 0 ? null : _values.Length == 1 ? _values[0] : _values;
    }

    /// <summary>
    /// Searches the entries below the root with a filter of (attribute=value) terms, all of which
    /// must match: objectClass is the schema class, any other attribute a property value ("*" for
    /// any value).
    /// </summary>
    public class DirectorySearcher : IDisposable
    {
        private static readonly Regex Term = new Regex(@"\(([\w-]+)=([^()]*)\)");
        private readonly DirectoryEntry _root;

        public DirectorySearcher(DirectoryEntry searchRoot) { _root = searchRoot; }

        public string Filter { get; set; }

        public SearchResult FindOne() => FindAll().Cast<SearchResult>().FirstOrDefault();

        public SearchResultCollection FindAll()
        {
            var terms = Term.Matches(Filter ?? string.Empty).Cast<Match>()
                .Select(m => new { Name = m.Groups[1].Value, Value = Unescape(m.Groups[2].Value) }).ToList();
            return new SearchResultCollection(_root.Element.Descendants("Entry").Where(e => terms.All(t =>
                string.Equals(t.Name, "objectClass", StringComparison.OrdinalIgnoreCase)
                    ? string.Equals((string)e.Attribute("class"), t.Value, StringComparison.OrdinalIgnoreCase)
                    : e.Elements("Property").Any(p => string.Equals((string)p.Attribute("name"), t.Name, StringComparison.OrdinalIgnoreCase)
                        && (t.Value == "*" || string.Equals(p.Value, t.Value, StringComparison.OrdinalIgnoreCase)))))
                .Select(e => new SearchResult(e)).ToList());
        }

        private static string Unescape(string value) =>
            Regex.Replace(value, @"\\([0-9a-fA-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());

        public void Dispose() { }
    }

    public class SearchResult
    {
        private readonly XElement _element;
        internal SearchResult(XElement element) { _element = element; }
        public DirectoryEntry GetDirectoryEntry() => new DirectoryEntry(_element);
    }

    public class SearchResultCollection : IEnumerable, IDisposable
    {
        private readonly List<SearchResult> _results;
        internal SearchResultCollection(List<SearchResult> results) { _results = results; }
        public SearchResult this[int index] => _results[index];
        public IEnumerator GetEnumerator() => _results.GetEnumerator();
        public void Dispose() { }
    }
}

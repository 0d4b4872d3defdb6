// Stand-in for System.Management (WMI), which Mono does not implement. It holds only the members
// TorvaTra.RALTALIX calls. Instances come from the XML file named by the environment variable
// WMI_DATA_FILE: each child element of the root is one instance, its name the WMI class, its child
// elements the property values (a __PATH element gives the object path). A query
// "SELECT * FROM Class [WHERE Property = value]" returns the instances of that class whose
// property text equals the value (ignoring case; in a quoted value a backslash escapes the next
// character); the scope (namespace) is not checked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Management
{
    public class ManagementScope
    {
        public ManagementScope(string path) { }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string queryString) { QueryString = queryString; }
        public string QueryString { get; }
    }

    public class ManagementNamedValueCollection
    {
        /// <summary>The instance file answers without context values.</summary>
        public void Add(string name, object value) { }
    }

    public class EnumerationOptions
    {
        public ManagementNamedValueCollection Context { get; } = new ManagementNamedValueCollection();
    }

    public class ManagementPath
    {
        public ManagementPath(string path) { Path = path; }
        public string Path { get; }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value) { Name = name; Value = value; }
        public string Name { get; }
        public object Value { get; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly List<PropertyData> _items;
        internal PropertyDataCollection(List<PropertyData> items) { _items = items; }
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class ManagementBaseObject : IDisposable
    {
        private readonly XElement _element;
        internal ManagementBaseObject(XElement element) { _element = element; }

        /// <summary>The property's text, or null when the instance lacks it.</summary>
        public object this[string propertyName] =>
            _element.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, propertyName, StringComparison.OrdinalIgnoreCase))?.Value;

        /// <summary>Every property but the system ones (names starting "__").</summary>
        public PropertyDataCollection Properties => new PropertyDataCollection(
            _element.Elements().Where(e => !e.Name.LocalName.StartsWith("__"))
                .Select(e => new PropertyData(e.Name.LocalName, e.Value)).ToList());

        public void Dispose() { }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(XElement element) : base(element) { }

        public ManagementPath Path => this["__PATH"] == null ? null : new ManagementPath((string)this["__PATH"]);
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> _items;
        internal ManagementObjectCollection(List<ManagementBaseObject> items) { _items = items; }
        public int Count => _items.Count;
        public List<ManagementBaseObject>.Enumerator GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        /// <summary>Names the instance file.</summary>
        public const string DataFileVariable = "WMI_DATA_FILE";

        private static readonly Regex Wql = new Regex(
            @"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(\w+)\s*=\s*(.+?))?\s*$", RegexOptions.IgnoreCase);

        private readonly string _query;

        public ManagementObjectSearcher(string queryString) : this((string)null, queryString) { }
        public ManagementObjectSearcher(string scope, string queryString) { _query = queryString; }
        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query) : this((string)null, query.QueryString) { }

        public EnumerationOptions Options { get; } = new EnumerationOptions();

        public ManagementObjectCollection Get()
        {
            Match m = Wql.Match(_query);
            if (!m.Success) throw new ManagementException("Invalid query: " + _query);
            string className = m.Groups[1].Value;
            string property = m.Groups[2].Success ? m.Groups[2].Value : null;
            string value = m.Groups[3].Success ? Unquote(m.Groups[3].Value) : null;

            var items = new List<ManagementBaseObject>();
            string file = Environment.GetEnvironmentVariable(DataFileVariable);
            if (!string.IsNullOrEmpty(file))
            {
                foreach (XElement e in XDocument.Load(file).Root.Elements())
                {
                    if (!string.Equals(e.Name.LocalName, className, StringComparison.OrdinalIgnoreCase)) continue;
                    var mo = new ManagementObject(e);
                    if (property != null && !string.Equals(mo[property] as string, value, StringComparison.OrdinalIgnoreCase)) continue;
                    items.Add(mo);
                }
            }
            return new ManagementObjectCollection(items);
        }

        private static string Unquote(string literal)
        {
            if (literal.Length >= 2 && (literal[0] == '\'' || literal[0] == '"') && literal[literal.Length - 1] == literal[0])
            {
                return Regex.Replace(literal.Substring(1, literal.Length - 2), @"\\(.)", "$1");
            }
            return literal;
        }

        public void Dispose() { }
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }
}

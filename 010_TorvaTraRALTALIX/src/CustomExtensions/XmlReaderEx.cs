/*
 * Wraps an existing XmlReader and forwards every member to it, except that NamespaceURI can be
 * made to report an empty string. With IgnoreNamespace left false, as the constructor sets it, the
 * wrapper reads exactly like the wrapped reader. Setting it true lets code that matches names by
 * namespace treat every node as unqualified. The wrapper holds no position of its own, so reading
 * through it advances the inner reader.
 */
using System.Xml;

namespace TorvaTra.RALTALIX.CustomExtensions
{
    /// <summary>
    /// 封裝 System.Xml.XmlReader 類別，可忽略 NamespaceUri。
    /// </summary>
    public class XmlReaderEx : XmlReader
    {
        /// <summary>
        /// The wrapped reader holds all state and position, and it is stored as given with no null
        /// check.
        /// </summary>
        private XmlReader reader;

        public bool IgnoreNamespace { get; set; }

        public XmlReaderEx(XmlReader baseReader)
        {
            reader = baseReader;
            IgnoreNamespace = false;
        }

        #region 成員。

        public override XmlNodeType NodeType
        {
            get { return reader.NodeType; }
        }

        public override string LocalName
        {
            get { return reader.LocalName; }
        }

        public override string NamespaceURI
        {
            get
            {
                // Only the namespace URI is blanked; Prefix, LocalName, GetAttribute(name,
                // namespaceURI) and LookupNamespace still pass the inner reader's values through.
                // E.g. for <x:a xmlns:x="urn:t"> NamespaceURI gives an empty string while Prefix
                // stays x.
                if (!IgnoreNamespace)
                    return reader.NamespaceURI;
                else
                    return string.Empty;
            }
        }

        public override string Prefix
        {
            get { return reader.Prefix; }
        }

        public override string Value
        {
            get { return reader.Value; }
        }

        public override int Depth
        {
            get { return reader.Depth; }
        }

        public override string BaseURI
        {
            get { return reader.BaseURI; }
        }

        public override bool IsEmptyElement
        {
            get { return reader.IsEmptyElement; }
        }

        public override int AttributeCount
        {
            get { return reader.AttributeCount; }
        }

        public override bool EOF
        {
            get { return reader.EOF; }
        }

        public override ReadState ReadState
        {
            get { return reader.ReadState; }
        }

        public override XmlNameTable NameTable
        {
            // Sharing the inner name table keeps atomized names comparable with those the inner
            // reader produced.
            get { return reader.NameTable; }
        }


        public override string GetAttribute(string name)
        {
            return reader.GetAttribute(name);
        }

        public override string GetAttribute(string name, string namespaceURI)
        {
            return reader.GetAttribute(name, namespaceURI);
        }

        public override string GetAttribute(int i)
        {
            return reader.GetAttribute(i);
        }

        public override bool MoveToAttribute(string name)
        {
            return reader.MoveToAttribute(name);
        }

        public override bool MoveToAttribute(string name, string ns)
        {
            return reader.MoveToAttribute(name, ns);
        }

        public override bool MoveToFirstAttribute()
        {
            return reader.MoveToFirstAttribute();
        }

        public override bool MoveToNextAttribute()
        {
            return reader.MoveToNextAttribute();
        }

        public override bool MoveToElement()
        {
            return reader.MoveToElement();
        }

        public override bool ReadAttributeValue()
        {
            return reader.ReadAttributeValue();
        }

        /// <summary>
        /// Advances the shared inner reader, so reading the inner reader directly elsewhere also
        /// moves this wrapper.
        /// </summary>
        public override bool Read()
        {
            return reader.Read();
        }

        public override string LookupNamespace(string prefix)
        {
            return reader.LookupNamespace(prefix);
        }

        public override void ResolveEntity()
        {
            reader.ResolveEntity();
        }

        #endregion 成員。
    }
}

/*
 * Holds string key-value data and builds an XML fragment from chosen entries. AddXmlRoot names the
 * root element. The AddXmlChild methods look up a key, with an optional default, and append an
 * element holding that value; on first use they create a root named Temp if none was named.
 * GetXmlString and GetXmlNode return the whole named root or, for a Temp root, only its children.
 * The XML document and root name are marked NonSerialized, so only the entries are serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.XPath;

namespace TorvaTra.RALTALIX.CustomExtensions
{
    [Serializable]
    public class RegDataDictionary : Dictionary<string, string>
    {
        [NonSerialized]
        private XmlDocument _xml;

        [NonSerialized]
        private string _root;

        public RegDataDictionary() : base()
        { }

        public RegDataDictionary(int capacity) : base(capacity)
        { }

        public RegDataDictionary(IDictionary<string, string> dic) : base(dic)
        { }

        public string GetValue(string key)
        {
            return this.GetValueOrDefault(key);
        }

        /// <summary>
        /// 取得值，如指定之 Key 不存在或數值為空值，返回傳入之預設值。
        /// </summary>
        public string GetValue(string key, string defaultValue)
        {
            return this.GetValueOrDefault(key, defaultValue);
        }

        // only call when create xml.
        public void AddXmlRoot(string name)
        {
            // Renaming runs only when a root name was set before; CreateXml does nothing once a
            // document exists, so a root already created as Temp keeps that name.
            if (!string.IsNullOrEmpty(_root))
                UpdateRootName(name);

            _root = name;
            CreateXml();
        }

        public void AddXmlChild(string elemNameAndKey, string defaultValue)
        {
            AddXmlChildValue(elemNameAndKey, GetValue(elemNameAndKey, defaultValue));
        }

        public void AddXmlChild(string elemNameAndKey)
        {
            AddXmlChildValue(elemNameAndKey, GetValue(elemNameAndKey));
        }

        public void AddXmlChildUseAlias(string elemName, string key, string defaultValue)
        {
            AddXmlChildValue(elemName, GetValue(key, defaultValue));
        }

        public void AddXmlChildUseAlias(string elemName, string key)
        {
            AddXmlChildValue(elemName, GetValue(key));
        }

        public void AddXmlChildValue(string elemName, string value)
        {
            // With no earlier AddXmlRoot call, a placeholder document is created first.
            if (_xml == null)
                CreateXml();

            var elem = _xml.CreateElement(elemName);
            elem.InnerText = value;
            AddXmlChildElem(elem);
        }

        public void AddXmlChildNodeList(XmlNodeList childs)
        {
            if (childs == null)
                return;

            if (_xml == null)
                CreateXml();

            foreach (XmlNode node in childs)
            {
                // Each node is deep-cloned before appending, which leaves the source nodes where
                // they are while the list is walked.
                _xml.DocumentElement.AppendChild(node.CloneNode(true));
            }
        }

        public void AddXmlChildElem(IXPathNavigable child)
        {
            if (child == null)
                return;

            if (_xml == null)
                CreateXml();

            // The navigator appends a new child built from the given node as the last child of the
            // root element.
            XPathNavigator nav = _xml.DocumentElement.CreateNavigator();
            nav.AppendChild(child.CreateNavigator());
        }

        public string GetXmlString()
        {
            if (_xml == null)
                return null;

            // Without a named root the Temp wrapper is left out: after AddXmlChildValue("A","1")
            // alone the result is <A>1</A>, while calling AddXmlRoot("R") first gives
            // <R><A>1</A></R>.
            if (string.IsNullOrEmpty(_root))
                return _xml.DocumentElement.InnerXml;
            else
                return _xml.DocumentElement.OuterXml;
        }

        public XmlNodeList GetXmlNode()
        {
            if (_xml == null)
                return null;

            if (string.IsNullOrEmpty(_root))
                return _xml.DocumentElement.ChildNodes;
            else
                return _xml.ChildNodes;
        }

        /// <summary>
        /// Restores only the dictionary entries; the XML fields stay null, so the next XML call
        /// builds a fresh Temp root.
        /// </summary>
        protected RegDataDictionary(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        { }

        private void CreateXml()
        {
            // An existing document is kept, so the root name is fixed by whichever call creates
            // the document first.
            if (_xml != null)
                return;

            string name = _root;

            if (string.IsNullOrEmpty(name))
                name = "Temp";

            _xml = new XmlDocument();
            XmlElement root = _xml.CreateElement(name);
            _xml.AppendChild(root);
        }

        private void UpdateRootName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return;

            if (_xml == null)
                return;

            if (_xml.DocumentElement == null)
            {
                _xml.AppendChild(_xml.CreateElement(name));
                return;
            }

            XmlElement oldRoot = _xml.DocumentElement;
            XmlElement newRoot = _xml.CreateElement(name);

            // Children are cloned into the new element, and then the old root is swapped out in
            // place.
            foreach (XmlNode node in oldRoot.ChildNodes)
            {
                newRoot.AppendChild(node.CloneNode(true));
            }

            oldRoot.ParentNode.ReplaceChild(newRoot, oldRoot);
        }
    }
}

/*
 * Drives the Task Scheduler through the late-bound COM object Schedule.Service and turns a task
 * definition into an XML shape with extra helper elements. Connect must be called before
 * GetTaskXml, which walks the COM chain GetFolder, GetTask, Definition, XmlText and returns null
 * if any step yields null. GetCustomTaskXml reloads that XML without namespaces or comments and
 * then rewrites it in place. Unknown trigger elements become CustomTrigger, event triggers gain
 * QueryType and, when they are simple enough, basic source fields, triggers are numbered per type,
 * and actions are numbered in sequence. Dispose releases the COM object.
 */
using TorvaTra.RALTALIX.CustomExtensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    /// <summary>
    /// <para>Represents the Schedule service.</para>
    /// </summary>
    public class ScheduleService : IDisposable
    {
        /// <summary>
        /// The known trigger names in lower case, formatted with en-US culture.
        /// ConvertCustomTriggerElementName compares each element name, lowered the same way,
        /// against this list, so the check ignores letter case.
        /// </summary>
        private static List<string> triggerTypes = new List<string>(
            new List<string>() {
                "TimeTrigger", "CalendarTrigger", "LogonTrigger", "BootTrigger", "IdleTrigger",
                "EventTrigger", "RegistrationTrigger", "SessionStateChangeTrigger" }
            .Select(o => o.ToLower(new CultureInfo("en-US"))));
        private Type comType;
        private object comObj;
        private bool disposed;

        /// <summary>
        /// <para>Creates a new instance of the ScheduleService using a Schedule.Service COM object.</para>
        /// </summary>
        public ScheduleService()
        {
            // The ProgID must be registered on this machine for an instance to be created.
            comType = Type.GetTypeFromProgID("Schedule.Service");
            comObj = Activator.CreateInstance(comType);
        }

        /// <summary>
        /// <para>Destructor for the ScheduleService.</para>
        /// </summary>
        ~ScheduleService()
        {
            Dispose(false);
        }

        /// <summary>
        /// <para>Connects to the local task service.</para>
        /// </summary>
        public void Connect()
        {
            Connect("localhost");
        }

        /// <summary>
        /// <para>Connects to a remote task service.</para>
        /// </summary>
        /// <param name="computer">The name of the remote computer.</param>
        public void Connect(string computer)
        {
            // Passes only the computer name, so the connection uses the current user's
            // credentials. Every later GetFolder call depends on this connection.
            comType.InvokeMember("Connect", BindingFlags.InvokeMethod, null, comObj, new object[] { computer }, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Get the scheduled task definition as xml, that has custom information.
        /// </summary>
        /// <param name="path">The folder's path.</param>
        /// <param name="name">The task's name.</param>
        /// <returns></returns>
        public IXPathNavigable GetCustomTaskXml(string path, string name)
        {
            // Only XmlException is caught. It is rethrown with the task name appended to its
            // message, and any other exception propagates as is.
            try
            {
                // 
                // get task definition.
                // 
                string xml = this.GetTaskXml(path, name);
                XmlDocument baseDoc = new XmlDocument();
                XmlDocument destDoc = new XmlDocument();
                baseDoc.LoadXml(xml);

                // Remove default namespace, or element without namespace.
                using (MemoryStream ms = new MemoryStream())
                {
                    // The document is written to memory and the stream is rewound to position 0 so
                    // the reader starts at the beginning.
                    baseDoc.Save(ms);
                    ms.Flush();
                    ms.Position = 0;

                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.IgnoreComments = true;
                    XmlReader xmlReader = XmlReader.Create(ms, settings);
                    // Dropping namespaces is what lets the later XPath queries "/Task/Triggers"
                    // and "/Task/Actions" match without a namespace manager.
                    using (var reader = new XmlReaderEx(xmlReader))
                    {
                        reader.IgnoreNamespace = true;
                        destDoc.Load(reader);
                    }
                }

                // *----------------------------------------*
                // repair Triggers difference between gui and ps.
                // *----------------------------------------*

                // if not custom pattern - import EventTrigger subscription
                XmlNode triggers = destDoc.SelectSingleNode("/Task/Triggers");
                if (triggers != null)
                {
                    // The order matters. Custom elements are renamed first so ImportTriggerOrder
                    // numbers them under CustomTrigger. Event trigger fields are added before the
                    // Order element, so Order ends up as the last child.
                    ConvertCustomTriggerElementName(triggers);
                    ImportEventTriggerSubscriptionXml(triggers);
                    ImportTriggerOrder(triggers);
                }
                // *----------------------------------------*
                // repair Action difference between gui and ps.
                // *----------------------------------------*

                XmlNode actions = destDoc.SelectSingleNode("/Task/Actions");
                if (actions != null)
                {
                    // Actions get one running number across all action types, not a separate
                    // number per type.
                    ImportActionOrder(actions);
                }
                return destDoc;
            }
            catch (XmlException ex)
            {
                throw new XmlException(ex.Message + " ( Task Name : " + name + " )");
            }
        }

        /// <summary>
        /// <para>Gets a schedule task in the specified path.</para>
        /// </summary>
        /// <param name="path">The path to the scheduled task folder.</param>
        /// <param name="name">The scheduled task name.</param>
        /// <returns></returns>
        public string GetTaskXml(string path, string name)
        {
            // Example: null or "" becomes "\", "\Sub\" becomes "\Sub", and "\" itself stays
            // unchanged.
            if (String.IsNullOrEmpty(path)) { path = "\\"; }
            if (path != "\\")
            {
                path = path.TrimEnd('\\');
            }
            // Get the folder
            object folder = comType.InvokeMember("GetFolder", BindingFlags.InvokeMethod, null, comObj, new object[] { path }, CultureInfo.CurrentCulture);

            // Each COM step returns null to the caller instead of throwing when the object it
            // asked for is null.
            if (folder == null)
            {
                return null;
            }
            // Get the task
            object task = comType.InvokeMember("GetTask", BindingFlags.InvokeMethod, null, folder, new object[] { name }, CultureInfo.CurrentCulture);

            if (task == null)
            {
                return null;
            }
            // Get the definition
            object definition = comType.InvokeMember("Definition", BindingFlags.GetProperty, null, task, null, CultureInfo.CurrentCulture);

            if (definition == null)
            {
                return null;
            }
            // Get the task XML
            return (string)comType.InvokeMember("XmlText", BindingFlags.GetProperty, null, definition, null, CultureInfo.CurrentCulture);
        }

        #region Protected
        /// <summary>
        /// <para>Converts custom trigger element name to suit powershell task definition.</para>
        /// </summary>
        /// <param name="triggers"></param>
        private static void ConvertCustomTriggerElementName(XmlNode triggers)
        {
            // Matching nodes are collected first and replaced afterwards, because replacing
            // children while iterating the live ChildNodes list would change the list during the
            // loop.
            List<XmlNode> destNodes = new List<XmlNode>();
            foreach (XmlNode o in triggers.ChildNodes)
            {
                if (!triggerTypes.Contains(o.Name.ToLower(new CultureInfo("en-US"))))
                {
                    destNodes.Add(o);
                }
            }
            foreach (XmlNode dest in destNodes)
            {
                // Example: <FooTrigger Id="x"><A/></FooTrigger> becomes
                // <CustomTrigger><CustomTrigger_Name>FooTrigger</CustomTrigger_Name><CustomTrigger_Attribute_Id>x</CustomTrigger_Attribute_Id><A/></CustomTrigger>.
                XmlElement replace = dest.OwnerDocument.CreateElement("CustomTrigger");
                XmlElement name = replace.OwnerDocument.CreateElement("CustomTrigger_Name");
                name.InnerText = dest.Name;
                replace.AppendChild(name);

                foreach (XmlAttribute attribute in dest.Attributes)
                {
                    string altName = "CustomTrigger_Attribute_" + attribute.Name;
                    string value = attribute.Value;
                    XmlElement attr = replace.OwnerDocument.CreateElement(altName);
                    attr.InnerText = value; 
                    replace.AppendChild(attr);
                }
                foreach (XmlNode child in dest.ChildNodes)
                {
                    replace.AppendChild(child.CloneNode(true));
                }
                triggers.ReplaceChild(replace, dest);
            }
        }

        /// <summary>
        /// <para>Imports the subscription from an event trigger definition.</para>
        /// </summary>
        /// <param name="root"></param>
        private static void ImportEventTriggerSubscriptionXml(XmlNode root)
        {
            // The relative path selects only direct EventTrigger children of Triggers.
            XmlNodeList eventTriggers = root.SelectNodes("EventTrigger");
            if (eventTriggers == null || eventTriggers.Count == 0)
            {
                return;
            }

            foreach (XmlNode node in eventTriggers)
            {
                XmlNode subscription = node.SelectSingleNode("Subscription");

                if (subscription != null)
                {
                    ImportEventLogBasicSettingXml(node, subscription.InnerText);
                }
            }
        }

        /// <summary>
        /// <para>Imports event log basic setting from an event trigger definition.</para>
        /// </summary>
        /// <param name="node"></param>
        /// <param name="subscription"></param>
        private static void ImportEventLogBasicSettingXml(XmlNode node, string subscription)
        {
            XmlDocument xml = new XmlDocument();
            // The Subscription text is itself an XML QueryList document, so it is parsed
            // separately.
            xml.LoadXml(subscription);

            // QueryType starts as "custom". Every early return below leaves it that way, and only
            // a fully recognised query reaches the point where it becomes "basic".
            XmlElement queryType = node.OwnerDocument.CreateElement("QueryType");
            queryType.InnerText = "custom";
            node.AppendChild(queryType);

            string path = null, name = null, id = null;
            XmlNodeList queries = xml.SelectNodes("/QueryList/Query");

            // The basic form requires exactly one Query, holding exactly one Select, which carries
            // a Path attribute.
            if (queries == null || queries.Count != 1)
            {
                return;
            }
            XmlNode query = queries.Item(0);
            XmlNodeList selects = query.SelectNodes("Select");
            
            if (selects == null || selects.Count != 1)
            {
                return;
            }
            XmlNode select = selects.Item(0);
            XmlAttribute attribute = select.Attributes["Path"];

            if (attribute == null)
            {
                return;
            }
            path = attribute.Value;

            // custom
            string systemString = select.InnerText.Trim();

            // If the trigger was set to a basic trigger on a previous version of windows,
            // there will be no query info in the xml.
            if (systemString != "*")
            {
                // Example: "*[System[Provider[@Name='Src'] and EventID=100]]". This outer match
                // captures "System[Provider[@Name='Src'] and EventID=100]". The next match
                // captures "Provider[@Name='Src'] and EventID=100", which splits into the two
                // conditions that set name to "Src" and id to "100".
                MatchCollection queryPathMatches = Regex.Matches(systemString, @"^\*\[(.+)\]$", RegexOptions.IgnoreCase);

                if (queryPathMatches == null || queryPathMatches.Count != 1)
                {
                    return;
                }
                string queryPath = queryPathMatches[0].Groups[1].Value;
                MatchCollection systemQueryMatches = Regex.Matches(queryPath, @"System\[(.+)\]", RegexOptions.IgnoreCase);

                if (systemQueryMatches == null || systemQueryMatches.Count != 1)
                {
                    return;
                }
                string systemQuery = systemQueryMatches[0].Groups[1].Value;
                string[] conditions = systemQuery.Trim().Split(new string[] { " and " }, StringSplitOptions.None);
                // More than two conditions, any " or ", a second provider or a second event ID, or
                // a condition matching neither pattern all keep the trigger as custom.
                if (conditions.Length > 2)
                {
                    return;
                }

                foreach (string condition in conditions)
                {
                    string[] dataQueries = condition.Trim().Split(new string[] { " or " }, StringSplitOptions.None);
                    if (dataQueries.Length > 1)
                    {
                        return;
                    }

                    string dataQuery = dataQueries[0].Trim();
                    MatchCollection sourceMatches = Regex.Matches(dataQuery, @"Provider\[@Name='(.+)?'", RegexOptions.IgnoreCase);

                    if (sourceMatches != null && sourceMatches.Count == 1)
                    {
                        if (!String.IsNullOrEmpty(name))
                        {
                            return;
                        }
                        name = sourceMatches[0].Groups[1].Value;
                        continue;
                    }

                    MatchCollection idMatches = Regex.Matches(dataQuery, @"EventID=([0-9]+)");

                    if (idMatches != null && idMatches.Count == 1)
                    {
                        if (!String.IsNullOrEmpty(id))
                        {
                            return;
                        }
                        id = idMatches[0].Groups[1].Value;
                        int outId;

                        // The digits must fit in an Int32. A longer run of digits fails the parse
                        // and keeps the trigger as custom.
                        if (!Int32.TryParse(id, out outId))
                        {
                            return;
                        }
                        continue;
                    }
                    return;

                }
            }
            // A Select of "*" skips the parsing, so name and id stay null. In that case only
            // BasicEventLog receives a value from the query.
            node.SelectSingleNode("QueryType").InnerText = "basic";
            XmlElement eventLog = node.OwnerDocument.CreateElement("BasicEventLog");
            eventLog.InnerText = path;
            node.AppendChild(eventLog);
            XmlElement source = node.OwnerDocument.CreateElement("BasicSource");
            source.InnerText = name;
            node.AppendChild(source);
            XmlElement eventId = node.OwnerDocument.CreateElement("BasicEventId");
            eventId.InnerText = id;
            node.AppendChild(eventId);
            return;
        }

        /// <summary>
        /// <para>Imports orders in the specified trigger definition.</para>
        /// </summary>
        /// <param name="triggers"></param>
        private static void ImportTriggerOrder(XmlNode triggers)
        {
            XmlNodeList children = triggers.ChildNodes;
            if (children == null || children.Count == 0)
            {
                return;
            }

            List<XmlNode> nodes = new List<XmlNode>();
            foreach (XmlNode node in children)
            {
                nodes.Add(node);
            }

            // Numbering restarts for each element name. Example: TimeTrigger, BootTrigger,
            // TimeTrigger receive Order 1, 1 and 2.
            foreach (string name in nodes.Select(o => o.LocalName).Distinct())
            {
                int id = 0;
                foreach (XmlNode dest in nodes.Where(o => o.LocalName == name))
                {
                    id++;
                    XmlElement order = dest.OwnerDocument.CreateElement("Order");
                    order.InnerText = id.ToString();
                    dest.AppendChild(order);
                }
            }
        }

        /// <summary>
        /// <para>Imports orders in the specified actions definition.</para>
        /// </summary>
        /// <param name="actions"></param>
        private static void ImportActionOrder(XmlNode actions)
        {
            XmlNodeList children = actions.ChildNodes;
            if (children == null || children.Count == 0)
            {
                return;
            }
            // Example: two Exec actions followed by a SendEmail action receive Order 1, 2 and 3.
            int id = 0;
            foreach (XmlNode dest in children)
            {
                id++;
                XmlElement order = dest.OwnerDocument.CreateElement("Order");
                order.InnerText = id.ToString();
                dest.AppendChild(order);
            }
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// <para>Releases all resources used by this class.</para>
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// <para>Releases the unmanaged resources used by this class and optionally releases the managed resources.</para>
        /// </summary>
        /// <param name="disposing">Set to <see langword="true" /> to release both managed and unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // File Handle is not used.
            // check if memory has been free'ed already or not
            if (disposed)
            {
                return;
            }
            // release the COM object
            if (this.comObj != null)
            {
                // The COM object is released on both the Dispose and the finalizer paths. The
                // disposed flag prevents a second release.
                Marshal.ReleaseComObject(this.comObj);
            }
            disposed = true;
        }
        #endregion
    }
}

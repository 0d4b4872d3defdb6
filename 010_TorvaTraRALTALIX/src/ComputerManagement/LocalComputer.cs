/*
 * Reads this computer's local groups through the ADSI WinNT provider and builds two lookup tables:
 * one from group SID to member names, and one from member SID to the names of the groups that
 * member belongs to. Each property walks the machine's children again on every get and skips any
 * entry whose schema class is not Group. It then asks each group for its members through
 * GetMembers, either as display names or as string SIDs. Both dictionaries compare keys
 * case-insensitively, so SID strings that differ only in letter case count as the same key.
 */
using TorvaTra.RALTALIX.ActiveDirectory;
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    public static class LocalComputer
    {
        /// <summary>
        /// <para>Gets the group member from this computer.</para>
        /// </summary>
        public static Dictionary<string, string[]> GroupMembers
        {
            get
            {
                Dictionary<string, string[]> dict = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                using (DirectoryEntry Root = new DirectoryEntry(RootPath))
                {
                    foreach (DirectoryEntry child in Root.Children)
                    {
                        using (child)
                        {
                            if (!"Group".Equals(child.SchemaClassName, StringComparison.OrdinalIgnoreCase)) { continue; }
                                // The key is the group's binary objectSid turned into SID string
                                // form. Dictionary.Add throws if two groups produce the same key.
                                string sid = SidCommon.ToStringSidBytes((byte[])child.Properties["objectSid"]?.Value);
                            dict.Add(sid, GetMembersName(child));
                        }
                    }
                }
                return dict;
            }
        }

        /// <summary>
        /// <para>Gets the group name that is the user belong from this computer.</para>
        /// </summary>
        public static Dictionary<string, string[]> UserMemberOf
        {
            get
            {
                Dictionary<string, string[]> dict = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

                using (DirectoryEntry Root = new DirectoryEntry(RootPath))
                {
                    foreach (DirectoryEntry child in Root.Children)
                    {
                        using (child)
                        {
                            if (!"Group".Equals(child.SchemaClassName, StringComparison.OrdinalIgnoreCase)) { continue; }

                            string groupName = child.Name;

                            var sids = GetMembersSID(child);
                            // Builds the inverse mapping. A member SID seen in group A and then in
                            // group B ends up as ["A", "B"], in the order the groups are
                            // enumerated.
                            foreach (var sid in sids)
                            {
                                if (dict.ContainsKey(sid))
                                {
                                    var values = dict[sid];
                                    // Grows the array by one slot and writes the group name into
                                    // the new last slot. The array is then stored back, because
                                    // Array.Resize replaces the reference.
                                    Array.Resize(ref values, values.Length + 1);
                                    values[values.Length - 1] = groupName;
                                    dict[sid] = values;
                                }
                                else
                                {
                                    dict.Add(sid, new string[] { groupName });
                                }
                            }
                        }
                    }
                }
                return dict;
            }

        }

        public static string[] GetMembersName(DirectoryEntry group)
        {
            if (group == null) { return new string[] { }; }

            return GetMembers(group, true);
        }

        public static string[] GetMembersSID(DirectoryEntry group)
        {
            if (group == null) { return new string[] { }; }

            return GetMembers(group, false);
        }

        /// <summary>
        /// With nameFormat true, each member is rendered by GetMemberNameFormat. With nameFormat
        /// false, each member becomes the string form of its objectSid. Results keep the order of
        /// the group's Members enumeration, and a group with no members yields an empty array.
        /// </summary>
        public static string[] GetMembers(DirectoryEntry group, bool nameFormat)
        {
            if (group == null) { return new string[] { }; }

            List<string> members = new List<string>();

            // Members is an ADSI method called late-bound. Each item it yields is wrapped in a
            // DirectoryEntry and disposed once it has been read.
            foreach (object obMembers in ((IEnumerable)group.Invoke("Members")))
            {
                using (DirectoryEntry member = new DirectoryEntry(obMembers))
                {
                    string name = null;
                    if (nameFormat)
                    {
                        name = GetMemberNameFormat(member);
                    }
                    else
                    {
                        name = SidCommon.ToStringSidBytes(
                               (byte[])member.Properties["objectSid"]?.Value);
                    }
                    members.Add(name);
                }
            }
            return members.ToArray();
        }

        private static string GetMemberNameFormat(DirectoryEntry member)
        {
            if (member == null) { return null; }

            string name = member.Parent.Path;
            string rootPath = name + "/";

            if (!name.EndsWith("/" + Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                rootPath = "WinNT://";
            }

            string result = member.Path.Remove(0, rootPath.Length).Trim();
            result = result.Replace('/', '\\');
            return result;

        }
        private static readonly string RootPath = String.Format("WinNT://{0},computer", Environment.MachineName);
    }
}

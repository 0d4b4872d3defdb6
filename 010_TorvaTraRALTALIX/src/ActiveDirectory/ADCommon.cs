/*
 * Answers domain questions from the DomainRole value that WMI reports for Win32_ComputerSystem,
 * and escapes text for LDAP search filters. IsDC and IsInDomain each run a new WMI query through
 * GetDomainRole, so every call costs one query, and the role is compared as text.
 */
using System.Management;
using System.Text;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    public static class ADCommon
    {
        /// <summary>
        /// Win32_ComputerSystem.DomainRole 4 or 5: a domain controller.
        /// </summary>
        public static bool IsDC()
        {
            string role = GetDomainRole();
            return role == "4" || role == "5";
        }

        /// <summary>
        /// Any domain role but 0 and 2 (standalone workstation / server).
        /// </summary>
        public static bool IsInDomain()
        {
            string role = GetDomainRole();
            // A null role, from no instance or no value, counts as not in a domain; roles 1, 3, 4
            // and 5 count as in one.
            return role != null && role != "0" && role != "2";
        }

        /// <summary>
        /// Escapes the characters with a meaning in an LDAP search filter (RFC 4515).
        /// </summary>
        public static string EscapeLdapFilterString(string value)
        {
            // Null stays null and an empty string gives an empty string.
            if (value == null) return null;

            var sb = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append(@"\5c"); break;
                    case '*': sb.Append(@"\2a"); break;
                    case '(': sb.Append(@"\28"); break;
                    case ')': sb.Append(@"\29"); break;
                    case '\0': sb.Append(@"\00"); break;
                    // Every other character is copied unchanged, so a(b* becomes a\28b\2a.
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        private static string GetDomainRole()
        {
            string role = null;
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem"))
            {
                foreach (ManagementObject mo in searcher.Get())
                {
                    // Each returned object is disposed; if several were returned, the last one's
                    // role is kept.
                    using (mo)
                    {
                        // A missing DomainRole value gives a null role.
                        role = mo["DomainRole"]?.ToString();
                    }
                }
            }
            return role;
        }
    }
}

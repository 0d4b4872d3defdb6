/*
 * Looks up Windows Firewall and IPsec configuration in the registry: AppContainer mappings by SID,
 * firewall and connection security rule values by name, and authentication set subkeys by ID.
 * AppContainer mappings come from the classes root first, then from the per-user "_Classes" hives
 * under HKEY_USERS. Firewall rules read the local FirewallPolicy store first and the policy store
 * only as a fallback. IPsec rules and auth sets have separate local and "Gpo" methods, so the
 * caller chooses the store. Auth set getters return full subkey paths that can be passed to other
 * HKLM reads.
 */
using Microsoft.Win32;
using TorvaTra.RALTALIX.CustomExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    public static class RegFirewall
    {
        /// <summary>
        /// Relative to HKEY_CLASSES_ROOT; the HKU variant below carries a {0} placeholder that is
        /// filled with a user hive name.
        /// </summary>
        private const string PathHKCRAppContainerMapping = @"Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Mappings";
        private const string PathHKUAppContainerMapping = @"{0}\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Mappings";

        private const string PathHKLMFirewallRules = @"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\FirewallRules";
        private const string PathHKLMFirewallRulesPolicy = @"SOFTWARE\Policies\Microsoft\WindowsFirewall\FirewallRules";
        private const string PathHKLMIPsecRules = @"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\ConSecRules";
        private const string PathHKLMIPsecRulesPolicy = @"SOFTWARE\Policies\Microsoft\WindowsFirewall\ConSecRules";

        private const string PathHKLMIPsecP1AuthSet = @"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\Phase1AuthenticationSets";
        private const string PathHKLMIPsecP2AuthSet = @"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\Phase2AuthenticationSets";

        private const string PathHKLMIPsecP1AuthSetPolicy = @"SOFTWARE\Policies\Microsoft\WindowsFirewall\Phase1AuthenticationSets";
        private const string PathHKLMIPsecP2AuthSetPolicy = @"SOFTWARE\Policies\Microsoft\WindowsFirewall\Phase2AuthenticationSets";

        /// <summary>
        /// Falls back to the per-user hives only when the classes-root lookup gives null or no
        /// values.
        /// </summary>
        public static Dictionary<string, string> GetAppContainerMappingData(string sid)
        {
            var mapData = GetClassRootAppContainerMapingData(sid);
            if (mapData == null || mapData.Count == 0)
            {
                mapData = GetUsersAppContainerMapingData(sid);
            }
            return mapData;
        }

        /// <summary>
        /// A null or empty SID returns an empty case-insensitive dictionary, and no registry key is
        /// opened.
        /// </summary>
        public static Dictionary<string, string> GetClassRootAppContainerMapingData(string sid)
        {
            var mapData = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(sid))
            {
                return mapData;
            }
            var key = PathHKCRAppContainerMapping + @"\" + sid;
            mapData = RegCommon.GetHKCRKeyValue(key);
            return mapData;
        }

        public static Dictionary<string, string> GetUsersAppContainerMapingData(string sid)
        {
            var mapData = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(sid))
            {
                return mapData;
            }
            // Enumerates every hive name currently loaded under HKEY_USERS.
            string[] subKeys = Registry.Users.GetSubKeyNames();
            foreach (string user in subKeys)
            {
                // Only hives whose names end in "_Classes" are searched, e.g. "<sid>_Classes"
                // expands the template to "<sid>_Classes\Local Settings\...\Mappings\<container
                // sid>".
                if (user.EndsWith("_Classes", StringComparison.OrdinalIgnoreCase))
                {
                    string temp = string.Format(PathHKUAppContainerMapping, user);
                    temp = temp + @"\" + sid;
                    mapData = RegCommon.GetHKUKeyValue(temp);

                    // Stops at the first hive with data. If none has data, the result is whatever
                    // the last matching hive returned, or the initial empty dictionary when no
                    // hive name matched.
                    if (mapData != null && mapData.Count > 0) break;
                }
            }

            return mapData;
        }

        /// <summary>
        /// Reads the value named name. The local store wins and the policy store is read only when
        /// the local value is null or empty, which is the reverse of the W32Time getters' order.
        /// </summary>
        public static string GetFirewallRuleData(string name)
        {
            var ruleData = RegCommon.GetHKLMKeyValue(PathHKLMFirewallRules, name);
            if (string.IsNullOrEmpty(ruleData))
            {
                ruleData = RegCommon.GetHKLMKeyValue(PathHKLMFirewallRulesPolicy, name);
            }
            return ruleData;
        }

        /// <summary>
        /// Local ConSecRules store only, with no policy fallback; GetIPSecRuleDataGpo reads the
        /// policy store.
        /// </summary>
        public static string GetIPSecRuleData(string name)
        {
            var ruleData = RegCommon.GetHKLMKeyValue(PathHKLMIPsecRules, name);
            return ruleData;
        }

        public static string GetIPSecRuleDataGpo(string name)
        {
            var ruleData = RegCommon.GetHKLMKeyValue(PathHKLMIPsecRulesPolicy, name);
            return ruleData;
        }

        /// <summary>
        /// The auth set ID becomes a subkey name under Phase1AuthenticationSets, and its child
        /// subkeys are listed.
        /// </summary>
        public static string[] GetIPsecRuleP1AuthSetSubKey(string authSetId)
        {
            string pathRoot = PathHKLMIPsecP1AuthSet + @"\" + authSetId;
            return GetIPsecRuleAuthSetSubKey(pathRoot);
        }

        public static string[] GetIPsecRuleP1AuthSetSubKeyGpo(string authSetId)
        {
            string pathRoot = PathHKLMIPsecP1AuthSetPolicy + @"\" + authSetId;
            return GetIPsecRuleAuthSetSubKey(pathRoot);
        }

        /// <summary>
        /// Unlike the SubKey methods, this reads a value named authSetId directly under the policy
        /// Phase1AuthenticationSets key.
        /// </summary>
        public static string GetIPsecRuleP1AuthSetDataGpo(string authSetId)
        {
            string data = RegCommon.GetHKLMKeyValue(PathHKLMIPsecP1AuthSetPolicy, authSetId);
            return data;
        }

        public static string[] GetIPsecRuleP2AuthSetSubKey(string authSetId)
        {
            string pathRoot = PathHKLMIPsecP2AuthSet + @"\" + authSetId;
            return GetIPsecRuleAuthSetSubKey(pathRoot);
        }

        public static string[] GetIPsecRuleP2AuthSetSubKeyGpo(string authSetId)
        {
            string pathRoot = PathHKLMIPsecP2AuthSetPolicy + @"\" + authSetId;
            return GetIPsecRuleAuthSetSubKey(pathRoot);
        }

        public static string GetIPsecRuleP2AuthSetDataGpo(string authSetId)
        {
            string data = RegCommon.GetHKLMKeyValue(PathHKLMIPsecP2AuthSetPolicy, authSetId);
            return data;
        }

        /// <summary>
        /// strKey must be relative to HKEY_LOCAL_MACHINE. Returns null when the key does not exist
        /// and an empty array when it has no subkeys. Otherwise it returns full paths: strKey
        /// "...\Phase1AuthenticationSets\A" with subkeys "0" and "1" gives "...\A\0" and "...\A\1".
        /// </summary>
        public static string[] GetIPsecRuleAuthSetSubKey(string strKey)
        {
            string[] authSetSubKeys = null;
            using (RegistryKey setsKey = Registry.LocalMachine.OpenSubKey(strKey))
            {
                if (setsKey != null)
                {
                    authSetSubKeys = new string[] { };
                    if (setsKey.SubKeyCount > 0)
                    {
                        authSetSubKeys = setsKey.GetSubKeyNames().Select(o => strKey + @"\" + o).ToArray();
                    }
                }
            }
            return authSetSubKeys;
        }
    }
}

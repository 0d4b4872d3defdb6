/*
 * Reads one connection security rule from the Group Policy or the local store, chosen by the type
 * text, and exposes its settings as strings and string lists. The rule data is a single
 * '|'-separated string. Named items are pulled from it, the IPv4 and IPv6 address and port lists
 * are merged, and SetProfile and SetInterfaceType turn the profile and interface lists into
 * "True"/"False" flags. The Auth1Set and Auth2Set ids found in the rule are then passed, with the
 * same type text, to AuthSetPhase1 and AuthSetPhase2.
 */
using TorvaTra.RALTALIX.RegistryAccess;
using System;
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.Firewall {

    /// <summary>
    /// 
    /// Windows Firewall With Advanced Security Preview 
    /// -> Connection Security Rules -> Authentication
    /// 
    /// </summary>
    public class IPsecRule {

        /// <summary>
        /// Raw Profile items; only the ProfileDomain, ProfilePrivate and ProfilePublic flags
        /// derived from them are exposed.
        /// </summary>
        private List<string> _profiles;
        private string _profileDomain;
        private string _profilePrivate;
        private string _profilePublic;
        private string _action;
        /// <summary>
        /// Per-family address lists; the constructor merges each _4/_6 pair into _ep1 or _ep2,
        /// which the properties expose.
        /// </summary>
        private List<string> _ep1_4;
        private List<string> _ep1_6;
        private List<string> _ep1;
        private List<string> _ep2_4;
        private List<string> _ep2_6;
        private List<string> _ep2;
        private string _protocol;
        private List<string> _ep1_port;
        private List<string> _ep1_port2;
        private List<string> _ep2_port;
        private List<string> _ep2_port2;
        private List<string> _ifType;
        private string _allInterface;
        private string _localAreaNetwork;
        private string _remoteAccess;
        private string _wireless;
        /// <summary>
        /// Auth set ids as read from the rule data; _regAuth1Set and _regAuth2Set hold the sets
        /// loaded from them and can be replaced through their setters.
        /// </summary>
        private string _auth1Set;
        private string _auth2Set;
        private AuthSetPhase1 _regAuth1Set;
        private AuthSetPhase2 _regAuth2Set;

        #region "property"

        public string ProfileDomain {
            get {
                return _profileDomain;
            }
        }

        public string ProfilePrivate {
            get {
                return _profilePrivate;
            }
        }

        public string ProfilePublic {
            get {
                return _profilePublic;
            }
        }

        public string Action {
            get {
                return _action;
            }
        }

        public List<string> EP1 {
            get {
                return _ep1;
            }
        }

        public List<string> EP2 {
            get {
                return _ep2;
            }
        }

        public string Protocol {
            get {
                return _protocol;
            }
        }

        public List<string> EP1Port {
            get {
                return _ep1_port;
            }
        }

        public List<string> EP2Port {
            get {
                return _ep2_port;
            }
        }

        public List<string> IFType {
            get {
                return _ifType;
            }
        }

        public string AllInterface {
            get {
                return _allInterface;
            }
        }

        public string LocalAreaNetwork {
            get {
                return _localAreaNetwork;
            }
        }

        public string RemoteAccess {
            get {
                return _remoteAccess;
            }
        }

        public string Wireless {
            get {
                return _wireless;
            }
        }

        public string Auth1SetInstanceID {
            get {
                return _auth1Set;
            }
        }

        public string Auth2SetInstanceID {
            get {
                return _auth2Set;
            }
        }
        public AuthSetPhase1 Auth1Set {
            get {
                return _regAuth1Set;
            }
            set {
                _regAuth1Set = value;
            }
        }

        public AuthSetPhase2 Auth2Set {
            get {
                return _regAuth2Set;
            }
            set {
                _regAuth2Set = value;
            }
        }

        #endregion

        /// <summary>
        /// Every path assigns both auth sets, so Auth1Set and Auth2Set are non-null after
        /// construction. On the early exits every other field stays null, and each auth set holds a
        /// single empty proposal.
        /// </summary>
        public IPsecRule(string ruleId, string strType) {

            if (string.IsNullOrEmpty(ruleId) || string.IsNullOrEmpty(strType)) {
                _regAuth1Set = new AuthSetPhase1(null, null);
                _regAuth2Set = new AuthSetPhase2(null, null);
                return;
            }

            FirewallConst.PolicyStoreSourceType ev;

            // Parsed case-insensitively; unknown text becomes None, so no registry read happens
            // and the early exit below is taken.
            if (!Enum.TryParse<FirewallConst.PolicyStoreSourceType>(strType, true, out ev)) {
                ev = FirewallConst.PolicyStoreSourceType.None;
            }

            string rtn = null;

            if (ev == FirewallConst.PolicyStoreSourceType.GroupPolicy) {
                rtn = RegFirewall.GetIPSecRuleDataGpo(ruleId);
            }
            else if (ev != FirewallConst.PolicyStoreSourceType.None) {
                rtn = RegFirewall.GetIPSecRuleData(ruleId);
            }

            // rtn is still null when the type is None or cannot be parsed; only empty auth sets are built.
            if (rtn == null) {
                _regAuth1Set = new AuthSetPhase1(null, null);
                _regAuth2Set = new AuthSetPhase2(null, null);
                return;
            }

            // Each call below looks up a named item among these pieces; single-valued items go to
            // strings and multi-valued items to lists.
            string[] wkArr = rtn.Split('|');

            _action = RegCommon.GetItemValue(wkArr, "Action");
            _ep1_4 = RegCommon.GetItemValueList(wkArr, "EP1_4");
            _ep1_6 = RegCommon.GetItemValueList(wkArr, "EP1_6");
            _ep2_4 = RegCommon.GetItemValueList(wkArr, "EP2_4");
            _ep2_6 = RegCommon.GetItemValueList(wkArr, "EP2_6");
            _protocol = RegCommon.GetItemValue(wkArr, "Protocol", "Any");
            _ep1_port = RegCommon.GetItemValueList(wkArr, "EP1Port");
            _ep1_port2 = RegCommon.GetItemValueList(wkArr, "EP1Port2_10");
            _ep2_port = RegCommon.GetItemValueList(wkArr, "EP2Port");
            _ep2_port2 = RegCommon.GetItemValueList(wkArr, "EP2Port2_10");
            _ifType = RegCommon.GetItemValueList(wkArr, "IFType");
            _auth1Set = RegCommon.GetItemValue(wkArr, "Auth1Set");
            _auth2Set = RegCommon.GetItemValue(wkArr, "Auth2Set");
            _profiles = RegCommon.GetItemValueList(wkArr, "Profile");

            // Each pair is merged by CollectCommon.CombineList with "Any" as the third argument.
            // _ep1_port and _ep2_port are overwritten with the merged port lists, so EP1Port and
            // EP2Port return the combined values.
            _ep1 = CollectCommon.CombineList(_ep1_4, _ep1_6, "Any");
            _ep2 = CollectCommon.CombineList(_ep2_4, _ep2_6, "Any");
            _ep1_port = CollectCommon.CombineList(_ep1_port, _ep1_port2, "Any");
            _ep2_port = CollectCommon.CombineList(_ep2_port, _ep2_port2, "Any");

            // Both helpers call Count and Exists on _profiles and _ifType, so they must run after
            // those lists are read and need them non-null.
            SetProfile();
            SetInterfaceType();

            // The same strType is passed on, so the auth sets are read from the same policy store
            // as the rule.
            _regAuth1Set = new AuthSetPhase1(_auth1Set, strType);
            _regAuth2Set = new AuthSetPhase2(_auth2Set, strType);
        }

        /// <summary>
        /// With no interface items the rule covers all interfaces: AllInterface is "True" and the
        /// three per-type flags stay null. Otherwise AllInterface is "False", and each flag is
        /// "True" only if its name appears, matched case-insensitively; e.g. [Lan, Wireless] gives
        /// LocalAreaNetwork and Wireless "True" and RemoteAccess "False".
        /// </summary>
        private void SetInterfaceType() {
            _allInterface = "True";

            if (_ifType.Count > 0) {
                _allInterface = "False";
                _localAreaNetwork = "False";
                _wireless = "False";
                _remoteAccess = "False";

                if (_ifType.Exists(o => "Lan".Equals(o, StringComparison.OrdinalIgnoreCase))) {
                    _localAreaNetwork = "True";
                }

                if (_ifType.Exists(o => "Wireless".Equals(o, StringComparison.OrdinalIgnoreCase))) {
                    _wireless = "True";
                }

                if (_ifType.Exists(o => "RemoteAccess".Equals(o, StringComparison.OrdinalIgnoreCase))) {
                    _remoteAccess = "True";
                }
            }
        }

        /// <summary>
        /// An empty profile list turns all three profiles on. Otherwise only the named ones become
        /// "True", e.g. [Domain, public] gives Domain and Public "True" and Private "False".
        /// Unknown names are ignored, so a list of only unknown names leaves all three "False".
        /// </summary>
        private void SetProfile() {
            _profileDomain = "False";
            _profilePrivate = "False";
            _profilePublic = "False";

            if (_profiles.Count == 0) {
                _profileDomain = "True";
                _profilePrivate = "True";
                _profilePublic = "True";
            }

            if (_profiles.Exists(o => "Domain".Equals(o, StringComparison.OrdinalIgnoreCase))) {
                _profileDomain = "True";
            }

            if (_profiles.Exists(o => "Private".Equals(o, StringComparison.OrdinalIgnoreCase))) {
                _profilePrivate = "True";
            }

            if (_profiles.Exists(o => "Public".Equals(o, StringComparison.OrdinalIgnoreCase))) {
                _profilePublic = "True";
            }
        }

    }

}

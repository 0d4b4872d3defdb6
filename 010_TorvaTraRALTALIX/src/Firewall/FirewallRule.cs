/*
 * Parses one firewall rule, given as a single '|'-separated string, into text and lists ready for
 * display. The constructor first pulls each keyed item out of the split array through RegCommon.
 * It then runs the Set* helpers, which read those raw fields and fill the derived ones: merged
 * port and address lists, "True"/"False" flags, and sentences describing the action, package and
 * service. The remote user, remote machine and local user auth strings are each passed to SDDL,
 * and their ACEs are split into allow and deny lists by AceType. The object is read-only after
 * construction, and an empty input leaves every field null.
 */
using Microsoft.Win32;
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.Network;
using TorvaTra.RALTALIX.RegistryAccess;
using TorvaTra.RALTALIX.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.Firewall
{
    public class FirewallRule
    {
        #region local properties

        /// <summary>
        /// Raw Action item, compared case-insensitively to "Block" and "ByPass" in
        /// SetCustomizeSecurity.
        /// </summary>
        private string _action;
        /// <summary>
        /// Sentence chosen by SetCustomizeSecurity from the Action and Security items.
        /// </summary>
        private string _displayAction;
        private string _app;
        /// <summary>
        /// "True" unless an App item with text is present, in which case it is "False"; _allCmpt
        /// follows the same pattern with ComptId.
        /// </summary>
        private string _allApp;

        /// <summary>
        /// _la4 and _la6 hold the raw items; _la is their merged result, built by SetScope.
        /// </summary>
        private List<string> _la;
        private List<string> _la4;
        private List<string> _la6;

        /// <summary>
        /// Remote addresses come from four items; SetScope merges RA4 with RA42 and RA6 with RA62,
        /// then merges both results into _ra.
        /// </summary>
        private List<string> _ra;
        private List<string> _ra4;
        private List<string> _ra6;
        private List<string> _ra42;
        private List<string> _ra62;

        private string _protocol;
        /// <summary>
        /// The LPort2_10, LPort2_20 and RPort2_10 items are folded into _lPort and _rPort only for
        /// TCP or UDP rules; otherwise they are read but not exposed.
        /// </summary>
        private List<string> _lPort;
        private List<string> _lPort2_10;
        private List<string> _lPort2_20;
        private List<string> _rPort;
        private List<string> _rPort2_10;
        private List<string> _icmp4;
        private List<string> _icmp6;
        /// <summary>
        /// Null unless the protocol is ICMP ("1") or ICMPv6 ("58"); see SetAllIcmp.
        /// </summary>
        private string _allIcmp;

        /// <summary>
        /// Each *Auth string is passed to SDDL in the constructor, and its ACEs fill the matching
        /// allow and deny lists.
        /// </summary>
        private string _ruAuth;
        private List<ACE> _allowRemoteUserList;
        private List<ACE> _deniedRemoteUserList;

        private string _rmAuth;
        private List<ACE> _allowRemoteMachineList;
        private List<ACE> _deniedRemoteMachineList;

        private string _luAuth;
        private List<ACE> _allowLocalUserList;
        private List<ACE> _deniedLocalUserList;

        /// <summary>
        /// AppPkgId decides which of three package sentences SetAppPackage sets; only a specific id
        /// also fills the display name and moniker.
        /// </summary>
        private string _appPkgId;
        private string _applyPacakgeText;
        private string _packageDisplayName;
        private string _packageMoniker;

        private string _svc;
        private string _applyService;

        private List<string> _ifType;
        private string _allInterface;
        private string _localAreaNetwork;
        private string _remoteAccess;
        private string _wireless;

        private string _comptId;
        private string _allCmpt;

        private string _overrideBlockRules;
        /// <summary>
        /// Has no public getter; it only feeds _overrideBlockRules.
        /// </summary>
        private string _authByPassOut;

        /// <summary>
        /// These items select the custom-security sentence; _security2_9 is checked only under
        /// Authenticate and _security2 only under AuthenticateEncrypt.
        /// </summary>
        private string _security;
        private string _security2_9;
        private string _security2;
        private string _customizeSecurity;
        private string _alloDynamicallyNegotiateEncryption;

        #endregion local properties

        #region public properties

        /// <summary>
        /// Flag-like properties below hold the text "True" or "False", not a bool, or null when the
        /// branch that sets them was not reached.
        /// </summary>
        public string Action { get { return _action; } }
        public string DisplayAction { get { return _displayAction; } }
        public string App { get { return _app; } }
        public string AllApp { get { return _allApp; } }

        //Local Address
        public List<string> LA { get { return _la; } }

        //Remote Address
        public List<string> RA { get { return _ra; } }

        //Protocol
        public string Protocol { get { return _protocol; } }

        //Local port
        public List<string> LPort { get { return _lPort; } }

        //Remote port
        public List<string> RPort { get { return _rPort; } }

        //ICMP All (ICMP4 or ICMP6, which is true and which is false)
        public string AllIcmp { get { return _allIcmp; } }
        public List<string> Icmp4Type { get { return _icmp4; } }
        public List<string> Icmp6Type { get { return _icmp6; } }

        //Remote User
        public string RUAuth { get { return _ruAuth; } }
        public List<ACE> AllowRemoteUserList { get { return _allowRemoteUserList; } }
        public List<ACE> DeniedRemoteUserList { get { return _deniedRemoteUserList; } }

        //Remote machine
        public string RMAuth { get { return _rmAuth; } }
        public List<ACE> AllowRemoteMachineList { get { return _allowRemoteMachineList; } }
        public List<ACE> DeniedRemoteMachineList { get { return _deniedRemoteMachineList; } }

        //Local User
        public string LUAuth { get { return _luAuth; } }
        public List<ACE> AllowLocalUserList { get { return _allowLocalUserList; } }
        public List<ACE> DeniedLocalUserList { get { return _deniedLocalUserList; } }

        public string AppPkgId { get { return _appPkgId; } }
        public string ApplyPacakge { get { return _applyPacakgeText; } }
        public string PackageDisplayName { get { return _packageDisplayName; } }
        public string PackageMoniker { get { return _packageMoniker; } }

        public string SVC { get { return _svc; } }
        public string ApplyService { get { return _applyService; } }


        public List<string> IFType { get { return _ifType; } }
        public string AllInterface { get { return _allInterface; } }
        public string LocalAreaNetwork { get { return _localAreaNetwork; } }
        public string RemoteAccess { get { return _remoteAccess; } }
        public string Wireless { get { return _wireless; } }

        public string ComptId { get { return _comptId; } }
        public string AllCmpt { get { return _allCmpt; } }

        public string OverrideBlockRules { get { return _overrideBlockRules; } }
        public string CustomizeSecurity { get { return _customizeSecurity; } }
        public string AlloDynamicallyNegotiateEncryption { get { return _alloDynamicallyNegotiateEncryption; } }

        #endregion public properties

        public FirewallRule(string data)
        {
            // Null or empty input returns at once, leaving every property null, and none of the
            // Set* helpers run.
            if (string.IsNullOrEmpty(data)) { return; }
            
            // GetItemValue and GetItemValueList are each given this whole array plus a key name,
            // one call per item.
            string[] dataAry = data.Split('|');


            _action = RegCommon.GetItemValue(dataAry, "Action");

            _app = RegCommon.GetItemValue(dataAry, "App");
            _allApp = "True";
            if (!string.IsNullOrEmpty(_app)) { _allApp = "False"; }

            //Address
            _la4 = RegCommon.GetItemValueList(dataAry, "LA4");
            _la6 = RegCommon.GetItemValueList(dataAry, "LA6");

            _ra4 = RegCommon.GetItemValueList(dataAry, "RA4");
            _ra6 = RegCommon.GetItemValueList(dataAry, "RA6");
            // RA42 and RA62 are kept apart from RA4 and RA6 until SetScope merges them.
            _ra42 = RegCommon.GetItemValueList(dataAry, "RA42");
            _ra62 = RegCommon.GetItemValueList(dataAry, "RA62");

            //Protocol
            _protocol = RegCommon.GetItemValue(dataAry, "Protocol", "Any");

            //Port
            _lPort = RegCommon.GetItemValueList(dataAry, "LPort");
            // These extra port items are merged into _lPort and _rPort by SetProtocol only when
            // the protocol is "6" or "17".
            _lPort2_10 = RegCommon.GetItemValueList(dataAry, "LPort2_10");
            _lPort2_20 = RegCommon.GetItemValueList(dataAry, "LPort2_20");

            _rPort = RegCommon.GetItemValueList(dataAry, "RPort");
            _rPort2_10 = RegCommon.GetItemValueList(dataAry, "RPort2_10");

            //User and machine authentification
            _ruAuth = RegCommon.GetItemValue(dataAry, "RUAuth");
            // These three raw strings are also the input to the SDDL objects built below.
            _rmAuth = RegCommon.GetItemValue(dataAry, "RMAuth");
            _luAuth = RegCommon.GetItemValue(dataAry, "LUAuth");

            //Application package    
            _appPkgId = RegCommon.GetItemValue(dataAry, "AppPkgId");

            //Component
            _comptId = RegCommon.GetItemValue(dataAry, "ComptId");
            _allCmpt = "True";
            if (!string.IsNullOrEmpty(_comptId)) { _allCmpt = "False"; }

            //Interface  type
            _ifType = RegCommon.GetItemValueList(dataAry, "IFType");

            //Security
            _security = RegCommon.GetItemValue(dataAry, "Security");
            _security2_9 = RegCommon.GetItemValue(dataAry, "Security2_9");
            _security2 = RegCommon.GetItemValue(dataAry, "Security2");

            //Icmp
            _icmp4 = RegCommon.GetItemValueList(dataAry, "ICMP4");
            _icmp6 = RegCommon.GetItemValueList(dataAry, "ICMP6");

            //Service
            _svc = RegCommon.GetItemValue(dataAry, "SVC");

            //Override others block-rules.
            _authByPassOut = RegCommon.GetItemValue(dataAry, "AuthByPassOut");

            //Remote user
            SDDL sUser = new SDDL(_ruAuth);
            // An ACE whose AceType is "A" goes to the allow list and one with "D" to the deny
            // list; ACEs with any other type appear in neither.
            _allowRemoteUserList = sUser.ACEs.Where(o => o.AceType == "A")?.ToList();
            _deniedRemoteUserList = sUser.ACEs.Where(o => o.AceType == "D")?.ToList();

            //Remote machine
            SDDL sMachine = new SDDL(_rmAuth);
            _allowRemoteMachineList = sMachine.ACEs.Where(o => o.AceType == "A")?.ToList();
            _deniedRemoteMachineList = sMachine.ACEs.Where(o => o.AceType == "D")?.ToList();

            //Local user
            SDDL sLUser = new SDDL(_luAuth);
            _allowLocalUserList = sLUser.ACEs.Where(o => o.AceType == "A")?.ToList();
            _deniedLocalUserList = sLUser.ACEs.Where(o => o.AceType == "D")?.ToList();

            //Customize
            SetProtocol();

            // Each helper reads only raw fields parsed above and writes its own derived fields, so
            // they must run after the parsing, but in no fixed order among themselves.
            SetAllIcmp();

            SetInterfaceType();

            SetCustomizeSecurity();

            SetAppPackage();

            SetService();

            SetScope();
        }

        #region private method

        /// <summary>
        /// For TCP ("6") or UDP ("17"), merges LPort2_10 and then LPort2_20 into the local ports,
        /// and RPort2_10 into the remote ports. For any other protocol, LPort and RPort stay
        /// exactly as parsed.
        /// </summary>
        private void SetProtocol()
        {
            //TCP or UDP
            if (_protocol == "6"
                || _protocol == "17")
            {
                _lPort = CollectCommon.CombineList(_lPort, _lPort2_10);
                // The second local merge and the remote merge pass "Any" to CombineList; the first
                // local merge does not.
                _lPort = CollectCommon.CombineList(_lPort, _lPort2_20, "Any");

                _rPort = CollectCommon.CombineList(_rPort, _rPort2_10, "Any");
            }
        }

        /// <summary>
        /// For ICMPv4 ("1") or ICMPv6 ("58"), AllIcmp is "True" when neither ICMP4 nor ICMP6 lists
        /// any type and "False" otherwise; for every other protocol it is null. Example: protocol
        /// "1" with one ICMP4 entry gives "False".
        /// </summary>
        private void SetAllIcmp()
        {
            _allIcmp = null;

            //ICMPv4 or ICMPv6
            if (_protocol == "1"
                || _protocol == "58")
            {
                _allIcmp = "True";
                if (_icmp4.Any()
                    || _icmp6.Any())
                {
                    _allIcmp = "False";
                }
            }
        }

        /// <summary>
        /// An empty IFType list sets AllInterface to "True" and leaves the three per-type flags
        /// null. Otherwise each flag is "True" only if the list names that type, matched
        /// case-insensitively. Example: ["lan", "Wireless"] gives AllInterface "False",
        /// LocalAreaNetwork "True", Wireless "True" and RemoteAccess "False".
        /// </summary>
        private void SetInterfaceType()
        {
            _allInterface = "True";

            if (_ifType.Count > 0)
            {
                _allInterface = "False";
                _localAreaNetwork = "False";
                _wireless = "False";
                _remoteAccess = "False";

                if (_ifType.Exists(o => "Lan".Equals(o, StringComparison.OrdinalIgnoreCase)))
                {
                    _localAreaNetwork = "True";
                }

                if (_ifType.Exists(o => "Wireless".Equals(o, StringComparison.OrdinalIgnoreCase)))
                {
                    _wireless = "True";
                }

                if (_ifType.Exists(o => "RemoteAccess".Equals(o, StringComparison.OrdinalIgnoreCase)))
                {
                    _remoteAccess = "True";
                }
            }
        }

        /// <summary>
        /// A Block action returns first, and so does a missing Security item. In both cases
        /// CustomizeSecurity, AlloDynamicallyNegotiateEncryption and OverrideBlockRules stay null,
        /// so those three are filled only for rules that carry a Security item and are not Block.
        /// </summary>
        private void SetCustomizeSecurity()
        {
            //block
            if ("Block".Equals(_action, StringComparison.OrdinalIgnoreCase))
            {
                _displayAction = "Block the connection";
                return;
            }

            /**
             * ByPass, Allow, or null
             */
            if (string.IsNullOrEmpty(_security))
            {
                _displayAction = "Allow the connection";

                return;
            }


            /**
              * <NoSecurity>         Action=Allow | Action=Bypass
              * <Authenticate>       Security=Authenticate
              * <AuthenticateEncrypt>Security=AuthenticateEncrypt
              * 
              * <Allow>              Action=Allow & Security none
              * <ByPass>             Action=ByPass | AuthByPassOut= TRUE    
              * 
              */

            // * with connection security
            _displayAction = "Allow the connection if it is secure";

            // <Authenticate>
            if ("Authenticate".Equals(_security, StringComparison.OrdinalIgnoreCase))
            {
                //<Authenticate>
                if (string.IsNullOrEmpty(_security2_9))
                {
                    _customizeSecurity = "Allow the connection if it is authenticated and integrity-protected";

                }
                //<NoEncap>
                else
                {
                    // A Security2_9 value other than "An-NoEncap" matches no branch and leaves
                    // CustomizeSecurity null.
                    if ("An-NoEncap".Equals(_security2_9, StringComparison.OrdinalIgnoreCase))
                    {
                        _customizeSecurity = "Allow the connection to use null encapsulation";
                    }
                }
            }
            // <AuthenticateEncrypt>
            else if ("AuthenticateEncrypt".Equals(_security, StringComparison.OrdinalIgnoreCase))
            {
                // Under AuthenticateEncrypt the negotiation flag is always set: "True" only when
                // Security2 is "AnE-Nego", otherwise "False". A Security value that is neither
                // Authenticate nor AuthenticateEncrypt keeps the "secure" display text but sets no
                // custom text.
                _customizeSecurity = "Require the connections to be encrypted";

                //<Require>
                _alloDynamicallyNegotiateEncryption = "False";

                if ("AnE-Nego".Equals(_security2, StringComparison.OrdinalIgnoreCase))
                {
                    _alloDynamicallyNegotiateEncryption = "True";
                }
            }


            //override others block-rules
            _overrideBlockRules = "False";
            // An Action of ByPass or an AuthByPassOut of TRUE (any case) sets the flag to "True";
            // neither check can lower it back.
            if ("ByPass".Equals(_action, StringComparison.OrdinalIgnoreCase))
            {
                _overrideBlockRules = "True";
            }

            if ("TRUE".Equals(_authByPassOut, StringComparison.OrdinalIgnoreCase))
            {
                _overrideBlockRules = "True";
            }
        }

        /// <summary>
        /// There are three cases: no AppPkgId, the wildcard "*", or a specific id. Only a specific
        /// id triggers the RegFirewall lookup and fills PackageDisplayName and PackageMoniker.
        /// </summary>
        private void SetAppPackage()
        {
            //with all application packages
            if (string.IsNullOrEmpty(_appPkgId))
            {
                _applyPacakgeText = "Apply to all programs and application packages";
                return;
            }

            if (_appPkgId == "*")
            {
                _applyPacakgeText = "Apply to application packages only";
                return;
            }


            Dictionary<string, string> appPackageData = RegFirewall.GetAppContainerMappingData(_appPkgId);

            // Both values are read by key from the dictionary returned for this package id.
            _packageDisplayName = appPackageData.GetValueOrDefault("DisplayName");
            _packageMoniker = appPackageData.GetValueOrDefault("Moniker");
            _applyPacakgeText = "Apply to this application package";
        }

        /// <summary>
        /// Maps the SVC item to one of three fixed sentences, for empty, the wildcard "*" or a
        /// named service; the service name itself remains only in SVC.
        /// </summary>
        private void SetService()
        {
            //with all services
            if (string.IsNullOrEmpty(_svc))
            {
                _applyService = "Apply to all programs and services";
                return;
            }

            if (_svc == "*")
            {
                _applyService = "Apply to service only";
                return;
            }

            _applyService = "Apply to this service";
        }

        /// <summary>
        /// LA merges LA4 and LA6. RA first merges RA4 with RA42 and RA6 with RA62, then merges
        /// those two results. Only the final merge on each side passes "Any" to CombineList.
        /// </summary>
        private void SetScope()
        {
            _la = CollectCommon.CombineList(_la4, _la6, "Any");
            List<string> tmpRA4 = CollectCommon.CombineList(_ra4, _ra42);
            List<string> tmpRA6 = CollectCommon.CombineList(_ra6, _ra62);
            _ra = CollectCommon.CombineList(tmpRA4, tmpRA6, "Any");
        }

        #endregion private method
    }
}

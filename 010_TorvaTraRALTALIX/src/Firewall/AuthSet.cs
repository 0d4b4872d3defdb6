/*
 * Builds the list of IPsec authentication proposals for one auth set, either from a plain list of
 * method names or by reading the auth set's registry subkeys from the local or Group Policy store.
 * The base class does the shared work in SetProperties. AuthSetPhase1 and AuthSetPhase2 supply the
 * two registry hooks that turn an auth set id into subkey paths. Each subkey becomes an
 * AuthSetProposal. Entries whose method is Anonymous are left out of Proposals and reported
 * through HasAnonymous.
 */
using TorvaTra.RALTALIX.RegistryAccess;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.Firewall {

    public abstract class AuthSet {

        protected AuthSet() { }

        private string _authSetId;
        private List<AuthSetProposal> _proposals;
        /// <summary>
        /// Holds the text "True" or "False" rather than a bool. The empty-id and null-lookup exits
        /// of SetProperties return before assigning it, so it stays null there.
        /// </summary>
        private string _hasAnonymous;

        public List<AuthSetProposal> Proposals {
            get {
                return _proposals;
            }
        }

        public string HasAnonymous {
            get {
                return _hasAnonymous;
            }
        }

        /// <summary>
        /// Hooks for the two registry stores: each returns the subkey paths of the auth set's
        /// proposals, or null, and SetProperties picks one by store type.
        /// </summary>
        protected abstract string[] GetIPsecRuleAuthSetSubKeysArr(string authSetId);

        protected abstract string[] GetIPsecRuleAuthSetSubKeysArrGpo(string authSetId);

        /// <summary>
        /// Creates one proposal per method name without reading the registry; e.g.
        /// {"PSK","Kerberos"} gives two proposals with only Method set. A null array becomes a
        /// one-element array holding null, giving a single proposal with a null Method. Names are
        /// kept as given, and HasAnonymous is set to "False" on this path.
        /// </summary>
        protected void SetPropertiesDefault(string[] arr) {
            if (arr == null) {
                arr = new string[1];
            }

            _proposals = new List<AuthSetProposal>();

            foreach (string str in arr) {
                AuthSetProposal p = new AuthSetProposal(null);
                p.Method = str;
                _proposals.Add(p);
            }

            _hasAnonymous = "False";
        }

        /// <summary>
        /// Parses the store type case-insensitively. Null, or text that is neither a
        /// PolicyStoreSourceType name nor a number, falls back to None, which makes the other
        /// overload skip the registry.
        /// </summary>
        protected void SetProperties(string authSetId, string value) {
            FirewallConst.PolicyStoreSourceType st;

            if (!Enum.TryParse<FirewallConst.PolicyStoreSourceType>(value, true, out st)) {
                st = FirewallConst.PolicyStoreSourceType.None;
            }

            SetProperties(authSetId, st);
        }

        /// <summary>
        /// Rebuilds Proposals so that each exit leaves at least one entry: an empty id, a None
        /// store or a null lookup yields a single empty placeholder proposal. GroupPolicy reads
        /// through the Gpo hook, and any other non-None type reads through the local hook.
        /// </summary>
        protected void SetProperties(string authSetId, FirewallConst.PolicyStoreSourceType type) {
            _proposals = new List<AuthSetProposal>();

            if (string.IsNullOrEmpty(authSetId)) {
                _proposals.Add(new AuthSetProposal(null));
                return;
            }

            _authSetId = authSetId;
            string[] arr = null;

            if (type == FirewallConst.PolicyStoreSourceType.GroupPolicy) {
                arr = GetIPsecRuleAuthSetSubKeysArrGpo(_authSetId);
            }
            else if (type != FirewallConst.PolicyStoreSourceType.None) {
                arr = GetIPsecRuleAuthSetSubKeysArr(_authSetId);
            }

            if (arr == null) {
                _proposals.Add(new AuthSetProposal(null));
                return;
            }

            // wkl keeps every proposal, Anonymous ones included, so the check below still sees the
            // entries the filter drops.
            List<AuthSetProposal> wkl = new List<AuthSetProposal>();

            foreach (string key in arr) {
                wkl.Add(new AuthSetProposal(key));
            }

            // Anonymous is matched case-insensitively; e.g. methods [MachineCert, anonymous] leave
            // Proposals = [MachineCert] and set HasAnonymous to "True".
            _proposals = (wkl != null) ? wkl.Where(o => !"Anonymous".Equals(o.Method, StringComparison.OrdinalIgnoreCase)).ToList() : null;

            // If the filter left nothing, e.g. the set held only Anonymous, a placeholder keeps
            // the list non-empty; HasAnonymous is still taken from wkl.
            if (_proposals.Count == 0) {
                _proposals.Add(new AuthSetProposal(null));
            }

            _hasAnonymous = "False";

            if (wkl.Exists((o) => "Anonymous".Equals(o.Method, StringComparison.OrdinalIgnoreCase))) {
                _hasAnonymous = "True";
            }

        }

    }

    public class AuthSetPhase2 : AuthSet {

        public AuthSetPhase2(string str) : this(new string[] { str }) { }

        public AuthSetPhase2(string[] arr) {
            SetPropertiesDefault(arr);
        }

        public AuthSetPhase2(string authSetId, string value) {
            SetProperties(authSetId, value);
        }

        /// <summary>
        /// For the hard-coded identifier, first asks the Group Policy data for a replacement id
        /// and, if one is found, reads that id's Group Policy subkeys. Otherwise, and for every
        /// other id, it reads the local subkeys of the id as given.
        /// </summary>
        protected override string[] GetIPsecRuleAuthSetSubKeysArr(string authSetId) {
            if ("{E5A5D32A-4BCE-4e4d-B07F-4AB1BA7E5FE4}".Equals(authSetId, StringComparison.OrdinalIgnoreCase)) {

                string strAuthSetId = RegFirewall.GetIPsecRuleP2AuthSetDataGpo(authSetId);

                if (!string.IsNullOrEmpty(strAuthSetId)) {
                    return RegFirewall.GetIPsecRuleP2AuthSetSubKeyGpo(strAuthSetId);
                }
            }

            return RegFirewall.GetIPsecRuleP2AuthSetSubKey(authSetId);

        }

        /// <summary>
        /// For the hard-coded identifier, the id is resolved through the Group Policy data, falling
        /// back to the local subkeys of the original id when the data is empty. Any other id is
        /// read directly from the Group Policy subkeys.
        /// </summary>
        protected override string[] GetIPsecRuleAuthSetSubKeysArrGpo(string authSetId) {

            string strAuthSetId;

            if ("{E5A5D32A-4BCE-4e4d-B07F-4AB1BA7E5FE4}".Equals(authSetId, StringComparison.OrdinalIgnoreCase)) {
                strAuthSetId = RegFirewall.GetIPsecRuleP2AuthSetDataGpo(authSetId);
                if (string.IsNullOrEmpty(strAuthSetId)) {
                    return RegFirewall.GetIPsecRuleP2AuthSetSubKey(authSetId);
                }
            }
            else {
                strAuthSetId = authSetId;
            }

            return RegFirewall.GetIPsecRuleP2AuthSetSubKeyGpo(strAuthSetId);
        }

    }

    public class AuthSetPhase1 : AuthSet {

        public AuthSetPhase1(string str) : this(new string[] { str }) { }

        public AuthSetPhase1(string[] arr) {
            SetPropertiesDefault(arr);
        }

        public AuthSetPhase1(string authSetId, string value) {
            SetProperties(authSetId, value);
        }

        /// <summary>
        /// Same resolution as AuthSetPhase2, but it uses the phase 1 registry calls and a
        /// hard-coded identifier that differs from the phase 2 one only in its last character.
        /// </summary>
        protected override string[] GetIPsecRuleAuthSetSubKeysArr(string authSetId) {
            if ("{E5A5D32A-4BCE-4e4d-B07F-4AB1BA7E5FE3}".Equals(authSetId, StringComparison.OrdinalIgnoreCase)) {

                string strAuthSetId = RegFirewall.GetIPsecRuleP1AuthSetDataGpo(authSetId);

                if (!string.IsNullOrEmpty(strAuthSetId)) {
                    return RegFirewall.GetIPsecRuleP1AuthSetSubKeyGpo(strAuthSetId);
                }
            }

            return RegFirewall.GetIPsecRuleP1AuthSetSubKey(authSetId);
        }

        protected override string[] GetIPsecRuleAuthSetSubKeysArrGpo(string authSetId) {

            string strAuthSetId;

            if ("{E5A5D32A-4BCE-4e4d-B07F-4AB1BA7E5FE3}".Equals(authSetId, StringComparison.OrdinalIgnoreCase)) {
                strAuthSetId = RegFirewall.GetIPsecRuleP1AuthSetDataGpo(authSetId);
                if (string.IsNullOrEmpty(strAuthSetId)) {
                    return RegFirewall.GetIPsecRuleP1AuthSetSubKey(authSetId);
                }
            }
            else {
                strAuthSetId = authSetId;
            }

            return RegFirewall.GetIPsecRuleP1AuthSetSubKeyGpo(strAuthSetId);
        }
    }
}

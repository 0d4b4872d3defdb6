/*
 * Loads one authentication proposal from a registry key into a name/value dictionary and copies
 * the values it needs into string properties. Certificate settings, including the '|'-separated
 * criteria string, are read only when the method is MachineCert or UserCert; other methods get
 * just No, Method and SHKey. Only No and Method have setters, which AuthSet uses when it builds
 * proposals without a key.
 */
using TorvaTra.RALTALIX.RegistryAccess;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace TorvaTra.RALTALIX.Firewall {

    public class AuthSetProposal {

        /// <summary>
        /// Raw values of the proposal key. It is null when the constructor gets a null key or a
        /// null read, and the lookup helpers run only after it is set.
        /// </summary>
        private Dictionary<string, string> _proposal;
        private string _no;
        private string _method;
        private string _signing;
        private string _authorityType;
        private string _caName;
        private string _healthCert;
        private string _certAccountMapping;
        private string _shKey;
        private string _certCriteria;
        private string _criteriaType;
        private List<string> _eku;
        private string _certCriteriaNameType;
        private string _certCriteriaName;
        private string _certCriteriaHash;
        private string _followRenewal;

        public string No {
            get {
                return _no;
            }
            set {
                _no = value;
            }
        }
        public string Method {
            get {
                return _method;
            }
            set {
                _method = value;
            }
        }
        public string Signing {
            get {
                return _signing;
            }
        }
        public string AuthorityType {
            get {
                return _authorityType;
            }
        }
        public string CAName {
            get {
                return _caName;
            }
        }
        public string HealthCert {
            get {
                return _healthCert;
            }
        }
        public string CertAccountMapping {
            get {
                return _certAccountMapping;
            }
        }
        public string SHKey {
            get {
                return _shKey;
            }
        }
        public string CertCriteria {
            get {
                return _certCriteria;
            }
        }
        public string CriteriaType {
            get {
                return _criteriaType;
            }
        }
        public List<string> EKU {
            get {
                return _eku;
            }
        }
        public string CertCriteriaNameType {
            get {
                return _certCriteriaNameType;
            }
        }
        public string CertCriteriaName {
            get {
                return _certCriteriaName;
            }
        }
        public string CertCriteriaHash {
            get {
                return _certCriteriaHash;
            }
        }
        public string CertCriteriaFollowRenewal {
            get {
                return _followRenewal;
            }
        }

        /// <summary>
        /// A null key or a null dictionary from the read leaves every field null. This is how
        /// AuthSet builds its placeholder proposals.
        /// </summary>
        public AuthSetProposal(string key) {
            if (key == null) {
                return;
            }

            Dictionary<string, string> item = RegCommon.GetHKLMKeyValue(key);
            if (item == null) {
                return;
            }

            // No is the last segment of the key path, e.g. a key ending in "\0001" gives "0001".
            _no = Path.GetFileName(key);

            _proposal = item;
            _method = GetProposalValue("Method");

            // Both certificate methods are matched case-insensitively; only they read the
            // certificate values below.
            if ("MachineCert".Equals(_method, System.StringComparison.OrdinalIgnoreCase)
                 || "UserCert".Equals(_method, System.StringComparison.OrdinalIgnoreCase)) {
                // Signing is "RSA" when OtherCertSigning is absent.
                _signing = GetProposalValue("OtherCertSigning", "RSA");
                _authorityType = "Root";

                // AuthorityType becomes "Intermediate" only when IntermediateCA is present and
                // reads "true" in any letter case; if it is absent or holds other text, it stays
                // "Root".
                string ev = GetProposalValue("IntermediateCA");

                if (ev != null) {
                    if (ev.ToUpper(CultureInfo.CurrentCulture) == "TRUE") {

                        _authorityType = "Intermediate";
                    }
                }

                _caName = GetProposalValue("CAName");
                // Both flags default to "False" when absent, then pass through
                // CollectCommon.FormatBoolString.
                _healthCert = GetProposalBoolValue("HealthCert", "False");
                _certAccountMapping = GetProposalBoolValue("CertAccountMapping", "False");
                _certCriteria = GetProposalValue("CertCriteria");

                SetCertCriteria();
            }

            // SHKey is read for every method, not only the certificate ones.
            _shKey = GetProposalValue("SHKey");
        }

        private string GetProposalBoolValue(string name, string defaultStr) {
            string strValue = GetProposalValue(name, defaultStr);
            return CollectCommon.FormatBoolString(strValue);
        }

        private string GetProposalValue(string name) {
            return GetProposalValue(name, null);
        }

        /// <summary>
        /// A missing name and a stored null both yield defaultStr, so callers cannot tell the two
        /// apart.
        /// </summary>
        private string GetProposalValue(string name, string defaultStr) {
            string strValue = null;
            _proposal.TryGetValue(name, out strValue);

            if (strValue == null) {
                strValue = defaultStr;
            }

            return strValue;
        }

        /// <summary>
        /// CriteriaType is "Both" only when there is no CertCriteria; the EKU, name, hash and
        /// renewal fields then stay null. Otherwise the string is split on '|', each named item is
        /// looked up among the pieces, CriteriaType takes whatever that lookup returns, and
        /// FollowRenewal is given "False" as its default before FormatBoolString.
        /// </summary>
        private void SetCertCriteria() {

            _criteriaType = "Both";

            if (_certCriteria == null) {
                return;
            }

            string[] arr = _certCriteria.Split('|');

            _criteriaType = RegCommon.GetItemValue(arr, "CriteriaType");
            _eku = RegCommon.GetItemValueList(arr, "Eku");
            _certCriteriaNameType = RegCommon.GetItemValue(arr, "NameType");
            _certCriteriaName = RegCommon.GetItemValue(arr, "Name");
            _certCriteriaHash = RegCommon.GetItemValue(arr, "Hash");
            _followRenewal = CollectCommon.FormatBoolString(RegCommon.GetItemValue(arr, "FollowRenewal", "False"));
        }

    }

}

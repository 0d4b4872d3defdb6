/*
 * Splits an SDDL string with two regular expressions. The first takes the leading "X:value" parts
 * and the ACL prefix before the first '('. The second collects every parenthesised ACE string.
 * When the object's type is exactly SDDL, the constructor then builds an ACE from each of those
 * strings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorvaTra.RALTALIX.Security {

    //https://docs.microsoft.com/en-us/windows/desktop/SecAuthZ/ace-strings

    public class SDDL {

        private List<string> _sids;
        private List<string> _listAce;
        private string _acl;

        private List<ACE> _aces;

        #region "property"

        public List<string> ListAce {
            get {
                return _listAce;
            }
        }

        public List<string> SIDs {
            get {
                return _sids;
            }
        }

        public string ACL {
            get {
                return _acl;
            }
        }

        public List<ACE> ACEs {
            get {
                return _aces;
            }
        }

        #endregion

        public SDDL(string sddl) {
            SetBaseProperties(sddl);
            SetOthers();
        }

        protected void SetBaseProperties(string sddl) {

            // Group 1 captures each lazily matched "X:value" part, and group 2 the last part,
            // which must be directly followed by '('. For example, "O:BAG:SYD:(A;;GA;;;SY)" gives
            // SIDs ["O:BA", "G:SY"] and ACL "D:". With no '(' nothing matches, so SIDs stays empty
            // and ACL null.
            string strPat = @"^(.:.*?)+(.:.*?)\(";

            List<string> ls = new List<string>();
            string acl = null;

            foreach (Match m in Regex.Matches(sddl, strPat)) {
                if (m.Groups.Count < 3) {
                    break;
                }

                ls = m.Groups[1].Captures.Cast<Capture>().Select(x => x.Value.Trim()).ToList();
                acl = m.Groups[2].Value;
                break;
            }

            string strPat2 = @"(\(.+?\))+";
            _listAce = new List<string>();

            // Each match appends to _listAce, so the captures of every run of
            // parenthesised ACEs are kept. Outer parentheses are stripped, e.g. "(A;;GA;;;SY)"
            // becomes "A;;GA;;;SY".
            foreach (Match m in Regex.Matches(sddl, strPat2)) {
                if (m.Groups.Count < 2) {
                    continue;
                }

                _listAce.AddRange(m.Groups[1].Captures.Cast<Capture>().Select(x => x.Value.Trim().TrimStart('(').TrimEnd(')')));
            }

            _sids = ls;
            _acl = acl;
        }

        /// <summary>
        /// The exact runtime type is compared, so a derived class skips SetAce and its ACEs stays
        /// null.
        /// </summary>
        private void SetOthers() {
            if (typeof(SDDL).FullName != GetType().FullName) {
                return;
            }

            SetAce();
        }

        /// <summary>
        /// Builds one ACE per entry of _listAce, in order; with no ACE strings the result is an
        /// empty list.
        /// </summary>
        private void SetAce() {
            List<ACE> rs = new List<ACE>();

            if (_listAce != null) {
                foreach (string str in _listAce) {
                    ACE a = new ACE(str);
                    rs.Add(a);
                }
            }

            _aces = rs;
        }
    }

}

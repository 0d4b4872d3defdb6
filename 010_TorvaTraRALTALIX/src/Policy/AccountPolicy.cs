/*
 * Reads account password and lockout settings. The constructor passes the area "SECURITYPOLICY"
 * and the section "System Access" to the SecEdit base constructor, runs Exec, and then copies nine
 * keys from Data into string properties of the same names. The two shorter constructors forward
 * mergedpolicy false and timeout -1 when those are not given.
 */
using TorvaTra.RALTALIX.CustomExtensions;
using TorvaTra.RALTALIX.System32;
using System.Collections.Generic;

namespace TorvaTra.RALTALIX.Policy
{
    public class AccountPolicy : SecEdit
    {
        public string MinimumPasswordAge { get; set; }
        public string MaximumPasswordAge { get; set; }
        public string MinimumPasswordLength { get; set; }
        public string PasswordComplexity { get; set; }
        public string PasswordHistorySize { get; set; }
        public string ClearTextPassword { get; set; }
        public string LockoutBadCount { get; set; }
        public string ResetLockoutCount { get; set; }
        public string LockoutDuration { get; set; }

        public AccountPolicy() : this(false, -1) { }
        
        public AccountPolicy(bool mergedpolicy) : this(mergedpolicy, -1) { }

        public AccountPolicy(bool mergedpolicy, int timeout) : base("SECURITYPOLICY", "System Access", mergedpolicy, timeout)
        {
            // Exec runs inside the constructor, before Data is read, so every property is filled
            // as soon as the object exists; the values are kept as unparsed strings.
            Exec();
            MinimumPasswordAge = Data.GetValueOrDefault("MinimumPasswordAge");
            MaximumPasswordAge = Data.GetValueOrDefault("MaximumPasswordAge");
            MinimumPasswordLength = Data.GetValueOrDefault("MinimumPasswordLength");
            PasswordComplexity = Data.GetValueOrDefault("PasswordComplexity");
            PasswordHistorySize = Data.GetValueOrDefault("PasswordHistorySize");
            ClearTextPassword = Data.GetValueOrDefault("ClearTextPassword");
            LockoutBadCount = Data.GetValueOrDefault("LockoutBadCount");
            ResetLockoutCount = Data.GetValueOrDefault("ResetLockoutCount");
            LockoutDuration = Data.GetValueOrDefault("LockoutDuration");
        }
    }
}

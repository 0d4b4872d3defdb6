/*
 * Adds user-account fields to the Win32Account data read from a WMI object. The base constructor
 * runs first with the same object, and this constructor then copies seven more properties as text.
 * Disabled and Lockout pass through CollectCommon.FormatBoolString, while the others keep their
 * raw ToString form.
 */
namespace TorvaTra.RALTALIX.WMI {
    using System;
    using System.Management;
    using TorvaTra.RALTALIX;

    /// <summary>Win32 Account Informations</summary>
    public class Win32UserAccount : Win32Account
    {
        /// <summary>Win32 User Account</summary>
        public Win32UserAccount() : this(null)
        {
        }
        /// <summary>Win32 User Account</summary>
        /// <param name="mo">WMI Object</param>
        public Win32UserAccount(ManagementObject mo) : base(mo)
        {
            // With a null object, the base constructor has already run and these properties stay
            // null. The parameterless constructor relies on this path.
            if(mo == null)
            {
                return;
            }
            this.AccountType = mo["AccountType"]?.ToString();
            this.FullName = mo["FullName"]?.ToString();
            this.PasswordChangeable = mo["PasswordChangeable"]?.ToString();
            this.PasswordExpires = mo["PasswordExpires"]?.ToString();
            this.PasswordRequired = mo["PasswordRequired"]?.ToString();
            // Of these properties, only Disabled and Lockout are normalized, and the password
            // flags keep their raw text. A missing WMI property reaches FormatBoolString as null.
            this.Disabled = CollectCommon.FormatBoolString(mo["Disabled"]?.ToString());
            this.Lockout = CollectCommon.FormatBoolString(mo["Lockout"]?.ToString());
        }
        /// <summary>AccountType</summary>
        public string AccountType { get; set; }
        /// <summary>FullName</summary>
        public string FullName { get; set; }
        /// <summary>PasswordChangeable</summary>
        public string PasswordChangeable { get; set; }
        /// <summary>PasswordExpires</summary>
        public string PasswordExpires { get; set; }
        /// <summary>PasswordRequired</summary>
        public string PasswordRequired { get; set; }
        /// <summary>Disabled</summary>
        public string Disabled { get; set; }
        /// <summary>Lockout</summary>
        public string Lockout { get; set; }
    }
}

/*
 * Holds the string constants the firewall code uses for interface types, rule actions, IPsec
 * security options, display wording and authentication settings, plus one enum for where a policy
 * comes from. Because these are const, the compiler copies each value into every assembly that
 * uses it, so changing a value means rebuilding those assemblies.
 */
namespace TorvaTra.RALTALIX.Firewall
{
    public static class FirewallConst
    {
        /// <summary>
        /// The wired interface type is spelled Lan, not Wired, so matching code must use the
        /// constant rather than the field name.
        /// </summary>
        public const string IFTypeWired = "Lan";
        public const string IFTypeWireless = "Wireless";
        public const string IFTypeRemoteAccess = "RemoteAccess";

        public const string ActionBlock = "Block";
        public const string ActionAllow = "Allow";
        public const string ActionByPass = "ByPass";
        /// <summary>
        /// Members have implicit values from None at 0 to Hardcoded at 5, so reordering them
        /// changes the numbers of any stored or compared values.
        /// </summary>
        public enum PolicyStoreSourceType
        {
            None,
            Local,
            GroupPolicy,
            Dynamic,
            Generated,
            Hardcoded,
        }

        public const string SecurityAuth = "Authenticate";
        public const string SecurityAuthEnc = "AuthenticateEncrypt";
        public const string SecurityNoEncap = "An-NoEncap";
        public const string Security2DynamicEncNego = "AnE-Nego";

        /// <summary>
        /// These are full English sentences rather than short keywords, so any comparison against
        /// them must match wording and case exactly.
        /// </summary>
        public const string DisplayActionBlock = "Block the connection";
        public const string DisplayActionAllow = "Allow the connection";
        public const string DisplayActionAllowIfItSec = "Allow the connection if it is secure";

        public const string CustomizeAllowAuthenticatedAndItegrityProtected = "Allow the connection if it is authenticated and integrity-protected";
        public const string CustomizeAllowEncrypted = "Require the connections to be encrypted";
        public const string CustomizeAllowUseNullEncapsulation = "Allow the connection to use null encapsulation";

        public const string ApplyPackageAllProgramAndPackage = "Apply to all programs and application packages";
        public const string ApplyPackageAppPackageOnly = "Apply to application packages only";
        public const string ApplyPackageSpecifiedAppPackage = "Apply to this application package";
        public const string ApplyPackageSpecifiedPackageSid = "Apply to app package with this app package sid";

        public const string ApplyServiceAllProgramAndService = "Apply to all programs and services";
        public const string ApplyServiceServiceOnly = "Apply to service only";
        public const string ApplyServiceThisService = "Apply to this service";
        public const string ApplyServiceSpecifiedService = "Apply to service with this service short name";

        public const string AuthModeNone = "Do not authenticate";
        public const string AuthModeRequestInAndOut = "Request inbound and outbound";
        public const string AuthModeRequireInAndRequestOut = "Require inbound and request outbound";
        public const string AuthModeRequireInAndOut = "Require inbound and outbound";
        public const string AuthModeRequireInAndClearOut = "Require inbound and clear outbound";

        /// <summary>
        /// The Kerberos variants carry their qualifier in parentheses as part of the value itself.
        /// </summary>
        public const string AuthMethodDefault = "Default";
        public const string AuthMethodComputerAndUser = "Computer and user (Kerberos)";
        public const string AuthMethodComputer = "Computer (Kerberos)";
        public const string AuthMethodUser = "User (Kerberos)";
        public const string AuthMethodAdvanced = "Advanced";

        /// <summary>
        /// Default proposal settings: a signing algorithm name, two authority type names and a
        /// criteria type.
        /// </summary>
        public const string ProposalDefaultSigning = "RSA";
        public const string ProposalAuthorityTypeRoot = "Root";
        public const string ProposalAuthorityTypeIntermediate = "Intermediate";
        public const string ProposalDefaultCriteriaType = "Both";

        #region authset
        /// <summary>
        /// The two default auth set IDs differ only in their final character, so keep the braces
        /// and the mixed letter case if these values are compared as plain strings.
        /// </summary>
        public const string DefaultP1AuthSetId = "{E5A5D32A-4BCE-4e4d-B07F-4AB1BA7E5FE3}";
        public const string DefaultP2AuthSetId = "{E5A5D32A-4BCE-4e4d-B07F-4AB1BA7E5FE4}";
        #endregion

    }
}

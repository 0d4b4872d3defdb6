/*
 * Exposes the Tls12, Tls11 and SystemDefault values of SecurityProtocolType as constants on a
 * static class.
 */
namespace System.Net
{
    public static class SecurityProtocolTypeExtensions
    {
        public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;
        public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;
        public const SecurityProtocolType SystemDefault = SecurityProtocolType.SystemDefault;
    }
}

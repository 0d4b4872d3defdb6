/*
 * Mirrors the firewall profile values as a flags enum where Any is zero, so profiles combine with
 * bitwise OR.
 */
using System;

namespace TorvaTra.RALTALIX.Network
{
    public static class NetworkConst
    {
        [Flags]
        public enum NetProfiles
        {
            Any = NetFWProfile2.None,
            Domain = NetFWProfile2.Domain,
            Private = NetFWProfile2.Private,
            Public = NetFWProfile2.Public
        }
    }
}

using System;

namespace TorvaTra.RALTALIX.Security
{
    public static class SDDLConst
    {
        /// <summary>
        /// Specific file access rights that the generic access rights map to.
        /// </summary>
        public enum MappedGenericRight
        {
            /// <summary>
            /// Each value is the specific file-rights mask its generic right expands to; they equal
            /// FX, FR, FW and FA below.
            /// </summary>
            None = 0,
            GX = 0x1200A0,
            GR = 0x120089,
            GW = 0x120116,
            GA = 0x1F01FF,

        }

        /// <summary>
        /// Backed by long because GR is 0x80000000, which overflows int.
        /// </summary>
        [Flags]
        public enum AccessMaskEnums : long
        {
            None = 0,
            GR = 0x80000000,
            GW = 0x40000000,
            GX = 0x20000000,
            GA = 0x10000000,

            // Access masks (hex order - descending)
            WO = 0x80000,
            WD = 0x40000,
            RC = 0x20000,
            SD = 0x10000,
            CR = 0x100,
            LO = 0x80,
            DT = 0x40,
            WP = 0x20,
            RP = 0x10,
            SW = 0x8,
            LC = 0x4,
            DC = 0x2,
            CC = 0x1,

            // Generic directory rights (alpha order)
            KA = 0xF003F,
            KR = 0x20019,
            /// <summary>
            /// KR and KX share 0x20019, so converting that value back to a name cannot tell them
            /// apart.
            /// </summary>
            KX = 0x20019,
            KW = 0x20006,

            // Generic File rights (alpha order)
            FA = 0x1F01FF,
            FX = 0x1200A0,
            FW = 0x120116,
            FR = 0x120089,

        }

    }
}

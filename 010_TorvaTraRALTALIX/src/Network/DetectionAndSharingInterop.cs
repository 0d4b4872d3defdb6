/*
 * Declares the enums and an IUnknown-based COM interface for reading and switching network
 * discovery and sharing status, either globally or per firewall profile. The status calls return a
 * state through an out parameter and pass a suggested action both ways by reference, and the
 * turn-on calls take a parent window handle.
 */
using System;
using System.Runtime.InteropServices;

namespace TorvaTra.RALTALIX.Network
{
    public enum DtshAction
    {
        Toggle,
        TurnOffAndEnableFW,
        TurnOnAndDisableFWBlockAllIncoming,
        NoneFWDisabled,
        NoneFwgpOverride,
        NoneThirdPartyFWInstalled
    }
    public enum DtshState
    {
        Off,
        On,
        Custom,
    }
    public enum DtshType
    {
        Discovery,
        FileSharing,
        MediaSharing,
        DiscoveryAndFileSharing,
        All,
        /// <summary>
        /// DtshTypeMax sits after All, at value 5, as a count marker.
        /// </summary>
        DtshTypeMax
    }

    /// <summary>
    /// Callers reach these methods by vtable slot, so their order must match the native interface,
    /// and reordering or inserting a method breaks every call after it.
    /// </summary>
    [GuidAttribute("1fda955c-61ff-11da-978c-0008744faab7"),
InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDetectionAndSharing
    {
        int GetStatus(DtshType dtshType, // [in]
                          out DtshState pState,  // [out]
                          [In, Out] ref DtshAction pAvailableAction);
        //[in, out]
        int TurnOn([In] IntPtr hwndParent, // [in]
                       DtshType dtshType,  // [in]
                       Boolean bOn);

        int GetCurrentFWProfile(out NetFWProfile2 pFWProfileType); // [out]
        int GetStatusForProfile(NetFWProfile2 fwProfileType, // [in]
                                    DtshType dtshType,   // [in]
                                        out DtshState pState, // [out]
                                        [In, Out] ref DtshAction pAvailableAction); //[in,out]
        int TurnOnForProfile([In] IntPtr hwndParent, // [in]
                         NetFWProfile2 fwProfileType, // [in]
                         DtshType dtshType, //[in]
                         bool bOn); //[in]
    }
    public enum NetFWProfile2
    {
        None = 0,
        Domain = 1,
        Private = 2,
        Public = 4,
        /// <summary>
        /// All is int.MaxValue, 0x7FFFFFFF, so it sets every non-sign bit and covers Domain,
        /// Private and Public together.
        /// </summary>
        All = 2147483647
    }
}

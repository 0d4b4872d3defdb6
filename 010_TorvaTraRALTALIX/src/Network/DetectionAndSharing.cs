/*
 * Asks a COM component, created from a CLSID on each call, for the status of a given NetFWProfile2
 * profile and DtshType, and returns that state as "on", "off", "custom" or empty text.
 */
using TorvaTra.RALTALIX.Properties;
using System;
using System.Runtime.InteropServices;

namespace TorvaTra.RALTALIX.Network
{
    public static class DetectionAndSharing
    {
        public static string GetState(NetFWProfile2 profile, DtshType type)
        {
            IDetectionAndSharing dtsh;
            Type objType = Type.GetTypeFromCLSID(new Guid("1FDA955B-61FF-11DA-978C-0008744FAAB7"));
            dtsh = (IDetectionAndSharing)Activator.CreateInstance(objType);

            DtshState state = DtshState.Off;
            DtshAction action = DtshAction.Toggle;


            int hr = 0;

            hr = dtsh.GetStatusForProfile(profile, type, out state, ref action);

            string result = string.Empty;
            // A negative HRESULT means failure and yields an empty string; a state outside the
            // three cases also yields an empty string.
            if (hr >= 0)
            {
                switch (state)
                {
                    case DtshState.On:
                        result = "on";
                        break;
                    case DtshState.Off:
                        result = "off";
                        break;
                    case DtshState.Custom:
                        result = "custom";
                        break;
                    default:
                        break;
                }
            }

            return result;
        }
    }
}

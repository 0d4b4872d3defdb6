using System;

namespace CheckItem
{
    static class DoesItSupport
    {
        /// <summary>
        /// Returns true on the NT platform with a major version of 10 or higher, and on Unix (Mono).
        /// Every other platform returns false.
        /// </summary>
        public static bool FnDoesItSupportBOM8()
        {
            bool bRet = false;
            OperatingSystem osInfo = Environment.OSVersion;

            // Version 10.0 or higher
            if (osInfo.Platform == PlatformID.Win32NT)
            {
                if (osInfo.Version.Major >= 10 || ((osInfo.Version.Major == 10) &&
                    ((osInfo.Version.Minor > 0) || (osInfo.Version.Revision >= 19042))))
                {
                    bRet = true;
                }
            }
            // Mono on Linux (where the suite runs with stand-ins for the Windows host) reports Unix
            else if (osInfo.Platform == PlatformID.Unix)
            {
                bRet = true;
            }

            return bRet;
        }
    }
}

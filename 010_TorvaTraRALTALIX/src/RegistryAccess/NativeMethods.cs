/*
 * Registry calls that open a key, read its counts, sizes and last write time, and close it; each
 * returns a Win32 error code, 0 on success.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace TorvaTra.RALTALIX.RegistryAccess
{
    internal static class NativeMethods
    {
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        internal static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, int ulOptions, int samDesired, out UIntPtr hkResult);

        /// <summary>
        /// lpcchClass is an in-out buffer length in characters; lpftLastWriteTime receives the
        /// FILETIME as one 64-bit value.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        internal static extern int RegQueryInfoKey(UIntPtr hKey, StringBuilder lpClass, ref uint lpcchClass, IntPtr lpReserved,
            out uint lpcSubKeys, out uint lpcbMaxSubKeyLen, out uint lpcbMaxClassLen, out uint lpcValues,
            out uint lpcbMaxValueNameLen, out uint lpcbMaxValueLen, out uint lpcbSecurityDescriptor, out long lpftLastWriteTime);

        /// <summary>
        /// Each key opened by RegOpenKeyEx needs a matching RegCloseKey.
        /// </summary>
        [DllImport("advapi32.dll")]
        internal static extern int RegCloseKey(UIntPtr hKey);
    }
}

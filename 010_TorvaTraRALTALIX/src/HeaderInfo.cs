/*
 * Read-only values describing this library and the Windows account running it, recomputed on every
 * read: two version strings from the assembly, and the current user's SID, raw or passed to
 * SidCommon.GetTranslate.
 */
using System.Management;
using System.Reflection;
using System.Security.Principal;

namespace TorvaTra.RALTALIX
{
    public static class HeaderInfo
    {
        public static string AssemblyVersion {
            get
            {
                AssemblyName asmName = Assembly.GetExecutingAssembly().GetName();
                return asmName.Version.ToString();
            }
        }
        /// <summary>
        /// Read from the file-version attribute, so it can differ from AssemblyVersion above.
        /// </summary>
        public static string AssemblyFileVersion => AssemblyInfoMng.Executing.Version;
        public static string ExecUserSid
        {
            get
            {
                return WindowsIdentity.GetCurrent().User.ToString();
            }
        }
        public static string ExectUserName
        {
            get
            {
                // Same SID string that ExecUserSid returns.
                string SID = WindowsIdentity.GetCurrent().User.ToString();
                return SidCommon.GetTranslate(SID);
            }
        }
    }
}

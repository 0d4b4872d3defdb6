/*
 * Tells whether the current Windows identity holds the built-in Administrators role or, failing
 * that, the named domain group role; either match gives true, anything else false.
 */
using System.Security.Principal;

namespace CheckItem
{
    static class IsAdminCls
    {
        public static bool FnIsAdmin()
        {
            //管理者権限かどうか
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            bool bRet = false;

            if (principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                bRet = true;
            }
            else if (principal.IsInRole("DOMAIN\\Domain Admins"))
            {
                bRet = true;
            }

            return bRet;
        }
    }
}

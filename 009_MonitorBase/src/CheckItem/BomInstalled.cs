/*
 * Reports whether any of the given product codes has an uninstall key under HKEY_LOCAL_MACHINE, at
 * the given software path joined with the Uninstall subpath and the code.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Security.Principal;
using System.IO;

namespace CheckItem
{
    static class BomInstalled
    {
        public static bool FnBomInstalled(string HKLM_SOFTWARE_PATH, List<string> bomproductCode)
        {
            bool bRet = false;

            var mKeySoftwareName = "Microsoft\\Windows\\CurrentVersion\\Uninstall\\";

            string checkPath = Path.Combine(HKLM_SOFTWARE_PATH, mKeySoftwareName);

            foreach (string productCode in bomproductCode)
            {
                string insKey = Path.Combine(checkPath, productCode) + @"\";
                // OpenSubKey gives null for a missing key, and the loop never stops early, so one
                // hit yields true and an empty list yields false.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(insKey);

                //レジストリが存在するか
                if (!object.Equals(rk, null))
                {
                    bRet = true;
                }
            }

            return bRet;
        }
    }
}

/*
 * Converts Windows security identifiers between string form, binary form and account names with
 * SecurityIdentifier. GetTranslate and ToBytesSidString catch every exception and fall back to the
 * input SID or to null, while ToStringSidBytes lets a bad byte array throw to the caller.
 */
using System;
using System.Security.Principal;
using System.Security.AccessControl;


namespace TorvaTra.RALTALIX
{
    public static class SidCommon
    {
        public static string GetTranslate(string pSid)
        {
            string shortName;
            try
            {
                SecurityIdentifier sid = new SecurityIdentifier(pSid);
                NTAccount account = (NTAccount)sid.Translate(typeof(NTAccount));
                shortName = account?.ToString().Trim();
            }
            catch
            {
                // When translation fails, for example for a malformed SID or one with no mapped
                // account, the caller gets the SID string back unchanged.
                shortName = pSid;
            }

            return shortName;
        }
        public static string ToStringSidBytes(byte[] value)
        {
            SecurityIdentifier s = new SecurityIdentifier(value, 0);
            string sid = s.ToString();

            return sid;
        }
        /// <summary>
        /// 字符型的SID（如：S-1-5-21-2127521184-1604012920-1887927527-24601)转为Byte[]。
        /// </summary>
        /// <param name="value">字符SID</param>
        /// <returns>SID的Byte[]</returns>
        public static byte[] ToBytesSidString(string value)
        {
            // Stays null and is returned as such when the string is not a valid SID.
            byte[] bsid = null;
            try
            {
                SecurityIdentifier s = new SecurityIdentifier(value);
                bsid = new Byte[s.BinaryLength];
                s.GetBinaryForm(bsid, 0);
            }
            catch
            {
                // ignored
            }

            return bsid;
        }
    }
}

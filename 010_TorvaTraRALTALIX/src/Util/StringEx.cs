namespace TorvaTra.RALTALIX.Util
{
    public static class StringEx
    {
        /// <summary>
        /// CommonUtil.TrimCRLF as a string extension.
        /// </summary>
        public static string TrimCRLF(this string value)
        {
            return CommonUtil.TrimCRLF(value);
        }
    }
}

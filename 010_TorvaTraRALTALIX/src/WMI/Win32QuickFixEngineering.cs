/*
 * Plain holder for a hotfix's ID, description and caption; the constructor sets nothing, so
 * callers assign every property.
 */
namespace TorvaTra.RALTALIX.WMI
{
    public class Win32QuickFixEngineering
    {
        public string HotfixId { get; set; }
        public string Description { get; set; }
        public string Caption { get; set; }

        public Win32QuickFixEngineering()
        { }
    }
}

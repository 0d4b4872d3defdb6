/*
 * Tests an integer profile mask against the NetworkConst.NetProfiles flags; the Domain, Private
 * and Public helpers each delegate to HasProfile.
 */
namespace TorvaTra.RALTALIX.Network
{
    public static class NetworkCommon
    {
        public static bool HasProfileDomain(int profiles)
        {
            return HasProfile(profiles, NetworkConst.NetProfiles.Domain);
        }

        public static bool HasProfilePrivate(int profiles)
        {
            return HasProfile(profiles, NetworkConst.NetProfiles.Private);
        }

        public static bool HasProfilePublic(int profiles)
        {
            return HasProfile(profiles, NetworkConst.NetProfiles.Public);
        }

        public static bool HasProfile(int profiles, NetworkConst.NetProfiles target)
        {
            bool result = false;
            var value = (NetworkConst.NetProfiles)profiles;
            // A value equal to Any counts as every profile. Otherwise the target matches if it
            // shares any bit with the value, so a mask holding several profiles matches each of
            // them.
            if (value == NetworkConst.NetProfiles.Any || (value & target) != 0)
            {
                result = true;
            }

            return result;
        }
        public static string GetProfileString(int profiles)
        {
            // The text follows the usual Enum.ToString rules for the cast value.
            return ((NetworkConst.NetProfiles)profiles).ToString();
        }
    }

}

/*
 * Reads NIC teaming data (teams, team members and team interfaces) through
 * WMIUtil.GetRootStandardCimv2Data and returns each set as a list ordered by its Name value. The
 * properties are expression-bodied, so each read runs its query again and builds a new list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;
using TorvaTra.RALTALIX.CustomExtensions;

namespace TorvaTra.RALTALIX.WMI
{
    public static class MSFTNetLbfo
    {
        private const string TeamsQuery = "SELECT * FROM MSFT_NetLbfoTeam";
        private const string MembersQuery = "SELECT * FROM MSFT_NetLbfoTeamMember";
        private const string NICsQuery = "SELECT * FROM MSFT_NetLbfoTeamNic";

        /// <summary>
        /// OrderBy is stable, so entries with equal names keep the order the query returned them
        /// in.
        /// </summary>
        public static List<RegDataDictionary> Teams
            => WMIUtil.GetRootStandardCimv2Data(TeamsQuery).OrderBy(o => o.GetValue("Name")).ToList();
        public static List<RegDataDictionary> TeamMembers
            => WMIUtil.GetRootStandardCimv2Data(MembersQuery).OrderBy(o => o.GetValue("Name")).ToList();
        public static List<RegDataDictionary> TeamNics
            => WMIUtil.GetRootStandardCimv2Data(NICsQuery).OrderBy(o => o.GetValue("Name")).ToList();
    }
}

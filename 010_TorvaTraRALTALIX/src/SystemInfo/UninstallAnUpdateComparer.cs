/*
 * Defines value equality for UninstallAnUpdate records across nine properties, with a hash that
 * stays consistent with that comparison. Such a comparer can be passed to hashed collections or
 * set operations to treat matching records as one.
 */
namespace TorvaTra.RALTALIX.SystemInfo {
    using System.Collections.Generic;

    internal class UninstallAnUpdateComparer : IEqualityComparer<UninstallAnUpdate>
    {
        public bool Equals(UninstallAnUpdate x, UninstallAnUpdate y)
        {
            // The same reference, including both null, is equal.
            if(object.ReferenceEquals(x, y))
            {
                return true;
            }
            // With distinct references, one null argument makes the pair unequal.
            if(object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null))
            {
                return false;
            }
            // All nine properties must match with ==. For the string properties, this is an
            // ordinal, case-sensitive test in which null equals null.
            return // the conditions how to compare
                x.DisplayName == y.DisplayName &&
                x.ProgramName == y.ProgramName &&
                x.ParentName == y.ParentName &&
                x.DisplayVersion == y.DisplayVersion &&
                x.Publisher == y.Publisher &&
                x.InstallDate == y.InstallDate &&
                x.InstallDateDateTime == y.InstallDateDateTime &&
                x.Uninstallable == y.Uninstallable &&
                x.InstallClient == y.InstallClient;
        }
        public int GetHashCode(UninstallAnUpdate obj)
        {
            if(object.ReferenceEquals(obj, null))
            {
                return 0;
            }
            // Null fields contribute 0 to the hash, in line with Equals treating nulls on both
            // sides as a match.
            int objhashDisplayName = obj.DisplayName == null ? 0 : obj.DisplayName.GetHashCode();
            int objHashProgramName = obj.ProgramName == null ? 0 : obj.ProgramName.GetHashCode();
            int objHashParentName = obj.ParentName == null ? 0 : obj.ParentName.GetHashCode();
            int objHashDisplayVersion = obj.DisplayVersion == null ? 0 : obj.DisplayVersion.GetHashCode();
            int objHashPublisher = obj.Publisher == null ? 0 : obj.Publisher.GetHashCode();
            int objHashInstallDate = obj.InstallDate == null ? 0 : obj.InstallDate.GetHashCode();
            int objHashUninstallable = obj.Uninstallable == null ? 0 : obj.Uninstallable.GetHashCode();
            int objHashInstallClient = obj.InstallClient == null ? 0 : obj.InstallClient.GetHashCode();
            int objHashInstallDateDateTime = obj.InstallDateDateTime == null ? 0 : obj.InstallDateDateTime.GetHashCode();
            // XOR gives equal records equal hashes. Because field order is lost, records that
            // differ only by swapped values collide without ever comparing equal.
            return
                objhashDisplayName ^
                objHashProgramName ^
                objHashParentName ^
                objHashDisplayVersion ^
                objHashPublisher ^
                objHashInstallDate ^
                objHashUninstallable ^
                objHashInstallClient ^
                objHashInstallDateDateTime;
        }
    }
}

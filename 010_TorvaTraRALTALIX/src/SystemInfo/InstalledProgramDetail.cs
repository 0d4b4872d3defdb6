/*
 * Builds installed-program records from a registry-style dictionary of value names to text, and
 * defines value equality for them. The constructor copies eight named entries into string
 * properties and then hands the same dictionary to SetDetails. InstalledProgramDetailComparer
 * treats two records as equal when those eight strings all match, so it can be passed to hashed
 * collections or set operations to fold repeated entries of the same program into one.
 */
namespace TorvaTra.RALTALIX.SystemInfo {
    using System;
    using System.Collections.Generic;
    using TorvaTra.RALTALIX.CustomExtensions;
    using TorvaTra.RALTALIX.RegistryAccess;

    /// <summary>Installed Program with detail informations</summary>
    public partial class InstalledProgramDetail
    {
        /// <summary>Installed Program with detail informations</summary>
        public InstalledProgramDetail() : this(null)
        {
        }
        /// <summary>Installed Program with detail informations</summary>
        public InstalledProgramDetail(Dictionary<string, string> dic)
        {
            // A null or empty dictionary leaves every property null and skips SetDetails, which is
            // how the parameterless constructor yields a blank record.
            if(dic == null || dic.Count == 0)
            {
                return;
            }
            this.SystemComponent = dic.GetValueOrDefault("SystemComponent");
            this.ParentKeyName = dic.GetValueOrDefault("ParentKeyName");
            this.ParentDisplayName = dic.GetValueOrDefault("ParentDisplayName");
            this.DisplayName = dic.GetValueOrDefault("DisplayName");
            this.DisplayVersion = dic.GetValueOrDefault("DisplayVersion");
            this.EstimatedSize = dic.GetValueOrDefault("EstimatedSize");
            // Strips trailing NUL characters, so "Pub\0\0" becomes "Pub". A missing value stays
            // null through ?., and TrimEnd is never called on it.
            this.Publisher = dic.GetValueOrDefault("Publisher")?.TrimEnd('\0');
            this.InstallDate = dic.GetValueOrDefault("InstallDate");
            // Runs last, after the eight basic properties are already set.
            this.SetDetails(dic);
        }
        /// <summary>SystemComponent</summary>
        public string SystemComponent { get; set; }
        /// <summary>ParentKeyName</summary>
        public string ParentKeyName { get; set; }
        /// <summary>ParentDisplayName</summary>
        public string ParentDisplayName { get; set; }
        /// <summary>DisplayName</summary>
        public string DisplayName { get; set; }
        /// <summary>DisplayVersion</summary>
        public string DisplayVersion { get; set; }
        /// <summary>EstimatedSize</summary>
        public string EstimatedSize { get; set; }
        /// <summary>Publisher</summary>
        public string Publisher { get; set; }
        /// <summary>InstallDate</summary>
        public string InstallDate { get; set; }
    }
    /// <summary>
    /// Equality covers only the eight properties set in the constructor, so no other property of
    /// the record affects it.
    /// </summary>
    internal class InstalledProgramDetailComparer : IEqualityComparer<InstalledProgramDetail>
    {
        public bool Equals(InstalledProgramDetail x, InstalledProgramDetail y)
        {
            // The same reference is equal, and this includes both arguments being null.
            if(object.ReferenceEquals(x, y))
            {
                return true;
            }
            // Past the reference check, a single null argument means the two are unequal.
            if(object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null))
            {
                return false;
            }
            // String == is ordinal and case-sensitive, and null equals null, so "Pub" and "pub"
            // differ.
            return // the conditions how to compare
                x.SystemComponent == y.SystemComponent &&
                x.ParentKeyName == y.ParentKeyName &&
                x.ParentDisplayName == y.ParentDisplayName &&
                x.DisplayName == y.DisplayName &&
                x.DisplayVersion == y.DisplayVersion &&
                x.EstimatedSize == y.EstimatedSize &&
                x.Publisher == y.Publisher &&
                x.InstallDate == y.InstallDate;
        }
        public int GetHashCode(InstalledProgramDetail obj)
        {
            if(object.ReferenceEquals(obj, null))
            {
                return 0;
            }
            // A null field hashes to 0, which matches Equals treating two null fields as equal.
            int objHashSystemComponent = obj.SystemComponent == null ? 0 : obj.SystemComponent.GetHashCode();
            int objHashParentKeyName = obj.ParentKeyName == null ? 0 : obj.ParentKeyName.GetHashCode();
            int objHashParentDisplayName = obj.ParentDisplayName == null ? 0 : obj.ParentDisplayName.GetHashCode();
            int objHashDisplayName = obj.DisplayName == null ? 0 : obj.DisplayName.GetHashCode();
            int objHashDisplayVersion = obj.DisplayVersion == null ? 0 : obj.DisplayVersion.GetHashCode();
            int objHashEstimatedSize = obj.EstimatedSize == null ? 0 : obj.EstimatedSize.GetHashCode();
            int objHashPublisher = obj.Publisher == null ? 0 : obj.Publisher.GetHashCode();
            int objHashInstallDate = obj.InstallDate == null ? 0 : obj.InstallDate.GetHashCode();
            // XOR of the field hashes keeps the hash consistent with Equals, because equal records
            // have equal fields. XOR ignores field position, so swapping two fields' values gives
            // the same hash, and two equal field values cancel to 0. This only raises collisions,
            // not wrong equality.
            return
                objHashSystemComponent ^
                objHashParentKeyName ^
                objHashParentDisplayName ^
                objHashDisplayName ^
                objHashDisplayVersion ^
                objHashEstimatedSize ^
                objHashPublisher ^
                objHashInstallDate;
        }
    }
}

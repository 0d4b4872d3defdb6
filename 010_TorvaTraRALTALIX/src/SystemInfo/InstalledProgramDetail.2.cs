namespace TorvaTra.RALTALIX.SystemInfo
{
    #region [ Using ]

    using TorvaTra.RALTALIX.CustomExtensions;
    using TorvaTra.RALTALIX.RegistryAccess;

    using System;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// One Uninstall registry entry with every value kept as a string. The constructor never sets
    /// InstallLocation.
    /// </summary>
    public class InstalledProgramDetail
    {
        #region [ Constructors ]

        public InstalledProgramDetail()
        {
        }

        public InstalledProgramDetail(Dictionary<string, string> regValues)
        {
            EstimatedSize = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.EstimatedSize);
			DisplayVersion = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.DisplayVersion);
			InstallDate = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.InstallDate);
			UninstallString = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.UninstallString);
			Publisher = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.Publisher);
			Language = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.Language);
			DisplayName = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.DisplayName);
			SystemComponent = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.SystemComponent);
			Comments = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.Comments);
            HelpLink = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.HelpLink);
            URLUpdateInfo = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.URLUpdateInfo);
            DisplayIcon = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.DisplayIcon);
			Version = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.Version);
            QuietUninstallString = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.QuietUninstallString);
			ParentKeyName = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.ParentKeyName);
			ParentDisplayName = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.ParentDisplayName);

        }

        #endregion

        #region [ Properties ]

        public string EstimatedSize { get; set; }

        /// <summary>
        /// Null when EstimatedSize is empty or not a whole number in Int32 range.
        /// </summary>
        public Nullable<int> EstimatedSize_ToInt
        {
            get
            {
                if (string.IsNullOrEmpty(this.EstimatedSize)) return null;

                return int.TryParse(this.EstimatedSize, out int i) ? (int?)i : null;
            }
        }

        /// <summary>
        /// Parsed with the current culture, so the decimal separator depends on the machine.
        /// </summary>
        public Nullable<double> EstimatedSize_ToDouble
        {
            get
            {
                if (string.IsNullOrEmpty(this.EstimatedSize)) return null;

                return double.TryParse(this.EstimatedSize, out double i) ? (double?)i : null;
            }
        }

        /// <summary>
        /// The divisors treat EstimatedSize as kilobytes: 1536 gives 1.5 here. Results are rounded
        /// to two places, half away from zero. An empty or unparsable value returns 0, the same as
        /// a real size of zero.
        /// </summary>
        public double EstimatedSize_ToMB
        {
            get
            {
                const double CONST_DECIMAL_MB = 1024;
                if (string.IsNullOrEmpty(this.EstimatedSize)) return 0;

                return double.TryParse(this.EstimatedSize, out double i) ? Math.Round(i / CONST_DECIMAL_MB, 2, MidpointRounding.AwayFromZero) : 0;
            }
        }

        /// <summary>
        /// Divides by 1024 squared, so 1048576 gives 1.
        /// </summary>
        public double EstimatedSize_ToGB
        {
            get
            {
                const double CONST_DECIMAL_MB = 1048576;
                if (string.IsNullOrEmpty(this.EstimatedSize)) return 0;

                return double.TryParse(this.EstimatedSize, out double i) ? Math.Round(i / CONST_DECIMAL_MB, 2, MidpointRounding.AwayFromZero) : 0;
            }
        }

        /// <summary>
        /// Divides by 1024 cubed, so 1073741824 gives 1.
        /// </summary>
        public double EstimatedSize_ToTB
        {
            get
            {
                const double CONST_DECIMAL_MB = 1073741824;
                if (string.IsNullOrEmpty(this.EstimatedSize)) return 0;

                return double.TryParse(this.EstimatedSize, out double i) ? Math.Round(i / CONST_DECIMAL_MB, 2, MidpointRounding.AwayFromZero) : 0;
            }
        }

        /// <summary>
        /// Divides by 1024 to the fourth power, so 1099511627776 gives 1.
        /// </summary>
        public double EstimatedSize_ToPB
        {
            get
            {
                const double CONST_DECIMAL_MB = 1099511627776;
                if (string.IsNullOrEmpty(this.EstimatedSize)) return 0;

                return double.TryParse(this.EstimatedSize, out double i) ? Math.Round(i / CONST_DECIMAL_MB, 2, MidpointRounding.AwayFromZero) : 0;
            }
        }

        public string InstallLocation { get; set; }

        public string DisplayVersion { get; set; }

        public string InstallDate { get; set; }

        public string UninstallString { get; set; }

        public string Publisher { get; set; }

        public string Language { get; set; }

        public string DisplayName { get; set; }

        public string SystemComponent { get; set; }

        public string Comments { get; set; }

        public string HelpLink { get; set; }

        public string URLUpdateInfo { get; set; }

        public string DisplayIcon { get; set; }

        public string Version { get; set; }

        public string QuietUninstallString { get; set; }

        public string ParentKeyName { get; set; }

        public string ParentDisplayName { get; set; }

        #endregion

    }
}

/*
 * Copies an uninstall entry's registry values into string properties and derives numeric sizes
 * from the EstimatedSize string. Each size property parses EstimatedSize afresh on every get. The
 * divisors treat the stored number as kilobytes: 1024 of them make one MB, and each larger unit is
 * another factor of 1024.
 */
namespace TorvaTra.RALTALIX.SystemInfo
{
    #region [ Using ]

    using TorvaTra.RALTALIX.CustomExtensions;
    using TorvaTra.RALTALIX.RegistryAccess;

    using System;
    using System.Collections.Generic;

    #endregion

    public partial class InstalledProgramDetail
    {
        #region [ Constructors ]

        /// <summary>
        /// Each property takes the value stored under its registry value name, looked up through
        /// GetValueOrDefault. InstallLocation is not set here.
        /// </summary>
        private void SetDetails(Dictionary<string, string> regValues)
        {
			UninstallString = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.UninstallString);
			Language = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.Language);
			Comments = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.Comments);
            HelpLink = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.HelpLink);
            URLUpdateInfo = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.URLUpdateInfo);
            DisplayIcon = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.DisplayIcon);
			Version = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.Version);
            QuietUninstallString = regValues.GetValueOrDefault(RegInstalledProgram.RegValueName.QuietUninstallString);
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Null when EstimatedSize is empty or not an integer in the current culture, so "12.5"
        /// gives null here and 12.5 from EstimatedSize_ToDouble.
        /// </summary>
        public Nullable<int> EstimatedSize_ToInt
        {
            get
            {
                if (string.IsNullOrEmpty(this.EstimatedSize)) return null;

                return int.TryParse(this.EstimatedSize, out int i) ? (int?)i : null;
            }
        }

        public Nullable<double> EstimatedSize_ToDouble
        {
            get
            {
                if (string.IsNullOrEmpty(this.EstimatedSize)) return null;

                return double.TryParse(this.EstimatedSize, out double i) ? (double?)i : null;
            }
        }

        /// <summary>
        /// Returns 0 for an empty or unparsable size, which cannot be told apart from a real zero.
        /// Example: "2560" divided by 1024 gives 2.5, so the result is 2.5. Results are rounded to
        /// two decimals, with midpoints rounded away from zero.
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
        /// Example: "1572864" divided by 1048576 (1024 squared) gives 1.5.
        /// </summary>
        public double EstimatedSize_ToGB
        {
            get
            {
                const double CONST_DECIMAL_GB = 1048576;
                if (string.IsNullOrEmpty(this.EstimatedSize)) return 0;

                return double.TryParse(this.EstimatedSize, out double i) ? Math.Round(i / CONST_DECIMAL_GB, 2, MidpointRounding.AwayFromZero) : 0;
            }
        }

        /// <summary>
        /// The divisor is 1024 cubed; sizes below about 5.4 GB round to 0.
        /// </summary>
        public double EstimatedSize_ToTB
        {
            get
            {
                const double CONST_DECIMAL_TB = 1073741824;
                if (string.IsNullOrEmpty(this.EstimatedSize)) return 0;

                return double.TryParse(this.EstimatedSize, out double i) ? Math.Round(i / CONST_DECIMAL_TB, 2, MidpointRounding.AwayFromZero) : 0;
            }
        }

        /// <summary>
        /// The divisor is 1024 to the fourth power, so almost every real size rounds to 0.
        /// </summary>
        public double EstimatedSize_ToPB
        {
            get
            {
                const double CONST_DECIMAL_PB = 1099511627776;
                if (string.IsNullOrEmpty(this.EstimatedSize)) return 0;

                return double.TryParse(this.EstimatedSize, out double i) ? Math.Round(i / CONST_DECIMAL_PB, 2, MidpointRounding.AwayFromZero) : 0;
            }
        }

        public string InstallLocation { get; set; }

        public string UninstallString { get; set; }

        public string Language { get; set; }

        public string Comments { get; set; }

        public string HelpLink { get; set; }

        public string URLUpdateInfo { get; set; }

        public string DisplayIcon { get; set; }

        public string Version { get; set; }

        public string QuietUninstallString { get; set; }

        #endregion

    }
}

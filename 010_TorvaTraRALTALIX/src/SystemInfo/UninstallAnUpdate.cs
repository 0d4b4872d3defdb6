/*
 * Holds one installed update. It extends the WMI quick-fix record with the product, publisher and
 * date fields that UpdatePrograms fills from registry patch data, child uninstall entries or
 * Win32_QuickFixEngineering rows.
 */
namespace TorvaTra.RALTALIX.SystemInfo
{
    #region [ Using ]

    using TorvaTra.RALTALIX.WMI;

    using System;

    #endregion

    public class UninstallAnUpdate : Win32QuickFixEngineering
    {
        #region [ Constructors ]

        public UninstallAnUpdate()
        {
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// The update's own name; for WMI rows it is the HotfixId.
        /// </summary>
        public string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// The product the update belongs to, and the first sort key in UpdatePrograms.Details.
        /// </summary>
        public string ProgramName
        {
            get;
            set;
        }

        public string ParentName
        {
            get;
            set;
        }

        public string DisplayVersion
        {
            get;
            set;
        }

        public string Publisher
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as text and sorted as text; WMI rows and last-write fallbacks use yyyyMMdd.
        /// </summary>
        public string InstallDate
        {
            get;
            set;
        }

        /// <summary>
        /// Set only for entries built from MSI patch registrations.
        /// </summary>
        public string Uninstallable
        {
            get;
            set;
        }

        public string InstallClient
        {
            get;
            set;
        }

        /// <summary>
        /// Set only for WMI rows whose InstalledOn value parses.
        /// </summary>
        public Nullable<DateTime> InstallDateDateTime
        {
            get;
            set;
        }

        #endregion
    }
}

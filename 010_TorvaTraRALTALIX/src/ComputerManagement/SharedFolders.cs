/*
 * Collects the local machine's SMB shares through WMI when the object is built, and wraps each
 * share in a SharedFolderSetting with its allow-access and security data filled in at once. When
 * the machine is in a domain, volumes read from ADSIComputer are matched to shares by name,
 * ignoring case, and attached to them. A share with no match gets an LDAPVolume built from null.
 * Disposing only drops the list reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using TorvaTra.RALTALIX.ActiveDirectory;
using TorvaTra.RALTALIX.WMI;

namespace TorvaTra.RALTALIX.ComputerManagement
{
    public class SharedFolders : IDisposable
    {
        private List<SharedFolderSetting> _settings;
        public System.Collections.Generic.List<SharedFolderSetting> Settings
        {
            get
            {
                return _settings;
            }
        }
        /// <summary>
        /// The field initializer runs before the constructor body, so the domain check happens once
        /// per instance, before any volumes are read.
        /// </summary>
        private bool isInDomain = ADCommon.IsInDomain();
        public SharedFolders()
        {
            _settings = new List<SharedFolderSetting>();
            var volumes = new System.Collections.Generic.List<LDAPVolume>();
            if (isInDomain)
            {
                using (ADSIComputer computer = new ADSIComputer())
                {
                    volumes.AddRange(computer.GetVolume);
                }
            }

            var scope = new ManagementScope(@"\\localhost\ROOT\Microsoft\Windows\SMB");
            var oq = new ObjectQuery("SELECT * FROM MSFT_SmbShare");
            using (var query = new ManagementObjectSearcher(scope, oq))
            {
                using (var coll = query.Get())
                {
                    if (coll == null || coll.Count == 0)
                    {
                        // An empty query result still yields one placeholder setting built from
                        // two nulls, so Settings is never empty after construction.
                        this._settings.Add(new SharedFolderSetting(null, null));
                    }
                    else
                    {
                        foreach (var o in coll)
                        {
                            using (var instance = ((ManagementObject)o))
                            {
                                MSFTSmbShare _share = new MSFTSmbShare(instance);
                                SharedFolderSetting setting = new SharedFolderSetting(_share);
                                setting.SetAccessAllow();
                                setting.SetSecurity();
                                LDAPVolume volume = new LDAPVolume(null);
                                if (volumes != null && volumes.Count > 0)
                                {
                                    // Names are compared with current-culture case-insensitive
                                    // rules, and the first match wins. For example, volumes "Data"
                                    // and "DATA" both match share "data", and "Data" is attached.
                                    var result = volumes != null ? volumes.Where(v => v.Name.Equals(setting.SmbShare.Name, StringComparison.CurrentCultureIgnoreCase)) : null;
                                    volume = result != null && result.Any() ? result.First() : volume;
                                }
                                setting.Volume = volume;
                                this._settings.Add(setting);
                            }
                        }
                    }
                }
            }
        }

        #region Implement IDisposable

        private bool disposed = false;
        /// <summary>
        /// The finalizer path only sets the disposed flag, because Dispose(false) skips the managed
        /// branch.
        /// </summary>
        ~SharedFolders()
        {
            // Do not re-create Dispose clean-up code here.
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // After Dispose, the Settings getter returns null.
                _settings = null;
            }
            disposed = true;
        }

        #endregion
    }
}

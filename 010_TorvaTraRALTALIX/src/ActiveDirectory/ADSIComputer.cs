/*
 * Finds a computer object in Active Directory by its common name and lists the Volume objects
 * stored beneath it. A constructor searches from a root path and keeps the matching entry in
 * _computer. By default that root path is built from the rootDomainNamingContext of RootDSE. If
 * nothing matches, _computer stays an unbound empty entry. GetVolume then runs a search rooted at
 * that entry through SearchFindAll and wraps each hit in an LDAPVolume, and Dispose releases the
 * held entry.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;

namespace TorvaTra.RALTALIX.ActiveDirectory
{
    public class ADSIComputer : IDisposable
    {
        private DirectoryEntry _computer = null;
        private bool disposed = false;

        public ADSIComputer() : this(Environment.MachineName)
        {
        }

        public ADSIComputer(string name)
            : this(name, GetRootPath(), null, null)
        {
        }

        public ADSIComputer(string name, string rootPath, string loginUser, string password)
        {
            // Set before the search so that _computer is never null: when no computer matches,
            // this empty entry's blank Path makes SearchFindAll return null, and Dispose still has
            // an object to release.
            _computer = new DirectoryEntry();
            using (DirectoryEntry directoryEntry =
                new DirectoryEntry(rootPath, loginUser, password))
            {
                name = ADCommon.EscapeLdapFilterString(name);
                string filter = string.Format("(&(objectClass=Computer)(CN={0}))", name);
                using (DirectorySearcher directorySearcher =
                    new DirectorySearcher(directoryEntry))
                {
                    directorySearcher.Filter = filter;

                    SearchResult result = directorySearcher.FindOne();
                    if (result == null)
                    {
                        return;
                    }
                    _computer = result.GetDirectoryEntry();
                }
            }
        }
        public List<LDAPVolume> GetVolume
        {
            get
            {
                string filter = "(&(objectClass=Volume))";

                List<LDAPVolume> volumes = new List<LDAPVolume>();

                // The collection is disposed by this using block; a null result means the
                // constructor found no computer, so an empty list is returned.
                using (SearchResultCollection results = SearchFindAll(filter))
                {
                    if (results == null)
                    {
                        return volumes;
                    }

                    foreach (SearchResult result in results)
                    {
                        using (DirectoryEntry entry = result.GetDirectoryEntry())
                        {
                            // Each entry is disposed as soon as the LDAPVolume constructor
                            // returns.
                            volumes.Add(new LDAPVolume(entry));
                        }
                    }
                }

                return volumes;
            }
        }
       
        #region Dispose
        #region Finalize Method (Destructor)
        ~ADSIComputer()
        {
            // Passing false keeps the finalizer from touching the managed _computer entry.
            Dispose(false);
        }
        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag turns any repeated Dispose call into a no-op.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                _computer.Dispose();
            }

            disposed = true;
        }
        #endregion

        private static string GetRootPath()
        {
            string defaultNamingContext = null;

            using (DirectoryEntry directoryEntry =
                new DirectoryEntry("LDAP://RootDSE"))
            {
                defaultNamingContext =
                    directoryEntry.Properties["rootDomainNamingContext"]?.Value.ToString();

            }

            return string.Format("LDAP://{0}", defaultNamingContext);
        }

        private SearchResult SearchFindOne(string filter)
        {
            SearchResultCollection sResult = SearchFindAll(filter);
            return sResult[0];
        }

        private SearchResultCollection SearchFindAll(string filter)
        {
            SearchResultCollection sResult = null;

            // An empty Path marks the placeholder entry left when the constructor's search found
            // no computer.
            if (string.IsNullOrEmpty(_computer.Path))
            {
                return sResult;
            }

            using (DirectorySearcher directorySearcher = new DirectorySearcher(_computer))
            {
                directorySearcher.Filter = filter;

                // The returned collection is not disposed here, so the caller owns it.
                sResult = directorySearcher.FindAll();
            }

            return sResult;
        }
    }
}

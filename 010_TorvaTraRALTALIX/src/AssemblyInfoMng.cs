using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Wraps one assembly to read its attributes, its embedded resources and its file location.
    /// Executing and Entry build a new wrapper on every access.
    /// </summary>
    public class AssemblyInfoMng
    {
        /// <summary>
        /// Default name of embedded public key. (File name)
        /// </summary>
        private const string DefaultPublicKeyName = "TorvaTra.RALTALIX.EncryptionKey.ssd-assistance.pub";
        /// <summary>
        /// Manifest name of the embedded default sequence. CollectSequence.ReadConfig reads it when
        /// no sequence file exists on disk.
        /// </summary>
        private const string DefaultTargetConfig = "TorvaTra.RALTALIX.collect.config";
        /// <summary>
        /// Encoding of the embedded resources.
        /// </summary>
        private static readonly Encoding ResourceEncoding = new UTF8Encoding(false);

        /// <summary>
        /// Execution Assembly.
        /// </summary>
        private readonly Assembly _assembly;

        /// <summary>
        /// Obtain of Assembly being executed.
        /// </summary>
        public static AssemblyInfoMng Executing => new AssemblyInfoMng(Assembly.GetExecutingAssembly());

        /// <summary>
        /// Information about the execution entry point of the current process.
        /// </summary>
        public static AssemblyInfoMng Entry => new AssemblyInfoMng(Assembly.GetEntryAssembly());

        /// <summary>
        /// Get the executable path of the current process
        /// </summary>
        public static string ExeLocation {
            get
            {
                // Reads the main module of the running process rather than this assembly's
                // location, so the result is the path of the executable that started the process.
                return System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            }
        }
        /// <summary>
        /// Get the directory where the current process executable file exists.
        /// </summary>
        public static string ExeDirectory {
            get
            {
                return System.IO.Directory.GetParent(ExeLocation).FullName;
            }
        }

        /// <summary>
        /// Assembly title.
        /// </summary>
        public string Title
        {
            get
            {
                // Each attribute property below requires its attribute to be applied to the
                // assembly. GetAttribute returns null otherwise, and the result is dereferenced
                // without a check.
                AssemblyTitleAttribute assemblyTitleAttribute = GetAttribute<AssemblyTitleAttribute>();
                return assemblyTitleAttribute.Title;
            }
        }

        /// <summary>
        /// Assembly product name.
        /// </summary>
        public string Product
        {
            get
            {
                AssemblyProductAttribute assemblyProductAttribute = GetAttribute<AssemblyProductAttribute>();
                return assemblyProductAttribute.Product;
            }
        }
        /// <summary>
        /// Data of assembly copyright.
        /// </summary>
        public string Copyright
        {
            get
            {
                AssemblyCopyrightAttribute assemblyCopyrightAttribute = GetAttribute<AssemblyCopyrightAttribute>();
                return assemblyCopyrightAttribute.Copyright;
            }
        }
        /// <summary>
        /// Version of assembly.
        /// </summary>
        public string Version
        {
            get
            {
                AssemblyFileVersionAttribute assemblyFileVersionAttribute = GetAttribute<AssemblyFileVersionAttribute>();
                return assemblyFileVersionAttribute.Version;
            }
        }
        /// <summary>
        /// Path of assembly file.
        /// </summary>
        public string Location => _assembly.Location;
        /// <summary>
        /// Directory where anassembly file exists.
        /// </summary>
        public string Directory => System.IO.Directory.GetParent(Location).FullName;

        /// <summary>
        /// Constructor of AssemblyInfo.
        /// </summary>
        /// <param name="assembly">Target Assembly</param>
        public AssemblyInfoMng(Assembly assembly)
        {
            _assembly = assembly;
        }

        /// <summary>
        /// Returns whether there is resource with the specified name.
        /// </summary>
        /// <param name="name">Name to search for</param>
        /// <returns>True if it exists.</returns>
        public bool HasResource(string name)
        {
            // An assembly with no embedded resources yields false here instead of an exception.
            List<string> srcNames = new List<string>(_assembly.GetManifestResourceNames());
            if (srcNames == null || srcNames.Count == 0)
            {
                return false;
            }
            // The name is matched ignoring case, using current-culture rules.
            string resourceName = srcNames.FirstOrDefault(o => o.Equals(name, StringComparison.CurrentCultureIgnoreCase));
            if (string.IsNullOrEmpty(resourceName))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Retrieves a stream handle to a manifest resource using the manifest resource name.
        /// </summary>
        /// <param name="name">Name of resource</param>
        /// <returns>Stream of resource. If resource not found, null.</returns>
        public Stream GetManifestResourceStream(string name)
        {
            // Checked first so that an unknown name gives null from this wrapper.
            if (!HasResource(name))
            {
                return null;
            }
            return _assembly.GetManifestResourceStream(name);
        }
        /// <summary>
        /// Retrieves the manifest resource, and convert it into a character string.
        /// </summary>
        /// <param name="name">Name of resource</param>
        /// <param name="encoding">Encoding strings.</param>
        /// <returns>Content of resource. If resource not found, null.</returns>
        public string GetManifestResourceString(string name, Encoding encoding)
        {
            if (!HasResource(name))
            {
                return null;
            }

            // The existence check above ignores case, so the stream can still be missing here.
            // Disposing the reader also disposes that stream.
            Stream resourceStream = _assembly.GetManifestResourceStream(name);
            if (resourceStream == null)
            {
                return null;
            }
            using (var reader = new StreamReader(resourceStream, encoding))
            {
                if (reader == null)
                {
                    return null;
                }
                return reader.ReadToEnd();
            }
        }
        /// <summary>
        /// Retrieves the manifest resource, and convert it into a character string.
        /// </summary>
        /// <param name="name">Name of resource</param>
        /// <returns>Content of resource. If resource not found, null.</returns>
        public string GetManifestResourceString(string name)
        {
            // The default is UTF-8 without a byte order mark. StreamReader still honours a byte
            // order mark if the resource begins with one.
            return GetManifestResourceString(name, ResourceEncoding);
        }

        /// <summary>
        /// Both return null when the assembly has no resource under these exact names.
        /// </summary>
        internal string GetDefaultEmbeddedPublicKey => GetManifestResourceString(DefaultPublicKeyName);
        internal Stream GetDefaultTargetConfig => GetManifestResourceStream(DefaultTargetConfig);

        /// <summary>
        /// Get the attribute value of assembly.
        /// </summary>
        /// <typeparam name="T">Attribute achieved</typeparam>
        /// <returns>Attribute Value</returns>
        private T GetAttribute<T>() where T : Attribute
        {
            // Attribute.GetCustomAttribute returns null when the assembly has no attribute of type
            // T.
            return (T)Attribute.GetCustomAttribute(_assembly, typeof(T));
        }

    }
}

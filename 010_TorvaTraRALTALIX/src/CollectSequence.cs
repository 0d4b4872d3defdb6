using System.IO;
using System.Management.Automation.Runspaces;
using System.Security.Principal;
using System.Xml.Serialization;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Function class that processes Sequence Setteings
    /// </summary>
    public static class CollectSequence
    {
        /// <summary>
        /// Type names a sequence step can carry. They are kept as constants so that every
        /// comparison uses the same spelling.
        /// </summary>
        public const string TypeCommand = "command";
        public const string TypeClass = "class";
        public const string TypeMethod = "method";
        public const string TypeScript = "script";
        public const string TypeCheck = "check";
        public const string TypeParam = "param";

        /// <summary>
        /// Read the setting file that describes the Sequence
        /// </summary>
        /// <param name="path">Path to the setting file of Sequence</param>
        /// <returns>Setting file that deserialized</returns>
        public static SequenceDatas ReadConfig(string path)
        {
            SequenceDatas result = null;
            // A missing file falls back to the sequence embedded in the assembly. A file that
            // exists but does not parse throws instead of falling back.
            if (!File.Exists(path)) {
                // If the default resource is not embedded, the stream is null and the StreamReader
                // constructor throws ArgumentNullException.
                using (StreamReader sr = new StreamReader(AssemblyInfoMng.Executing.GetDefaultTargetConfig)) {
                    var serializer = new XmlSerializer(typeof(SequenceDatas));
                    result = serializer.Deserialize(sr) as SequenceDatas;
                }
            } else {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                    var serializer = new XmlSerializer(typeof(SequenceDatas));
                    result = serializer.Deserialize(fs) as SequenceDatas;
                }
            }
            return result;
        }




    }
}

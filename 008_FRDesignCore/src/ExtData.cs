/*
 * Data contracts for a JSON list of key and path pairs. Each pair can read its text file, relative
 * to a given directory, into a TextContent tagged with the pair's key.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;
using System.IO;


namespace FRDesignCore
{
    /****************************************************************************************/
    //  TextDataDefine
    /****************************************************************************************/
    [DataContract]
    public class TextDataDefine
    {

        /// <summary> Key</summary>
        [DataMember(Name = "Key")]
        public string Key { get; set; }

        /// <summary> Text path</summary>
        [DataMember(Name = "Value")]
        public string DataPath { get; set; }

        public TextContent CreateContent(string dir)
        {
            var text = string.Empty;
            // If either the path or the directory is null or empty, no file is read and the
            // content gets an empty string, so a missing entry still yields a keyed TextContent.
            if (!string.IsNullOrEmpty(DataPath) && !string.IsNullOrEmpty(dir))
            {
                text = ReadTextUtil.ReadFile(Path.Combine(dir, DataPath));
            }
            return new TextContent(Key , text);
        }
    }


    /****************************************************************************************/
    //  DataSourceRoot
    /****************************************************************************************/
    [DataContract]
    public class DataSourceRoot
    {
        /// <summary> Text path list</summary>
        [DataMember(Name = "PathList")]
        public List<TextDataDefine> PathList { get; set; }
    }
}

/*
 * Converts objects through the data-contract serializers. One method copies an object into a
 * related contract type by writing it to XML in memory and reading it back. The other two
 * deserialize JSON, either from a string or from a UTF-8 file named by path. The file variant
 * rethrows read and parse failures as DataAccessException.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using FRDesignCore.Properties;


namespace FRDesignCore
{
    /// <summary>
    /// コレクションシリアライザ
    /// </summary>
    public static class CollectSerializer
    {
        #region Public Method

        /// <summary>
        /// Members of T1's contract that are missing from the XML written for T2 keep their default
        /// values, and the result is a new object built by deserialization, separate from baseObj.
        /// </summary>
        public static T1 BaseToInheritObject<T1, T2>(T2 baseObj) where T1 : T2
        {
            using (MemoryStream ms = new MemoryStream())
            {
                //コレクションをシリアライズ
                DataContractSerializer dcs1 = new DataContractSerializer(typeof(T2));
                dcs1.WriteObject(ms, baseObj);
                // Rewinds the stream so the second serializer reads the XML just written rather
                // than starting at its end.
                ms.Seek(0, SeekOrigin.Begin);
                DataContractSerializer dcs2 = new DataContractSerializer(typeof(T1));
                // Passing false skips the check of the root element name, so XML written under
                // T2's contract name can be read as T1. Max quotas lift the reader's size limits.
                return (T1)dcs2.ReadObject(XmlDictionaryReader.CreateTextReader(ms, XmlDictionaryReaderQuotas.Max), false);
            }
        }

        public static T JsonTextToObject<T>(string text)
        {
            // The text is trimmed and encoded as UTF-8 without a byte order mark before the JSON
            // serializer reads it.
            using (MemoryStream ms = new MemoryStream(new UTF8Encoding(false).GetBytes(text.Trim())))
            {
                ms.Position = 0;
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(ms);
            }
        }
        public static T JsonToObject<T>(string path)
        {
            //pathがnullか空の場合はnullを返す。
            if (string.IsNullOrEmpty(path))  return default(T);
            try
            {
                // The whole file goes through JsonTextToObject, so a JSON parse error also lands
                // in the handlers below, whose message names the path.
                using (var sr = new StreamReader(path, new UTF8Encoding(false)))
                {
                    return JsonTextToObject<T>(sr.ReadToEnd());
                }
            }
            catch (FileNotFoundException ex) { throw new DataAccessException(string.Format(Resources.Msg_Err_ReadDataSourceFailed, path) + "\r\n" + ex.Message, ex); }
            catch (Exception ex) { throw new DataAccessException(string.Format(Resources.Msg_Err_ReadDataSourceFailed, path) + "\r\n" + ex.Message, ex); }
        }
        #endregion Public Method
    }
}

using System;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Xml;
using TorvaTra.RALTALIX.Properties;

namespace TorvaTra.RALTALIX.Config
{
    /// <summary>
    /// Creates the named collector class (its params go to the constructor) and records its public
    /// properties as XML. A static class is not created; its static properties are recorded.
    /// </summary>
    public class ClassConfig : ConfigBase
    {
        public ClassConfig(Logger logger, Int32 timeout)
            : base(logger, timeout)
        {
        }

        public override bool Exec(ExecData data)
        {
            if (data == null) return false;

            String clazz = data.GetSingleParam(CollectSequence.TypeClass);
            if (String.IsNullOrEmpty(clazz)) return false;

            Type type = Type.GetType(clazz);
            if (type == null)
            {
                throw new GenerateClassException(String.Format(Resources.Msg_Err_GenerateClass, clazz));
            }

            Object obj = null;
            if (!(type.IsAbstract && type.IsSealed))
            {
                try
                {
                    obj = Activator.CreateInstance(type, data.GetParams(CollectSequence.TypeParam));
                }
                catch (Exception ex)
                {
                    throw new GenerateClassException(String.Format(Resources.Msg_Err_CreateInstanceError, clazz), ex.InnerException ?? ex);
                }
            }

            try
            {
                Data = XmlCompose.GetStrXmlElemWithoutEscape(type.Name, RecordProperties(type, obj));
            }
            finally
            {
                (obj as IDisposable)?.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Values of this assembly's classes, lists and dictionaries are recorded element by
        /// element; any other value by its text.
        /// </summary>
        private static string Record(string tag, Object value)
        {
            if (value == null || value is string || value is Enum || !(value is IEnumerable || value.GetType().Assembly == typeof(ClassConfig).Assembly))
            {
                return XmlCompose.GetStrXmlElem(tag, value?.ToString());
            }

            var sb = new StringBuilder();
            if (value is IDictionary dic)
            {
                foreach (DictionaryEntry entry in dic)
                {
                    sb.Append(Record(XmlConvert.EncodeLocalName(entry.Key.ToString()), entry.Value));
                }
            }
            else if (value is IEnumerable list)
            {
                foreach (Object item in list)
                {
                    sb.Append(Record(item?.GetType().Name ?? "Item", item));
                }
            }
            else
            {
                sb.Append(RecordProperties(value.GetType(), value));
            }
            return XmlCompose.GetStrXmlElemWithoutEscape(tag, sb.ToString());
        }

        /// <summary>
        /// The public instance and static properties of the type, indexers left out, each recorded.
        /// </summary>
        private static string RecordProperties(Type type, Object obj)
        {
            var sb = new StringBuilder();
            foreach (PropertyInfo pi in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                if (pi.GetIndexParameters().Length > 0) continue;
                sb.Append(Record(pi.Name, pi.GetValue(obj)));
            }
            return sb.ToString();
        }
    }
}

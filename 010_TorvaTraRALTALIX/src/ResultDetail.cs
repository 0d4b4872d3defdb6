using System;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace TorvaTra.RALTALIX
{
    /// <summary>
    /// Serialized with DataContract, so the JSON keys come from each DataMember Name (lowercase
    /// "index", "title", "type"...), not the property names. Renaming a property leaves the wire
    /// format unchanged, but changing a Name breaks readers of the JSON. Started and Finished are
    /// plain strings, so their format is whatever the caller writes.
    /// </summary>
    [DataContract]
    public class ResultDetail
    {
        /// <summary>
        /// 接收相应数据项的顺序号 
        /// </summary>
        [DataMember(Name = "index")]
        public int Index { get; set; }
        /// <summary>
        /// 接收相应数据项的中文显示名称 
        /// </summary>
        [DataMember(Name = "title")]
        public string Title { get; set; }
        /// <summary>
        /// 接收相应数据项数据的 类型 
        /// </summary>
        [DataMember(Name = "type")]
        public string OutType { get; set; }
        /// <summary>
        /// 接收相应数据项的 来源 
        /// </summary>
        [DataMember(Name = "source")]
        public string Source { get; set; }
        /// <summary>
        /// 接收相应数据项的 输出单元 
        /// </summary>
        [DataMember(Name = "output")]
        public string Output { get; set; }
        /// <summary>
        /// 接收相应数据项的 状态 
        /// </summary>
        [DataMember(Name = "status")]
        public int Status { get; set; }
        /// <summary>
        /// 接收相应数据项的完成相关的任何特殊信息或说明
        /// </summary>
        [DataMember(Name = "message")]
        public string Message { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember(Name = "started")]
        public string Started { get; set; }
        /// <summary>
        /// 完成时间
        /// </summary>
        [DataMember(Name = "finished")]
        public string Finished { get; set; }
    }
}

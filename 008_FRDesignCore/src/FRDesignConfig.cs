/*
 * Data contracts for a JSON file that lists report designs. Each design carries an ID, a
 * description, one result entry, one text entry and one table entry, plus a list of XML sources;
 * every entry has a name and an Enabled flag. XML entries also hold a display alias, an XSD
 * location, a data file name and Update and Insert flags. DataMember names are the JSON keys, so
 * renaming a property leaves the format unchanged, while changing a Name breaks existing files.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;


namespace FRDesignCore
{
    /****************************************************************************************/
    //  DesignDataSourceConfigTable  : テーブルデータ
    /****************************************************************************************/
    [DataContract]
    public class DesignDataSourceConfigTable
    {
        /// <summary>  名前</summary>
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary>  有効</summary>
        [DataMember(Name = "Enabled")]
        public bool Enabled { get; set; }

        /// <summary> テーブル定義  位置</summary>
        [DataMember(Name = "TableDefineLocation")]
        public string TableDefineLocation { get; set; }
    }

    /****************************************************************************************/
    //  DesignDataSourceConfigText　：文字列データ
    /****************************************************************************************/
    [DataContract]
    public class DesignDataSourceConfigText
    {
        /// <summary>  名前</summary>
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary>  有効</summary>
        [DataMember(Name = "Enabled")]
        public bool Enabled { get; set; }

        /// <summary>  テキスト定義  位置</summary>
        [DataMember(Name = "TextDefineLocation")]
        public string TextDefineLocation { get; set; }
    }

    /****************************************************************************************/
    //  DesignDataSourceConfigResult　：処理結果データ
    /****************************************************************************************/
    [DataContract]
    public class DesignDataSourceConfigResult
    {
        /// <summary>  名前</summary>
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary>  有効</summary>
        [DataMember(Name = "Enabled")]
        public bool Enabled { get; set; }

        /// <summary> データファイルの名前</summary>
        [DataMember(Name = "DataFileName")]
        public string DataFileName { get; set; }
    }


    /****************************************************************************************/
    //  DesignDataSourceConfigXML　：XML定義ファイルの場所　と　XMLファイルの位置　
    /****************************************************************************************/
    [DataContract]
    public class DesignDataSourceConfigXML
    {
        /// <summary>  名前</summary>
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary>  有効</summary>
        [DataMember(Name = "Enabled")]
        public bool Enabled { get; set; }

        /// <summary> 表示名</summary>
        [DataMember(Name = "Alias")]
        public string Alias { get; set; }

        /// <summary> XSDファイルの場所</summary>
        [DataMember(Name = "XSDLocation")]
        public string XSDLocation { get; set; }

        /// <summary> XMLファイルの場所</summary>
        [DataMember(Name = "DataFileName")]
        public string DataFileName { get; set; }

        /// <summary> 更新削除</summary>
        [DataMember(Name = "Update")]
        public bool Update { get; set; }

        /// <summary> 新規作成</summary>
        [DataMember(Name = "Insert")]
        public bool Insert { get; set; }
    }


    /****************************************************************************************/
    //  DesignDataSourceConfig : 新フォーマットチェック用クラス
    /****************************************************************************************/
    [DataContract]
    public class DesignDataSourceConfig
    {
        /// <summary> 定義ID　：レポートファイル等IDに使う</summary>
        [DataMember(Name = "DefineID")]
        public string DefineID { get; set; }

        /// <summary> バージョン 説明</summary>
        [DataMember(Name = "Description")]
        public string Description { get; set; }

        /// <summary> 処理結果</summary>
        [DataMember(Name = "ResultData")]
        public DesignDataSourceConfigResult ResultData { get; set; }

        /// <summary>
        /// Text source entry, read from the TextData key. When that key is absent the deserializer
        /// leaves this property null, so consumers must check it before reading TextDefineLocation.
        /// </summary>
        [DataMember(Name = "TextData")]
        public DesignDataSourceConfigText TextData { get; set; }

        /// <summary>
        /// Table source entry, read from the TableData key; like TextData it is null when the key
        /// is missing. Its Enabled flag is a JSON boolean here, unlike the parsed string used by
        /// TableDefine.
        /// </summary>
        [DataMember(Name = "TableData")]
        public DesignDataSourceConfigTable TableData { get; set; }

        /// <summary> XMLデータ</summary>
        [DataMember(Name = "XMLDataList")]
        public List<DesignDataSourceConfigXML> XMLDataList { get; set; }
    }

    /****************************************************************************************/
    //  DesignDataSourceConfigRoot
    /****************************************************************************************/
    [DataContract]
    public class DesignDataSourceConfigRoot
    {
        /// <summary> デザイン定義リスト</summary>
        [DataMember(Name = "Designs")]
        public List<DesignDataSourceConfig> Designs { get; set; }
    }
}

using System;

namespace SelteRa
{
    /// <summary>
    /// AWS S3の各種オブジェクトのメタデータを格納するクラス
    /// </summary>
	public class AwsS3MetaDataInfo
	{

        /// <summary>キー</summary>
		public string Key { get; set; }
        /// <summary>名称</summary>
        public string Name { get; set; }
        /// <summary>バケット/ファイル/フォルダのサイズ</summary>
        public long Size { get; set; }
        /// <summary>ファイル/フォルダのオーナー</summary>
        public string Owner { get; set; }
        /// <summary>最終更新日</summary>
        public DateTime LastModified { get; set; }
        /// <summary>タグ</summary>
        public String Tag { get; set; }
    }

}

/*
 * Loads an S3 Inventory manifest.json from a local file into an InventoryManifest as soon as the
 * object is built, so Manifest is filled whenever construction succeeds. The JSON is read with
 * DataContractJsonSerializer, and InventoryManifest and InventoryFile map its member names through
 * DataMember attributes. Among them are fileSchema, the comma-separated column list that
 * BradenoS3InventoryGetInfo takes, and files, which lists the data files of the report.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace SelteRa
{   
    /// <summary>
    /// manifest.jsonの情報を取り出すクラス
    /// </summary>
    public class BradenoS3InventoryManifest
    {
        /// <summary>
        /// インベントリリストの内容
        /// </summary>
        public InventoryManifest Manifest { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="manifestPath">manifest.jsonのfullパス</param>
        public BradenoS3InventoryManifest(string manifestPath)
        {
            // Reads at construction, so any read or parse error leaves no instance behind.
            ReadManifest(manifestPath);
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~BradenoS3InventoryManifest()
        {
           
        }

        /// <summary>
        /// インベントリ目次：manifest.jsonのファイルパスを指定して,内容を読みインスタンス変数に格納する
        /// </summary>
        /// <param name="manifestPath">manifest.jsonのfullパス</param>
        private void ReadManifest(string manifestPath)
        {
            // JSON形式のデータをログ出力＆コンソール出力＆メールメッセージに表示したいのでユーザ定義型の変数に格納する
            DataContractJsonSerializer jsonSer =new DataContractJsonSerializer(typeof(InventoryManifest));

            // Errors, a missing file included, are passed up to whoever built the object.
            try
            {
                // ファイルストリームの読み込み
                using (FileStream fs = new FileStream(manifestPath, FileMode.Open, FileAccess.Read))
                {
                    // The whole stream is parsed at once; JSON members without a matching
                    // DataMember are ignored, and absent ones leave their property null.
                    Manifest = (InventoryManifest)jsonSer.ReadObject(fs);
                }
            }
            catch (FileNotFoundException e)
            {
                throw e;
            }
            catch (System.Exception e)
            {
                throw e;
            }        
        }
    }

    /// <summary>
    /// manifest.jsonのClass
    /// </summary>
    [DataContractAttribute]
    public class InventoryManifest
    {
        /// <summary>
        /// 本ファイルを出力したBucket
        /// </summary>
        [DataMember(Name = "sourceBucket")]
        public string sourceBucket { get; set; }

        /// <summary>
        /// 出力先バケット
        /// </summary>
        [DataMember(Name = "destinationBucket")]
        public string destinationBucket { get; set; }

        /// <summary>
        /// 本ファイルの形式のバージョン
        /// </summary>
        [DataMember(Name = "version")]
        public string version { get; set; }
        
        /// <summary>
        /// データファイルの内部形式
        /// </summary>
        [DataMember(Name = "fileFormat")]
        public string fileFormat { get; set; }

        /// <summary>
        /// データファイルのスキーマ(カンマ区切りの項目名)
        /// </summary>
        [DataMember(Name = "fileSchema")]
        public string fileSchema { get; set; }

        /// <summary>
        /// データファイル一覧のリスト
        /// </summary>
        [DataMember(Name = "files")]
        public List<InventoryFile> files { get; set; }
    }

    /// <summary>
    ///  データファイル一覧のリストのコンテンツ情報
    /// </summary>           
    [DataContractAttribute]
    public class InventoryFile
    {
        /// <summary>
        /// データファイル名
        /// </summary>
        [DataMember(Name = "key")]
        public string key { get; set; }

        /// <summary>
        /// Gzip後のデータファイルのバイトサイズ
        /// </summary>
        [DataMember(Name = "size")]
        public string size { get; set; }

        /// <summary>
        /// Base64 MD5 ダイジェスト（エンコードされたmd5）
        /// 何か調べたいときに使えるかもしれない
        /// </summary>
        [DataMember(Name = "MD5checksum")]
        public string MD5checksum { get; set; }
    }
}

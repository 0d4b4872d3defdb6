/*
 * Builds a list of S3 Inventory configurations for one bucket, each paired with the newest dated
 * report folder found under its destination. Three entry points fill List: paging through every
 * configuration of the bucket, fetching configurations by ID, or taking inventory folder keys
 * directly. The first two turn destination prefix, bucket and ID into a slash key and a backslash
 * path with inventoryFolderFormat. All three then ask GetLatestManifestFolderName for the newest
 * report folder and drop any entry without one. Each call replaces List, the Teltatro passed in
 * must already hold a client, and failures leave as SelteRaSvcException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Amazon.S3;
using Amazon.S3.IO;
using Amazon.S3.Model;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SelteRa
{
    /// <summary>
    /// 各インベントリリストの格納先や最新レポートの名称、インベントリ設定のAPI
    /// の出力情報などを格納するクラス
    /// </summary>
    public class BradenoInventoryConfiguration : InventoryConfiguration
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BradenoInventoryConfiguration()
            : base()
        {

        }

        /// <summary>
        /// 調査対象バケット内のインベントリが格納されているフォルダへの絶対パス
        /// Windows環境下ではパスの区切り文字を”/”でなく”\”で取る
        /// </summary>
        public string InventoryDirPath { get; set; }

        /// <summary>
        /// 調査対象バケット内のインベントリが格納されているフォルダへのS3キー
        /// </summary>
        public string InventoryDirKey { get; set; }

        /// <summary>
        /// 最新レポートの名称(yyyy-MM-ddTHH-mmZ)
        /// </summary>
        public string LatestManifestFolderName { get; set; }


    }

    /// <summary>
    /// バケット内のインベントリ設定を行うクラス
    /// </summary>
    public class BradenoBucketInventoryConfigurations
    {
        /// <summary>
        /// 対象バケットのBomInventoryConfiguration型リスト
        /// </summary>
        public List<BradenoInventoryConfiguration> List { get; set; }

        /// <summary>
        /// 対象バケットの名称
        /// </summary>
        private string _bucket;

        /// <summary>
        /// AWSのS3クラス
        /// </summary>
        private Teltatro _s3;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="s3">BradenoS3クラスで作成したS3インスタンス</param>
        /// <param name="bucket">対象バケット名称</param>
        public BradenoBucketInventoryConfigurations(Teltatro s3 , string bucket)
        {
            // Only the reference is kept and Client is read from it at each S3 call, so a later
            // SetS3Client on the same Teltatro takes effect here too.
            _s3 = s3;
            _bucket = bucket;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~BradenoBucketInventoryConfigurations()
        {
            if (this.List != null)
            {
                this.List.Clear();
            }
        }

        /// <summary>
        /// S3のListInventoryConfigurations APIから得た情報からインベントリ設定をListに格納
        /// </summary>
        /// <returns>リストの要素数</returns>
        /// <exception cref="SelteRaSvcException">AWSのエラーコード組</exception>
        public int SetListConfig()
        {
            // A fresh list on every call, so if an exception interrupts the run, List keeps only
            // the entries added before it.
            this.List = new List<BradenoInventoryConfiguration>();
            // An empty token asks for the first page; later passes send the token the previous
            // response returned.
            String nextToken = String.Empty;
            bool finFlg = false;

            try
            {
                // One request per page; the loop stops once a response gives a null or empty
                // NextToken, so a bucket with no configurations still costs one request.
                while (!finFlg)
                {
                    // APIでレスポンスで返ってくるトークン
                    ListBucketInventoryConfigurationsResponse response =
                        _s3.Client.ListBucketInventoryConfigurations(
                            new ListBucketInventoryConfigurationsRequest()
                            {
                                BucketName = _bucket,
                                ContinuationToken = nextToken
                            });

                    // An entry is considered for every configuration on the page, with no check of
                    // whether it is enabled; only those with an existing dated report folder are
                    // kept.
                    foreach (InventoryConfiguration config in response.InventoryConfigurationList)
                    {
                        // PrefixからprefixDirPathを作成する
                        string prefix = config.Destination.S3BucketDestination.Prefix;
                        string inventoryId = config.InventoryId;
                        // Example: prefix "inv", bucket "src", ID "daily" give key
                        // "inv/src/daily/" here and path "inv\src\daily\" below; the key is stored
                        // for callers, while the folder lookup uses the path.
                        string keyInventoryFolderPath
                            = inventoryFolderFormat(prefix, _bucket, inventoryId, "/");
                        string pathInventoryFolderPath
                            = inventoryFolderFormat(prefix, _bucket, inventoryId, "\\");

                        // Inventoryレポートのある日付を探してフォルダ名を取得する
                        string latestReportName = GetLatestManifestFolderName(pathInventoryFolderPath);

                        // フォルダがなければList格納対象外
                        if (latestReportName != null)
                        {
                            // Only InventoryId and Destination are copied from the API object; the
                            // other settings of the configuration are not carried into the entry.
                            var bradenoConfig = new BradenoInventoryConfiguration();
                            bradenoConfig.InventoryId = inventoryId;
                            bradenoConfig.Destination = config.Destination;
                            bradenoConfig.InventoryDirKey = keyInventoryFolderPath;
                            bradenoConfig.InventoryDirPath = pathInventoryFolderPath;
                            bradenoConfig.LatestManifestFolderName = latestReportName;

                            this.List.Add(bradenoConfig);
                        }
                    }
                    // 次ページがあれば、トークンを取得してもう一回繰り返す
                    // 次ページがなければ、トークンではなくnull値が戻る
                    // 再度APIにアクセスした時にトークンが戻ってくるはずだか、
                    // マニュアル等の記載に基づいて実装
                    nextToken = response.NextToken;
                    finFlg = string.IsNullOrEmpty(nextToken);
                }

                // Number of kept entries, which can be fewer than the configurations the API
                // returned.
                return this.List.Count();
            }
            catch (AmazonS3Exception e)
            {
                // S3 service errors are wrapped as they are.
                throw new SelteRaSvcException(e.Message, e);
            }
            catch (System.Exception e)
            {
                // Any other error becomes an AmazonS3Exception built from its inner exception when
                // there is one, else from itself, so callers handle one exception type.
                var ex = new AmazonS3Exception(e.InnerException == null ? e : e.InnerException);
                throw new SelteRaSvcException(ex.Message, ex);
            }
        }

        /// <summary>
        /// S3のListInventoryConfigurations APIから得た情報からインベントリ設定をListに格納
        /// </summary>
        /// <param name="inventoryIdList">インベントリIDのリスト</param>
        /// <returns>リストの要素数</returns>
        /// <exception cref="SelteRaSvcException">AWSのエラーコード組</exception>
        public int SetListConfig(List<string> inventoryIdList)
        {
            try
            {
                // Replaced before the loop; a null inventoryIdList then fails in foreach and is
                // reported as SelteRaSvcException.
                this.List = new List<BradenoInventoryConfiguration>();

                foreach (string inventoryId in inventoryIdList)
                {
                    // One request per ID in list order; an ID given twice yields two entries if
                    // its folder exists.
                    GetBucketInventoryConfigurationResponse response =
                        _s3.Client.GetBucketInventoryConfiguration(
                            new GetBucketInventoryConfigurationRequest()
                            {
                                BucketName = _bucket,
                                InventoryId = inventoryId
                            }
                        );

                    // A missing response, configuration or destination skips that ID silently
                    // rather than failing the whole call.
                    if (response != null && response.InventoryConfiguration != null
                        && response.InventoryConfiguration.Destination != null)
                    {
                        // 書き出し先＋バケット＋インベントリIDをフォルダパスに変換
                        string prefix = response.InventoryConfiguration.Destination.S3BucketDestination.Prefix;
                        string keyInventoryFolderPath 
                            = inventoryFolderFormat(prefix, _bucket, inventoryId, "/");
                        string pathInventoryFolderPath
                            = inventoryFolderFormat(prefix, _bucket, inventoryId, "\\");

                        // Inventoryレポートのある日付を探してフォルダ名を取得する
                        string latestReportName = GetLatestManifestFolderName(pathInventoryFolderPath);

                        // フォルダがなければList格納対象外
                        if (latestReportName != null)
                        {
                            // InventoryId comes from the caller's list, not from the response.
                            var bradenoConfig = new BradenoInventoryConfiguration();
                            bradenoConfig.InventoryId = inventoryId;
                            bradenoConfig.Destination
                                = response.InventoryConfiguration.Destination;
                            bradenoConfig.InventoryDirKey = keyInventoryFolderPath;
                            bradenoConfig.InventoryDirPath = pathInventoryFolderPath;
                            bradenoConfig.LatestManifestFolderName = latestReportName;

                            this.List.Add(bradenoConfig);
                        }
                    }
                }

                return this.List.Count();
            }
            catch (AmazonS3Exception e)
            {
                throw new SelteRaSvcException(e.Message, e);
            }
            catch (System.Exception e)
            {
                var ex = new AmazonS3Exception(e.InnerException == null ? e : e.InnerException);
                throw new SelteRaSvcException(ex.Message, ex);
            }
        }

        /// <summary>
        /// 入力したインベントリ格納先フォルダパス情報から
        /// リストを作成するメソッド
        /// </summary>
        /// <param name="inventoryDirKeyList">インベントリ格納フォルダへのS3キー</param>
        /// <returns>リストの要素数</returns>
        public int SetListConfigForDirKey(List<string> inventoryDirKeyList)
        {
            try
            {
                // No inventory API is called here; each key is used directly as the inventory
                // folder, so these entries have no InventoryId or Destination.
                this.List = new List<BradenoInventoryConfiguration>();
                
                foreach (string inventoryDirKey in inventoryDirKeyList)
                {
                    // Example: "inv/src/daily/" becomes "inv\src\daily\", the backslash form the
                    // folder lookups are given.
                    string inventoryDirPath = inventoryDirKey.Replace('/', '\\');

                    // フォルダが存在しなければList格納対象外
                    if (TeltatroCommon.IsExicstS3Folder(_s3, _bucket, inventoryDirPath))
                    {
                        // Inventoryレポートのある日付を探してフォルダ名を取得する
                        string latestReportName = GetLatestManifestFolderName(inventoryDirPath);

                        // A folder that exists but holds no dated report subfolder is dropped too.
                        if (latestReportName != null)
                        {
                            var bradenoConfig = new BradenoInventoryConfiguration();
                            bradenoConfig.InventoryDirKey = inventoryDirKey;
                            bradenoConfig.InventoryDirPath = inventoryDirPath;
                            bradenoConfig.LatestManifestFolderName = latestReportName;

                            this.List.Add(bradenoConfig);
                        }
                    }
                }
                return this.List.Count();
            }
            catch (Exception e)
            {
                // There is no separate AmazonS3Exception catch here, so S3 errors are also
                // rewrapped through their inner exception when one is present.
                var ex = new AmazonS3Exception(e.InnerException == null ? e : e.InnerException);
                throw new SelteRaSvcException(ex.Message, ex);
            }
            
        }

        /// <summary>
        /// 最新レポートフォルダフォルダ名を見つける(2016-04-06T02-03Zの書式)
        /// </summary>
        /// <param name="inventoryDirPath">上記フォルダへのパス</param>
        /// <returns>2015-04-23T01-32Z</returns>
        /// <exception cref="SelteRaSvcException">AWSのエラーコード組</exception>
        private string GetLatestManifestFolderName(string inventoryDirPath)
        {
            // Returns null when the folder does not exist or has no direct subfolder whose name
            // matches the date form; otherwise the newest one. Example: subfolders
            // "2016-04-06T02-03Z", "2015-04-23T01-32Z" and "data" leave the two dated ones, which
            // are parsed as times with the invariant culture and sorted newest first, so
            // "2016-04-06T02-03Z" is returned.
            try
            {
                // フォルダ形式
                Regex datePattern = new Regex(TeltatroConstants.S3_INVENTORY_MNIFEST_FOLDER_FORM);

                // S3上のインベントリディレクトリのinfo
                S3DirectoryInfo s3dirInfo = new S3DirectoryInfo(_s3.Client, _bucket, inventoryDirPath);

                // return テンプレートに違反する場合のフォルダは対象外
                // 例外パターンはここで吸収する
                if (!s3dirInfo.Exists) return null;

                // インベントリフォルダ以下のサブディレクトリからyyyy-MM-ddTHH-mmZ形式のみ抽出
                S3DirectoryInfo[] manifestList
                    = s3dirInfo.GetDirectories("*",SearchOption.TopDirectoryOnly )
                        .Where(o => datePattern.IsMatch(o.Name)).ToArray() ;

                // 結果なし
                if (manifestList == null || manifestList.Count() == 0) return null;
                
                //日付で降順ソート
                return  manifestList.OrderByDescending(o => DateTime.ParseExact(
                                            o.Name, "yyyy-MM-ddTHH-mmZ", 
                                            DateTimeFormatInfo.InvariantInfo, 
                                            DateTimeStyles.NoCurrentDateDefault))
                                        .First().Name;
            }
            catch (AmazonS3Exception e)
            {
                throw new SelteRaSvcException(e.Message, e);
            }
            catch (System.Exception e)
            {
                var ex = new AmazonS3Exception(e.InnerException == null ? e : e.InnerException);
                throw new SelteRaSvcException(ex.Message, ex);
            }
        }

        /// <summary>
        /// フォルダディレクトリを形成するメソッド
        /// </summary>
        /// <param name="prefix">Amazon S3インベントリ書き出し先プレフィックス</param>
        /// <param name="bucket">Amazon S3バケット名</param>
        /// <param name="inventoryid">インベントリID</param>
        /// <param name="delim">区切り文字</param>
        /// <returns>インベントリ記載先ディレクトリパス</returns>
        private string inventoryFolderFormat(string prefix , string bucket , 
            string inventoryid , string delim)
        {
            // 書き出し先＋バケット＋インベントリIDのディレクトリを形成
            if (!string.IsNullOrEmpty(prefix))
            {
                // Example: prefix "inv", bucket "src", ID "daily" and delim "/" give
                // "inv/src/daily/"; a null or empty prefix falls through to "src/daily/". Either
                // way the result ends with the delimiter.
                return prefix + delim + bucket + delim + inventoryid + delim;
            }
            // Without a prefix the reports lie under bucket and ID alone.
            return bucket + delim + inventoryid + delim;
        }
    }
}

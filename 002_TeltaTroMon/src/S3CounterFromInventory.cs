/*
 * Counts objects and bytes in an S3 bucket from its inventory reports. SetCounter drives the work
 * in order: it builds inventory configurations from the inventoryroot or inventoryid parameters,
 * downloads each configuration's latest manifest.json and then the data files that manifest lists,
 * gunzips them into a data_decompress folder, reads them for count and size, and finally prunes
 * older manifest folders. Counters and settings are static fields, so every instance shares them
 * and each new instance resets them. A download or decompression is skipped when its target
 * exists, unless a _FAILED marker beside it is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using SelteRa;
using System.Threading;

namespace TeltaTroMon
{
    class S3CounterFromInventory : IS3Counter
    {
        //オブジェクトカウンターは静的
        #region メンバ変数定義
        private static SelteRaLogger _logger;
        /// <summary>
        /// The constructor replaces these on every call, so the most recently constructed
        /// instance's client, parameters and logger are the ones all instances use.
        /// </summary>
        private static Teltatro _s3;
        private static Parameter _param;
        /// <summary>
        /// Empty until SetDownloadFolder runs. SetCounter tests for empty to set it on first use,
        /// and once set it always ends in "AWS_S3_INVENTORY\".
        /// </summary>
        private static string _downloadRootPath;
        /// <summary>
        /// Rebuilt for each bucket by SetInventoryConfigs and then walked by the manifest download
        /// loop in SetCounter.
        /// </summary>
        private static BradenoBucketInventoryConfigurations _inventoryConfigs;
        
        /// <summary>
        /// _total rises once per inventory configuration whose files were read, not once per
        /// bucket. _count and _size sum the object count and byte size those reads report.
        /// </summary>
        private static int _total;
        private static Int64 _count;
        private static Int64 _size;
        #endregion

        #region メンバ取得メソッド
        public Int64 GetCount()
        {
            return _count;
        }

        public Int64 GetSize()
        {
            return _size;
        }

        public int GetTotal()
        {
            return _total;
        }

        /// <summary>
        /// Zeroes only the three counters and leaves the download root and configurations in place.
        /// default(int) widens to zero for the Int64 fields.
        /// </summary>
        public void ResetCounter()
        {
            _total = default(int);
            _count = default(int);
            _size = default(int);
        }
        #endregion

        //リクエストAPIから呼ばれる引数にロガーがないのでロガーを変数に保存しておいてあとで使用する
        public S3CounterFromInventory(Teltatro s3, Parameter param, SelteRaLogger logger)
        {
            // Because these are static, constructing a second counter zeroes the totals seen
            // through any earlier instance. Clearing the root path makes the next SetCounter call
            // SetDownloadFolder again.
            _s3 = s3;
            _param = param;
            _logger = logger;
            _total = 0;
            _downloadRootPath = "";
            _count = 0;
            _size = 0;
        }

        #region メソッド
        //インベントリのダウンロード先を設定する（ない場合はテンポラリフォルダを設定）
        public void SetDownloadFolder()
        {
            //ダウンロードフォルダの設定
            _downloadRootPath = !_param.IsNullOrEmpty("downloadpath") ? _param.GetValue("downloadpath") : Path.GetTempPath();

            // When downloadpath is empty the system temp path is used. The fixed subfolder is then
            // appended with exactly one separator, so "D:\work" and "D:\work\" both become
            // "D:\work\AWS_S3_INVENTORY\".
            _downloadRootPath += (_downloadRootPath.EndsWith("\\") ? "AWS_S3_INVENTORY\\" : "\\AWS_S3_INVENTORY\\");

            //保存する場所がなければ作る
            if (!Directory.Exists(_downloadRootPath))
            {
                Directory.CreateDirectory(_downloadRootPath);
            }

            _logger.WriteLog("set inventory download folder [{0}]", _downloadRootPath);
        }

        //バケットでプレフィックスを作って、ダウンロードパスを設定する
        public void SetDownloadBucketFolder(string bucket, out string downloadPath)
        {
            // No separator is added because the root already ends in a backslash. For example,
            // root "C:\Temp\AWS_S3_INVENTORY\" and bucket "logs" give
            // "C:\Temp\AWS_S3_INVENTORY\logs", and callers add their own backslash after it.
            downloadPath = _downloadRootPath + bucket;

            if (!Directory.Exists(downloadPath))
            {
                Directory.CreateDirectory(downloadPath);
            }
        }

        //バケット、インベントリIDでインベントリコンフィグを作る
        private int SetInventoryConfigById(string bucket, ref BradenoBucketInventoryConfigurations inventoryConfigs)
        {
            _logger.WriteLog("set inventory id list start");

            List<string> idList = new List<string>();
 
            if (!_param.IsNullOrEmpty("inventoryid"))
            {
                var list = _param.GetValue("inventoryid").Split(',');

                // Each comma-separated id is trimmed of ASCII spaces and then full-width spaces,
                // so "a, b" yields ["a","b"]. Empty entries such as those from ",," stay in the
                // list as empty strings.
                idList = list.Select(o => o.Trim(' ').Trim('　')).ToList();

                _logger.WriteLog("set inventory id list [{0}]", String.Join(", ", idList.ToArray()));
            }

            _logger.WriteLog("set inventory id list end");

            _logger.WriteLog("set inventory configurations start");

            int count = 0;
            
            if (idList.Count > 0)
            {
                // Ids given use the list overload, otherwise the parameterless overload is used.
                // The returned count is what SetCounter tests for zero to stop early.
                count = inventoryConfigs.SetListConfig(idList);
            }
            else
            {
                count = inventoryConfigs.SetListConfig();
            }

            _logger.WriteLog("set inventory configurations [{0}]", count.ToString());

            _logger.WriteLog("set inventory configurations end");

            return count;
        }

        //バケット、インベントリパスでインベントリコンフィグを作る
        private int SetInventoryConfigByPath(string bucket, ref BradenoBucketInventoryConfigurations inventoryConfigs)
        {
            _logger.WriteLog("set inventory directory list start");

            List<string> dirList = new List<string>();

            if (!_param.IsNullOrEmpty("inventoryroot"))
            {
                var list = _param.GetValue("inventoryroot").Split(',');

                // Entries are trimmed like ids and forced to end in "/", so "inv/daily,
                // inv/weekly/" becomes ["inv/daily/","inv/weekly/"].
                dirList = list.Select(o => o.Trim(' ').Trim('　')).Select(o => o.EndsWith("/") ? o : o + "/").ToList();

                _logger.WriteLog("set inventory directory list [{0}]", String.Join(", ", dirList.ToArray()));
            }

            _logger.WriteLog("set inventory directory list end");

            _logger.WriteLog("set inventory configurations start");

            int count = 0;

            // SetInventoryConfigs routes here only when inventoryroot is non-empty, so the
            // directory overload is called directly without an id-style fallback.
            count = inventoryConfigs.SetListConfigForDirKey(dirList);

            _logger.WriteLog("set inventory configurations [{0}]", count.ToString());

            _logger.WriteLog("set inventory configurations end");

            return count;
        }

        //バケット名でインベントリコンフィグをセットする
        private int SetInventoryConfigs(string bucket)
        {
            // A new configuration set replaces the previous bucket's. When both inventoryroot and
            // inventoryid are given, inventoryroot wins.
            _inventoryConfigs = new BradenoBucketInventoryConfigurations(_s3, bucket);

            int count = 0;

            if (!_param.IsNullOrEmpty("inventoryroot"))
            {
                count = SetInventoryConfigByPath(bucket, ref _inventoryConfigs);
            }
            else
            {
                count = SetInventoryConfigById(bucket, ref _inventoryConfigs);
            }

            return count;
        }

        //最新のインベントリのManifestをダウンロードする
        private void DownloadInventoryManifest(string bucket, BradenoInventoryConfiguration config, BradenoS3GetObject getobj, string downloadPath, ref DownloadInventory inventory)
        {
            try
            {
                // The local path uses InventoryDirPath with backslashes, while the S3 key below
                // uses InventoryDirKey with "/". A manifest already present locally is reused
                // without downloading it again.
                string downloadmanifestFolder = downloadPath + "\\" + config.InventoryDirPath + config.LatestManifestFolderName + "\\";
                string downloadmanifestFile = downloadmanifestFolder + "manifest.json";

                if (!File.Exists(downloadmanifestFile))
                {
                    BradenoS3GetObjectRequest request = new BradenoS3GetObjectRequest(bucket, config.InventoryDirKey + config.LatestManifestFolderName + "/manifest.json");
                    getobj.GetObject(request, downloadmanifestFile);
                }
                else
                {
                    _logger.WriteLog("already exists inventory manifest [{0}]", downloadmanifestFile);
                }

                inventory.DownloadManifestFilePath = downloadmanifestFile;
                inventory.DownloadManifestFolderPath = downloadmanifestFolder;

                // The data and data_decompress folders sit beside the manifest folders under the
                // configuration's directory. Every manifest version downloaded for that
                // configuration shares them, and DeleteInventory relies on this layout.
                inventory.DownloadInventoryFolderPath = downloadPath + "\\" + config.InventoryDirPath + "data\\";
                inventory.DecompressFolderPath = downloadPath + "\\" + config.InventoryDirPath + "data_decompress\\";
            }
            catch
            {
                // Logging then rethrowing aborts SetCounter for the whole bucket, and the counters
                // are left unchanged.
                _logger.WriteLog("download inventory manifest failed");
                throw;
            }
        }

        //インベントリのFileリストに書かれたインベントリファイルをダウンロードする
        private void DownloadInventoryFile(string bucket, BradenoS3GetObject getobj, InventoryFile file, string downloadInventoryPath)
        {
            string failedFile = downloadInventoryPath + "_FAILED";

            if (!File.Exists(downloadInventoryPath) || File.Exists(failedFile))
            {
                try
                {
                    BradenoS3GetObjectRequest request = new BradenoS3GetObjectRequest(bucket, file.key);
                    getobj.GetObject(request, downloadInventoryPath);

                    if (File.Exists(failedFile))
                    {
                        File.Delete(failedFile);
                    }
                }
                catch
                {
                    File.Create(failedFile);
                    throw;
                }
            }
            else
            {
                _logger.WriteLog("already exists inventory file [{0}]", downloadInventoryPath);
            }
        }

        //ダウンロードしたインベントリのFileを解凍する（ファイル名から.gzを削除して格納する）
        private void DecompressInventory(string downloadInventory, string dest)
        {
            string failedFile = dest + "_FAILED";

            // Uses the same marker scheme as DownloadInventoryFile: it decompresses when the
            // output is missing or dest_FAILED is left from an earlier attempt, and otherwise
            // keeps the existing file.
            if (!File.Exists(dest) || File.Exists(failedFile))
            {
                try
                {
                    GZip.Decompress(downloadInventory, dest);
                    if (File.Exists(failedFile))
                    {
                        File.Delete(failedFile);
                    }
                }
                catch
                {
                    File.Create(failedFile);
                    throw;
                }

                _logger.WriteLog("decompress inventory file [{0}]", dest);
            }
            else
            {
                _logger.WriteLog("already decompressed inventory file [{0}]", dest);
            }
        }

        //カウンターをセットする
        public int SetCounter(string bucket)
        {
            try
            {
                _logger.WriteLog("set counter {0} inventory start", bucket);

                _logger.WriteLog("set inventory configurations start");

                int inventoryCount = SetInventoryConfigs(bucket);

                // With no configurations the method returns 0 before any folder is created or
                // counter changed, rather than returning the accumulated _total.
                if (inventoryCount == 0)
                {
                    return 0;
                }

                _logger.WriteLog("set inventory configurations [inventory count : {0}]", inventoryCount.ToString());

                _logger.WriteLog("set inventory configurations end");

                _logger.WriteLog("create inventory download folder start");

                //ダウンロードフォルダーの設定がなければ取る
                if (string.IsNullOrEmpty(_downloadRootPath))
                {
                    SetDownloadFolder();
                }

                string downloadPath;

                SetDownloadBucketFolder(bucket, out downloadPath);

                _logger.WriteLog("create inventory download folder [{0}]", downloadPath);

                _logger.WriteLog("create inventory download folder end");


                _logger.WriteLog("download inventory manifest start");

                // One getter object serves both the manifest downloads and the data-file
                // downloads.
                BradenoS3GetObject _getobj = new BradenoS3GetObject(_s3);

                //インベントリファイルのManifestをダウンロードする
                //   └manifest.json
                List<DownloadInventory> _listDownloadInventory = new List<DownloadInventory>();
                // All manifests are fetched first so that every DownloadInventory has its folder
                // paths filled in before the data pass reads them.
                foreach (var config in _inventoryConfigs.List)
                {
                    DownloadInventory inventory = new DownloadInventory();

                    DownloadInventoryManifest(bucket, config, _getobj, downloadPath, ref inventory);

                    _logger.WriteLog("download inventory manifest [{0}]", inventory.DownloadManifestFilePath);

                    _listDownloadInventory.Add(inventory);
                }

                _logger.WriteLog("download inventory manifest end");


                _logger.WriteLog("download inventory files start");

                //Manifestからインベントリファイルのリストを取って、ファイルリストにあるインベントリをフォルダにダウンロードする
                //   ├data
                //   │   ├GZIP圧縮されたインベントリファイル
                //   └manifest.json
                for (int i = 0; i < _listDownloadInventory.Count(); i++)
                {
                    //Maniefestをロード
                    BradenoS3InventoryManifest inventoryManifest = new BradenoS3InventoryManifest(_listDownloadInventory[i].DownloadManifestFilePath);

                    // The parsed manifest is kept on the entry because the counting pass later
                    // needs its fileSchema.
                    _listDownloadInventory[i].Manifest = inventoryManifest;

                    string dataPath = _listDownloadInventory[i].DownloadInventoryFolderPath;

                    foreach (InventoryFile file in inventoryManifest.Manifest.files)
                    {
                        //Fileのフルパスからファイル名を取得
                        string fileName = file.key.Split('/').Last();

                        // The S3 key's last "/" segment becomes the local name, so key
                        // "a/b/data/x.csv.gz" is saved as "<data folder>x.csv.gz".
                        string downloadFilePath = dataPath + fileName;

                        // A failed download throws out of SetCounter. Files already fetched stay
                        // on disk and are reused on the next run.
                        DownloadInventoryFile(bucket, _getobj, file, downloadFilePath);

                        _listDownloadInventory[i].ListDownloadInventoryFilePath.Add(downloadFilePath);

                        _logger.WriteLog("download inventory file [{0}]", downloadFilePath);
                    }
                }

                _logger.WriteLog("download inventory files end");

                _logger.WriteLog("decompress inventory files start");

                //インベントリファイルを解凍する
                //   ├data_decompress
                //   │   ├解凍したインベントリファイル
                //   └data

                //拡張子gzを消す正規表現オブジェクト
                Regex rep = new Regex(@"\.gz$");

                for (int i = 0; i < _listDownloadInventory.Count(); i++)
                {
                    //フォルダがなければ作成
                    if (!Directory.Exists(_listDownloadInventory[i].DecompressFolderPath))
                    {
                        DirectoryInfo dir = Directory.CreateDirectory(_listDownloadInventory[i].DecompressFolderPath);

                        _logger.WriteLog("create decompress folder [{0}]", dir.FullName);
                    }

                    foreach (var in_file in _listDownloadInventory[i].ListDownloadInventoryFilePath)
                    {
                        //パスからファイル名を取得
                        string fileName = in_file.Split('\\').Last();
                        //拡張子gzをファイル名から削除し、解凍するフォルダと合わせてフルパス名を作る
                        string destFullPath = rep.Replace(_listDownloadInventory[i].DecompressFolderPath + fileName, "");

                        // The regex is anchored at the end of the path, so only a trailing ".gz"
                        // is removed. For example, "...\data\x.csv.gz" becomes
                        // "...\data_decompress\x.csv".
                        DecompressInventory(in_file, destFullPath);

                        _logger.WriteLog("decompress inventory file [{0}]", destFullPath);

                        _listDownloadInventory[i].ListDecompressInventoryFilePath.Add(destFullPath);
                    }
                }
                _logger.WriteLog("decompress inventory files end");


                _logger.WriteLog("get counter value from inventory files start");
                //オブジェクト数を取得する

                foreach (var inventory in _listDownloadInventory)
                {
                    _logger.WriteLog("get counter value from inventory files [{0}]", String.Join(", ", inventory.ListDecompressInventoryFilePath.ToArray()));

                    string strKey = _param.HasParam("objectkey") ? _param.GetValue("objectkey") : "";

                    //フォルダの場合の始まり文字調整
                    if (_param.GetValue("type") == "folder" && strKey.Length > 0)
                    {
                        // An empty key stays empty. Otherwise "logs/a" becomes "logs/a/", while
                        // "logs/a/" is unchanged.
                        strKey = strKey.EndsWith("/") ? strKey : strKey + "/";
                    }

                    // The last argument carries the key only when counting size with type file. In
                    // every other case it passes an empty string.
                    using (BradenoS3InventoryGetInfo info = new BradenoS3InventoryGetInfo(
                                                                    inventory.ListDecompressInventoryFilePath,
                                                                    inventory.Manifest.Manifest.fileSchema,
                                                                    _param.GetValue("type"),
                                                                    strKey,
                                                                    _param.GetValue("counter") == "size"
                                                                    && _param.GetValue("type") == "file" ? strKey : ""))
                    {

                        info.SetLogger(_logger);

                        //途中miss match cast Hiveなど異常の発生があったとき、リトライをする
                        for (int r = 0; r <= Constants.RETRY_COUNT_READ_INVENTORY_FILE; r++)
                        {
                            // The loop makes RETRY_COUNT_READ_INVENTORY_FILE + 1 attempts, with r
                            // running from 0 through that constant. An IOException waits
                            // RETRY_TIMESPAN_READ_INVENTORY_FILE and retries until the last
                            // attempt, then propagates. Any other exception propagates at once.
                            try
                            {
                                info.GetInfo();

                                break;
                            }
                            catch (IOException e)
                            {
                                _logger.WriteLog("read file error. Message [{0}] retry count[{1}]", e.Message, r);
                                //リトライカウンターが最大値を超えていたらエラーをスローする
                                if (r >= Constants.RETRY_COUNT_READ_INVENTORY_FILE)
                                {
                                    throw e;
                                }
                                //しばらく待つ
                                Thread.Sleep(Constants.RETRY_TIMESPAN_READ_INVENTORY_FILE);
                            }
                            catch (Exception e)
                            {
                                throw e;
                            }
                        }

                        // Counts are added only after a successful read, once per configuration,
                        // so a bucket with three configurations raises _total by three.
                        _count += info.Count;
                        _size += info.Size;
                        _total += 1;

                        _logger.WriteLog("get counter value from inventory files [SIZE : {0}] [NUMBER : {1}]", info.Size.ToString(), info.Count.ToString());
                    }
                }
                _logger.WriteLog("get counter value from inventory files end");


                _logger.WriteLog("delete inventory files start");

                // Pruning runs only after every configuration has been counted. It catches and
                // logs its own errors, so a failed cleanup never changes the returned total.
                DeleteInventory(_listDownloadInventory);

                _logger.WriteLog("delete inventory files end");

                // This is the static running total, which includes earlier buckets unless
                // ResetCounter was called in between.
                return _total;
            }
            catch
            {
                throw;
            }
        }

        //ダウンロードしたインベントリを削除する
        public void DeleteInventory(List<DownloadInventory> listDownloadInventory)
        {
            try
            {
                // Falls back to DEFAULT_INVENTORYCOUNT when inventorynumber is empty or
                // unparsable. A negative value makes Skip delete all matching folders, the same as
                // 0.
                Int32 keepNum = Int32.Parse(Constants.DEFAULT_INVENTORYCOUNT);

                if (!_param.IsNullOrEmpty("inventorynumber"))
                {
                    Int32 num = 0;

                    if (Int32.TryParse(_param.GetValue("inventorynumber"), out num))
                    {
                        keepNum = num;
                    }
                }
                //インベントリのフォルダ名から時刻形式を表す正規表現
                Regex regex = new Regex(@"\d{4}-\d{2}-\d{2}T\d{2}-\d{2}Z");

                //インベントリの情報からダウンロードフォルダの直下にあるインベントリのマニフェストフォルダを指定して、
                //指定した数残して古いものから削除する
                foreach (DownloadInventory inventory in listDownloadInventory)
                {
                    // Folders are sorted newest first and the first keepNum are skipped, so only
                    // older ones are deleted; with keepNum 0 all of them are deleted.
                    List<DirectoryInfo> delDirList = new DirectoryInfo(inventory.DownloadManifestFolderPath).Parent.GetDirectories("*", SearchOption.TopDirectoryOnly).
                                                    Where(sub => regex.IsMatch(sub.Name)).
                                                    OrderByDescending(sub => sub.Name).
                                                    Skip(keepNum).ToList();

                    //CSVのgzipファイル名から.gzを削除するため、正規表現
                    Regex rep = new Regex(@"\.gz$");

                    // The timestamp pattern is zero-padded, so name order is chronological order.
                    // Only folders matching it are selected, which keeps data and data_decompress
                    // out of the list.
                    foreach (var dir in delDirList)
                    {
                        // Each old folder's own manifest names the files that belong to it. They
                        // are removed by name from the shared data and data_decompress folders,
                        // and the folder itself is deleted only afterwards.
                        BradenoS3InventoryManifest manifest = new BradenoS3InventoryManifest(dir.FullName + "\\manifest.json");

                        foreach (var file in manifest.Manifest.files)
                        {
                            //Fileのフルパスからファイル名を取得
                            string fileName = file.key.Split('/').Last();

                            //ダウンロードしたGZip圧縮したインベントリファイルを削除
                            FileInfo gzip_infor = new FileInfo(inventory.DownloadInventoryFolderPath + fileName);

                            gzip_infor.Delete();

                            _logger.WriteLog("delete inventory files [gzip file={0}]", gzip_infor.FullName);

                            //ダウンロードしたCSVファイル名を取得する
                            string csvfileName = rep.Replace(fileName, "");

                            //CSVファイルを削除
                            FileInfo csv_infor = new FileInfo(inventory.DecompressFolderPath + csvfileName);
                            csv_infor.Delete();

                            _logger.WriteLog("delete inventory files [csv File={0}]", csv_infor.FullName);
                        }

                        dir.Delete(true);

                        _logger.WriteLog("delete inventory files [manifest folder={0}]", dir.FullName);
                    }
                }

            }
            catch (Exception e)
            {
                // Any failure, such as an old folder without manifest.json, stops the rest of the
                // pruning and is only logged with its message and source.
                string strErrMessage = string.Format("Message  : {0}", e.Message);
                strErrMessage += "\r\n";
                strErrMessage += string.Format("Source  : {0}", e.Source);

                _logger.WriteLog(strErrMessage);
            }
        }
        #endregion
    }
}

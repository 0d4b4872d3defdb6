/*
 * Totals rows of local, decompressed S3 Inventory CSV files. The constructor maps the column names
 * of the manifest's schema to field indexes. GetInfo(type) reads each file in the path list with
 * TextFieldParser, keeps rows matching the optional exact key and the prefix, adds their Size and
 * counts them by file or folder type. Count and Size then hold the totals of that run, and
 * GetInfo() uses the type last given by the constructor or SetType. The logger is static and
 * shared by all instances, and must be set before a run counts 1000 rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Amazon.S3.IO;
using Microsoft.VisualBasic.FileIO;


namespace SelteRa
{
    /// <summary>
    /// インベントリリストデータの情報(Key,Size,Owner)を取り出すクラス
    /// </summary>
    public class BradenoS3InventoryGetInfo : IAwsS3GetInfo,IDisposable
    {

        /// <summary>
        /// テキストの大きさ
        /// </summary>
        private long _size;

        /// <summary>
        /// 行数
        /// </summary>
        private long _count;

        /// <summary>
        /// 解凍されたデータファイルのフルパスを格納する文字列リスト
        /// </summary>
        private List<string> _pathList;

        /// <summary>
        /// 取得情報リスト
        /// </summary>
        public List<AwsS3MetaDataInfo> List { get; set; }

        /// <summary>
        /// 取得対象のprefix
        /// </summary>
        private string _prefix;

        /// <summary>
        /// 取得対象のfileKey
        /// </summary>
        private string _fileKey;

        /// <summary>
        /// CSVの取得情報項目
        /// </summary>
        private string _type;

        /// <summary>
        /// Key情報文字列があるインデックス
        /// </summary>
        private int _idxKey;

        /// <summary>
        /// Size情報文字列があるインデックス
        /// </summary>
        private int _idxSize;
        
        /// <summary>
        /// Owner情報文字列があるインデックス
        /// </summary>
        private int _idxOwner;

        /// <summary>
        /// LastModified情報文字列があるインデックス
        /// </summary>
        private int _idxLastModified;

        /// <summary>
        /// ETag情報文字列があるインデックス
        /// </summary>
        private int _idxETag;

        /// <summary>
        /// S3ロガークラスのインスタンス
        /// </summary>
        private static SelteRaLogger _logger;


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pathList">解凍されたデータファイルのフルパスを格納する文字列リスト</param>
        /// <param name="fileSchema">インベントリリスト概要レポートに記載されているスキーマ</param>
        /// <param name="type">取得情報内容(all , file , folder)</param>
        /// <param name="prefix">取得対象のprefix</param>
        /// <param name="fileKey">取得対象のfileKey</param>
        public BradenoS3InventoryGetInfo(List<string> pathList, string fileSchema, string type, string prefix, string fileKey)
        {
            // The list is kept by reference, so Dispose and the finalizer clearing it also empty
            // the caller's list.
            _pathList = pathList;
            // A null prefix becomes "", which every key starts with; an empty fileKey turns the
            // exact-key filter off.
            _prefix = string.IsNullOrEmpty(prefix) ? "" : prefix;
            _fileKey = string.IsNullOrEmpty(fileKey) ? "" : fileKey;


            // fileSchemaからインデックスを拾ってインスタンス変数にセット
            string[] schemaList = fileSchema.Split(TeltatroConstants.DELIMITER_INVENTORY_FILE_SCHEMA);

            // Example: schema "Bucket, Key, Size, LastModified" splits on ',' and trims spaces,
            // giving Key 1, Size 2, LastModified 3; Owner and ETag, being absent, keep index 0,
            // the first column. If a name appears twice, the later position wins.
            int i = 0;
            foreach (string item in schemaList)
            {
                string trimStr = item.Trim(' ');
                if (trimStr.Equals(TeltatroConstants.S3_INVENTORY_ITEM_KEY)) _idxKey = i;
                if (trimStr.Equals(TeltatroConstants.S3_INVENTORY_ITEM_SIZE)) _idxSize = i;
                if (trimStr.Equals(TeltatroConstants.S3_INVENTORY_ITEM_OWNER)) _idxOwner = i;
                if (trimStr.Equals(TeltatroConstants.S3_INVENTORY_ITEM_LASTMODIFIED)) _idxLastModified = i;
                if (trimStr.Equals(TeltatroConstants.S3_INVENTORY_ITEM_ETAG)) _idxETag = i;
                i++;
            }
            _type = type;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~BradenoS3InventoryGetInfo()
        {
            if (_pathList != null) _pathList.Clear();
        }

        /// <summary>
        /// Only empties the path list; the parser is already closed by its using block inside
        /// GetInfo.
        /// </summary>
        public void Dispose()
        {
            if (_pathList != null) _pathList.Clear();
        }

        /// <summary>
        /// 取得情報オブジェクトの数(all,file,folder取得における)
        /// </summary>
        public long Count
        {
            // Totals of the most recent GetInfo run, 0 before any run.
            get { return this._count; }
        }

        /// <summary>
        /// 取得情報オブジェクトの大きさ(all,file,folder取得における)
        /// </summary>
        public long Size
        {
            get { return this._size; }
        }


        /// <summary>
        /// 取得情報に用いるBOMタイプの設定
        /// </summary>
        /// <param name="type">取得情報タイプ</param>
        public void SetType(string type)
        {
            // Takes effect on the next parameterless GetInfo call.
            _type = type;
        }


        /// <summary>
        /// S3ロガークラスのインスタンス設定
        /// </summary>
        /// <param name="logger">S3ロガークラスのインスタンス</param>
        public void SetLogger(SelteRaLogger logger)
        {
            // The field is static, so this sets the logger for every instance.
            _logger = logger;
        }




        /// <summary>
        /// GetInfo()を動かすために必要なメソッド(Key,Size,Ownerのカウント)
        /// </summary>
        /// <param name="type">取得情報(all,file,folder)</param>
        /// <returns>取得情報の合計値</returns>
        public long GetInfo(string type)
        {
            // Both totals start from zero on each call, so they never add up across runs.
            this._count = 0;
            this._size = 0;

            // A Size field that long.Parse rejects, or a row too short for an index, ends the run
            // with that exception while the totals keep what was added so far.
            try
            {
                // データファイルの数分行う
                foreach (string filePath in this._pathList)
                {
                    // CSVの読み込みは、VBのインスタンスを使用する
                    // .NETにCSVを取り込むメソッドはあるが、TextFieldパーサという
                    // ヘッダがずれてたら行ごと落とすので、
                    // CSVのヘッダ情報が正常であることこに前提とし
                    // VBの汎用メソッドで行処理を実施する
                    // ※T_UNICODEのBOM付きであることを前提とし、文字コードはSJISで読み込む
                    using (TextFieldParser reader = new TextFieldParser(filePath, System.Text.Encoding.Default))
                    {
                        // Fields are split on commas; quoted fields are handled by the parser.
                        reader.TextFieldType = FieldType.Delimited;
                        reader.SetDelimiters(TeltatroConstants.DELIMITER_INVENTORY_FILE);

                        while (!reader.EndOfData)
                        {
                            // １行分切り出す
                            string[] colList = reader.ReadFields();
                            // fileKeyが指定された時はfileKeyに一致する行のみ処理する
                            if (!string.IsNullOrEmpty(_fileKey) && colList[_idxKey] != _fileKey) continue;

                            // マッチング情報がprefixを含む場合

                            if (colList[_idxKey].StartsWith(_prefix))
                            {
                                // サイズをとるパターン(prefix,fileKeyの指定範囲内)
                                _size += long.Parse(colList[_idxSize]);

                                // 何かの情報を取るパターン
                                switch (type)
                                {
                                    // Size was already added above for every matching row, so a
                                    // row skipped here by continue still counts toward Size.
                                    // Example: rows "a/" with 0 and "a/b.txt" with 5 give Count 1,
                                    // Size 5 for file and also Count 1, Size 5 for folder.
                                    // Continue inside the switch moves to the next CSV row and so
                                    // also skips the progress log.
                                    case TeltatroConstants.OBJECT_TYPE_FILE:
                                        if (TeltatroCommon.IsS3KeyFolder(colList[_idxKey]))
                                        {
                                            continue;
                                        }
                                        else _count++;
                                        break;

                                    // Counts only keys that IsS3KeyFolder reports as folders.
                                    case TeltatroConstants.OBJECT_TYPE_FOLDER:
                                        if (!TeltatroCommon.IsS3KeyFolder(colList[_idxKey]))
                                        {
                                            continue;
                                        }
                                        else _count++;
                                        break;

                                    // "all" and any unknown type, null included, go the same way
                                    // as "file": folder keys are left out of Count.
                                    case TeltatroConstants.OBJECT_TYPE_ALL:
                                    default:
                                        if (TeltatroCommon.IsS3KeyFolder(colList[_idxKey]))
                                        {
                                            continue;
                                        }
                                        else _count++;
                                        break;
                                }

                                // Runs only right after an increment, so Count is at least 1 here
                                // and the first log comes at 1000, then every further 1000.
                                if (_count % 1000 == 0) _logger.WriteLog("reading csv. row : {0}", _count.ToString());
           
                            }
                        }
                    }
                }

                // 全てのデータファイルを読んだらカウント値を返して終了
                return this._count;
            }
            catch (IOException e)
            {
                throw e;
            }
            catch (MalformedLineException e)
            {
                // Malformed CSV lines surface as BradenoMalformedLineException with the parser
                // error kept as the inner exception.
                throw new BradenoMalformedLineException(e.Message, e);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// GetInfoのラッパーメソッド()
        /// インスタンスに格納した型(all, file, folder)で結果を判定する
        /// </summary>
        /// <returns>カウント値</returns>
        /// <exception cref="SelteRaSvcException">指定した目次が存在しない時など</exception>
        public long GetInfo()
        {
            // The type used is the one last set on this instance by the constructor or SetType.
            return GetInfo(_type);
        }
    }
}

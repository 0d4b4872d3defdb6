/*
 * Counts objects and bytes in an S3 bucket by listing it through requests, and can also write the
 * listed keys and sizes to CSV files. The constructor stores the client, parameters and logger in
 * static fields, zeroes the counters and reads the output folder. SetCounter then lists one bucket
 * and prefix, adds the results to the shared counters, and calls OutputList when an out folder was
 * given and objects were found. Because the fields are static, every instance shares one set of
 * totals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SelteRa;

namespace TeltaTroMon
{
    class S3CounterFromRequest : IS3Counter
    {
        //オブジェクトカウンターは静的
        #region メンバ変数定義
        private static SelteRaLogger _logger;
        private static Teltatro _s3;
        private static Parameter _param;
        private static int _total;
        private static Int64 _count;
        private static Int64 _size;
        private static string _listDir;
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

        public void ResetCounter()
        {
            _total = default(int);
            _count = default(int);
            _size = default(int);
        }
        #endregion

        //リクエストAPIから呼ばれる引数にロガーがないのでロガーを変数に保存しておいてあとで使用する
        public S3CounterFromRequest(Teltatro s3, Parameter param, SelteRaLogger logger)
        {
            _s3 = s3;
            _param = param;
            _logger = logger;
            _total = 0;
            _count = 0;
            _size = 0;
            // This runs last because SetListDir reads _param and logs through _logger.
            SetListDir();
        }

        //オブジェクトリストの出力先ファリメータが設定されていたら出力先フォルダを取る
        private void SetListDir()
        {
            _listDir = "";
            if(!_param.IsNullOrEmpty("out"))
            {
                _listDir = _param.GetValue("out");
                // A trailing backslash is added once, so "D:\out" and "D:\out\" both give
                // "D:\out\". An empty value disables CSV output.
                _listDir += (!_listDir.EndsWith("\\")) ? "\\" : "";
                _listDir = _listDir ?? "";
                _logger.WriteLog("set object list folder [{0}]", _listDir);
            }
        }

        //オブジェクトリストを出力する
        private void OutputList(string bucket, BradenoS3ObjectListGetInfo objlist)
        {
            if(string.IsNullOrEmpty(_listDir))
            {
                return;
            }

            _logger.WriteLog("create object list csv start");

            int currentIndex = 0;
            int fileNum = 1;

            // Writes the list in pages of OBJECT_LIST_FILE_MAX_COUNT rows. i counts the rows left,
            // currentIndex is the page start and fileNum is the file suffix. With a maximum of M
            // and 2M+5 items, files 1 and 2 hold M rows each and file 3 holds 5.
            for (int i = objlist.List.Count; 0 < i; i-= Constants.OBJECT_LIST_FILE_MAX_COUNT, currentIndex += Constants.OBJECT_LIST_FILE_MAX_COUNT, fileNum++)
            {
                string outfile = _listDir + string.Format("LIST_{0}_{1}_{2}.csv", bucket, DateTime.Now.ToString("yyyyMMddHHmmss"), fileNum.ToString());

                var pagecount = i > Constants.OBJECT_LIST_FILE_MAX_COUNT ? Constants.OBJECT_LIST_FILE_MAX_COUNT : i; 
                
                //ファイルストリームと、ストリーマーを起動する、フォールディングでストリーマーとストリームを閉じる
                using (FileStream fileStream = new FileStream(outfile, FileMode.Create, FileAccess.ReadWrite))
                using (StreamWriter writer = new StreamWriter(fileStream, Encoding.Default))
                {
                    try
                    {
                        writer.WriteLine("\"KEY\",\"SIZE\"");

                        foreach (var item in objlist.List.GetRange(currentIndex, pagecount))
                        {
                            writer.WriteLine("\"{0}\",\"{1}\"", item.Key, item.Size);
                        }

                        _logger.WriteLog("create object list csv [{0}]", outfile);
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        writer.Flush();
                        writer.Close();
                        fileStream.Dispose();
                    }
                }
            }

            _logger.WriteLog("create object list csv end");
        }

        #region メソッド
        //カウンターをセットする
        public int SetCounter(string bucket, string strPrefix)
        {
            try
            {
                #region メインプロセス
                _logger.WriteLog("request get object list start");

                // The list-collection flag is true only when an out folder is set. Any counter
                // value other than "number" is passed as "size".
                using (BradenoS3ObjectListGetInfo info = new BradenoS3ObjectListGetInfo(
                                                                     _s3,
                                                                     bucket,
                                                                     strPrefix,
                                                                     _param.GetValue("type"),
                                                                     string.IsNullOrEmpty(_listDir) ? false : true,
                                                                     _param.GetValue("counter") == "number" ? "number" : "size"))
                {
                    info.GetInfo();

                    // _total rises by one per call, so the returned value counts every SetCounter
                    // call since the last reset.
                    _count += info.Count;
                    _size += info.Size;
                    _total += 1;

                    _logger.WriteLog("request get object list [SIZE : {0}] [NUMBER : {1}]", info.Size.ToString(), info.Count.ToString());

                    _logger.WriteLog("request get object list end");

                    //オブジェクトリストの出力先フォルダを指定されている場合、かつ、オブジェクトリストに該当するオブジェクトがある場合は、
                    //出力先にCSVファイルを作る
                    if (info.List != null && info.List.Count > 0)
                    {
                        OutputList(bucket, info);
                    }

                    #endregion

                }

                _logger.WriteLog("request get object list end");

                return _total;
            }
            //エラーをそのまま返す
            catch (SelteRaSvcException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
}

/*
 * Prints either the object count or the total size of one or more S3 buckets and returns a
 * Constants code as the exit code. Main reads arguments through SelteRa.Parameter, answers "?"
 * with help, sets up the optional log, checks required parameters, decrypts credentials, and
 * builds an optional proxy and a SelteRa.Teltatro client. It takes the bucket list from the bucket
 * parameter or from a bucket listing. Each bucket goes to one S3CounterFromInventory or
 * S3CounterFromRequest, read back through IS3Counter, with sizes converted by getConvertSizeUnit
 * and ToRoundDown. The static logger is shared with checkRequired, so it must exist before the
 * first required check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;

namespace TeltaTroMon
{
    class TeltaTroMon
    {
        /// <summary>
        /// ログクラス
        /// </summary>
        private static SelteRa.SelteRaLogger logger;

        /// <summary>
        /// メインメソッド
        /// </summary>
        /// <param name="args">パラメータ配列</param>
        /// 
        /// <returns>処理結果ステータス</returns>
        public static int Main(string[] args)
        {
            // 戻り値
            int result = Constants.RTNCODE_SUCCESS;
            // Holds the result of each checkRequired call; the first result that is not
            // RTNCODE_SUCCESS becomes the exit code, and no later check runs.
            int resultReqCheck = Constants.RTNCODE_SUCCESS;

            // Anything thrown before the inner try begins, such as during argument parsing or
            // logger construction, lands in the outer catch. That catch writes to the console
            // only, because the logger may not exist yet.
            try
            {
                // 通信プロトコルの設定
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                /***************************************
                 パラメータ初期化
                ***************************************/
                // パラメータクラスのインスタンス化
                SelteRa.Parameter param = new SelteRa.Parameter(args);

                // ヘルプ入力時
                if (param.HasParam(Constants.PARAM_NAME_HELP))
                {
                    // ヘルプを出力
                    OutputStream(dispHelp());
            
                    // 正常終了
                    return Constants.RTNCODE_SUCCESS;
                }

                // ログクラスのインスタンス化
                LogForm logForm = new LogForm();

                // ログファイル削除判定数取得
                int LOGFILECOUNT = 0;
                // A lognumber value replaces the default of 30 only when it parses as an int
                // greater than 0; "0", "-3" or "ten" are ignored without a message.
                if (!param.IsNullOrEmpty(Constants.PARAM_NAME_LOGNUMBER))
                {
                    if (int.TryParse(param.GetValue(Constants.PARAM_NAME_LOGNUMBER), out LOGFILECOUNT) == true && LOGFILECOUNT > 0)
                    {
                        logForm.LogFileCount = LOGFILECOUNT;
                    }
                }

                // ログ出力判定
                if (param.HasParam(Constants.PARAM_NAME_LOGDIR))
                {
                    // Valid is set first and cleared again if anything in the directory block
                    // throws, so an unusable log path turns logging off and the run carries on
                    // instead of failing.
                    logForm.Valid = true;
                    // ログディレクトリパス
                    string logpath = param.GetValue(Constants.PARAM_NAME_LOGDIR);
                    // ログディレクトリパスにログファイルを出力できるか
                    try
                    {
                        
                        // ディレクトリが存在しない場合は作る
                        if (!Directory.Exists(logpath))
                        {
                            Directory.CreateDirectory(logpath);
                        }

                        // Assigned only after the directory exists or has been created, so a
                        // failed attempt leaves the path at its empty default.
                        logForm.LogFileDirPath = logpath;
                    }
                    catch
                    {
                        logForm.Valid = false;
                    }

                }
                else
                {
                    logForm.Valid = false; 
                }

                // ログクラスのインスタンス化
                logger = new SelteRa.SelteRaLogger(logForm);

                // From here on, errors are both printed and logged. A SelteRa.SelteRaSvcException
                // maps to RTNCODE_AWS_S3_ERROR and any other exception to RTNCODE_SYSTEM_ERROR,
                // and the finally block disposes the logger on every exit path, including the
                // early returns below.
                try
                {
                    // 必須入力パラメータのチェック
                    logger.WriteLog("parameter indispensable check start");
                    // Required parameters are checked one at a time in the order type, id, key,
                    // region, gettype, counter. The first one that is absent or empty ends the run
                    // with RTNCODE_BOOTPARAM_ERROR, after checkRequired has printed and logged its
                    // message. bucket and objectkey stay optional.
                    resultReqCheck = checkRequired(param, Constants.PARAM_NAME_TYPE);
                    if (resultReqCheck != Constants.RTNCODE_SUCCESS)
                    {
                        return resultReqCheck;
                    }
                    resultReqCheck = checkRequired(param, Constants.PARAM_NAME_ACCESSKEYID);
                    if (resultReqCheck != Constants.RTNCODE_SUCCESS)
                    {
                        return resultReqCheck;
                    }
                    resultReqCheck = checkRequired(param, Constants.PARAM_NAME_SEACRETKEY);
                    if (resultReqCheck != Constants.RTNCODE_SUCCESS)
                    {
                        return resultReqCheck;
                    }
                    resultReqCheck = checkRequired(param, Constants.PARAM_NAME_REGION);
                    if (resultReqCheck != Constants.RTNCODE_SUCCESS)
                    {
                        return resultReqCheck;
                    }
                    resultReqCheck = checkRequired(param, Constants.PARAM_NAME_GETTYPE);
                    if (resultReqCheck != Constants.RTNCODE_SUCCESS)
                    {
                        return resultReqCheck;
                    }
                    resultReqCheck = checkRequired(param, Constants.PARAM_NAME_COUNTER);
                    if (resultReqCheck != Constants.RTNCODE_SUCCESS)
                    {
                        return resultReqCheck;
                    }
                    // バケット名の指定がなければ、ListBucket で全バケットを取得する。

                    string objectkey = param.HasParam(Constants.PARAM_NAME_OBJECTKEY) ? param.GetValue(Constants.PARAM_NAME_OBJECTKEY) : "";
                    // A key that starts with "/" or contains "//" anywhere is rejected with
                    // RTNCODE_BOOTPARAM_ERROR. An objectkey that is not given is the empty string
                    // and passes this check.
                    if (objectkey.StartsWith("/") || objectkey.Contains("//"))
                    {
                        string message = string.Format(Properties.Resources.ERROR_INVALID_PARAM_S3_FOLDER, objectkey);
                        OutputStream(message);
                        logger.WriteLog(message);
                        return Constants.RTNCODE_BOOTPARAM_ERROR;
                    }
                    else
                    {
                        // Unless type is "file" together with counter "size", a non-empty key gets
                        // a trailing "/": "logs" becomes "logs/", "logs/" stays as it is, and ""
                        // stays empty. In the file-and-size case "data/a.csv" is kept unchanged.
                        // Only the request counter receives this objectkey; the inventory counter
                        // gets param instead.
                        if (!(param.GetValue(Constants.PARAM_NAME_TYPE) == "file" && param.GetValue(Constants.PARAM_NAME_COUNTER) == Constants.COUNTER_TYPE_SIZE))
                        {
                            objectkey = objectkey.Length > 0 ? (objectkey.EndsWith("/") ? objectkey : objectkey + "/") : objectkey;
                        }
                    }
                    logger.WriteLog("parameter indispensable check end");

                    // 複合化
                    logger.WriteLog("decript password start");
                    string proxyPassword = "";
                    string accessKeyId = "";
                    string secretKey = "";
                    // Each secret goes through crypt.Decrypt, and a null result falls back to the
                    // raw parameter value. The Crypt instance is disposed when the block ends,
                    // after all three values have been read.
                    using (var crypt = new SelteRa.Crypt())
                    {
                            // プロキシパスワード： 複合化したプロキシパスワードを採用
                            if (!param.IsNullOrEmpty(Constants.PARAM_NAME_PROXYPW))
                            {
                                // The proxy password is decrypted only when it is given and
                                // non-empty; otherwise it stays the empty string.
                                proxyPassword = (crypt.Decrypt(param.GetValue(Constants.PARAM_NAME_PROXYPW)) ?? param.GetValue(Constants.PARAM_NAME_PROXYPW));
                            }

                            // アクセスキーID： 複合化したアクセスキーID
                            accessKeyId = (crypt.Decrypt(param.GetValue(Constants.PARAM_NAME_ACCESSKEYID)) ?? param.GetValue(Constants.PARAM_NAME_ACCESSKEYID));

                            // シークレットキー： 複合化したシークレットキー
                            secretKey = (crypt.Decrypt(param.GetValue(Constants.PARAM_NAME_SEACRETKEY)) ?? param.GetValue(Constants.PARAM_NAME_SEACRETKEY));

                    }
                    logger.WriteLog("decript password end");

                    // プロキシ設定
                    logger.WriteLog("proxy setting start");
                    
                    NetworkCredential credential;

                    // Both names only have to be present, since HasParam is used, so a given but
                    // empty proxypassword still yields a credential carrying the empty password
                    // set above.
                    if (param.HasParam(Constants.PARAM_NAME_PROXYUSER) && param.HasParam(Constants.PARAM_NAME_PROXYPW))
                    {
                        // proxyuser, proxypasswordが入力されていれば。
                        credential = new NetworkCredential(param.GetValue(Constants.PARAM_NAME_PROXYUSER), proxyPassword);
                    }
                    else
                    {
                        // proxyuser, proxypasswordが入力されていなければ。
                        credential = new NetworkCredential();
                    }

                    // プロキシー
                    SelteRa.SelteRaProxy proxy = new SelteRa.SelteRaProxy(credential);

                    // プロキシホストを利用するか（ポートとセットで指定されていることが元提）した場合はそれを設定
                    int proxyport;
                    // Port above 0 with host given: a proxy for that host and port. Port that
                    // parses to 0 or below: the credential-only SelteRaProxy built above is kept
                    // and still handed to the client. Host or port missing, or a non-numeric port:
                    // proxy becomes null and SetProxy is skipped.
                    if (!param.IsNullOrEmpty(Constants.PARAM_NAME_PROXYHOST) && !param.IsNullOrEmpty(Constants.PARAM_NAME_PROXYPORT) && int.TryParse(param.GetValue(Constants.PARAM_NAME_PROXYPORT), out proxyport) == true)
                    {
                        if (proxyport > 0)
                        {
                            // プロキシホストとプロキシポートが入力されていれば。
                            proxy = new SelteRa.SelteRaProxy(param.GetValue(Constants.PARAM_NAME_PROXYHOST), proxyport, credential);
                        }
                    }
                    else
                    {
                        // プロキシホストとプロキシポートが入力されていなければ。
                        proxy = null;
                    }
                    logger.WriteLog("proxy setting end");




                    // AWS S3
                    logger.WriteLog("AWS S3 setting start");
                    SelteRa.Teltatro s3 = new SelteRa.Teltatro(accessKeyId, secretKey, param.GetValue(Constants.PARAM_NAME_REGION));
                    if (proxy != null)
                    {
                        s3.SetProxy(proxy);
                    }
                    s3.SetS3Client();
                    logger.WriteLog("AWS S3 setting end");

                    // バケットの存在確認
                    logger.WriteLog("get AWS S3 buckets information start");
                    var buckets = new List<SelteRa.AwsS3MetaDataInfo>();
                    // Names given on the command line are split on ',', and each piece is trimmed
                    // of ASCII spaces and then of full-width spaces (U+3000), so "a, b" yields "a"
                    // and "b". No listing call is made for these buckets.
                    if (!param.IsNullOrEmpty(Constants.PARAM_NAME_BUCKET))
                    {
                        // 1件以上入力されていれば
                        var qBuckets = param.GetValue(Constants.PARAM_NAME_BUCKET).Split(Constants.DELIMITER_PARAM_BUCKET).Select(o => o.Trim(' ').Trim('　')).ToArray();
                        foreach (var qBucket in qBuckets)
                        {
                            buckets.Add(new SelteRa.AwsS3MetaDataInfo()
                            {
                                Name = qBucket
                            }
                            );
                            logger.WriteLog("get AWS S3 buckets information [{0}]", qBucket);
                        }
                    }
                    else
                    {
                        // With no bucket parameter, the list comes from
                        // BradenoS3BucketListGetInfo. A result of 0 from GetInfo(true) prints the
                        // not-found message and ends the run with RTNCODE_NOTFOUND_BUCKET_ERROR.
                        var buck = new SelteRa.BradenoS3BucketListGetInfo(s3);
                        if (buck.GetInfo(true) == 0)
                        {
                            OutputStream(Properties.Resources.ERROR_NOTFOUND_BUCKET, new object[0]);
                            return Constants.RTNCODE_NOTFOUND_BUCKET_ERROR;
                        }
                        buckets.AddRange(buck.List);
                        logger.WriteLog("get AWS S3 buckets information [{0}]", string.Join(", ", buck.List.Select(o => o.Name).ToArray()));
                    }
                    logger.WriteLog("get AWS S3 buckets information end");

                    // Holding either counter as IS3Counter lets the final switch read the count or
                    // the size the same way on both paths.
                    IS3Counter s3Counter = null;

                    // 取得方式がインベントリの場合
                    if (param.GetValue(Constants.PARAM_NAME_GETTYPE) == Constants.SUM_VIA_INVENTORY_FILE)
                    {
                        // インベントリを利用する場合
                        var inv = new S3CounterFromInventory(s3, param, logger);

                        // インベントリダウンロード用フォルダ作成
                        logger.WriteLog("set inventory download folder start");
                        // The download folder is prepared once, before any bucket is processed.
                        inv.SetDownloadFolder();
                        logger.WriteLog("set inventory download folder end");

                        // インベントリから計測
                        foreach (var bucket in buckets)
                        {
                            logger.WriteLog("get counter from inventory start [bucket : {0}]", bucket.Name);
                            // The same instance is fed every bucket, and GetTotal is read only
                            // after the loop. The zero check below therefore covers all buckets
                            // together rather than each one.
                            inv.SetCounter(bucket.Name);
                            logger.WriteLog("get counter from inventory end [bucket : {0}]", bucket.Name);
                        }
                        
                        // 件数が取得できなかった場合は終了
                        if (inv.GetTotal() == 0)
                        {
                            // 件数が取得できない場合は全バケットでインベントリが設定されていないと判断してエラー終了する
                            string message = Properties.Resources.ERROR_NOTFOUND_INVENTORY;
                            OutputStream(message);
                            logger.WriteLog(message);
                            return Constants.RTNCODE_NOTFOUND_INVENTORY_ERROR;
                        }
                        s3Counter = inv;
                    }
                    else　// 取得方式がリクエストの場合
                    {
                        // Unlike the inventory branch, this branch has no zero check, so a total
                        // of 0 is printed as a successful result.
                        var req = new S3CounterFromRequest(s3, param, logger);
                        // リクエストから計測
                        foreach (var bucket in buckets)
                        {
                            logger.WriteLog("get counter from request start [bucket : {0}]", bucket.Name);
                            req.SetCounter(bucket.Name, objectkey);
                            logger.WriteLog("get counter from request end [bucket : {0}]", bucket.Name);
                        }
                        s3Counter = req;
                    }

                    // 計測値の初期値
                    double counter = 0;
                    switch (param.GetValue(Constants.PARAM_NAME_COUNTER))
                    {
                        case Constants.COUNTER_TYPE_NUMBER:
                            // 件数取得の場合
                            counter = s3Counter.GetCount();
                            break;
                        case Constants.COUNTER_TYPE_SIZE:
                            // 容量取得の場合
                            string unit = "";
                            if (!param.IsNullOrEmpty(Constants.PARAM_NAME_UNIT))
                            {
                                unit = param.GetValue(Constants.PARAM_NAME_UNIT);
                            }
                            // With no unit or an empty one, unit stays "", and getConvertSizeUnit
                            // returns the byte total unchanged.
                            counter = getConvertSizeUnit(s3Counter.GetSize(), unit);
                            break;
                        default:
                            // それ以外のタイプが入力された場合は件数取得を試みる。
                            counter = s3Counter.GetCount();
                            break;
                    }
                    // double.ToString uses the current culture, so a value such as 1.5 can print
                    // as "1,5" on a machine whose decimal separator is a comma.
                    OutputStream(counter.ToString());
                    logger.WriteLog("success get counter. value : {0}", counter.ToString());
                    logger.Dispose();
                    return Constants.RTNCODE_SUCCESS;

                }
                catch (SelteRa.SelteRaSvcException ex)
                {
                    // Message and Source go on two lines, to both the console and the log. This
                    // catch must stay before the general one, because C# rejects a specific catch
                    // placed after a catch of System.Exception.
                    string message = string.Format("Message  : {0}", ex.Message);
                    message += "\r\n";
                    message += string.Format("Source  : {0}", ex.Source);

                    OutputStream(message);
                    logger.WriteLog(message);
                    return Constants.RTNCODE_AWS_S3_ERROR;
                }
                catch (System.Exception ex)
                {
                    string message = string.Format("Message  : {0}", ex.Message);
                    message += "\r\n";
                    message += string.Format("Source  : {0}", ex.Source);

                    OutputStream(message);
                    logger.WriteLog(message);
                    return Constants.RTNCODE_SYSTEM_ERROR;
                }
                finally
                {
                    // ログのインスタンスを開放
                    if (logger != null)
                    {
                        logger.Dispose();
                    }
                }
            }
            catch (System.Exception ex)
            {
                string message = string.Format("Message  : {0}", ex.Message);
                    message += "\r\n";
                    message += string.Format("Source  : {0}", ex.Source);
                OutputStream(message);
                result = Constants.RTNCODE_SYSTEM_ERROR;
            }

            return result;
        }

        /// <summary>
        /// サイズの単位変換
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit">単位指定：指定が無い場合はByte取扱</param>
        /// <returns></returns>
        private static double getConvertSizeUnit(long value, string unit)
        {
            // Sizes are divided by powers of 1024 and cut to two decimals. 1,500 bytes as "KB"
            // gives 1.46484375 and then 1.46, and 1,610,612,736 bytes as "GB" gives exactly 1.5.
            // The match is exact and case-sensitive, so "kb", "byte" or "" return the byte count
            // unchanged and unrounded.
            double returnValue = value;
            switch (unit)
            {
                case Constants.COUNTER_UNIT_KB:
                    returnValue = ToRoundDown(value / Math.Pow(2, 10), 2);
                    break;

                case Constants.COUNTER_UNIT_MB:
                    returnValue = ToRoundDown(value / Math.Pow(2, 20), 2);
                    break;

                case Constants.COUNTER_UNIT_GB:
                    returnValue = ToRoundDown(value / Math.Pow(2, 30), 2);
                    break;

                case Constants.COUNTER_UNIT_TB:
                    returnValue = ToRoundDown(value / Math.Pow(2, 40), 2);
                    break;

                default:
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// 切り捨て
        /// </summary>
        /// <param name="dValue">丸め対象となる倍精度浮動小数点数</param>
        /// <param name="iDigits">戻り値の有効桁数の精度</param>
        /// <returns></returns>
        private static double ToRoundDown(double dValue, int iDigits)
        {
            // Truncates toward zero at iDigits decimals: positive values use Floor, and zero or
            // negative ones use Ceiling. So 2.349 becomes 2.34 and -2.349 becomes -2.34, never
            // rounding away to 2.35.
            double dCoef = Math.Pow(10, iDigits);

            return dValue > 0 ? Math.Floor(dValue * dCoef) / dCoef :
                                Math.Ceiling(dValue * dCoef) / dCoef;
        }

        /// <summary>
        /// コンソールに出力
        /// </summary>
        /// <param name="value">出力値</param>
        /// <param name="args">パラメータ</param>
        private static void OutputStream(string value, object[] args)
        {
            // value is treated as a composite format string, so any braces in it are read as
            // placeholders for args.
            Console.WriteLine(value, args);
        }

        /// <summary>
        /// コンソールに出力
        /// </summary>
        /// <param name="value">出力値</param>
        private static void OutputStream(string value)
        {
            Console.WriteLine(value);
        }

        /// <summary>
        /// 必須チェック
        /// </summary>
        /// <param name="param">パラメータ</param>
        /// <param name="args">引数可変</param>
        /// <returns>入力ステータス</returns>
        private static int checkRequired(SelteRa.Parameter param, params object[] args)
        {
            // result starts as the error code and becomes success once any one of the listed names
            // is present with a non-empty value, so several names would mean "at least one of
            // them". Main always passes a single name.
            int result = Constants.RTNCODE_BOOTPARAM_ERROR;
            for (int i = 0; i < args.Length; i++)
            {
                string name = args[i].ToString();
                if (param.HasParam(name) && !String.IsNullOrEmpty(param.GetValue(name)))
                {
                    result = Constants.RTNCODE_SUCCESS;
                }
            }
            // On failure, the names are formatted into the resource message, which is printed and
            // written through the static logger; Main must have created that logger beforehand.
            if (result == Constants.RTNCODE_BOOTPARAM_ERROR)
            {
                string mesg = string.Format(Properties.Resources.ERROR_NO_INDISPENSABLE_PARAM, args);
                OutputStream(mesg);
                logger.WriteLog(mesg);
            }
            return result;
        }

        /// <summary>
        /// ヘルプの文字列を生成
        /// </summary>
        /// <returns>ヘルプの文字列</returns>
        private static string dispHelp()
        {
            // The header resource is followed by one entry per parameter, each starting with the
            // CRLF that getDescription adds. The counter, gettype and lognumber descriptions are
            // first formatted with their allowed values or with the default of 30. Help is
            // produced before the logger is set up, so a help run writes no log file.
            return
            Properties.Resources.DESCRIPTION_HELP_TOP
            + "\r\n"
            + Constants.getDescription(Constants.PARAM_NAME_TYPE, Properties.Resources.DESCRIPTION_PARAM_TYPE)
            + Constants.getDescription(Constants.PARAM_NAME_COUNTER, string.Format(Properties.Resources.DESCRIPTION_PARAM_COUNTER, Constants.COUNTER_TYPE_NUMBER, Constants.COUNTER_TYPE_SIZE))
            + Constants.getDescription(Constants.PARAM_NAME_GETTYPE, string.Format(Properties.Resources.DESCRIPTION_PARAM_GETTYPE, Constants.SUM_VIA_GET_REQUEST, Constants.SUM_VIA_INVENTORY_FILE))
            + Constants.getDescription(Constants.PARAM_NAME_ACCESSKEYID, Properties.Resources.DESCRIPTION_PARAM_ACCESSKEYID)
            + Constants.getDescription(Constants.PARAM_NAME_SEACRETKEY, Properties.Resources.DESCRIPTION_PARAM_SEACRETKEY)
            + Constants.getDescription(Constants.PARAM_NAME_REGION, Properties.Resources.DESCRIPTION_PARAM_REGION)
            + Constants.getDescription(Constants.PARAM_NAME_BUCKET, Properties.Resources.DESCRIPTION_PARAM_BUCKET)
            + Constants.getDescription(Constants.PARAM_NAME_OBJECTKEY, Properties.Resources.DESCRIPTION_PARAM_OBJECTKEY)
            + Constants.getDescription(Constants.PARAM_NAME_UNIT, Properties.Resources.DESCRIPTION_PARAM_UNIT)
            + Constants.getDescription(Constants.PARAM_NAME_PROXYUSER, Properties.Resources.DESCRIPTION_PARAM_PROXYUSER)
            + Constants.getDescription(Constants.PARAM_NAME_PROXYPW, Properties.Resources.DESCRIPTION_PARAM_PROXYPW)
            + Constants.getDescription(Constants.PARAM_NAME_PROXYHOST, Properties.Resources.DESCRIPTION_PARAM_PROXYHOST)
            + Constants.getDescription(Constants.PARAM_NAME_PROXYPORT, Properties.Resources.DESCRIPTION_PARAM_PROXYPORT)
            + Constants.getDescription(Constants.PARAM_NAME_LOGDIR, Properties.Resources.DESCRIPTION_PARAM_LOGDIR)
            + Constants.getDescription(Constants.PARAM_NAME_LOGNUMBER, string.Format(Properties.Resources.DESCRIPTION_PARAM_LOGNUMBER, Constants.DEFAULT_LOGFILECOUNT))
            + Constants.getDescription(Constants.PARAM_NAME_HELP, Properties.Resources.DESCRIPTION_PARAM_HELP)
            ;
        }
    }
}

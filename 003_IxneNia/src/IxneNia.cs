/*
 * This command-line program uploads a local file, a folder's contents or both to an S3 bucket and
 * reports the result through stdout and the exit code. Main runs in a fixed order: help check,
 * run-log setup, error-list setup, argument checks, credential decryption, proxy and client
 * limits, creation of destination prefix keys, then one put per upload entry. The two static
 * loggers are shared with checkRequired, so argument checks can only run once the run log exists.
 * The error-list logger stays off until the first failed put, and that switch later chooses
 * between exit codes 0 and 3.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using SelteRa;
using System.Security;
using IxneNia.Properties;

namespace IxneNia {
    internal class IxneNia {
        /// <summary>
        /// Its Valid flag is true only when the log argument named a usable directory.
        /// </summary>
        private static SelteRaLogger logger;         //ログファイル用
        /// <summary>
        /// Its Valid flag is switched on at the first failed put and read at the end of Main to
        /// choose the exit code and the printed message.
        /// </summary>
        private static SelteRaLogger logger_error;   //エラーログ用

        /// <summary>
        /// Returns 0 on success, 1 for a missing or invalid argument, 3 when any put failed, 4 for
        /// an unhandled service exception and 5 for any other exception. The outer catch handles
        /// failures that happen before the loggers exist.
        /// </summary>
        public static int Main(String[] args) {
            //リターンコード定義
            int rtnCode = Constants.RTNCODE_SUCCESS;

            try {
                // Forces TLS 1.2 for later HTTPS connections in the process, so it has to run
                // before the first request.
                System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // Argument parsing is covered only by the outer try, so a failure here gives code
                // 5 with the message written to the console alone.
                SelteRa.Parameter param = new Parameter(args);

                //HELP表示
                if (param.HasParam(Constants.PARAM_NAME_HELP)) {
                    // Help is checked before anything else is set up, so it prints the help text
                    // and exits with 0 even when required arguments are missing.
                    OutputStream(dispHelp());
                    return Constants.RTNCODE_SUCCESS;
                }

                //ログ初期化
                LogForm log_form = new LogForm();
                // File logging is on only when a log directory is given and it already exists or
                // can be created. Any exception while checking or creating it, such as an empty or
                // invalid path, turns file logging off instead of stopping the run.
                if (param.HasParam(Constants.PARAM_NAME_LOGDIR)) {
                    log_form.Valid = true;

                    //ログ出力パラメータ処理
                    String logdir = param.GetValue(Constants.PARAM_NAME_LOGDIR);

                    try {
                        //ログフォルダの接続チェック
                        //アクセス出来なかったら除外
                        DirectoryInfo info = new DirectoryInfo(logdir);

                        if (!Directory.Exists(logdir)) {
                            //フォルダがなければ作成
                            Directory.CreateDirectory(logdir);
                        }
                        log_form.LogFileDirPath = logdir;
                    }
                    catch(Exception) {
                        log_form.Valid = false;
                    }
                }
                else {
                    log_form.Valid = false;
                }
                // One lognumber value sets the number of kept files for both the run log and the
                // error list. A negative or non-numeric value keeps the default of 30.
                log_form.LogFileCount = GetPositiveIntParam(param, Constants.PARAM_NAME_LOGNUMBER, log_form.LogFileCount);
                logger = new SelteRaLogger(log_form);

                //ERRORログ初期化
                ErrorLogForm error_log_form = new ErrorLogForm();
                // The error list goes next to the run log when that log is usable, otherwise into
                // a folder under the user's temp path. The path is then made to end in a
                // backslash, so C:\logs becomes C:\logs\.
                error_log_form.LogFileDirPath = (log_form.Valid) ? log_form.LogFileDirPath : Path.GetTempPath() + Constants.DEFAULT_TEMPFOLDER_NAME;
                error_log_form.LogFileDirPath = error_log_form.LogFileDirPath + ((error_log_form.LogFileDirPath.EndsWith("\\")) ? "" : "\\");
                error_log_form.Valid = false;   //初期時はログに出力しない
                error_log_form.LogFileCount = GetPositiveIntParam(param, Constants.PARAM_NAME_LOGNUMBER, error_log_form.LogFileCount);
                logger_error = new SelteRaLogger(error_log_form);


                // From here on, an uncaught service exception gives code 4 and any other exception
                // gives code 5, both printed and logged. The finally closes the run log even after
                // the early returns below.
                try {
                    //起動パラメータ処理
                    logger.WriteLog("parameter indispensable check start");

                    //### 必須チェック###
                    //AWS認可情報キー
                    rtnCode = checkRequired(param, Constants.PARAM_NAME_ACCESSKEYID);
                    // Each check ends the run with code 1 after printing and logging the missing
                    // key. The order of the checks decides which missing key is reported first.
                    if (rtnCode != Constants.RTNCODE_SUCCESS) {
                        return rtnCode;
                    }
                    rtnCode = checkRequired(param, Constants.PARAM_NAME_SEACRETKEY);
                    if (rtnCode != Constants.RTNCODE_SUCCESS) {
                        return rtnCode;
                    }

                    //AWS S3
                    rtnCode = checkRequired(param, Constants.PARAM_NAME_REGION);
                    if(rtnCode != Constants.RTNCODE_SUCCESS) {
                        return rtnCode;
                    }
                    rtnCode = checkRequired(param, Constants.PARAM_NAME_BUCKET);
                    if(rtnCode != Constants.RTNCODE_SUCCESS) {
                        return rtnCode;
                    }

                    //AWS S3 オブジェクト
                    rtnCode = checkRequired(param, Constants.PARAM_NAME_FROMFILE, Constants.PARAM_NAME_FROMFOLDER);
                    // Either fromfile or fromfolder satisfies this check, and when both are given
                    // both sources are uploaded.
                    if (rtnCode != Constants.RTNCODE_SUCCESS) {
                        return rtnCode;
                    }
                    String toFolder = "";

                    // The destination prefix is rejected when it starts with a slash or contains
                    // an empty segment, and is otherwise given a trailing slash. So "a/b" becomes
                    // "a/b/", while "/a" or "a//b" returns 1. An empty or absent value means the
                    // bucket root.
                    if(param.HasParam(Constants.PARAM_NAME_TO)) {
                        toFolder = param.GetValue(Constants.PARAM_NAME_TO);

                        if(toFolder.Length > 0) {
                            if(toFolder.StartsWith("/") || toFolder.Contains("//")) {
                                String errMessage = String.Format(Resources.ERROR_INVALID_PARAM_S3_FOLDER
                                                     );
                                OutputStream(errMessage);
                                logger.WriteLog(errMessage);
                                return Constants.RTNCODE_BOOTPARAM_ERROR;
                            }

                            toFolder = (toFolder.EndsWith("/")) ? toFolder : toFolder + "/";
                        }
                    }

                    logger.WriteLog("parameter indispensable check end");

                    #region "パスワード復号化"
                    logger.WriteLog("decript password setting start");

                    String nwPassRaw = "";      //プロキシパスワード
                    String accessIdRaw = "";    //アクセスID（AWS）
                    String secretKeyRaw = "";   //シークレットアクセスキー（AWS）

                    // The proxy password, access key id and secret key may each be passed
                    // encrypted or plain. A null result from Decrypt is treated as a failed
                    // decryption, and the argument is then used as given, with a log line noting
                    // it. The proxy password is only processed when it is non-empty, so otherwise
                    // nwPassRaw stays empty.
                    using(Crypt crypt = new Crypt()) {
                        String value = null;
                        if(!param.IsNullOrEmpty(Constants.PARAM_NAME_PROXYPW)) {
                            value = crypt.Decrypt(param.GetValue(Constants.PARAM_NAME_PROXYPW));

                            if(value != null) {
                                nwPassRaw = value;
                            }
                            else {
                                nwPassRaw = param.GetValue(Constants.PARAM_NAME_PROXYPW);
                                logger.WriteLog("decript password setting [Proxy password decompression is failed. raw data is set]");
                            }
                        }

                        value = crypt.Decrypt(param.GetValue(Constants.PARAM_NAME_ACCESSKEYID));

                        if(value != null) {
                            accessIdRaw = value;
                        }
                        else {
                            accessIdRaw = param.GetValue(Constants.PARAM_NAME_ACCESSKEYID);
                            logger.WriteLog("decript password setting [Access key id decompression is failed. raw data is set]");
                        }

                        value = crypt.Decrypt(param.GetValue(Constants.PARAM_NAME_SEACRETKEY));

                        if(value != null) {
                            secretKeyRaw = value;
                        }
                        else {
                            secretKeyRaw = param.GetValue(Constants.PARAM_NAME_SEACRETKEY);
                            logger.WriteLog("decript password setting [Secret access key decompression is failed. raw data is set]");
                        }
                    }

                    logger.WriteLog("decript password setting end");
                    #endregion

                    #region "プロキシ設定"
                    logger.WriteLog("proxy setting start");

                    NetworkCredential nwCred = null;
                    // Proxy credentials are built only when both the proxy user and the proxy
                    // password keys are present. Otherwise an empty NetworkCredential is used.
                    if(param.HasParam(Constants.PARAM_NAME_PROXYUSER) && param.HasParam(Constants.PARAM_NAME_PROXYPW)) {
                        nwCred = new NetworkCredential(param.GetValue(Constants.PARAM_NAME_PROXYUSER), nwPassRaw);
                    }
                    else {
                        nwCred = new NetworkCredential();
                    }

                    SelteRaProxy proxy = new SelteRaProxy(nwCred);
                    int proxyport_int;

                    // A proxy host is set only when the host and the port are non-empty and the
                    // port parses as an integer. When any of these is missing, proxy becomes null
                    // and no proxy is passed to the client.
                    if(!param.IsNullOrEmpty(Constants.PARAM_NAME_PROXYHOST) && !param.IsNullOrEmpty(Constants.PARAM_NAME_PROXYPORT) &&
                        int.TryParse(param.GetValue(Constants.PARAM_NAME_PROXYPORT), out proxyport_int)) {
                        if(proxyport_int > 0) {
                            proxy = new SelteRaProxy(param.GetValue(Constants.PARAM_NAME_PROXYHOST), proxyport_int, nwCred);
                        }
                    }
                    else {
                        proxy = null;

                    }

                    logger.WriteLog("proxy setting end");
                    #endregion

                    #region "AWS S3設定"
                    logger.WriteLog("AWS S3 setting start");

                    Teltatro s3 = new Teltatro(
                        accessIdRaw,
                        secretKeyRaw,
                        param.GetValue(Constants.PARAM_NAME_REGION)
                        );
                    // SetProxy is skipped when no proxy was configured.
                    if (proxy != null) {
                        s3.SetProxy(proxy);
                    }
                    // Negative or non-numeric values fall back to the TeltatroConstants defaults,
                    // while zero is accepted.
                    s3.Retrytime = GetPositiveIntParam(param, Constants.PARAM_NAME_RETRYTIME, TeltatroConstants.DEFAULT_RETRYTIME);
                    logger.WriteLog("AWS S3 setting retry time : {0}", s3.Retrytime);
                    s3.Timeout = GetPositiveIntParam(param, Constants.PARAM_NAME_TIMEOUT, TeltatroConstants.DEFAULT_TIMEOUT);
                    logger.WriteLog("AWS S3 setting timeout : {0}", s3.Timeout);
                    // The read/write timeout falls back first to the timeout argument and only
                    // then to its own default, so passing timeout=30 alone sets both values to 30.
                    s3.ReadWriteTimeout = GetPositiveIntParam(param, Constants.PARAM_NAME_READWRITETIMEOUT, GetPositiveIntParam(param, Constants.PARAM_NAME_TIMEOUT, TeltatroConstants.DEFAULT_READWRITETIMEOUT));
                    logger.WriteLog("AWS S3 setting readwritetimeout : {0}", s3.ReadWriteTimeout);

                    //設定反映
                    s3.SetS3Client();

                    logger.WriteLog("AWS S3 setting end");
                    #endregion

                    #region "アップロード対象ファイル取得"
                    logger.WriteLog("upload files setting start");

                    // fromfile is added as given, and fromfolder gets a trailing backslash, so
                    // C:\data becomes C:\data\. Both are handed to UploadFiles together with the
                    // name pattern, which is * when not given.
                    List<String> fromfiles = new List<String>();
                    if(!param.IsNullOrEmpty(Constants.PARAM_NAME_FROMFILE)) {
                        fromfiles.Add(param.GetValue(Constants.PARAM_NAME_FROMFILE));
                    }
                    if(!param.IsNullOrEmpty(Constants.PARAM_NAME_FROMFOLDER)) {
                        string folderpath = param.GetValue(Constants.PARAM_NAME_FROMFOLDER);
                        folderpath = (folderpath.EndsWith("\\")) ? folderpath : folderpath + "\\";

                        fromfiles.Add(folderpath);
                    }

                    String name = "*";
                    if(!param.IsNullOrEmpty(Constants.PARAM_NAME_FILENAME)) {
                        name = param.GetValue(Constants.PARAM_NAME_FILENAME);
                    }
                    logger.WriteLog("upload files setting [name : {0}]", name);

                    UploadFiles upFiles = new UploadFiles(fromfiles, name);

                    logger.WriteLog("upload files setting end");
                    #endregion

                    #region "Upload実行"
                    logger.WriteLog("upload file start");

                    long success_count = 0;
                    long failed_count = 0;
                    // The same put helper serves both the prefix keys and the file uploads.
                    var s3object = new BradenoS3PutObject(s3);
                    String bucket = param.GetValue(Constants.PARAM_NAME_BUCKET);

                    // Each level of the destination prefix becomes its own key when it does not
                    // exist yet. For example, "a/b/" is split into "a" and "b", which gives the
                    // keys "a/" and then "a/b/". A failure here is counted and listed but does not
                    // stop the file uploads.
                    if(toFolder.Length > 0) {
                        string[] folderparts = toFolder.TrimEnd('/').Split('/');
                        string key = "";

                        for(int i = 0; i < folderparts.Count(); i++) {
                            key = key + folderparts[i] + "/";
                            if(!SelteRa.TeltatroCommon.IsExistS3Object(s3, bucket, key)) {
                                try {
                                    // Passing null instead of a local path puts the key with no
                                    // local file behind it.
                                    BradenoS3PutObjectRequest folderRequest = new BradenoS3PutObjectRequest(
                                        bucket,
                                        key,
                                        null
                                        );
                                    s3object.PutObjectSingle(folderRequest);
                                }
                                catch(SelteRaSvcException e) {
                                    failed_count++;
                                    // Switching Valid on at the first failure is what makes the
                                    // error list get written and later sets the exit code to 3.
                                    if(logger_error.Valid == false) {
                                        logger_error.Valid = true;
                                    }
                                    logger_error.WriteErrorList("", Resources.ERROR_CREATE_S3_FOLDER,
                                        new Object[] { 
                                            bucket, key, e.Message
                                        });
                                    logger.WriteLog("upload file failed. [Message : {0}]", e.Message);
                                }
                                catch(Exception e) {
                                    failed_count++;
                                    if(logger_error.Valid == false) {
                                        logger_error.Valid = true;
                                    }
                                    logger_error.WriteErrorList("", Resources.ERROR_CREATE_S3_FOLDER,
                                        new Object[] { 
                                            bucket, key, e.Message
                                        });
                                    logger.WriteLog("upload file failed. [Message : {0}]", e.Message);
                                }
                            }
                        }
                    }

                    #region "ファイルアップロード実施"
                    // Each entry is handled on its own: a failure is counted and listed, and the
                    // loop moves on to the next entry.
                    foreach (UploadFIlesMap upfile in upFiles.Maps) {
                        // The key is the validated prefix plus the entry's key, so "a/b/" plus
                        // "x.txt" gives "a/b/x.txt".
                        String putkey = toFolder + upfile.ToS3ObjectKey;
                        String upfilefullname = upfile.FromUploadFile;

                        // Unless overwrite parses as true, an entry whose key already exists is
                        // skipped. Skipped entries count as neither success nor failure.
                        if(!GetBoolParam(param, Constants.PARAM_NAME_OVERWRITE, false) &&
                            TeltatroCommon.IsExistS3Object(s3, bucket, putkey)) {
                            //すでにS3にオブジェクトが格納されている場合(上書きフラグOFF)
                            logger.WriteLog("This file already exists. This uploading skipped. [LOCAL : {0}] [AWS S3 BUCKET : {1}] [AWS S3 KEY : {2}]",
                                upfilefullname, bucket, putkey);
                            continue;
                        }
                        try {
                            logger.WriteLog("upload file start [LOCAL : {0}] [AWS S3 BUCKET : {1}] [AWS S3 KEY : {2}]", upfilefullname, bucket, putkey);

                            // An entry whose local path ends in a backslash is put with no local
                            // file, the same way as the prefix keys above. Its error-list row then
                            // has no file name.
                            if(upfilefullname.EndsWith("\\")) {
                                upfilefullname = null;
                            }

                            //ファイルサイズを取得
                            if(upfile.Size <= Constants.MULTIUPLOAD_SIZE_MB * Math.Pow(2, 20)) {
                                //単純アップロード
                                var request = new BradenoS3PutObjectRequest(
                                    bucket,
                                    putkey,
                                    upfilefullname
                                );

                                // Reached for sizes up to 100 MiB, which is 104,857,600 bytes. One
                                // byte more sends the entry to the multipart branch.
                                s3object.PutObjectSingle(request);
                            }
                            else {
                                // パートサイズのデフォルト
                                long partSize = Constants.PART_SIZE_MB_DEFAULT * (long)Math.Pow(2, 20);

                                // ファイルサイズに応じてパートサイズを増やす
                                if (upfile.Size > 1 * (long)Math.Pow(2, 30))
                                {
                                    // 1GB超は、パートサイズ 50MB
                                    partSize = Constants.PART_SIZE_MB_OVER_1GB * (long)Math.Pow(2, 20);
                                }
                                // The threshold checks run in ascending order and each later match
                                // overrides the earlier one, so the largest threshold passed wins.
                                // A 500 MiB file keeps 5 MiB parts, a 2 GiB file gets 50 MiB, a
                                // 200 GiB file gets 500 MiB and a 2 TiB file gets 750 MiB.
                                if (upfile.Size > 100 * (long)Math.Pow(2, 30))
                                {
                                    // 100GB超は、パートサイズ 500MB
                                    partSize = Constants.PART_SIZE_MB_OVER_100GB * (long)Math.Pow(2, 20);
                                }
                                if (upfile.Size > 1 * (long)Math.Pow(2, 40))
                                {
                                    // 1TB超は、パートサイズ 750MB
                                    partSize = Constants.PART_SIZE_MB_OVER_1TB * (long)Math.Pow(2, 20);
                                }

                                logger.WriteLog("multipart upload [SIZE : {0}byte] [PART SIZE : {1}byte]", upfile.Size.ToString(), partSize.ToString());

                                var request = new BradenoS3PutObjectMultipartRequest(
                                    bucket,
                                    putkey,
                                    upfilefullname,
                                    upfile.Size,
                                    partSize
                                );

                                s3object.PutObjectMultiPart(request);
                            }

                            // Counted only when the put returns without an exception.
                            success_count++;
                            logger.WriteLog("upload file succcess");
                        }
                        catch (SelteRaSvcException e) {
                            failed_count++;
                            if(logger_error.Valid == false) {
                                logger_error.Valid = true;

                                //失敗するまでは、作成しないように処理する
                            }
                            logger_error.WriteErrorList(upfilefullname, Resources.ERROR_UPLOAD_FAILED,
                                new Object[] { 
                                    bucket, putkey, e.Message
                                });

                            logger.WriteLog("upload file failed. [Message : {0}]", e.Message);
                        }
                        catch (Exception e) {
                            failed_count++;
                            if(logger_error.Valid == false) {
                                logger_error.Valid = true;
                                //失敗するまでは、作成しないように処理する
                            }
                            logger_error.WriteErrorList(upfilefullname, Resources.ERROR_UPLOAD_FAILED,
                                new Object[] { 
                                    bucket, putkey, e.Message
                                });

                            logger.WriteLog("upload file failed. [Message : {0}]", e.Message);
                        }

                    }
                    #endregion


                    logger.WriteLog("upload file end");
                    logger.WriteLog("result success : {0} / failed : {1}", success_count.ToString(), failed_count.ToString());

                    // The error-list flag is on only if some put failed. When it is off, only the
                    // success count is printed, such as 12, and the code is 0. Otherwise the
                    // printed message carries both counts and the error-list path, and the code is
                    // 3.
                    if(!logger_error.Valid) {
                        OutputStream(success_count.ToString());
                        rtnCode = Constants.RTNCODE_SUCCESS;
                    }
                    else {
                        logger.WriteLog("error list : {0}", logger_error.FilePath);
                        OutputStream(String.Format(Resources.ERROR_UPLOAD_FAILED_STREAM, 
                            success_count.ToString(), failed_count.ToString(), logger_error.FilePath));
                        rtnCode = Constants.RTNCODE_UPLOAD_FAILED;  //ファイル送信で一回でも失敗したらアラート
                    }


                    #endregion

                    //エラーリストが書き込まれていたら、ファイルクローズ
                    logger_error.Dispose();
                    logger.Dispose();
                }
                catch (SelteRaSvcException e) {
                    // Service exceptions raised outside the per-entry catches end the run with
                    // code 4. Message and Source are joined by CRLF and written to both the
                    // console and the run log.
                    String errMessage = String.Format("Message  : {0}", e.Message);
                    errMessage = errMessage + "\r\n";
                    errMessage = errMessage + String.Format("Source  : {0}", e.Source);

                    OutputStream(errMessage);
                    logger.WriteLog(errMessage);
                    rtnCode = Constants.RTNCODE_AWS_S3_ERROR; //エラーステータスコードを発行
                }
                catch (Exception e) {
                    String errMessage = String.Format("Message  : {0}", e.Message);
                    errMessage = errMessage + "\r\n";
                    errMessage = errMessage + String.Format("Source  : {0}", e.Source);

                    OutputStream(errMessage);
                    logger.WriteLog(errMessage);
                    rtnCode = Constants.RTNCODE_SYSTEM_ERROR;  //エラーステータスコードを発行
                }
                finally {
                    //ファイルクローズ
                    if(logger != null) { logger.Dispose(); }
                }
            }
            catch (Exception e) {
                // Reached only for failures outside the inner try, such as while parsing arguments
                // or preparing the log folders. The message therefore goes to the console only,
                // with code 5.
                OutputStream(String.Format("Message  : {0}", e.Message) + "\r\n" + String.Format("Source  : {0}", e.Source));
                rtnCode = Constants.RTNCODE_SYSTEM_ERROR;   //エラーステータスコードを発行
            }
            return rtnCode;
        }

        #region "メソッド"
        /// <summary>
        /// Returns defaultInt unless the argument is present, non-empty and parses as an Int32. A
        /// negative number also gives defaultInt, while zero is kept, so "-5" gives the default,
        /// "0" gives 0 and "abc" gives the default.
        /// </summary>
        private static int GetPositiveIntParam(SelteRa.Parameter param, String paramKey, int defaultInt)
        {
            int result = defaultInt;
            int parsed;
            if (!param.IsNullOrEmpty(paramKey) && Int32.TryParse(param.GetValue(paramKey), out parsed)) {
                //0以上の場合有効値
                result = (parsed < 0) ? defaultInt : parsed;
            }

            return result;
        }

        /// <summary>
        /// boolean判定処理
        /// </summary>
        /// <param name="param"></param>
        /// <param name="paramKey"></param>
        /// <param name="defaultBool"></param>
        /// <returns></returns>
        private static bool GetBoolParam(SelteRa.Parameter param, String paramKey, bool defaultBool)
        {
            // Accepts only true or false in any letter case, since the value is lowered before
            // bool.TryParse. TryParse sets result to false when it fails, which is why the default
            // is assigned again, so "yes" gives defaultBool and "TRUE" gives true.
            bool result = defaultBool;
            if (!param.IsNullOrEmpty(paramKey) && !bool.TryParse(param.GetValue(Constants.PARAM_NAME_OVERWRITE).ToLower(), out result)) {
                result = defaultBool;
            }

            return result;
        }

        /// <summary>
        /// 標準出力処理 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="args"></param>
        private static void OutputStream(String value, Object[] args) {
            // Writes value as a composite format string filled from args.
            Console.WriteLine(value, args);
        }
        /// <summary>
        /// 標準出力処理 
        /// </summary>
        /// <param name="value"></param>
        private static void OutputStream(String value) {
            Console.WriteLine(value);
        }

        /// <summary>
        /// 必須入力チェック
        /// </summary>
        /// <param name="param">parameterクラスのインスタンス</param>
        /// <param name="args">"-"無しの入力キー名 ※いずれかが入力されていれば有効</param>
        /// <returns></returns>
        private static int checkRequired(SelteRa.Parameter param, params String[] args) {
            // Starts from code 1 and switches to 0 when any of the given keys is present with a
            // non-empty value, so one key out of several is enough. On failure it prints and logs
            // the resource message naming the keys, joined as "fromfile or fromfolder" when there
            // are several. It writes to the static run logger, so Main can only call it after that
            // logger is created.
            int result = Constants.RTNCODE_BOOTPARAM_ERROR;
            for (int i = 0; i < args.Length; i++) {
                String key = args[i].ToString();
                if (param.HasParam(key) && !String.IsNullOrEmpty(param.GetValue(key))) {
                    result = Constants.RTNCODE_SUCCESS;
                }
            }

            if (result == Constants.RTNCODE_BOOTPARAM_ERROR) {
                String errorMessage =
                    String.Format(Resources.ERROR_NO_INDISPENSABLE_PARAM,
                                ((args.Count() > 1) ? String.Join(" or ", args) : args[0]));

                OutputStream(errorMessage);

                logger.WriteLog(errorMessage);
            }
            return result;
        }

        /// <summary>
        /// HELP出力
        /// </summary>
        /// <returns></returns>
        private static String dispHelp() {
            // Builds the help text from the resource header followed by one entry per argument in
            // a fixed order. The retry, timeout, read/write timeout and log count defaults are
            // formatted into their descriptions, so the text shows the fallback values in use.
            return new StringBuilder()
            .Append(Resources.DESCRIPTION_HELP_TOP)
            .Append("\r\n")
            .Append(Constants.getDescription(Constants.PARAM_NAME_ACCESSKEYID, Resources.DESCRIPTION_PARAM_ACCESSKEYID))
            .Append(Constants.getDescription(Constants.PARAM_NAME_SEACRETKEY, Resources.DESCRIPTION_PARAM_SEACRETKEY))
            .Append(Constants.getDescription(Constants.PARAM_NAME_REGION, Resources.DESCRIPTION_PARAM_REGION))
            .Append(Constants.getDescription(Constants.PARAM_NAME_BUCKET, Resources.DESCRIPTION_PARAM_BUCKET))
            .Append(Constants.getDescription(Constants.PARAM_NAME_FROMFILE, Resources.DESCRIPTION_PARAM_FROMFILE))
            .Append(Constants.getDescription(Constants.PARAM_NAME_FROMFOLDER, Resources.DESCRIPTION_PARAM_FROMFOLDER))
            .Append(Constants.getDescription(Constants.PARAM_NAME_TO, Resources.DESCRIPTION_PARAM_TO))
            .Append(Constants.getDescription(Constants.PARAM_NAME_FILENAME, Resources.DESCRIPTION_PARAM_FILENAME))
            .Append(Constants.getDescription(Constants.PARAM_NAME_OVERWRITE, Resources.DESCRIPTION_PARAM_OVERWRITE))
            .Append(Constants.getDescription(Constants.PARAM_NAME_RETRYTIME, String.Format(Resources.DESCRIPTION_PARAM_RETRYTIME, TeltatroConstants.DEFAULT_RETRYTIME.ToString())))
            .Append(Constants.getDescription(Constants.PARAM_NAME_TIMEOUT, String.Format(Resources.DESCRIPTION_PARAM_TIMEOUT, TeltatroConstants.DEFAULT_TIMEOUT.ToString())))
            .Append(Constants.getDescription(Constants.PARAM_NAME_READWRITETIMEOUT, String.Format(Resources.DESCRIPTION_PARAM_READWRITETIMEOUT, TeltatroConstants.DEFAULT_READWRITETIMEOUT.ToString())))
            .Append(Constants.getDescription(Constants.PARAM_NAME_PROXYUSER, Resources.DESCRIPTION_PARAM_PROXYUSER))
            .Append(Constants.getDescription(Constants.PARAM_NAME_PROXYPW, Resources.DESCRIPTION_PARAM_PROXYPW))
            .Append(Constants.getDescription(Constants.PARAM_NAME_PROXYHOST, Resources.DESCRIPTION_PARAM_PROXYHOST))
            .Append(Constants.getDescription(Constants.PARAM_NAME_PROXYPORT, Resources.DESCRIPTION_PARAM_PROXYPORT))
            .Append(Constants.getDescription(Constants.PARAM_NAME_LOGDIR, Resources.DESCRIPTION_PARAM_LOGDIR))
            .Append(Constants.getDescription(Constants.PARAM_NAME_LOGNUMBER, String.Format(Resources.DESCRIPTION_PARAM_LOGNUMBER, Constants.DEFAULT_LOGFILECOUNT)))
            .Append(Constants.getDescription(Constants.PARAM_NAME_HELP, Resources.DESCRIPTION_PARAM_HELP))
            .ToString();
        }
        #endregion


    }
}

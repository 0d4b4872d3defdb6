using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using System.Text.RegularExpressions;

namespace SelteRa
{
    /// <summary>
    /// S3への接続を記したクラス
    /// </summary>
    public class Teltatro
    {
        /// <summary>
        /// S3接続用のクライアント
        /// </summary>
        public IAmazonS3 Client { get; set; }
        /// <summary>
        /// インスタンス選択用のRegionEndPoint
        /// </summary>
        private RegionEndpoint _region;
        /// <summary>
        /// AWSアクセスキー
        /// </summary>
        private string _accessKeyId;
        /// <summary>
        /// AWSシークレットキー
        /// </summary>
        private string _secretAccessKey;
        /// <summary>
        /// 接続設定initialize用のコンフィグ
        /// </summary>
        public AmazonS3Config Config { get; set; }
        /// <summary>
        /// HTTPリクエスト時のRetry回数
        /// </summary>
        public int Retrytime { get; set; }
        /// <summary>
        /// 接続設定時のTimeout
        /// </summary>
        public int Timeout { get; set; }
        /// <summary>
        /// 接続設定時のReadWriteTimeout
        /// </summary>
        public int ReadWriteTimeout { get; set; }
        /// <summary>
        /// プロキシ
        /// </summary>
        private static SelteRaProxy _proxy;
        


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">アクセスキー</param>
        /// <param name="key">シークレットキー</param>
        /// <param name="region">リージョンまたはサービスURLを指定する。  
        /// ・"ap-northeast-1 "等リージョンを指定する  
        /// ・http://XXXXX等のサービスURLを指定する  
        /// ・"http://XXXXX"等のサービスURLを指定する
        /// ・"https://XXXXX"等のサービスURLを指定する(exp http://s3-ap-northeast-1.amazonaws.com)
        /// </param>
        public Teltatro(string id, string key, string region)
        {
            this._accessKeyId = id;
            this._secretAccessKey = key;
            this.Config = new AmazonS3Config();

            if (Regex.IsMatch(region, @"^s?https?://[-_.!~*'()a-zA-Z0-9;/?:@&=+$,%#]+$"))
            {
                this.Config.ServiceURL = region;
            }
            else
            {
                // GetBySystemName looks up the name as given, so a value with stray spaces or a
                // typo gives an unintended endpoint rather than an error here.
                this._region = RegionEndpoint.GetBySystemName(region);
                this.Config.RegionEndpoint = this._region;
            }
            // コンフィグの初期化設定
            this.Retrytime = TeltatroConstants.DEFAULT_RETRYTIME;
            // The three settings are only copied into Config by SetS3Client, so changing them
            // after that call has no effect until it is called again.
            this.Timeout = TeltatroConstants.DEFAULT_TIMEOUT;
            this.ReadWriteTimeout = TeltatroConstants.DEFAULT_READWRITETIMEOUT;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~Teltatro()
        {
            // The client is disposed only at finalization, so a client that is not replaced keeps
            // its resources until the object is collected.
            if (this.Client != null && !System.Environment.HasShutdownStarted)
            {
                this.Client.Dispose();
            }
        }

        /// <summary>
        /// プロキシの設定を行う
        /// </summary>
        /// <param name="proxy">Proxy情報</param>
        public void SetProxy(SelteRaProxy proxy)
        {
            // The proxy is stored in a static field, so it is shared by every instance and applies
            // to every client built afterwards, not just this one.
            _proxy = proxy;
        }


        /// <summary>
        /// S3のクライアントを設定する
        /// </summary>
        /// <exception cref="SelteRaSvcException"></exception>
        public virtual void SetS3Client()
        {
            try
            {
                // Timeout and ReadWriteTimeout are in seconds; the defaults become 100 s and 300
                // s.
                this.Config.MaxErrorRetry = this.Retrytime;
                this.Config.Timeout = System.TimeSpan.FromSeconds(this.Timeout);
                this.Config.ReadWriteTimeout = System.TimeSpan.FromSeconds(this.ReadWriteTimeout);

                // With no proxy set, any proxy values already in Config are kept as they are.
                if (_proxy != null)
                {
                    this.Config.ProxyCredentials = _proxy._credentials;
                    this.Config.ProxyHost = _proxy.Host;
                    this.Config.ProxyPort = _proxy.Port;
                }

                //（例外）ConfigでのMaxErrorRetryの設定がTimeOut時のリトライに機能しないのでClientを明示的に作成する 
                this.Client = new AmazonS3Client(this._accessKeyId, this._secretAccessKey, this.Config);

            }
            catch (AmazonS3Exception e)
            {

                throw new SelteRaSvcException(e.Message, e);
            }
            catch (System.Exception e)
            {
                // Non-S3 errors are wrapped in an AmazonS3Exception built from the inner exception
                // when there is one, so callers only ever catch SelteRaSvcException.
                var ex = new AmazonS3Exception(e.InnerException == null ? e : e.InnerException);
                throw new SelteRaSvcException(ex.Message, ex);
            }
        }
        


    }
}

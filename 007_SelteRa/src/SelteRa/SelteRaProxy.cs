using System;
using System.Net;

namespace SelteRa
{
    /// <summary>
    ///  BOM.AWS用のプロキシサーバクラス
    /// </summary>
    public class SelteRaProxy
    {

        /// <summary>プロキシサーバのホスト名</summary>
        public string Host { get; set; }
        /// <summary>プロキシサーバのポート番号</summary>
        public int Port { get; set; }
        /// <summary>プロキシサーバにアクセスする認証情報</summary>
        public ICredentials _credentials { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="credentials">プロキシサーバーの認証情報</param>
        /// <remarks>このコンストラクタで、プロキシのホスト、ポートを指定していないと動作しない</remarks>
        public SelteRaProxy(ICredentials credentials)
        {
            this._credentials = credentials;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="host">プロキシサーバのホスト名</param>
        /// <param name="port">プロキシサーバのポート番号</param>
        /// <param name="credentials">プロキシサーバにアクセスする資格情報</param>
        public SelteRaProxy(string host, int port, ICredentials credentials)
            : this(credentials)
        {
            Host = host;
            Port = port;
        }

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        /// <param name="host">プロキシサーバのホスト名</param>
        /// <param name="port">プロキシサーバのポート番号</param>
        public SelteRaProxy(string host, int port)
            : this(host, port, new NetworkCredential())
        {
        }
        /// <summary> アクセスする先のURLの文字列を指定したコンストラクタ
        ///  
        /// コンストラクタ
        /// 
        /// </summary>
        /// <param name="credentials">プロキシサーバー認証情報</param>
        /// <param name="dest">アクセスする先のURL</param>
        /// <remarks>
        /// (Webプロキシの設定で暗黙的にプロキシ設定を行う場合
        /// 指定したダウンロードURLへのアクセスにおいて、
        /// プロキシが必要かどうかを調べる必要がある。
        /// 必要な場合は、Webプロキシからプロキシのホストとポートをセットする)
        /// </remarks>
        public SelteRaProxy(ICredentials credentials, string dest)
            : this(credentials)
        {
            SetDefaultProxy(dest);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dest">アクセスする先のURL</param>
        public SelteRaProxy(string dest)
            : this(new NetworkCredential(), dest)
        {
        }
        ~SelteRaProxy()
        {

        }
        /// <summary>
        /// インターネット上のサービスにアクセスするために要求の転送先として利用するWebプロキシ
        /// </summary>
        /// <param name="dest"></param>
        public void SetDefaultProxy(string dest)
        {
            // インターネット上のサービスにアクセスするために
            // トラフィックをルーティングするプロキシを表す IWebProxy インスタンスを返す
            System.Net.IWebProxy defaultProxy = System.Net.WebRequest.GetSystemWebProxy();
            if ((defaultProxy != null))
            {
                Uri destUri = new Uri(dest);
                // 転送先のURLにアクセスする場合，プロキシが必要か
                Uri proxyUri = defaultProxy.GetProxy(destUri);

                // プロキシが必要な場合
                if (proxyUri != destUri)
                {
                    // 指定したプロキシサーバのホストとポート番号をセット
                    this.Host = proxyUri.Host;
                    this.Port = proxyUri.Port;
                }
            }
        }
    }
}

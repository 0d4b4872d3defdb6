using System;
using System.Collections.Generic;
using Amazon.S3;
using Amazon.S3.IO;
using Amazon.S3.Model;

namespace SelteRa
{
    /// <summary>
    /// バケットの情報を取り出すクラス
    /// </summary>
    public class BradenoS3BucketListGetInfo : IAwsS3GetInfo
    {
        /// <summary>
        /// バケットの容量
        /// </summary>
        private long _size;

        /// <summary>
        /// バケットの数
        /// </summary>
        private long _count;

        /// <summary>
        /// バケットのリスト
        /// </summary>
        private List<AwsS3MetaDataInfo> _list;

        /// <summary>
        /// 取得情報リストを作成するかどうかのフラグ
        /// </summary>
        private bool _flgList;

        /// <summary>
        /// S3にアクセスするインスタンス
        /// </summary>
        private Teltatro _s3;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="s3">Teltatroクラスのインスタンス</param>
        public BradenoS3BucketListGetInfo(Teltatro s3)
            : this(s3, false)
        {

        }

        /// <summary>
        ///  コンストラクタ
        /// </summary>
        /// <param name="s3">Teltatroクラスのインスタンス</param>
        /// <param name="flgList">バケットリストを作成するかどうか　作成する：true,　作成しない:false</param>
        public BradenoS3BucketListGetInfo(Teltatro s3, bool flgList)
        {
            // The flag only decides what the parameterless GetInfo does; GetInfo(bool) takes its
            // own flag.
            this._s3 = s3;
            this._flgList = flgList;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~BradenoS3BucketListGetInfo()
        {
            //　ListBucketsのResponseは気にしない
            if (this._list != null) this._list = null;
        }

        /// <summary>
        /// バケットオブジェクトの数(個数)
        /// </summary>
        public long Count
        {
            get { return this._count; }
        }

        /// <summary>
        /// バケットオブジェクトの大きさ
        /// </summary>
        public long Size
        {
            get { return this._size; }
        }


        /// <summary>
        /// バケットメタ情報のリスト
        /// </summary>
        public List<AwsS3MetaDataInfo> List
        {
            get { return this._list; }
        }

        /// <summary>
        /// バケット情報を取得する
        /// / List APIを使用する
        /// [List API使用上の注意事項]  
        ///  1 一覧は最大1000個までの情報が取れる  
        ///  2 １つのバケット内に配製できるオブジェクトの上限はデフォルトで100  
        ///    （設定で増やす事は可能）     
        ///  3 料金の方が若干高め かつ　実行時間がかかるので注意  
        /// 
        /// </summary>
        /// <param name="flgList">情報出力レポートを作るか?</param>
        /// <returns>各種オブジェクトの個数または合計のサイズ</returns>
        /// <exception cref="SelteRaSvcException">AWSのエラーコード組</exception>
        public long GetInfo(bool flgList)
        {
            // Count and Size are reset at the start of every call; Size is never set by this class
            // and always reads zero.
            this._count = 0;
            this._size = 0;

            if (flgList)
            {
                // Without the flag the previous list is kept, so List may still hold results from
                // an earlier call.
                this._list = new List<AwsS3MetaDataInfo>();
            }

            try
            {
                // 非同期処理APIは使用しない

                // バケット情報取得
                ListBucketsResponse response = this._s3.Client.ListBuckets();

                // 件数割り出し
                this._count = response.Buckets.Count;

                // リスト作成
                if (flgList)
                {
                    // Only the bucket name is filled in; the other metadata fields stay at their
                    // defaults.
                    foreach (S3Bucket b in response.Buckets)
                    {
                        // バケットに関する情報をリストに格納
                        _list.Add(new AwsS3MetaDataInfo()
                        {
                            Name = b.BucketName
                        });
                    }
                }
                return this._count;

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
        /// バケット情報を取得する
        /// / List APIを使用する
        /// [List API使用上の注意事項]
        ///  1 一覧は最大1000個までの情報が取れる
        ///  2 １つのバケット内に配製できるオブジェクトの数はデフォルトで100  
        ///    （設定で増やす事は可能）
        ///  3 料金の方が若干高め かつ　実行時間がかかるので注意
        /// 
        /// </summary>
        /// <returns>各種オブジェクトの個数または合計のサイズ</returns>
        /// <exception cref="SelteRaSvcException">AWSのエラーコード組</exception>
        public long GetInfo()
        {
            return GetInfo(this._flgList);
        }



    }
}

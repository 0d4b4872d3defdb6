using Amazon.S3;
using Amazon.S3.IO;
using Amazon.S3.Model;

namespace SelteRa
{
    public class BradenoS3GetObject
    {
        /// <summary>
        /// S3にアクセスするインスタンス
        /// </summary>
        private Teltatro _s3;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="s3">BradenoS3クラスで作成したS3インスタンス</param>
        public BradenoS3GetObject(Teltatro s3)
        {
            // The client is read from the Teltatro instance at each call, so SetS3Client must have
            // been called first.
            _s3 = s3;
        }

        /// <summary>
        /// GetObject()のラッパーメソッド
        /// </summary>
        /// <param name="getReq">オブジェクト取得のリクエスト内容(入力)</param>
        /// <param name="dest">取得結果の保存ファイルパス(出力)</param>
        /// <exception cref="SelteRaSvcException">AWSのエラーコード組</exception>
        public void GetObject(BradenoS3GetObjectRequest getReq, string dest)
        {
            try
            {
                using (GetObjectResponse response = _s3.Client.GetObject(new GetObjectRequest { BucketName = getReq.BucketName, Key = getReq.Key }))
                {
                    // The response is disposed after writing, which closes the stream; the file at
                    // dest is written by the SDK.
                    response.WriteResponseStreamToFile(dest);
                }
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

    }
}

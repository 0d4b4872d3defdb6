using Amazon.S3.IO;
using Amazon.S3.Model;

namespace SelteRa
{
    /// <summary>
    /// Amazon S3 SDKのGetObjectRequestのClassを継承し拡張した自社クラス
    /// </summary>
    public class BradenoS3GetObjectRequest : GetObjectRequest
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="bucketName">バケット名</param>
        /// <param name="key">オブジェクトのキー</param>
        public BradenoS3GetObjectRequest(string bucketName, string key)
        {
            // Other GetObjectRequest settings stay at their SDK defaults unless set after
            // construction.
            this.BucketName = bucketName;
            this.Key = key;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~BradenoS3GetObjectRequest()
        {
        }
    }
}

/*
 * Bundles bucket, key and local file path; PutObjectSingle copies these three values into a new
 * PutObjectRequest.
 */
using Amazon.S3.IO;
using Amazon.S3;
using Amazon.S3.Model;


namespace SelteRa
{
    public class BradenoS3PutObjectRequest : Amazon.S3.Model.PutObjectRequest
    {
        public BradenoS3PutObjectRequest(string bucketName,string key,string filePath)
        {
            this.BucketName = bucketName;
            this.Key = key;
            this.FilePath =filePath;
        }

    }
}

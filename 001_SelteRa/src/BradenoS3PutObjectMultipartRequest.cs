/*
 * Carries the bucket, key, local file path, total byte count and part size that PutObjectMultiPart
 * reads to step through the file part by part.
 */
using Amazon.S3.IO;
using Amazon.S3;
using Amazon.S3.Model;


namespace SelteRa
{
    public class BradenoS3PutObjectMultipartRequest : Amazon.S3.Model.InitiateMultipartUploadRequest
    {
        public string FilePath { get; set; }
        public long Size { get; set; }
        /// <summary>
        /// The number of bytes asked for in each UploadPart call, and also the step between part
        /// offsets.
        /// </summary>
        public long PartSize { get; set; }
        public BradenoS3PutObjectMultipartRequest(string bucketName,string key,string filePath,long size, long partSize)
        {
            this.BucketName = bucketName;
            this.Key = key;
            this.FilePath =filePath;
            this.Size = size;
            this.PartSize = partSize;

        }

    }
}

/*
 * Static helpers that test S3 keys through the client held by a Teltatro instance. IsS3KeyFolder
 * looks only at the string. The remaining helpers call S3: IsExistS3Object does a prefix listing,
 * while the file and folder checks use the SDK's S3FileInfo and S3DirectoryInfo Exists property.
 */
using System;
using System.Linq;

using Amazon.S3.IO;
using SelteRa;

namespace SelteRa
{
    public class TeltatroCommon
    {

        // Static Methods 

        /// <summary>
        /// Check target is Folder
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsS3KeyFolder(string key)
        {
            // A key counts as a folder only when it ends with "/". A null key throws
            // NullReferenceException.
            return key.EndsWith("/");

        }

        /// <summary>
        /// check target S3 object Exists
        /// </summary>
        /// <param name="bucket"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsExistS3Object(Teltatro s3, string bucket, string key)
        {
            // This is a prefix match, so key "abc" is reported present when only "abcd.txt"
            // exists.
            if (s3.Client.ListObjects(new Amazon.S3.Model.ListObjectsRequest() { BucketName = bucket
                                                                                , Prefix = key})
                                                                                .S3Objects.Count() > 0) { return true; }

            return false;
        }

        public static bool IsExistS3File(Teltatro s3, string bucket, string key)
        {
            return new S3FileInfo(s3.Client, bucket, key).Exists;

        }

        public static bool IsExicstS3Folder(Teltatro s3, string bucket, string key)
        {
            return new S3DirectoryInfo(s3.Client, bucket, key).Exists;
        }
    }
}

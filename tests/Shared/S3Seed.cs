/*
 * Puts S3 state that the tests need, and that moto does not produce on its own, into a server: a
 * bucket inventory configuration and gzip-compressed inventory CSV text.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Amazon.S3;
using Amazon.S3.Model;

namespace Tests.Shared
{
    /// <summary>
    /// What moto does not write itself: inventory configurations and gzipped inventory csv files.
    /// </summary>
    public static class S3Seed
    {
        /// <summary>
        /// A daily CSV inventory of the bucket's current objects, written into the bucket under prefix.
        /// </summary>
        public static void AddInventory(IAmazonS3 client, string bucket, string id, string prefix)
        {
            // The destination is the same bucket in ARN form, with CSV output of current versions
            // on a daily schedule. The id is set both on the request and inside the configuration.
            client.PutBucketInventoryConfiguration(new PutBucketInventoryConfigurationRequest
            {
                BucketName = bucket,
                InventoryId = id,
                InventoryConfiguration = new InventoryConfiguration
                {
                    InventoryId = id,
                    IsEnabled = true,
                    IncludedObjectVersions = InventoryIncludedObjectVersions.Current,
                    Schedule = new InventorySchedule { Frequency = InventoryFrequency.Daily },
                    Destination = new InventoryDestination
                    {
                        S3BucketDestination = new InventoryS3BucketDestination
                        {
                            BucketName = "arn:aws:s3:::" + bucket,
                            Prefix = prefix,
                            InventoryFormat = InventoryFormat.CSV
                        }
                    }
                }
            });
        }

        public static byte[] Gzip(string text)
        {
            var mem = new MemoryStream();
            // The MemoryStream is read only after the GZipStream is disposed, because disposing
            // writes the final compressed block and footer. ToArray still works on the closed
            // stream.
            using (var gz = new GZipStream(mem, CompressionMode.Compress))
            {
                // ASCII encoding turns any non-ASCII character into '?'.
                var bytes = Encoding.ASCII.GetBytes(text);
                gz.Write(bytes, 0, bytes.Length);
            }
            return mem.ToArray();
        }
    }
}

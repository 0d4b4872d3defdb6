using System.Collections.Generic;

using Amazon.S3;
using Amazon.S3.Model;

using SelteRa;

namespace SelteRa
{
    /// <summary>
    /// Contract for the S3 counters: GetInfo runs the scan and returns a count, and the three
    /// properties then expose its results.
    /// </summary>
    public interface IAwsS3GetInfo
    {
        long Count { get; }
        long Size { get; }
        List<AwsS3MetaDataInfo> List { get; }
        long GetInfo();

    }
}

/*
 * Checks the inventory-report path against moto. It finds inventory configurations and the latest
 * report folder of each, downloads the manifest and gzip data files, and counts files, folders and
 * bytes from the unpacked CSVs. moto writes no inventory reports, so the constructor uploads
 * manifests and CSV data by hand, once per run under the static _seeded flag. Each test gets its
 * own local temp folder for downloads. Count wraps BradenoS3InventoryGetInfo with a logger built
 * from an empty LogForm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Amazon.S3;
using Amazon.S3.Model;
using SelteRa;
using Tests.Shared;
using Xunit;

namespace SelteRa.Tests
{
    public class InventoryTests : IClassFixture<MotoServer>, IDisposable
    {
        private const string Bucket = "bkt-inv";
        private const string Dir = "inv/bkt-inv/daily/";
        /// <summary>
        /// This is static because xUnit constructs the class for every test; only the first
        /// constructor seeds the bucket.
        /// </summary>
        private static bool _seeded;
        private readonly Teltatro _s3;
        /// <summary>
        /// Per-test download folder, created in the constructor and deleted in Dispose.
        /// </summary>
        private readonly string _dir;

        public InventoryTests(MotoServer moto)
        {
            _s3 = new Teltatro("id", "key", moto.Endpoint);
            _s3.SetS3Client();
            _dir = Path.Combine(Path.GetTempPath(), "selte-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            if (_seeded) return;
            _s3.Client.PutBucket(Bucket);
            S3Seed.AddInventory(_s3.Client, Bucket, "daily", "inv");
            S3Seed.AddInventory(_s3.Client, Bucket, "weekly", "inv");  // no report yet
            // moto writes no reports: two reports of "daily", the later one with two data files.
            Put(Dir + "2026-01-31T00-00Z/manifest.json", Encoding.UTF8.GetBytes("{}"));
            // The earlier report folder has an empty manifest; this later one lists two data files
            // under data/.
            Put(Dir + "2026-02-01T00-00Z/manifest.json", Encoding.UTF8.GetBytes(
                "{\"sourceBucket\":\"bkt-inv\",\"destinationBucket\":\"arn:aws:s3:::bkt-inv\",\"version\":\"2016-11-30\"," +
                "\"fileFormat\":\"CSV\",\"fileSchema\":\"Bucket, Key, Size, LastModifiedDate, ETag\",\"files\":[" +
                "{\"key\":\"" + Dir + "data/one.csv.gz\",\"size\":1,\"MD5checksum\":\"x\"}," +
                "{\"key\":\"" + Dir + "data/two.csv.gz\",\"size\":1,\"MD5checksum\":\"x\"}]}"));
            // one.csv: 1,200 files of 2 bytes under big/; two.csv: the folder d/ with files of 10 and 5 bytes.
            Put(Dir + "data/one.csv.gz", S3Seed.Gzip(string.Concat(Enumerable.Range(0, 1200)
                .Select(i => "\"bkt-inv\",\"big/f" + i + "\",\"2\",\"2026-01-01T00:00:00.000Z\",\"e\"\n"))));
            // Two of its four rows are folder keys ending in / with size 0, so file counts and
            // folder counts differ on this file.
            Put(Dir + "data/two.csv.gz", S3Seed.Gzip(
                "\"bkt-inv\",\"d/\",\"0\",\"2026-01-01T00:00:00.000Z\",\"e\"\n" +
                "\"bkt-inv\",\"d/a.txt\",\"10\",\"2026-01-01T00:00:00.000Z\",\"e\"\n" +
                "\"bkt-inv\",\"d/s/\",\"0\",\"2026-01-01T00:00:00.000Z\",\"e\"\n" +
                "\"bkt-inv\",\"d/s/b.txt\",\"5\",\"2026-01-01T00:00:00.000Z\",\"e\"\n"));
            // A hive/ folder sits beside data/ and the report folders. The latest report expected
            // below is still the timestamped folder, even though data and hive sort after it by
            // name.
            Put(Dir + "hive/dt=2026-02-01-00-00/symlink.txt", new byte[0]);
            _seeded = true;
        }

        private void Put(string key, byte[] body)
        {
            _s3.Client.PutObject(new PutObjectRequest { BucketName = Bucket, Key = key, InputStream = new MemoryStream(body) });
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void FindsConfigurationsAndTheirLatestReport()
        {
            var configs = new BradenoBucketInventoryConfigurations(_s3, Bucket);

            // weekly has no report folder, so only daily is returned.
            Assert.Equal(1, configs.SetListConfig());
            var c = configs.List.Single();
            Assert.Equal("daily", c.InventoryId);
            Assert.Equal(Dir, c.InventoryDirKey);
            // The same location is given as a key with slashes and as a path with backslashes.
            Assert.Equal(@"inv\bkt-inv\daily\", c.InventoryDirPath);
            Assert.Equal("2026-02-01T00-00Z", c.LatestManifestFolderName);

            // Naming weekly explicitly does not bring it back, since it still has no report.
            Assert.Equal(1, configs.SetListConfig(new List<string> { "daily", "weekly" }));
            Assert.Equal("2026-02-01T00-00Z", configs.List.Single().LatestManifestFolderName);

            // A directory key with no configuration behind it is dropped.
            Assert.Equal(1, configs.SetListConfigForDirKey(new List<string> { Dir, "inv/bkt-inv/none/" }));
            Assert.Equal(@"inv\bkt-inv\daily\", configs.List.Single().InventoryDirPath);
            Assert.Equal("2026-02-01T00-00Z", configs.List.Single().LatestManifestFolderName);
        }

        [Fact]
        public void CountsFromTheLatestReport()
        {
            var configs = new BradenoBucketInventoryConfigurations(_s3, Bucket);
            configs.SetListConfig();
            var c = configs.List.Single();
            var get = new BradenoS3GetObject(_s3);
            string manifestPath = Path.Combine(_dir, "manifest.json");
            // The manifest lies in the latest report folder, under the configuration's directory
            // key.
            get.GetObject(new BradenoS3GetObjectRequest(Bucket, c.InventoryDirKey + c.LatestManifestFolderName + "/manifest.json"), manifestPath);

            var manifest = new BradenoS3InventoryManifest(manifestPath).Manifest;
            var csvs = new List<string>();
            foreach (var file in manifest.files)
            {
                // Each data file is saved under the last segment of its key, then unpacked beside
                // it with the .gz suffix cut off.
                string gz = Path.Combine(_dir, file.key.Split('/').Last());
                get.GetObject(new BradenoS3GetObjectRequest(Bucket, file.key), gz);
                GZip.Decompress(gz, gz.Substring(0, gz.Length - 3));
                csvs.Add(gz.Substring(0, gz.Length - 3));
            }

            Assert.Equal(2, csvs.Count);
            // file with no prefix gives 1,200 files from one.csv plus d/a.txt and d/s/b.txt, 1,202
            // in all, and 1,200 × 2 + 10 + 5 = 2,415 bytes. The folder rows d/ and d/s/ are not
            // counted.
            Assert.Equal(new long[] { 1202, 2415 }, Count(csvs, manifest.fileSchema, "file", "", ""));
            // all gives the same totals as file for these rows.
            Assert.Equal(new long[] { 1202, 2415 }, Count(csvs, manifest.fileSchema, "all", "", ""));
            // folder under d/ counts the two folder keys d/ and d/s/ and the 10 + 5 = 15 bytes
            // below them.
            Assert.Equal(new long[] { 2, 15 }, Count(csvs, manifest.fileSchema, "folder", "d/", ""));
            // A file key narrows the count to that single 10-byte file.
            Assert.Equal(new long[] { 1, 10 }, Count(csvs, manifest.fileSchema, "file", "d/a.txt", "d/a.txt"));
        }

        [Fact]
        public void DropsUnknownIdsAndFindsReportsWithoutPrefix()
        {
            var configs = new BradenoBucketInventoryConfigurations(_s3, Bucket);
            // Unknown ids are dropped rather than causing a failure.
            Assert.Equal(1, configs.SetListConfig(new List<string> { "nope", "daily" }));

            // With no destination prefix the reports lie under bucket/id/.
            _s3.Client.PutBucket("bkt-np");
            S3Seed.AddInventory(_s3.Client, "bkt-np", "np", null);
            _s3.Client.PutObject(new PutObjectRequest { BucketName = "bkt-np", Key = "bkt-np/np/2026-03-01T00-00Z/manifest.json", ContentBody = "{}" });
            var first = configs;
            configs = new BradenoBucketInventoryConfigurations(_s3, "bkt-np");
            Assert.Equal(1, configs.SetListConfig());
            Assert.Equal("bkt-np/np/", configs.List[0].InventoryDirKey);
            Assert.Equal("2026-03-01T00-00Z", configs.List[0].LatestManifestFolderName);
            // the earlier instance still reads its own bucket
            Assert.Equal(1, first.SetListConfig());
            Assert.Equal("daily", first.List[0].InventoryId);
        }

        [Fact]
        public void MalformedCsvLineFails()
        {
            string csv = Path.Combine(_dir, "bad.csv");
            // The second line has a character after the closing quote of k2, and that must make
            // the read fail.
            File.WriteAllText(csv, "\"bkt-inv\",\"k\",\"1\"\n\"bkt-inv\",\"k2\"x,\"1\"\n");
            Assert.Throws<BradenoMalformedLineException>(() => Count(new List<string> { csv }, "Bucket, Key, Size", "file", "", ""));
        }

        private static long[] Count(List<string> csvs, string schema, string type, string prefix, string fileKey)
        {
            // LogForm leaves every property at its default.
            using (var logger = new SelteRaLogger(new LogForm()))
            using (var info = new BradenoS3InventoryGetInfo(new List<string>(csvs), schema, type, prefix, fileKey))
            {
                info.SetLogger(logger);
                info.GetInfo();
                // Count and Size are read after GetInfo and before the info is disposed.
                return new[] { info.Count, info.Size };
            }
        }

        /// <summary>
        /// A property bag that satisfies IBomLogForm; nothing is ever set on it.
        /// </summary>
        private class LogForm : IBomLogForm
        {
            public string LogFileName_Prefix { get; set; }
            public string LogFileName_DateTime { get; set; }
            public string LogFileName_Delim { get; set; }
            public string LogFileName_Extension { get; set; }
            public string LogLineForm { get; set; }
            public int LogFileCount { get; set; }
            public string LogFileDirPath { get; set; }
            public bool Valid { get; set; }
        }
    }
}

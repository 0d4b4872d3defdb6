/*
 * Drives TeltaTroMon's Main in-process against a seeded moto server and checks its exit codes,
 * console text, CSV output, downloaded inventory files and log rotation. SeededS3 starts one
 * server per test class, fills bucket bk1 with known objects plus an inventory configuration, a
 * gzipped report and its manifest, and creates an empty bk2. Each test gets its own temp folder.
 * Run swaps Console.Out to capture what Main prints, and RunOn adds credentials and the server
 * endpoint. The exit codes checked are 0 for success, 1 for bad parameters, 2 for no bucket and 3
 * for no inventory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Amazon.S3;
using Amazon.S3.Model;
using Tests.Shared;
using Xunit;

namespace TeltaTroMon.Tests
{
    /// <summary>
    /// moto_server seeded with bucket bk1 (objects under logs/ and an inventory report "cfg1"
    /// written to inv/bk1/cfg1/) and bucket bk2 without inventory.
    /// </summary>
    public sealed class SeededS3 : IDisposable
    {
        /// <summary>
        /// Maps each key to its size in bytes. Objects are written with that many 'x' characters
        /// and the same sizes go into the inventory CSV, so the counts and sizes expected below
        /// follow from this table; "logs/" with size 0 is a folder marker.
        /// </summary>
        public static readonly Dictionary<string, int> Objects = new Dictionary<string, int>
        {
            { "logs/", 0 }, { "logs/2020/a.txt", 100 }, { "logs/2020/b.txt", 200 },
            { "logs/2021/c.txt", 300 }, { "logs/2021/sub/d.txt", 400 }, { "top.txt", 1000 },
        };

        public MotoServer Moto { get; } = new MotoServer();

        public SeededS3()
        {
            // ForcePathStyle keeps the bucket name in the URL path instead of the host name, which
            // a bare loopback address cannot carry.
            using (var client = new AmazonS3Client("x", "x", new AmazonS3Config { ServiceURL = Moto.Endpoint, ForcePathStyle = true }))
            {
                client.PutBucket("bk1");
                client.PutBucket("bk2");
                foreach (var o in Objects)
                {
                    client.PutObject(new PutObjectRequest { BucketName = "bk1", Key = o.Key, ContentBody = new string('x', o.Value) });
                }
                S3Seed.AddInventory(client, "bk1", "cfg1", "inv");
                // Each row lists bucket, key, size, last-modified time and ETag, the column order
                // the manifest's fileSchema declares.
                var csv = string.Concat(Objects.Select(o => string.Format("\"bk1\",\"{0}\",\"{1}\",\"2026-12-01T00:00:00.000Z\",\"etag\"\n", o.Key, o.Value)));
                client.PutObject(new PutObjectRequest { BucketName = "bk1", Key = "inv/bk1/cfg1/data/f1.csv.gz", InputStream = new MemoryStream(S3Seed.Gzip(csv)) });
                // The manifest's files entry points at the data key written just above.
                client.PutObject(new PutObjectRequest
                {
                    BucketName = "bk1",
                    Key = "inv/bk1/cfg1/2026-12-12T00-00Z/manifest.json",
                    ContentBody = "{\"sourceBucket\":\"bk1\",\"destinationBucket\":\"arn:aws:s3:::bk1\",\"version\":\"2016-11-30\",\"fileFormat\":\"CSV\","
                        + "\"fileSchema\":\"Bucket, Key, Size, LastModifiedDate, ETag\",\"files\":[{\"key\":\"inv/bk1/cfg1/data/f1.csv.gz\",\"size\":\"1\",\"MD5checksum\":\"x\"}]}",
                });
            }
        }

        public void Dispose()
        {
            Moto.Dispose();
        }
    }

    public class TeltaTroMonTests : IClassFixture<SeededS3>, IDisposable
    {
        private readonly SeededS3 _s3;
        private readonly string _dir;

        public TeltaTroMonTests(SeededS3 s3)
        {
            _s3 = s3;
            _dir = Path.Combine(Path.GetTempPath(), "teltatromon-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        // Paths are handed over as the users write them, with backslashes (MONO_IOMAP=all maps them).
        private string WinPath(string name)
        {
            return Path.Combine(_dir, name).Replace('/', '\\');
        }

        /// <summary>
        /// Main is called directly, so Console.Out is swapped for a StringWriter and restored in
        /// finally even if Main throws. The captured text is trimmed, so single-value output
        /// compares as e.g. "4".
        /// </summary>
        private static int Run(out string output, params string[] args)
        {
            var old = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                return global::TeltaTroMon.TeltaTroMon.Main(args);
            }
            finally
            {
                Console.SetOut(old);
                output = writer.ToString().Trim();
            }
        }

        /// <summary>
        /// The fixture's Endpoint is passed as the -region value.
        /// </summary>
        private int RunOn(string endpoint, out string output, params string[] args)
        {
            return Run(out output, new[] { "-id:testing", "-key:testing", "-region:" + endpoint }.Concat(args).ToArray());
        }

        [Fact]
        public void Help_PrintsParametersAndExits0()
        {
            Assert.Equal(0, Run(out string output, "-?"));
            Assert.Contains("-objectkey", output);
            Assert.Contains("[ number | size ]", output);
        }

        [Fact]
        public void MissingRequiredParameter_Exits1()
        {
            // -region is missing here; NoBucketFound runs without -bucket and still gets past this
            // check.
            Assert.Equal(1, Run(out string output, "-type:file", "-counter:number", "-gettype:request", "-id:x", "-key:x"));
            Assert.Equal("必須パラメータが足りません。", output);
        }

        [Fact]
        public void InvalidObjectKey_Exits1WithTheKeyInTheMessage()
        {
            // The doubled slash makes an empty path segment, and the message quotes the key
            // between 「 and 」.
            Assert.Equal(1, RunOn(_s3.Moto.Endpoint, out string output, "-type:file", "-counter:number", "-gettype:request", "-bucket:bk1", "-objectkey:logs//2020"));
            Assert.Contains("「logs//2020」", output);
        }

        [Fact]
        public void NoBucketFound_Exits2()
        {
            // A separate server with no buckets at all, so the bucket lookup finds nothing;
            // disposing it stops that server.
            using (var empty = new MotoServer())
            {
                Assert.Equal(2, RunOn(empty.Endpoint, out string output, "-type:file", "-counter:number", "-gettype:request"));
                Assert.Equal("バケットが見つかりません。", output);
            }
        }

        /// <summary>
        /// File counts under logs skip the "logs/" marker, giving 4. In the KB row logs holds
        /// 100+200+300+400 = 1000 bytes, and 1000/1024 = 0.9766, so the expected "0.97" is the
        /// value cut to two decimals, not rounded.
        /// </summary>
        [Theory]
        [InlineData("file", "number", "logs", "", "4")]
        [InlineData("file", "size", "logs/2020/a.txt", "", "100")]
        [InlineData("folder", "size", "logs", "KB", "0.97")]
        public void RequestMode_PrintsCountOrSize(string type, string counter, string objectkey, string unit, string expected)
        {
            Assert.Equal(0, RunOn(_s3.Moto.Endpoint, out string output, "-type:" + type, "-counter:" + counter, "-gettype:request",
                "-bucket:bk1", "-objectkey:" + objectkey, "-unit:" + unit));
            Assert.Equal(expected, output);
        }

        [Fact]
        public void RequestMode_Out_WritesObjectListCsv()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "out"));
            Assert.Equal(0, RunOn(_s3.Moto.Endpoint, out string output, "-type:file", "-counter:number", "-gettype:request",
                "-bucket:bk1", "-objectkey:logs", "-out:" + WinPath("out")));
            Assert.Equal("4", output);
            // The name holds the bucket, a varying part matched by *, and 1. The BOM is stripped
            // before comparing, and "logs/" has no row.
            var file = Assert.Single(Directory.GetFiles(Path.Combine(_dir, "out"), "LIST_bk1_*_1.csv"));
            Assert.Equal(new[] { "\"KEY\",\"SIZE\"", "\"logs/2020/a.txt\",\"100\"", "\"logs/2020/b.txt\",\"200\"", "\"logs/2021/c.txt\",\"300\"", "\"logs/2021/sub/d.txt\",\"400\"" },
                File.ReadAllLines(file).Select(l => l.TrimStart('\uFEFF')));
        }

        [Theory]
        [InlineData("file", "number", "")]
        [InlineData("folder", "number", "-inventoryid:cfg1")]
        [InlineData("folder", "size", "-inventoryroot:inv/bk1/cfg1")]
        public void InventoryMode_CountsFromTheDownloadedReport(string type, string counter, string select)
        {
            // The rows select the report by configuration id, by its root path, or by neither
            // option with an empty argument.
            Assert.Equal(0, RunOn(_s3.Moto.Endpoint, out string output, "-type:" + type, "-counter:" + counter, "-gettype:inventory",
                "-bucket:bk1", "-objectkey:logs", "-downloadpath:" + WinPath("dl"), select));
            // file: keys under logs/ not ending "/"; folder: the "logs/" key; size: all bytes under logs/.
            Assert.Equal(type == "file" ? "4" : counter == "number" ? "1" : "1000", output);
            // Downloads are mirrored under downloadpath/AWS_S3_INVENTORY/<bucket>/ followed by the
            // report's own key path, and the gzipped data is also kept decompressed under
            // data_decompress.
            var report = Path.Combine(_dir, "dl", "AWS_S3_INVENTORY", "bk1", "inv", "bk1", "cfg1");
            Assert.True(File.Exists(Path.Combine(report, "2026-12-12T00-00Z", "manifest.json")));
            Assert.True(File.Exists(Path.Combine(report, "data", "f1.csv.gz")));
            Assert.True(File.Exists(Path.Combine(report, "data_decompress", "f1.csv")));
        }

        [Fact]
        public void InventoryMode_BucketWithoutInventory_Exits3()
        {
            Assert.Equal(3, RunOn(_s3.Moto.Endpoint, out string output, "-type:file", "-counter:number", "-gettype:inventory",
                "-bucket:bk2", "-downloadpath:" + WinPath("dl")));
            Assert.Equal("インベントリが見つかりません。", output);
        }

        [Fact]
        public void Log_WritesTheRunAndKeepsLognumberFiles()
        {
            var logDir = Path.Combine(_dir, "log");
            Directory.CreateDirectory(logDir);
            // Three existing logs get last-write times one, two and three days after a fixed base.
            // With -lognumber:2 only the newest of them, ...03, survives next to the new run's
            // log.
            for (int i = 1; i <= 3; i++)
            {
                var old = Path.Combine(logDir, "TeltaTroMon_2020010100000" + i + ".log");
                File.WriteAllText(old, "");
                File.SetLastWriteTime(old, new DateTime(2020, 1, 1).AddDays(i));
            }

            Assert.Equal(0, RunOn(_s3.Moto.Endpoint, out string output, "-type:file", "-counter:number", "-gettype:request",
                "-bucket:bk1", "-log:" + WinPath("log"), "-lognumber:2"));

            var logs = Directory.GetFiles(logDir).Select(Path.GetFileName).OrderBy(n => n).ToArray();
            Assert.Equal(2, logs.Length);
            Assert.Equal("TeltaTroMon_20200101000003.log", logs[0]);
            // The log is read as Shift_JIS. Without -objectkey the whole bucket is counted: eight
            // keys (six seeded, two inventory files) less the "logs/" marker give 7.
            var text = File.ReadAllText(Path.Combine(logDir, logs[1]), Encoding.GetEncoding("shift_jis"));
            Assert.Contains("] success get counter. value : 7", text);
        }
    }
}

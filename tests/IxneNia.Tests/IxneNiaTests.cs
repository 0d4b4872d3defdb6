/*
 * Runs IxneNia.exe as a child mono process with MONO_IOMAP=all against the S3 endpoint of the
 * shared MotoServer fixture. Each test checks the exit code, the printed text and the bucket
 * contents, read back through an AmazonS3Client. The constructor resets the server, creates bucket
 * "bkt" and a fresh temp folder, and Dispose disposes the client and deletes the folder. Win
 * builds backslash paths, Write creates input files, and Upload puts the credential, endpoint and
 * bucket arguments in front of Run. Keys and Content read the bucket afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Amazon.S3;
using Tests.Shared;
using Xunit;

namespace IxneNia.Tests
{
    /// <summary>
    /// Runs IxneNia.exe from its Main under Mono (as its users start it, with MONO_IOMAP=all and
    /// backslash paths) against moto_server.
    /// </summary>
    public class IxneNiaTests : IClassFixture<MotoServer>, IDisposable
    {
        private readonly MotoServer _moto;
        private readonly AmazonS3Client _s3;
        private readonly string _dir;

        public IxneNiaTests(MotoServer moto)
        {
            _moto = moto;
            // Reset runs before the bucket is created, so keys left by an earlier test do not show
            // up in Keys.
            _moto.Reset();
            // ForcePathStyle puts the bucket name in the URL path instead of the host name, so
            // requests go to the endpoint exactly as given.
            _s3 = new AmazonS3Client("id", "key", new AmazonS3Config { ServiceURL = moto.Endpoint, ForcePathStyle = true });
            _s3.PutBucket("bkt");
            _dir = Path.Combine(Path.GetTempPath(), "ixnenia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            _s3.Dispose();
            Directory.Delete(_dir, true);
        }

        /// <summary>A local path as the program's users give it: with backslashes.</summary>
        private string Win(params string[] parts)
        {
            // Path.Combine uses forward slashes on Unix. Replacing them gives a path such as
            // "\tmp\ixnenia-<id>\a.txt", which Mono resolves because MONO_IOMAP is set to all.
            return Path.Combine(new[] { _dir }.Concat(parts).ToArray()).Replace('/', '\\');
        }

        private string Write(string name, string text)
        {
            // Names may hold forward-slash subfolders such as "data/sub/c.txt"; the folders are
            // created first.
            string path = Path.Combine(_dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        private int Run(out string stdout, params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IxneNia.exe");
            // Each argument is wrapped in double quotes, so paths containing spaces stay single
            // arguments.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = _dir,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(info))
            {
                // Stderr is read asynchronously while stdout is read to the end. Reading the two
                // streams one after the other could deadlock if the child filled the other pipe.
                var stderr = p.StandardError.ReadToEndAsync();
                // Stdout is trimmed so tests can compare a bare count such as "1". Stderr is
                // appended after the trim.
                stdout = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                stdout += stderr.Result;
                return p.ExitCode;
            }
        }

        private int Upload(out string stdout, params string[] args)
        {
            // The endpoint URL is passed as -region.
            return Run(out stdout, new[] { "-id:x", "-key:y", "-region:" + _moto.Endpoint, "-bucket:bkt" }.Concat(args).ToArray());
        }

        private string[] Keys()
        {
            // Keys come back in the order the listing returns, which is lexicographic for S3, and
            // tests compare whole arrays in that order.
            return _s3.ListObjects("bkt").S3Objects.Select(o => o.Key).ToArray();
        }

        private string Content(string key)
        {
            using (var r = new StreamReader(_s3.GetObject("bkt", key).ResponseStream))
            {
                return r.ReadToEnd();
            }
        }

        [Fact]
        public void HelpListsTheParameters()
        {
            Assert.Equal(0, Run(out string stdout, "-?"));
            Assert.Contains("-fromfolder", stdout);
            Assert.Contains("-readwritetimeout", stdout);
        }

        [Fact]
        public void UploadsOneFileUnderTheToFoldersAndWritesTheLog()
        {
            Write("a.txt", "hello");

            Assert.Equal(0, Upload(out string stdout, "-fromfile:" + Win("a.txt"), "-to:dir1/dir2", "-log:" + Win("logs")));

            Assert.Equal("1", stdout);
            // A folder key ending in "/" is created for each level of -to, followed by the file
            // key.
            Assert.Equal(new[] { "dir1/", "dir1/dir2/", "dir1/dir2/a.txt" }, Keys());
            Assert.Equal("hello", Content("dir1/dir2/a.txt"));
            string log = Directory.GetFiles(Path.Combine(_dir, "logs"), "IxneNia_*.log").Single();
            // The log file is read as Shift_JIS.
            Assert.Contains("result success : 1 / failed : 0", File.ReadAllText(log, Encoding.GetEncoding("shift_jis")));
        }

        [Fact]
        public void UploadsTheMatchingFilesOfAFolderTree()
        {
            Write("data/a.txt", "a");
            Write("data/b.log", "b");
            Write("data/sub/c.txt", "c");
            Write("data/other/d.log", "d");

            Assert.Equal(0, Upload(out string stdout, "-fromfolder:" + Win("data"), "-name:*.txt", "-to:up"));

            Assert.Equal("4", stdout);
            // Only *.txt files are uploaded, keeping their path below the source folder under
            // "up/". "other" holds no match, so no "up/data/other/" key exists.
            Assert.Equal(new[] { "up/", "up/data/", "up/data/a.txt", "up/data/sub/", "up/data/sub/c.txt" }, Keys());
        }

        [Fact]
        public void UploadsAFileOver100MiBInParts()
        {
            using (var f = File.Create(Path.Combine(_dir, "big.bin")))
            {
                // 101L << 20 is 105,906,176 bytes, or 101 MiB. SetLength alone makes a file of
                // that size filled with zeros.
                f.SetLength(101L << 20);
            }

            Assert.Equal(0, Upload(out string stdout, "-fromfile:" + Win("big.bin")));

            Assert.Equal("1", stdout);
            var meta = _s3.GetObjectMetadata("bkt", "big.bin");
            Assert.Equal(101L << 20, meta.ContentLength);
            // A multipart ETag ends with "-" and the number of parts. With 5 MiB parts, for
            // example, 20 full parts make 100 MiB and a 21st part holds the last 1 MiB.
            Assert.EndsWith("-21\"", meta.ETag);
        }

        [Fact]
        public void SkipsAnExistingKeyUnlessOverwriteIsTrue()
        {
            _s3.PutObject(new Amazon.S3.Model.PutObjectRequest { BucketName = "bkt", Key = "a.txt", ContentBody = "v1" });
            Write("a.txt", "v2");

            // Without -overwrite the existing key is kept: the printed count is 0 and the content
            // stays "v1".
            Assert.Equal(0, Upload(out string stdout, "-fromfile:" + Win("a.txt")));
            Assert.Equal("0", stdout);
            Assert.Equal("v1", Content("a.txt"));

            Assert.Equal(0, Upload(out stdout, "-fromfile:" + Win("a.txt"), "-overwrite:true"));
            Assert.Equal("1", stdout);
            Assert.Equal("v2", Content("a.txt"));
        }

        [Fact]
        public void RefusesABadToFolderOrAMissingBucket()
        {
            Write("a.txt", "a");

            // A -to value beginning with "/" ends the run with exit code 1.
            Assert.Equal(1, Upload(out string stdout, "-fromfile:" + Win("a.txt"), "-to:/dir1"));

            // With no -bucket given, the run also ends with 1 and its message names the parameter.
            Assert.Equal(1, Run(out stdout, "-id:x", "-key:y", "-region:" + _moto.Endpoint, "-fromfile:" + Win("a.txt")));
            Assert.Contains("bucket", stdout);
            // Neither refused run wrote a key.
            Assert.Empty(Keys());
        }

        [Fact]
        public void FailedUploadsGoToTheErrorListAndExit3()
        {
            Write("a.txt", "a");

            // S3 refuses: the bucket does not exist.
            Assert.Equal(3, Run(out string stdout, "-id:x", "-key:y", "-region:" + _moto.Endpoint, "-bucket:nobkt",
                "-fromfile:" + Win("a.txt"), "-overwrite:true", "-log:" + Win("logs")));
            // The error list is written into the -log folder, and its file name is printed.
            string csv = Directory.GetFiles(Path.Combine(_dir, "logs"), "ErrorList_IxneNia_*.csv").Single();
            Assert.Contains(Path.GetFileName(csv), stdout);
            string line = File.ReadAllLines(csv, Encoding.GetEncoding("shift_jis")).Single();
            // The first CSV column is the local path exactly as given, with backslashes, in double
            // quotes.
            Assert.StartsWith("\"" + Win("a.txt") + "\",\"", line);
            Assert.Contains("[BUCKET : nobkt] [KEY : a.txt]", line);

            // The local file is missing, so no request is sent before the program ends.
            Assert.Equal(3, Upload(out stdout, "-fromfile:" + Win("missing.txt"), "-overwrite:true", "-log:" + Win("logs2")));
            Assert.Single(Directory.GetFiles(Path.Combine(_dir, "logs2"), "ErrorList_IxneNia_*.csv"));
        }
    }
}

/*
 * Checks BradenoS3ObjectListGetInfo and the TeltatroCommon lookups against a fixed bucket on moto.
 * It covers counting and sizing files across listing pages, counting and sizing folders under a
 * prefix, and existence checks for keys, files and folders. The bucket is filled once per run
 * under the static _seeded flag. Info builds a lister from a prefix, a type, a list flag and a
 * counter kind, then runs GetInfo.
 */
using System.Linq;
using Amazon.S3.Model;
using SelteRa;
using Tests.Shared;
using Xunit;

namespace SelteRa.Tests
{
    public class ObjectListTests : IClassFixture<MotoServer>
    {
        private const string Bucket = "bkt-list";
        /// <summary>
        /// This is static because xUnit constructs the class for every test; only the first
        /// constructor fills the bucket.
        /// </summary>
        private static bool _seeded;
        private readonly Teltatro _s3;

        public ObjectListTests(MotoServer moto)
        {
            _s3 = new Teltatro("id", "key", moto.Endpoint);
            _s3.SetS3Client();
            if (_seeded) return;
            _s3.Client.PutBucket(Bucket);
            // 1,005 files under many/, so a listing takes two pages.
            for (int i = 0; i < 1005; i++) Put("many/f" + i.ToString("0000") + ".txt", "abc");
            // Folder marker keys end in / and have empty bodies, and dir1/sub/deep/ has no marker.
            // dir1.txt starts with dir1 but not dir1/, so it stays out of every dir1/ result.
            Put("dir1/", "");
            Put("dir1/a.txt", "0123456789");
            Put("dir1/sub/", "");
            Put("dir1/sub/b.txt", "01234");
            Put("dir1/sub/deep/c.txt", "0");
            Put("dir1/other/", "");
            Put("dir1.txt", "1234567");
            Put("a.txt.bak", "x");
            _seeded = true;
        }

        private void Put(string key, string body)
        {
            _s3.Client.PutObject(new PutObjectRequest { BucketName = Bucket, Key = key, ContentBody = body });
        }

        private BradenoS3ObjectListGetInfo Info(string prefix, string type, bool list, string counter)
        {
            var info = new BradenoS3ObjectListGetInfo(_s3, Bucket, prefix, type, list, counter);
            info.GetInfo();
            return info;
        }

        [Fact]
        public void CountsFilesAcrossPages()
        {
            // S3 returns at most 1,000 keys per listing page, so 1,005 keys need a second page.
            // The size is 1,005 × 3 bytes = 3,015.
            var files = Info("many/", "file", true, "number");
            Assert.Equal(1005, files.Count);
            Assert.Equal(3015, files.Size);
            // Distinct keys show that no key is listed twice across the pages.
            Assert.Equal(1005, files.List.Select(o => o.Key).Distinct().Count());

            Assert.Equal(1005, Info("many/", "all", false, "number").Count);
        }

        [Fact]
        public void SizesAFolder()
        {
            // Folder keys under dir1/ (itself, sub/, other/) and every byte under it.
            var folder = Info("dir1/", "folder", false, "size");
            Assert.Equal(3, folder.Count);
            // 16 is a.txt's 10 bytes plus sub/b.txt's 5 plus sub/deep/c.txt's 1; the 7 bytes of
            // dir1.txt lie outside the prefix.
            Assert.Equal(16, folder.Size);
        }

        [Fact]
        public void CountsSubfolders()
        {
            // sub, other and the marker-less sub/deep.
            Assert.Equal(3, Info("dir1/", "folder", false, "number").Count);
        }

        [Fact]
        public void ListsFoldersWithTheirSizes()
        {
            var folder = Info("dir1/", "folder", true, "size");

            Assert.Equal(3, folder.Count);
            Assert.Equal(16, folder.Size);
            // The list holds four folders, dir1/sub/deep/ among them, while Count stays 3. Each
            // size covers everything below its folder, for example sub/ = 5 + 1 = 6.
            Assert.Equal(new[] { "dir1/other/:0", "dir1/sub/deep/:1", "dir1/sub/:6", "dir1/:16" },
                folder.List.Select(o => o.Key + ":" + o.Size).ToArray());
        }

        [Fact]
        public void ChecksExistence()
        {
            Assert.True(TeltatroCommon.IsS3KeyFolder("dir1/"));
            Assert.False(TeltatroCommon.IsS3KeyFolder("dir1/a.txt"));

            Assert.True(TeltatroCommon.IsExistS3Object(_s3, Bucket, "dir1/sub/"));
            Assert.False(TeltatroCommon.IsExistS3Object(_s3, Bucket, "dir2/"));

            Assert.True(TeltatroCommon.IsExistS3File(_s3, Bucket, "dir1/a.txt"));
            // The key must match exactly: dir1/a is only a prefix of dir1/a.txt.
            Assert.False(TeltatroCommon.IsExistS3File(_s3, Bucket, "dir1/a"));

            // Folder paths written with backslashes are accepted.
            Assert.True(TeltatroCommon.IsExicstS3Folder(_s3, Bucket, @"dir1\sub\"));
            Assert.False(TeltatroCommon.IsExicstS3Folder(_s3, Bucket, @"dir1\none\"));
        }

        [Fact]
        public void EachInstanceListsThroughItsOwnClient()
        {
            var first = new BradenoS3ObjectListGetInfo(_s3, Bucket, "dir1/", "folder", false, "size");
            // A second Teltatro on another endpoint. Constructing a lister over it must leave the
            // first lister's client untouched.
            var other = new Teltatro("id", "key", "http://127.0.0.1:1") { Retrytime = 0 };
            other.SetS3Client();
            new BradenoS3ObjectListGetInfo(other, Bucket, "dir1/", "folder", false, "size");
            first.GetInfo();
            Assert.Equal(16, first.Size);
        }

        [Fact]
        public void MissingBucketFailsWithServiceException()
        {
            var info = new BradenoS3ObjectListGetInfo(_s3, "no-such-bucket", "", "file", false, "number");
            // A missing bucket surfaces as SelteRaSvcException from GetInfo, not from the
            // constructor.
            Assert.Throws<SelteRaSvcException>(() => info.GetInfo());
        }
    }
}

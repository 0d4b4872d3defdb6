/*
 * Exercises the SelteRa upload and download wrappers against one moto S3 server shared by the test
 * class. Each test gets a fresh Teltatro client on the fixture's endpoint, a private temp folder
 * and the bucket bkt-up. One test round-trips a file and a zero-length key ending in a slash. The
 * other checks that failures come back as SelteRaSvcException and leave no multipart upload open.
 */
using System;
using System.IO;
using Amazon.S3.Model;
using SelteRa;
using Tests.Shared;
using Xunit;

namespace SelteRa.Tests
{
    public class TransferTests : IClassFixture<MotoServer>, IDisposable
    {
        private readonly Teltatro _s3;
        private readonly string _dir;

        public TransferTests(MotoServer moto)
        {
            // SetS3Client has to run before Client is used. xunit builds a new instance for each
            // test, so this setup, PutBucket included, runs before every test against the same
            // server.
            _s3 = new Teltatro("id", "key", moto.Endpoint);
            _s3.SetS3Client();
            _dir = Path.Combine(Path.GetTempPath(), "selte-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            _s3.Client.PutBucket("bkt-up");
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void UploadsOneFileAndDownloadsIt()
        {
            var src = Path.Combine(_dir, "a.txt");
            File.WriteAllText(src, "hello");
            var put = new BradenoS3PutObject(_s3);
            put.PutObjectSingle(new BradenoS3PutObjectRequest("bkt-up", "x/a.txt", src));
            // A null local path stores an empty object, and the metadata check below expects
            // ContentLength 0 for this trailing-slash key.
            put.PutObjectSingle(new BradenoS3PutObjectRequest("bkt-up", "x/empty/", null));

            var dest = Path.Combine(_dir, "got.txt");
            new BradenoS3GetObject(_s3).GetObject(new BradenoS3GetObjectRequest("bkt-up", "x/a.txt"), dest);

            Assert.Equal("hello", File.ReadAllText(dest));
            Assert.Equal(0, _s3.Client.GetObjectMetadata("bkt-up", "x/empty/").ContentLength);
        }

        [Fact]
        public void FailuresSurfaceAsServiceExceptionsAndAbortTheUpload()
        {
            Assert.Throws<SelteRaSvcException>(() => new BradenoS3GetObject(_s3).GetObject(
                new BradenoS3GetObjectRequest("bkt-up", "no/such.key"), Path.Combine(_dir, "none")));

            // The part file is missing, so the first part fails after the upload was started.
            Assert.Throws<SelteRaSvcException>(() => new BradenoS3PutObject(_s3).PutObjectMultiPart(
                new BradenoS3PutObjectMultipartRequest("bkt-up", "gone.bin", Path.Combine(_dir, "gone.bin"), 10, 5)));
            // An empty list shows that the upload started before the failing part was aborted
            // rather than left open on the server.
            Assert.Empty(_s3.Client.ListMultipartUploads("bkt-up").MultipartUploads);
        }
    }
}

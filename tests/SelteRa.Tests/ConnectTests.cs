/*
 * Checks how Teltatro builds its S3 client, with a moto server standing in for the S3 service. The
 * client is built from an endpoint URL, from a region name, and through an HTTP proxy. Each test
 * constructs Teltatro, calls SetS3Client, then uses Client or a BradenoS3BucketListGetInfo over
 * it. The proxy test runs a one-connection TCP relay in front of moto and records the request line
 * it receives.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Amazon;
using SelteRa;
using Tests.Shared;
using Xunit;

// Teltatro's proxy and several SelteRa classes keep their state in static fields, so the test
// classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelteRa.Tests
{
    public class ConnectTests : IClassFixture<MotoServer>
    {
        private readonly MotoServer _moto;

        /// <summary>
        /// xUnit constructs the class once per test while the fixture is shared, so Reset runs
        /// before every test.
        /// </summary>
        public ConnectTests(MotoServer moto)
        {
            _moto = moto;
            _moto.Reset();
        }

        [Fact]
        public void ConnectsByEndpointAndListsBuckets()
        {
            var s3 = new Teltatro("id", "key", _moto.Endpoint);
            s3.SetS3Client();
            s3.Client.PutBucket("bkt-a");
            s3.Client.PutBucket("bkt-b");

            var buckets = new BradenoS3BucketListGetInfo(s3, true);

            // GetInfo returns the number of buckets found.
            Assert.Equal(2, buckets.GetInfo());
            Assert.Equal(new[] { "bkt-a", "bkt-b" }, buckets.List.ConvertAll(b => b.Name));
            // The trailing slash is trimmed, so the check does not depend on whether ServiceURL
            // ends with one.
            Assert.Equal(_moto.Endpoint, s3.Config.ServiceURL.TrimEnd('/'));
            Assert.Equal(4, s3.Config.MaxErrorRetry);
        }

        [Fact]
        public void TakesARegionName()
        {
            var s3 = new Teltatro("id", "key", "ap-northeast-1");
            s3.SetS3Client();

            Assert.Equal(RegionEndpoint.APNortheast1, s3.Config.RegionEndpoint);
        }

        [Fact]
        public void SendsThroughTheProxy()
        {
            var seen = new List<string>();
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint
            // below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A plain HTTP proxy: records each connection's first request line and pipes it to moto.
            Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var moto = new TcpClient("127.0.0.1", _moto.Port))
                {
                    var buf = new byte[65536];
                    // Only this first read is recorded, so the request line has to arrive in it.
                    int n = client.GetStream().Read(buf, 0, buf.Length);
                    lock (seen) seen.Add(Encoding.ASCII.GetString(buf, 0, n).Split('\r')[0]);
                    moto.GetStream().Write(buf, 0, n);
                    // Copying from client to moto runs on its own task while this one copies
                    // replies back. Errors raised when either side closes are ignored.
                    Task.Run(() => { try { client.GetStream().CopyTo(moto.GetStream()); } catch (Exception) { } });
                    try { moto.GetStream().CopyTo(client.GetStream()); } catch (Exception) { }
                }
            });
            // Loopback addresses never go through a proxy, so the endpoint is a name only the proxy
            // stands behind.
            var endpoint = "http://s3-behind-proxy:" + _moto.Port;
            var s3 = new Teltatro("id", "key", endpoint);
            s3.SetProxy(new SelteRaProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
            try
            {
                s3.SetS3Client();
                // After Reset there are no buckets, so the listing through the proxy comes back
                // empty.
                Assert.Equal(0, new BradenoS3BucketListGetInfo(s3).GetInfo());
            }
            finally
            {
                // The proxy is kept in static state, so it is cleared before the next test builds
                // a client.
                s3.SetProxy(null);
                listener.Stop();
            }
            // A proxy receives the absolute URL in its request line, which shows the request went
            // through the relay. The relay accepts one connection, so exactly one line is
            // expected.
            lock (seen) Assert.Equal(new[] { "GET " + endpoint + "/ HTTP/1.1" }, seen);
        }
    }
}

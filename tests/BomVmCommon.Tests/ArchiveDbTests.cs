/*
 * Runs each read method of the archive interface once per access kind that ArchiveFixture.Open
 * accepts, so every kind must return the same values from one seeded archive. The expected numbers
 * are the seed's: times are written in UTC through At and compared as local times, so the tests
 * pass in any time zone. The "archive" collection keeps xUnit from running this class in parallel
 * with other classes of that collection. The "remote" kind is exercised only for the target list
 * and for a failed query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BomVmCommon;
using Xunit;

namespace BomVmCommon.Tests
{
    /// <summary>
    /// Each query kind on the seeded archive, through ArchiveDbArchiveServer (Npgsql) and
    /// ArchiveDbHelper (the BomHelperWrap stand-in).
    /// </summary>
    [Collection("archive")]
    public class ArchiveDbTests
    {
        private readonly ArchiveFixture _archive;

        public ArchiveDbTests(ArchiveFixture archive)
        {
            _archive = archive;
        }

        /// <summary>A time of the seed (UTC) as the local time the archive returns.</summary>
        internal static DateTime At(int day, int hour, int minute = 0)
        {
            // Example: At(2, 18) is 18:00 UTC on day 2 of the seed's month; on a machine nine
            // hours ahead of UTC it becomes 03:00 local on day 3.
            return new DateTime(2026, 11, day, hour, minute, 0, DateTimeKind.Utc).ToLocalTime();
        }

        [Theory]
        [InlineData("server")]
        [InlineData("helper")]
        [InlineData("remote")]
        public void ListsTheHostAndTheGuests(string kind)
        {
            var targets = _archive.Open(kind).GetTargets();

            // The host is the target with the empty name and comes first; only its display name
            // differs from its name.
            Assert.Equal(new[] { "", "vm-guest01", "vm-guest02" }, targets.Select(t => t.Name));
            Assert.Equal(new[] { "esx01", "vm-guest01", "vm-guest02" }, targets.Select(t => t.DisplayName));
        }

        [Theory]
        [InlineData("server")]
        [InlineData("helper")]
        public void ReadsTheLatestInventoryOfEachTarget(string kind)
        {
            var db = _archive.Open(kind);

            var all = db.GetInventoryLastTime();
            Assert.Equal(new[] { "", "vm-guest01", "vm-guest02" }, all.Keys.OrderBy(k => k));
            Assert.Equal("6.7.0", all[""]["config.product.version"].Value);
            Assert.Equal("0", all["vm-guest02"]["runtime.powerState"].Value);
            // This is also the newest inventory time of the whole archive, which
            // GetInventoryUpdatedDateTime must return at the end of the test.
            Assert.Equal(At(2, 18), all["vm-guest02"]["runtime.powerState"].Time);

            // With a target list and a time, only the listed target comes back, with the values of
            // that earlier snapshot: power state 1 instead of the latest 0.
            var before = db.GetInventoryLastTime(new List<string> { "vm-guest02" }, At(2, 6));
            Assert.Equal(new[] { "vm-guest02" }, before.Keys);
            Assert.Equal("1", before["vm-guest02"]["runtime.powerState"].Value);
            Assert.Equal("16384", before["vm-guest02"]["config.memorySizeMB"].Value);

            Assert.Equal(At(2, 18), db.GetInventoryUpdatedDateTime());
        }

        [Theory]
        [InlineData("server")]
        [InlineData("helper")]
        public void ReadsInventoryTimelines(string kind)
        {
            var timelines = _archive.Open(kind).GetInventoryTimelines(new List<string> { "vm-guest02" }, At(1, 12), At(2, 0));

            // Both bounds are included and the snapshots are six hours apart, so 12:00, 18:00 and
            // 00:00 give three keys; the memory size rises from 8192 to 16384 between the last
            // two.
            Assert.Equal(new[] { At(1, 12), At(1, 18), At(2, 0) }, timelines.Keys);
            Assert.All(timelines.Values, snapshot => Assert.Equal(new[] { "vm-guest02" }, snapshot.Keys));
            Assert.Equal("8192", timelines[At(1, 18)]["vm-guest02"]["config.memorySizeMB"].Value);
            Assert.Equal("16384", timelines[At(2, 0)]["vm-guest02"]["config.memorySizeMB"].Value);
        }

        [Theory]
        [InlineData("server")]
        [InlineData("helper")]
        public void ReadsHostAndGuestStorage(string kind)
        {
            var db = _archive.Open(kind);

            var host = db.GetHostStorageLastTime();
            Assert.Equal(new[] { "datastore1", "datastore2" }, host.Select(s => s.Name));
            Assert.All(host, s => Assert.Equal(At(2, 18), s.Time));
            // Capacity is 500 GiB (500 × 1073741824 = 536870912000) and 107 GiB of it is used, so
            // free space is 536870912000 − 114890375168 = 421980536832 bytes.
            Assert.Equal(536870912000UL - 107UL * 1073741824, host[0].FreeSpace);
            Assert.Equal(536870912000UL, host[0].Capacity);

            var hostEarlier = db.GetHostStorageTimelines(At(1, 0), At(1, 12));
            // 00:00 to 12:00 with both ends included is three six-hour snapshots, times two
            // datastores gives six rows, all of the host.
            Assert.Equal(6, hostEarlier.Count);
            Assert.All(hostEarlier, s => Assert.Equal("", s.Target));

            var guests = db.GetGuestStorageLastTime();
            // The guest volumes come back ordered by target and then by volume name.
            Assert.Equal(new[] { "vm-guest01:/", @"vm-guest02:C:\", @"vm-guest02:D:\" }, guests.Select(s => s.Target + ":" + s.Name));
            Assert.Equal(new[] { @"C:\", @"D:\" }, db.GetGuestStorageLastTime(new List<string> { "vm-guest02" }, At(1, 0)).Select(s => s.Name));

            var guestTimeline = db.GetGuestStorageTimelines(new List<string> { "vm-guest01" });
            // No bounds means the whole archive; the last row is the newest, with 17 of 50 GiB
            // used.
            Assert.Equal(8, guestTimeline.Count);
            Assert.Equal(53687091200UL - 17UL * 1073741824, guestTimeline.Last().FreeSpace);
        }

        [Theory]
        [InlineData("server")]
        [InlineData("helper")]
        public void ReadsCounterInfoAndLatestValues(string kind)
        {
            var db = _archive.Open(kind);

            var info = db.GetPerformanceCounterInfo();
            Assert.Equal(50, info.Count);
            var core = info.Single(c => c.Target == "" && c.CounterId == 1 && c.Instance == "0");
            Assert.Equal(("usage", "cpu", "%", "average"), (core.CounterName, core.GroupName, core.UnitsString, core.Summary));

            // A null target list means every target; instance "" is the total. Ordered by target,
            // the three values belong to the host, vm-guest01 and vm-guest02.
            var last = db.GetPerformanceLastTime(null, new List<ulong> { 1 }, new List<string> { "" });
            Assert.Equal(new[] { 6.0, 16.0, 26.0 }, last.OrderBy(p => p.Key.Target).Select(p => p.Value.Value));
            Assert.All(last.Values, v => Assert.Equal(At(2, 23, 40), v.Time));

            var early = db.GetPerformanceLastTime(new List<string> { "" }, new List<ulong> { 1 }, null, At(1, 0, 30));
            Assert.Equal(new[] { "", "0", "1" }, early.Keys.Select(k => k.Instance).OrderBy(i => i));
            // The third argument is the instance list, and null there returns every instance: the
            // total and cores 0 and 1.
            Assert.All(early.Values, v => Assert.Equal(2.0, v.Value));

            var eachVm = db.GetPerformanceLastTimeEachVm(null, new List<ulong> { 5 });
            // Only the guests come back for counter 5; the host is not among the keys.
            Assert.Equal(new[] { "vm-guest01", "vm-guest02" }, eachVm.Keys.Select(k => k.Target).OrderBy(t => t));
        }

        [Theory]
        [InlineData("server")]
        [InlineData("helper")]
        public void ReadsDetailedAndSampledTimelines(string kind)
        {
            var db = _archive.Open(kind);

            // Four values between 00:00 and 01:00, both ends included, show the detailed samples
            // are 20 minutes apart: 72 per day, 144 over the two seeded days, and 50 counter rows
            // × 144 = 7200 for the whole archive below.
            var details = db.GetPerformanceDetailsTimelines(new List<string> { "vm-guest01" }, new List<ulong> { 5 }, null, At(1, 0), At(1, 1));
            var counter = details.Single();
            Assert.Equal(("usagemhz", "MHz"), (counter.Key.CounterName, counter.Key.UnitsString));
            Assert.Equal(new[] { 15.0, 16.0, 17.0, 18.0 }, counter.Value.Select(v => v.Value));
            Assert.Equal(At(1, 1), counter.Value.Last().Time);
            // the whole archive: more than the helper's first buffer holds
            Assert.Equal(7200, db.GetPerformanceDetailsTimelines().Values.Sum(values => values.Count));

            var host = new List<string> { "" };
            var cpu = new List<ulong> { 1 };
            var total = new List<string> { "" };
            // -1: one minute steps of the detailed samples
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0 }, db.GetPerformanceTimelines(host, cpu, total, At(1, 0), At(1, 1)).Single().Value.Select(v => v.Value));
            // 30 minutes: averages of the detailed samples
            var halfHours = db.GetPerformanceTimelines(host, cpu, total, At(1, 0), At(1, 1), 1800).Single().Value;
            // The samples 1, 2, 3, 4 fall at 00:00, 00:20, 00:40 and 01:00; each half-hour bucket
            // averages its samples: (1 + 2) / 2 = 1.5, then 3, then 4 alone at 01:00.
            Assert.Equal(new[] { 1.5, 3.0, 4.0 }, halfHours.Select(v => v.Value));
            Assert.Equal(new[] { At(1, 0), At(1, 0, 30), At(1, 1) }, halfHours.Select(v => v.Time));
            // whole hours: the hourly table
            var hours = db.GetPerformanceTimelines(host, cpu, total, At(1, 0), At(1, 23), 3600).Single().Value;
            Assert.Equal(24, hours.Count);
            // 00:00 to 23:00 inclusive gives 24 hourly rows; each equals the average of that
            // hour's three samples: (1 + 2 + 3) / 3 = 2 and (4 + 5 + 6) / 3 = 5.
            Assert.Equal(new[] { 2.0, 5.0 }, hours.Take(2).Select(v => v.Value));
            // 0: every sample; all instances when none is named
            var raw = db.GetPerformanceTimelines(host, cpu, null, null, null, 0);
            // Keys are compared in the order returned, without sorting, and each instance holds
            // all 144 samples of the two days.
            Assert.Equal(new[] { "", "0", "1" }, raw.Keys.Select(k => k.Instance));
            Assert.All(raw.Values, values => Assert.Equal(144, values.Count));
        }

        [Theory]
        [InlineData("server")]
        [InlineData("helper")]
        public void ReadsTheHostHardwareSensors(string kind)
        {
            var db = _archive.Open(kind);

            var now = db.GetHardwareLastTime();
            // Sensors come back in the archive's order, not sorted by name; the group and state
            // texts are stored in Japanese as seeded.
            Assert.Equal(new[] { "CPU1", "DIMM A1", "Disk 0", "FAN1", "CPU1 Temp" }, now.Select(h => h.Name));
            var temp = now.Single(h => h.Name == "CPU1 Temp");
            Assert.Equal(("温度", "警告", "47 C"), (temp.GroupName, temp.State, temp.CurrentReading));

            var earlier = db.GetHardwareLastTime(At(2, 6)).Single(h => h.Name == "CPU1 Temp");
            Assert.Equal(("標準", "45 C"), (earlier.State, earlier.CurrentReading));

            var timelines = db.GetHardwareTimelines(At(1, 0), At(1, 6));
            // Hardware snapshots are six hours apart and both bounds are included, each snapshot
            // holding all five sensors.
            Assert.Equal(new[] { At(1, 0), At(1, 6) }, timelines.Keys);
            Assert.All(timelines.Values, sensors => Assert.Equal(5, sensors.Count));
        }

        [Theory]
        [InlineData("server")]
        [InlineData("remote")]
        public void ReportsAFailedQueryByNullAndItsMessage(string kind)
        {
            // A failed query returns null instead of throwing, and LastErrorMessage carries the
            // cause; the second call shows the object keeps answering null rather than failing
            // once.
            var db = _archive.Open(kind, "wrong");

            Assert.Null(db.GetTargets());
            Assert.Contains("password", db.LastErrorMessage);
            Assert.Null(db.GetHardwareLastTime());
        }
    }
}

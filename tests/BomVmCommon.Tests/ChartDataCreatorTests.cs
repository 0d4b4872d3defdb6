/*
 * Checks the chart series that ChartDataCreator builds from the seeded archive, read through the
 * "server" ArchiveDb of the shared archive fixture. It covers the performance, host storage, guest
 * storage and sensor series, with their keys, point values and time ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BomVmCommon;
using Xunit;
using static BomVmCommon.Tests.ArchiveDbTests;

namespace BomVmCommon.Tests
{
    /// <summary>
    /// The chart series built from the seeded archive.
    /// </summary>
    [Collection("archive")]
    public class ChartDataCreatorTests
    {
        private readonly ChartDataCreator _creator;

        public ChartDataCreatorTests(ArchiveFixture archive)
        {
            _creator = new ChartDataCreator(archive.Open("server"));
        }

        [Fact]
        public void BuildsPerformanceSeriesPerTargetAndCounter()
        {
            // Three targets, counter 1 and an empty instance, over two hours in 3600-second steps;
            // the empty target is the host, and the keys come back in the order the targets were
            // given.
            var series = _creator.CreatePerformaceSeries(new List<string> { "", "vm-guest01", "vm-guest02" }, new List<ulong> { 1 }, new List<string> { "" }, At(1, 0), At(1, 2), 3600);

            Assert.Equal(new[] { "", "vm-guest01", "vm-guest02" }, series.Keys.Select(k => k.Target));
            var host = series[new ChartDataCreator.PerformaceChartKey("", 1, "")];
            // Points carry X as OLE Automation dates, so the three hourly points are compared
            // through ToOADate.
            Assert.Equal(new[] { At(1, 0).ToOADate(), At(1, 1).ToOADate(), At(1, 2).ToOADate() }, host.ChartSeries.Points.Select(p => p.XValue));
            Assert.Equal(new[] { 2.0, 5.0, 2.0 }, host.ChartSeries.Points.Select(p => p.YValues[0]));
            Assert.Equal((At(1, 0), At(1, 2)), (host.BeginTime, host.EndTime));
        }

        [Fact]
        public void BuildsStorageUsageSeries()
        {
            var host = _creator.CreateHostStorageSeries(null, At(1, 0), null, 0);
            Assert.Equal(new[] { "datastore1", "datastore2" }, host.Keys.Select(k => k.Name));
            var datastore1 = host[new ChartDataCreator.StorageChartKey("", "datastore1")];
            Assert.Equal(8, datastore1.ChartSeries.Points.Count);
            // Compared to 6 decimal places, because the percentage is computed in floating point.
            Assert.Equal(20.0, datastore1.ChartSeries.Points[0].YValues[0], 6);
            Assert.Equal(At(2, 18), datastore1.EndTime);

            // one point per day, the average of the day's scans
            var guest = _creator.CreateGuestStrageSeries(new List<string> { "vm-guest02" }, new List<string> { @"C:\" }, At(1, 0), At(2, 23), 86400);
            var drive = guest.Single();
            Assert.Equal(new ChartDataCreator.StorageChartKey("vm-guest02", @"C:\"), drive.Key);
            // Two days at an interval of 86400 seconds give two points, each written as a
            // percentage of the day's average.
            Assert.Equal(new[] { 100.0 * 41.5 / 100, 100.0 * 45.5 / 100 }, drive.Value.ChartSeries.Points.Select(p => Math.Round(p.YValues[0], 6)));
        }

        [Fact]
        public void BuildsSensorSeriesFromNumericReadings()
        {
            // The interval of 43200 seconds is half a day, so the span from the first day to the
            // second day's evening gives the fan four points.
            var sensors = _creator.CreateHardwareStatusSeries(At(1, 0), At(2, 18), 43200);

            Assert.Equal(new[] { "FAN1", "CPU1 Temp" }, sensors.Keys.Select(k => k.SensorName));
            var fan = sensors[new ChartDataCreator.SensorChartKey("ファン", "FAN1")];
            Assert.Equal(new[] { 3050.0, 3250.0, 3450.0, 3650.0 }, fan.ChartSeries.Points.Select(p => p.YValues[0]));
        }
    }
}

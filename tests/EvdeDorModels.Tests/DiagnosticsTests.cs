/*
 * Reads sensors, hours, unique ids, errors, counters, reset status, display test and logging data
 * from fixtures played by the line. The few writes (serial, display test, logging clear) are
 * checked by the frames the line records. Some replies are installed late or never, to show how
 * the models wait for them and how they handle a board that stays silent.
 */
using System;
using System.Linq;
using System.Threading;
using EvdeDor.Models.Interfaces;
using EvdeDor.Models.Products;
using Xunit;
using static RDMLib.RDMEnums;

namespace EvdeDorModels.Tests
{
    /// <summary>Diagnostics read from the fixtures, and the few that write.</summary>
    public class DiagnosticsTests
    {
        [Fact]
        public void SensorsHoursErrorsSerialAndUniqueIdOfAnI1()
        {
            var f = Line.I1(true, serial: "OLD-1");
            f.DeviceInfo(6, 3, 6, 1, sensors: 1, major: 2, minor: 3);
            // Sensor 0: temperature in degrees C, tenths (prefix deci), range -40.0..120.0.
            f.Reply(RDM_PID.E120_SENSOR_DEFINITION, new byte[] { 0 }, new byte[] { 0, 0x00, 0x01, 0x01, 0xFE, 0x70, 0x04, 0xB0, 0, 0, 0x03, 0x20, 0x03 }.Concat(Line.Ascii("LED temp")).ToArray());
            // Present 0x00FD, lowest 0x00C8 and highest 0x012C are scaled by the deci prefix: 253
            // becomes 25.3, 200 becomes 20 and 300 becomes 30.
            f.Reply(RDM_PID.E120_SENSOR_VALUE, new byte[] { 0 }, new byte[] { 0, 0x00, 0xFD, 0x00, 0xC8, 0x01, 0x2C });
            // Four bytes, high byte first: 0x3039 is 12345 hours and 0x0100 is 256.
            f[RDM_PID.E120_DEVICE_HOURS] = new byte[] { 0, 0, 0x30, 0x39 };
            f[RDM_PID.E120_LAMP_HOURS] = new byte[] { 0, 0, 0x01, 0x00 };
            var uniqueId = new byte[] { 1, 0, 0x78, 0x56, 0x34, 0x12, 0xEF, 0xCD, 0xAB, 0x89, 1, 0, 0, 0 };
            // Board 1 has no reply yet; the timer below installs uniqueId later.
            f.Reply(RDM_PID.ELVABEX_INTERNAL_UNIQ_CPUID, new byte[] { 1 }, null);
            // As many error messages as the count can hold, still being read when the model is
            // listed.
            const byte errors = 255;
            f.Reply(RDM_PID.ELVABEX_SIMPLE_ERROR_MESSAGES, new byte[] { 0 }, new byte[] { 0, errors });
            for (int n = 1; n <= errors; n++)
            {
                f.Reply(RDM_PID.ELVABEX_SIMPLE_ERROR_MESSAGES, new byte[] { (byte)n }, new byte[] { (byte)n, errors }.Concat(Line.Ascii("Error " + n)).ToArray());
            }
            var i1 = Assert.IsType<L_3_RGBW>(Line.Discover(f).Single());
            using var updated = new ManualResetEventSlim();
            // ErrorsUpdated signals the event, and the wait below gives the background error reads
            // up to 20 seconds.
            i1.ErrorsUpdated += updated.Set;

            var sensor = i1.Sensors.Single();
            Assert.Equal(("LED temp", -40f, 120f), (sensor.Description, sensor.RangeMinimun, sensor.RangeMaximum));
            Assert.Equal(25.3f, i1.UpdateAndGetSensor(sensor), 3);
            Assert.Equal((20f, 30f), (sensor.LowestValue, sensor.HighestValue));
            Assert.Equal((12345u, 256u), (i1.DeviceHours, i1.LampHours));
            // The unique id answers only from the second request on.
            using (new Timer(_ => f.Reply(RDM_PID.ELVABEX_INTERNAL_UNIQ_CPUID, new byte[] { 1 }, uniqueId), null, 250, Timeout.Infinite))
            {
                // The three 32-bit words after the first two bytes, read low byte first, give
                // 12345678, 89ABCDEF and 1.
                Assert.Equal(new[] { "12345678-89ABCDEF-1" }, i1.UniqueId);
            }

            Assert.True(updated.Wait(20000));
            // All 255 messages arrive, so a count byte at its maximum does not cut the list short.
            Assert.Equal(errors, i1.Errors.Count);
            Assert.Equal("Error 1", i1.Errors.First().Message);

            Assert.Equal("OLD-1", i1.SerialNumber);
            i1.SerialNumber = "NEW-2";
            // The set carries the fixed prefix followed by the new serial in ASCII.
            Assert.Equal(Line.Ascii("SGMMANUFACTURINGNEW-2"), f.SetsOf(RDM_PID.ELVABEX_INTERNAL_SET_SERIAL).First());
            Assert.Equal("NEW-2", i1.SerialNumber);
            // The refresh succeeds and leaves SerialNumber at the value just set.
            Assert.True(i1.SerialNumberUpdate());
            Assert.Equal("NEW-2", i1.SerialNumber);
        }

        [Fact]
        public void CountersResetStatusDisplayTestLoggingDataAndAMissingBoard()
        {
            var g = Line.Product("G-1 Beam", 0x1000);
            var q = Line.Product("Q-8", 0x9000);
            var w = Line.Product("G-1 Wash", 0x5000);
            // Two boards, the second of which never answers.
            w.Reply(RDM_PID.ELVABEX_INTERNAL_UNIQ_CPUID, new byte[] { 1 }, new byte[] { 2, 0, 1, 0, 0, 0, 2, 0, 0, 0, 3, 0, 0, 0 });
            // The null reply keeps board 2 silent, and the id below is made only from board 1's
            // three words.
            w.Reply(RDM_PID.ELVABEX_INTERNAL_UNIQ_CPUID, new byte[] { 2 }, null);
            g[RDM_PID.ELVABEX_INTERNAL_DEVICE_COUNTERS] = new byte[] { 7, 0, 0, 0, 0, 1, 0, 0 };
            g[RDM_PID.ELVABEX_INTERNAL_DEVICE_RESET_STATUS] = new byte[] { 12, 0x05, 0x08 };
            g[RDM_PID.ELVABEX_LED_DISPLAY_TEST] = new byte[] { 0x10, 0x00 };
            // Two samples: count, index, hours, then a 24-byte record led by running seconds.
            q.Reply(RDM_PID.ELVABEX_LOGGING_DATA, new byte[] { 0, 0 }, new byte[] { 2, 0, 0, 0, 5, 0x10, 0x0E, 0, 0 }.Concat(new byte[20]).ToArray());
            q.Reply(RDM_PID.ELVABEX_LOGGING_DATA, new byte[] { 1, 0 }, new byte[] { 2, 0, 1, 0, 6, 0x20, 0x1C, 0, 0 }.Concat(new byte[20]).ToArray());
            var list = Line.Discover(g, q, w);
            var beam = Assert.IsType<G_1_Beam>(list.Single(d => d.RDM_UID == g.Uid));
            var q8 = Assert.IsType<Q_8>(list.Single(d => d.RDM_UID == q.Uid));
            Assert.Equal(new[] { "1-2-3" }, Assert.IsType<G_1_Wash>(list.Single(d => d.RDM_UID == w.Uid)).UniqueId);

            beam.UpdateInternalDeviceCounters();
            // Counters are 32-bit, low byte first: 7,0,0,0 is 7 and 0,1,0,0 is 256.
            Assert.Equal(new uint[] { 7, 256 }, beam.InternalDeviceCounters.Take(2).Select(c => c.Value));
            // The reply's first byte is dropped, and the status is the two bytes after it.
            Assert.Equal(new byte[] { 0x05, 0x08 }, beam.GetResetStatus());
            Assert.Equal(16, beam.GetDisplayTest());
            // Sent as 0x02,0x00, which is checked once the background set has arrived.
            beam.SetDisplayTest(SetDisplay.bit2);

            var log = q8.FetchLoggingData();
            // The running seconds 0x0E10 and 0x1C20 become the first entry values 3600 and 7200.
            Assert.Equal(new[] { (0, 5, 3600m), (1, 6, 7200m) }, log.Select(e => ((int)e.Idx, (int)e.SampleHours, e.Entries.First().Value)));
            q8.ClearLoggingData();

            Line.WaitFor(() => q.SetsOf(RDM_PID.ELVABEX_LOGGING_DATA).Count == 1 && g.SetsOf(RDM_PID.ELVABEX_LED_DISPLAY_TEST).Count == 1);
            Assert.Equal(new byte[] { 0x02, 0x00 }, g.SetsOf(RDM_PID.ELVABEX_LED_DISPLAY_TEST).Single());
            Assert.Equal(new byte[] { 238 }, q.SetsOf(RDM_PID.ELVABEX_LOGGING_DATA).Single());
        }
    }
}

/*
 * Drives an L_3_RGBW and a P_6_RGBW, each played by the line with canned replies, through the
 * calibration reads and writes. It checks both the values the models decode and the frames they
 * set. Replies are installed before discovery so the models are built against them, and a reply
 * changed later is what the next read gets.
 */
using System;
using System.Linq;
using EvdeDor.Models.Products;
using Xunit;
using static RDMLib.RDMEnums;

namespace EvdeDorModels.Tests
{
    /// <summary>Calibration: LED levels, colour and module data, fan, SMPS, max SMPS, fixed power limit.</summary>
    public class CalibrationTests
    {
        [Fact]
        public void CalibrationGroupsReadWhatTheFixtureHoldsAndWriteWhatTheySet()
        {
            var i = Line.I1(true, manufacturer: 0x1000);
            var p = Line.Product("P-6 RGBW", 0x9000);
            p.DeviceInfo(20, 1, 1, 1, major: 3, minor: 1);
            i.Reply(RDM_PID.ELVABEX_INTERNAL_CALIBRATION_LEVELS, new byte[] { 0 }, new byte[] { 0, 2, 0x10, 0x00, 0x20, 0x01 });
            i.Reply(RDM_PID.ELVABEX_INTERNAL_COLOR_CALIBRATION_DATA_NO_SAVE, new byte[] { 1, 2, 0 },
                BitConverter.GetBytes(0.25f).Concat(BitConverter.GetBytes(0.5f)).Concat(BitConverter.GetBytes(1.5f)).Concat(new byte[] { 31 }).ToArray());
            i[RDM_PID.ELVABEX_MAX_SMPS_PRIVATE] = new byte[] { 0x00, 0x96 };
            i[RDM_PID.ELVABEX_POWER_LIMIT_FIXED] = new byte[] { 2 };
            p[RDM_PID.ELVABEX_FAN_CALIBRATION] = Line.Ascii("1200;2400");
            p[RDM_PID.MAX_SMPS] = new byte[] { 0, 0, 0x01, 0x2C };
            var list = Line.Discover(i, p);
            var i1 = Assert.IsType<L_3_RGBW>(list.Single(d => d.RDM_UID == i.Uid));
            var p6 = Assert.IsType<P_6_RGBW>(list.Single(d => d.RDM_UID == p.Uid));

            Assert.True(i1.GetLedCalibration());
            var levels = i1.LedCalibrationTypes.Single(t => t.Type == 0).Pixels;
            // Each level is two bytes, low byte first: 0x10,0x00 gives 0x10 and 0x20,0x01 gives
            // 0x120.
            Assert.Equal(new ushort[] { 0x10, 0x120 }, levels.Take(2).Select(x => x.Value));
            Assert.True(i1.SaveLedCalibration());
            // The save sends the level bytes back in the same order, after a two-byte head.
            Assert.Equal(new byte[] { 0, 16, 0x10, 0x00, 0x20, 0x01 }, i.SetsOf(RDM_PID.ELVABEX_INTERNAL_CALIBRATION_LEVELS).Single().Take(6));

            // Pixel 1, colour 2 (blue) and dataset 0 are the request bytes 1, 2, 0; the reply is
            // three floats and then the temperature byte.
            var colour = i1.GetColorCalibrationForPixel(i1.ColorCalibrationPixels.First(x => x.Pixel == 1 && x.Color == 2 && x.Dataset == 0));
            Assert.Equal((0.25f, 0.5f, 1.5f, (byte)31), (colour.X, colour.Y, colour.Z, colour.Temp));
            i1.SetColorCalibration(colour);
            i1.StoreColorCalibration();
            Assert.Equal(new byte[] { 1, 2, 0 }, i.SetsOf(RDM_PID.ELVABEX_INTERNAL_COLOR_CALIBRATION_DATA_NO_SAVE).Single().Take(3));
            Assert.Single(i.SetsOf(RDM_PID.ELVABEX_INTERNAL_MODULE_CALIBRATIONDATA_STORE));

            // Two bytes, high byte first: 0x00,0x96 is 150.
            Assert.Equal(150, i1.MaxSMPSPrivate);
            i1.MaxSMPSPrivate = 200;
            Assert.Equal(200, i1.MaxSMPSPrivate);
            Assert.Equal("15W / foot", i1.CurrentPowerLimitFixedOption.Name);
            i1.CurrentPowerLimitFixedOption = i1.PowerLimitFixedOptions.Find(o => o.Name == "MAX");
            Assert.Equal("MAX", i1.CurrentPowerLimitFixedOption.Name);

            Assert.Equal("1200;2400", p6.FanCalibrationObj.GetCalibration());
            p6.FanCalibrationObj.StartCalibration();
            // The last two reply bytes, 0x01,0x2C, give 300.
            Assert.Equal((ushort)300, p6.SMPSScreen.GetCalibration());
            p[RDM_PID.MAX_SMPS] = null;
            Assert.Null(p6.SMPSScreen.GetCalibration()); // no reply
            p6.SMPSScreen.StartCalibration();
            Line.WaitFor(() => p.SetsOf(RDM_PID.MAX_SMPS).Count == 1 && p.SetsOf(RDM_PID.ELVABEX_FAN_CALIBRATION).Count == 1);
            // Both starts send in the background, so their sets are awaited; the SMPS start sends
            // eight 0xFF bytes.
            Assert.Equal(Enumerable.Repeat((byte)0xFF, 8), p.SetsOf(RDM_PID.MAX_SMPS).Single());
            Assert.Equal(0, Line.BadFrames);
        }
    }
}

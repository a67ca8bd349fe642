/*
 * Exercises product-specific settings on discovered models and checks both what the models report
 * and the SET payloads the fixtures record. Reads are checked right away, while writes are
 * confirmed with WaitFor on the SET counts. A null reply makes a fixture stay silent, which shows
 * how a model reports or keeps values when nothing answers.
 */
using System.Linq;
using System.Threading.Tasks;
using EvdeDor.Models.Interfaces;
using EvdeDor.Models.Products;
using Xunit;
using static RDMLib.RDMEnums;

namespace EvdeDorModels.Tests
{
    /// <summary>Product settings over RDM, each on a product that has it.</summary>
    public class SettingsTests
    {
        [Fact]
        public void P6FanOperationCrmxDisplayAndDebugModes()
        {
            var f = Line.Product("P-6 RGBW");
            // Fan mode byte 1 is read back as "Silent".
            f[RDM_PID.ELVABEX_FAN_MODE] = new byte[] { 1 };
            var p6 = Assert.IsType<P_6_RGBW>(Line.Discover(f).Single());

            Assert.Equal("Silent", p6.FanModeValue.Name);
            // "Max Power" goes out as 3.
            p6.FanModeValue = p6.FanModes.Find(m => m.Name == "Max Power");
            p6.OperationMode = 1;
            Assert.Equal(1, p6.OperationMode);
            // The stored key now maps to null, so Answer returns that null instead of Default and
            // the fixture does not reply.
            f[RDM_PID.ELVABEX_OPERATION_MODE] = null;
            Assert.Equal(0xFF, p6.OperationMode); // no reply
            // One log-out results in five SETs of 1 on the line.
            p6.CrmxLogOut();
            Assert.False(p6.getDisplayFlip());
            p6.DisplayFlip();
            Assert.True(p6.getDisplayFlip());
            p6.DMXDebugModes.First().ActivateMode();

            // Wait for the five CRMX log-out SETs and the one display invert before checking all
            // payloads.
            Line.WaitFor(() => f.SetsOf(RDM_PID.ELVABEX_CRMX_LOG_OUT).Count == 5 && f.SetsOf(RDM_PID.E120_DISPLAY_INVERT).Count == 1);
            Assert.Equal(new byte[] { 3 }, f.SetsOf(RDM_PID.ELVABEX_FAN_MODE).Single());
            Assert.Equal(new byte[] { 1 }, f.SetsOf(RDM_PID.ELVABEX_OPERATION_MODE).Last());
            Assert.All(f.SetsOf(RDM_PID.ELVABEX_CRMX_LOG_OUT), d => Assert.Equal(new byte[] { 1 }, d));
            Assert.Equal(new byte[] { 1 }, f.SetsOf(RDM_PID.E120_DISPLAY_INVERT).Single());
            Assert.Equal(new byte[] { 1 }, f.SetsOf(RDM_PID.ELVABEX_DEBUG_PERSONALITY).Single());
        }

        [Fact]
        public void WirelessDmxFixtureTypeEffectAdjustPwmAndMiscControl()
        {
            // Manufacturer ids 0x1000, 0x5000 and 0x9000 keep the three UIDs apart so discovery
            // can branch them out.
            var q = Line.Product("Q-8", 0x1000);
            var g = Line.Product("G-1 Beam", 0x5000);
            var i = Line.I1(true, manufacturer: 0x9000);
            // The table read with request byte 0 holds two 4-byte little-endian values, 10 and 20;
            // Tilt is the second.
            g.Reply(RDM_PID.ELVABEX_EFFECT_ADJUST_VALUE, new byte[] { 0 }, new byte[] { 10, 0, 0, 0, 20, 0, 0, 0 });
            var list = Line.Discover(q, g, i);
            var q8 = Assert.IsType<Q_8>(list.Single(d => d.RDM_UID == q.Uid));
            var beam = Assert.IsType<G_1_Beam>(list.Single(d => d.RDM_UID == g.Uid));
            // The RGBW i-1 fixture is built as the L_3_RGBW model.
            var i1 = Assert.IsType<L_3_RGBW>(list.Single(d => d.RDM_UID == i.Uid));

            Assert.False(q8.GetWirelessDMXStatus());
            Assert.True(q8.SetWirelessDMXStatus(true));
            Assert.True(q8.GetWirelessDMXStatus());

            // The stored override fixture type 2 is shown as the 4ft label.
            Assert.Equal("i-1 L RGBW 4ft", i1.FixtureType.Label);
            i1.FixtureType = i1.SupportedFixtureTypes[1];
            // Choosing entry 1 sends its index, 1.
            Assert.Equal(new byte[] { 1 }, i.SetsOf(RDM_PID.ELVABEX_INTERNAL_OVERRIDE_FIXTURETYPE).Single());
            Assert.Equal("i-1 L RGBW 2ft", i1.FixtureType.Label);
            Assert.Equal(2, i1.FtLength);
            Assert.Equal("Q-8", q8.FixtureType.Label);
            q8.FixtureType = q8.SupportedFixtureTypes[1];
            Assert.Equal(new byte[] { 1 }, q.SetsOf(RDM_PID.ELVABEX_INTERNAL_OVERRIDE_FIXTURETYPE).Single());
            Assert.Equal("Q-8 POI", q8.FixtureType.Label);

            var tilt = beam.EffectAdjustChannels.Single(c => c.Name == "Tilt");
            Assert.Equal(20, tilt.Value);
            // The SET carries 1, the first value 10, then 1 and the new -5 as 0xFB 0xFF low byte
            // first, as asserted below.
            tilt.SetValue(-5, false);
            // GetLatest reads the fixture's table again; one that stops answering leaves the last.
            g.Reply(RDM_PID.ELVABEX_EFFECT_ADJUST_VALUE, new byte[] { 0 }, new byte[] { 10, 0, 0, 0, 30, 0, 0, 0 });
            Assert.Equal(30, tilt.GetLatest());
            // With a null reply the fixture goes silent, so GetLatest must finish within 15
            // seconds and keep the 30 it read last.
            g.Reply(RDM_PID.ELVABEX_EFFECT_ADJUST_VALUE, new byte[] { 0 }, null);
            var silent = Task.Run(tilt.GetLatest);
            Assert.True(silent.Wait(15000));
            Assert.Equal(30, silent.Result);
            // Channel 1 goes out as 2, followed by 0x1234 low byte first.
            beam.SetPwmChannel(1, 0x1234);
            var misc = (IMiscControl)beam;
            // "Disable Tilt Tracking" is sent as 0x10.
            misc.CurrentMiscControl = misc.SupportedMiscControls.Find(m => m.Label == "Disable Tilt Tracking");

            Line.WaitFor(() => g.SetsOf(RDM_PID.ELVABEX_INTERNAL_MISC_CONTROL).Count == 1);
            Assert.Equal(new byte[] { 1, 10, 0, 0, 0, 1, 0xFB, 0xFF, 0, 0 }, g.SetsOf(RDM_PID.ELVABEX_EFFECT_ADJUST_VALUE).Single());
            Assert.Equal(new byte[] { 2, 0x34, 0x12 }, g.SetsOf(RDM_PID.ELVABEX_COLOR_PWM_OUTPUT_ARRAY).Single());
            Assert.Equal(new byte[] { 0x10 }, g.SetsOf(RDM_PID.ELVABEX_INTERNAL_MISC_CONTROL).Single());
        }
    }
}

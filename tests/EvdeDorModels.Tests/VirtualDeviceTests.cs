/*
 * Builds every product's virtual model while no fixture is on the line and checks that each is
 * marked virtual, named starting with "Virtual" and has a non-zero DMX footprint. It then shows
 * that an unanswered serial number reads "Err" and is asked of the line only once.
 */
using System;
using System.Linq;
using EvdeDor.Models.Products;
using Xunit;
using static RDMLib.RDMEnums;

namespace EvdeDorModels.Tests
{
    public class VirtualDeviceTests
    {
        [Fact]
        public void EachProductBuildsAVirtualModelWithNoFixtureOnTheLine()
        {
            // The engine is started with an empty line, so no request gets an answer.
            Line.Reset();
            var virtuals = new Func<EvdeDor.Models.Device>[]
            {
                G_1_Beam.GetVirtualDevice, G_1_Wash.GetVirtualDevice, G_4.GetVirtualDevice, G_4_Barndoors.GetVirtualDevice,
                G_7_BeaSt.GetVirtualDevice, G_7_Spot.GetVirtualDevice, I_6.GetVirtualDevice, L_3_RGBW.GetVirtualDevice,
                L_3_TW.GetVirtualDevice, P10_RGBW.GetVirtualDevice, P_6_RGBW.GetVirtualDevice, Q_10_RGBW.GetVirtualDevice,
                Q_8.GetVirtualDevice,
            };
            foreach (var build in virtuals)
            {
                var dev = build();
                Assert.True(dev.IsVirtual);
                Assert.StartsWith("Virtual", dev.ProductName);
                Assert.True(dev.DMXFootPrint > 0, dev.ProductName);
            }

            // Nothing answers for a virtual model: its serial is asked for once and kept.
            var g4 = G_4.GetVirtualDevice();
            // Requests is read under the Fixtures lock because the line adds to it under that
            // lock.
            int asked() { lock (Line.Fixtures) return Line.Requests.Count(r => r.Pid == RDM_PID.ELVABEX_INTERNAL_SET_SERIAL); }
            Assert.Equal("Err", g4.SerialNumber);
            int once = asked();
            Assert.Equal("Err", g4.SerialNumber);
            // A second read of the serial sends no new SERIAL request.
            Assert.Equal(once, asked());
        }
    }
}

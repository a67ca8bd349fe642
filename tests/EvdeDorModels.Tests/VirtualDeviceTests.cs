using System;
using EvdeDor.Models.Products;
using Xunit;

namespace EvdeDorModels.Tests
{
    public class VirtualDeviceTests
    {
        [Fact]
        public void EachProductBuildsAVirtualModelWithNoFixtureOnTheLine()
        {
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
        }
    }
}

/*
 * Runs discovery against fixtures played by the line. Two i-1 fixtures each become one typed
 * model, with its name, address, firmware and serial taken from the replies. An empty line gives
 * an empty list, and a fixture with no device info reply yields no model.
 */
using System.Linq;
using EvdeDor.Models.Products;
using Xunit;
using static RDMLib.RDMEnums;

namespace EvdeDorModels.Tests
{
    public class DiscoveryTests
    {
        [Fact]
        public void DiscoverBuildsOneModelPerI1FixtureFromItsReplies()
        {
            var rgbw = Line.I1(true, start: 17, serial: "RGBW-0042");
            var tw = Line.I1(false, start: 101, serial: "TW-0007", manufacturer: 0xC54C);
            // Puts only these two fixtures on the line before the forced scan.
            Line.Reset(rgbw, tw);

            var list = new EvdeDor.DeviceList();
            int discovered = 0;
            // The handler keeps the last number reported, which must match the two fixtures.
            list.DiscoveredItem += n => discovered = n;
            list.Update(true);

            Assert.Equal(2, discovered);
            Assert.Equal(2, list.Count);
            var a = Assert.IsType<L_3_RGBW>(list.Single(d => d.RDM_UID == rgbw.Uid));
            var b = Assert.IsType<L_3_TW>(list.Single(d => d.RDM_UID == tw.Uid));
            Assert.Equal(("i-1 L RGBW", 17, "2.3", "RGBW-0042"), (a.ProductName, a.DMXAddress, a.Firmware, a.SerialNumber));
            Assert.Equal(("i-1 L TW", 101, "2.3", "TW-0007"), (b.ProductName, b.DMXAddress, b.Firmware, b.SerialNumber));
            Assert.Equal("1.0", a.RDMDevice.DeviceInfo.RDMVersion);
        }

        [Fact]
        public void NoFixtureAnsweringLeavesTheListEmpty()
        {
            Line.Reset();
            var list = new EvdeDor.DeviceList();
            list.Update(true);
            Assert.Empty(list);
        }

        [Fact]
        public void AFixtureWithoutDeviceInfoBuildsNoModel()
        {
            var f = Line.Product("G-4 Wash");
            f[RDM_PID.E120_DEVICE_INFO] = null;
            Line.Reset(f);
            // Only the manufacturer and device ids are given, and with no device info reply
            // DeviceFromRDM returns null instead of a model.
            Assert.Null(EvdeDor.Models.Device.DeviceFromRDM(new RDMLib.Models.Device { ManufacturerID = f.Manufacturer, DeviceID = f.DeviceId }, false));
        }
    }
}

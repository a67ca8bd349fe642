using System;
using System.Linq;
using System.Threading;
using EvdeDor;
using EvdeDor.Models.Products;
using Xunit;

namespace EvdeDorModels.Tests
{
    /// <summary>
    /// The engine as the library's callers drive it: DMX output, the background list upkeep and
    /// stopping the send loop.
    /// </summary>
    public class EngineTests
    {
        [Fact]
        public void DmxChannelsReachTheLineAtTheFixtureAddressUntilDisabled()
        {
            var f = Line.Product("G-4 Wash", start: 100);
            var b = Line.Product("G-7 BeaSt", 0x9000, start: 300);
            var list = Line.Discover(f, b);
            var g4 = Assert.IsType<G_4>(list.Single(d => d.RDM_UID == f.Uid));
            var beast = Assert.IsType<G_7_BeaSt>(list.Single(d => d.RDM_UID == b.Uid));
            try
            {
                RDMLib.RDMLib.SetDmxChannel(0, 77);
                g4.Pan = 135;
                g4.RGBColorValue = new ELVABEXModels.Color(10, 20, 30);
                g4.Intensity = 100;
                beast.Collimation = 100;

                Assert.Equal(77, RDMLib.RDMLib.GetDmxChannel(0));
                Assert.Equal(135, g4.Pan, 1);
                // Channels are 1-based from the start address: pan 12-13, red 5, green 7, blue 9,
                // intensity 2.
                Line.WaitFor(() => Line.Dmx[0] == 77 && Line.Dmx[110] == 0x40 && Line.Dmx[111] == 0);
                Assert.Equal(new byte[] { 255, 10, 20, 30 }, new[] { Line.Dmx[100], Line.Dmx[103], Line.Dmx[105], Line.Dmx[107] });
                // The BeaSt's collimation is its channel 12.
                Line.WaitFor(() => Line.Dmx[310] == 255);

                EvdeDor.EvdeDor.ClearAllDMX();
                Line.WaitFor(() => Line.Dmx.All(b => b == 0));

                EvdeDor.EvdeDor.EnableDMX = false;
                Thread.Sleep(100);
                int frames = Line.DmxFrames;
                Thread.Sleep(300);
                Assert.Equal(frames, Line.DmxFrames);
            }
            finally
            {
                EvdeDor.EvdeDor.EnableDMX = true;
            }
        }

        [Fact]
        public void UpdaterFindsAFixtureThatComesOnAndDropsOneThatFallsSilent()
        {
            Line.Reset();
            var list = new DeviceList();
            DeviceListUpdater.devList = list;
            DeviceListUpdater.AutoRemoveDead = true;
            DeviceListUpdater.Start();
            try
            {
                var f = Line.I1(true);
                lock (Line.Fixtures) Line.Fixtures.Add(f);
                Line.WaitFor(() => list.Count == 1, 10000);

                f.Answers = false;
                // As if the fixture had been silent for longer than the ten seconds allowed.
                list.Single().LastPackageRecieved = DateTime.Now.AddSeconds(-11);
                Line.WaitFor(() => list.Count == 0, 10000);
            }
            finally
            {
                DeviceListUpdater.Stop();
                Line.Reset();
                // The loop ends after its pass and its one second sleep: wait until it is quiet.
                int seen;
                do
                {
                    seen = Line.Requests.Count;
                    Thread.Sleep(1300);
                } while (Line.Requests.Count != seen);
            }
        }

        [Fact]
        public void StopEndsTheSendLoopAndStartResumesIt()
        {
            Line.Reset();
            Line.WaitFor(() => Line.DmxFrames > 0);

            EvdeDor.EvdeDor.Stop();
            Thread.Sleep(300);
            int frames = Line.DmxFrames;
            Thread.Sleep(300);
            Assert.Equal(frames, Line.DmxFrames);

            EvdeDor.EvdeDor.Start();
            Line.WaitFor(() => Line.DmxFrames > frames);
        }
    }
}

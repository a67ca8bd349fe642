using System;
using System.Linq;
using System.Threading;
using EvdeDor;
using EvdeDor.Models.Groups;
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
            var t = Line.Product("G-SPOT TURBO", 0x5000, start: 200);
            var q = Line.Product("Q-8", 0x7000, start: 400);
            var list = Line.Discover(f, b, t, q);
            var g4 = Assert.IsType<G_4>(list.Single(d => d.RDM_UID == f.Uid));
            var beast = Assert.IsType<G_7_BeaSt>(list.Single(d => d.RDM_UID == b.Uid));
            var turbo = Assert.IsType<G_Spot_Turbo>(list.Single(d => d.RDM_UID == t.Uid));
            var q8 = Assert.IsType<Q_8>(list.Single(d => d.RDM_UID == q.Uid));
            try
            {
                RDMLib.RDMLib.SetDmxChannel(0, 77);
                g4.Pan = 135;
                g4.RGBColorValue = new ELVABEXModels.Color(10, 20, 30);
                g4.Intensity = 100;
                beast.Collimation = 100;
                turbo.RGBColorValue = new ELVABEXModels.Color(10, 20, 30);
                q8.CTCValue = q8.CTCFunctions.Find(c => c.Name == "5600K");
                g4.CTCValue = new CTCFadingFunction { Name = "Fade", Range = (10, 20), DurationSeconds = 1 };

                Assert.Equal(77, RDMLib.RDMLib.GetDmxChannel(0));
                Assert.Equal(135, g4.Pan, 1);
                // Channels are 1-based from the start address: pan 12-13, red 5, green 7, blue 9,
                // intensity 2.
                Line.WaitFor(() => Line.Dmx[0] == 77 && Line.Dmx[110] == 0x40 && Line.Dmx[111] == 0);
                Assert.Equal(new byte[] { 255, 10, 20, 30 }, new[] { Line.Dmx[100], Line.Dmx[103], Line.Dmx[105], Line.Dmx[107] });
                // The BeaSt's collimation is its channel 12.
                Line.WaitFor(() => Line.Dmx[310] == 255);
                // The turbo's red, green and blue are its channels 3-5; the Q-8's CTC preset its
                // channel 3, on the i-1's scale.
                Assert.Equal(new byte[] { 10, 20, 30, 182 }, new[] { Line.Dmx[201], Line.Dmx[202], Line.Dmx[203], Line.Dmx[401] });
                // The G-4's CTC, channel 11, fades from 10 to 20 within the second and stays there.
                Line.WaitFor(() => Line.Dmx[109] == 20, 2000);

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

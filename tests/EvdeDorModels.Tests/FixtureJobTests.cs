/*
 * Each test discovers fresh i-1 fixtures on the line, calls a model member, and then checks both
 * the model's value and the payload the line recorded for the matching set. Sets that reach the
 * line in the background are awaited with Line.WaitFor before their payloads are read. Extra
 * fixtures with unusual replies cover the ends of ranges: the largest mode count, and a mode a
 * fixture does not list.
 */
using System.Linq;
using EvdeDor.Models.Products;
using Xunit;
using static RDMLib.RDMEnums;

namespace EvdeDorModels.Tests
{
    /// <summary>
    /// The program's fixture jobs (identify to frequency) through the model calls their view
    /// models make, on i-1 fixtures played by the line.
    /// </summary>
    public class FixtureJobTests
    {
        [Fact]
        public void ASelectionSharesTheValuesItsFixturesAgreeOn()
        {
            var a = Line.I1(true, start: 1);
            var b = Line.I1(true, start: 7, manufacturer: 0xC54C);
            // Only b changes its loss function, so the two fixtures disagree on it while agreeing
            // on personality, frequency mode and power limit.
            b[RDM_PID.ELVABEX_DMX_LOSS_FUNCTION] = new byte[] { 2 };
            var selection = Line.Discover(a, b).Cast<L_3_RGBW>().ToList();

            // What the top menu compares across App.SelectedDevices: shared values show, others
            // show as null or -1.
            Assert.Single(selection.Select(d => d.currentDMXPersonality).Distinct());
            Assert.Single(selection.Select(d => d.CurrentFrequencyMode.Name).Distinct());
            Assert.Single(selection.Select(d => d.PowerLimit).Distinct());
            // The start addresses 1 and 7 differ.
            Assert.Equal(2, selection.Select(d => d.DMXAddress).Distinct().Count());
            Assert.Equal(2, selection.Select(d => d.DmxLossFunction.Value).Distinct().Count());
        }

        [Fact]
        public void IdentifySendsOnThenOff()
        {
            var f = Line.I1(true);
            var dev = Line.Discover(f).Single();

            dev.Identify = true;
            dev.Identify = false;

            // Both sets reach the line in the background and are awaited; their order is kept, on
            // and then off.
            Line.WaitFor(() => f.SetsOf(RDM_PID.E120_IDENTIFY_DEVICE).Count == 2);
            Assert.Equal(new[] { 1, 0 }, f.SetsOf(RDM_PID.E120_IDENTIFY_DEVICE).Select(d => (int)d.Single()));
        }

        [Fact]
        public void ResetOneOrAllEmptiesTheListAndARescanFindsThemAgain()
        {
            var a = Line.I1(true);
            var b = Line.I1(false, manufacturer: 0xC54C);
            var list = Line.Discover(a, b);
            var first = list.Single(d => d.RDM_UID == a.Uid);

            // The reset goes to this fixture only; Remove just drops the model from the list.
            first.ResetDevice();
            list.Remove(first);
            Assert.Single(list);
            // The rescan waits until the fixture took the reset, as a fixture restarts first.
            Line.WaitFor(() => a.SetsOf(RDM_PID.E120_RESET_DEVICE).Count == 1);
            // Update(false) rescans and adds the fixture back without sending a further reset to
            // either fixture.
            list.Update(false);
            Assert.Equal(2, list.Count);
            Assert.Single(a.SetsOf(RDM_PID.E120_RESET_DEVICE));
            Assert.Empty(b.SetsOf(RDM_PID.E120_RESET_DEVICE));

            // Sends the reset to each listed fixture and clears the list, so a gets its second
            // reset and b its first.
            list.ResetAllDevices();
            Assert.Empty(list);
            Line.WaitFor(() => b.SetsOf(RDM_PID.E120_RESET_DEVICE).Count == 1);
            list.Update(false);
            Assert.Equal(2, list.Count);
            Assert.Equal(2, a.SetsOf(RDM_PID.E120_RESET_DEVICE).Count);
            Assert.Single(b.SetsOf(RDM_PID.E120_RESET_DEVICE));
        }

        [Fact]
        public void FactoryDefaultIsSentAndTheRemovedFixtureIsUnmuted()
        {
            var f = Line.I1(true);
            var list = Line.Discover(f);
            var dev = list.Single();
            // Discovery leaves the found fixture muted.
            Assert.True(f.Muted);

            dev.SetFactoryDefault();
            // Passing true unmutes the fixture as it is removed, so a later discovery can find it
            // again.
            list.RemoveDevice(dev, true);

            Assert.Empty(list);
            Line.WaitFor(() => !f.Muted);
            Assert.Single(f.SetsOf(RDM_PID.E120_FACTORY_DEFAULTS));
        }

        [Fact]
        public void DmxStartAddressIsSentAndRead()
        {
            var f = Line.I1(true, start: 1);
            var dev = Line.Discover(f).Single();

            dev.SetDmxAddress(300);

            Assert.Equal(300, dev.DMXAddress);
            Line.WaitFor(() => f.SetsOf(RDM_PID.E120_DMX_START_ADDRESS).Count == 1);
            // 300 is sent as two bytes, high byte first: 0x01, 0x2C.
            Assert.Equal(new byte[] { 0x01, 0x2C }, f.SetsOf(RDM_PID.E120_DMX_START_ADDRESS).Single());
        }

        [Fact]
        public void PersonalityIsSentAndNamedFromTheNewDeviceInfo()
        {
            var f = Line.I1(true);
            var dev = (L_3_RGBW)Line.Discover(f).Single();
            Assert.Equal("6 Channel CTC", dev.currentDMXPersonality);

            // Activating sends the personality number, and the name then comes from the device
            // info read back.
            dev.DMXPersonalities.Where(p => p.Name.Contains("8 Channel Raw")).First().ActivatePersonalityWithoutVerify();

            Assert.Equal(new byte[] { 4 }, f.SetsOf(RDM_PID.E120_DMX_PERSONALITY).Last());
            Assert.Equal("8 Channel Raw", dev.currentDMXPersonality);
        }

        [Fact]
        public void LossAndStartupFunctionsAreReadByNameAndSent()
        {
            var f = Line.I1(false);
            f[RDM_PID.ELVABEX_DMX_LOSS_FUNCTION] = new byte[] { 4 };
            f[RDM_PID.ELVABEX_DMX_STARTUP_FUNCTION] = new byte[] { 1 };
            var dev = (L_3_TW)Line.Discover(f).Single();
            // Reply byte 4 is named Hold 5 min, and startup byte 1 is named Quick Color.
            Assert.Equal("Hold 5 min", dev.DmxLossFunction.Name);
            Assert.Equal("Quick Color", dev.DmxStartupFunction.Name);

            dev.DmxLossFunction = dev.DmxLossFunctions.Find(x => x.Name.Contains("Blackout"));
            dev.DmxStartupFunction = dev.DmxStartupFunctions.Find(x => x.Name.Contains("DMX"));

            Assert.Equal("Blackout", dev.DmxLossFunction.Name);
            Assert.Equal("DMX", dev.DmxStartupFunction.Name);
            Line.WaitFor(() => f.SetsOf(RDM_PID.ELVABEX_DMX_STARTUP_FUNCTION).Count == 1);
            // Blackout is sent as 2 and the DMX startup function as 0.
            Assert.Equal(new byte[] { 2 }, f.SetsOf(RDM_PID.ELVABEX_DMX_LOSS_FUNCTION).Single());
            Assert.Equal(new byte[] { 0 }, f.SetsOf(RDM_PID.ELVABEX_DMX_STARTUP_FUNCTION).Single());
        }

        [Fact]
        public void BaseWhitePowerLimitAndDarkBootAreSentAndReadBack()
        {
            var f = Line.I1(true);
            // 0x0FA0 is 4000, which shows as ELVABEX 4000K.
            f[RDM_PID.ELVABEX_BASE_WHITE] = new byte[] { 0x0F, 0xA0 };
            // A fixture with the most power limit modes an index can count.
            var most = Line.I1(false, manufacturer: 0xC54C);
            // A first reply byte of 255 yields 256 modes, indices 0 through 255, and the list
            // stops there.
            most.Reply(RDM_PID.ELVABEX_POWER_LIMIT_INFO, new byte[] { 0 }, new byte[] { 255 }.Concat(Line.Ascii("Off")).ToArray());
            var list = Line.Discover(f, most);
            var dev = (L_3_RGBW)list.Single(d => d.RDM_UID == f.Uid);
            Assert.Equal(256, ((L_3_TW)list.Single(d => d.RDM_UID == most.Uid)).PowerLimitModes.Count);
            Assert.Equal("ELVABEX 4000K", dev.CurrentBaseWhiteMode.Name);
            Assert.Equal("Off", dev.PowerLimitModes.Find(m => m.Index == dev.PowerLimit).Name);
            Assert.False(dev.DarkBoot);

            dev.CurrentBaseWhiteMode = dev.BaseWhiteModes.Find(m => m.Name.Contains("5600K"));
            // PowerLimit holds a mode's index, so the name is looked up through PowerLimitModes.
            dev.PowerLimit = dev.PowerLimitModes.Find(m => m.Name.Contains("50 %")).Index;
            dev.DarkBoot = true;

            // 5600 is sent high byte first as 0x15, 0xE0; the 50 % mode has index 1, and dark boot
            // is sent as 1.
            Assert.Equal(new byte[] { 0x15, 0xE0 }, f.SetsOf(RDM_PID.ELVABEX_BASE_WHITE).Single());
            Assert.Equal(new byte[] { 1 }, f.SetsOf(RDM_PID.ELVABEX_POWER_LIMIT).Single());
            Assert.Equal(new byte[] { 1 }, f.SetsOf(RDM_PID.ELVABEX_DARK_BOOT).Single());
            Assert.Equal("ELVABEX 5600K", dev.CurrentBaseWhiteMode.Name);
            Assert.Equal("50 %", dev.PowerLimitModes.Find(m => m.Index == dev.PowerLimit).Name);
            Assert.True(dev.DarkBoot);
            // The line counted no bad frames across all these sets.
            Assert.Equal(0, Line.BadFrames);
        }

        [Fact]
        public void FrequencyModeIsSentAndTheFrequencyIsClampedToIt()
        {
            var f = Line.I1(false);
            var unknown = Line.I1(true, manufacturer: 0xC54C);
            unknown[RDM_PID.ELVABEX_FREQ_MODE] = new byte[] { 9 };
            var list = Line.Discover(f, unknown);
            var dev = (L_3_TW)list.Single(d => d.RDM_UID == f.Uid);
            Assert.Equal(1200, dev.Frequency);
            Assert.Null(((L_3_RGBW)list.Single(d => d.RDM_UID == unknown.Uid)).CurrentFrequencyMode); // a mode it does not list

            dev.CurrentFrequencyMode = dev.FrequencyModes.Find(m => m.Name.Contains("2441-22220"));
            // The 2441-22220 mode is sent as its index 1, and the model reports that index.
            Assert.Equal(new byte[] { 1 }, f.SetsOf(RDM_PID.ELVABEX_FREQ_MODE).Single());
            Assert.Equal(1, dev.CurrentFrequencyMode.Index);

            // The clamp that TopMenuViewModel.ChangeFrequency applies before it sets Frequency.
            foreach (var (typed, stored) in new[] { (5000, 5000), (30000, 22220), (1000, 2441) })
            {
                var mode = dev.CurrentFrequencyMode;
                // Traced: 5000 lies inside 2441..22220 and is kept, 30000 is lowered to 22220, and
                // 1000 is raised to 2441.
                dev.Frequency = typed > mode.MaxFrequency ? mode.MaxFrequency : typed < mode.MinFrequency ? mode.MinFrequency : (ushort)typed;
                Assert.Equal(stored, dev.Frequency);
                // Each stored frequency is sent as two bytes, high byte first; 22220 goes out as
                // 0x56, 0xCC.
                Assert.Equal(new[] { (byte)(stored >> 8), (byte)stored }, f.SetsOf(RDM_PID.ELVABEX_INTERNAL_LEDENGINE_REFRESH_RATE).Last());
            }
        }
    }
}

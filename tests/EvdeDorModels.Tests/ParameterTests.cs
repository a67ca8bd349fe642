/*
 * Checks that RDMLib's generic packages reach a fixture on the simulated line and decode its
 * replies: the factory-default flag, the supported parameter list, a parameter description, and a
 * GET, SET, GET round trip of a manufacturer PID. The second GET returns 2000 because the fixture
 * stores any SET data as the reply to the next GET of that PID.
 */
using System.Linq;
using RDMLib.Packages;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using Xunit;
using static RDMLib.RDMEnums;

namespace EvdeDorModels.Tests
{
    /// <summary>Any parameter of a fixture: what it supports, how it is described, GET and SET.</summary>
    public class ParameterTests
    {
        [Fact]
        public void SupportedParametersDescriptionAndAnyPidGetAndSet()
        {
            var f = Line.Product("P-2");
            var dev = Line.Discover(f).Single();
            const ushort pid = 0x8700;
            // Two PIDs, two bytes each with the high byte first: 0x8700 and 0x863F.
            f[RDM_PID.E120_SUPPORTED_PARAMETERS] = new byte[] { 0x87, 0x00, 0x86, 0x3F };
            // Description layout: PID, data length 2, data type, command class 0x03, three zero
            // bytes for type, unit and prefix, then 32-bit big-endian min 0x0000000A = 10, max
            // 0x00004E20 = 20000, default 0x000003E8 = 1000, and then the label.
            f.Reply(RDM_PID.E120_PARAMETER_DESCRIPTION, new byte[] { 0x87, 0x00 },
                new byte[] { 0x87, 0x00, 2, (byte)DataType.E120_DS_UNSIGNED_WORD, 0x03, 0, 0, 0, 0, 0, 0, 10, 0, 0, 0x4E, 0x20, 0, 0, 0x03, 0xE8 }
                    .Concat(Line.Ascii("Fade time")).ToArray());
            // Current value 0x01F4 = 500.
            f[(RDM_PID)pid] = new byte[] { 0x01, 0xF4 };
            f[RDM_PID.E120_FACTORY_DEFAULTS] = new byte[] { 1 };
            var writer = RDMLib.RDMLib.Writer;

            Assert.True(writer.SendAndRecievePackage(new GetFactoryDefaultPackage(dev.RDM_UID)).FactoryDefault);

            var supported = writer.SendAndRecievePackage(new GetSupportedParametersPackage(dev.RDM_UID));
            Assert.Equal(new ushort[] { 0x8700, 0x863F }, supported.SupportedPIDS);

            var description = writer.SendAndRecievePackage(new GetParameterDescriptionPackage(dev.RDM_UID, pid)).ParameterDescription;
            Assert.Equal((pid, DataType.E120_DS_UNSIGNED_WORD, 10u, 20000u, 1000u, "Fade time"),
                (description.PIDRequested, description.DataType, description.MinValidValue, description.MaxValidValue, description.DefaultValue, description.Description));

            var get = writer.SendAndRecievePIDPackage(new GetPIDPackage(dev.RDM_UID, pid));
            // ParameterStatus is decoded by the data type, so it must be set before the value is
            // read.
            get.DataType = description.DataType;
            Assert.Equal((ushort)500, get.ParameterStatus);

            Assert.NotNull(writer.SendAndRecievePIDPackage(new SetPIDPackage(dev.RDM_UID, (ushort)2000, pid)));
            // 2000 goes on the wire as 0x07D0, high byte first.
            Assert.Equal(new byte[] { 0x07, 0xD0 }, f.SetsOf((RDM_PID)pid).Single());
            get = writer.SendAndRecievePIDPackage(new GetPIDPackage(dev.RDM_UID, pid));
            get.DataType = DataType.E120_DS_UNSIGNED_WORD;
            Assert.Equal((ushort)2000, get.ParameterStatus);
        }
    }
}

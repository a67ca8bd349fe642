/*
 * Checks that the adapter port list comes from the line, and that connecting by name switches the
 * static controller and raises USBPortChanged once per attempt, including one that fails.
 */
using System.Linq;
using Xunit;

namespace EvdeDorModels.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void ListsAdapterPortsAndConnectsToOneByName()
        {
            Line.Reset();
            int changes = 0;
            System.Action counted = () => changes++;
            RDMLib.RDMLib.USBPortChanged += counted;
            try
            {
                Assert.Equal(new[] { Line.Port, Line.OtherPort }, RDMLib.RDMLib.GetFTDICOMPorts(true).ToArray());

                RDMLib.RDMLib.ConnectToCOM(Line.OtherPort);
                Assert.True(RDMLib.RDMLib.IsControllerOpen);
                Assert.Equal(Line.OtherPort, RDMLib.RDMLib.CurrentCOMPort);
                Assert.Equal(1, changes);

                // A name not in the list leaves the controller closed but still counts as a
                // change.
                RDMLib.RDMLib.ConnectToCOM("COM99");
                Assert.False(RDMLib.RDMLib.IsControllerOpen);
                Assert.Equal(2, changes);
            }
            finally
            {
                RDMLib.RDMLib.USBPortChanged -= counted;
                // Reconnects to the line's own port so that later tests, which share the static
                // library, find it open.
                RDMLib.RDMLib.ConnectToCOM(Line.Port);
            }
            Assert.True(RDMLib.RDMLib.IsControllerOpen);
            Assert.Equal(Line.Port, RDMLib.RDMLib.CurrentCOMPort);
        }
    }
}

/*
 * Builds a GET identify request for one device with no parameter data. It derives from RDMPackage
 * directly, so it has no constructor that adopts a reply.
 */
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    class IdentifyDevicePackage : RDMPackage
    {
        internal override MessageDataBlock MessageDataBlock => new MessageDataBlock { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.E120_IDENTIFY_DEVICE };

        internal IdentifyDevicePackage(ulong destination) : base(destination)
        {

        }
    }
}

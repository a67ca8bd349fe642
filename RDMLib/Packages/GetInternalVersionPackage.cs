/*
 * Builds a get request for the internal firmware build code, sent to the given destination id.
 */
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    /// <summary>
    /// Request carrying no parameter data.
    /// </summary>
    class GetInternalVersionPackage : RDMPackage
    {
        /// <summary>
        /// A new block is created on every read.
        /// </summary>
        internal override MessageDataBlock MessageDataBlock => new MessageDataBlock { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.ELVABEX_INTERNAL_FIRMWARE_BUILD_CODE };


        internal GetInternalVersionPackage(ulong destination) : base(destination)
        {

        }
    }
}

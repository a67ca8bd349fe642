/*
 * Sends a GET for the fixed power limit with no parameter data. The first byte of the reply is
 * exposed as LimitIndex, widened to ushort. The public constructor that takes a ReceivedPackage
 * swaps in the received block for reading.
 */
using static RDMLib.RDMEnums;

namespace RDMLib.Packages.Get
{
    public class GetPowerLimitFixedPackage : ReceivedPackage
    {
        public ushort LimitIndex => _mb.ParameterData[0];

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.ELVABEX_POWER_LIMIT_FIXED,
            ParameterDataLength = 0
        };

        public GetPowerLimitFixedPackage(ulong destination) : base(destination)
        {}
        public GetPowerLimitFixedPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

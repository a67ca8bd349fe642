/*
 * Requests the power limit setting with an empty GET and exposes the reply's first byte as a raw
 * status value.
 */
namespace RDMLib.Packages.Get
{
    public class GetDmxPowerLimitPackage : ReceivedPackage
    {
        public byte PowerLimitStatus => _mb.ParameterData[0];

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_POWER_LIMIT,
            ParameterDataLength = 00
        };

        public GetDmxPowerLimitPackage(ulong destination) : base(destination) { }
        
        /// <summary>
        /// Replaces the template with the received block so PowerLimitStatus reads the device's
        /// data; the block needs at least one byte.
        /// </summary>
        public GetDmxPowerLimitPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

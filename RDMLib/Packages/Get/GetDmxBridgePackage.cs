/*
 * Requests the DMX bridge setting with no payload and returns the reply's first byte unchanged as
 * the status.
 */
namespace RDMLib.Packages.Get
{
    public class GetDMXBridgePackage : ReceivedPackage
    {
        public byte BridgeSettingStatus => _mb.ParameterData[0];

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DMX_BRIDGE_SETTING,
            ParameterDataLength = 00
        };

        public GetDMXBridgePackage(ulong destination) : base(destination) { }
        
        /// <summary>
        /// The received block replaces the request template. BridgeSettingStatus then reads this
        /// block, which must hold at least one byte.
        /// </summary>
        public GetDMXBridgePackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

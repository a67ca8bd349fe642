/*
 * Requests the POI LED parameter with no parameter data, or wraps a reply so that its first data
 * byte is exposed raw as the status.
 */
using static RDMLib.RDMEnums;

namespace RDMLib.Packages.Get
{
    public class GetPOILEDPackage : ReceivedPackage
    {
        /// <summary>
        /// Reply is a single status byte; an empty reply throws here.
        /// </summary>
        public byte POILEDStatus => _mb.ParameterData[0];

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.ELVABEX_POI_LED,
            ParameterDataLength = 0
        };

        public GetPOILEDPackage(ulong destination) : base(destination) { }
        public GetPOILEDPackage(ReceivedPackage p) : base(p)
        {
            // The received block replaces the request template, so POILEDStatus reads the reply.
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

/*
 * Queries the DMX prioritization setting with a payload-free GET and returns the first reply byte
 * unchanged.
 */
namespace RDMLib.Packages.Get
{
    public class GetDmxPrioritization : ReceivedPackage
    {
        public byte DmxPrioritizationStatus => _mb.ParameterData[0];

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DMX_PRIOTIZATION,
            ParameterDataLength = 00
        };

        public GetDmxPrioritization(ulong destination) : base(destination) { }
        
        /// <summary>
        /// The received block takes the place of the request template. DmxPrioritizationStatus then
        /// reads its byte 0, so an empty reply cannot be read.
        /// </summary>
        public GetDmxPrioritization(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

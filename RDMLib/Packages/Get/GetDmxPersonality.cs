/*
 * Sends the standard DMX personality GET with an empty payload. A reply is read as the current
 * personality in byte 0 and the total count in byte 1.
 */
namespace RDMLib.Packages.Get
{
    public class GetDMXPersonality : ReceivedPackage
    {
        public byte Personality => _mb.ParameterData[0];
        public byte TotalPersonalities => _mb.ParameterData[1];

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.E120_DMX_PERSONALITY,
            ParameterDataLength = 000
        };

        public GetDMXPersonality(ulong destination) : base(destination) { }
        
        /// <summary>
        /// Adopts the received block, which needs at least two bytes for both getters to succeed.
        /// </summary>
        internal GetDMXPersonality(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

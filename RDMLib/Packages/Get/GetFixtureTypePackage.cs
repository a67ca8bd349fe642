/*
 * Requests the fixture type override value with no payload and returns byte 0 of the reply as an
 * unmapped type code.
 */
using System;

namespace RDMLib.Packages.Get
{
    public class GetFixtureTypePackage : ReceivedPackage
    {
        public byte FixtureType => _mb.ParameterData[0];

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_OVERRIDE_FIXTURETYPE,
            ParameterDataLength = 00
        };

        public GetFixtureTypePackage(UInt64 destination) : base(destination) { }
        
        /// <summary>
        /// This constructor is internal, so only code in this assembly wraps replies this way; the
        /// received block replaces the template that FixtureType reads.
        /// </summary>
        internal GetFixtureTypePackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

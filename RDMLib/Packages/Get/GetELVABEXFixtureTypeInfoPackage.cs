/*
 * Requests information about one fixture type by sending a single index byte. The reply is decoded
 * from the same block: byte 0 is the total number of types, byte 1 is the type, and the rest is an
 * ASCII name. The internal constructor swaps in a received block for reading.
 */
using static RDMLib.RDMEnums;
using System;
using System.Linq;
using System.Text;

namespace RDMLib.Packages.Get
{
    public class GetELVABEXFixtureTypeInfoPackage : ReceivedPackage
    {
        public byte FixtureType => _mb.ParameterData[1];
        public byte TotalFixtureTypes => _mb.ParameterData[0];
        public string FixtureTypeName => new ASCIIEncoding().GetString(_mb.ParameterData.Skip(2).ToArray());

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.ELVABEX_FIXTURETYPE_INFO,
            ParameterDataLength = 1
        };

        public GetELVABEXFixtureTypeInfoPackage(ulong destination, int FixtureTypeRequested) : base(destination)
        {
            // The int index is cast to a byte, which keeps only its low 8 bits, so 300 becomes 44.
            _mb.ParameterData.Add((byte)FixtureTypeRequested); //Index byte
        }

        internal GetELVABEXFixtureTypeInfoPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

/*
 * Requests the description of one DMX personality and decodes the reply into a footprint and a
 * text label.
 */
using System;
using System.Linq;
using System.Text;

namespace RDMLib.Packages.Get
{
    public class GetDMXPersonalityDescription : ReceivedPackage
    {
        /// <summary>
        /// Skips byte 0 and reads bytes 1 and 2 as big-endian, so 0x00 0x0C gives a footprint of 12
        /// on a little-endian host.
        /// </summary>
        public ushort DMXFootprint => BitConverter.ToUInt16(_mb.ParameterData.Skip(1).Take(2).Reverse().ToArray(), 0);
        /// <summary>
        /// The text starts at byte 3 and is capped at 32 bytes; a shorter reply simply yields a
        /// shorter string.
        /// </summary>
        public string PersonalityDescription => new System.Text.ASCIIEncoding().GetString(_mb.ParameterData.Skip(3).Take(32).ToArray());


        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.E120_DMX_PERSONALITY_DESCRIPTION,
            ParameterDataLength = 1
        };

        /// <summary>
        /// The int is cast to one byte, so 257 is sent as 1; the template's length of 1 matches
        /// this single byte.
        /// </summary>
        public GetDMXPersonalityDescription(ulong destination, int personalityReq) : base(destination) { _mb.ParameterData.Add((byte)personalityReq); }
        
        internal GetDMXPersonalityDescription(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

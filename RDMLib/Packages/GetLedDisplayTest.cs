/*
 * Requests the LED display test value and reads the reply's first two bytes as an unsigned 16-bit
 * number.
 */
using System;
using System.Linq;
using System.IO.Ports;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class GetLedDisplayTest : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.ELVABEX_LED_DISPLAY_TEST };
        

        /// <summary>
        /// The bytes are not reversed, so they are read in host order, matching how
        /// SetLedDisplayTest writes them. Fewer than two bytes makes this throw.
        /// </summary>
        public UInt16 DisplayTest => BitConverter.ToUInt16(_mb.ParameterData.ToArray(), 0);

        internal override MessageDataBlock MessageDataBlock => _mb;

        public GetLedDisplayTest(ulong destination) : base(destination)
        {
        }
        internal GetLedDisplayTest(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }
    }
}

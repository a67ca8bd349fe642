/*
 * Builds a SET request that carries a 16-bit LED display test value.
 */
using System;
using System.Linq;
using System.Text;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class SetLedDisplayTest : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.SET_COMMAND, ParameterID = RDM_PID.ELVABEX_LED_DISPLAY_TEST };

        public SetLedDisplayTest(ulong destination, UInt16 value) : base(destination)
        {
            _mb.ParameterDataLength = 2;
            // The two bytes stay in host order and are not reversed. On a little-endian host,
            // 0x0102 is sent as 02 01, the same order GetLedDisplayTest reads back.
            _mb.ParameterData = BitConverter.GetBytes(value).ToList();

        }
        public SetLedDisplayTest(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

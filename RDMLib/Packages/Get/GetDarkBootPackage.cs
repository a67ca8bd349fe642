/*
 * Asks a fixture whether dark boot is on by sending a GET with no payload, and reads the answer
 * from the first byte of a received reply.
 */
using System;

namespace RDMLib.Packages.Get
{
    public class GetDarkBootPackage : ReceivedPackage
    {
        public bool DarkBootEnabled
        {
            get
            {
                // Only exactly 0x01 counts as enabled; 0x00, 0x02 or any other value gives false,
                // and an empty reply has no byte 0 to read.
                if (_mb.ParameterData[0] == 0x01) { return true; }
                else { return false; }
            }
        } 

        MessageDataBlock _mb = new MessageDataBlock() 
        { 
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DARK_BOOT,
            ParameterDataLength = 00
        };

        public GetDarkBootPackage(UInt64 destination) : base(destination) { }
        
        public GetDarkBootPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

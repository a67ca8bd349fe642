/*
 * Builds an E1.20 IDENTIFY_DEVICE SET request that switches the identify state of a device on or
 * off.
 */
using System;

namespace RDMLib.Packages.Set
{
    public class SetIdentifyPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.E120_IDENTIFY_DEVICE
        };

        public SetIdentifyPackage(UInt64 destination, bool identify) : base(destination)
        {
            // One data byte: 0x01 turns identify on and 0x00 turns it off.
            _mb.ParameterDataLength = 1;
            if (identify)
                _mb.ParameterData.Add(0x01);
            else
                _mb.ParameterData.Add(0x00);
        }

        public SetIdentifyPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        

        internal override MessageDataBlock MessageDataBlock
        {
            get
            {
                return _mb;
            }
        }
    }
}

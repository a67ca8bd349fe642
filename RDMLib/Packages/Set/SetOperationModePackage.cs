/*
 * Builds a SET request for the operation mode PID with one mode byte; the length of 1 is fixed in
 * the initializer.
 */
using System;

namespace RDMLib.Packages.Set
{
    public class SetOperationModePackage : ReceivedPackage
    {
        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_OPERATION_MODE,
            ParameterDataLength = 0x01,

        };

        public SetOperationModePackage(UInt64 destination, byte mode)  : base(destination)
        {
            // The mode byte is passed through unchecked as the single data byte that the length
            // declares.
            _mb.ParameterData.Add(mode);
        }
        
        public SetOperationModePackage(ReceivedPackage p) : base(p)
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

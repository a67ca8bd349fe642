/*
 * Builds a SET request for the DMX loss function PID that holds a single byte chosen by the
 * caller; the copy constructor reuses the header and block of a received package.
 */
using System;

namespace RDMLib.Packages.Set
{
    public class SetDmxLossFunction : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DMX_LOSS_FUNCTION
        };

        public SetDmxLossFunction(UInt64 destination, byte function) : base(destination)
        {
            _mb.ParameterData.Add(function);
            // Derived from the list after the add, so it is 1; the function value is passed
            // through without checks.
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;
        }

        public SetDmxLossFunction(ReceivedPackage p) : base(p)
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

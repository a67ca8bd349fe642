/*
 * Requests the DMX loss function setting and returns the first byte of the received reply as a raw
 * code, without mapping it to named values.
 */
using System;

namespace RDMLib.Packages.Get
{
    public class GetDmxLossFunctionPackage : ReceivedPackage
    {
        public byte LossFunction => _mb.ParameterData[0];

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DMX_LOSS_FUNCTION,
            ParameterDataLength = 00
        };

        public GetDmxLossFunctionPackage(UInt64 destination) : base(destination) { }
        
        /// <summary>
        /// This constructor is internal, so only code in this assembly can wrap a received package
        /// as this type; the wrapped block replaces the request template.
        /// </summary>
        internal GetDmxLossFunctionPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

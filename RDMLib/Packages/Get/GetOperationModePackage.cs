/*
 * Requests the current operation mode with a GET and returns the reply's first byte as a raw mode
 * code.
 */
using System;

namespace RDMLib.Packages.Get
{
    public class GetOperationModePackage : ReceivedPackage
    {
        public byte CurrentOperationMode => _mb.ParameterData[0];

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_OPERATION_MODE
        };

        public GetOperationModePackage(UInt64 destination) : base(destination) { }
        
        /// <summary>
        /// This constructor is internal, so only this assembly wraps replies this way. The received
        /// block replaces the template, and CurrentOperationMode needs at least one byte in it.
        /// </summary>
        internal GetOperationModePackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

/*
 * Requests the DMX startup function setting and returns byte 0 of a received reply as a raw code.
 */
using System;

namespace RDMLib.Packages.Get
{
    public class GetDmxStartupFunction : ReceivedPackage
    {
        public byte StartupFunction => _mb.ParameterData[0];

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DMX_STARTUP_FUNCTION,
            ParameterDataLength = 00
        };

        public GetDmxStartupFunction(UInt64 destination) : base(destination) { }
        
        /// <summary>
        /// This constructor is internal, so only this assembly can wrap a received package this
        /// way. The adopted block replaces the empty request template that StartupFunction would
        /// otherwise read.
        /// </summary>
        internal GetDmxStartupFunction(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

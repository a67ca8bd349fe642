/*
 * Builds a SET request for the CRMX log-out PID; the public constructor takes only a destination
 * and sends the single data byte 0x01.
 */
using System;

namespace RDMLib.Packages.Set
{
    public class SetCrmxLogOutPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_CRMX_LOG_OUT
        };

        public SetCrmxLogOutPackage(UInt64 destination) : base(destination)
        {
            _mb.ParameterDataLength = 1;
            _mb.ParameterData.Add(0x01);
        }


        /// <summary>
        /// The header fields come from p, and p's parameter block replaces the one created by the
        /// initializer.
        /// </summary>
        public SetCrmxLogOutPackage(ReceivedPackage p) : base(p)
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

/*
 * Builds a SET request for the standard factory-defaults PID; it takes no arguments beyond the
 * destination.
 */
using System;

namespace RDMLib.Packages.Set
{
    public class SetFactoryDefaultPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.E120_FACTORY_DEFAULTS
        };

        /// <summary>
        /// No parameter data is added, so GetBytes writes the length the block was created with and
        /// an empty data section.
        /// </summary>
        public SetFactoryDefaultPackage(UInt64 destination) : base(destination) { }

        public SetFactoryDefaultPackage(ReceivedPackage p) : base(p)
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

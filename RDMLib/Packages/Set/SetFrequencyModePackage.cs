/*
 * Builds a SET request for the frequency mode PID with one mode byte.
 */
using System;

namespace RDMLib.Packages.Set
{
    public class SetFrequencyModePackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_FREQ_MODE,
            ParameterDataLength = 1
        };

        public SetFrequencyModePackage(UInt64 destination, byte freqMode) : base(destination)
        {
            // Only the data byte is added; the length of 1 is fixed in the initializer, so exactly
            // one byte here keeps the two in step.
            _mb.ParameterData.Add(freqMode);
        }

        public SetFrequencyModePackage(ReceivedPackage p) : base(p)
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

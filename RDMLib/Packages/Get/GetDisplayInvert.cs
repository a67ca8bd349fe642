/*
 * Queries display inversion with an empty GET and turns the first byte of the reply into a flag.
 */
using System;

namespace RDMLib.Packages.Get
{
    public class GetDisplayInvert : ReceivedPackage
    {
        public bool DisplayInvertedStatus
        {
            get
            {
                // The result is true only for exactly 0x01 and false for every other value, so a
                // reply of 0xFF is reported as not inverted.
                if (_mb.ParameterData[0] == 0x01) { return true; }
                else { return false; }
            }
        }

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.E120_DISPLAY_INVERT,
            ParameterDataLength = 00
        };

        public GetDisplayInvert(UInt64 destination) : base(destination) { }
        
        /// <summary>
        /// The wrapped reply's block replaces the template, so DisplayInvertedStatus reads the
        /// device's data rather than the empty request.
        /// </summary>
        public GetDisplayInvert(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

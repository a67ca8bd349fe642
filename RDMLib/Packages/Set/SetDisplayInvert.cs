using System;

namespace RDMLib.Packages.Set
{
    public class SetDisplayInvert : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.E120_DISPLAY_INVERT
        };

        /// <summary>
        /// Enable/Disable Display Rotation180 Degrees
        /// </summary>
        /// <param name="destination">The UID of the device you are targeting</param>
        /// <param name="state">true == Flip Display, false == Standard</param>
        public SetDisplayInvert(UInt64 destination, bool state) : base(destination)
        {
            _mb.ParameterDataLength = 1;
            _mb.ParameterData.Add((byte)(state ? 0x01 : 0x00));
        }

        public SetDisplayInvert(ReceivedPackage p) : base(p)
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

using System;

namespace RDMLib.Packages.Set
{
    public class SetDarkBootPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DARK_BOOT,
            ParameterDataLength = 1,

        };

        /// <summary>
        /// Enable or Disable Dark Boot
        /// </summary>
        /// <param name="destination">The UID of the device to set</param>
        /// <param name="enable">true == dark, false == light</param>
        public SetDarkBootPackage(UInt64 destination, bool enable) : base(destination) => _mb.ParameterData.Add(enable ? (byte)0x01 : (byte)0x00);

        public SetDarkBootPackage(ReceivedPackage p) : base(p)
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

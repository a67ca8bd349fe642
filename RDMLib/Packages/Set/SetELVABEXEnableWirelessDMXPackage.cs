namespace RDMLib.Packages.Set
{
    /// <summary>
    /// This package is to enable or disable wireless DMX in the fixtures.
    /// </summary>
    public class SetELVABEXEnableWirelessDMXPackage : ReceivedPackage
    {
        /// <summary>
        /// The length is set in the constructor, since the block starts out with no data.
        /// </summary>
        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_ENABLE_WIRELESS_DMX
        };

        /// <summary>
        /// This package is to enable or disable wireless DMX in the fixtures.
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="enable"></param>
        public SetELVABEXEnableWirelessDMXPackage(ulong destination, bool enable) : base(destination)
        {
            // Exactly one byte is always added below, so a length of 1 always matches.
            _mb.ParameterDataLength = 1;
            
            // The flag is sent as 0x01 for on and 0x00 for off, never any other value.
            if(enable)
            {
                _mb.ParameterData.Add(0x01);
            }
            else
            {
                _mb.ParameterData.Add(0x00);
            }
        }

        /// <summary>
        /// Adopts the message block of a received wireless DMX package.
        /// </summary>
        public SetELVABEXEnableWirelessDMXPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

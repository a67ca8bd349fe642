namespace RDMLib.Packages.Set
{
    /// <summary>
    /// This package sets the power limit to a fixed range
    /// </summary>
    public class SetPowerLimitFixedPackage : ReceivedPackage
    {
        /// <summary>
        /// The length is fixed at one byte because the request carries only a limit index.
        /// </summary>
        MessageDataBlock _mb = new MessageDataBlock()
        { 
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND, 
            ParameterID = RDMEnums.RDM_PID.ELVABEX_POWER_LIMIT_FIXED,
            ParameterDataLength = 1
        };

        /// <summary>
        /// This package sets the power limit to a fixed range
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="LimitIndex"></param>
        public SetPowerLimitFixedPackage(ulong destination, byte LimitIndex) : base(destination)
        {
            // The index is passed through unchecked; which indexes the fixture accepts is decided
            // on the fixture side.
            _mb.ParameterData.Add(LimitIndex);
        }

        /// <summary>
        /// Adopts the block of a received package in place of the one built above.
        /// </summary>
        public SetPowerLimitFixedPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

namespace RDMLib.Packages.Set
{
    /// <summary>
    /// Enable or disable the data logging persionality in the fixture.
    /// </summary>
    public class SetELVABEXLoggingDataPackage : ReceivedPackage
    {
        /// <summary>
        /// A SET with a fixed PID; only the single data byte differs between calls.
        /// </summary>
        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_LOGGING_DATA
        };

        /// <summary>
        /// Enable or disable the data logging persionality in the fixture.
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="pd"></param>
        public SetELVABEXLoggingDataPackage(ulong destination, byte pd) : base(destination)
        {
            // One byte of data, always matching the single byte added next.
            _mb.ParameterDataLength = 1;
            // The byte is sent as given; its meaning is defined by the fixture.
            _mb.ParameterData.Add(pd);
        }

        /// <summary>
        /// Adopts the message block of a received logging package.
        /// </summary>
        public SetELVABEXLoggingDataPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

namespace RDMLib.Packages.Set
{
    /// <summary>
    /// This package puts the fixture into debug mode and allows you to change via setting parameter data.
    /// The initial setting is 0x00
    /// Setting values are:
    /// 00: Normal public operation (default, always set to 00 after power cycle).
    /// 01: Calibrated about 5600K white, DMX HUE zero.
    /// 02: Calibrated about 5600K white, DMX HUE 180.
    /// 03: Calibrated about 3200K white, DMX HUE zero.
    /// 04: Calibrated about 3200K white, DMX HUE 180.
    /// </summary>
    public class SetELVABEXDebugMode : ReceivedPackage
    {
        /// <summary>
        /// The PID is the same one GetDebugMode reads, so a set followed by a get can confirm the
        /// change.
        /// </summary>
        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DEBUG_PERSONALITY,
            ParameterDataLength = 0x01
        };

        /// <summary>
        /// This package puts the fixture into debug mode and allows you to change via setting parameter data.
        /// The initial setting is 0x00
        /// Setting values are:
        /// 00: Normal public operation (default, always set to 00 after power cycle).
        /// 01: Calibrated about 5600K white, DMX HUE zero.
        /// 02: Calibrated about 5600K white, DMX HUE 180.
        /// 03: Calibrated about 3200K white, DMX HUE zero.
        /// 04: Calibrated about 3200K white, DMX HUE 180.
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="personality"></param>
        public SetELVABEXDebugMode(ulong destination, byte personality) : base(destination)
        {
            // One byte of data carries the personality number, 0x00 to 0x04 as listed above.
            _mb.ParameterDataLength = 1;
            // The value is not range-checked here; values above 0x04 are still sent.
            _mb.ParameterData.Add(personality);

        }

        /// <summary>
        /// Internal only, so just the library itself can wrap a received debug-mode reply.
        /// </summary>
        internal SetELVABEXDebugMode(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

/*
 * Builds a standard E1.20 DMX_PERSONALITY SET request that selects a personality by its one-byte
 * number.
 */
namespace RDMLib.Packages.Set
{
    /// <summary>
    /// Sets personality DMX
    /// </summary>
    public class SetPersonalityPackage : ReceivedPackage
    {
        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.E120_DMX_PERSONALITY,
            ParameterDataLength = 0x01,

        };

        public SetPersonalityPackage(ulong destination, byte personality) : base(destination)
        {
            // Sets the length to 1 again, matching the single personality byte added below.
            _mb.ParameterDataLength = 1;
            _mb.ParameterData.Add(personality);
        }

        /// <summary>
        /// This constructor is internal, unlike the copy constructors of the other Set packages, so
        /// only code inside the library can wrap a received package this way.
        /// </summary>
        internal SetPersonalityPackage(ReceivedPackage p) : base(p)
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

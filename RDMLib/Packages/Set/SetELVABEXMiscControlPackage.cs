using System.Collections.Generic;

namespace RDMLib.Packages.Set
{
    /// <summary>
    /// This package is used to modify the different LED settings of the fixture remotely.
    /// </summary>
    public class SetELVABEXMiscControlPackage : ReceivedPackage
    {
        /// <summary>
        /// The data is supplied whole by the caller rather than built here.
        /// </summary>
        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_MISC_CONTROL
        };

        /// <summary>
        /// This package is used to modify the different LED settings of the fixture remotely.
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="conf"></param>
        public SetELVABEXMiscControlPackage(ulong destination, List<byte> conf) : base(destination)
        {
            // The count is cast to a byte, so only lists of at most 255 bytes keep their true
            // length.
            _mb.ParameterDataLength = (byte)conf.Count;
            // The caller's list object is stored, not copied, so later changes to it alter this
            // package's data.
            _mb.ParameterData = conf;
        }

        /// <summary>
        /// Adopts the message block of a received misc-control package.
        /// </summary>
        public SetELVABEXMiscControlPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

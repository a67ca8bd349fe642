using System.Collections.Generic;

namespace RDMLib.Packages.Set
{
    /// <summary>
    /// This package sets a list of colors for individual elements in the fixture.
    /// Should always be a multiple of three because they are in the order of R,G,B.
    /// This package also supports only having a single value for each color
    /// </summary>
    public class SetQuickColorPackage : ReceivedPackage
    {
        /// <summary>
        /// The data length is set per call, because the number of color bytes varies.
        /// </summary>
        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_QUICK_COLOR
        };

        /// <summary>
        /// This package sets a list of colors for individual elements in the fixture.
        /// Should always be a multiple of three because they are in the order of R,G,B.
        /// This package also supports only having a single value for each color
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="values"></param>
        public SetQuickColorPackage(ulong destination, List<byte> values) : base(destination)
        {
            // The length is cast to a byte, so only the low eight bits of the count are kept.
            // Example: 300 values give a length of 44.
            _mb.ParameterDataLength = (byte)values.Count;
            // The bytes are copied in the order given, so R,G,B grouping is entirely up to the
            // caller.
            for (int c = 0; c < values.Count; c++)
            {
                    _mb.ParameterData.Add(values[c]);
            }
        }

        /// <summary>
        /// Adopts the message block of a received quick-color package.
        /// </summary>
        public SetQuickColorPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

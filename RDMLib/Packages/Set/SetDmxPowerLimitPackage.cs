using System;
using System.Collections.Generic;
using System.Text;

namespace RDMLib.Packages.Set
{
    /// <summary>
    /// This package sets the power limit as a percent level e.g. 80%
    /// </summary>
    public class SetDmxPowerLimitPackage : ReceivedPackage
    {
        /// <summary>
        /// The PID is fixed here, so the constructor only supplies the percent value.
        /// </summary>
        MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND, ParameterID = RDMEnums.RDM_PID.ELVABEX_POWER_LIMIT };

        /// <summary>
        /// This package sets the power limit as a percent level e.g. 80%
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="value"></param>
        public SetDmxPowerLimitPackage(ulong destination, byte value) : base(destination)
        {
            _mb.ParameterDataLength = 1;
            _mb.ParameterData.Add(value);
        }

        /// <summary>
        /// Wraps a received power-limit reply by taking over its message block.
        /// </summary>
        public SetDmxPowerLimitPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

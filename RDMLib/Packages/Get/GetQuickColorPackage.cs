/*
 * Requests the quick color parameter, or wraps a reply whose whole parameter data is returned byte
 * for byte as Values. Neither length nor layout is checked, so an empty reply gives an empty list.
 */
using static RDMLib.RDMEnums;
using System.Collections.Generic;

namespace RDMLib.Packages.Get
{
    public class GetQuickColorPackage : ReceivedPackage
    {
        /// <summary>
        /// Returns a fresh copy each call, so callers cannot change the package's data through it.
        /// </summary>
        public List<byte> Values
        {
            get
            {
                // Count is read once, and the loop copies indices 0 to size-1 in order, so three
                // data bytes give a three-item list.
                int size = _mb.ParameterData.Count;
                List<byte> toRet = new List<byte>();
                for (int i = 0; i < size; i++)
                {
                    toRet.Add(_mb.ParameterData[i]);
                }

                return toRet;
            }
        }

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.ELVABEX_QUICK_COLOR
        };

        public GetQuickColorPackage(ulong destination) : base(destination)
        {}
        internal GetQuickColorPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

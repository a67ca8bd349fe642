/*
 * Builds a SET request for the absolute sensor capture PID that carries a channel and a DMX value;
 * RDMPackage.GetBytes serializes the block returned by MessageDataBlock.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace RDMLib.Packages.Set
{
    public class SetAbsoluteSensorCapturePackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DMXREF_ABSOLUTE_SENSOR_CAPTURE
        };

        public SetAbsoluteSensorCapturePackage(UInt64 destination, ushort channel, ushort dmxVal) : base(destination)
        {
            _mb.ParameterDataLength = 4;
            // Both values are in host byte order, so on little-endian hosts channel 5 is sent as
            // 0x05, 0x00; the two values fill the 4 declared bytes.
            _mb.ParameterData.AddRange(BitConverter.GetBytes(channel));
            _mb.ParameterData.AddRange(BitConverter.GetBytes(dmxVal));
        }

        public SetAbsoluteSensorCapturePackage(ReceivedPackage p) :base(p)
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

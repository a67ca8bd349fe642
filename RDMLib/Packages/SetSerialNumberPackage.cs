/*
 * Builds a SET request that writes a serial number, sent as ASCII after a fixed prefix.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class SetSerialNumberPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.SET_COMMAND, ParameterID = RDM_PID.ELVABEX_INTERNAL_SET_SERIAL, ParameterDataLength = 0 };

        public SetSerialNumberPackage(ulong destination, string serial) : base(destination)
        {
            // The prefix is prepended in every case, and GetSerialNumberPackage returns it along
            // with the serial. Characters outside ASCII become one '?' byte each, so the length
            // still matches.
            String value = "SGMMANUFACTURING" + serial;
            // A combined string longer than 255 characters wraps this length byte.
            _mb.ParameterDataLength = (byte)value.Length;
            _mb.ParameterData.AddRange(Encoding.ASCII.GetBytes(value));
        }
        internal SetSerialNumberPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;

        }
        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

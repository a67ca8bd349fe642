/*
 * Builds a SET request carrying a list of signed 16-bit adjust values, each packed as a five-byte
 * record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class SetEffectAdjustPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.SET_COMMAND, ParameterID = RDM_PID.ELVABEX_EFFECT_ADJUST_VALUE };

        public SetEffectAdjustPackage(ulong destination, List<Int16> values, bool save) : base(destination)
        {
            // Each record is a mode byte (3 when save is set, 1 otherwise), then the value in host
            // byte order, then two zero bytes. Two values give 10 bytes.
            foreach (Int16 i in values)
            {
                if (save)
                {
                    _mb.ParameterData.Add(3);
                }
                else
                {
                    _mb.ParameterData.Add(1);
                }
                this._mb.ParameterData.AddRange(BitConverter.GetBytes(i));
                this._mb.ParameterData.AddRange(BitConverter.GetBytes((UInt16)0));
            }
            // The cast keeps only the low 8 bits, so 51 values give 255 and 52 values give 4.
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count();
        }

        public SetEffectAdjustPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

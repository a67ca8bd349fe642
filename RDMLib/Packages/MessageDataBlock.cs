/*
 * Holds a message's command class, parameter ID, declared length and payload.
 */
using System.Collections.Generic;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    class MessageDataBlock
    {
        public RDM_CommandClass CommandClass { get; set; }
        public RDM_PID ParameterID { get; set; }
        /// <summary>
        /// This value is set separately from ParameterData, and this class does not keep it in step
        /// with the list's count.
        /// </summary>
        public byte ParameterDataLength { get; set; }
        public List<byte> ParameterData { get; set; } = new List<byte>();
    }

}

/*
 * Asks for one error message by sending a single id byte. The reply holds the message index in
 * byte 0, the message count in byte 1, and the text after that.
 */
using static RDMLib.RDMEnums;
using System.Linq;
using System.Text;

namespace RDMLib.Packages.Get
{
    public class GetSimpleErrorMessages : ReceivedPackage
    {
        public byte NumberOfMessages => _mb.ParameterData[1];
        public byte MessageIndex => _mb.ParameterData[0];
        /// <summary>
        /// Encoding.Default depends on the runtime: it is UTF-8 on .NET Core and the system ANSI
        /// code page on .NET Framework.
        /// </summary>
        public string Message => Encoding.Default.GetString(_mb.ParameterData.Skip(2).ToArray());

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.ELVABEX_SIMPLE_ERROR_MESSAGES
        };

        public GetSimpleErrorMessages(ulong destination, byte id) : base(destination)
        {
            // The block's initializer sets no length, so each sending constructor sets it to 1 for
            // the id byte.
            _mb.ParameterDataLength = 1;
            _mb.ParameterData.Add(id);
        }

        /// <summary>
        /// Without an id, message 0x00 is requested.
        /// </summary>
        public GetSimpleErrorMessages(ulong destination) : base(destination)
        {
            _mb.ParameterDataLength = 1;
            _mb.ParameterData.Add(0x00);
        }

        internal GetSimpleErrorMessages(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

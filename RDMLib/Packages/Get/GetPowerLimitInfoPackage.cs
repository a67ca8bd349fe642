/*
 * Asks for one power-limit entry by sending a single index byte. The reply holds the highest index
 * in byte 0, followed by a UTF-8 name.
 */
using static RDMLib.RDMEnums;
using System.Linq;
using System.Text;

namespace RDMLib.Packages.Get
{
    public class GetPowerLimitInfoPackage : ReceivedPackage
    {
        public byte MaxIndex => _mb.ParameterData[0];
        public string PowerLimitName
        {
            get
            {
                // A reply of just the index byte has no name, so an empty string is returned
                // rather than decoding nothing. MaxIndex still needs at least one byte.
                if(_mb.ParameterData.Count > 1)
                {
                    return Encoding.UTF8.GetString(_mb.ParameterData.Skip(1).ToArray());
                }
                return "";
            }
        }

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.ELVABEX_POWER_LIMIT_INFO,
            ParameterDataLength = 1
        };

        public GetPowerLimitInfoPackage(ulong destination, byte index) : base(destination)
        {
            _mb.ParameterData.Add(index);
        }

        internal GetPowerLimitInfoPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

/*
 * Wraps a raw DMX slot buffer as a DMX-type package; serializing returns a copy of the caller's
 * array as given, with no RDM framing and no transaction id.
 */
using System.Linq;

namespace RDMLib.Packages.Set
{
    public class SendDMXPackage : Package
    {
        byte[] DMXData = new byte[512];

        public SendDMXPackage(byte[] data, uint dataSize) : base(PackageType.DMX)
        {
            DMXData = new byte[dataSize];
            DMXData = data;
        }

        internal override byte[] GetBytes(byte transactionId)
        {
            return DMXData.ToArray();
        }
    }
}

/*
 * Serialises a DMX packet: GetBytes returns the 0x00 DMX null start code followed by the channel
 * bytes given to the constructor, so 512 channels give 513 bytes.
 */
using System.Linq;

namespace RDMLib.Packages
{
    class DMXPackage : Package
    {
        private byte[] DMXData = new byte[512];

        internal DMXPackage(byte[] data)
            : base(PackageType.DMX)
        {
            DMXData = data;
        }

        internal override byte[] GetBytes(byte transactionId)
        {
            byte[] toReturn = new byte[0];
            toReturn = toReturn.Concat(new byte[] { 0x00 }).ToArray();

            toReturn = toReturn.Concat(DMXData).ToArray<byte>();

            return toReturn;
        }
    }
}

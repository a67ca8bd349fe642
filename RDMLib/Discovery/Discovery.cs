/*
 * Finds RDM devices by binary search over the 48-bit UID range. It queues a discovery request for
 * a range and waits up to 200 ms for a reply. A single clean reply is decoded into a Device, which
 * is then muted; a reply that cannot be decoded splits the range in two. The public Discover
 * repeats whole passes until no new device turns up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RDMLib.Models;
using RDMLib.Packages;

namespace RDMLib.Discovery
{
    public class Discovery
    {
        /// <summary>
        /// Static, so it is shared by every instance; true only while the public Discover runs its
        /// passes.
        /// </summary>
        public static bool IsDiscovering { get; private set; }

        /// <summary>
        /// Adds the bytes into a 16-bit value that wraps on overflow, e.g. bytes 0x10 and 0x20 give
        /// 0x30.
        /// </summary>
        private static short GetCrc(byte[] data)
        {
            short sum = 0;
            foreach (byte b in data)
            {
                sum += b;
            }
            return sum;
        }

        public Discovery()
        {
        }

        public void Discover(List<Device> newDiscoveries, bool unmute = false)
        {
            IsDiscovering = true;

            if (unmute)
            {
                RDMLib.Writer.PushToQueue(new DiscoveryUnmutePackage());
            }

            // Top of the 48-bit UID space, so a pass covers every UID from 0 up to this value.
            ulong upperBound = 0xFFFFFFFFFFFF;
            ulong lowerBound = 0;
            int previousCount = -1;

            // Repeat the search until a full pass finds no new devices.
            while (previousCount != newDiscoveries.Count)
            {
                previousCount = newDiscoveries.Count;
                Discover(upperBound, lowerBound, newDiscoveries);
            }

            IsDiscovering = false;
        }

        private void Discover(ulong upperBound, ulong lowerBound, List<Device> newDiscoveries)
        {
            if (upperBound == lowerBound)
            {
                return;
            }

            RDMLib.Writer.PushToQueue(new DiscoveryPackage(upperBound, lowerBound));
            // With no reply within 200 ms, this range is treated as empty and the branch ends.
            byte[] response = RDMLib.Reader.WaitForDiscoveryPackage(TimeSpan.FromMilliseconds(200));
            if (response == null)
            {
                return;
            }

            int length = response.Length;
            if (length > 5)
            {
                ushort checksum;
                // A 24-byte reply ends in its four checksum bytes; otherwise they sit just before
                // one trailing byte. Each pair is ANDed into one checksum byte.
                if (response.Length == 24)
                {
                    checksum = (ushort)(((response[length - 4] & response[length - 3]) << 8) + (response[length - 2] & response[length - 1]));
                }
                else
                {
                    checksum = (ushort)(((response[length - 5] & response[length - 4]) << 8) + (response[length - 3] & response[length - 2]));
                }

                // Skip the preamble bytes and the separator that follows them.
                int preambleLength = response.TakeWhile(b => b == 0xFE || b == 0xF9 || b == 0x00).Count();
                // Takes twelve bytes, which are ANDed in pairs below into the six-byte UID.
                byte[] euid = response.Skip(preambleLength + 1).Take(12).ToArray();

                if (euid.Length == 12 && GetCrc(euid) == checksum)
                {
                    ushort manufacturerId = (ushort)(((euid[0] & euid[1]) << 8) + (euid[2] & euid[3]));
                    uint deviceId = (uint)(((long)(euid[4] & euid[5]) << 24)
                        + ((long)(euid[6] & euid[7]) << 16)
                        + ((long)(euid[8] & euid[9]) << 8)
                        + (euid[10] & euid[11]));

                    Device device = new Device { ManufacturerID = manufacturerId, DeviceID = deviceId };
                    if (!newDiscoveries.Any(d => d.UID == device.UID))
                    {
                        newDiscoveries.Add(device);
                    }

                    // Muted even when already listed, so it stays silent for the rest of the
                    // search.
                    RDMLib.Writer.PushToQueue(new SetDiscoveryMute(device.UID));
                    return;
                }
            }

            // A reply that could not be decoded, such as overlapping answers, splits the range;
            // e.g. bounds 10 and 0 give middle 5, then ranges 10–5 and 5–0.
            if (length > 0)
            {
                ulong middle = (upperBound - lowerBound) / 2 + lowerBound;

                if (lowerBound != middle)
                {
                    Discover(upperBound, middle, newDiscoveries);
                }
                if (upperBound != middle)
                {
                    Discover(middle, lowerBound, newDiscoveries);
                }
            }
        }

        public void UnmuteDevice(ulong destination)
        {
            RDMLib.Writer.PushToQueue(new DiscoveryUnmutePackage(destination));
        }
    }
}

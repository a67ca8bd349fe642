/*
 * Represents one remote device addressed by the UID built from its manufacturer and device IDs.
 * Every request is sent through RDMLib.Writer, and every reply is read back through RDMLib.Reader
 * or Writer.SendAndRecievePackage. The Reload methods fill the cached text and info fields; each
 * returns false and leaves its field unchanged when no reply arrives. SetChannel and GetChannel
 * map device-relative channels onto the shared DMX buffer through DeviceInfo.DMXStartAddress, so
 * ReloadDeviceInfo must succeed before either is called.
 */
using RDMLib.Packages;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using System;
using System.Linq;

namespace RDMLib.Models
{
    public sealed class Device
    {
        public ulong ManufacturerID { get; set; }
        public ulong DeviceID { get; set; }
        public string Manufacturer { get; set; }
        public string DeviceDescription { get; set; }
        public string VersionNumber { get; set; }
        public DeviceInfo DeviceInfo { get; set; }
        /// <summary>
        /// Cached identify state, where null means unknown and makes the getter query the device.
        /// It starts as false, so a first set to false sends nothing.
        /// </summary>
        private bool? identifying = false;
        public bool Identify
        {
            get
            {
                // When the state is unknown, a GET identify is sent up to 10 times, waiting 500 ms
                // for each reply, so the getter can block for about 5 s. If nothing comes back,
                // false is cached.
                if (!identifying.HasValue)
                {
                    GetIdentifyPackage request = new GetIdentifyPackage(UID);
                    GetIdentifyPackage reply = null;
                    for (int i = 0; reply == null && i < 10; i++)
                    {
                        RDMLib.Writer.PushToQueue(request);
                        reply = RDMLib.Reader.WaitForPackageOfTypeFrom<GetIdentifyPackage>(UID, TimeSpan.FromMilliseconds(500));
                    }
                    if (reply != null)
                    {
                        identifying = reply.IdentifyActive;
                    }
                    else
                    {
                        identifying = false;
                    }
                }
                return identifying.Value;
            }
            set
            {
                // A package is only sent when the value differs from the cached state, so setting
                // the same value twice causes no traffic.
                if (identifying != value)
                {
                    SetIdentifyPackage setIdentify = new SetIdentifyPackage(UID, value);
                    // Each verification round resends the SET followed by a GET and waits 500 ms
                    // for the GET reply. It stops early once the reported state matches, with at
                    // most 10 rounds.
                    if (VerifyIdentify)
                    {
                        GetIdentifyPackage reply;
                        for (int i = 0; i < 10; i++)
                        {
                            RDMLib.Writer.PushToQueue(setIdentify);
                            GetIdentifyPackage request = new GetIdentifyPackage(UID);
                            RDMLib.Writer.PushToQueue(request);
                            reply = RDMLib.Reader.WaitForPackageOfTypeFrom<GetIdentifyPackage>(UID, TimeSpan.FromMilliseconds(500));
                            if (reply != null && reply.IdentifyActive == value)
                            break;
                        }
                    }
                    else
                    {
                        RDMLib.Writer.PushToQueue(setIdentify);
                    }
                    // The cache takes the requested value even when no round confirmed it.
                    identifying = value;
                } 
            }
        }
        public bool VerifyIdentify = true;
        /// <summary>
        /// Both DMXStartAddress and channel are 1-based, so one is subtracted from each to get the
        /// zero-based slot. For example, start 10 and channel 3 give slot 11.
        /// </summary>
        public void SetChannel(ushort channel, byte val)
        {
            RDMLib.DMX.SetChannel(DeviceInfo.DMXStartAddress - 1 + channel - 1, val);
        }

        public byte GetChannel(ushort channel)
        {
            return RDMLib.DMX.GetChannel((ushort)(DeviceInfo.DMXStartAddress - 1 + channel - 1));
        }

        /// <summary>
        /// Keeps the low two bytes of ManufacturerID and the low four of DeviceID, each reversed to
        /// big-endian on a little-endian host, then pads with two zero bytes and reads the result
        /// back as a ulong. For example, 0x1234 and 0x56789ABC give bytes 12 34 56 78 9A BC 00 00,
        /// which is 0x0000BC9A78563412.
        /// </summary>
        public ulong UID
        {
            get
            {
                byte[] subManID = BitConverter.GetBytes(ManufacturerID).Take(2).Reverse().ToArray();
                byte[] subDevID = BitConverter.GetBytes(DeviceID).Take(4).Reverse().ToArray();

                byte[] combinedID = subManID.Concat(subDevID).ToArray().Concat(new byte[2]).ToArray();

                return BitConverter.ToUInt64(combinedID, 0);
            }
        }
        /// <summary>
        /// A null reply, meaning nothing came back, leaves DeviceInfo unchanged and returns false.
        /// </summary>
        public bool ReloadDeviceInfo()
        {
            GetDeviceInfoPackage request = new GetDeviceInfoPackage(UID);
            GetDeviceInfoPackage reply = RDMLib.Writer.SendAndRecievePackage<GetDeviceInfoPackage>(request, 200, 5);

            if (reply == null) return false;

            DeviceInfo = reply.DeviceInfo;
            return true;
        }

        public bool ReloadManufacture()
        {

            GetManufacturerLabelPackage request = new GetManufacturerLabelPackage(UID);

            GetManufacturerLabelPackage reply = RDMLib.Writer.SendAndRecievePackage<GetManufacturerLabelPackage>(request, 200, 10);

            if (reply == null) return false;

            Manufacturer = reply.ManufactorLabel;
            return true;
        }

        public bool ReloadModelDescription()
        {
            GetDeviceModelDescriptionPackage request = new GetDeviceModelDescriptionPackage(UID);

            GetDeviceModelDescriptionPackage reply = RDMLib.Writer.SendAndRecievePackage<GetDeviceModelDescriptionPackage>(request, 200, 10);

            if (reply == null) return false;

            DeviceDescription = reply.ModelDescription;
            return true;
        }

        public bool ReloadVersionLabel()
        {

            GetSoftwareVersionLabel request = new GetSoftwareVersionLabel(UID);

            GetSoftwareVersionLabel reply = RDMLib.Writer.SendAndRecievePackage<GetSoftwareVersionLabel>(request, 200, 10);

            if (reply == null) return false;

            VersionNumber = reply.SoftwareVersion;
            return true;
        }
    }
}

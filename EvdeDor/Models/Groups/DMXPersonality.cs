using static RDMLib.RDMLib;
using RDMLib;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using System;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Class representing personality of an ELVABEX device.
    /// Holds the name and Index of the personality.
    /// </summary>
    public class DMXPersonality
    {
        private IDMXPersonality dev;

        /// <summary>
        /// Name of personality.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Index of personality on the device. Is not the actual value, but the corresponding value for the package.
        /// </summary>
        public byte Value { get; set; }

        /// <summary>
        /// Overrids the to string function to give the name of the personality.
        /// </summary>
        public override string ToString() => Name;

        /// <summary>
        /// Constructor that sets up the IDMXPersonality for the object.
        /// </summary>
        /// <param name="dev">The device object that is implementing the IDMXPersonality Interface.</param>
        public DMXPersonality(IDMXPersonality dev)
        {
            this.dev = dev;
        }
        /// <summary>
        /// Activates/Applies/Fetches the personality with the value set
        /// </summary>
        public void ActivatePersonality()
        {
            GetDMXPersonality personality = new GetDMXPersonality(dev.Device.RDMDevice.UID);
            Writer.PushToQueue(personality);
            GetDMXPersonality personalityReceived = null;
            // The get is sent up to 11 times in total, with 500 ms waits.
            for (int i = 0; personalityReceived == null && i < 10; i++)
            {
                Writer.PushToQueue(personality);
                personalityReceived = Reader.WaitForPackageOfTypeFrom<GetDMXPersonality>(dev.Device.RDMDevice.UID, TimeSpan.FromMilliseconds(500));
            }
            if (personalityReceived == null)
            {
                return;
            }
            else
            {
                // The set is only sent when the personality differs from the one the device
                // reports.
                if (personalityReceived.Personality != Value)
                {
                    Console.WriteLine("Setting Personality");
                    SetPersonalityPackage setPersonality = new SetPersonalityPackage(dev.Device.RDMDevice.UID, Value);
                    Writer.PushToQueue(setPersonality);
                    (dev as Device).RDMDevice.ReloadDeviceInfo();
                }
            }
        }
        /// <summary>
        /// Applies the personality but does not wait for a response.
        /// Useful when you do not need the latest information from the device, empty local cache in the RDMLib and 
        /// send a get personality to updated the local variables in the RDMLib.
        /// </summary>
        public void ActivatePersonalityWithoutVerify()
        {
                // No read-back is made; DoPoke is called right after queuing, before the device
                // may have applied the change.
                Console.WriteLine("Setting Personality");
                SetPersonalityPackage setPersonality = new SetPersonalityPackage(dev.Device.RDMDevice.UID, Value);
                Writer.PushToQueue(setPersonality);
            (dev as Device).DoPoke();
        }

        public string getCurrentPersonality()
        {
            // Null when no listed personality matches the device's current value.
            return dev.DMXPersonalities.Find(d => d.Value == (dev as Device).DMXPersonality)?.Name;
        }
    }
}

using static RDMLib.RDMLib;
using RDMLib;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using EvdeDor.Models.Interfaces;
using System;
using System.Collections.Generic;
using System.Text;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Represents a debug mode.
    /// </summary>
    public class DebugMode
    {
        private IDebugMode dev;

        /// <summary>
        /// Name of debug mode/option.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Index on the device that coressponds to the debug mode.
        /// </summary>
        public byte Value { get; set; }

        /// <summary>
        /// Overrids the to string function to give the name of the debug mode.
        /// </summary>
        public override string ToString() => Name;

        /// <summary>
        /// Constructor that sets up the IDebugMode for the object.
        /// </summary>
        /// <param name="dev">The device object that is implementing the IDebugMode Interface.</param>
        public DebugMode(IDebugMode dev)
        {
            this.dev = dev;
        }
        /// <summary>
        /// Activates/Applies/Fetches the debug mode with the value set
        /// </summary>
        public void ActivateMode()
        {
            GetDebugMode getPersonality = new GetDebugMode(dev.Device.RDMDevice.UID);
            Writer.PushToQueue(getPersonality);
            GetDebugMode currentGetPersonality = null;
            // The get is queued once before the loop and again on each try, so the device can
            // receive up to 11 requests.
            for (int i = 0; currentGetPersonality == null && i < 10; i++)
            {
                Writer.PushToQueue(getPersonality);
                currentGetPersonality = Reader.WaitForPackageOfTypeFrom<GetDebugMode>(dev.Device.RDMDevice.UID, TimeSpan.FromMilliseconds(500));
            }
            if (currentGetPersonality == null)
            {
                // With no reply the mode is silently left unchanged.
                return;
            }
            else
            {
                // The set is only sent when the device reports a different mode, so activating the
                // current mode costs no write.
                if (currentGetPersonality.Personality != Value)
                {
                    Console.WriteLine("Setting Debug mode");
                    SetELVABEXDebugMode newSetPersonality = new SetELVABEXDebugMode(dev.Device.RDMDevice.UID, Value);
                    Writer.PushToQueue(newSetPersonality);
                    (dev as Device).RDMDevice.ReloadDeviceInfo();
                }
            }
        }
        /// <summary>
        /// Restes all current channels to 0, then applies the dmx channel in the list.
        /// </summary>
        /// <param name="channels">List of tuples. First value contains the indexer and value of the DMX channel. Second item contains the value of the channel.</param>
        public void SetDebugChannels(List<(DebugModeChannel, ushort)> channels) 
        {
            // Every DMX channel is cleared first, so channels left out of the list end at 0.
            RDMLib.RDMLib.ClearAllDMXChannels();
            foreach ((DebugModeChannel, ushort) debugModeChannel in channels)
            {
                if (debugModeChannel.Item1.Is16Bit)
                {
                    // BitConverter follows machine byte order; on little-endian hosts [1] is the
                    // high byte, so 0x1234 sends 0x12 on Channel and 0x34 on Channel+1.
                    byte[] valBytes = BitConverter.GetBytes(debugModeChannel.Item2);
                    RDMLib.RDMLib.SetDmxChannel(debugModeChannel.Item1.Channel, valBytes[1]);
                    RDMLib.RDMLib.SetDmxChannel((ushort)(debugModeChannel.Item1.Channel + 1), valBytes[0]);
                }
                else
                {
                    // 8-bit channels keep only the low byte, so 300 is sent as 44.
                    RDMLib.RDMLib.SetDmxChannel(debugModeChannel.Item1.Channel, (byte)debugModeChannel.Item2);
                }
            }
        }
        /// <summary>
        /// Reference to a list of debug mode channel objects for the given debug mode.
        /// </summary>
        public List<DebugModeChannel> DebugChannels { get; set; }
    }
    /// <summary>
    /// Debug Mode Channel. Holds the name of channel, The dmx index and if the channel is a 16 bit channel.
    /// </summary>
    public class DebugModeChannel 
    {
        /// <summary>
        /// Name of the debug channel.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Dmx index of the channel
        /// </summary>
        public ushort Channel { get; set; }
        /// <summary>
        /// If the channel is 16 bit.
        /// </summary>
        public bool Is16Bit { get; set; }
    }
}

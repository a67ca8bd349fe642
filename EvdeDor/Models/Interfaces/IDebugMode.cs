using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Used to show the incoming packets from the DMX controller
    /// </summary>
    public interface IDebugMode
    {
        /// <summary>
        /// A device may offer several debug modes, and its packets are sent out on the channels
        /// chosen here.
        /// </summary>
        public Device Device { get; }
        /// <summary>
        /// debug mode description, depending on the product, different debug modes are provided 
        /// </summary>
        public List<DebugMode> DMXDebugModes { get; }
        /// <summary>
        /// Method to set the debug channels.
        /// </summary>
        /// <param name="channels">List of channels to which the debug data should be transmitted.</param>
        public void SetDebugChannels(List<(DebugModeChannel,ushort)> channels);


    }
}

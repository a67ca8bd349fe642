using System;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Base class for devices with only one value in each led channel
    /// </summary>
    public interface IWhiteChannel
    {        
        public Device Device { get; }

        /// <summary>
        /// Each entry is the channel for one white pixel.
        /// </summary>
        public List<byte> WhiteChannels { get; }
        /// <summary>
        /// Sets the color for all pixel at once
        /// </summary>
        public byte WhiteChannelValue { get; set; }
        /// <summary>
        /// Sets the color for all pixel at once
        /// </summary>
        /// <param name="color">single value with which all Pixels are set</param>
        public void SetWhiteAllPixel(byte color);
        /// <summary>
        /// Sets the color for the single pixels
        /// </summary>
        /// <param name="value">Single Pixel</param>
        /// <param name="pixel">Value from 1 - 6</param>
        public void SetWhiteForPixel(byte value, int pixel);
        /// <summary>
        /// Gets the color for the single pixels
        /// </summary>
        /// <param name="pixel">Value from 1 - 6</param>
        /// <returns>Color object</returns>
        public byte GetWhiteForPixel(int pixel);
    }
}

using System;
using System.Collections.Generic;
using EvdeDor.Models.Groups;
using ELVABEXModels;
namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Base class for devices with only one value in each led channel
    /// </summary>
    public interface ISingleColorDevice
    {
        public Device Device { get;}

        /// <summary>
        /// Each pixel holds a single byte from 0 to 255, with no colour mix.
        /// </summary>
        public List<SingleColorPixel> SingleColorPixels { get; }
        /// <summary>
        /// Sets the color for all pixel at once
        /// </summary>
        public byte SingleColorValue { get; set; }
        /// <summary>
        /// Sets the color for all pixel at once
        /// </summary>
        /// <param name="ChannelValue">single value with which all Pixels are set</param>
        public void SetValueAllPixel(byte ChannelValue);
        /// <summary>
        /// Sets the color for the single pixels
        /// </summary>
        /// <param name="ChannelValue">Single Pixel</param>
        /// <param name="pixel">Value from 1 - 6</param>
        public void SetValueForPixel(byte ChannelValue, int pixel);
        /// <summary>
        /// Gets the color for the single pixels
        /// </summary>
        /// <param name="pixel">Value from 1 - 6</param>
        /// <returns>Color object</returns>
        public byte GetValueForPixel(int pixel);
    }
}

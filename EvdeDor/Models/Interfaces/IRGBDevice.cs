using System;
using System.Collections.Generic;
using EvdeDor.Models.Groups;
using ELVABEXModels;
namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Baseclass for devices with RGB LEDs 
    /// </summary>
    public interface IRGBDevice
    {
        /// <summary>
        /// Pixels are numbered from 1, not 0, in the per-pixel methods below.
        /// </summary>
        public Device Device { get;}
        /// <summary>
        /// List of different Pixel with corresponding DMX Channels 
        /// </summary>
        public List<RGBPixel> RGBPixels { get; }
        /// <summary>
        /// Sets the color for all pixel at once
        /// </summary>
        public Color RGBColorValue { get; set; }
        /// <summary>
        /// Sets the color for all pixel at once
        /// </summary>
        /// <param name="color">full RGB</param>
        public void SetColorAllPixel(Color color);
        /// <summary>
        /// Sets the color for the single pixels
        /// </summary>
        /// <param name="color">Single Pixel</param>
        /// <param name="pixel">Value from 1 - 6</param>
        public void SetColorForPixel(Color color, int pixel);
        /// <summary>
        /// Gets the color for the single pixels
        /// </summary>
        /// <param name="pixel">Value from 1 - 6</param>
        /// <returns>Color object</returns>
        public Color GetColorForPixel(int pixel);
    }
}

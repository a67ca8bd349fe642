/*
 * Describes a moving-head spot fixture built on a device wrapper. Fixed properties give its
 * channel numbers, resolutions, ranges and shutter options. The live values (pan, tilt, intensity,
 * shutter, zoom, focus and colour) are forwarded to one helper object per feature. Each helper is
 * built in the constructor and handed this instance, so the channel definitions must be readable
 * from the moment construction runs.
 */
using RDMLib.Models;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using static EvdeDor.Structures.Enums;
using ELVABEXModels;
using System.Collections.Generic;

namespace EvdeDor.Models.Products
{
    internal class G_Spot_Turbo : Device, IMovingHead, IRGBDevice, IDimmer, IShutter, IZoomFocus
    {
        /// <summary>
        /// These helper objects hold the feature logic, and all five are created once per instance
        /// in the primary constructor.
        /// </summary>
        private MovingHead movingHead;
        private RGBDevice rgbDevice;

        private Dimmer dimmer;
        private Shutter shutter;
        private ZoomFocus zoomFocus;

        /// <summary>
        /// Pan and tilt each span two channels (8 and 9, 10 and 11) because their resolution is
        /// 16-bit. Every read returns a new array, so a caller who edits it leaves the definition
        /// unchanged.
        /// </summary>
        public ChannelResolution PanResolution => ChannelResolution.bit16;
        public byte[] PanChannel => new byte[] { 8, 9 };
        /// <summary>
        /// Each range array holds a lower and an upper bound.
        /// </summary>
        public int[] PanRange => new int[] { 0, 540 };
        public ChannelResolution TiltResolution => ChannelResolution.bit16;
        public byte[] TiltChannel => new byte[] { 10, 11 };
        public int[] TiltRange => new int[] { 0, 240 };
        public Device Device => this;
        public ushort RedChannel => 3;
        public ushort GreenChannel => 4;
        public ushort BlueChannel => 5;
        public ushort IntensityChannel => 2;
        public ushort ShutterChannel => 1;
        /// <summary>
        /// A new list is built on every read. Shutter values 16 to 246 fall inside none of these
        /// intervals.
        /// </summary>
        public List<ChannelInterval> ShutterOptions => new List<ChannelInterval>
            {
                new ChannelInterval
                {
                    Name = "Closed",
                    Range = new byte[] { 0, 7 }
                },
                new ChannelInterval
                {
                    Name = "Open - Preheat",
                    Range = new byte[] { 8, 15 }
                },
                new ChannelInterval
                {
                    Name = "Open - No Preheat",
                    Range = new byte[] { 247, 255 }
                }
            };

        public ushort ZoomChannel => 22;

        public ushort FocusChannel => 23;

        /// <summary>
        /// Creates every helper after the base constructor, so the forwarding properties below work
        /// as soon as the object exists.
        /// </summary>
        public G_Spot_Turbo(RDMLib.Models.Device dev) : base(dev)
        {
            this.movingHead = new MovingHead(this);
            this.rgbDevice = new RGBDevice(this);
            this.dimmer = new Dimmer(this);
            this.shutter = new Shutter(this);
            this.zoomFocus = new ZoomFocus(this);
        }
        /// <summary>
        /// Unwraps an existing wrapper to its RDMDevice and chains to the main constructor, so both
        /// paths build the same helpers.
        /// </summary>
        public G_Spot_Turbo(global::EvdeDor.Models.Device dev) : this(dev.RDMDevice) { }
        public ChannelInterval ShutterValue
        {
            get { return shutter.ShutterValue; }
            set { shutter.ShutterValue = value; }
        }
        public double Intensity
        {
            get { return dimmer.Intensity; }
            set { dimmer.Intensity = value; }
        }
        public double Pan
        {
            get { return movingHead.Pan; }
            set { movingHead.Pan = value; }
        }
        public double Tilt
        {
            get { return movingHead.Tilt; }
            set { movingHead.Tilt = value; }
        }
        public double Focus
        {
            get { return zoomFocus.Focus; }
            set { zoomFocus.Focus = value; }
        }
        public double Zoom
        {
            get { return zoomFocus.Zoom; }
            set { zoomFocus.Zoom = value; }
        }
        /// <summary>
        /// The one pixel uses RedChannel, GreenChannel and BlueChannel: 3, 4 and 5.
        /// </summary>
        public List<RGBPixel> RGBPixels => new List<RGBPixel>
        {
            new RGBPixel
            {
                RedChannel = 3,
                GreenChannel = 4,
                BlueChannel = 5
            }
        };
        /// <summary>
        /// Passes -1 instead of a pixel index, whereas SetColorForPixel passes the caller's index
        /// through unchanged.
        /// </summary>
        public void SetColorAllPixel(Color color)
        {
            rgbDevice.SetColor(color, -1);
        }
        public Color RGBColorValue
        {
            get { return rgbDevice.RGBColorValue; }
            set
            {
                rgbDevice.RGBColorValue = value;
            }
        }
        public void SetColorForPixel(Color color, int pixel)
        {
            rgbDevice.SetColor(color, pixel);
        }
        public Color GetColorForPixel(int pixel)
        {
            return rgbDevice.GetColorForPixel(pixel);
        }
    }
}

/*
 * Models an RGBW fixture built on L_3_Base that has four pixels, each with red, green, blue and
 * white LEDs. It publishes device-specific tables: DMX personalities, debug modes, LED and color
 * calibration pixels, CTC functions and base white modes. Color, color calibration, base white and
 * quick color work is handed to four helper objects. Each helper is built in the constructor with
 * a reference to this instance, after the base constructor has run. GetVirtualDevice makes an
 * instance with no real hardware behind it, and SetDefaultSettings selects the 6-channel CTC
 * personality and then refreshes the DMX info.
 */
using RDMLib.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using ELVABEXModels;
using static EvdeDor.Models.Products.L_3_Base;
using EvdeDor.Models.Interfaces;
using EvdeDor.Models.Groups;

namespace EvdeDor.Models.Products
{
    /// <summary>
    /// Implements the four capability interfaces mostly by forwarding each member to the matching
    /// helper field. The tables below are hard-coded for this model.
    /// </summary>
    public class L_3_RGBW : L_3_Base, IRGBDevice, IColorCalibration, IBaseWhite, IQuickColor
    {
        /// <summary>
        /// The helper fields stay null until the constructor body runs, which happens after
        /// base(dev) returns. Every color, calibration, base white and quick color member depends
        /// on them.
        /// </summary>
        RGBDevice rgbDevice = null;
        private ColorCalibration colorCalibration = null;
        private BaseWhite baseWhite = null;
        private QuickColor quickColor = null;



        /// <summary>
        /// Holds a single minimum-values calibration type with 16 LED entries. Ids 0–3 are red, 4–7
        /// green, 8–11 blue and 12–15 white, so id = color * 4 + (pixel - 1); for example, Blue3 =
        /// 2 * 4 + 2 = 10. This one list instance is returned on every read, so changes made
        /// through LedCalibrationTypes persist, unlike the other tables, which are rebuilt on each
        /// get.
        /// </summary>
        private List<LedCalibrationTypes> _ledCalibrationTypes = new List<LedCalibrationTypes>()
        {
            new LedCalibrationTypes()
            {
                Type = RDMParameters.PID.LED_MIN_VALUES,
                Name = "Minimum Values 4ft",
                Pixels = new List<LedCalibrationPixel>()
                {
                    //Red
                    new LedCalibrationPixel(){Id = 0, Name = "Red1" },
                    new LedCalibrationPixel(){Id = 1, Name = "Red2" },
                    new LedCalibrationPixel(){Id = 2, Name = "Red3" },
                    new LedCalibrationPixel(){Id = 3, Name = "Red4" },
                    //Green
                    new LedCalibrationPixel(){Id = 4, Name = "Green1" },
                    new LedCalibrationPixel(){Id = 5, Name = "Green2" },
                    new LedCalibrationPixel(){Id = 6, Name = "Green3" },
                    new LedCalibrationPixel(){Id = 7, Name = "Green4" },
                    //Blue
                    new LedCalibrationPixel(){Id = 8, Name = "Blue1" },
                    new LedCalibrationPixel(){Id = 9, Name = "Blue2" },
                    new LedCalibrationPixel(){Id = 10, Name = "Blue3" },
                    new LedCalibrationPixel(){Id = 11, Name = "Blue4" },
                    //White
                    new LedCalibrationPixel(){Id = 12, Name = "White1" },
                    new LedCalibrationPixel(){Id = 13, Name = "White2" },
                    new LedCalibrationPixel(){Id = 14, Name = "White3" },
                    new LedCalibrationPixel(){Id = 15, Name = "White4" }

                }
            }
        };

        /// <summary>
        /// Reads straight from the quick color helper and keeps no copy here.
        /// </summary>
        public List<byte> SavedQuickColorValues => quickColor.SavedQuickColorValues;

        public int QuickColorSupportedColors => 4;

        /// <summary>
        /// Each helper receives this instance so it can act on the device. Any helper added later
        /// must also be created here, or its forwarding members will hit a null field.
        /// </summary>
        public L_3_RGBW(RDMLib.Models.Device dev) : base(dev)
        {
            rgbDevice = new RGBDevice(this);
            colorCalibration = new ColorCalibration(this);
            baseWhite = new BaseWhite(this, false);
            quickColor = new QuickColor(this);
        }

        /// <summary>
        /// Builds a device with a description and a DMX footprint of 6 but no discovered hardware.
        /// The footprint matches the "6 Channel CTC" personality that SetDefaultSettings selects.
        /// IsVirtual is set only after construction, so it still has its default value while the
        /// constructor and the helpers' constructors run.
        /// </summary>
        public static L_3_RGBW GetVirtualDevice()
        {
            L_3_RGBW virtDev = new L_3_RGBW(new RDMLib.Models.Device
            {
                DeviceDescription = "Virtual i-1 L RGBW",
                DeviceInfo = new DeviceInfo
                {
                    DMXFootprint = 6
                }
            });
            virtDev.IsVirtual = true;

            return virtDev;
        }

        /// <summary>
        /// Returns one RGB pixel on channels 4, 5 and 6, rebuilt on each read. Together with
        /// ShutterChannel 1, IntensityChannel 2 and CTCChannel 3, these fill channels 1–6, the same
        /// count as the virtual device's footprint.
        /// </summary>
        public List<RGBPixel> RGBPixels
        {
            get
            {
                return new List<RGBPixel>()
                {
                    new RGBPixel()
                    {
                        RedChannel = 4,
                        GreenChannel = 5,
                        BlueChannel = 6
                    }
                };
            }
        }

        public Color RGBColorValue
        {
            get { return rgbDevice.RGBColorValue; }
            set { rgbDevice.RGBColorValue = value; }
        }

        /// <summary>
        /// Each read builds new DMXPersonality objects bound to this device, with Values 1–6. The
        /// last name is computed from FtLength, so FtLength 4 gives "12 Channel Pixel (8-bit)".
        /// SetDefaultSettings looks personalities up by their exact Name, so renaming an entry
        /// breaks that lookup.
        /// </summary>
        public override List<DMXPersonality> DMXPersonalities
        {
            get
            {
                return new List<DMXPersonality>()
                {
                    new DMXPersonality(this){ Name = "3 Channel RGB", Value = 1},
                    new DMXPersonality(this){ Name = "4 Channel Raw", Value = 2},
                    new DMXPersonality(this){ Name = "6 Channel CTC", Value = 3},
                    new DMXPersonality(this){ Name = "8 Channel Raw", Value = 4},
                    new DMXPersonality(this){ Name = "10 Channel CTC", Value = 5},
                    new DMXPersonality(this){ Name = $"{3 * FtLength} Channel Pixel (8-bit)", Value = 6}
                };
            }
        }

        /// <summary>
        /// Returns the shared _ledCalibrationTypes list rather than a fresh copy.
        /// </summary>
        public override List<LedCalibrationTypes> LedCalibrationTypes
        {
            get
            {
                return _ledCalibrationTypes;
            }
        }

        /// <summary>
        /// Mode 1 places the 16 LEDs in pixel-major order, red, green, blue, white within each
        /// pixel, as 16-bit values two channels apart, so offset = ((pixel - 1) * 4 + color) * 2.
        /// For example, White3 = (2 * 4 + 3) * 2 = 22, and 16 entries fill 32 channels. Mode 2 puts
        /// shutter, dimmer and CTC at channels 0–2, followed by the same 16 LEDs as 8-bit values,
        /// so White3 = 3 + 11 = 14. Mode 3 follows the three control channels with one red, green,
        /// blue and white set and a "Lin" set.
        /// </summary>
        public override List<DebugMode> DMXDebugModes => new List<DebugMode>()
        {
            new DebugMode(this){Name = "32 channel Debug",Value = 1, DebugChannels = new List<DebugModeChannel>()
            {
                new DebugModeChannel(){Name = "Red1", Channel = 0, Is16Bit = true},
                new DebugModeChannel(){Name = "Green1", Channel = 2, Is16Bit = true},
                new DebugModeChannel(){Name = "Blue1", Channel = 4, Is16Bit = true},
                new DebugModeChannel(){Name = "White1", Channel = 6, Is16Bit = true},
                new DebugModeChannel(){Name = "Red2", Channel = 8, Is16Bit = true},
                new DebugModeChannel(){Name = "Green2", Channel = 10, Is16Bit = true},
                new DebugModeChannel(){Name = "Blue2", Channel = 12, Is16Bit = true},
                new DebugModeChannel(){Name = "White2", Channel = 14, Is16Bit = true},
                new DebugModeChannel(){Name = "Red3", Channel = 16, Is16Bit = true},
                new DebugModeChannel(){Name = "Green3", Channel = 18, Is16Bit = true},
                new DebugModeChannel(){Name = "Blue3", Channel = 20, Is16Bit = true},
                new DebugModeChannel(){Name = "White3", Channel = 22, Is16Bit = true},
                new DebugModeChannel(){Name = "Red4", Channel = 24, Is16Bit = true},
                new DebugModeChannel(){Name = "Green4", Channel = 26, Is16Bit = true},
                new DebugModeChannel(){Name = "Blue4", Channel = 28, Is16Bit = true},
                new DebugModeChannel(){Name = "White4", Channel = 30, Is16Bit = true},
            }},
            new DebugMode(this){Name = "19 channel Debug",Value = 2, DebugChannels = new List<DebugModeChannel>()
            {
                new DebugModeChannel(){Name = "Shutter", Channel = 0, Is16Bit = false},
                new DebugModeChannel(){Name = "Dimmer", Channel = 1, Is16Bit = false},
                new DebugModeChannel(){Name = "CTC", Channel = 2, Is16Bit = false},
                new DebugModeChannel(){Name = "Red1", Channel = 3, Is16Bit = false},
                new DebugModeChannel(){Name = "Green1", Channel = 4, Is16Bit = false},
                new DebugModeChannel(){Name = "Blue1", Channel = 5, Is16Bit = false},
                new DebugModeChannel(){Name = "White1", Channel = 6, Is16Bit = false},
                new DebugModeChannel(){Name = "Red2", Channel = 7, Is16Bit = false},
                new DebugModeChannel(){Name = "Green2", Channel = 8, Is16Bit = false},
                new DebugModeChannel(){Name = "Blue2", Channel = 9, Is16Bit = false},
                new DebugModeChannel(){Name = "White2", Channel = 10, Is16Bit = false},
                new DebugModeChannel(){Name = "Red3", Channel = 11, Is16Bit = false},
                new DebugModeChannel(){Name = "Green3", Channel = 12, Is16Bit = false},
                new DebugModeChannel(){Name = "Blue3", Channel = 13, Is16Bit = false},
                new DebugModeChannel(){Name = "White3", Channel = 14, Is16Bit = false},
                new DebugModeChannel(){Name = "Red4", Channel = 15, Is16Bit = false},
                new DebugModeChannel(){Name = "Green4", Channel = 16, Is16Bit = false},
                new DebugModeChannel(){Name = "Blue4", Channel = 17, Is16Bit = false},
                new DebugModeChannel(){Name = "White4", Channel = 18, Is16Bit = false}
            }},
            new DebugMode(this){Name = "10 channel Debug_linearization",Value = 3, DebugChannels = new List<DebugModeChannel>()
            {
                new DebugModeChannel(){Name = "Shutter", Channel = 0, Is16Bit = false},
                new DebugModeChannel(){Name = "Dimmer", Channel = 1, Is16Bit = false},
                new DebugModeChannel(){Name = "CTC", Channel = 2, Is16Bit = false},
                new DebugModeChannel(){Name = "Red", Channel = 3, Is16Bit = false},
                new DebugModeChannel(){Name = "Green", Channel = 4, Is16Bit = false},
                new DebugModeChannel(){Name = "Blue", Channel = 5, Is16Bit = false},
                new DebugModeChannel(){Name = "White", Channel = 6, Is16Bit = false},
                new DebugModeChannel(){Name = "RedLin", Channel = 7, Is16Bit = false},
                new DebugModeChannel(){Name = "GreenLin", Channel = 8, Is16Bit = false},
                new DebugModeChannel(){Name = "BlueLin", Channel = 9, Is16Bit = false},
                new DebugModeChannel(){Name = "WhiteLin", Channel = 10, Is16Bit = false}
            }}
        };

        /// <summary>
        /// These channel numbers, and CTCChannel 3, line up with the layout described at RGBPixels.
        /// </summary>
        public override ushort IntensityChannel => 2;

        public override ushort ShutterChannel => 1;

        /// <summary>
        /// Lists 32 entries: Dataset 0 holds the "_100" names and Dataset 1 the "_50" names. Pixel
        /// runs 0–3 and Color 0–3 in red, green, blue, white order. Each name reads
        /// px{Pixel+1}_{color}_{level}, so "px3_White_50" is Dataset 1, Pixel 2, Color 3. A new
        /// list and new entry objects are built on every read.
        /// </summary>
        public override List<ColorCalibrationPixel> ColorCalibrationPixels => new List<ColorCalibrationPixel>()
        {
            //100
            new ColorCalibrationPixel() { Name = "px1_Red_100", Dataset = 0, Pixel = 0, Color=0 },
            new ColorCalibrationPixel() { Name = "px1_Green_100", Dataset = 0, Pixel = 0, Color=1 },
            new ColorCalibrationPixel() { Name = "px1_Blue_100", Dataset = 0, Pixel = 0, Color=2 },
            new ColorCalibrationPixel() { Name = "px1_White_100", Dataset = 0, Pixel = 0, Color=3 },

            new ColorCalibrationPixel() { Name = "px2_Red_100", Dataset = 0, Pixel = 1, Color=0 },
            new ColorCalibrationPixel() { Name = "px2_Green_100", Dataset = 0, Pixel = 1, Color=1 },
            new ColorCalibrationPixel() { Name = "px2_Blue_100", Dataset = 0, Pixel = 1, Color=2 },
            new ColorCalibrationPixel() { Name = "px2_White_100", Dataset = 0, Pixel = 1, Color=3 },

            new ColorCalibrationPixel() { Name = "px3_Red_100", Dataset = 0, Pixel = 2, Color=0 },
            new ColorCalibrationPixel() { Name = "px3_Green_100", Dataset = 0, Pixel = 2, Color=1 },
            new ColorCalibrationPixel() { Name = "px3_Blue_100", Dataset = 0, Pixel = 2, Color=2 },
            new ColorCalibrationPixel() { Name = "px3_White_100", Dataset = 0, Pixel = 2, Color=3 },

            new ColorCalibrationPixel() { Name = "px4_Red_100", Dataset = 0, Pixel = 3, Color=0 },
            new ColorCalibrationPixel() { Name = "px4_Green_100", Dataset = 0, Pixel = 3, Color=1 },
            new ColorCalibrationPixel() { Name = "px4_Blue_100", Dataset = 0, Pixel = 3, Color=2 },
            new ColorCalibrationPixel() { Name = "px4_White_100", Dataset = 0, Pixel = 3, Color=3 },

            //50
            new ColorCalibrationPixel() { Name = "px1_Red_50", Dataset = 1, Pixel = 0, Color=0 },
            new ColorCalibrationPixel() { Name = "px1_Green_50", Dataset = 1, Pixel = 0, Color=1 },
            new ColorCalibrationPixel() { Name = "px1_Blue_50", Dataset = 1, Pixel = 0, Color=2 },
            new ColorCalibrationPixel() { Name = "px1_White_50", Dataset = 1, Pixel = 0, Color=3 },

            new ColorCalibrationPixel() { Name = "px2_Red_50", Dataset = 1, Pixel = 1, Color=0 },
            new ColorCalibrationPixel() { Name = "px2_Green_50", Dataset = 1, Pixel = 1, Color=1 },
            new ColorCalibrationPixel() { Name = "px2_Blue_50", Dataset = 1, Pixel = 1, Color=2 },
            new ColorCalibrationPixel() { Name = "px2_White_50", Dataset = 1, Pixel = 1, Color=3 },

            new ColorCalibrationPixel() { Name = "px3_Red_50", Dataset = 1, Pixel = 2, Color=0 },
            new ColorCalibrationPixel() { Name = "px3_Green_50", Dataset = 1, Pixel = 2, Color=1 },
            new ColorCalibrationPixel() { Name = "px3_Blue_50", Dataset = 1, Pixel = 2, Color=2 },
            new ColorCalibrationPixel() { Name = "px3_White_50", Dataset = 1, Pixel = 2, Color=3 },

            new ColorCalibrationPixel() { Name = "px4_Red_50", Dataset = 1, Pixel = 3, Color=0 },
            new ColorCalibrationPixel() { Name = "px4_Green_50", Dataset = 1, Pixel = 3, Color=1 },
            new ColorCalibrationPixel() { Name = "px4_Blue_50", Dataset = 1, Pixel = 3, Color=2 },
            new ColorCalibrationPixel() { Name = "px4_White_50", Dataset = 1, Pixel = 3, Color=3 }

        };

        /// <summary>
        /// Set the same Color for all Pixels
        /// </summary>
        /// <param name="color"></param>
        public void SetColorAllPixel(Color color)
        {
            // Passes -1 as the pixel index, which is what this method uses to address all pixels
            // at once.
            rgbDevice.SetColor(color, -1);
        }

        /// <summary>
        /// Set Color for a specific Pixel
        /// </summary>
        /// <param name="color"></param>
        /// <param name="pixel"></param>
        public void SetColorForPixel(Color color, int pixel)
        {
            // Forwards the pixel index unchanged. Its valid range is decided by the RGB helper.
            rgbDevice.SetColor(color, pixel);
        }

        public Color GetColorForPixel(int pixel)
        {
            return rgbDevice.GetColorForPixel(pixel);
        }


        #region CTC

        /// <summary>
        /// The CTC value is sent on channel 3, between the shutter/intensity channels and the RGB
        /// channels.
        /// </summary>
        public override ushort CTCChannel => 3;

        /// <summary>
        /// Each function carries a (low, high) byte pair. Raw spans 1–4, each Kelvin preset is a
        /// single value (39, 182, 243, 103) and Default is 0. The list is in declaration order, not
        /// sorted by value. All preset values fall inside CTCRange, which starts at 5, right after
        /// Raw's upper bound of 4.
        /// </summary>
        public override List<CTCFunction> CTCFunctions
        {
            get
            {
                List<CTCFunction> functions = new List<CTCFunction>();
                functions.Add(new CTCFunction() { Name = "Raw", Range = new ValueTuple<byte,byte>(1,4) });
                functions.Add(new CTCFunction() { Name = "2700K", Range = new ValueTuple<byte, byte>(39, 39) });
                functions.Add(new CTCFunction() { Name = "5600K", Range = new ValueTuple<byte, byte>(182, 182) });
                functions.Add(new CTCFunction() { Name = "8500K", Range = new ValueTuple<byte, byte>(243, 243) });
                functions.Add(new CTCFunction() { Name = "4000K", Range = new ValueTuple<byte, byte>(103, 103)});
                functions.Add(new CTCFunction() { Name = "Default", Range = new ValueTuple<byte, byte>(0x00, 0x00) });
                return functions;            
            }
        }

        /// <summary>
        /// Gives the byte span 5–255 for the CTC channel. This leaves 0 for Default and 1–4 for Raw
        /// below it.
        /// </summary>
        public override ValueTuple<byte, byte> CTCRange
        {
            get
            {
                return new ValueTuple<byte,byte>(5, 255);
            }
        }

        #endregion
        #region BaseWhite

        /// <summary>
        /// Offers two base white modes whose CTCValue is a Kelvin figure matching the name. New
        /// objects are created on every read.
        /// </summary>
        public List<BaseWhiteMode> BaseWhiteModes { 
            get {
                return new List<BaseWhiteMode>()
                {
                    new BaseWhiteMode()
                    {
                        Name = "ELVABEX 5600K",
                        CTCValue = 5600
                    },
                    new BaseWhiteMode()
                    {
                        Name = "ELVABEX 4000K",
                        CTCValue = 4000
                    }

                };
                
            } 
        }

        /// <summary>
        /// The current mode is stored in the base white helper, not in this class.
        /// </summary>
        public BaseWhiteMode CurrentBaseWhiteMode {
            get { return baseWhite.CurrentBaseWhiteMode; }
            set { baseWhite.CurrentBaseWhiteMode = value; }
        }
        

        #endregion

        #region Overrides
        /// <summary>
        /// First() throws InvalidOperationException if no personality has exactly this name.
        /// UpdateDmxInfo runs only after the activation call returns, so it sees the newly selected
        /// personality.
        /// </summary>
        public override void SetDefaultSettings()
        {
            DMXPersonalities.Where(o => o.Name.Equals("6 Channel CTC")).First().ActivatePersonality();

            UpdateDmxInfo();
        }

        public override void StartBurnIn()
        {
        }

        public override void StopBurnIn()
        {
        }
        #endregion

        #region CC

        /// <summary>
        /// All three calibration members forward to the shared ColorCalibration helper. Setting a
        /// dataset and storing calibration are separate calls, so a caller that needs both must
        /// make both.
        /// </summary>
        public ColorCalibrationDataSet GetColorCalibrationForPixel(ColorCalibrationPixel pix)
        {
            return colorCalibration.GetColorCalibrationForPixel(pix);
        }

        public void SetColorCalibration(ColorCalibrationDataSet dataset)
        {
            colorCalibration.SetColorCalibration(dataset);
        }

        public void StoreColorCalibration()
        {
            colorCalibration.StoreColorCalibration();
        }

        #endregion


        #region QC
        /// <summary>
        /// Quick color reads and both write variants go to the same QuickColor helper that also
        /// backs SavedQuickColorValues.
        /// </summary>
        public List<byte> GetQuickColor()
        {
            return quickColor.GetQuickColor();
        }

        public void SetQuickColor(List<byte> values)
        {
            quickColor.SetQuickColor(values);
        }

        public void SetAndUpdateQuickColorValues(List<byte> values)
        {
            quickColor.SetAndUpdateQuickColorValues(values);
        }

        /// <summary>
        /// The explicit values 0 and 1 are the integers a caller gets when casting this enum, so
        /// renumbering them changes those results.
        /// </summary>
        public enum DiscardQuickColors
        {
            NOT_DISCARD = 0,
            DISCARD = 1
        }
        /// <summary>
        /// The values follow a bit pattern: bit 0 set means active and bit 1 set means no save. For
        /// example, 3 = 0b11 is NOSAVE_AND_SET_ACTIVE and 0 = 0b00 is SAVE_AND_SET_INACTIVE.
        /// </summary>
        public enum SaveStateQuickColors
        {
            SAVE_AND_SET_INACTIVE = 0,
            SAVE_AND_SET_ACTIVE = 1,
            NOSAVE_AND_SET_INACTIVE = 2,
            NOSAVE_AND_SET_ACTIVE = 3
        }
    #endregion

}
}

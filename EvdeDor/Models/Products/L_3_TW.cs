/*
 * Describes one fixture model to the rest of the program. It supplies the DMX personalities, debug
 * channel layouts, LED and color calibration tables, CTC presets and single-color pixels that the
 * L_3_Base overrides expect. It answers the IColorCalibration, ISingleColorDevice and IQuickColor
 * interfaces by forwarding each call to a helper built around this instance. Most tables are
 * rebuilt on every property read; only the LED calibration list is one shared instance.
 * Personality switching works by looking up exact names in a freshly built personality list.
 */
using RDMLib.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;

namespace EvdeDor.Models.Products
{
    /// <summary>
    /// Combines the L_3_Base behaviour with three interface implementations whose work is done by
    /// the helper objects in the fields below; the class itself holds only tables and forwarding
    /// members.
    /// </summary>
    public class L_3_TW : L_3_Base, IColorCalibration, ISingleColorDevice, IQuickColor
    {
        /// <summary>
        /// Helpers created in the constructor body with this instance. They are null until that
        /// body runs, and every interface member further down forwards to one of them.
        /// </summary>
        private ColorCalibration colorCalibration;
        private SingleColorDevice singleColorDevice;
        private QuickColor quickColor;
        /// <summary>
        /// Built once per instance by a field initializer, which in C# runs before the base
        /// constructor. LedCalibrationTypes returns this same list, so changes a caller makes to it
        /// are seen by every later reader. It holds one calibration type tied to the LED_MIN_VALUES
        /// RDM parameter, with 16 pixels: Ids 0-3 and 4-7 carry the 2700k and 4000k labels ending
        /// 11-14, and Ids 8-11 and 12-15 carry the same labels ending 21-24.
        /// </summary>
        private List<LedCalibrationTypes> _ledCalibrationTypes = new List<LedCalibrationTypes>()
        {
            new LedCalibrationTypes()
            {
                Type = RDMParameters.PID.LED_MIN_VALUES,
                Name = "Minimum Values 4ft",
                Pixels = new List<LedCalibrationPixel>()
                {
                    new LedCalibrationPixel()
                    {
                        // Id order groups by color temperature first, while the debug layouts
                        // below list the same labels interleaved, so an Id here is not a debug
                        // channel position.
                        Id = 0,
                        Name = "2700kWhite11"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 1,
                        Name = "2700kWhite12"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 2,
                        Name = "2700kWhite13"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 3,
                        Name = "2700kWhite14"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 4,
                        Name = "4000kWhite11"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 5,
                        Name = "4000kWhite12"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 6,
                        Name = "4000kWhite13"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 7,
                        Name = "4000kWhite14"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 8,
                        Name = "2700kWhite21"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 9,
                        Name = "2700kWhite22"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 10,
                        Name = "2700kWhite23"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 11,
                        Name = "2700kWhite24"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 12,
                        Name = "4000kWhite21"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 13,
                        Name = "4000kWhite22"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 14,
                        Name = "4000kWhite23"
                    },
                    new LedCalibrationPixel()
                    {
                        Id = 15,
                        Name = "4000kWhite24"
                    }
                }
            }
        };
        /// <summary>
        /// The three helpers are created only after base(dev) has run, so they receive an instance
        /// whose base part is already set up.
        /// </summary>
        public L_3_TW(RDMLib.Models.Device dev)
            : base(dev)
        {
            colorCalibration = new ColorCalibration(this);
            singleColorDevice = new SingleColorDevice(this);
            quickColor = new QuickColor(this);
        }

        /// <summary>
        /// Returns a new list on every read, so each lookup in the methods below gets fresh
        /// DMXPersonality objects built with this device. The last two names are computed from
        /// FtLength in the base class. With FtLength 4 they read "5 Channel Pixel (8-bit)" and "9
        /// Channel Pixel (16-bit)": one extra channel plus one or two per unit of FtLength.
        /// </summary>
        public override List<DMXPersonality> DMXPersonalities
        {
            get
            {
                return new List<DMXPersonality>()
                {
                    new DMXPersonality(this)
                    {
                        // SetDefaultSettings, StartBurnIn and StopBurnIn find personalities by
                        // exact name with First(). Renaming "2 Channel CTC" or "2 Channel Raw"
                        // makes those methods throw InvalidOperationException.
                        Name = "2 Channel CTC",
                        Value = 1
                    },
                    new DMXPersonality(this)
                    {
                        Name = "2 Channel Raw",
                        Value = 2
                    },
                    new DMXPersonality(this)
                    {
                        Name = "3 Channel CTC",
                        Value = 3
                    },
                    new DMXPersonality(this)
                    {
                        Name = $"{1+FtLength} Channel Pixel (8-bit)",
                        Value = 4
                    },
                    new DMXPersonality(this)
                    {
                        Name = $"{1+2*FtLength} Channel Pixel (16-bit)",
                        Value = 5
                    }
                };
            }
        }

        /// <summary>
        /// Creates an instance with no physical fixture behind it. The RDMLib device carries only a
        /// description and a DMX footprint of 2, the channel count of the two "2 Channel"
        /// personalities. IsVirtual is set after construction, so the constructor and helper setup
        /// run as they would for a real device.
        /// </summary>
        public static L_3_TW GetVirtualDevice()
        {
            var dev = new RDMLib.Models.Device()
            {
                DeviceDescription = "Virtual i-1 L TW",
                DeviceInfo = new RDMLib.Models.DeviceInfo()
                {
                    DMXFootprint = 2
                }
            };
            var inst = new L_3_TW(dev);
            inst.IsVirtual = true;
            return inst;
        }

        /// <summary>
        /// Two layouts of the same 16 LED outputs, rebuilt on each read. In the 32-channel mode
        /// each output is 16-bit and takes two channels, so offsets step by 2 from 0 to 30 (16 x 2
        /// = 32). In the 19-channel mode Shutter, Dimmer and CTC take channels 0-2, and the 16
        /// outputs follow as single channels 3-18 (3 + 16 = 19). Both modes list outputs in the
        /// same order, alternating 2700k and 4000k and the 1x and 2x label groups.
        /// </summary>
        public override List<DebugMode> DMXDebugModes
        {
            get
            {
                return new List<DebugMode>()
                {
                    new DebugMode(this)
                    {
                        Name = "32 channel Debug",
                        Value = 1,
                        DebugChannels = new List<DebugModeChannel>()
                        {
                            new DebugModeChannel() { Name = "2700kWhite11",  Channel = 0,  Is16Bit = true},
                            new DebugModeChannel() { Name = "4000kWhite11",  Channel = 2,  Is16Bit = true},
                            new DebugModeChannel() { Name = "2700kWhite21",  Channel = 4,  Is16Bit = true},
                            new DebugModeChannel() { Name = "4000kWhite21",  Channel = 6,  Is16Bit = true},
                            new DebugModeChannel() { Name = "2700kWhite12",  Channel = 8,  Is16Bit = true},
                            new DebugModeChannel() { Name = "4000kWhite12",  Channel = 10,  Is16Bit = true},
                            new DebugModeChannel() { Name = "2700kWhite22",  Channel = 12,  Is16Bit = true},
                            new DebugModeChannel() { Name = "4000kWhite22",  Channel = 14,  Is16Bit = true},
                            new DebugModeChannel() { Name = "2700kWhite13",  Channel = 16,  Is16Bit = true},
                            new DebugModeChannel() { Name = "4000kWhite13",  Channel = 18,  Is16Bit = true},
                            new DebugModeChannel() { Name = "2700kWhite23",  Channel = 20,  Is16Bit = true},
                            new DebugModeChannel() { Name = "4000kWhite23",  Channel = 22,  Is16Bit = true},
                            new DebugModeChannel() { Name = "2700kWhite14",  Channel = 24,  Is16Bit = true},
                            new DebugModeChannel() { Name = "4000kWhite14",  Channel = 26,  Is16Bit = true},
                            new DebugModeChannel() { Name = "2700kWhite24",  Channel = 28,  Is16Bit = true},
                            new DebugModeChannel() { Name = "4000kWhite24",  Channel = 30,  Is16Bit = true},
                        }
                    },
                    new DebugMode(this)
                    {
                        Name = "19 channel Debug",
                        Value = 2,
                        DebugChannels = new List<DebugModeChannel>()
                        {
                            new DebugModeChannel() { Name = "Shutter", Channel = 0},
                            new DebugModeChannel() { Name = "Dimmer", Channel = 1},
                            new DebugModeChannel() { Name = "CTC", Channel = 2},
                            new DebugModeChannel() { Name = "2700kWhite11",  Channel = 3},
                            new DebugModeChannel() { Name = "4000kWhite11",  Channel = 4},
                            new DebugModeChannel() { Name = "2700kWhite21",  Channel = 5},
                            new DebugModeChannel() { Name = "4000kWhite21",  Channel = 6},
                            new DebugModeChannel() { Name = "2700kWhite12",  Channel = 7},
                            new DebugModeChannel() { Name = "4000kWhite12",  Channel = 8},
                            new DebugModeChannel() { Name = "2700kWhite22",  Channel = 9},
                            new DebugModeChannel() { Name = "4000kWhite22",  Channel = 10},
                            new DebugModeChannel() { Name = "2700kWhite13",  Channel = 11},
                            new DebugModeChannel() { Name = "4000kWhite13",  Channel = 12},
                            new DebugModeChannel() { Name = "2700kWhite23",  Channel = 13},
                            new DebugModeChannel() { Name = "4000kWhite23",  Channel = 14},
                            new DebugModeChannel() { Name = "2700kWhite14",  Channel = 15},
                            new DebugModeChannel() { Name = "4000kWhite14",  Channel = 16},
                            new DebugModeChannel() { Name = "2700kWhite24",  Channel = 17},
                            new DebugModeChannel() { Name = "4000kWhite24",  Channel = 18},
                        }
                    }
                };
            }
        }
        #region Color Calibration
        /// <summary>
        /// Unlike the other tables here, this returns the shared field rather than a new list.
        /// </summary>
        public override List<LedCalibrationTypes> LedCalibrationTypes
        {
            get
            {
                return _ledCalibrationTypes;
            }
        }
        /// <summary>
        /// IntensityChannel 1 and CTCChannel 2 match the Dimmer and CTC positions in the 19 channel
        /// debug layout, where Shutter sits at 0.
        /// </summary>
        public override ushort IntensityChannel
        {
            get
            {
                return 1;
            }
        }
        /// <summary>
        /// Returns 32 entries, rebuilt on each read and ordered by Dataset, then Pixel, then Color.
        /// The list index is therefore Dataset*16 + Pixel*4 + Color. For example, Dataset 1, Pixel
        /// 2, Color 3 gives 16 + 8 + 3 = 27, the "px3_4000k_50" entry. Dataset 0 entries carry the
        /// _100 suffix and Dataset 1 entries the _50 suffix.
        /// </summary>
        public override List<ColorCalibrationPixel> ColorCalibrationPixels
        {
            get
            {
                return new List<ColorCalibrationPixel>()
                {
                    new ColorCalibrationPixel() {Name = "px1_2700k_100", Dataset = 0, Pixel = 0, Color = 0 },
                    new ColorCalibrationPixel() {Name = "px1_4000k_100", Dataset = 0, Pixel = 0, Color = 1 },
                    new ColorCalibrationPixel() {Name = "px1_2700k_100", Dataset = 0, Pixel = 0, Color = 2 },
                    new ColorCalibrationPixel() {Name = "px1_4000k_100", Dataset = 0, Pixel = 0, Color = 3 },
                    new ColorCalibrationPixel() {Name = "px2_2700k_100", Dataset = 0, Pixel = 1, Color = 0 },
                    new ColorCalibrationPixel() {Name = "px2_4000k_100", Dataset = 0, Pixel = 1, Color = 1 },
                    new ColorCalibrationPixel() {Name = "px2_2700k_100", Dataset = 0, Pixel = 1, Color = 2 },
                    new ColorCalibrationPixel() {Name = "px2_4000k_100", Dataset = 0, Pixel = 1, Color = 3 },
                    new ColorCalibrationPixel() {Name = "px3_2700k_100", Dataset = 0, Pixel = 2, Color = 0 },
                    new ColorCalibrationPixel() {Name = "px3_4000k_100", Dataset = 0, Pixel = 2, Color = 1 },
                    new ColorCalibrationPixel() {Name = "px3_2700k_100", Dataset = 0, Pixel = 2, Color = 2 },
                    new ColorCalibrationPixel() {Name = "px3_4000k_100", Dataset = 0, Pixel = 2, Color = 3 },
                    new ColorCalibrationPixel() {Name = "px4_2700k_100", Dataset = 0, Pixel = 3, Color = 0 },
                    new ColorCalibrationPixel() {Name = "px4_4000k_100", Dataset = 0, Pixel = 3, Color = 1 },
                    new ColorCalibrationPixel() {Name = "px4_2700k_100", Dataset = 0, Pixel = 3, Color = 2 },
                    new ColorCalibrationPixel() {Name = "px4_4000k_100", Dataset = 0, Pixel = 3, Color = 3 },
                    new ColorCalibrationPixel() {Name = "px1_2700k_50", Dataset = 1, Pixel = 0, Color = 0 },
                    new ColorCalibrationPixel() {Name = "px1_4000k_50", Dataset = 1, Pixel = 0, Color = 1 },
                    new ColorCalibrationPixel() {Name = "px1_2700k_50", Dataset = 1, Pixel = 0, Color = 2 },
                    new ColorCalibrationPixel() {Name = "px1_4000k_50", Dataset = 1, Pixel = 0, Color = 3 },
                    new ColorCalibrationPixel() {Name = "px2_2700k_50", Dataset = 1, Pixel = 1, Color = 0 },
                    new ColorCalibrationPixel() {Name = "px2_4000k_50", Dataset = 1, Pixel = 1, Color = 1 },
                    new ColorCalibrationPixel() {Name = "px2_2700k_50", Dataset = 1, Pixel = 1, Color = 2 },
                    new ColorCalibrationPixel() {Name = "px2_4000k_50", Dataset = 1, Pixel = 1, Color = 3 },
                    new ColorCalibrationPixel() {Name = "px3_2700k_50", Dataset = 1, Pixel = 2, Color = 0 },
                    new ColorCalibrationPixel() {Name = "px3_4000k_50", Dataset = 1, Pixel = 2, Color = 1 },
                    new ColorCalibrationPixel() {Name = "px3_2700k_50", Dataset = 1, Pixel = 2, Color = 2 },
                    new ColorCalibrationPixel() {Name = "px3_4000k_50", Dataset = 1, Pixel = 2, Color = 3 },
                    new ColorCalibrationPixel() {Name = "px4_2700k_50", Dataset = 1, Pixel = 3, Color = 0 },
                    new ColorCalibrationPixel() {Name = "px4_4000k_50", Dataset = 1, Pixel = 3, Color = 1 },
                    new ColorCalibrationPixel() {Name = "px4_2700k_50", Dataset = 1, Pixel = 3, Color = 2 },
                    new ColorCalibrationPixel() {Name = "px4_4000k_50", Dataset = 1, Pixel = 3, Color = 3 },
                };
            }
        }
        #endregion

        #region CTC
        public override ushort CTCChannel
        {
            get
            {
                return 2;
            }
        }
        /// <summary>
        /// Each preset is a single DMX value, with the range's min equal to its max. The presets
        /// sit within the 0-255 CTCRange below, with 4000K at 255, 3400K at 138 and 2700K at 0.
        /// </summary>
        public override List<CTCFunction> CTCFunctions
        {
            get
            {
                return new List<CTCFunction>()
                {
                    new CTCFunction() {Name = "4000K", Range = (255, 255)},
                    new CTCFunction() {Name = "3400K", Range = (138, 138)},
                    new CTCFunction() {Name = "2700K", Range = (0, 0)}
                };
            }
        }

        public override (byte min, byte max) CTCRange => (0, 255);
        #endregion

        /// <summary>
        /// Selects the 2 Channel CTC personality; UpdateDmxInfo runs only after the activation call
        /// has returned.
        /// </summary>
        public override void SetDefaultSettings()
        {
            DMXPersonalities.Where(o => o.Name.Equals("2 Channel CTC")).First().ActivatePersonality();
            UpdateDmxInfo();
        }
        public override void StartBurnIn()
        {
            // The same activation is issued twice back to back. Unlike SetDefaultSettings, neither
            // StartBurnIn nor StopBurnIn calls UpdateDmxInfo afterwards.
            DMXPersonalities.Where(o => o.Name.Equals("2 Channel Raw")).First().ActivatePersonality();//tool does not check result
            DMXPersonalities.Where(o => o.Name.Equals("2 Channel Raw")).First().ActivatePersonality();//tool does not check result
        }
        public override void StopBurnIn()
        {
            // Returns to 2 Channel CTC, the same personality SetDefaultSettings chooses, again
            // issuing the activation twice.
            DMXPersonalities.Where(o => o.Name.Equals("2 Channel CTC")).First().ActivatePersonality();//tool does not check result
            DMXPersonalities.Where(o => o.Name.Equals("2 Channel CTC")).First().ActivatePersonality();//tool does not check result
        }

        /// <summary>
        /// The interface members from here on hold no logic of their own. Each passes its arguments
        /// unchanged to colorCalibration, singleColorDevice or quickColor and returns that helper's
        /// result.
        /// </summary>
        public ColorCalibrationDataSet GetColorCalibrationForPixel(ColorCalibrationPixel pix) => colorCalibration.GetColorCalibrationForPixel(pix);

        public void SetColorCalibration(ColorCalibrationDataSet dataset) => colorCalibration.SetColorCalibration(dataset);

        public void StoreColorCalibration() => colorCalibration.StoreColorCalibration();

        /// <summary>
        /// Passes -1 in place of a pixel index to the same SetValue call that SetValueForPixel
        /// makes with the caller's index.
        /// </summary>
        public void SetValueAllPixel(byte ChannelValue) => singleColorDevice.SetValue(ChannelValue, -1);

        public void SetValueForPixel(byte ChannelValue, int pixel) => singleColorDevice.SetValue(ChannelValue, pixel);

        public byte GetValueForPixel(int pixel) => singleColorDevice.GetValueForPixel(pixel);

        public List<byte> GetQuickColor() => quickColor.GetQuickColor();

        public void SetQuickColor(List<byte> values) => quickColor.SetQuickColor(values);

        public void SetAndUpdateQuickColorValues(List<byte> values) => quickColor.SetAndUpdateQuickColorValues(values);

        #region Single Color
        public override bool IsShutter => false;
        /// <summary>
        /// Four pixels on single-color channels 1-4, rebuilt on each read. The pixel indexes given
        /// to SetValueForPixel and GetValueForPixel are interpreted by singleColorDevice, not here.
        /// </summary>
        public List<SingleColorPixel> SingleColorPixels => new List<SingleColorPixel>()
        {
            new SingleColorPixel() {SingleColorChannel = 1 },
            new SingleColorPixel() {SingleColorChannel = 2 },
            new SingleColorPixel() {SingleColorChannel = 3 },
            new SingleColorPixel() {SingleColorChannel = 4 }
        };
        /// <summary>
        /// Both accessors go straight to singleColorDevice, so the value is stored in the helper
        /// rather than in this class.
        /// </summary>
        public byte SingleColorValue { get => singleColorDevice.SingleColorValue; set => singleColorDevice.SingleColorValue = value; }
        #endregion

        #region QuickColor
        /// <summary>
        /// A constant 2 for this model; the color values themselves are read and written through
        /// the quickColor helper.
        /// </summary>
        public int QuickColorSupportedColors => 2;

        /// <summary>
        /// Loads the values from the fixture on first read; if the read fails, null is returned.
        /// </summary>
        public List<byte> SavedQuickColorValues => quickColor.SavedQuickColorValues;
        #endregion
    }
}

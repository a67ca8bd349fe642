/*
 * Adapts a generic RDM device into a six-pixel RGBW fixture model. The constructor wraps the
 * device and builds one helper object per capability, each given this instance, and nearly every
 * public member simply forwards to its helper. Fixed fixture data is returned as a new list on
 * each access: the DMX channel layout, shutter ranges, fan modes, personalities, debug channels
 * and calibration slots. Firmware-dependent features are decided later: SetDefaultSettings parses
 * the firmware, records whether it is 3.0 or higher, and only then creates the SMPS and fan
 * calibration helpers that SupportSMPS and SupportFanCalibration report on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RDMLib.Models;
using RDMLib.Packages;
using RDMLib.Packages.Get;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;

namespace EvdeDor.Models.Products
{
    /// <summary>
    /// Each interface is met by delegating to a private helper field, so state such as the fan mode
    /// or the error list lives in the helper and not in this class.
    /// </summary>
    public class P_6_RGBW : Device, IQuickColor, IFanMode, ISerialNumber, IDimmer, IShutter, IDMXPersonality, IRGBDevice, IDefaultSettings, IWhiteChannel, ICTC, ISimpleErrors, ICrmxLogOut, IDebugMode, IColorCalibration, IFlipDisplay, IOperationMode, ISMPSCalibration, IFanCalibration
    {
        private QuickColor quickColor;
        private FanMode fanMode;
        private Serial serial;
        private Dimmer dimmer;
        private Shutter shutter;
        private DMXPersonality dmxPersonality;
        private RGBDevice rgbDevice;
        private WhiteChannel whiteChannel;
        private CTC ctc;
        private SimpleErrors simpleErrors;
        private CrmxLogOut crmxLogOut;
        private DebugMode debugMode;
        private ColorCalibration colorCalibration;
        private FlipDisplay FlipDisplay;
        /// <summary>
        /// The field name avoids clashing with the public OperationMode byte property, which reads
        /// and writes through this instance.
        /// </summary>
        private OperationMode operationModeInstance;
        /// <summary>
        /// Stays null until CheckIfNewP6 finds firmware 3.0 or higher; the constructor does not
        /// create it.
        /// </summary>
        private SMPSCalibration smpsCalibration;
        private FanCalibration fanCalibration;

        /// <summary>
        /// Unwraps the wrapped RDM device so both constructors end in the same set-up path.
        /// </summary>
        public P_6_RGBW(Device dev) : this(dev.RDMDevice) { }

        /// <summary>
        /// Builds all capability helpers up front except the SMPS and fan calibration helpers,
        /// which depend on the firmware version and are created later by InitNewP6Features.
        /// </summary>
        public P_6_RGBW(RDMLib.Models.Device dev) : base(dev)
        {

            quickColor = new QuickColor(this);
            fanMode = new FanMode(this);
            serial = new Serial(this);
            shutter = new Shutter(this);
            dmxPersonality = new DMXPersonality(this);
            rgbDevice = new RGBDevice(this);
            dimmer = new Dimmer(this);
            whiteChannel = new WhiteChannel(this);
            ctc = new CTC(this);
            simpleErrors = new SimpleErrors(this);
            crmxLogOut = new CrmxLogOut(this);
            debugMode = new DebugMode(this);
            colorCalibration = new ColorCalibration(this);
            FlipDisplay = new FlipDisplay(this);
            operationModeInstance = new OperationMode(this);
        }

        /// <summary>
        /// Returns this instance, so helpers and interface consumers that ask for the device get
        /// the fixture itself.
        /// </summary>
        public Device Device => this;

        public int QuickColorSupportedColors => 4;
        /// <summary>
        /// The channel numbers here and below describe one layout: shutter 1, intensity 2, CTC 3,
        /// then six RGBW groups filling channels 4 to 27, which matches the 27-channel footprint.
        /// </summary>
        public ushort IntensityChannel => 2;
        public ushort ShutterChannel => 1;

        /// <summary>
        /// A new list with new DMXPersonality objects is built on every read, so callers should
        /// match entries by Name or Value rather than by reference.
        /// </summary>
        public List<DMXPersonality> DMXPersonalities => new List<DMXPersonality>
        {
            new DMXPersonality(this){Name = "6 Channel CTC", Value = 0x0000},
            new DMXPersonality(this){Name = "6 Channel Raw", Value = 0x0002},
            new DMXPersonality(this){Name = "27 Channel Raw", Value = 0x0008}
        };

        /// <summary>
        /// Entries abut without gaps and together cover every byte value from 0 to 255; "Open"
        /// appears twice, for 8–15 and for 245–255, so a lookup by Name alone finds only the first.
        /// </summary>
        public List<ChannelInterval> ShutterOptions => new List<ChannelInterval>()
        {
            new ChannelInterval(){Name="Blackout",Range=new byte[]{0,7}},
            new ChannelInterval(){Name="Open",Range=new byte[]{8,15}},
            new ChannelInterval(){Name="Strobe",Range=new byte[]{16,151}},
            new ChannelInterval(){Name="Pulse Open",Range=new byte[]{152,175}},
            new ChannelInterval(){Name="Pulse Close",Range=new byte[]{176,199}},
            new ChannelInterval(){Name="Random Strobe",Range=new byte[]{200,244}},
            new ChannelInterval(){Name="Open",Range=new byte[]{245,255}}
        };
        /// <summary>
        /// Value 0x02 is not listed, so the allowed codes are 0x00, 0x01 and 0x03; StartBurnIn and
        /// StopBurnIn look entries up here by Name.
        /// </summary>
        public List<FanModeElement> FanModes => new List<FanModeElement>()
        {
            new FanModeElement(){Name = "Auto", Value = 0x00},
            new FanModeElement(){Name = "Silent", Value = 0x01},
            new FanModeElement(){Name = "Max Power", Value = 0x03}
        };
        /// <summary>
        /// Reads and writes go straight to the fan mode helper, which also raises FanModeUpdated.
        /// </summary>
        public FanModeElement FanModeValue { get => fanMode.FanModeValue; set => fanMode.FanModeValue = value; }

        public string SerialNumber { get => serial.SerialNumber; set => serial.SerialNumber = value; }

        /// <summary>
        /// Returns whatever success flag the serial helper reports; this class keeps no serial
        /// state of its own.
        /// </summary>
        public bool SerialNumberUpdate()
        {
            return serial.SerialNumberUpdate();
        }

        public double Intensity { get => dimmer.Intensity; set => dimmer.Intensity = value; }
        public ChannelInterval ShutterValue { get => shutter.ShutterValue; set => shutter.ShutterValue = value; }
        /// <summary>
        /// Pixel n (counting from 0) uses red 4+4n, green 5+4n and blue 6+4n; for n = 5 that gives
        /// 24, 25 and 26.
        /// </summary>
        public List<RGBPixel> RGBPixels => new List<RGBPixel>()
        {
            new RGBPixel(){RedChannel=4,GreenChannel=5,BlueChannel=6 },
            new RGBPixel(){RedChannel=8,GreenChannel=9,BlueChannel=10 },
            new RGBPixel(){RedChannel=12,GreenChannel=13,BlueChannel=14 },
            new RGBPixel(){RedChannel=16,GreenChannel=17,BlueChannel=18 },
            new RGBPixel(){RedChannel=20,GreenChannel=21,BlueChannel=22 },
            new RGBPixel(){RedChannel=24,GreenChannel=25,BlueChannel=26 }
        };

        /// <summary>
        /// The white channel of pixel n is 7+4n, the slot after each pixel's blue, so pixel 5 ends
        /// the footprint at channel 27.
        /// </summary>
        public List<byte> WhiteChannels => new List<byte>()
        {
            7, 11, 15, 19, 23, 27
        };

        /// <summary>
        /// Builds a stand-alone fixture with no real RDM link, using the 27-channel footprint that
        /// the channel tables above need.
        /// </summary>
        public static P_6_RGBW GetVirtualDevice() =>
            new P_6_RGBW(new RDMLib.Models.Device
            {
                DeviceDescription = "Virtual P-6",
                DeviceInfo = new RDMLib.Models.DeviceInfo()
                {
                    DMXFootprint = 27
                }
            })
            {
                // The object initializer runs after the constructor, so the helpers are built
                // while IsVirtual is still at its default and see the flag only when they read it
                // later.
                IsVirtual = true
            };

        public byte WhiteChannelValue { get => whiteChannel.WhiteChannelValue; set => whiteChannel.WhiteChannelValue = value; }
        public ELVABEXModels.Color RGBColorValue { get => rgbDevice.RGBColorValue; set => rgbDevice.RGBColorValue = value; }
        /// <summary>
        /// CTCFunctions and CTCRange split the value space of this channel into adjacent parts: 0
        /// is "5600K", 1–4 is "Raw", and 5–255 is the continuous range.
        /// </summary>
        public ushort CTCChannel => 3;

        public object CTCValue { get => ctc.CTCValue; set => ctc.CTCValue = value; }
        public (byte, byte) CTCRange => (5, 255);
        public List<CTCFunction> CTCFunctions => new List<CTCFunction>{
            new CTCFunction(){Name="5600K", Range = (0x00, 0x00)},
            new CTCFunction(){Name="Raw", Range = (0x01, 0x04)},
            };

        /// <summary>
        /// Handlers are attached directly to the fan mode helper's event, so they live on that
        /// helper and are raised by it.
        /// </summary>
        public event Action FanModeUpdated
        {
            add => fanMode.FanModeUpdated += value;
            remove => fanMode.FanModeUpdated -= value;
        }

        /// <summary>
        /// Returns the helper's list itself, so a caller sees later updates; ErrorsUpdated below
        /// forwards to the same helper.
        /// </summary>
        public List<SimpleError> Errors => simpleErrors.Errors;

        public event Action ErrorsUpdated
        {
            add => simpleErrors.ErrorsUpdated += value;
            remove => simpleErrors.ErrorsUpdated -= value;
        }

        /// <summary>
        /// Offsets count from 0 and go up in steps of 2 because each of the 24 colour channels is
        /// 16-bit, filling 48 slots; Red2 at offset 8 follows White1, which takes 6 and 7.
        /// </summary>
        public List<DebugMode> DMXDebugModes => new List<DebugMode>()
        {
            new DebugMode(this)
            {
                Name = "48 channel Debug",
                Value = 0x0001,
                DebugChannels = new List<DebugModeChannel>()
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
                    new DebugModeChannel(){Name = "Red5", Channel = 32, Is16Bit = true},
                    new DebugModeChannel(){Name = "Green5", Channel = 34, Is16Bit = true},
                    new DebugModeChannel(){Name = "Blue5", Channel = 36, Is16Bit = true},
                    new DebugModeChannel(){Name = "White5", Channel = 38, Is16Bit = true},
                    new DebugModeChannel(){Name = "Red6", Channel = 40, Is16Bit = true},
                    new DebugModeChannel(){Name = "Green6", Channel = 42, Is16Bit = true},
                    new DebugModeChannel(){Name = "Blue6", Channel = 44, Is16Bit = true},
                    new DebugModeChannel(){Name = "White6", Channel = 46, Is16Bit = true}
                }
            }
        };

        /// <summary>
        /// Entry index equals Dataset*24 + Pixel*4 + Color, so px3_50_Blue (Dataset 1, Pixel 2,
        /// Color 2) sits at 24 + 8 + 2 = 34; the list holds 48 entries.
        /// </summary>
        public List<ColorCalibrationPixel> ColorCalibrationPixels => new List<ColorCalibrationPixel>()
        {
            //100%
            new ColorCalibrationPixel() { Name = "px1_100_Red", Dataset = 0x00, Pixel = 0x00, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px1_100_Green", Dataset = 0x00, Pixel = 0x00, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px1_100_Blue", Dataset = 0x00, Pixel = 0x00, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px1_100_White", Dataset = 0x00, Pixel = 0x00, Color = 0x03 },
            new ColorCalibrationPixel() { Name = "px2_100_Red", Dataset = 0x00, Pixel = 0x01, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px2_100_Green", Dataset = 0x00, Pixel = 0x01, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px2_100_Blue", Dataset = 0x00, Pixel = 0x01, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px2_100_White", Dataset = 0x00, Pixel = 0x01, Color = 0x03 },
            new ColorCalibrationPixel() { Name = "px3_100_Red", Dataset = 0x00, Pixel = 0x02, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px3_100_Green", Dataset = 0x00, Pixel = 0x02, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px3_100_Blue", Dataset = 0x00, Pixel = 0x02, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px3_100_White", Dataset = 0x00, Pixel = 0x02, Color = 0x03 },
            new ColorCalibrationPixel() { Name = "px4_100_Red", Dataset = 0x00, Pixel = 0x03, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px4_100_Green", Dataset = 0x00, Pixel = 0x03, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px4_100_Blue", Dataset = 0x00, Pixel = 0x03, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px4_100_White", Dataset = 0x00, Pixel = 0x03, Color = 0x03 },
            new ColorCalibrationPixel() { Name = "px5_100_Red", Dataset = 0x00, Pixel = 0x04, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px5_100_Green", Dataset = 0x00, Pixel = 0x04, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px5_100_Blue", Dataset = 0x00, Pixel = 0x04, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px5_100_White", Dataset = 0x00, Pixel = 0x04, Color = 0x03 },
            new ColorCalibrationPixel() { Name = "px6_100_Red", Dataset = 0x00, Pixel = 0x05, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px6_100_Green", Dataset = 0x00, Pixel = 0x05, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px6_100_Blue", Dataset = 0x00, Pixel = 0x05, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px6_100_White", Dataset = 0x00, Pixel = 0x05, Color = 0x03 },
            //50%
            new ColorCalibrationPixel() { Name = "px1_50_Red", Dataset = 0x01, Pixel = 0x00, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px1_50_Green", Dataset = 0x01, Pixel = 0x00, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px1_50_Blue", Dataset = 0x01, Pixel = 0x00, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px1_50_White", Dataset = 0x01, Pixel = 0x00, Color = 0x03 },
            new ColorCalibrationPixel() { Name = "px2_50_Red", Dataset = 0x01, Pixel = 0x01, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px2_50_Green", Dataset = 0x01, Pixel = 0x01, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px2_50_Blue", Dataset = 0x01, Pixel = 0x01, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px2_50_White", Dataset = 0x01, Pixel = 0x01, Color = 0x03 },
            new ColorCalibrationPixel() { Name = "px3_50_Red", Dataset = 0x01, Pixel = 0x02, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px3_50_Green", Dataset = 0x01, Pixel = 0x02, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px3_50_Blue", Dataset = 0x01, Pixel = 0x02, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px3_50_White", Dataset = 0x01, Pixel = 0x02, Color = 0x03 },
            new ColorCalibrationPixel() { Name = "px4_50_Red", Dataset = 0x01, Pixel = 0x03, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px4_50_Green", Dataset = 0x01, Pixel = 0x03, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px4_50_Blue", Dataset = 0x01, Pixel = 0x03, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px4_50_White", Dataset = 0x01, Pixel = 0x03, Color = 0x03 },
            new ColorCalibrationPixel() { Name = "px5_50_Red", Dataset = 0x01, Pixel = 0x04, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px5_50_Green", Dataset = 0x01, Pixel = 0x04, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px5_50_Blue", Dataset = 0x01, Pixel = 0x04, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px5_50_White", Dataset = 0x01, Pixel = 0x04, Color = 0x03 },
            new ColorCalibrationPixel() { Name = "px6_50_Red", Dataset = 0x01, Pixel = 0x05, Color = 0x00 },
            new ColorCalibrationPixel() { Name = "px6_50_Green", Dataset = 0x01, Pixel = 0x05, Color = 0x01 },
            new ColorCalibrationPixel() { Name = "px6_50_Blue", Dataset = 0x01, Pixel = 0x05, Color = 0x02 },
            new ColorCalibrationPixel() { Name = "px6_50_White", Dataset = 0x01, Pixel = 0x05, Color = 0x03 },
        };

        /// <summary>
        /// Delegates to the personality helper built in the constructor, not to any entry of
        /// DMXPersonalities.
        /// </summary>
        public string currentDMXPersonality => dmxPersonality.getCurrentPersonality();

        /// <summary>
        /// Forwards to the operation mode helper; SetDefaultSettings uses this property to reset
        /// the mode on newer fixtures.
        /// </summary>
        public byte OperationMode { get => operationModeInstance.CurrentOperationMode; set => operationModeInstance.CurrentOperationMode = value; }

        public ELVABEXModels.Color GetColorForPixel(int pixel)
        {
            return rgbDevice.GetColorForPixel(pixel);
        }

        public List<byte> GetQuickColor()
        {
            return quickColor.GetQuickColor();
        }

        public byte GetWhiteForPixel(int pixel)
        {
            return whiteChannel.GetWhiteForPixel(pixel);
        }

        /// <summary>
        /// Passing -1 as the pixel index is how this class asks the RGB helper for all pixels;
        /// SetWhiteAllPixel uses the same convention.
        /// </summary>
        public void SetColorAllPixel(ELVABEXModels.Color color)
        {
            rgbDevice.SetColor(color, -1);
        }

        public void SetColorForPixel(ELVABEXModels.Color color, int pixel)
        {
            rgbDevice.SetColor(color, pixel);
        }

        /// <summary>
        /// Sets the fixture to its baseline state and, on the first call with known firmware,
        /// decides whether the newer-edition features exist.
        /// </summary>
        public void SetDefaultSettings()
        {
            // With no firmware string the version check is skipped, so IsNewP6 stays null and the
            // SMPS and fan calibration helpers are not created.
            if (Device.Firmware != null)
            {
                // The check runs only once; later calls reuse the stored result and keep the
                // helpers already created.
                if (IsNewP6 == null)
                {
                    CheckIfNewP6();
                }
                // float.Parse with the invariant culture expects a dot as decimal separator, so
                // "3.1" parses while "3,1" or a non-numeric string throws FormatException.
                float firm = float.Parse(Device.Firmware, System.Globalization.CultureInfo.InvariantCulture);
                if (IsNewP6 == true)
                {
                    // Writing only when the mode differs from 0 saves a device write when it is
                    // already reset.
                    if (OperationMode != 0)
                    {
                        OperationMode = 0;
                    }
                }
            }

            // First() throws InvalidOperationException if no entry has this name; the match is the
            // personality with Value 0x0008.
            DMXPersonalities.Where(o => o.Name.Equals("27 Channel Raw")).First().ActivatePersonality();
            // Runs after activation so the stored DMX information reflects the personality just
            // set.
            UpdateDmxInfo();
        }

        public void StartBurnIn()
        {
            // Burn-in runs the fans at "Max Power" (0x03); StopBurnIn puts them back to "Auto"
            // (0x00).
            FanModeValue = FanModes.Where(o => o.Name.Equals("Max Power")).First();
        }

        public void StopBurnIn()
        {
            FanModeValue = FanModes.Where(o => o.Name.Equals("Auto")).First();
        }

        public void SetQuickColor(List<byte> values)
        {
            quickColor.SetQuickColor(values);
        }

        /// <summary>
        /// Goes to a different quick colour helper method than SetQuickColor; SavedQuickColorValues
        /// below reads from the same helper.
        /// </summary>
        public void SetAndUpdateQuickColorValues(List<byte> values) => quickColor.SetAndUpdateQuickColorValues(values);

        public List<byte> SavedQuickColorValues => quickColor.SavedQuickColorValues;

        /// <summary>
        /// -1 asks the white channel helper for every pixel, matching SetColorAllPixel.
        /// </summary>
        public void SetWhiteAllPixel(byte value)
        {
            whiteChannel.SetWhite(value, -1);
        }

        public void SetWhiteForPixel(byte value, int pixel)
        {
            whiteChannel.SetWhite(value, pixel);
        }

        /// <summary>
        /// The method shares its name with the CrmxLogOut type, so the work is done through the
        /// crmxLogOut field.
        /// </summary>
        public void CrmxLogOut()
        {
            crmxLogOut.CrmxLogOutPerform();
        }

        public void SetDebugChannels(List<(DebugModeChannel, ushort)> channels)
        {
            debugMode.SetDebugChannels(channels);
        }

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
        /// <summary>
        /// The field FlipDisplay has the same name as its type, so this call runs on the instance
        /// built in the constructor.
        /// </summary>
        public void DisplayFlip()
        {

            FlipDisplay.SetDisplayFlip();

        }
        /// <summary>
        /// Returns the helper's nullable Flip as it stands.
        /// </summary>
        public bool? getDisplayFlip()
        {
            return FlipDisplay.Flip;
        }
        /// <summary>
        /// Determines whether the P-6 RGB+W is a newer edition, version number bigger or equals to 3
        /// </summary>
        public bool? IsNewP6 { get; private set; } = null;
        /// <summary>
        /// Null until CheckIfNewP6 has created the helper, so callers should check SupportSMPS
        /// first.
        /// </summary>
        public SMPSCalibration SMPSScreen => smpsCalibration;

        /// <summary>
        /// Null until CheckIfNewP6 has created the helper, so callers should check
        /// SupportFanCalibration first.
        /// </summary>
        public FanCalibration FanCalibrationObj => fanCalibration;
        /// <summary>
        /// Checks whether the P-6 RGB+W is a newer edition
        /// </summary>
        private void CheckIfNewP6()
        {
            // Called only from SetDefaultSettings after its null check on Firmware, so the string
            // here is never null.
            float firm = float.Parse(Device.Firmware, System.Globalization.CultureInfo.InvariantCulture);
            // Version 3.0 and above counts as new: "2.9" gives false, while "3" and "3.1" give
            // true.
            IsNewP6 = (firm >= 3.0) ? true : false;
            if (IsNewP6 == true)
            {
                // Only the newer edition gets the SMPS and fan calibration helpers; for older
                // firmware both fields stay null.
                InitNewP6Features();
            }
        }
        /// <summary>
        /// Init new class
        /// </summary>
        private void InitNewP6Features()
        {
            smpsCalibration = new SMPSCalibration(this);
            fanCalibration = new FanCalibration(this);
        }

        /// <summary>
        /// Both flags follow from whether the helpers exist, so they read false until
        /// SetDefaultSettings has found firmware 3.0 or higher.
        /// </summary>
        public override bool SupportSMPS => smpsCalibration != null;
        public override bool SupportFanCalibration => fanCalibration != null;
    }
}

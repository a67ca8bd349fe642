/*
 * Models one DMX/RDM lighting fixture type on top of Device. The class holds the fixture's fixed
 * data: channel numbers, value ranges for shutter, CTC and strobe, calibration and debug layouts,
 * the logging record layout and the lists of selectable options. Live behaviour goes through
 * helper objects that the constructor builds with a reference back to this instance, and nearly
 * every interface member forwards straight to one of them. The chosen FixtureType decides which
 * DMX personality list is offered and which personality SetDefaultSettings activates.
 */
using EvdeDor.Models.Groups;
using EvdeDor.Models;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using System;
using System.Collections.Generic;
using System.Linq;
using RDMLib;
using ELVABEXModels;

namespace EvdeDor.Models.Products
{
    /// <summary>
    /// Each capability interface is met in one of two ways: a property returning fixed data, or a
    /// member forwarding to the helper field for that role. A caller can find out whether the
    /// fixture supports a feature by casting to the interface.
    /// </summary>
    public class Q_8 : Device, ISerialNumber, IDimmer, IDMXPersonality, IRGBDevice, IDefaultSettings, ICTC, IShutter, ISimpleErrors, IStrobe, IColorCalibration, IDebugMode, IQuickColor, IWirelessDMX, IDmxLossFunction, IDmxStartupFunction, IUniqueId, ILoggingData, ILedCalibration, ISMPSCalibration, ISetFixtureType, IFanCalibration

    {
        /// <summary>
        /// Helper fields, each created in the constructor with this fixture as its owner; the
        /// forwarding members below reach device state only through these objects.
        /// </summary>
        private Serial serial;

        private Dimmer dimmer;

        private DMXPersonality dmxPersonality;

        private RGBDevice rgbDevice;

        private CTC ctc;

        private Shutter shutter;

        private SimpleErrors simpleErrors;

        private Strobe strobe;

        private DebugMode debugMode;

        private QuickColor quickColor;

        private WirelessDMX wirelessDMX;

        private DmxLossFunctionControl dmxLossControl;

        private DmxStartupFunctionControl dmxStartupControl;

        private UniqueId uid;

        private LoggingData loggingData;

        private LedCalibration ledCalibration;

        private ColorCalibration colorCalibration;

        private SMPSCalibration smpsCalibration;

        /// <summary>
        /// Qualified as Groups.FixtureType because Interfaces.FixtureType is a different type, the
        /// value this helper exposes through its Type property.
        /// </summary>
        private Groups.FixtureType fixtureType;

        private FanCalibration fanCalibration;

        /// <summary>
        /// One calibration set of minimum values over 20 LEDs, four each of red, green, blue, white
        /// and strobe. Ids run colour by colour, so Id = colourIndex*4 + (number-1); for example
        /// Blue3 = 2*4 + 2 = 10. Unlike the other lists in this class, this one is built once per
        /// instance and returned by reference, so a caller's changes to it stay.
        /// </summary>
        List<LedCalibrationTypes> _ledCalibrationTypes = new List<LedCalibrationTypes>()
        {
            new LedCalibrationTypes(){Type = RDMParameters.PID.LED_MIN_VALUES,
                Name="Minimum Values",
                Pixels = new List<LedCalibrationPixel>()
                {
                    new LedCalibrationPixel(){Id = 0, Name="Red1"},
                    new LedCalibrationPixel(){Id = 1, Name="Red2"},
                    new LedCalibrationPixel(){Id = 2, Name="Red3"},
                    new LedCalibrationPixel(){Id = 3, Name="Red4"},

                    new LedCalibrationPixel(){Id = 4, Name="Green1"},
                    new LedCalibrationPixel(){Id = 5, Name="Green2"},
                    new LedCalibrationPixel(){Id = 6, Name="Green3"},
                    new LedCalibrationPixel(){Id = 7, Name="Green4"},

                    new LedCalibrationPixel(){Id = 8, Name="Blue1"},
                    new LedCalibrationPixel(){Id = 9, Name="Blue2"},
                    new LedCalibrationPixel(){Id = 10, Name="Blue3"},
                    new LedCalibrationPixel(){Id = 11, Name="Blue4"},

                    new LedCalibrationPixel(){Id = 12, Name="White1"},
                    new LedCalibrationPixel(){Id = 13, Name="White2"},
                    new LedCalibrationPixel(){Id = 14, Name="White3"},
                    new LedCalibrationPixel(){Id = 15, Name="White4"},
                    new LedCalibrationPixel(){Id = 16, Name="Strobe1"},
                    new LedCalibrationPixel(){Id = 17, Name="Strobe2"},
                    new LedCalibrationPixel(){Id = 18, Name="Strobe3"},
                    new LedCalibrationPixel(){Id = 19, Name="Strobe4"}
                }},

        };

        /// <summary>
        /// The base constructor runs before this body, so Device state exists before any helper
        /// receives this. Helpers are assigned one after another, so a helper constructor that
        /// reaches back into this fixture finds later helper fields still null.
        /// </summary>
        public Q_8(RDMLib.Models.Device dev) : base(dev)
        {
            serial = new Serial(this);
            dmxPersonality = new DMXPersonality(this);
            rgbDevice = new RGBDevice(this);
            dimmer = new Dimmer(this);
            ctc = new CTC(this);
            shutter = new Shutter(this);
            simpleErrors = new SimpleErrors(this);
            strobe = new Strobe(this);
            debugMode = new DebugMode(this);
            quickColor = new QuickColor(this);
            wirelessDMX = new WirelessDMX(this);
            dmxLossControl = new DmxLossFunctionControl(this);
            dmxStartupControl = new DmxStartupFunctionControl(this);
            uid = new UniqueId(this);
            loggingData = new LoggingData(this);
            ledCalibration = new LedCalibration(this);
            colorCalibration = new ColorCalibration(this);
            smpsCalibration = new SMPSCalibration(this);
            fixtureType = new Groups.FixtureType(this);
            fanCalibration = new FanCalibration(this);
            smpsCalibration = new SMPSCalibration(this);
        }

        /// <summary>
        /// Only the RDMDevice of the passed model Device reaches the constructor chain, so the new
        /// object gets its own set of helpers.
        /// </summary>
        public Q_8(Device dev) : this(dev.RDMDevice) { }

        /// <summary>
        /// Returns this, so code that holds only one capability interface, such as IDimmer, can
        /// still reach the underlying Device.
        /// </summary>
        public Models.Device Device
        {
            get { return this; }
        }

        /// <summary>
        /// The fixed channels in this class are shutter 1, intensity 2, CTC 3, RGB 4–6 and strobe
        /// 7–10. Together they fill channels 1–10, which matches the DMXFootprint of 10 given to
        /// the virtual device.
        /// </summary>
        public ushort IntensityChannel { get => 2; }

        public ushort ShutterChannel { get => 1; }

        /// <summary>
        /// Seven intervals cover every byte from 0 to 255 without gaps or overlaps. "Open" appears
        /// twice, as 8–15 and 245–255, so a name alone does not identify one interval. Each read
        /// builds new ChannelInterval objects, so two reads never return the same instances.
        /// </summary>
        public List<ChannelInterval> ShutterOptions
        {
            get {
                List<ChannelInterval> options = new List<ChannelInterval>();
                options.Add(new ChannelInterval(){Name="Blackout",Range=new byte[]{0, 7} });
                options.Add(new ChannelInterval() { Name = "Open", Range = new byte[] { 8, 15 } });
                options.Add(new ChannelInterval() { Name = "Strobe", Range = new byte[] { 16, 151 } });
                options.Add(new ChannelInterval() { Name = "Pulse Open", Range = new byte[] { 152, 175 } });
                options.Add(new ChannelInterval() { Name = "Pulse Close", Range = new byte[] { 176, 199 } });
                options.Add(new ChannelInterval() { Name = "Random Strobe", Range = new byte[] { 200, 244 } });
                options.Add(new ChannelInterval() { Name = "Open", Range = new byte[] { 245, 255 } });
                return options;
            }
        }

        /// <summary>
        /// The choice rests on the text of FixtureType.Label. "Q-8 POI" yields only "6 Channel CTC"
        /// with value 3, and any other label yields only "10 Channel CTC" with value 1. A null
        /// FixtureType or Label throws here. Each entry is a new DMXPersonality tied to this
        /// fixture.
        /// </summary>
        public List<DMXPersonality> DMXPersonalities
        {
            get {
                if (FixtureType.Label.Equals("Q-8 POI"))
                {
                    return new List<DMXPersonality>
                    {
                        new DMXPersonality(this) { Name = "6 Channel CTC", Value = 3 },
                    };
                }
                else
                {
                    return new List<DMXPersonality>
                    {
                        new DMXPersonality(this) { Name = "10 Channel CTC", Value = 1 },
                    };
                }
            }
        }

        /// <summary>
        /// A fixed one-entry list that, unlike DMXPersonalities, does not look at FixtureType.
        /// </summary>
        public List<DMXPersonality> DMXPersonalitiesPOI
        {
            get
            {
                return new List<DMXPersonality>
                {
                    new DMXPersonality(this) { Name = "10 Channel CTC", Value = 5 },
                };
            }
        }

        /// <summary>
        /// Both accessors forward to the Serial helper, and SerialNumberUpdate returns that
        /// helper's result unchanged.
        /// </summary>
        public string SerialNumber { get => serial.SerialNumber; set => serial.SerialNumber=value; }

        public bool SerialNumberUpdate()
        {
            return serial.SerialNumberUpdate();
        }

        /// <summary>
        /// The class adds no range check, so the Dimmer helper alone decides what values it
        /// accepts.
        /// </summary>
        public double Intensity { get => dimmer.Intensity; set => dimmer.Intensity=value; }

        /// <summary>
        /// Only one RGB pixel is declared for colour control, on channels 4, 5 and 6, although the
        /// calibration and debug layouts describe four physical LEDs of each colour.
        /// </summary>
        public List<RGBPixel> RGBPixels
        {
            get {
                return new List<RGBPixel>()
                {
                    new RGBPixel() {RedChannel = 4, GreenChannel = 5, BlueChannel = 6},
                };
            }
        }

        /// <summary>
        /// 40 entries: 2 datasets × 4 pixels × 5 colours. Names with "_100" use Dataset 0 and names
        /// with "_50" use Dataset 1. Pixel is zero-based while the px number in the name is
        /// one-based; for example "px3_50_White" is Dataset 1, Pixel 2, White.
        /// </summary>
        public List<ColorCalibrationPixel> ColorCalibrationPixels
        {
            get {
                return new List<ColorCalibrationPixel>()
                {
                        new ColorCalibrationPixel(){Name="px1_100_Red", Dataset = 0, Pixel = 0, Color = ColorCalibrationPixelType.Red},
                        new ColorCalibrationPixel(){Name="px1_100_Green", Dataset = 0, Pixel = 0, Color = ColorCalibrationPixelType.Green},
                        new ColorCalibrationPixel(){Name="px1_100_Blue", Dataset = 0, Pixel = 0, Color = ColorCalibrationPixelType.Blue},
                        new ColorCalibrationPixel(){Name="px1_100_White", Dataset = 0, Pixel = 0, Color = ColorCalibrationPixelType.White},
                        new ColorCalibrationPixel(){Name="px1_100_Strobe", Dataset = 0, Pixel = 0, Color = ColorCalibrationPixelType.Strobe},

                        new ColorCalibrationPixel(){Name="px2_100_Red", Dataset = 0, Pixel = 1, Color = ColorCalibrationPixelType.Red},
                        new ColorCalibrationPixel(){Name="px2_100_Green", Dataset = 0, Pixel = 1, Color = ColorCalibrationPixelType.Green},
                        new ColorCalibrationPixel(){Name="px2_100_Blue", Dataset = 0, Pixel = 1, Color = ColorCalibrationPixelType.Blue},
                        new ColorCalibrationPixel(){Name="px2_100_White", Dataset = 0, Pixel = 1, Color = ColorCalibrationPixelType.White},
                        new ColorCalibrationPixel(){Name="px2_100_Strobe", Dataset = 0, Pixel = 1, Color = ColorCalibrationPixelType.Strobe},

                        new ColorCalibrationPixel(){Name="px3_100_Red", Dataset = 0, Pixel = 2, Color = ColorCalibrationPixelType.Red},
                        new ColorCalibrationPixel(){Name="px3_100_Green", Dataset = 0, Pixel = 2, Color = ColorCalibrationPixelType.Green},
                        new ColorCalibrationPixel(){Name="px3_100_Blue", Dataset = 0, Pixel = 2, Color = ColorCalibrationPixelType.Blue},
                        new ColorCalibrationPixel(){Name="px3_100_White", Dataset = 0, Pixel = 2, Color = ColorCalibrationPixelType.White},
                        new ColorCalibrationPixel(){Name="px3_100_Strobe", Dataset = 0, Pixel = 2, Color = ColorCalibrationPixelType.Strobe},

                        new ColorCalibrationPixel(){Name="px4_100_Red", Dataset = 0, Pixel = 3, Color = ColorCalibrationPixelType.Red},
                        new ColorCalibrationPixel(){Name="px4_100_Green", Dataset = 0, Pixel = 3, Color = ColorCalibrationPixelType.Green},
                        new ColorCalibrationPixel(){Name="px4_100_Blue", Dataset = 0, Pixel = 3, Color = ColorCalibrationPixelType.Blue},
                        new ColorCalibrationPixel(){Name="px4_100_White", Dataset = 0, Pixel = 3, Color = ColorCalibrationPixelType.White},
                        new ColorCalibrationPixel(){Name="px4_100_Strobe", Dataset = 0, Pixel = 3, Color = ColorCalibrationPixelType.Strobe},

                        new ColorCalibrationPixel(){Name="px1_50_Red", Dataset = 1, Pixel = 0, Color = ColorCalibrationPixelType.Red},
                        new ColorCalibrationPixel(){Name="px1_50_Green", Dataset = 1, Pixel = 0, Color = ColorCalibrationPixelType.Green},
                        new ColorCalibrationPixel(){Name="px1_50_Blue", Dataset = 1, Pixel = 0, Color = ColorCalibrationPixelType.Blue},
                        new ColorCalibrationPixel(){Name="px1_50_White", Dataset = 1, Pixel = 0, Color = ColorCalibrationPixelType.White},
                        new ColorCalibrationPixel(){Name="px1_50_Strobe", Dataset = 1, Pixel = 0, Color = ColorCalibrationPixelType.Strobe},

                        new ColorCalibrationPixel(){Name="px2_50_Red", Dataset = 1, Pixel = 1, Color = ColorCalibrationPixelType.Red},
                        new ColorCalibrationPixel(){Name="px2_50_Green", Dataset = 1, Pixel = 1, Color = ColorCalibrationPixelType.Green},
                        new ColorCalibrationPixel(){Name="px2_50_Blue", Dataset = 1, Pixel = 1, Color = ColorCalibrationPixelType.Blue},
                        new ColorCalibrationPixel(){Name="px2_50_White", Dataset = 1, Pixel = 1, Color = ColorCalibrationPixelType.White},
                        new ColorCalibrationPixel(){Name="px2_50_Strobe", Dataset = 1, Pixel = 1, Color = ColorCalibrationPixelType.Strobe},

                        new ColorCalibrationPixel(){Name="px3_50_Red", Dataset = 1, Pixel = 2, Color = ColorCalibrationPixelType.Red},
                        new ColorCalibrationPixel(){Name="px3_50_Green", Dataset = 1, Pixel = 2, Color = ColorCalibrationPixelType.Green},
                        new ColorCalibrationPixel(){Name="px3_50_Blue", Dataset = 1, Pixel = 2, Color = ColorCalibrationPixelType.Blue},
                        new ColorCalibrationPixel(){Name="px3_50_White", Dataset = 1, Pixel = 2, Color = ColorCalibrationPixelType.White},
                        new ColorCalibrationPixel(){Name="px3_50_Strobe", Dataset = 1, Pixel = 2, Color = ColorCalibrationPixelType.Strobe},

                        new ColorCalibrationPixel(){Name="px4_50_Red", Dataset = 1, Pixel = 3, Color = ColorCalibrationPixelType.Red},
                        new ColorCalibrationPixel(){Name="px4_50_Green", Dataset = 1, Pixel = 3, Color = ColorCalibrationPixelType.Green},
                        new ColorCalibrationPixel(){Name="px4_50_Blue", Dataset = 1, Pixel = 3, Color = ColorCalibrationPixelType.Blue},
                        new ColorCalibrationPixel(){Name="px4_50_White", Dataset = 1, Pixel = 3, Color = ColorCalibrationPixelType.White},
                        new ColorCalibrationPixel(){Name="px4_50_Strobe", Dataset = 1, Pixel = 3, Color = ColorCalibrationPixelType.Strobe},
                };
            }
        }

        /// <summary>
        /// Returns the field itself, not a copy, so every caller shares one list.
        /// </summary>
        public List<LedCalibrationTypes> LedCalibrationTypes => _ledCalibrationTypes;

        /// <summary>
        /// Builds a new SMPSCalibration on every read, separate from the smpsCalibration field, so
        /// state held by one object is not seen through the other.
        /// </summary>
        public SMPSCalibration SMPSScreen
        {
            get { return new SMPSCalibration(this); }
        }

        /// <summary>
        /// Builds a fixture with no hardware behind it. Its RDM record holds only a description and
        /// a 10-channel footprint. IsVirtual is set only after the constructor has created every
        /// helper.
        /// </summary>
        public static Q_8 GetVirtualDevice()
        {
            var virtualDevice = new Q_8(new RDMLib.Models.Device()
            {
                DeviceDescription = "Virtual Q-8",
                DeviceInfo = new RDMLib.Models.DeviceInfo()
                {
                    DMXFootprint = 10
                }
            });
            virtualDevice.IsVirtual = true;
            return virtualDevice;
        }

        public Color RGBColorValue { get => rgbDevice.RGBColorValue; set => rgbDevice.RGBColorValue=value; }

        public ushort CTCChannel { get => 3; }

        /// <summary>
        /// Typed dynamic, so the type of an assigned value is checked only at run time, by whatever
        /// the CTC helper does with it.
        /// </summary>
        public dynamic CTCValue { get => ctc.CTCValue; set => ctc.CTCValue = value; }

        public ChannelInterval ShutterValue { get => shutter.ShutterValue; set => shutter.ShutterValue = value; }

        /// <summary>
        /// The adjustable CTC span starts at 5, so the "Raw" function below, 1–4, lies outside it.
        /// </summary>
        public (byte min, byte max) CTCRange { get { return (5, 255); } }

        /// <summary>
        /// A new CTCFunction list on every read. Each Range is a (From, To) tuple with the same
        /// ordering as CTCRange.
        /// </summary>
        public List<CTCFunction> CTCFunctions
        {
            get {
                // Three of these entries are single-value ranges, where From equals To. They are
                // exact CTC channel values, not spans, on the same scale as the i-1's presets.
                return new List<CTCFunction>()
                {
                    new CTCFunction(){Name="Raw", Range=(1, 4)},
                    new CTCFunction(){Name="2700K", Range=(39, 39)},
                    new CTCFunction(){Name="5600K", Range=(182, 182)},
                    new CTCFunction(){Name="8500K", Range=(243, 243)},
                };
            }
        }

        /// <summary>
        /// Strobe control uses the last four channels of the 10-channel layout: dimmer 7, duration
        /// 8, rate 9, effect 10.
        /// </summary>
        public byte StrobeDimmerChannel { get { return 7; } }

        public byte StrobeDurationChannel { get { return 8; } }

        public byte StrobeRateChannel { get { return 9; } }

        public byte StrobeEffectChannel { get { return 10; } }

        /// <summary>
        /// Seven ranges cover 0–255 in order without gaps. For example, the value 100 falls in
        /// "Halogen Attack Decay" (86–128) and 214 falls in "Lightning" (172–214). New
        /// StrobeFunction objects are built on every read.
        /// </summary>
        public List<StrobeFunction> StrobeFunctions
        {
            get {
                return new List<StrobeFunction>()
                {
                    new StrobeFunction(){
                        Name="No Effect",
                        Range=(0, 5)},
                    new StrobeFunction(){
                        Name="Halogen Attack",
                        Range=(6, 42)},
                    new StrobeFunction(){
                        Name="Halogen Decay",
                        Range=(43, 85)},
                    new StrobeFunction(){
                        Name="Halogen Attack Decay",
                        Range=(86, 128)},
                    new StrobeFunction(){
                        Name="Random (Full panel)",
                        Range=(129, 171)},
                    new StrobeFunction(){
                        Name="Lightning",
                        Range=(172, 214)},
                    new StrobeFunction(){
                        Name="Spikes",
                        Range=(215, 255)}

                };
            }
        }

        /// <summary>
        /// The active function, duration, dimmer and rate are all held by one Strobe helper. The
        /// StrobeFunctionChanged subscriptions further down go to that same helper.
        /// </summary>
        public StrobeFunction ActiveStrobeFunction { get => strobe.ActiveStrobeFunction; set => strobe.ActiveStrobeFunction = value; }

        public double StrobeDuration { get => strobe.StrobeDuration; set => strobe.StrobeDuration = value; }

        public double StrobeDimmer { get => strobe.StrobeDimmer; set => strobe.StrobeDimmer = value; }

        public double StrobeRate { get => strobe.StrobeRate; set => strobe.StrobeRate = value; }

        /// <summary>
        /// An empty list: this fixture declares no strobe dimmer channels beyond
        /// StrobeDimmerChannel.
        /// </summary>
        public List<StrobeDimmerChannel> DimmerChannels
        {
            get {
                return new List<StrobeDimmerChannel>() { };
            }
        }

        /// <summary>
        /// One debug mode, value 1, with 20 channels, all 16-bit. Each channel takes two slots, so
        /// offsets are even and run 0–38, 40 slots in all. The order is pixel by pixel, offset =
        /// (pixel-1)*10 + colourIndex*2; for example White3 = 2*10 + 3*2 = 26. This differs from
        /// the colour-by-colour Id order in _ledCalibrationTypes.
        /// </summary>
        public List<DebugMode> DMXDebugModes
        {
            get {
                return new List<DebugMode>()
                {
                    new DebugMode(this){
                        Name = "40 channel Debug",
                        Value = 1,
                        DebugChannels = new List<DebugModeChannel>()
                        {
                            new DebugModeChannel(){Name="Red1", Channel = 0, Is16Bit = true },
                            new DebugModeChannel(){Name="Green1", Channel = 2, Is16Bit = true},
                            new DebugModeChannel(){Name="Blue1", Channel = 4, Is16Bit = true },
                            new DebugModeChannel(){Name="White1", Channel = 6, Is16Bit = true },
                            new DebugModeChannel(){Name="Strobe1", Channel = 8, Is16Bit = true },

                            new DebugModeChannel(){Name="Red2", Channel = 10, Is16Bit = true },
                            new DebugModeChannel(){Name="Green2", Channel = 12, Is16Bit = true},
                            new DebugModeChannel(){Name="Blue2", Channel = 14, Is16Bit = true },
                            new DebugModeChannel(){Name="White2", Channel = 16, Is16Bit = true },
                            new DebugModeChannel(){Name="Strobe2", Channel = 18, Is16Bit = true },

                            new DebugModeChannel(){Name="Red3", Channel = 20, Is16Bit = true },
                            new DebugModeChannel(){Name="Green3", Channel = 22, Is16Bit = true},
                            new DebugModeChannel(){Name="Blue3", Channel = 24, Is16Bit = true },
                            new DebugModeChannel(){Name="White3", Channel = 26, Is16Bit = true },
                            new DebugModeChannel(){Name="Strobe3", Channel = 28, Is16Bit = true },

                            new DebugModeChannel(){Name="Red4", Channel = 30, Is16Bit = true },
                            new DebugModeChannel(){Name="Green4", Channel = 32, Is16Bit = true},
                            new DebugModeChannel(){Name="Blue4", Channel = 34, Is16Bit = true },
                            new DebugModeChannel(){Name="White4", Channel = 36, Is16Bit = true },
                            new DebugModeChannel(){Name="Strobe4", Channel = 38, Is16Bit = true },
                        }
                    },
                };
            }
        }

        #region event handlers

        /// <summary>
        /// Q_8 keeps no handler list of its own. Add and remove pass the delegate to the strobe
        /// helper, so a handler must be removed with the same delegate it was added with.
        /// </summary>
        public event Action StrobeFunctionChanged
        {
            add
            {
                strobe.StrobeFunctionChanged += value;
            }

            remove
            {
                strobe.StrobeFunctionChanged -= value;
            }
        }

        /// <summary>
        /// Returns the helper's list, so its contents are whatever SimpleErrors last stored.
        /// ErrorsUpdated below attaches handlers directly to that same helper.
        /// </summary>
        public List<SimpleError> Errors
        {
            get { return simpleErrors.Errors; }
        }

        public event System.Action ErrorsUpdated
        {
            add
            {
                simpleErrors.ErrorsUpdated += value;
            }

            remove
            {
                simpleErrors.ErrorsUpdated -= value;
            }
        }

        #endregion


        public Color GetColorForPixel(int pixel)
        {
            return rgbDevice.GetColorForPixel(pixel);
        }

        /// <summary>
        /// The -1 pixel index is how this class asks RGBDevice.SetColor for every pixel at once.
        /// SetColorForPixel passes a real index through the same method.
        /// </summary>
        public void SetColorAllPixel(Color color)
        {
            rgbDevice.SetColor(color, -1);
        }

        public void SetColorForPixel(Color color, int pixel)
        {
            rgbDevice.SetColor(color, pixel);
        }

        /// <summary>
        /// Index 0 activates "10 Channel CTC" and any other index activates "6 Channel CTC". The
        /// list searched is DMXPersonalities, which branches on Label, so Index and Label must pair
        /// as in SupportedFixtureTypes: 0 with "Q-8" and 1 with "Q-8 POI". Otherwise First() finds
        /// no match and throws InvalidOperationException. UpdateDmxInfo runs after activation, so
        /// it follows the personality just set.
        /// </summary>
        public void SetDefaultSettings()
        {
            if (FixtureType.Index == 0)
            {
                DMXPersonalities.Where(o => o.Name.Equals("10 Channel CTC")).First().ActivatePersonality();
            }
            else
            {
                DMXPersonalities.Where(o => o.Name.Equals("6 Channel CTC")).First().ActivatePersonality();
            }
            UpdateDmxInfo();
        }

        public void StartBurnIn()
        {
            
        }

        public void StopBurnIn()
        {
            
        }

        /// <summary>
        /// Get, Set and Store all go through one ColorCalibration helper, so data passed to
        /// SetColorCalibration and a later StoreColorCalibration act on the same instance.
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

        /// <summary>
        /// Returns the LedCalibration helper's success flag unchanged. SaveLedCalibration below
        /// does the same.
        /// </summary>
        public bool GetLedCalibration()
        {
            return ledCalibration.GetLedCalibration();
        }
        
        public bool SaveLedCalibration()
        {
            return ledCalibration.SaveLedCalibration();
        }

        /// <summary>
        /// Each tuple pairs a DebugModeChannel with a ushort, which is wide enough for the 16-bit
        /// channels declared in DMXDebugModes.
        /// </summary>
        public void SetDebugChannels(List<(DebugModeChannel, ushort)> channels)
        {
            debugMode.SetDebugChannels(channels);
        }

        /// <summary>
        /// Four colours are reported for quick colour. The QuickColor members below all forward to
        /// one helper.
        /// </summary>
        public int QuickColorSupportedColors { get { return 4; } }

        /// <summary>
        /// Four options with Value bytes 0x00–0x03. A new list is built on every read, and the
        /// selected option is read and written through the DmxLossFunctionControl helper.
        /// </summary>
        public List<DmxLossFunction> DmxLossFunctions
        {
            get {
                return new List<DmxLossFunction>()
                {
                    new DmxLossFunction(){Name="DMX hold", Value=0x00},
                    new DmxLossFunction(){Name="All On", Value=0x01},
                    new DmxLossFunction(){Name="Blackout", Value=0x02},
                    new DmxLossFunction(){Name="Quick Color", Value=0x03},
                };
            }
        }

        public DmxLossFunction DmxLossFunction { get => dmxLossControl.DmxLossFunctionValue; set => dmxLossControl.DmxLossFunctionValue = value; }

        /// <summary>
        /// Six startup options with consecutive Value bytes 0x00–0x05, rebuilt on every read. The
        /// selection is held by DmxStartupFunctionControl.
        /// </summary>
        public List<DmxStartupFunction> DmxStartupFunctions
        {
            get {
                return new List<DmxStartupFunction>()
                {
                    new DmxStartupFunction(){Name="DMX", Value=0x00},
                    new DmxStartupFunction(){Name="Quick Color", Value=0x01},
                    new DmxStartupFunction(){Name="Macro Color", Value=0x02},
                    new DmxStartupFunction(){Name="Program 1", Value=0x03},
                    new DmxStartupFunction(){Name="Program 2", Value=0x04},
                    new DmxStartupFunction(){Name="Program 3", Value=0x05},
                };
            }
        }

        public DmxStartupFunction DmxStartupFunction { get => dmxStartupControl.DmxStartupFunctionValue; set => dmxStartupControl.DmxStartupFunctionValue = value; }

        /// <summary>
        /// Layout of one logging record. Three UInt32 fields at offsets 0, 4 and 8 take 12 bytes,
        /// then twelve one-byte fields fill offsets 12–23, 24 bytes in all. Each offset must equal
        /// the previous offset plus that field's width; for example, the 4-byte field at 8 pushes
        /// the next field to 12. Temperatures are signed Int8, while current and humidity are
        /// unsigned.
        /// </summary>
        public List<LoggingDataDefinition> LoggingDataElements
        {
            get
            {
                return new List<LoggingDataDefinition>()
                {
                    new LoggingDataDefinition() { ArrayOffset=0, Name="Running Seconds", Type=LoggingDataDefinition.DataType.TypeUInt32},

                    new LoggingDataDefinition() { ArrayOffset=4, Name="LED running seconds", Type=LoggingDataDefinition.DataType.TypeUInt32},
                    new LoggingDataDefinition() { ArrayOffset=8, Name="Board errors masked", Type=LoggingDataDefinition.DataType.TypeUInt32},
                    
                    new LoggingDataDefinition() { ArrayOffset=12, Name="Dehumidifier current highest", Type=LoggingDataDefinition.DataType.TypeUInt8},
                    new LoggingDataDefinition() { ArrayOffset=13, Name="Dehumidifier current average ", Type=LoggingDataDefinition.DataType.TypeUInt8},
                    new LoggingDataDefinition() { ArrayOffset=14, Name="Dehumidifier current lowest", Type=LoggingDataDefinition.DataType.TypeUInt8},

                    new LoggingDataDefinition() { ArrayOffset=15, Name="Humidity head highest", Type=LoggingDataDefinition.DataType.TypeUInt8},
                    new LoggingDataDefinition() { ArrayOffset=16, Name="Humidity head average", Type=LoggingDataDefinition.DataType.TypeUInt8},
                    new LoggingDataDefinition() { ArrayOffset=17, Name="Humidity head lowes", Type=LoggingDataDefinition.DataType.TypeUInt8},

                    new LoggingDataDefinition() { ArrayOffset=18, Name="LED panel temperature highest", Type=LoggingDataDefinition.DataType.TypeInt8},
                    new LoggingDataDefinition() { ArrayOffset=19, Name="LED panel temperature average ", Type=LoggingDataDefinition.DataType.TypeInt8},
                    new LoggingDataDefinition() { ArrayOffset=20, Name="LED panel temperature lowest", Type=LoggingDataDefinition.DataType.TypeInt8},

                    new LoggingDataDefinition() { ArrayOffset=21, Name="Main board temperature highest", Type=LoggingDataDefinition.DataType.TypeInt8},
                    new LoggingDataDefinition() { ArrayOffset=22, Name="Main board temperature average", Type=LoggingDataDefinition.DataType.TypeInt8},
                    new LoggingDataDefinition() { ArrayOffset=23, Name="Main board temperature lowest", Type=LoggingDataDefinition.DataType.TypeInt8},
                };
            }
        }

        /// <summary>
        /// DMXPersonalities compares the Label text and SetDefaultSettings compares the Index, so
        /// both parts of each pair matter.
        /// </summary>
        public List<Interfaces.FixtureType> SupportedFixtureTypes
        {
            get
            {
                return new List<Interfaces.FixtureType>()
                {
                    new Interfaces.FixtureType(){Index=0, Label = "Q-8"},
                    new Interfaces.FixtureType(){Index=1, Label = "Q-8 POI"},
                };
            }
        }

        /// <summary>
        /// Reads and writes the Type held by the Groups.FixtureType helper. That value drives the
        /// personality choice in DMXPersonalities and SetDefaultSettings.
        /// </summary>
        public Interfaces.FixtureType FixtureType { get=>fixtureType.Type; set=>fixtureType.Type = value; }

        public string[] UniqueId => uid.UniqueIdValue;
        /// <summary>
        /// Returns the current personality as the string the DMXPersonality helper reports, not as
        /// a DMXPersonality object.
        /// </summary>
        public String currentDMXPersonality
        {
            get { return dmxPersonality.getCurrentPersonality(); }
        }

        /// <summary>
        /// Returns the instance built in the constructor, unlike SMPSScreen, which builds a new
        /// object on every read.
        /// </summary>
        public FanCalibration FanCalibrationObj
        {
            get
            {
                return this.fanCalibration;
            }
        }

        public List<byte> SavedQuickColorValues
        {
            get
            {
                return quickColor.SavedQuickColorValues;
            }
        }

        public List<byte> GetQuickColor()
        {
            return quickColor.GetQuickColor();
        }

        /// <summary>
        /// The nullable result gives a third outcome besides on and off, passed on from the
        /// WirelessDMX helper unchanged.
        /// </summary>
        public bool? GetWirelessDMXStatus()
        {
            return wirelessDMX.GetWirelessDMXStatus();
        }

        public void SetQuickColor(List<byte> values)
        {
            quickColor.SetQuickColor(values);
        }

        public bool SetWirelessDMXStatus(bool status)
        {
            return wirelessDMX.SetWirelessDMXStatus(status);
        }

        /// <summary>
        /// Fetching and clearing both go through one LoggingData helper. ClearLoggingData returns
        /// nothing, so its outcome cannot be seen through this class.
        /// </summary>
        public List<LoggingDataStructure> FetchLoggingData()
        {
            return loggingData.FetchLoggingData();
        }

        public void ClearLoggingData()
        {
            loggingData.ClearLoggingData();
        }

        /// <summary>
        /// Forwards to the same QuickColor helper as SetQuickColor and GetQuickColor, so all of
        /// them work on one shared quick-colour state.
        /// </summary>
        public void SetAndUpdateQuickColorValues(List<byte> values)
        {
            quickColor.SetAndUpdateQuickColorValues(values);
        }
    }
}

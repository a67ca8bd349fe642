/*
 * Models one moving-head spot fixture controlled over RDM and DMX. Fixed data comes from
 * expression-bodied properties: DMX channel numbers, value ranges and named value intervals for
 * shutter, wheels, iris, prism, gobo index, frost and CTC. Live values pass straight through to
 * helper group objects that the constructor builds, each handed this fixture. Operations that talk
 * to the hardware build RDMLib packages addressed to RDMDevice.UID and hand them to the static
 * RDMLib Writer, sometimes waiting for a reply through the Reader or SendAndRecievePackage.
 * Effect-adjust values move between EffectAdjustLastRecieved and EffectAdjustBackupValues: saving
 * copies the former into the latter, and reverting copies it back.
 */
using RDMLib.Models;
using static RDMLib.RDMLib;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using static EvdeDor.Structures.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Device = EvdeDor.Models.Device;

namespace EvdeDor.Models.Products
{
    /// <summary>
    /// Each capability interface is met either by constant data here or by forwarding to one helper
    /// field, so a consumer holding only an interface such as IDimmer reaches the same helper state
    /// as one holding the class.
    /// </summary>
    public class G_7_Spot : Device, IMovingHead, IDimmer, IShutter, IZoomFocus, ICMY, IWheels, IIris, IPrism, IGoboIndex, IFrost, IResetStatus, IDisplayTest, IEffectAdjustValue, IPwmOutput, ISerialNumber, IUniqueId, IFanMode, IDefaultSettings, IDMXPersonality, ICTC, ISimpleErrors, IInternalDeviceCounters, ISetFixtureType
    {
        #region Internal Objects
        /// <summary>
        /// Helper groups holding the live state behind the forwarding properties; the constructor
        /// assigns every one, so none is null once construction finishes, and each helper is given
        /// this fixture rather than the raw RDM device.
        /// </summary>
        MovingHead movingHead;
        Dimmer dimmer;
        Shutter shutter;
        ZoomFocus zoomFocus;
        CMY cmy;
        Iris iris;
        Prism prism;
        GoboIndex goboIndex;
        Frost frost;
        FanMode fanMode;
        Serial serial;
        CTC ctc;
        SimpleErrors simpleErrors;
        /// <summary>
        /// Qualified as Groups.FixtureType because Interfaces.FixtureType, the value type it
        /// stores, has the same simple name.
        /// </summary>
        Groups.FixtureType fixtureType;
        UniqueId uid;
        /// <summary>
        /// Separate from the DMXPersonalities list: this instance only answers
        /// currentDMXPersonality, while the list entries are built fresh on each read and used for
        /// activation.
        /// </summary>
        DMXPersonality dmxPersonality;
        #endregion

        #region Properties

        /// <summary>
        /// Returns this instance, so code holding only a capability interface can get back to the
        /// base Device and its RDMDevice.
        /// </summary>
        public Device Device => this;

        // Moving head
        public ChannelResolution PanResolution => ChannelResolution.bit16;
        /// <summary>
        /// Two channel numbers because PanResolution is 16-bit; the array is rebuilt on every read,
        /// so writing into a returned array changes nothing stored.
        /// </summary>
        public byte[] PanChannel => new byte[] { 8, 9 };
        /// <summary>
        /// The bounds 0 and 620 come as a two-element array, unlike the tuple ranges used for iris,
        /// prism and frost.
        /// </summary>
        public int[] PanRange => new int[] { 0, 620 };
        public ChannelResolution TiltResolution => ChannelResolution.bit16;
        public byte[] TiltChannel => new byte[] { 10, 11 };
        public int[] TiltRange => new int[] { 0, 240 };

        // Dimmer
        public ushort IntensityChannel => 2;

        // Shutter
        public ushort ShutterChannel => 1;
        /// <summary>
        /// Each Range is a start and end byte; values 110 to 234 fall in no interval, so a channel
        /// value there matches no named option. A new list of new intervals is built on every read.
        /// </summary>
        public List<ChannelInterval> ShutterOptions => new List<ChannelInterval>
        {
            new ChannelInterval{ Name = "Closed", Range = new byte[]{ 0, 4} },
            new ChannelInterval{ Name = "Open", Range = new byte[]{ 5, 9} },
            new ChannelInterval{ Name = "Strobe fast to slow", Range = new byte[]{ 10, 54} },
            new ChannelInterval{ Name = "Random Strobe", Range = new byte[]{ 55, 79} },
            new ChannelInterval{ Name = "Pulse Up", Range = new byte[]{ 80, 84} },
            new ChannelInterval{ Name = "Pulse Down", Range = new byte[]{ 85, 89} },
            new ChannelInterval{ Name = "Pulse Up Down", Range = new byte[]{ 90, 94} },
            new ChannelInterval{ Name = "Ranom pulse up", Range = new byte[]{95, 99} },
            new ChannelInterval{ Name = "Random Pulse down", Range = new byte[]{100, 104} },
            new ChannelInterval{ Name = "Random Pulse Up Pown", Range = new byte[]{105, 109} },
            new ChannelInterval{ Name = "Wave Up Down", Range = new byte[]{235, 239} },
            new ChannelInterval{ Name = "Wave Up", Range = new byte[]{240, 244} },
            new ChannelInterval{ Name = "Wave Dwon", Range = new byte[]{245, 249} },
        };

        // Zoom Focus
        public ushort ZoomChannel => 19;
        /// <summary>
        /// Zoom on channel 19 and focus on 20 are single channel numbers, not the two-byte arrays
        /// used for pan and tilt.
        /// </summary>
        public ushort FocusChannel => 20;

        // CMY
        public byte CyanChannel => 3;
        public byte MagentaChannel => 4;
        public byte YellowChannel => 5;
        /// <summary>
        /// CTOChannel and CTCChannel are both 6, and CTORange matches CTCRange (0 to 244), so the
        /// CMY and CTC views describe the same channel.
        /// </summary>
        public byte CTOChannel => 6;

        /// <summary>
        /// Each range is a two-element list of lowest and highest byte; CTO stops at 244 because
        /// 245 to 255 belongs to the CTC function named 10000k.
        /// </summary>
        public List<byte> CyanRange => new List<byte> { 0, 255 };
        public List<byte> MagentaRange => new List<byte> { 0, 255 };
        public List<byte> YellowRange => new List<byte> { 0, 255 };
        public List<byte> CTORange => new List<byte> { 0, 244 };

        // Pwm Output
        public List<object> PwmChannels
        {
            // Entries are anonymous objects, so callers can read Value and Name only through
            // reflection, dynamic or serialisation, not through a static type.
            get
            {
                // Five entries with values 0 to 4; SetPwmChannel sends Count - 1, which is 4 here,
                // so adding an entry changes that number too.
                return new List<object>
                {
                    new
                    {
                        Value = 0,
                        Name = "Off",
                    },
                    new
                    {
                        Value = 1,
                        Name = "White 1",
                    },
                    new
                    {
                        Value = 2,
                        Name = "White 2",
                    },
                    new
                    {
                        Value = 3,
                        Name = "White 3",
                    },
                    new
                    {
                        Value = 4,
                        Name = "White 4",
                    },
                };
            }
        }

        // UniqueId
        public string[] UniqueId => uid.UniqueIdValue;

        // Wheels
        public List<Wheel> Wheels => new List<Wheel>
        {
            new Wheel(this)
            {
                // Channel 12. This wheel skips 140 to 199, so those values fall in no segment. The
                // color wheel on channel 7 leaves single values uncovered between its fades (150,
                // 165, 180, 195, 210, 225), while the static gobo wheel on channel 15 covers 0 to
                // 255 with no gap. Every read of Wheels builds three new Wheel objects bound to
                // this fixture.
                Channel = 12,
                Name = "Rotating Gobo",
                Segments = new List<WheelSegment>
                {
                    new WheelSegment() { Name = "Open", Range = (  0,   9) },
                    new WheelSegment() { Name = "Gobo 1", Range = ( 10,  19)  },
                    new WheelSegment() { Name = "Gobo 2", Range = ( 20,  29) },
                    new WheelSegment() { Name = "Gobo 3", Range = ( 30,  39) },
                    new WheelSegment() { Name = "Gobo 4", Range = ( 40,  49) },
                    new WheelSegment() { Name = "Gobo 5", Range = ( 50,  59) },
                    new WheelSegment() { Name = "Gobo 6", Range = ( 60,  69) },
                    new WheelSegment() { Name = "Open Shake", Range = ( 70,  79) },
                    new WheelSegment() { Name = "Gobo 1 Shake", Range = ( 80,  89) },
                    new WheelSegment() { Name = "Gobo 2 Shake", Range = ( 90,  99) },
                    new WheelSegment() { Name = "Gobo 3 Shake", Range = (100, 109) },
                    new WheelSegment() { Name = "Gobo 4 Shake", Range = (110, 119) },
                    new WheelSegment() { Name = "Gobo 5 Shake", Range = (120, 129) },
                    new WheelSegment() { Name = "Gobo 6 Shake", Range = (130, 139) },
                    new WheelSegment() { Name = "Gobo wheel scroll CW Fast", Range = (200, 227) },
                    new WheelSegment() { Name = "Gobo wheel scroll CCW", Range = (228, 255) },
                },
            },
            new Wheel(this)
            {
                Channel = 7,
                Name = "Color Wheel",
                Segments = new List<WheelSegment>
                {
                    new WheelSegment() { Name = "Open", Range = (0, 9) },
                    new WheelSegment() { Name = "Color 1", Range = (10, 19) },
                    new WheelSegment() { Name = "Color 2", Range = (20, 29) },
                    new WheelSegment() { Name = "Color 3", Range = (30, 39) },
                    new WheelSegment() { Name = "Color 4", Range = (40, 49) },
                    new WheelSegment() { Name = "Color 5", Range = (50, 59) },
                    new WheelSegment() { Name = "Macro Red", Range = (60, 69) },
                    new WheelSegment() { Name = "Macro Green", Range = (70, 79) },
                    new WheelSegment() { Name = "Macro Blue", Range = (80, 89) },
                    new WheelSegment() { Name = "Effect bounce", Range = (90, 119) },
                    new WheelSegment() { Name = "Effect sinus Bounce", Range = (120, 149) },
                    new WheelSegment() { Name = "Fade Open → Color 1", Range = (151, 164) },
                    new WheelSegment() { Name = "Fade Color 1→ Color 2", Range = (166, 179) },
                    new WheelSegment() { Name = "Fade Color 2→ Color 3", Range = (181, 194) },
                    new WheelSegment() { Name = "Fade Color 3→ Color 4", Range = (196, 209) },
                    new WheelSegment() { Name = "Fade Color 4→ Color 5", Range = (211, 224) },
                    new WheelSegment() { Name = "Colors bounce", Range = (226, 240) },
                    new WheelSegment() { Name = "Colors bounce sinus", Range = (241, 255) },
                },
            },
            new Wheel(this)
            {
                Channel = 15,
                Name = "Static Gobo",
                Segments = new List<WheelSegment>
                {
                    new WheelSegment() { Name = "Open", Range = (  0,   9) },
                    new WheelSegment() { Name = "Gobo 1", Range = ( 10,  19) },
                    new WheelSegment() { Name = "Gobo 2", Range = ( 20,  29) },
                    new WheelSegment() { Name = "Gobo 3", Range = ( 30,  39) },
                    new WheelSegment() { Name = "Gobo 4", Range = ( 40,  49) },
                    new WheelSegment() { Name = "Gobo 5", Range = ( 50,  59) },
                    new WheelSegment() { Name = "Gobo 6", Range = ( 60,  69) },
                    new WheelSegment() { Name = "Gobo 7", Range = ( 70,  79) },
                    new WheelSegment() { Name = "Gobo 8", Range = ( 80,  89) },
                    new WheelSegment() { Name = "Gobo 9", Range = ( 90,  99) },
                    new WheelSegment() { Name = "Open Shake", Range = (100, 109) },
                    new WheelSegment() { Name = "Gobo 1 Shake", Range = (110, 119) },
                    new WheelSegment() { Name = "Gobo 2 Shake", Range = (120, 129) },
                    new WheelSegment() { Name = "Gobo 3 Shake", Range = (130, 139) },
                    new WheelSegment() { Name = "Gobo 4 Shake", Range = (140, 149) },
                    new WheelSegment() { Name = "Gobo 5 Shake", Range = (150, 159) },
                    new WheelSegment() { Name = "Gobo 6 Shake", Range = (160, 169) },
                    new WheelSegment() { Name = "Gobo 7 Shake", Range = (170, 179) },
                    new WheelSegment() { Name = "Gobo 8 Shake", Range = (180, 189) },
                    new WheelSegment() { Name = "Gobo 9 Shake", Range = (190, 199) },
                    new WheelSegment() { Name = "Gobo wheel scroll CW Fast", Range = (200, 226) },
                    new WheelSegment() { Name = "Gobo wheel scroll CW Slow", Range = (227, 227) },
                    new WheelSegment() { Name = "Gobo wheel scroll CCW", Range = (228, 255) },
                },
            },
        };

        // Iris
        public ushort IrisChannel => 16;
        /// <summary>
        /// IrisRange is the plain range 0 to 200; the IrisFunctions follow on from 201 to 255 with
        /// no gap, so every byte value lands in exactly one of them.
        /// </summary>
        public (byte min, byte max) IrisRange => (0, 200);
        public List<IrisFunction> IrisFunctions => new List<IrisFunction>
        {
            new IrisFunction
            {
                Name = "Pulse Open",
                Range = (201, 210),
            },
            new IrisFunction
            {
                Name = "Pulse Close",
                Range = (211, 220),
            },
            new IrisFunction
            {
                Name = "Pulse Random",
                Range = (221, 255),
            },
        };

        // Prism
        public ushort PrismChannel => 17;
        /// <summary>
        /// PrismRange 5 to 127 sits between Open (0 to 4) and Spin CW (128 to 191); with No Spin at
        /// the single value 192 and Spin CCW from 193, the range and functions together cover 0 to
        /// 255.
        /// </summary>
        public (byte min, byte max) PrismRange => (5, 127);
        public List<PrismFunction> PrismFunctions => new List<PrismFunction>
        {
            new PrismFunction
            {
                Name = "Open",
                Range = (  0,   4),
            },
            new PrismFunction
            {
                Name = "Spin CW",
                Range = (128, 191),
            },
            new PrismFunction
            {
                Name = "No Spin",
                Range = (192, 192),
            },
            new PrismFunction
            {
                Name = "Spin CCW",
                Range = (193, 255),
            },
        };

        // GoboIndex
        public GoboIndexResolutionEnum GoboIndexResolution => GoboIndexResolutionEnum.bit16;
        public List<byte> GoboIndexChannel => new List<byte>() { 13, 14 };
        /// <summary>
        /// Gobo index values are 16-bit, spread across channels 13 and 14. The plain range 512 to
        /// 49151 follows No Index (0 to 511), but nothing covers 49152 to 56499 before Rotate CW
        /// starts at 56500.
        /// </summary>
        public (ushort min, ushort max) GoboIndexRange => (512, 49151);
        public List<GoboIndexFunction> GoboIndexFunctions => new List<GoboIndexFunction>
        {
            new GoboIndexFunction
            {
                Name = "No Index",
                Range = (    0,  511),
            },
            new GoboIndexFunction
            {
                Name = "Rotate CW",
                Range = (56500, 57087),
            },
            new GoboIndexFunction
            {
                Name = "Stop",
                Range = (57088, 57599),
            },
            new GoboIndexFunction
            {
                Name = "Rotate CCW",
                Range = (57600, 65535),
            },
        };

        // Frost
        public ushort FrostChannel => 18;
        /// <summary>
        /// The range 6 to 254 lies between Open (0 to 5) and Heavy Frost at the single value 255,
        /// so the whole byte is covered.
        /// </summary>
        public (byte min, byte max) FrostRange => (6, 254);
        public List<FrostFunction> FrostFunctions => new List<FrostFunction>
        {
            new FrostFunction
            {
                Name = "Open",
                Range = (  0,   5),
            },
            new FrostFunction
            {
                Name = "Heavy Frost",
                Range = (255, 255),
            },
        };

        // Effect Adjust
        public List<short> EffectAdjustBackupValues { get; set; }
        /// <summary>
        /// EffectAdjustLastRecieved must be set before EffectAdjustSave runs, since it is copied
        /// and compared there. EffectAdjustBackupValues stays null until assigned, and
        /// EffectAdjustRevert needs it set because it reads its Count.
        /// </summary>
        public List<short> EffectAdjustLastRecieved { get; set; }
        /// <summary>
        /// Channel here is a position in the effect-adjust value lists, not a DMX channel:
        /// EffectAdjustRevert matches it against indexes into EffectAdjustBackupValues. Positions
        /// with no entry, such as 0, 1 and 5, are passed over there. Each read builds new
        /// EffectAdjustChannel objects.
        /// </summary>
        public List<EffectAdjustChannel> EffectAdjustChannels => new List<EffectAdjustChannel>
        {
            new EffectAdjustChannel(this) { Name = "Cyan", Channel = 2 },
            new EffectAdjustChannel(this) { Name = "Magenta", Channel = 3 },
            new EffectAdjustChannel(this) { Name = "Yellow", Channel = 4 },
            new EffectAdjustChannel(this) { Name = "Pan", Channel = 6 },
            new EffectAdjustChannel(this) { Name = "Tilt", Channel = 7 },
            new EffectAdjustChannel(this) { Name = "CTC", Channel = 8 },
            new EffectAdjustChannel(this) { Name = "Rotating Gobo", Channel = 10 },
            new EffectAdjustChannel(this) { Name = "Static Gobo", Channel = 14 },
            new EffectAdjustChannel(this) { Name = "Iris", Channel = 18 },
            new EffectAdjustChannel(this) { Name = "Prism", Channel = 21 },
            new EffectAdjustChannel(this) { Name = "Frost", Channel = 23 },
            new EffectAdjustChannel(this) { Name = "Zoom", Channel = 24 },
            new EffectAdjustChannel(this) { Name = "Focus", Channel = 25 },
            new EffectAdjustChannel(this) { Name = "Color Wheel", Channel = 28 },
            new EffectAdjustChannel(this) { Name = "Cube 1", Channel = 30 },
            new EffectAdjustChannel(this) { Name = "Cube 2", Channel = 31 },
            new EffectAdjustChannel(this) { Name = "Cube 3", Channel = 32 },
            new EffectAdjustChannel(this) { Name = "Cube 4", Channel = 33 },
        };

        // Fixture fan mode
        public List<FanModeElement> FanModes => new List<FanModeElement>
        {
            new FanModeElement{ Name = "Auto", Value = 0x00 },
            new FanModeElement{ Name = "Silent", Value = 0x01 },
            new FanModeElement{ Name = "Max Power", Value = 0x02 },
            new FanModeElement{ Name = "Always 100%", Value = 0x03 },
        };

        // DMX Personalities
        public List<DMXPersonality> DMXPersonalities => new List<DMXPersonality>
        {
            new DMXPersonality(this){ Name = "Standard", Value = 0x01 },
            new DMXPersonality(this){ Name = "Extended", Value = 0x02 },
        };

        /// <summary>
        /// Two fixture types, with indexes 0 and 1, rebuilt on each read like the other lists.
        /// </summary>
        public List<Interfaces.FixtureType> SupportedFixtureTypes => new List<Interfaces.FixtureType>
        {
            new Interfaces.FixtureType(){ Index = 0x00, Label = "Spot" },
            new Interfaces.FixtureType(){ Index = 0x01, Label = "BeaSt" },
        };

        /// <summary>
        /// Reads and writes go straight to the fixtureType helper. The global:: prefix picks the
        /// Interfaces type over both the Groups type and this property's own name.
        /// </summary>
        public global::EvdeDor.Models.Interfaces.FixtureType FixtureType
        {
            get
            {
                return fixtureType.Type;
            }

            set
            {
                fixtureType.Type = value;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Custom add and remove pass each handler to the fanMode helper, so the handler sits on
        /// the helper's event; this class keeps no delegate of its own.
        /// </summary>
        public event Action FanModeUpdated
        {
            add
            {
                fanMode.FanModeUpdated += value;
            }
            remove
            {
                fanMode.FanModeUpdated -= value;
            }
        }

        #endregion

        #region Setters/Getters

        // MovingHead
        public double Pan
        {
            // Pan and Tilt only forward to movingHead, and this class does no scaling or range
            // check here, so whatever MovingHead does with the value is the whole behaviour.
            get
            {
                return movingHead.Pan;
            }
            set
            {
                movingHead.Pan = value;
            }
        }
        public double Tilt
        {
            get
            {
                return movingHead.Tilt;
            }
            set
            {
                movingHead.Tilt = value;
            }
        }

        // Dimmer
        public double Intensity
        {
            get
            {
                return dimmer.Intensity;
            }
            set
            {
                dimmer.Intensity = value;
            }
        }

        // Shutter
        public ChannelInterval ShutterValue
        {
            get
            {
                return shutter.ShutterValue;
            }
            set
            {
                shutter.ShutterValue = value;
            }
        }

        // Zoom Focus
        public double Focus
        {
            get
            {
                return zoomFocus.Focus;
            }
            set
            {
                zoomFocus.Focus = value;
            }
        }
        public double Zoom
        {
            get
            {
                return zoomFocus.Zoom;
            }
            set
            {
                zoomFocus.Zoom = value;
            }
        }

        // CMY
        public float Cyan
        {
            // Cyan, Magenta and Yellow are floats forwarded to cmy, unlike the doubles used by
            // pan, tilt, dimmer, zoom and focus; no conversion happens here.
            get
            {
                return cmy.Cyan;
            }
            set
            {
                cmy.Cyan = value;
            }
        }

        public float Magenta
        {
            get
            {
                return cmy.Magenta;
            }
            set
            {
                cmy.Magenta = value;
            }
        }

        public float Yellow
        {
            get
            {
                return cmy.Yellow;
            }
            set
            {
                cmy.Yellow = value;
            }
        }
        
        // Iris
        public object IrisValue
        {
            // Iris, prism, gobo index, frost and CTC values are typed object, so this class
            // neither checks nor converts them; each helper decides what it accepts.
            get
            {
                return iris.IrisValue;
            }
            set
            {
                iris.IrisValue = value;
            }
        }

        // Prism
        public object PrismValue
        {
            get
            {
                return prism.PrismValue;
            }
            set
            {
                prism.PrismValue = value;
            }
        }

        // GoboIndex
        public object GoboIndexValue
        {
            get
            {
                return goboIndex.GoboIndexValue;
            }
            set
            {
                goboIndex.GoboIndexValue = value;
            }
        }

        // Frost
        public object FrostValue
        { 
            get
            {
                return frost.FrostValue;
            }
            set
            {
                frost.FrostValue = value;
            }
        }

        // Serial
        public string SerialNumber 
        { 
            get
            {
                return serial.SerialNumber;
            }
            set
            {
                serial.SerialNumber = value;
            }
        }

        public bool SerialNumberUpdate()
        {
            return serial.SerialNumberUpdate();
        }

        // Fan Mode
        public FanModeElement FanModeValue
        {
            get
            {
                return fanMode.FanModeValue;
            }
            set
            {
                fanMode.FanModeValue = value;
            }
        }

        // CTC
        public ushort CTCChannel => 6;
        /// <summary>
        /// CTC state lives in its own helper, separate from cmy, even though CTCChannel is the same
        /// channel 6 as CTOChannel.
        /// </summary>
        public object CTCValue 
        { 
            get
            {
                return ctc.CTCValue;
            }
            set
            {
                ctc.CTCValue = value;
            }
        }
        public (byte min, byte max) CTCRange => (0, 244);
        public List<CTCFunction> CTCFunctions => new List<CTCFunction>
        {
            new CTCFunction
            {
                Name = "10000k",
                Range = (245, 255),
            },
        };

        // Simple Errors
        public List<SimpleError> Errors => simpleErrors.Errors;

        /// <summary>
        /// Handlers are attached to the simpleErrors event, the same forwarding pattern as
        /// FanModeUpdated.
        /// </summary>
        public event Action ErrorsUpdated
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

        // Internal Devices
        public List<InternalDeviceCounter> _internalDeviceCounters = new List<InternalDeviceCounter>
        {
            new InternalDeviceCounter() { Name = "Pan Compensation", Channel = 0x00 },
            new InternalDeviceCounter() { Name = "Tilt Compensation", Channel = 0x01 },
            new InternalDeviceCounter() { Name = "Gobo Rot Compensation", Channel = 0x02 },
            new InternalDeviceCounter() { Name = "Cyan Compensation", Channel = 0x03 },
            new InternalDeviceCounter() { Name = "Magenta Compensation", Channel = 0x04 },
            new InternalDeviceCounter() { Name = "Yellow Compensation", Channel = 0x05 },
            new InternalDeviceCounter() { Name = "CTO Compensation", Channel = 0x06 },
            new InternalDeviceCounter() { Name = "Frost Compensation", Channel = 0x07 },
            new InternalDeviceCounter() { Name = "Prism Compensation", Channel = 0x08 },
            new InternalDeviceCounter() { Name = "Zoom Compensation", Channel = 0x09 },
            new InternalDeviceCounter() { Name = "Focus Compensation", Channel = 0x0a },
            new InternalDeviceCounter() { Name = "Color Wheel Compensation", Channel = 0x0b },
            new InternalDeviceCounter() { Name = "Gobo Fix Compensation", Channel = 0x0c },
            new InternalDeviceCounter() { Name = "Iris Compensation", Channel = 0x0d },
        };
        /// <summary>
        /// Unlike the other lists, this returns one stored list, so counter values written by
        /// UpdateInternalDeviceCounters stay visible to later reads. Channel here is the position
        /// in the counters reply, 0x00 to 0x0d.
        /// </summary>
        public List<InternalDeviceCounter> InternalDeviceCounters => _internalDeviceCounters;

        // DMX Personality
        public string currentDMXPersonality { get { return dmxPersonality.getCurrentPersonality(); } }

        #endregion

        /// <summary>
        /// The base constructor runs first with the raw RDM device. The helpers are created
        /// afterwards, so nothing in the base constructor can reach them.
        /// </summary>
        public G_7_Spot(RDMLib.Models.Device dev) : base(dev)
        {
            movingHead = new MovingHead(this);
            dimmer = new Dimmer(this);
            shutter = new Shutter(this);
            zoomFocus = new ZoomFocus(this);
            cmy = new CMY(this);
            iris = new Iris(this);
            prism = new Prism(this);
            goboIndex = new GoboIndex(this);
            frost = new Frost(this);
            fanMode = new FanMode(this);
            serial = new Serial(this);
            ctc = new CTC(this);
            simpleErrors = new SimpleErrors(this);
            fixtureType = new Groups.FixtureType(this);
            uid = new UniqueId(this);
            dmxPersonality = new DMXPersonality(this);
        }

        /// <summary>
        /// Builds a fixture from a locally made RDM device carrying only a description and a DMX
        /// footprint. IsVirtual is assigned by the object initializer, which runs only after the
        /// constructor, helper creation included, has finished.
        /// </summary>
        public static G_7_Spot GetVirtualDevice()
        {
            return new G_7_Spot(new RDMLib.Models.Device(){
                DeviceDescription = "Virtual G7-Spot",
                DeviceInfo = new DeviceInfo()
                {
                    DMXFootprint = 0x16
                }
            })
            {
                IsVirtual = true
            };
        }

        /// <summary>
        /// Builds a new G_7_Spot over the RDM device of an existing model; its helpers are new
        /// instances, not shared with dev.
        /// </summary>
        public G_7_Spot(global::EvdeDor.Models.Device dev): this(dev.RDMDevice)
        {

        }

        #region Effect Adjust

        /// <summary>
        /// Saves the current adjustments on the fixture and confirms them by reading them back. The
        /// backup is taken before any confirmation, so it holds the new values even if every
        /// attempt fails. Up to ten rounds each read back the values and, on a mismatch or no
        /// reply, push the save package again; after the tenth round the method returns without any
        /// error signal.
        /// </summary>
        public void EffectAdjustSave()
        {
            //sending backup to the G7-Spot
            EffectAdjustBackupValues = new List<short>(EffectAdjustLastRecieved);
            // The same package object is pushed again on each retry.
            var SaveBackup = new RDMLib.Packages.SetEffectAdjustPackage(RDMDevice.UID, EffectAdjustLastRecieved, true);
            RDMLib.RDMLib.Writer.PushToQueue(SaveBackup);

            //check if save operation was successful, if not resend package
            for (int tryCount = 0; tryCount < 10; tryCount++)
            {
                var retrievePackage = new RDMLib.Packages.GetEffectAdjustPackage(RDMDevice.UID, true);
                // A null result means no reply was obtained, which counts as a failed round.
                retrievePackage = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.GetEffectAdjustPackage>(retrievePackage, 500, 10);

                if (retrievePackage != null)
                {
                    bool isEqual = true;
                    // The loop runs over the read-back's length, so a shorter reply compares only
                    // its own entries, and an empty one counts as equal.
                    for (int i = 0; i < retrievePackage.CalibrationData.Count; i++)
                    {
                        // &= keeps isEqual false once any pair differs: with a read-back of [3, 5]
                        // and last received values of [3, 6], it goes true, then false.
                        isEqual &= retrievePackage.CalibrationData[i] == EffectAdjustLastRecieved[i];
                    }

                    if (isEqual)
                    {
                        return;
                    }
                }

                // Reached on a mismatch or a missing reply; the next round's read-back checks this
                // resend.
                RDMLib.RDMLib.Writer.PushToQueue(SaveBackup);
            }           
        }

        /// <summary>
        /// Restores the values saved by the last EffectAdjustSave. For each backup index i, the
        /// channel whose Channel equals i gets the backup value through SetValue(value, false,
        /// true), and indexes without a channel are passed over. Then EffectAdjustLastRecieved
        /// becomes a copy of the backup, so a later save sends the restored list.
        /// </summary>
        public void EffectAdjustRevert()
        {
            //Fill EffectAdjustLastRecieved with backup values for UI display update
            for (int i = 0; i < EffectAdjustBackupValues.Count; i++)
            {
                // EffectAdjustChannels builds a new list on every access, so this test and the
                // lookup below each create a fresh set of channel objects, and SetValue acts on a
                // newly made channel object.
                if (EffectAdjustChannels.Where(o => o.Channel == i).Count() > 0)
                {
                    EffectAdjustChannels.Where(o => o.Channel == i).First().SetValue(EffectAdjustBackupValues[i], false, true);
                }
            }      

            // A copy, not the same list, so later edits to EffectAdjustLastRecieved leave the
            // backup intact.
            EffectAdjustLastRecieved = new List<short>(EffectAdjustBackupValues);
        }

        #endregion

        #region UI Features
        /// <summary>
        /// Sends the request, then waits up to 500 ms for a reply of the same package type from
        /// this device's UID; null means no reply arrived in time, otherwise the raw reset bytes
        /// are returned.
        /// </summary>
        public byte[] GetResetStatus()
        {
            var getResetStatus = new RDMLib.Packages.GetDeviceResetStatus(RDMDevice.UID);
            RDMLib.RDMLib.Writer.PushToQueue(getResetStatus);
            var response = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<RDMLib.Packages.GetDeviceResetStatus>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
            if (response == null)
                return null;
            return response.ResetBytes;
        }

        /// <summary>
        /// Same request-and-wait pattern; on timeout it returns 0, which callers cannot tell apart
        /// from a reply whose value is 0.
        /// </summary>
        public ushort GetDisplayTest()
        {
            var getDisplayTest = new RDMLib.Packages.GetLedDisplayTest(RDMDevice.UID);
            RDMLib.RDMLib.Writer.PushToQueue(getDisplayTest);

            var response = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<RDMLib.Packages.GetLedDisplayTest>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));

            if (response == null)
                return 0;

            return response.DisplayTest;
        }

        public void SetDisplayTest(SetDisplay value)
        {
            // The SetDisplay value is cast to its ushort number and queued without waiting for any
            // reply.
            var setDisplayTest = new RDMLib.Packages.SetLedDisplayTest(RDMDevice.UID, (ushort)value);
            RDMLib.RDMLib.Writer.PushToQueue(setDisplayTest);
        }

        public void SetPwmChannel(int channel, ushort value)
        {
            // The count argument is PwmChannels.Count - 1, which is 4 with the five entries
            // listed; channel and value pass through with no check here.
            var package = new RDMLib.Packages.SetPwmOutputArrayPackage(RDMDevice.UID, PwmChannels.Count - 1, channel, value);
            RDMLib.RDMLib.Writer.PushToQueue(package);
        }

        public void SetDefaultSettings()
        {
            // Looks up the Standard personality by exact, case-sensitive name; First would throw
            // if none matched, but DMXPersonalities always contains it. Only the personality is
            // reset by this method.
            DMXPersonalities.Where(o => o.Name.Equals("Standard")).First().ActivatePersonality();
            UpdateDmxInfo();
        }

        public void StartBurnIn()
        {
        }

        public void StopBurnIn()
        {
        }
        #endregion

        /// <summary>
        /// Requests all counters in one package and copies them into InternalDeviceCounters by
        /// position. A null reply returns early and leaves every stored value as it was.
        /// </summary>
        public void UpdateInternalDeviceCounters()
        {
            var package = new RDMLib.Packages.Get.GetInternalDeviceCountersPackage(RDMDevice.UID);

            //Sending request to the fixture
            package = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.Get.GetInternalDeviceCountersPackage>(package, 200, 10);

            //Checking if response is null; probably package was not forwarded to fixture
            if (package == null)
                return;

            //Filling the DeviceCounters of the devices with values of incoming package
            for (int i = 0; i < package.Counters.Count; i++)
            {
                // Reply position i maps to the counter whose Channel is i; positions beyond 0x0d,
                // the highest listed, have no counter and are ignored.
                var counter = InternalDeviceCounters.Where(o => o.Channel == i);

                if (counter.Count() != 0)
                    counter.First().Value = package.Counters[i];
            }
        }
    }

}

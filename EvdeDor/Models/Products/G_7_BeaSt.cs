/*
 * Models one moving-head fixture reached over RDM and maps its DMX channels, wheels, gobo index,
 * strobe functions and effect-adjust slots as fixed tables, most rebuilt as new lists on every
 * read. Live values such as pan, tilt, intensity, shutter, strobe, fan mode and fixture type are
 * not stored here; they are forwarded to group objects created in the constructor, each handed a
 * reference back to this device. Event accessors also forward to those groups, so subscribing
 * before the constructor has run is not possible. Direct RDM requests build packages addressed to
 * RDMDevice.UID, push them through Writer, and read replies through Reader or
 * Writer.SendAndRecievePackage with short timeouts and bounded retries. Only the unique IDs and
 * the internal counter list are kept between reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using static EvdeDor.Structures.Enums;
using RDMLib;
using RDMLib.Models;
using RDMLib.Packages;
using RDMLib.Packages.Get;
using static RDMLib.RDMLib;

namespace EvdeDor.Models.Products
{
    public class G_7_BeaSt : Device, IMovingHead, IDimmer, IShutter, IWheels, IGoboIndex, IResetStatus,
        IDisplayTest, IEffectAdjustValue, IPwmOutput, ISerialNumber, IUniqueId, IFanMode, IDefaultSettings, IDMXPersonality, ISimpleErrors,
        IInternalDeviceCounters, ICollimation, IStrobe, ISetFixtureType

    {
        /// <inheritdoc />
        public Device Device { get { return this; } }

        /// <inheritdoc />
        public ChannelResolution PanResolution { get { return ChannelResolution.bit16; } }
        /// <inheritdoc />
        public byte[] PanChannel { get { return new byte[] { 5, 6 }; } }
        /// <inheritdoc />
        public int[] PanRange { get { return new int[] { 0, 620 }; } }

        /// <inheritdoc />
        public ChannelResolution TiltResolution { get { return ChannelResolution.bit16; } }
        /// <inheritdoc />
        public byte[] TiltChannel { get { return new byte[] { 7, 8 }; } }
        /// <inheritdoc />
        public int[] TiltRange { get { return new int[] { 0, 185 }; } }

        /// <inheritdoc />
        public ushort IntensityChannel { get { return 2; } }

        /// <inheritdoc />
        public ushort ShutterChannel { get { return 1; } }

        /// <inheritdoc />
        public List<ChannelInterval> ShutterOptions
        {
            // Returns a new list on each read, so a caller that edits the returned list does not
            // change what the next read returns.
            get
            {
                return new List<ChannelInterval>()
                {
                    new ChannelInterval(){Name = @"Closed", Range = new byte[]{0, 4} },
                    new ChannelInterval(){Name = @"Open", Range = new byte[]{5, 9} },
                    new ChannelInterval(){Name = @"Strobe fast to slow", Range = new byte[]{10, 54} },
                    new ChannelInterval(){Name = @"Random Strobe", Range = new byte[]{55, 79} },
                    new ChannelInterval() {Name = @"Pulse Up", Range = new byte[]{80,84}},
                    new ChannelInterval() {Name = @"Pulse Down", Range = new byte[]{85,89}},
                    new ChannelInterval() {Name = @"Pulse Up Down", Range = new byte[]{90,94}},
                    new ChannelInterval() {Name = @"Ranom pulse up", Range = new byte[]{95,99}},
                    new ChannelInterval() {Name = @"Random Pulse down", Range = new byte[]{100,104}},
                    new ChannelInterval() {Name = @"Random Pulse Up Pown", Range = new byte[]{105,109}},
                    new ChannelInterval() {Name = @"Wave Up Down", Range = new byte[]{235,239}},
                    new ChannelInterval() {Name = @"Wave Up", Range = new byte[]{240,244}},
                    new ChannelInterval() {Name = @"Wave Dwon", Range = new byte[]{245,249}},

                };
            }
        }

        /// <inheritdoc />
        public List<object> PwmChannels
        {
            // Entries are anonymous objects, so callers can only reach Id and Name through
            // reflection or dynamic. SetPwmChannel uses the count of this list, so adding or
            // removing an entry changes the value it sends.
            get 
            {
                return new List<object>()
                {
                    new {Id = 0, Name = "Off"},
                    new {Id = 1, Name = "White 1"},
                    new {Id = 2, Name = "White 2"},
                    new {Id = 3, Name = "White 3"},
                    new {Id = 4, Name = "White 4"}
                };
            }
        }

        /// <summary>
        /// Lazily filled cache for UniqueId; null until the property is first read.
        /// </summary>
        private string[] _uniqueId;
        /// <inheritdoc />
        public string[] UniqueId
        {
            get {
                // The first read blocks on GetUniqueId, which waits up to 500 ms per reply.
                // GetUniqueId always returns an array, possibly empty, and never null, so an empty
                // result is cached too and this property never queries the device again.
                if (_uniqueId == null) _uniqueId = GetUniqueId();
                return _uniqueId;
            }
        }

        /// <inheritdoc />
        public List<Wheel> Wheels
        {
            // Builds three new Wheel objects on every read; each one receives this device so it
            // can act on it.
            get 
            {
                return new List<Wheel>()
                {
                    new Wheel(this)
                    {
                        // Each gobo segment covers ten DMX values, for example Gobo 4 is 40 to 49
                        // and its shake variant is 160 to 169.
                        Channel = 9,
                        Name = "Rotating Gobo",
                        Segments = new List<WheelSegment>()
                        {
                            new WheelSegment(){Name = "Opem", Range = (0, 9)},
                            new WheelSegment(){Name = "Gobo 1", Range = (10, 19)},
                            new WheelSegment(){Name = "Gobo 2", Range = (20, 29)},
                            new WheelSegment(){Name = "Gobo 3", Range = (30, 39)},
                            new WheelSegment(){Name = "Gobo 4", Range = (40, 49)},
                            new WheelSegment(){Name = "Gobo 5", Range = (50, 59)},
                            new WheelSegment(){Name = "Gobo 6", Range = (60, 69)},
                            new WheelSegment(){Name = "Gobo 1 + - Adjust", Range = (70, 79)},
                            new WheelSegment(){Name = "Gobo 2 + - Adjust", Range = (80, 89)},
                            new WheelSegment(){Name = "Gobo 3 + - Adjust", Range = (90, 99)},
                            new WheelSegment(){Name = "Gobo 4 + - Adjust", Range = (100, 109)},
                            new WheelSegment(){Name = "Gobo 5 + - Adjust", Range = (110, 119)},
                            new WheelSegment(){Name = "Gobo 6 + - Adjust", Range = (120, 129)},
                            new WheelSegment(){Name = "Gobo 1 Shake", Range = (130, 139)},
                            new WheelSegment(){Name = "Gobo 2 Shake", Range = (140, 149)},
                            new WheelSegment(){Name = "Gobo 3 Shake", Range = (150, 159)},
                            new WheelSegment(){Name = "Gobo 4 Shake", Range = (160, 169)},
                            new WheelSegment(){Name = "Gobo 5 Shake", Range = (170, 179)},
                            new WheelSegment(){Name = "Gobo 6 Shake\t", Range = (180, 189)},
                            new WheelSegment(){Name = "Scroll CCW Fast to Slow", Range = (190, 199)},
                            new WheelSegment(){Name = "Scroll CW Slow to Fast", Range = (200, 209)},
                            new WheelSegment(){Name = "Gobo 3 - 6 Bounce Slow -> Fast", Range = (210, 219)}
                        }
                    },
                    new Wheel(this)
                    {
                        Channel = 3,
                        Name = "Color Wheel 1",
                        Segments = new List<WheelSegment>()
                        {
                            new WheelSegment(){Name = "Open", Range = (0, 9)},
                            new WheelSegment(){Name = "Color 1", Range = (10, 19)},
                            new WheelSegment(){Name = "Color 2", Range = (20, 29)},
                            new WheelSegment(){Name = "Color 3", Range = (30, 39)},
                            new WheelSegment(){Name = "Color 4", Range = (40, 49)},
                            new WheelSegment(){Name = "Color 5", Range = (50, 59)},
                            new WheelSegment(){Name = "Color 6", Range = (60, 69)},
                            new WheelSegment(){Name = "Color 7", Range = (70, 79)},
                            new WheelSegment(){Name = "Color 8", Range = (80, 89)},
                            new WheelSegment(){Name = "Color 9", Range = (90, 99)},
                            new WheelSegment(){Name = "Open to Color 1 Fade", Range = (101, 109)},
                            new WheelSegment(){Name = "Color 1  To Color 2 Fade", Range = (111, 119)},
                            new WheelSegment(){Name = "Color 2 To Color 2 Fade", Range = (121, 129)},
                            new WheelSegment(){Name = "Color 3  To Color 4 Fade", Range = (131, 139)},
                            new WheelSegment(){Name = "Color 4  To Color 5 Fade", Range = (141, 149)},
                            new WheelSegment(){Name = "Color 5  To Color 6 Fade", Range = (151, 159)},
                            new WheelSegment(){Name = "Color 6  To Color 7 Fade", Range = (161, 169)},
                            new WheelSegment(){Name = "Color 7  To Color 8 Fade", Range = (171, 179)},
                            new WheelSegment(){Name = "Color 8  To Color 9 Fade", Range = (181, 189)},
                            new WheelSegment(){Name = "Color 9  To Open Fade", Range = (191, 199)},
                            new WheelSegment(){Name = "Scroll CCW Fast to Slow", Range = (201, 227)},
                            new WheelSegment(){Name = "Scroll Stop", Range = (228, 228)},
                            new WheelSegment(){Name = "Scroll CW Slow to Fast", Range = (229, 255)}
                        }
                    },
                    new Wheel(this)
                    {
                        Channel = 4,
                        Name = "Color Wheel 2",
                        Segments = new List<WheelSegment>()
                        {
                            new WheelSegment(){Name = "Open", Range = (0, 9)},
                            new WheelSegment(){Name = "Color 1", Range = (10, 19)},
                            new WheelSegment(){Name = "Color 2", Range = (20, 29)},
                            new WheelSegment(){Name = "Color 3", Range = (30, 39)},
                            new WheelSegment(){Name = "Color 4", Range = (40, 49)},
                            new WheelSegment(){Name = "Color 5", Range = (50, 59)},
                            new WheelSegment(){Name = "Color 6", Range = (60, 69)},
                            new WheelSegment(){Name = "Color 7", Range = (70, 79)},
                            new WheelSegment(){Name = "Color 8", Range = (80, 89)},
                            new WheelSegment(){Name = "Color 9", Range = (90, 99)},
                            new WheelSegment(){Name = "Open to Color 1 Fade", Range = (101, 109)},
                            new WheelSegment(){Name = "Color 1  To Color 2 Fade", Range = (111, 119)},
                            new WheelSegment(){Name = "Color 2 To Color 2 Fade", Range = (121, 129)},
                            new WheelSegment(){Name = "Color 3  To Color 4 Fade", Range = (131, 139)},
                            new WheelSegment(){Name = "Color 4  To Color 5 Fade", Range = (141, 149)},
                            new WheelSegment(){Name = "Color 5  To Color 6 Fade", Range = (151, 159)},
                            new WheelSegment(){Name = "Color 6  To Color 7 Fade", Range = (161, 169)},
                            new WheelSegment(){Name = "Color 7  To Color 8 Fade", Range = (171, 179)},
                            new WheelSegment(){Name = "Color 8  To Color 9 Fade", Range = (181, 189)},
                            new WheelSegment(){Name = "Color 9  To Open Fade", Range = (191, 199)},
                            new WheelSegment(){Name = "Scroll CCW Fast to Slow", Range = (201, 227)},
                            new WheelSegment(){Name = "Scroll Stop", Range = (228, 228)},
                            new WheelSegment(){Name = "Scroll CW Slow to Fast", Range = (229, 255)}
                        }
                    }

                };
            }
        }

        /// <inheritdoc />
        public GoboIndexResolutionEnum GoboIndexResolution => GoboIndexResolutionEnum.bit16;

        /// <inheritdoc />
        public List<byte> GoboIndexChannel => new List<byte>() { 10, 11 };

        /// <inheritdoc />
        public (ushort, ushort) GoboIndexRange => (512, 49151);
        /// <inheritdoc />
        public List<GoboIndexFunction> GoboIndexFunctions
        {
            // Rebuilt on every read, like the other function tables.
            get
            {
                // These ranges are 16-bit values read from channels 10 and 11. They leave 512 to
                // 49151 unassigned, which is exactly GoboIndexRange, so the indexed position sits
                // between No Index and Rotate CW.
                return new List<GoboIndexFunction>
                {
                    new GoboIndexFunction{Name = "No Index", Range = (0, 511)},
                    new GoboIndexFunction{Name = "Rotate CW", Range = (49152,57087)},
                    new GoboIndexFunction{Name = "Stop", Range = (57088, 57599)},
                    new GoboIndexFunction{Name = "Rotate CCW", Range = (57600, 65535)}
                };
            }
        }

        /// <inheritdoc />
        public List<short> EffectAdjustBackupValues { get; set; }

        /// <inheritdoc />
        public List<short> EffectAdjustLastRecieved { get; set; }

        /// <inheritdoc />
        public List<EffectAdjustChannel> EffectAdjustChannels
        {
            // Each read creates new EffectAdjustChannel objects tied to this device.
            get
            {
                // Channel here is a slot index into the effect-adjust value lists, not the wheel's
                // DMX channel. EffectAdjustRevert pairs backup value i with the entry whose
                // Channel equals i, so slot 6 goes to Pan and slot 28 to Color Wheel 1.
                return new List<EffectAdjustChannel>()
                {
                    new EffectAdjustChannel(this){Name = "Pan", Channel = 6},
                    new EffectAdjustChannel(this){Name = "Tilt", Channel = 7},
                    new EffectAdjustChannel(this){Name = "Rotating Gobo", Channel = 10},
                    new EffectAdjustChannel(this){Name = "Collimator", Channel = 14},
                    new EffectAdjustChannel(this){Name = "Strobe 1", Channel = 16},
                    new EffectAdjustChannel(this){Name = "Strobe 2", Channel = 17},
                    new EffectAdjustChannel(this){Name = "Strobe 3", Channel = 19},
                    new EffectAdjustChannel(this){Name = "Strobe 4", Channel = 20},
                    new EffectAdjustChannel(this){Name = "Color Wheel 1", Channel = 28},
                    new EffectAdjustChannel(this){Name = "Color Wheel 2", Channel = 29},
                    new EffectAdjustChannel(this){Name = "Beam 1", Channel = 30},
                    new EffectAdjustChannel(this){Name = "Beam 2", Channel = 31},
                    new EffectAdjustChannel(this){Name = "Beam 3", Channel = 32}
                };
            }
        }


        /// <summary>
        /// These group objects hold the live state behind the forwarding properties and events
        /// below. All of them are assigned in the constructor, and each is created with this
        /// device.
        /// </summary>
        Groups.MovingHead movingHead;
        Groups.Dimmer dimmer;
        Groups.Shutter shutter;
        Groups.GoboIndex goboIndex;
        Groups.FanMode fanMode;
        Groups.Serial serial;
        Groups.SimpleErrors simpleErrors;
        Collimation collimation;
        Groups.Strobe strobe;
        Groups.FixtureType fixtureType;
        Groups.DMXPersonality dmxPersonality;

        /// <summary>
        /// Names pair with the small integer values 0 to 3 carried by each element; a new list is
        /// built on each read.
        /// </summary>
        public List<FanModeElement> FanModes { get
            {
                return new List<FanModeElement>()
                {
                    new FanModeElement{ Name = "Auto", Value = 0},
                    new FanModeElement{ Name = "Silent", Value = 1},
                    new FanModeElement{ Name = "Max Power", Value = 2},
                    new FanModeElement{ Name = "Always 100%", Value = 3},
                };
            } }

        /// <summary>
        /// Only one personality exists. SetDefaultSettings looks it up by the exact name
        /// "Standard", so renaming it would make that lookup throw.
        /// </summary>
        public List<DMXPersonality> DMXPersonalities { get
            {
                return new List<DMXPersonality>()
                {
                    new DMXPersonality(this) {Name = "Standard", Value = 1}
                };
            } }

        /// <summary>
        /// This is the DMX channel for collimation. Both Collimation properties below go through the
        /// collimation group.
        /// </summary>
        public ushort CollimationChannel => 12;

        /// <summary>
        /// Created once per instance, unlike the list properties that are rebuilt on each read.
        /// Values written by UpdateInternalDeviceCounters therefore stay on these objects and can
        /// be seen through InternalDeviceCounters. Channel is the position of the counter in the
        /// device's counters reply.
        /// </summary>
        public List<InternalDeviceCounter> _internalDeviceCounters = new List<InternalDeviceCounter>
        {
            new InternalDeviceCounter() {Name = "Pan Compensation", Channel = 0},
            new InternalDeviceCounter() {Name = "Tilt Compensation", Channel = 1},
            new InternalDeviceCounter() {Name = "Color 1 Compensation", Channel = 2},
            new InternalDeviceCounter() {Name = "Color 2 Compensation", Channel = 3},
            new InternalDeviceCounter() {Name = "Gobo Rot Select Compensation", Channel = 4},
            new InternalDeviceCounter() {Name = "Gobo Rot Compensation", Channel = 5},
            new InternalDeviceCounter() {Name = "Collimator Compensation", Channel = 6}
        };

        /// <inheritdoc />
        public byte StrobeDimmerChannel => 15;

        /// <inheritdoc />
        public byte StrobeDurationChannel => 16;

        /// <inheritdoc />
        public byte StrobeRateChannel => 17;

        /// <inheritdoc />
        public byte StrobeEffectChannel => 18;

        /// <inheritdoc />
        public event Action StrobeFunctionChanged
        {
            // Handlers are attached to the strobe group, so they are raised by that group, not by
            // this class.
            add { strobe.StrobeFunctionChanged += value; }
            remove { strobe.StrobeFunctionChanged -= value; }
        }

        /// <inheritdoc />
        public event Action FanModeUpdated
        {
            // Forwards the subscription to the fan mode group created in the constructor.
            add { fanMode.FanModeUpdated += value; }
            remove { fanMode.FanModeUpdated -= value; }
        }

        /// <summary>
        /// Passes the raw RDM device to the base class and then builds every group. Each group gets
        /// this instance, so the groups can read the channel maps defined above.
        /// </summary>
        public G_7_BeaSt(RDMLib.Models.Device dev) : base(dev)
        {
            movingHead = new Groups.MovingHead(this);
            dimmer = new Groups.Dimmer(this);
            shutter = new Groups.Shutter(this);
            goboIndex = new Groups.GoboIndex(this);
            fanMode = new Groups.FanMode(this);
            serial = new Groups.Serial(this);
            simpleErrors = new Groups.SimpleErrors(this);
            collimation = new Collimation(this);
            strobe = new Groups.Strobe(this);
            fixtureType = new Groups.FixtureType(this);
            dmxPersonality = new Groups.DMXPersonality(this);
        }

        /// <summary>
        /// This is to get a virtual device, use this when doing tests on updates
        /// </summary>
        /// <returns></returns>
        public static G_7_BeaSt GetVirtualDevice()
        {
            // Builds a device with no hardware behind it, with a DMX footprint of 22. IsVirtual is
            // set only after the constructor returns, so the groups are created while it is still
            // false.
            var v = new G_7_BeaSt(new RDMLib.Models.Device() { DeviceDescription = "Virtual G7-BeaSt", DeviceInfo = new DeviceInfo() { DMXFootprint = 22 } });
            v.IsVirtual = true;
            return v;
        }

        /// <summary>
        /// Wraps the RDM device of an existing Device in a new instance with its own group objects;
        /// no group state is shared with the wrapper passed in.
        /// </summary>
        public G_7_BeaSt(Device dev) : this(dev.RDMDevice)
        {
        }

        /// <inheritdoc />
        public ChannelInterval ShutterValue { get { return shutter.ShutterValue; } set { shutter.ShutterValue = value; } }

        /// <inheritdoc />
        public double Intensity { get { return dimmer.Intensity; } set { dimmer.Intensity = value; } }

        /// <inheritdoc />
        public double Pan { get { return movingHead.Pan; } set { movingHead.Pan = value; } }

        /// <inheritdoc />
        public double Tilt { get { return movingHead.Tilt; } set { movingHead.Tilt = value; } }
        /// <inheritdoc />
        public double Collimation { get { return collimation.CollimationValue; } set { collimation.CollimationValue = value; } }

        /// <inheritdoc />
        public object GoboIndexValue { get { return goboIndex.GoboIndexValue; } set { goboIndex.GoboIndexValue = value; } }

        /// <inheritdoc />
        public string SerialNumber { get { return serial.SerialNumber; } set { serial.SerialNumber = value; } }

        /// <inheritdoc />
        public bool SerialNumberUpdate()
        {
            // The serial group performs the update and reports success.
            return serial.SerialNumberUpdate();
        }

        /// <inheritdoc />
        public FanModeElement FanModeValue { get { return fanMode.FanModeValue; } set { fanMode.FanModeValue = value; } }

        /// <inheritdoc />
        public List<SimpleError> Errors { get { return simpleErrors.Errors; } }

        /// <inheritdoc />
        public event Action ErrorsUpdated { add { simpleErrors.ErrorsUpdated += value; } remove { simpleErrors.ErrorsUpdated -= value; } }



        /// <inheritdoc />
        double ICollimation.Collimation { get { return collimation.CollimationValue; } set { collimation.CollimationValue = value; } }

        /// <inheritdoc />
        public List<InternalDeviceCounter> InternalDeviceCounters { get { return _internalDeviceCounters; } }

        /// <inheritdoc />
        public double StrobeDuration
        {
            // Strobe duration, dimmer and rate are all held by the strobe group. Channels 15 to 17
            // above only describe where they live on the fixture.
            get { return strobe.StrobeDuration; }
            set { strobe.StrobeDuration = value; }
        }
        /// <inheritdoc />
        public double StrobeDimmer
        {
            get { return strobe.StrobeDimmer; }
            set { strobe.StrobeDimmer = value; }
        }

        /// <inheritdoc />
        public double StrobeRate
        {
            get { return strobe.StrobeRate; }
            set { strobe.StrobeRate = value; }
        }

        /// <inheritdoc />
        public List<StrobeFunction> StrobeFunctions
        {
            get
            {
                // Each function spans ten DMX values except Control Individual Pix Strobe at 220
                // to 235, TBA at 236 to 249 and No Strobe at 250 to 255. Together the ranges cover
                // 0 to 255 with no gaps.
                return new List<StrobeFunction>
                {
                    new StrobeFunction {Name = "Strobe", Range = (0, 9)},
                    new StrobeFunction {Name = "Random pix", Range = (10, 19)},
                    new StrobeFunction {Name = "Strobe turn off beam", Range = (20, 29)},
                    new StrobeFunction {Name = "Random Strobe", Range = (30, 39)},
                    new StrobeFunction {Name = "Random Strobe Turn Off Beam", Range = (40, 49)},
                    new StrobeFunction {Name = "Strobe Flicker", Range = (50, 59)},
                    new StrobeFunction {Name = "Strobe Lightning", Range = (60, 69)},
                    new StrobeFunction {Name = "Spikes", Range = (70, 79)},
                    new StrobeFunction {Name = "Random Blind ", Range = (80, 89)},
                    new StrobeFunction {Name = "Halogen Decay", Range = (90, 99)},
                    new StrobeFunction {Name = "Halogen Attack and Decay", Range = (100, 109)},
                    new StrobeFunction {Name = "Halogen Attack ", Range = (110, 119)},
                    new StrobeFunction {Name = "Random Pix Pulse", Range = (120, 129)},
                    new StrobeFunction {Name = "Random Pix Intensity Strobe", Range = (130, 139)},
                    new StrobeFunction {Name = "Spinning pix CCW", Range = (140, 149)},
                    new StrobeFunction {Name = "Spinning pix CW", Range = (150, 159)},
                    new StrobeFunction {Name = "Spinning Pix CCW decay", Range = (160, 169)},
                    new StrobeFunction {Name = "Spinning Pix CW decay", Range = (170, 179)},
                    new StrobeFunction {Name = "Spinning Pix CCW Attack decay", Range = (180, 189)},
                    new StrobeFunction {Name = "Spinning Pix CW Attack decay", Range = (190, 199)},
                    new StrobeFunction {Name = "Spinning Pix CCW Attack", Range = (200, 209)},
                    new StrobeFunction {Name = "Spinning Pix CW Attack", Range = (210, 219)},
                    new StrobeFunction {Name = "Control Individual Pix Strobe", Range = (220, 235)},
                    new StrobeFunction {Name = "TBA", Range = (236, 249)},
                    new StrobeFunction {Name = "No Strobe", Range = (250, 255)}
                };
            }
        }

        /// <inheritdoc />
        public StrobeFunction ActiveStrobeFunction
        {
            // The active function is held by the strobe group, which also raises
            // StrobeFunctionChanged.
            get { return strobe.ActiveStrobeFunction; }
            set { strobe.ActiveStrobeFunction = value; }
        }
        /// <summary>
        /// Four per-pixel strobe dimmer channels, 19 to 22, rebuilt as new objects on each read.
        /// </summary>
        public List<StrobeDimmerChannel> DimmerChannels
        {
            get
            {
                return new List<StrobeDimmerChannel>()
                {
                    new StrobeDimmerChannel(this){Channel = 19},
                    new StrobeDimmerChannel(this){Channel = 20},
                    new StrobeDimmerChannel(this){Channel = 21},
                    new StrobeDimmerChannel(this){Channel = 22}
                };
            }
        }

        /// <summary>
        /// Index 0 is Spot and index 1 is BeaSt; the fixture type group works from these entries.
        /// </summary>
        public List<Interfaces.FixtureType> SupportedFixtureTypes
        {
            get
            {
                return new List<Interfaces.FixtureType>
                {
                    new Interfaces.FixtureType(){Index = 0, Label = "Spot"},
                    new Interfaces.FixtureType(){Index = 1, Label = "BeaSt"}
                };
            }
        }

        /// <inheritdoc />
        public Interfaces.FixtureType FixtureType
        {
            // Reading and writing both go through the fixture type group.
            get { return fixtureType.Type; }
            set { fixtureType.Type = value; }
        }

        /// <inheritdoc />
        public string currentDMXPersonality
        {
            // Asks the personality group on every read; the result is not cached.
            get { return dmxPersonality.getCurrentPersonality(); }
        }

        /// <inheritdoc />
        public void EffectAdjustSave()
        {
            // The backup is copied before anything is sent, so EffectAdjustRevert can restore
            // these values later. EffectAdjustLastRecieved must not be null, because the List copy
            // constructor throws on null.
            EffectAdjustBackupValues = new List<short>(EffectAdjustLastRecieved);
            var package = new SetEffectAdjustPackage(RDMDevice.UID, EffectAdjustLastRecieved, true);
            // The first save is queued without waiting; the loop below confirms it by reading the
            // values back.
            Writer.PushToQueue(package);

            //The datasheet says this takes a while, so we are going to try and save the values 10 times and verify them each time
            for (int i = 0; i < 10; i++)
            {
                // A new read request is built on each attempt, and the variable is then replaced
                // by the reply or by null.
                var readBack = new GetEffectAdjustPackage(RDMDevice.UID, true);
                readBack = Writer.SendAndRecievePackage(readBack, 500, 10);
                // A null reply counts as unconfirmed and falls through to resending the save
                // package.
                if (readBack != null)
                {
                    var same = true;
                    // Compares the values element by element against what was sent; a single
                    // mismatch makes same false.
                    for (int o = 0; o < readBack.CalibrationData.Count; o++)
                        same &= readBack.CalibrationData[o] == EffectAdjustLastRecieved[o];
                    // Confirmation ends the loop early, so the save package is not queued again.
                    if (same) break; //This means we confirmed that the values were saved and correct
                }
                // Queues the save again after a missing or mismatched read-back. After ten
                // attempts the method returns with no sign of whether the save was confirmed.
                Writer.PushToQueue(package);
            }
        }

        /// <inheritdoc />
        public void EffectAdjustRevert()
        {
            //Just in case something wasn't set
            for (int i = 0; i < EffectAdjustBackupValues.Count; i++)
                if (EffectAdjustChannels.Where(o => o.Channel == i).Count() > 0)
                    EffectAdjustChannels.Where(o => o.Channel == i).First().SetValue(EffectAdjustBackupValues[i], false, true);

            // The loop above writes backup slot i to the channel whose Channel equals i. For
            // example, slot 6 goes to Pan, and slot 0 matches no channel and is skipped. The list
            // is then replaced with a copy, so later edits to EffectAdjustLastRecieved do not
            // change the backup, which must be non-null for this method to run.
            EffectAdjustLastRecieved = new List<short>(EffectAdjustBackupValues);
        }


        /// <inheritdoc />
        public byte[] GetResetStatus()
        {
            // The request is only queued here; the reply is collected separately through Reader.
            var package = new GetDeviceResetStatus(RDMDevice.UID);
            Writer.PushToQueue(package);
            // Waits up to 500 ms for a reset status reply from this device's UID.
            var reply = Reader.WaitForPackageOfTypeFrom<GetDeviceResetStatus>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
            // A timeout returns null, so callers must check before using the bytes.
            if (reply == null) return null;
            return reply.ResetBytes;
        }

        /// <inheritdoc />
        public ushort GetDisplayTest()
        {
            var package = new GetLedDisplayTest(RDMDevice.UID);
            Writer.PushToQueue(package);
            var reply = Reader.WaitForPackageOfTypeFrom<GetLedDisplayTest>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
            // A timeout returns 0, which looks the same as a real reading of 0.
            if (reply == null) return 0;
            return reply.DisplayTest;
        }
        /// <inheritdoc />
        public void SetDisplayTest(SetDisplay value)
        {
            // The enum value is cast to ushort and sent without waiting for a reply.
            var package = new SetLedDisplayTest(RDMDevice.UID, (ushort)value);
            Writer.PushToQueue(package);
        }
        /// <inheritdoc />
        public void SetPwmChannel(int channel, ushort value)
        {
            // Sends the count of PwmChannels minus one, which is 4 for the five entries above, so
            // the Off entry is not counted.
            var package = new SetPwmOutputArrayPackage(RDMDevice.UID, PwmChannels.Count - 1, channel, value);
            Writer.PushToQueue(package);
        }

        /// <inheritdoc />
        public string[] GetUniqueId()
        {
            // Collects one ID per board and requests boards by 1-based number, starting with board
            // 1.
            var uIDs = new List<string>();
            // Asks for board 1; the reply also reports how many boards exist in total.
            var package = new RDMLib.Packages.GetUniqueIdPackage(RDMDevice.UID, 1);
            Writer.PushToQueue(package);
            // These retries only wait again, up to ten times 500 ms; the request is not sent
            // again.
            for (int i = 0; i < 10; i++)
            {
                package = Reader.WaitForPackageOfTypeFrom<GetUniqueIdPackage>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
                // The first reply is kept, and its TotalBoards value drives the loop below.
                if (package != null)
                {
                    uIDs.Add(package.UniqueId);
                    break;
                }
            }

            // Continues while fewer IDs than the latest reply's TotalBoards have been collected.
            // With TotalBoards = 3, boards 2 and 3 are requested next, giving three IDs.
            while (package != null && uIDs.Count < package.TotalBoards)
            {
                for (int i = 0; i < 10; i++)
                {
                    package = new GetUniqueIdPackage(RDMDevice.UID, uIDs.Count + 1);
                    Writer.PushToQueue(package);
                    package = Reader.WaitForPackageOfTypeFrom<GetUniqueIdPackage>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
                    // If all ten tries for a board time out, package is left null. The while
                    // condition then fails and the IDs gathered so far are returned.
                    if (package != null)
                    {
                        uIDs.Add(package.UniqueId);
                        break;
                    }
                }
            }
            // Never null; the array is empty when board 1 never answered.
            return uIDs.ToArray();
        }

        public void SetDefaultSettings()
        {
            // First throws if no personality is named "Standard"; the list above always contains
            // it.
            DMXPersonalities.Where(o => o.Name.Equals("Standard")).First().ActivatePersonality();
            UpdateDmxInfo();
        }

        public void StartBurnIn()
        {
        }

        public void StopBurnIn()
        {
        }

        /// <inheritdoc />
        public void UpdateInternalDeviceCounters()
        {
            // Sends the request and waits for the reply through SendAndRecievePackage in one call.
            var package = new GetInternalDeviceCountersPackage(RDMDevice.UID);
            package = Writer.SendAndRecievePackage(package, 200, 10);
            // With no reply, the counter values from the last successful update are left
            // unchanged.
            if (package == null) return;
            for(int i = 0; i < package.Counters.Count; i++)
            {
                // Counter i from the reply is stored on every entry whose Channel equals i. Reply
                // positions above 6 match no entry and are dropped.
                InternalDeviceCounters.Where(o => o.Channel == i).ToList().ForEach(o => { o.Value = package.Counters[i]; });
            }
        }
    }
}

/*
 * Models a family of RDM-controlled fixtures by turning a generic device into one that implements
 * many feature interfaces. The constructor builds one group object per feature and passes this
 * device to each. Nearly every interface member is a thin property or method that forwards to its
 * group, so reads and writes go through the group rather than through state held here. Fixed
 * option tables are built inline instead: fixture types, shutter intervals, DMX loss and startup
 * functions, frequency modes and fixed power limits. Derived classes supply personalities, debug
 * modes, calibration types, the intensity channel, defaults and burn-in.
 */
using RDMLib.Models;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvdeDor.Models.Products
{
    /// <summary>
    /// Derived products must implement the abstract members; the virtual channel and CTC getters
    /// fall back to default values unless overridden.
    /// </summary>
    public abstract class L_3_Base : Device, ISerialNumber, ISetFixtureType, IDMXPersonality, IDebugMode, ILedCalibration, IDimmer, IShutter, ICTC, IUniqueId, IDefaultSettings, ISimpleErrors, IDmxLossFunction, IDmxStartupFunction, IDeviceHours, IPowerLimit, IDarkBoot, iLedRefreshRate, IFrequencyMode, IPowerLimitFixed, IMaxSMPSPrivate
    {

        /// <summary>
        /// One group object per feature; each is assigned only in the constructor, so every
        /// forwarding member below always reaches the same instance.
        /// </summary>
        Serial serial;
        Groups.FixtureType fixtureType;
        DMXPersonality dmxPersonality;
        DebugMode debugMode;
        LedCalibration ledCalibration;
        Dimmer dimmer;
        Shutter shutter;
        CTC ctc;
        UniqueId uniqueID;
        SimpleErrors simpleErrors;
        DmxLossFunctionControl dmxLossFunction;
        DmxStartupFunctionControl dmxStartupFunction;
        DeviceHours deviceHours;
        PowerLimit powerLimit;
        DarkBoot darkBoot;
        LedRefreshRate ledRefreshRate;
        FrequencyMode frequencyMode;
        PowerLimitFixed powerLimitFixed;
        MaxSMPSPrivate maxSMPSPrivate;
        public abstract List<DMXPersonality> DMXPersonalities { get; }
        public abstract List<DebugMode> DMXDebugModes { get; }
        public abstract List<LedCalibrationTypes> LedCalibrationTypes { get; }
        public abstract ushort IntensityChannel { get; }

        public abstract void SetDefaultSettings();
        public abstract void StartBurnIn();
        public abstract void StopBurnIn();

        /// <summary>
        /// Unwraps an existing model to its underlying RDMLib device and runs the main constructor,
        /// so a new set of groups is built rather than shared with the passed model.
        /// </summary>
        public L_3_Base(Device dev) : this(dev.RDMDevice) { }
        public L_3_Base(RDMLib.Models.Device dev) : base(dev)
        {
            // The groups receive this after base(dev) has run but before any derived-class
            // constructor body, so at this point only the base Device state is set.
            this.serial = new Groups.Serial(this);
            this.fixtureType = new Groups.FixtureType(this);
            this.dmxPersonality = new Groups.DMXPersonality(this);
            this.debugMode = new Groups.DebugMode(this);
            this.ledCalibration = new Groups.LedCalibration(this);
            this.dimmer = new Groups.Dimmer(this);
            this.shutter = new Groups.Shutter(this);
            this.ctc = new Groups.CTC(this);
            this.uniqueID = new Groups.UniqueId(this);
            this.simpleErrors = new Groups.SimpleErrors(this);
            this.dmxLossFunction = new Groups.DmxLossFunctionControl(this);
            this.dmxStartupFunction = new Groups.DmxStartupFunctionControl(this);
            this.deviceHours = new Groups.DeviceHours(this);
            this.powerLimit = new Groups.PowerLimit(this, true, true);
            this.darkBoot = new Groups.DarkBoot(this, true);
            this.ledRefreshRate = new Groups.LedRefreshRate(this, true);
            this.frequencyMode = new Groups.FrequencyMode(this, true);
            this.powerLimitFixed = new Groups.PowerLimitFixed(this);
            this.maxSMPSPrivate = new Groups.MaxSMPSPrivate(this);
            // This acts on the same RDMLib device object that was handed to base(dev).
            dev.VerifyIdentify = false;
        }

        /// <summary>
        /// Returns this instance, so code holding only one of the interfaces can reach the Device
        /// model.
        /// </summary>
        public Device Device => this;

        public string SerialNumber
        {
            get => serial.SerialNumber;
            set => serial.SerialNumber = value;
        }
        /// <summary>
        /// Expression-bodied, so every read builds a fresh list and edits made by callers are not
        /// kept; Index runs 0 to 5, and each label ends in a length word that FtLength parses.
        /// </summary>
        public List<Interfaces.FixtureType> SupportedFixtureTypes => new List<Interfaces.FixtureType>()
        {
            new Interfaces.FixtureType(){Index = 0, Label = "i-1 L RGBW 1ft"},
            new Interfaces.FixtureType(){Index = 1, Label = "i-1 L RGBW 2ft"},
            new Interfaces.FixtureType(){Index = 2, Label = "i-1 L RGBW 4ft"},
            new Interfaces.FixtureType(){Index = 3, Label = "i-1 L TW 1ft"},
            new Interfaces.FixtureType(){Index = 4, Label = "i-1 L TW 2ft"},
            new Interfaces.FixtureType(){Index = 5, Label = "i-1 L TW 4ft"}
        };
        public Interfaces.FixtureType FixtureType
        {
            get => fixtureType.Type;
            set => fixtureType.Type = value;
        }
        /// <summary>
        /// Asks the personality group on every read; nothing is cached here.
        /// </summary>
        public string currentDMXPersonality => dmxPersonality.getCurrentPersonality();

        #region Errors and warnings


        /// <summary>
        /// Custom accessors hand subscribers straight to the errors group's event, so subscribing
        /// here equals subscribing on that group, and this class keeps no delegate of its own.
        /// </summary>
        public event Action ErrorsUpdated { add { simpleErrors.ErrorsUpdated += value; } remove { simpleErrors.ErrorsUpdated -= value; } }

        #endregion

        #region IDimmer

        public double Intensity
        {
            get => dimmer.Intensity;
            set => dimmer.Intensity = value;
        }

        #endregion

        #region IShutter

        /// <summary>
        /// A getter-only auto-property with no initializer, so it returns 0 unless a derived class
        /// overrides it.
        /// </summary>
        public virtual ushort ShutterChannel { get; }
        /// <summary>
        /// A fresh list on each read. Read as inclusive bounds, the seven intervals cover 0 to 255
        /// without gaps; for example, 160 falls in Pulse Open (152 to 175). Two entries are both
        /// named Open, at 8 to 15 and 245 to 255, so only Range tells them apart.
        /// </summary>
        public List<ChannelInterval> ShutterOptions => new List<ChannelInterval>
        {
            new ChannelInterval(){Name="Blackout", Range= new byte[] { 0, 7 } },
            new ChannelInterval(){Name="Open", Range = new byte[] { 8, 15 } },
            new ChannelInterval(){Name="Strobe", Range = new byte[] { 16, 151 } },
            new ChannelInterval(){Name="Pulse Open", Range = new byte[] { 152, 175 } },
            new ChannelInterval(){Name="Pulse Close", Range = new byte[] { 176, 199 } },
            new ChannelInterval(){Name = "Random Strobe", Range = new byte[] { 200, 244 } },
            new ChannelInterval(){Name="Open", Range = new byte[] { 245, 255 } }
        };
        public ChannelInterval ShutterValue
        {
            get => shutter.ShutterValue;
            set => shutter.ShutterValue = value;
        }

        #endregion

        #region ICTC

        /// <summary>
        /// Like CTCChannel, CTCRange and CTCFunctions, this getter has no initializer and yields
        /// null, 0 or (0, 0) unless overridden.
        /// </summary>
        public virtual List<ColorCalibrationPixel> ColorCalibrationPixels { get; }
        public virtual ushort CTCChannel { get; }

        /// <summary>
        /// Typed as object, so whatever the CTC group stores or returns passes through with no type
        /// check here.
        /// </summary>
        public object CTCValue
        {
            get => ctc.CTCValue;
            set => ctc.CTCValue = value;
        }

        public virtual (byte min, byte max) CTCRange { get; }

        public virtual List<CTCFunction> CTCFunctions { get; }


        #endregion

        #region IUniqueId

        /// <summary>
        /// Returns the array the group holds, not a copy made here.
        /// </summary>
        public string[] UniqueId => uniqueID.UniqueIdValue;

        #endregion

        #region ISimpleErrors

        /// <summary>
        /// Returns the group's list itself rather than a copy made here.
        /// </summary>
        public List<SimpleError> Errors => simpleErrors.Errors;

        #endregion

        #region IDmxLossFunction

        /// <summary>
        /// Rebuilt on every read; Value codes 0 to 4 follow list order, so each entry's index
        /// equals its Value.
        /// </summary>
        public List<DmxLossFunction> DmxLossFunctions => new List<DmxLossFunction>()
        {
            new DmxLossFunction(){Name = "DMX hold", Value = 0x00},
            new DmxLossFunction(){Name = "All On", Value = 1},
            new DmxLossFunction(){Name = "Blackout", Value = 2},
            new DmxLossFunction(){Name = "Quick Color", Value = 3},
            new DmxLossFunction(){Name = "Hold 5 min", Value = 4}
        };

        public DmxLossFunction DmxLossFunction
        {
            get => dmxLossFunction.DmxLossFunctionValue;
            set => dmxLossFunction.DmxLossFunctionValue = value;
        }

        #endregion

        #region IDmxStartupFunction

        /// <summary>
        /// Two startup choices, Value 0 and 1, matching their positions in the list.
        /// </summary>
        public List<DmxStartupFunction> DmxStartupFunctions => new List<DmxStartupFunction>()
        {
            new DmxStartupFunction(){Name = "DMX", Value = 0},
            new DmxStartupFunction(){Name = "Quick Color", Value = 1}
        };

        public DmxStartupFunction DmxStartupFunction
        {
            get => dmxStartupFunction.DmxStartupFunctionValue;
            set => dmxStartupFunction.DmxStartupFunctionValue = value;
        }

        #endregion

        #region ILedCalibration

        /// <summary>
        /// Both pass the group's bool result back unchanged; this class adds no retry and keeps no
        /// state.
        /// </summary>
        public bool GetLedCalibration() => ledCalibration.GetLedCalibration();
        public bool SaveLedCalibration() => ledCalibration.SaveLedCalibration();

        #endregion

        #region IDebugMode
        /// <summary>
        /// Although it sits in the debug region, this forwards to the serial group, not to the
        /// debug-mode group.
        /// </summary>
        public bool SerialNumberUpdate() => this.serial.SerialNumberUpdate();
        /// <summary>
        /// Each tuple pairs a debug channel kind with a ushort; the list goes to the group as
        /// given.
        /// </summary>
        public void SetDebugChannels(List<(DebugModeChannel, ushort)> channels) => debugMode.SetDebugChannels(channels);
        #endregion

        #region Fixture

        /// <summary>
        /// Split() with no arguments splits on whitespace, and the first character of the last word
        /// gives the length. For "i-1 L TW 2ft" the last word is "2ft", and '2' yields 2. If that
        /// word starts with a non-digit, GetNumericValue returns -1.
        /// </summary>
        public int FtLength => (int)char.GetNumericValue(FixtureType.Label.Split().Last()[0]);
        #endregion

        #region IDeviceHours

        /// <summary>
        /// Both counters are read from the device-hours group on every access.
        /// </summary>
        public uint DeviceHours => deviceHours.DeviceRunningHours;
        public uint LampHours => deviceHours.LampRunningHours;

        #endregion

        #region IPowerLimit

        /// <summary>
        /// A byte passed through both ways; the modes that go with it come from the same group via
        /// PowerLimitModes.
        /// </summary>
        public byte PowerLimit
        {
            get => powerLimit.PowerLimiter;
            set => powerLimit.PowerLimiter = value;
        }

        #endregion

        #region IDarkBoot

        /// <summary>
        /// Nullable, and the group's value, null included, passes through in both directions.
        /// </summary>
        public bool? DarkBoot
        {
            get => darkBoot.DarkBootEnabled;
            set => darkBoot.DarkBootEnabled = value;
        }

        #endregion

        #region IPowerLimitOptions
        /// <summary>
        /// Unlike the inline option tables, this list comes from the powerLimit group, so its
        /// contents are decided there.
        /// </summary>
        public List<PowerLimitMode> PowerLimitModes => powerLimit.PowerLimitModes;

        #endregion

        #region iLedRefreshRate

        /// <summary>
        /// This property does no range check of its own; the bounds for each mode are listed in
        /// FrequencyModes.
        /// </summary>
        public ushort Frequency
        {
            get => ledRefreshRate.Frequency;
            set => ledRefreshRate.Frequency = value;
        }

        #endregion

        #region IFrequencyMode

        /// <summary>
        /// The two ranges overlap; for example, 2500 Hz lies inside both 305 to 2778 and 2441 to
        /// 22220.
        /// </summary>
        public List<FrequencyModeDescription> FrequencyModes => new List<FrequencyModeDescription>()
        {
            new FrequencyModeDescription(){Name = "305-2778 Hz", Index = 0, MinFrequency = 305, MaxFrequency = 2778},
            new FrequencyModeDescription(){Name = "2441-22220 Hz", Index = 1, MinFrequency = 2441, MaxFrequency = 22220},
        };
        public FrequencyModeDescription CurrentFrequencyMode
        {
            get => frequencyMode.CurrentFrequencyMode;
            set => frequencyMode.CurrentFrequencyMode = value;
        }
        #endregion

        #region IPowerLimitFixed

        /// <summary>
        /// Six choices, Index 0 to 5: five steps of 5 W per foot from 5 to 25, then MAX.
        /// </summary>
        public List<PowerLimitFixedOption> PowerLimitFixedOptions => new List<PowerLimitFixedOption>()
        {
            new PowerLimitFixedOption(){Name = "5W / foot", Index = 0},
            new PowerLimitFixedOption(){Name = "10W / foot", Index = 1},
            new PowerLimitFixedOption(){Name = "15W / foot", Index = 2},
            new PowerLimitFixedOption(){Name = "20W / foot", Index = 3},
            new PowerLimitFixedOption(){Name = "25W / foot", Index = 4},
            new PowerLimitFixedOption(){Name = "MAX", Index = 5}
        };
        public PowerLimitFixedOption CurrentPowerLimitFixedOption
        {
            get => powerLimitFixed.CurrentPowerLimitFixed;
            set => powerLimitFixed.CurrentPowerLimitFixed = value;
        }
        #endregion

        #region IMaxSMPSPrivate

        /// <summary>
        /// The raw ushort goes to the group and back with no conversion.
        /// </summary>
        public ushort MaxSMPSPrivate
        {
            get => maxSMPSPrivate.MaxSMPSPrivateValue;
            set => maxSMPSPrivate.MaxSMPSPrivateValue = value;
        }
        #endregion
    }
}

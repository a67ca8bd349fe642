/*
 * Models one lighting fixture. The constructor builds one helper object per capability, and most
 * members just forward reads, writes and calls to the matching helper. The fixture's fixed tables
 * are rebuilt as new lists on every read, except LedCalibrationTypes, which returns a stored
 * field. These tables cover shutter ranges, personalities, calibration pixels, CTC functions,
 * debug modes, loss and startup functions, fixture types and single-colour pixels. Colour
 * calibration bypasses the helpers: it queues RDM packages on RDMLib's writer and, for reads,
 * waits on its reader for a reply. SetDefaultSettings reads the current fixture type through its
 * helper, activates a personality chosen by name, and then refreshes the DMX info.
 */
using RDMLib.Models;
using RDMLib.Packages;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using ELVABEXModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvdeDor.Models.Products
{
    /// <summary>
    /// Fixture model with many capabilities, each handed to its own helper; its behaviour also
    /// depends on the fixture type chosen on the unit.
    /// </summary>
    public class I_6 : Device, ISerialNumber, IDimmer, IDMXPersonality, IRGBDevice, IDefaultSettings,ICTC, IShutter, ISimpleErrors, IColorCalibration, IDebugMode, IQuickColor, IWirelessDMX,IDmxLossFunction, IDmxStartupFunction, IUniqueId, ILedCalibration, IFlipDisplay, ISetFixtureType, ISingleColorDevice
    {
        /// <summary>
        /// Each helper field is assigned once in the constructor and is not reassigned anywhere in
        /// this class, so the forwarding members below always reach the same helper instance.
        /// </summary>
        private Serial serial;
        private Dimmer dimmer;
        private DMXPersonality dmxPersonality;
        private RGBDevice rgbDevice;
        private CTC ctc;
        private Shutter shutter;
        private SimpleErrors simpleErrors;
        private DebugMode debugMode;
        private QuickColor quickColor;
        private WirelessDMX wirelessDMX;
        private DmxLossFunctionControl dmxLossControl;
        private DmxStartupFunctionControl dmxStartupControl;
        private UniqueId uid;
        private LedCalibration ledCalibration;
        private FlipDisplay flipDisplay;
        /// <summary>
        /// The helper type is qualified as Groups.FixtureType to keep it apart from
        /// Interfaces.FixtureType, which is the value type the FixtureType property exposes.
        /// </summary>
        private Groups.FixtureType fixtureType;
        private SingleColorDevice singleColorDevice;
        /// <summary>
        /// One calibration type (0) covers all five emitters, Red, Green, Blue, White1 and White2,
        /// with ids 0 to 4.
        /// </summary>
        private List<LedCalibrationTypes> _ledCalibrationTypes = new List<LedCalibrationTypes>()
            {
            new LedCalibrationTypes()
                {
                    Type = 0,
                    Name = "Minimum Values",
                    Pixels = new List<LedCalibrationPixel>()
                    {
                        new LedCalibrationPixel(){ Id = 0 ,Name = "Red" },
                        new LedCalibrationPixel(){ Id = 1, Name = "Green" },
                        new LedCalibrationPixel(){ Id = 2, Name = "Blue" },
                        new LedCalibrationPixel(){ Id = 3, Name = "White1" },
                        new LedCalibrationPixel(){ Id = 4, Name = "White2" }
                    }
                }
            };

        /// <summary>
        /// Every helper takes this instance, so all of them are built after the base constructor
        /// has run.
        /// </summary>
        public I_6(RDMLib.Models.Device dev) : base(dev)
        {
            // Every helper receives this object. The constructor does not pass any helper to
            // another, so each one reaches the fixture only through the I_6 it was given.
            this.serial = new Serial(this);
            // This DMXPersonality instance backs currentDMXPersonality. The objects in
            // DMXPersonalities are separate instances, created anew on each read.
            this.dmxPersonality = new DMXPersonality(this);
            this.rgbDevice = new RGBDevice(this);
            this.dimmer = new Dimmer(this);
            this.ctc = new CTC(this);
            this.shutter = new Shutter(this);
            this.simpleErrors = new SimpleErrors(this);
            // This DebugMode instance is the one SetDebugChannels uses. The DebugMode objects
            // listed in DMXDebugModes are built fresh on every read and are not this one.
            this.debugMode = new DebugMode(this);
            this.quickColor = new QuickColor(this);
            this.wirelessDMX = new WirelessDMX(this);
            this.dmxLossControl = new DmxLossFunctionControl(this);
            this.dmxStartupControl = new DmxStartupFunctionControl(this);
            this.uid = new UniqueId(this);
            this.ledCalibration = new LedCalibration(this);
            this.flipDisplay = new FlipDisplay(this);
            this.fixtureType = new Groups.FixtureType(this);
            this.singleColorDevice = new SingleColorDevice(this);
        }
        /// <summary>
        /// Wraps the same RDM device in a new I_6 with its own new set of helpers. The Device
        /// object passed in is not stored, and its helpers are not reused.
        /// </summary>
        public I_6(Device dev) : this(dev.RDMDevice) { }
        /// <summary>
        /// The interface asks for a Device, and this instance is one, so callers and helpers reach
        /// the base Device through it.
        /// </summary>
        public Device Device => this;
        public ushort IntensityChannel => 2;
        /// <summary>
        /// The shutter is on channel 1 and intensity on channel 2. ShutterOptions describes how the
        /// byte on channel 1 is divided.
        /// </summary>
        public ushort ShutterChannel => 1;
        /// <summary>
        /// The seven intervals run back to back from 0 to 255 with no gap. Any byte value on the
        /// shutter channel therefore falls in exactly one interval.
        /// </summary>
        public List<ChannelInterval> ShutterOptions => new List<ChannelInterval>
            {
                         new ChannelInterval()
                {
                    // "Open" appears twice, at 8 to 15 and at 245 to 255. A lookup by Name finds 8
                    // to 15 first, so code that must tell the two apart has to use Range.
                    Name = "Blackout",
                    Range = new byte[2] { 0, 7 }
                },
                new ChannelInterval()
                {
                    Name = "Open",
                    Range = new byte[2] { 8, 15 }
                },
                new ChannelInterval()
                {
                    Name = "Strobe",
                    Range = new byte[2] { 16, 151 }
                },
                new ChannelInterval()
                {
                    Name = "Pulse Open",
                    Range = new byte[2] { 152, 175 }
                },
                new ChannelInterval()
                {
                    Name = "Pulse Close",
                    Range = new byte[2] { 176, 199 }
                },
                new ChannelInterval()
                {
                    Name = "Random Strobe",
                    Range = new byte[2] { 200, 244 }
                },
                new ChannelInterval()
                {
                    Name = "Open",
                    Range = new byte[2] { 245, 255 }
                }
            };
        /// <summary>
        /// Two personalities share Value 3, so choosing by Value cannot tell "6 Channel CTC" from
        /// "5 Channel Single"; SetDefaultSettings chooses by Name.
        /// </summary>
        public List<DMXPersonality> DMXPersonalities => new List<DMXPersonality>()
            {
                new DMXPersonality(this)
                {
                    // The list is not in Value order: the values run 3, 1, 2, 3. Each entry is a
                    // DMXPersonality bound to this fixture, so calling ActivatePersonality on it
                    // acts on this device.
                    Name = "6 Channel CTC",
                    Value = 3
                },
                 new DMXPersonality(this)
                {
                    Name = "3 Channel CTC",
                    Value = 1
                },
                new DMXPersonality(this)
                {
                    Name = "4 Channel RAW",
                    Value = 2
                },
                new DMXPersonality(this)
                {
                    Name = "5 Channel Single",
                    Value = 3
                }
            };
        public string SerialNumber
        {
            get { return serial.SerialNumber; }
            set { serial.SerialNumber = value; }
        }
        /// <summary>
        /// Returns the helper's result unchanged; this class adds no check of its own.
        /// </summary>
        public bool SerialNumberUpdate()
        {
            return serial.SerialNumberUpdate();
        }

        public double Intensity
        {
            get { return this.dimmer.Intensity; }
            set { this.dimmer.Intensity = value; }
        }
        /// <summary>
        /// Writes raw values to channels 1 to 4, red to white, apart from the RGBPixels and CTC
        /// channel map.
        /// </summary>
        public void SetRawColors(byte red, byte green, byte blue, byte white)
        {
            // Goes through Device, which is this object, so the four writes land on this fixture
            // one after another: channel 1 red, 2 green, 3 blue, 4 white. The same channel numbers
            // also appear in ShutterChannel, IntensityChannel, CTCChannel and the RGB pixel map.
            this.Device.SetChannel(1, red);
            this.Device.SetChannel(2, green);
            this.Device.SetChannel(3, blue);
            this.Device.SetChannel(4, white);
        }

        public List<RGBPixel> RGBPixels => new List<RGBPixel>()
            {
                new RGBPixel()
                {

                    // The single RGB pixel sits on channels 4, 5 and 6, directly after CTCChannel
                    // 3. SetColorAllPixel and SetColorForPixel reach these channels through the
                    // RGB helper.
                    RedChannel = 4,
                    GreenChannel = 5,
                    BlueChannel = 6
                }
            };

        /// <summary>
        /// Two datasets, 0 for 100% and 1 for 50%, each with five colours 0 to 4 on pixel 0, make
        /// ten entries.
        /// </summary>
        public List<ColorCalibrationPixel> ColorCalibrationPixels => new List<ColorCalibrationPixel>()
            {
                //100%
                new ColorCalibrationPixel()
                {
                    // The Name follows colour_percent. GetColorCalibrationForPixel copies Name,
                    // Pixel, Dataset and Color from the chosen entry into the dataset it returns.
                    Name = "Red_100",
                    Dataset= 0,
                    Pixel = 0,
                    Color = 0
                },
                new ColorCalibrationPixel()
                {
                    Name = "Green_100",
                    Dataset= 0,
                    Pixel = 0,
                    Color = 1
                },
                new ColorCalibrationPixel()
                {
                    Name = "Blue_100",
                    Dataset= 0,
                    Pixel = 0,
                    Color = 2
                },
                new ColorCalibrationPixel()
                {
                    Name = "White1_100",
                    Dataset= 0,
                    Pixel = 0,
                    Color = 3
                },
                new ColorCalibrationPixel()
                {
                    Name = "White2_100",
                    Dataset= 0,
                    Pixel = 0,
                    Color = 4
                },
                //50%
                 new ColorCalibrationPixel()
                {
                    Name = "Red_50",
                    Dataset= 1,
                    Pixel = 0,
                    Color = 0
                },
                new ColorCalibrationPixel()
                {
                    Name = "Green_50",
                    Dataset= 1,
                    Pixel = 0,
                    Color = 1
                },
                new ColorCalibrationPixel()
                {
                    Name = "Blue_50",
                    Dataset= 1,
                    Pixel = 0,
                    Color = 2
                },
                new ColorCalibrationPixel()
                {
                    Name = "White1_50",
                    Dataset= 1,
                    Pixel = 0,
                    Color = 3
                },
                new ColorCalibrationPixel()
                {
                    Name = "White2_50",
                    Dataset= 1,
                    Pixel = 0,
                    Color = 4
                },
            };

        /// <summary>
        /// Builds an I_6 with no hardware behind it: a six-channel footprint, marked IsVirtual.
        /// </summary>
        public static I_6 GetVirtualDevice()
        {
            // A bare RDM device is built with only a description, "Virtual I-6", and a DMX
            // footprint of 6 set in the code shown here.
            var rdmdevice = new RDMLib.Models.Device()
            {
                DeviceDescription = "Virtual" + " " + "I-6",

                DeviceInfo = new DeviceInfo()
                {
                    DMXFootprint = 6
                }
            };
            // The normal constructor runs, so a virtual device gets the same full set of helpers
            // as a real one.
            var dev = new I_6(rdmdevice);

            // IsVirtual is set only after construction. The helper constructors have already run
            // by then, so they see the flag still unset.
            dev.IsVirtual = true;
            return dev;
        }

        public ELVABEXModels.Color RGBColorValue
        {
            get { return this.rgbDevice.RGBColorValue; }
            set
            {
                this.rgbDevice.RGBColorValue = value;
            }
        }

        public ushort CTCChannel => 3;

        /// <summary>
        /// The value is typed as object and passed through to the CTC helper as it is. This class
        /// neither converts nor checks it.
        /// </summary>
        public object CTCValue
        {
            get { return ctc.CTCValue; }
            set
            {
                ctc.CTCValue = value;
            }
        }

        public ChannelInterval ShutterValue
        {
            get { return this.shutter.ShutterValue; }
            set { this.shutter.ShutterValue = value; }
        }

        /// <summary>
        /// CTC values run from 5 to 255; the named functions below use values both inside and
        /// outside that range.
        /// </summary>
        public (byte, byte) CTCRange => (5, 255);

        /// <summary>
        /// A range whose two ends are equal names a single byte value. For example, 2700K is only
        /// 39 and 5600K only 182, while Raw spans 1 to 4.
        /// </summary>
        public List<CTCFunction> CTCFunctions => new List<CTCFunction>()
            {
                new CTCFunction()
                {
                    Name = "Raw",
                    Range = (1, 4)
                },
                new CTCFunction()
                {
                    Name = "2700K",
                    Range = (39, 39)
                },
                new CTCFunction()
                {
                    Name = "5600K",
                    Range = (182, 182)
                },
                new CTCFunction()
                {
                    Name = "8500K",
                    Range = (243, 243)
                }
            };

        /// <summary>
        /// Returns an empty list, newly built on each read.
        /// </summary>
        public List<StrobeDimmerChannel> DimmerChannels => new List<StrobeDimmerChannel>();

        /// <summary>
        /// Each debug channel is 16-bit, so the channel offsets step by 2: 0, 2, 4, 6, 8.
        /// </summary>
        public List<DebugMode> DMXDebugModes => new List<DebugMode>()
            {
                 new DebugMode(this)
                {
                    // This is the only debug mode, with Value 1. Its five 16-bit entries take ten
                    // channels, which matches the name.
                    Name = "10 channel Debug",
                    Value =1,
                    DebugChannels = new List<DebugModeChannel>()
                    {
                        new DebugModeChannel()
                        {
                            Name = "Red",
                            Channel = 0,
                            Is16Bit = true
                        },
                        new DebugModeChannel()
                        {
                            Name = "Green",
                            Channel = 2,
                            Is16Bit = true
                        },
                        new DebugModeChannel()
                        {
                            Name = "Blue",
                            Channel = 4,
                            Is16Bit = true
                        },
                        new DebugModeChannel()
                        {
                            Name = "White1",
                            Channel = 6,
                            Is16Bit = true
                        },
                        new DebugModeChannel()
                        {
                            Name = "White2",
                            Channel = 8,
                            Is16Bit = true
                        }
                    }
                },
            };

        /// <summary>
        /// The list comes straight from the helper. Whether it is shared or copied is decided
        /// there.
        /// </summary>
        public List<SimpleError> Errors => this.simpleErrors.Errors;

        /// <summary>
        /// Subscribing and unsubscribing go straight to the helper's ErrorsUpdated event. The
        /// handlers are stored on the helper and raised from there, and I_6 keeps no delegate of
        /// its own.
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



        public Color GetColorForPixel(int pixel)
        {
            return this.rgbDevice.GetColorForPixel(pixel);
        }

        public void SetColorAllPixel(Color color)
        {
            // A pixel index of -1 is passed, meaning every pixel; here that is the one pixel on
            // channels 4 to 6.
            this.rgbDevice.SetColor(color, -1);
        }

        public void SetColorForPixel(Color color, int pixel)
        {
            this.rgbDevice.SetColor(color, pixel);
        }
        /// <summary>
        /// Fixture type 0 (RGBW) gets "6 Channel CTC" and type 1 (White) gets "5 Channel Single";
        /// any other index changes no personality and only refreshes the DMX info.
        /// </summary>
        public void SetDefaultSettings()
        {
            // The fixture type is read through the helper's Type. If that is null, reading Index
            // throws before any personality is touched.
            if(FixtureType.Index == 0)
            {
                // First() throws if the name is missing from DMXPersonalities, so these names must
                // match the list exactly.
                DMXPersonalities.Where(o => o.Name.Equals("6 Channel CTC")).First().ActivatePersonality();

            }
            else if (FixtureType.Index ==1)
            {
                // Type 1, White, activates "5 Channel Single". That personality shares Value 3
                // with "6 Channel CTC", which is why the match is made by Name.
                DMXPersonalities.Where(o => o.Name.Equals("5 Channel Single")).First().ActivatePersonality();
            }
            // Runs for every fixture type, so the DMX info is refreshed even when no personality
            // changed.
            this.UpdateDmxInfo();
        }

        public void StartBurnIn()
        {
        }
        public void StopBurnIn()
        {
        }

        /// <summary>
        /// Returns null when no reply comes back from this UID within one second.
        /// </summary>
        public ColorCalibrationDataSet GetColorCalibrationForPixel(ColorCalibrationPixel pix)
        {
            // Pixel, colour and dataset are cast to byte, so values above 255 wrap.
            var packCalGet = new GetColorCalibrationDataPackage(this.RDMDevice.UID, (byte)pix.Pixel, (byte)pix.Color, (byte)pix.Dataset);
            // The request is queued before the wait starts. The reader then waits for up to 1000
            // ms for a reply of the same package type coming from this device's UID.
            RDMLib.RDMLib.Writer.PushToQueue(packCalGet);
            //Get reply.
            GetColorCalibrationDataPackage response = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<GetColorCalibrationDataPackage>(this.RDMDevice.UID, TimeSpan.FromMilliseconds(1000));
            // A null response means no matching reply arrived within one second. Callers must
            // therefore handle a null return.
            if (response == null)
            {
                return null;
            }
            // Identity fields come from the requested pixel entry, and the measured X, Y, Z and
            // Temp come from the reply.
            return new ColorCalibrationDataSet()
            {
                Name = pix.Name,
                Pixel = pix.Pixel,
                Dataset = pix.Dataset,
                Color = pix.Color,
                X = response.X,
                Y = response.Y,
                Z = response.Z,
                Temp = response.Temp
            };
        }
        /// <summary>
        /// Pixel, colour and dataset are cast to byte as in the read, while X, Y, Z and Temp are
        /// passed on as they are.
        /// </summary>
        public void SetColorCalibration(ColorCalibrationDataSet dataset)
        {
            // The write is only queued; nothing here waits for or checks a reply.
            var packageFirst = new SetColorCalibrationDataPackage(this.RDMDevice.UID, (byte)dataset.Pixel, (byte)dataset.Color, (byte)dataset.Dataset, dataset.X, dataset.Y, dataset.Z, dataset.Temp);

            RDMLib.RDMLib.Writer.PushToQueue(packageFirst);
        }

        public void StoreColorCalibration()
        {
            // The year is sent as one byte counted from 2000, so 2024 goes out as 24; month and
            // day are sent as they are.
            var package = new SetModuleCalibrationDataPackage(this.RDMDevice.UID, 0x0000, (byte)(DateTime.Now.Year - 2000), (byte)DateTime.Now.Month, (byte)DateTime.Now.Day, 0x0008, "");
            // Only queued; no reply is awaited or checked, so success is not reported back to the
            // caller.
            RDMLib.RDMLib.Writer.PushToQueue(package);
        }

        /// <summary>
        /// Each pair is a debug channel entry and a ushort value. The list is handed to the
        /// debug-mode helper unchanged.
        /// </summary>
        public void SetDebugChannels(List<(DebugModeChannel, ushort)> channels)
        {
            this.debugMode.SetDebugChannels(channels);
        }

        /// <summary>
        /// Four quick colour values, the same count as I_2_RGBW reports.
        /// </summary>
        public int QuickColorSupportedColors => 4;

        /// <summary>
        /// The values 0 to 3 follow list order. An entry is picked for DmxLossFunction by taking
        /// one of these objects.
        /// </summary>
        public List<DmxLossFunction> DmxLossFunctions => new List<DmxLossFunction>()
            {
              new DmxLossFunction()
                {
                    Name = "DMX hold",
                    Value = 0
                },
                new DmxLossFunction()
                {
                    Name = "All On",
                    Value = 1
                },
                new DmxLossFunction()
                {
                    Name = "Blackout",
                    Value = 2
                },
                new DmxLossFunction()
                {
                    Name = "Quick Color",
                    Value = 3
                },
            };

        /// <summary>
        /// Reads and writes go through the helper; DmxLossFunctions lists the values it may take.
        /// </summary>
        public DmxLossFunction DmxLossFunction { get => dmxLossControl.DmxLossFunctionValue; set => dmxLossControl.DmxLossFunctionValue = value; }

        /// <summary>
        /// The startup functions take values 0 to 5 in list order and are read and written through
        /// DmxStartupFunction below.
        /// </summary>
        public List<DmxStartupFunction> DmxStartupFunctions => new List<DmxStartupFunction>()
            {
                new DmxStartupFunction()
                {
                    Name = "DMX",
                    Value = 0
                },
                new DmxStartupFunction()
                {
                    Name = "Quick Color",
                    Value = 1
                },
                new DmxStartupFunction()
                {
                    Name = "Macro Color",
                    Value = 2
                },
                new DmxStartupFunction()
                {
                    Name = "Program 1",
                    Value = 3
                },
                new DmxStartupFunction()
                {
                    Name = "Program 2",
                    Value = 4
                },
                new DmxStartupFunction()
                {
                    Name = "Program 3",
                    Value = 5
                }
            };

        public DmxStartupFunction DmxStartupFunction { get => dmxStartupControl.DmxStartupFunctionValue; set => dmxStartupControl.DmxStartupFunctionValue = value; }
        /// <summary>
        /// Unlike the other tables, this returns the same stored list on every read. Changes a
        /// caller makes to it persist and are seen by later reads.
        /// </summary>
        public List<LedCalibrationTypes> LedCalibrationTypes => this._ledCalibrationTypes;

        /// <summary>
        /// Returns the helper's bool unchanged. The calibration data itself stays inside the
        /// helper.
        /// </summary>
        public bool GetLedCalibration()
        {
            return this.ledCalibration.GetLedCalibration();
        }

        public bool SaveLedCalibration()
        {
            return ledCalibration.SaveLedCalibration();
        }

        /// <summary>
        /// The array comes from the helper on each read; this class stores no copy.
        /// </summary>
        public string[] UniqueId => this.uid.UniqueIdValue;

        /// <summary>
        /// Queries the helper on each read, not a stored value.
        /// </summary>
        public string currentDMXPersonality { get => this.dmxPersonality.getCurrentPersonality(); }

        /// <summary>
        /// These indexes are the ones SetDefaultSettings checks.
        /// </summary>
        public List<Interfaces.FixtureType> SupportedFixtureTypes => new List<Interfaces.FixtureType>()
            {
                new Interfaces.FixtureType()
                {
                    // The Index values here are the ones SetDefaultSettings compares against: 0
                    // selects the CTC personality and 1 the single personality.
                    Index = 0,
                    Label="RGBW"
                },
                 new Interfaces.FixtureType()
                {
                    Index = 1,
                    Label="White"
                },
            };

        /// <summary>
        /// Both get and set go through the helper. SetDefaultSettings reads this property to decide
        /// which personality to activate.
        /// </summary>
        public Interfaces.FixtureType FixtureType { get => this.fixtureType.Type; set => this.fixtureType.Type = value; }

        /// <summary>
        /// Single-colour pixels use channels 1 to 5, one pixel each.
        /// </summary>
        public List<SingleColorPixel> SingleColorPixels => new List<SingleColorPixel>()
            {
                new SingleColorPixel()
                {
                    // There are five single-colour pixels on channels 1 to 5. SetValueAllPixel
                    // passes -1 to cover all of them.
                    SingleColorChannel = 1
                 },
                  new SingleColorPixel()
                {
                    SingleColorChannel = 2
                 },
                    new SingleColorPixel()
                {
                    SingleColorChannel = 3
                 },
                      new SingleColorPixel()
                {
                    SingleColorChannel = 4

                 },
                        new SingleColorPixel()
                {
                    SingleColorChannel = 5

                 },
            };

        /// <summary>
        /// Reads and writes are forwarded to the single-colour helper without any range check here.
        /// </summary>
        public byte SingleColorValue { get => this.singleColorDevice.SingleColorValue; set => this.singleColorDevice.SingleColorValue = value; }

        public List<byte> SavedQuickColorValues => quickColor.SavedQuickColorValues;
        public List<byte> GetQuickColor()
        {
            return this.quickColor.GetQuickColor();
        }



        /// <summary>
        /// The nullable result is passed through from the helper unchanged, so null reaches the
        /// caller as is.
        /// </summary>
        public bool? GetWirelessDMXStatus()
        {
            return this.wirelessDMX.GetWirelessDMXStatus();
        }

        public void SetQuickColor(List<byte> values)
        {
            this.quickColor.SetQuickColor(values);
        }

        public bool SetWirelessDMXStatus(bool status)
        {
           return this.wirelessDMX.SetWirelessDMXStatus(status);
        }

        /// <summary>
        /// Calls the helper's SetDisplayFlip with no argument. getDisplayFlip below reads the
        /// helper's Flip property separately.
        /// </summary>
        public void DisplayFlip()
        {
            this.flipDisplay.SetDisplayFlip();
        }

        /// <summary>
        /// Returns the helper's nullable Flip value directly, without sending any request from
        /// here.
        /// </summary>
        public bool? getDisplayFlip()
        {
            return this.flipDisplay.Flip;
        }

        /// <summary>
        /// A pixel index of -1 means every pixel.
        /// </summary>
        public void SetValueAllPixel(byte ChannelValue)
        {
            this.singleColorDevice.SetValue(ChannelValue, -1);
        }

        /// <summary>
        /// Forwards the value and pixel index unchanged, so -1 here has the same all-pixel meaning
        /// as in SetValueAllPixel.
        /// </summary>
        public void SetValueForPixel(byte ChannelValue, int pixel)
        {
            this.singleColorDevice.SetValue(ChannelValue, pixel);
        }
        public byte GetValueForPixel(int pixel)
        {
            return this.singleColorDevice.GetValueForPixel(pixel);
        }

        /// <summary>
        /// Forwards the list to the quick colour helper, as I_2_RGBW does.
        /// </summary>
        public void SetAndUpdateQuickColorValues(List<byte> values)
        {
            this.quickColor.SetAndUpdateQuickColorValues(values);
        }
    }
}

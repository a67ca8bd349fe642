using RDMLib.Models;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using ELVABEXModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvdeDor.Models.Products
{
    public class Q_10_RGBW : Device, IQuickColor, IFanMode, ISerialNumber, IDimmer, IShutter, IDMXPersonality, IRGBDevice, IDefaultSettings, IWhiteChannel, ICTC, ISimpleErrors, ICrmxLogOut
    {
       
        /**
         *  Group for controlling Quick Color channels
         **/
        private QuickColor quickColor;

        /**
         *  Group for controlling Fan Mode
         **/
        private FanMode fanMode;

        /**
         *  Group for controlling value of Serial Number
         **/
        private Serial serial;

        /**
         *  Group for controlling dimmer channel
         **/
        private Dimmer dimmer;

        /**
         *  Group for controlling shutter channel
         **/
        private Shutter shutter;

        /**
         *  Group for controlling DMX Personalities
         **/
        private DMXPersonality dmxPersonality;

        /**
         *  Group for controlling RGB channels
         **/
        private RGBDevice rgbDevice;

        /**
         *  Group for controlling White channels
         **/
        private WhiteChannel whiteChannel;

        /**
         * Group for contolling Correlated Color Temperature channels
         **/
        private CTC ctc;

        /**
         * Group for contolling of channels of errors that can be present
         **/
        private SimpleErrors simpleErrors;

        /**
         * Group for contolling channels related with CRMX
         **/
        private CrmxLogOut crmxLogOut;

        /**
         *  Initialize a new Q_10_RGBW using a Device
         *  @param Device dev
         **/
        public Q_10_RGBW(Device dev) : this(dev.RDMDevice)
        { }

        /**
        *  Initialize a new Q_10_RGBW using a RDMLib.Models.Device
        *  @param RDMLib.Models.Device dev
        **/
        public Q_10_RGBW(RDMLib.Models.Device dev) : base(dev)
        {
            //Initiaze Groups
            quickColor = new QuickColor(this);
            // Each group is built with this device as its owner, so every field must be assigned
            // here before any property that forwards to it is read.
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
        }

        /**
         *  Retrieve device attribute
         **/
        public Device Device
        {
            get
            {
                // Returns the same instance, so group code that takes an interface can reach the
                // Device members without a cast.
                return this;
            }
        }

        //************
        //Quick Color
        //************

        /**
         *  Number of Supported QuickColor
         **/
        public int QuickColorSupportedColors => 4;

        //********
        //Dimmer
        //********

        /**
         *  Channel used for control Intensity
         **/
        public ushort IntensityChannel => 2;

        //*********
        //Shutter
        //*********

        /**
        *  Channel used for control Shutter
        **/
        public ushort ShutterChannel => 1;

        /**
         *  List of options associated with shutter
         *  @return List<ChannelInterval> shutterOptions
         **/
        public List<ChannelInterval> ShutterOptions
        {
            get
            {
                // A new list is built on every read, so callers may change it freely and two reads
                // never give the same ChannelInterval objects.
                List<ChannelInterval> shutterOptions = new List<ChannelInterval>();
                // The ranges run without gaps from 0 to 255, so every DMX value on channel 1 falls
                // in exactly one option; keep that if a range changes.
                shutterOptions.Add(new ChannelInterval() { Name = "Blackout", Range = new byte[2] { 0, 7 } });
                shutterOptions.Add(new ChannelInterval() { Name = "Open", Range = new byte[2] { 8, 15 } });
                shutterOptions.Add(new ChannelInterval() { Name = "Strobe", Range = new byte[2] { 16, 151 } });
                shutterOptions.Add(new ChannelInterval() { Name = "Pulse Open", Range = new byte[2] { 152, 175 } });
                shutterOptions.Add(new ChannelInterval() { Name = "Pulse Close", Range = new byte[2] { 176, 199 } });
                shutterOptions.Add(new ChannelInterval() { Name = "Random Strobe", Range = new byte[2] { 200, 244 } });
                // "Open" appears twice, at 8-15 and at 245-255, so a lookup by name alone matches
                // the first entry, 8-15.
                shutterOptions.Add(new ChannelInterval() { Name = "Open", Range = new byte[2] { 245, 255 } });
                return shutterOptions;
            }
        }

        /**
         *  List of available DMX Personalities
         *  @return List<DMXPersonality> dmxPersonalities
         **/
        public List<DMXPersonality> DMXPersonalities
        {
            get
            {
                // Value is the number sent for the personality, not its position in the list: here
                // 2 and 8.
                return new List<DMXPersonality>  {
                        new DMXPersonality(this) { Name = "6 Channel Raw",
                            Value = 2 },
                        new DMXPersonality(this)
                        { Name = "35 Channel Raw",
                            Value = 8 },
                    };
            }
        }

        /**
         *  List of avalible fan modes
         *  @return List<FanModeElement> fanModes
         **/
        public List<FanModeElement> FanModes
        {
            get
            {
                // Fan mode values are 0, 1 and 3, with no 2, so they must be sent as given and not
                // inferred from list position.
                return new List<FanModeElement> {
                    new FanModeElement() { Name = "Auto", Value = 0 },
                    new FanModeElement() { Name = "Silent", Value = 1 },
                    new FanModeElement() { Name = "Max Power", Value = 3 }
                };
            }
        }

        /**
         *  Current fan mode
         **/
        public FanModeElement FanModeValue
        {
            get { return fanMode.FanModeValue; }
            // Assignments go straight to the fan mode group; this class does not check that the
            // value is one of FanModes.
            set
            {
                fanMode.FanModeValue = value;
            }
        }

        /**
         *  Serial Number associated with the device
         **/
        public string SerialNumber
        {
            get
            { return serial.SerialNumber; }
            set
            {
                // The setter only forwards to the serial group; reading the number back from the
                // device is done by SerialNumberUpdate.
                serial.SerialNumber = value;
            }
        }

        /**
         *  Update information about SerialNumber
         **/
        public bool SerialNumberUpdate()
        {
            return serial.SerialNumberUpdate();
        }

        /**
         *  Device Intensity value
         **/
        public double Intensity
        {
            get { return dimmer.Intensity; }
            set { dimmer.Intensity = value; }
        }

        /**
         *  Current Shutter value
         **/
        public ChannelInterval ShutterValue
        {
            get { return shutter.ShutterValue; }
            set { shutter.ShutterValue = value; }
        }

        /**
         *  List of RGBPixels
         **/
        public List<RGBPixel> RGBPixels => new List<RGBPixel>
                {
                    new RGBPixel() { RedChannel=4, GreenChannel=5, BlueChannel=6 },
                    new RGBPixel() { RedChannel=8, GreenChannel=9, BlueChannel=10 },
                    new RGBPixel() { RedChannel=12, GreenChannel=13, BlueChannel=14 },
                    new RGBPixel() { RedChannel=16, GreenChannel=17, BlueChannel=18 },
                    new RGBPixel() { RedChannel=20, GreenChannel=21, BlueChannel=22 },
                    new RGBPixel() { RedChannel=24, GreenChannel=25, BlueChannel=26 },
                    new RGBPixel() { RedChannel=28, GreenChannel=29, BlueChannel=30 },
                    new RGBPixel() { RedChannel=32, GreenChannel=33, BlueChannel=34 },
                 };

        /**
         *  List of channels associated with white colors
         **/
        public List<byte> WhiteChannels => new List<byte>() { 7, 11, 15, 19, 23, 27, 31, 35 };

        /**
         *  Initialize a new virtual Q-10 RGBW Device
         *  For control purposes
         **/
        public static Q_10_RGBW GetVirtualDevice()
        {
            // A footprint of 35 matches the "35 Channel Raw" personality, whose last used channel
            // is 35 (the eighth white channel).
            Q_10_RGBW vDevice = new Q_10_RGBW(new RDMLib.Models.Device() { DeviceDescription = "Virtual Q-10", DeviceInfo = new DeviceInfo() { DMXFootprint = 35 } });
            // Marks the device for offline use, so code that checks IsVirtual can tell it from
            // hardware found over RDM.
            vDevice.IsVirtual = true;
            return vDevice;
        }

        /**
         *  White channel value
         *  This channel value represents a value that is used on White Channels 
         *  in order to juice a better precision on the Color that it represent
         **/
        public byte WhiteChannelValue
        {
            get { return whiteChannel.WhiteChannelValue; }
            set { whiteChannel.WhiteChannelValue = value; }
        }

        /**
         *  RGB Device Color value
         **/
        public Color RGBColorValue
        {
            get { return rgbDevice.RGBColorValue; }
            set
            {
                rgbDevice.RGBColorValue = value;
            }
        }

        /**
         *  Channel associated to CTC
         *  The channel that control Correlated Color Temperature.
         *  This device possess 5600K flat or raw option.
         **/
        public ushort CTCChannel => 3;

        /**
         *  Current CTC value
         **/
        public object CTCValue
        {
            get { return ctc.CTCValue; }
            set { ctc.CTCValue = value; }
        }

        /**
         * Define CTC range values. The correlated color temperature functionalities on this device
         * can be found between channel values 5 and 255
         * @return range Tuple 
         **/
        public (byte, byte) CTCRange => (5, 255);

        /**
         * List of correlated color temperature fuctionalities with their respective channel range
         * @return List<CTCFunction>
         **/
        public List<CTCFunction> CTCFunctions => new List<CTCFunction>() {
                new CTCFunction(){ Name = "5600K", Range = (0,0)},
                new CTCFunction(){ Name = "Raw", Range = (1,4)}
        };

        //********
        //Events
        //********

        /**
         *  Event handler for updates in fan mode
         **/
        public event Action FanModeUpdated
        {
            add { fanMode.FanModeUpdated += value; }
            remove { fanMode.FanModeUpdated -= value; }
        }

        /**
         * List of errors that device might have
         * @return List<SimpleError> errors
         **/
        public List<SimpleError> Errors
        {
            get { return simpleErrors.Errors; }
        }

        /**
         * Current permonality name set on device
         * @return string currentDMXPersonality
         **/
        public string currentDMXPersonality
        {
            get
            {
                return dmxPersonality.getCurrentPersonality();
            }
        }

        /**
         * Event handler for updates in simple errors
         **/
        public event Action ErrorsUpdated
        {
            add { simpleErrors.ErrorsUpdated += value; }
            remove { simpleErrors.ErrorsUpdated -= value; }
        }

        //*************
        //Methods
        //*************

        /**
         *  Get RGB color for certain pixel
            *  @param int Pixel
            *  @return Color RGB Color
         **/
        public Color GetColorForPixel(int pixel)
        {
            return rgbDevice.GetColorForPixel(pixel);
        }

        /**
         * Get Quick Color values
         * @return List<byte> quickColorValues
         **/
        public List<byte> GetQuickColor()
        {
            return quickColor.GetQuickColor();
        }

        /**
         *  Get white channel value for a certain pixel
            *  @param in pixel
            *  @return byte White Value
         **/
        public byte GetWhiteForPixel(int pixel)
        {
            return whiteChannel.GetWhiteForPixel(pixel);
        }

        /**
         *  Set color for all pixels
         *   @param Color color
         **/
        public void SetColorAllPixel(Color color)
        {
            // A pixel index of -1 means every pixel, here all eight entries in RGBPixels.
            rgbDevice.SetColor(color, -1);
        }

        /**
         *  Set color for a certain pixel
            *  @param Color color
            *  @param int Pixel
         **/
        public void SetColorForPixel(Color color, int pixel)
        {
            rgbDevice.SetColor(color, pixel);
        }

        /**
         * Set very fundamental settings like a default DMX Personality to avoid further setup complications.
         **/
        public void SetDefaultSettings()
        {
            // First() throws if no personality has this exact name, so renaming "35 Channel Raw"
            // in DMXPersonalities breaks this method.
            DMXPersonalities.Where(o => o.Name.Equals("35 Channel Raw")).First().ActivatePersonality();
            // Runs after activation so the DMX info reflects the personality just set.
            UpdateDmxInfo();
        }

        /**
         * Start burn-in: set the fan mode to Max Power
         **/
        public void StartBurnIn()
        {
            // First() throws if "Max Power" is renamed or removed from FanModes; the matching
            // element carries value 3.
            FanModeValue = FanModes.Where(o => o.Name.Equals("Max Power")).First();
        }

        /**
        * Stop burn-in: set the fan mode back to Auto
        **/
        public void StopBurnIn()
        {
            // Also depends on the exact name "Auto" in FanModes, which carries value 0.
            FanModeValue = FanModes.Where(o => o.Name.Equals("Auto")).First();
        }

        /**
         * Set Quick Color Values
         * @param List<byte>  values
         **/
        public void SetQuickColor(List<byte> values)
        {
            quickColor.SetQuickColor(values);
        }

        public void SetAndUpdateQuickColorValues(List<byte> values) => quickColor.SetAndUpdateQuickColorValues(values);

        public List<byte> SavedQuickColorValues => quickColor.SavedQuickColorValues;

        /**
         *  Set white channel values for all pixels
            *  @param byte White value
         **/
        public void SetWhiteAllPixel(byte value)
        {
            // -1 means all pixels, here the eight white channels 7 to 35.
            whiteChannel.SetWhite(value, -1);
        }

        /**
         *  Set white channel values for certain pixel
            *  @param int pixel
            *  @param byte White value
         **/
        public void SetWhiteForPixel(byte value, int pixel)
        {
            whiteChannel.SetWhite(value, pixel);
        }

        /**
         * Log Out crmx test
         * This is a checker to see if all necessary values have reset 
         * to the same values as in the beginning of the test.
         **/
        public void CrmxLogOut()
        {
            crmxLogOut.CrmxLogOutPerform();
        }
    }
}

/*
 * G_4 adapts one RDM-addressed wash light to the app's capability interfaces. Most interface
 * members are passed to helper objects (shutter, dimmer, RGB, moving head, zoom, CTC, serial,
 * errors, calibration, unique id, wireless DMX, personality), each built in the constructor around
 * this same instance. The device's fixed DMX layout (channel numbers, value ranges and named
 * segments) is declared as constant properties. The remaining operations build RDMLib packages
 * addressed to RDMDevice.UID, then either queue them on the shared writer or wait on the shared
 * reader for a typed reply. Effect-adjust save and revert share the LastRecieved and BackupValues
 * lists, so a save has to come before a revert.
 */
using RDMLib.Packages;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using static EvdeDor.Structures.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvdeDor.Models.Products
{
    public class G_4 : Device, IShutter, IDimmer, IMovingHead, IRGBDevice, IWirelessDMX, IZoomFocus, ICTC, IDMXPersonality, IUniqueId, ISerialNumber, IResetStatus, ISimpleErrors, IDisplayTest, IColorCalibration, IPwmOutput, IInternalDeviceCounters, ISetAbsoluteSensorCapture, IEffectAdjustValue, IDefaultSettings, IWheels
    {
        /// <summary>
        /// Lets callers that hold the interface types reach the concrete Device without a cast.
        /// </summary>
        public Device Device { get { return this; } }

        Shutter shutter;

        Dimmer dimmer;

        RGBDevice rgbDevice;

        MovingHead movingHead;

        ZoomFocus ZoomFocus;

        CTC ctc;

        Serial serial;

        SimpleErrors simpleErrors;

        ColorCalibration colorCalibration;

        UniqueId uid;

        WirelessDMX wirelessDMX;

        DMXPersonality dmxPersonality;

        /// <summary>
        /// Held in a field, unlike the other lists, which are rebuilt on each access. Values
        /// written by UpdateInternalDeviceCounters therefore persist between reads, and Channel is
        /// the index into the counters array returned by the device.
        /// </summary>
        public List<InternalDeviceCounter> _internalDeviceCounters = new List<InternalDeviceCounter>()
        {
            new InternalDeviceCounter(){Name="Wired DMX, value out of sequence counter",Channel=0},
            new InternalDeviceCounter(){Name="Wired DMX, valid DMX packet countern",Channel=1},
            new InternalDeviceCounter(){Name="Wireless DMX, value out of sequence counter",Channel=2},
            new InternalDeviceCounter(){Name="Wireless DMX packet change counter",Channel=3},
            new InternalDeviceCounter(){Name="Interlink command sent countern",Channel=4},
            new InternalDeviceCounter(){Name="Interlink response received counter",Channel=5},
            new InternalDeviceCounter(){Name="Pan Compensation",Channel=6},
            new InternalDeviceCounter(){Name="Tilt Compensation",Channel=7},
            new InternalDeviceCounter(){Name="Gobo Compensate Counter",Channel=8},
            new InternalDeviceCounter(){Name="Color Compensate Counter",Channel=9},
            new InternalDeviceCounter(){Name="Focus Compensate Counter",Channel=10},
            new InternalDeviceCounter(){Name="Actual Light PWM",Channel=11},
        };

        /// <summary>
        /// Every helper receives this, not dev, so it works through this instance's RDM device and
        /// channel properties.
        /// </summary>
        public G_4(RDMLib.Models.Device dev) : base(dev)
        {
            shutter = new Shutter(this);
            dimmer = new Dimmer(this);
            rgbDevice = new RGBDevice(this);
            movingHead = new MovingHead(this);
            ZoomFocus = new ZoomFocus(this);
            ctc = new CTC(this);
            serial = new Serial(this);
            simpleErrors = new SimpleErrors(this);
            uid = new UniqueId(this);
            simpleErrors = new SimpleErrors(this);
            colorCalibration = new ColorCalibration(this);
            wirelessDMX = new WirelessDMX(this);
            dmxPersonality = new DMXPersonality(this);
        }

        /// <summary>
        /// Rewraps the RDMLib device of an existing wrapper, so this instance builds its own
        /// helpers and shares none of them with dev.
        /// </summary>
        public G_4(Device dev) : this(dev.RDMDevice)
        {

        }

        /// <summary>
        /// Returns a new virtual device of type G4 
        /// </summary>
        /// <returns></returns>
        public static G_4 GetVirtualDevice()
        {
            // A bare RDMLib device with only a description and an 18-channel footprint is enough
            // for the wrapper. IsVirtual then marks the result as having no physical fixture
            // behind it.
            RDMLib.Models.Device tempDev = new RDMLib.Models.Device();
            tempDev.DeviceDescription = "Virtual G-4 Wash";
            tempDev.DeviceInfo = new RDMLib.Models.DeviceInfo();
            tempDev.DeviceInfo.DMXFootprint = 18;
            G_4 virtualDevice = new G_4(tempDev);
            virtualDevice.IsVirtual = true;
            return virtualDevice;
        }

        #region IShutter
        public ushort ShutterChannel => 1;

        /// <summary>
        /// Built fresh on every get, so edits to the list or its intervals are not kept. Ranges are
        /// inclusive bytes, for example a value of 50 falls in "Strobe, Slow -&gt; Fast" (18 to
        /// 88). "Open" appears twice, at 8 to 17 and at 229 to 255.
        /// </summary>
        public virtual List<ChannelInterval> ShutterOptions
        {
            get
            {
                return new List<ChannelInterval>()
                {
                    new ChannelInterval(){Name="Closed",Range = new byte[] {0,7}},
                    new ChannelInterval(){Name="Open",Range = new byte[] {8,17}},
                    new ChannelInterval(){Name="Strobe, Slow -> Fast",Range = new byte[] {18,88}},
                    new ChannelInterval(){Name="Pulse Open, Slow -> Fast",Range = new byte[] {89,108}},
                    new ChannelInterval(){Name="Pulse Close, Slow -> Fast",Range = new byte[] {109,128}},
                    new ChannelInterval(){Name="Strobe Random",Range = new byte[] {129,178}},
                    new ChannelInterval(){Name="Random Lightning, Fast -> Slow",Range = new byte[] {179,198}},
                    new ChannelInterval(){Name="Random Double Strobe, Fast -> Slow",Range = new byte[] {199,208}},
                    new ChannelInterval(){Name="Random Triple Strobe, Fast -> Slow",Range = new byte[] {209,218}},
                    new ChannelInterval(){Name="White Noise, Fast -> Slow",Range = new byte[] {219,228}},
                    new ChannelInterval(){Name="Open",Range = new byte[] {229,255}},
                };
            }
        }
        public ChannelInterval ShutterValue { get => shutter.ShutterValue; set => shutter.ShutterValue = value; }
        #endregion

        #region IDimmer
        public ushort IntensityChannel => 2;

        public double Intensity { get => dimmer.Intensity; set => dimmer.Intensity = value; }
        #endregion

        #region IRGBDevice
        /// <summary>
        /// Available RGB Pixels
        /// </summary>
        public List<RGBPixel> RGBPixels
        {
            get
            {
                return new List<RGBPixel>()
                {
                    new RGBPixel()
                    {
                        RedChannel = 5,
                        GreenChannel = 7,
                        BlueChannel = 9
                    }
                };
            }
        }

        public ELVABEXModels.Color RGBColorValue { get => rgbDevice.RGBColorValue; set => rgbDevice.RGBColorValue = value; }
        #endregion

        #region IMovingHead
        /// <summary>
        /// Pan and tilt each use two channels (12/13 and 14/15), with a range in degrees of 0 to
        /// 540 for pan and 0 to 213 for tilt.
        /// </summary>
        public ChannelResolution PanResolution => ChannelResolution.bit16;

        public byte[] PanChannel => new byte[] { 12, 13 };

        public int[] PanRange => new int[] { 0, 540 };

        public ChannelResolution TiltResolution => ChannelResolution.bit16;

        public byte[] TiltChannel => new byte[] { 14, 15 };

        public int[] TiltRange => new int[] { 0, 213 };

        public double Pan { get => movingHead.Pan; set => movingHead.Pan = value; }
        public double Tilt { get => movingHead.Tilt; set => movingHead.Tilt = value; }
        #endregion

        #region IZoomFocus
        public ushort ZoomChannel => 17;

        public double Zoom { get => ZoomFocus.Zoom; set => ZoomFocus.Zoom = value; }

        /// <summary>
        /// 65535 lies outside every channel number used here. Focus always reads 0 and its setter
        /// discards the value, so there is no focus control on this device.
        /// </summary>
        public ushort FocusChannel => ushort.MaxValue;

        public double Focus { get => 0; set { } }
        #endregion

        #region ICTC
        public ushort CTCChannel => 11;

        public object CTCValue { get => ctc.CTCValue; set => ctc.CTCValue = value; }
        /// <summary>
        /// The CTC range starts at 5, while CTCFunctions holds the values below it: 0 is "5600 K"
        /// and 1 to 4 are "Raw".
        /// </summary>
        public (byte, byte) CTCRange => (5, 255);

        public List<CTCFunction> CTCFunctions => new List<CTCFunction>()
        {
            new CTCFunction(){Name="5600 K",Range=(0,0) },
            new CTCFunction(){Name="Raw",Range=(1,4) },
        };
        #endregion

        #region IDMXPersonality
        /// <summary>
        /// Creates a new DMXPersonality each time it is read. SetDefaultSettings depends on the
        /// "Standard" entry being present here.
        /// </summary>
        public List<DMXPersonality> DMXPersonalities => new List<DMXPersonality>()
        {
            new DMXPersonality(this)
            {
                Name="Standard",
                Value=1,
            }
        };
        #endregion

        #region IPwmOutput
        /// <summary>
        /// Anonymous objects with Value 0 to 6. SetPwmChannel uses Count minus 1 (6) of this list
        /// as the highest index.
        /// </summary>
        public List<object> PwmChannels => new List<object>()
        {
            new { Value = 0, Name = "Off" },
            new { Value = 1, Name = "Red" },
            new { Value = 2, Name = "Gren" },
            new { Value = 3, Name = "Blue" },
            new { Value = 4, Name = "Amber" },
            new { Value = 5, Name = "Mint 1" },
            new { Value = 6, Name = "Mint 2" },
        };
        #endregion

        #region IColorCalibration
        /// <summary>
        /// Two datasets of six colours each, both for pixel 0. Dataset 0 holds the "_100" entries
        /// and dataset 1 the "_10" entries, and Color 0 to 5 follows the same order in both.
        /// </summary>
        public List<ColorCalibrationPixel> ColorCalibrationPixels
        {
            get
            {
                return new List<ColorCalibrationPixel>()
                {
                    new ColorCalibrationPixel(){ Name="Red_100",Dataset=0,Pixel=0,Color=0},
                    new ColorCalibrationPixel(){ Name="Green_100",Dataset=0,Pixel=0,Color=1},
                    new ColorCalibrationPixel(){ Name="Blue_100",Dataset=0,Pixel=0,Color=2},
                    new ColorCalibrationPixel(){ Name="Amber_100",Dataset=0,Pixel=0,Color=3},
                    new ColorCalibrationPixel(){ Name="Mint1_100",Dataset=0,Pixel=0,Color=4},
                    new ColorCalibrationPixel(){ Name="Mint2_100",Dataset=0,Pixel=0,Color=5},

                    new ColorCalibrationPixel(){ Name="Red_10",Dataset=1,Pixel=0,Color=0},
                    new ColorCalibrationPixel(){ Name="Green_10",Dataset=1,Pixel=0,Color=1},
                    new ColorCalibrationPixel(){ Name="Blue_10",Dataset=1,Pixel=0,Color=2},
                    new ColorCalibrationPixel(){ Name="Amber_10",Dataset=1,Pixel=0,Color=3},
                    new ColorCalibrationPixel(){ Name="Mint1_10",Dataset=1,Pixel=0,Color=4},
                    new ColorCalibrationPixel(){ Name="Mint2_10",Dataset=1,Pixel=0,Color=5},
                };
            }
        }
        #endregion

        #region ISimpleErrors
        public List<SimpleError> Errors => simpleErrors.Errors;

        /// <summary>
        /// Add and remove forward to the helper's event, so handlers are stored on simpleErrors and
        /// not on G_4.
        /// </summary>
        public event Action ErrorsUpdated
        {
            add { simpleErrors.ErrorsUpdated += value; }
            remove { simpleErrors.ErrorsUpdated -= value; }
        }
        #endregion

        #region IInternalDeviceCounters
        public List<InternalDeviceCounter> InternalDeviceCounters => _internalDeviceCounters;
        #endregion

        #region ISerialNumber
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
        #endregion

        #region IUniqueId
        /// <summary>
        /// Return the chip ID
        /// </summary>
        public string[] UniqueId => uid.UniqueIdValue;
        #endregion

        #region IEffectAdjustValue
        /// <summary>
        /// EffectAdjustSave and EffectAdjustRevert read these. EffectAdjustLastRecieved has to be
        /// set before a save and EffectAdjustBackupValues before a revert.
        /// </summary>
        public List<short> EffectAdjustLastRecieved { get; set; }

        public List<short> EffectAdjustBackupValues { get; set; }

        /// <summary>
        /// Created anew on each get with this as owner. Channel 0 is pan and channel 1 is tilt, and
        /// these are the indexes EffectAdjustRevert matches against the backup list.
        /// </summary>
        public List<EffectAdjustChannel> EffectAdjustChannels
        {
            get
            {
                return new List<EffectAdjustChannel>()
                {
                    new EffectAdjustChannel(this){Name="Pan",Channel=0},
                    new EffectAdjustChannel(this){Name="Tilt", Channel=1},
                };
            }
        }
        #endregion

        #region IWheels
        /// <summary>
        /// No file gives the macro wheel's channel. G-4's own layout uses 1 (shutter), 2
        /// (intensity), 5, 7 and 9 (16-bit red, green, blue), 11 (CTC), 12-15 (pan and tilt) and 17
        /// (zoom); the colour macro takes 4, the free slot in front of the colour channels.
        /// </summary>
        static class ChannelType
        {
            public const ushort macro = 4;
        }

        /// <summary>
        /// The segments are inclusive and mostly five values wide, so a value of 12 selects "Red"
        /// (10 to 14). Values 90 to 244 match no segment, and "Raw Mint" covers six values (250 to
        /// 255).
        /// </summary>
        public List<Wheel> Wheels => new List<Wheel>()
        {

            new Wheel(this){Channel = ChannelType.macro,Name = "Macro", Segments=new List<WheelSegment>(){

                new WheelSegment(){Name="Disabled",Range=(0,4)},
                new WheelSegment(){Name="Congo",Range=(5,9)},
                new WheelSegment(){Name="Red",Range=(10,14)},
                new WheelSegment(){Name="Green",Range=(15,19)},
                new WheelSegment(){Name="Blue",Range=(20,24)},
                new WheelSegment(){Name="Orange",Range=(25,29)},
                new WheelSegment(){Name="Light Green",Range=(30,34)},
                new WheelSegment(){Name="Pink",Range=(35,39)},
                new WheelSegment(){Name="Light Blue",Range=(40,44)},
                new WheelSegment(){Name="Purple",Range=(45,49)},
                new WheelSegment(){Name="Neon Green",Range=(50,54)},
                new WheelSegment(){Name="Magenta",Range=(55,59)},
                new WheelSegment(){Name="Cyan",Range=(60,64)},
                new WheelSegment(){Name="Yellow",Range=(65,69)},
                new WheelSegment(){Name="CTC",Range=(70,74)},
                new WheelSegment(){Name="Color Scroll CCW",Range=(75,79)},
                new WheelSegment(){Name="Color Scroll CW",Range=(80,84)},
                new WheelSegment(){Name="Random Color",Range=(85,89)},
                new WheelSegment(){Name="Raw Amber",Range=(245,249)},
                new WheelSegment(){Name="Raw Mint",Range=(250,255)},


            }
            },
        };
        #endregion

        #region IDMXPersonality

        public string currentDMXPersonality
        {
            get
            {
                return dmxPersonality.getCurrentPersonality();
            }
        }
        #endregion

        #region GetColorCalibrationForPixel
        public ColorCalibrationDataSet GetColorCalibrationForPixel(ColorCalibrationPixel pix)
        {
            return colorCalibration.GetColorCalibrationForPixel(pix);
        }
        #endregion
        #region GetColorForPixel
        public ELVABEXModels.Color GetColorForPixel(int pixel)
        {
            return rgbDevice.GetColorForPixel(pixel);
        }
        #endregion

        #region DisplayTest
        /// <summary>
        /// Queues the request, then waits up to 500 ms for a reply of the same type from this UID.
        /// On timeout the method returns 0, which cannot be told apart from a reported value of 0.
        /// </summary>
        public ushort GetDisplayTest()
        {
            GetLedDisplayTest p = new GetLedDisplayTest(RDMDevice.UID);
            RDMLib.RDMLib.Writer.PushToQueue(p);
            GetLedDisplayTest resp = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<GetLedDisplayTest>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
            if (resp == null) return 0;

            return resp.DisplayTest;
        }
        #endregion
        #region ResetStatus

        /// <summary>
        /// Same queue-then-wait pattern as GetDisplayTest with a 500 ms wait, but a missing reply
        /// gives null instead of a number.
        /// </summary>
        public byte[] GetResetStatus()
        {
            GetDeviceResetStatus p = new GetDeviceResetStatus(RDMDevice.UID);
            RDMLib.RDMLib.Writer.PushToQueue(p);
            GetDeviceResetStatus resp = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<GetDeviceResetStatus>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
            if (resp == null) return null;

            return resp.ResetBytes;
        }


        #endregion
        #region SerialNumberUpdate

        public bool SerialNumberUpdate()
        {
            return serial.SerialNumberUpdate();
        }


        #endregion
        #region SetColorAllPixel

        /// <summary>
        /// Passes -1 as the pixel argument to the same RGB helper call that SetColorForPixel makes
        /// with the caller's index.
        /// </summary>
        public void SetColorAllPixel(ELVABEXModels.Color color)
        {
            rgbDevice.SetColor(color, -1);
        }
        #endregion
        #region SetColorCalibration

        public void SetColorCalibration(ColorCalibrationDataSet dataset)
        {
            colorCalibration.SetColorCalibration(dataset);
        }
        #endregion
        #region SetColorForPixel

        public void SetColorForPixel(ELVABEXModels.Color color, int pixel)
        {
            rgbDevice.SetColor(color, pixel);
        }
        #endregion

        #region SetDisplayTest

        /// <summary>
        /// The enum is cast straight to ushort for the package. The package is only queued, with no
        /// reply awaited.
        /// </summary>
        public void SetDisplayTest(SetDisplay value)
        {
            SetLedDisplayTest p = new SetLedDisplayTest(RDMDevice.UID, (ushort)value);
            RDMLib.RDMLib.Writer.PushToQueue(p);
        }
        #endregion
        #region SetPwmChannel

        /// <summary>
        /// The second argument is the highest PwmChannels index (7 entries give 6), not the number
        /// of entries.
        /// </summary>
        public void SetPwmChannel(int channel, ushort value)
        {
            SetPwmOutputArrayPackage package = new SetPwmOutputArrayPackage(RDMDevice.UID, PwmChannels.Count - 1, channel, value);
            RDMLib.RDMLib.Writer.PushToQueue(package);
        }
        #endregion
        #region StoreColorCalibration

        public void StoreColorCalibration()
        {
            colorCalibration.StoreColorCalibration();
        }
        #endregion

        #region GetInternalDeviceCounters
        /// <summary>
        /// A null result from SendAndRecievePackage leaves every counter holding its previous
        /// value.
        /// </summary>
        public void UpdateInternalDeviceCounters()
        {
            RDMLib.Packages.Get.GetInternalDeviceCountersPackage getIntCounters = new RDMLib.Packages.Get.GetInternalDeviceCountersPackage(RDMDevice.UID);
            getIntCounters = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.Get.GetInternalDeviceCountersPackage>(getIntCounters, 200, 10);
            if (getIntCounters == null)
            {
                return;
            }

            // Reply index i updates the counter whose Channel equals i. Indexes 12 and above have
            // no matching entry and are skipped.
            for (int i = 0; i < getIntCounters.Counters.Count; i++)
            {
                var s = InternalDeviceCounters.Where(o => o.Channel == i);
                if (s.Count() != 0)
                {
                    s.First().Value = getIntCounters.Counters[i];
                }
            }
        }
        #endregion

        #region ISetAbsoluteSensorCapture
        public void SetAbsoluteSensorCapture(ushort channel, ushort dmx)
        {
            RDMLib.Packages.Set.SetAbsoluteSensorCapturePackage setAbs = new RDMLib.Packages.Set.SetAbsoluteSensorCapturePackage(RDMDevice.UID, channel, dmx);
            RDMLib.RDMLib.Writer.PushToQueue(setAbs);
        }
        #endregion
        #region IEffectAdjustValue
        /// <summary>
        /// The backup is a copy taken before sending, so later changes to EffectAdjustLastRecieved
        /// do not alter the values a revert restores.
        /// </summary>
        public void EffectAdjustSave()
        {
            EffectAdjustBackupValues = new List<short>(EffectAdjustLastRecieved);
            SetEffectAdjustPackage saveValues = new SetEffectAdjustPackage(RDMDevice.UID, EffectAdjustLastRecieved, true);
            RDMLib.RDMLib.Writer.PushToQueue(saveValues);

            //Retry saving if necessary
            const int maximumRetries = 10;
            // Each pass reads the stored values back. If a reply arrives and every element
            // matches, the loop stops, and otherwise the save is queued again. If no pass matches,
            // the save is sent 11 times in total: once before the loop and once per pass.
            for (int i = 0; i < maximumRetries; i++)
            {
                GetEffectAdjustPackage readBack = new GetEffectAdjustPackage(RDMDevice.UID, true);
                readBack = RDMLib.RDMLib.Writer.SendAndRecievePackage<GetEffectAdjustPackage>(readBack, 500, 10);

                if (readBack != null)
                {
                    bool allmatch = true;
                    // The comparison runs over the read-back's length, so an empty CalibrationData
                    // leaves allmatch true and counts as a successful save.
                    for (int c = 0; c < readBack.CalibrationData.Count; c++)
                    {
                        allmatch &= readBack.CalibrationData[c] == EffectAdjustLastRecieved[c];
                    }
                    //Save worked if all match
                    if (allmatch)
                        break;

                }
                RDMLib.RDMLib.Writer.PushToQueue(saveValues);
            }

        }

        /// <summary>
        /// Uses EffectAdjustBackupValues.Count directly, so the list must already be set, normally
        /// by EffectAdjustSave.
        /// </summary>
        public void EffectAdjustRevert()
        {
            for (int i = 0; i < EffectAdjustBackupValues.Count; i++)
            {
                // EffectAdjustChannels is rebuilt on every access, so each lookup here works on
                // new channel objects. Only backup indexes 0 and 1 find a channel.
                if (EffectAdjustChannels.Where(o => o.Channel == i).Count() > 0)
                {
                    EffectAdjustChannels.Where(o => o.Channel == i).First().SetValue(EffectAdjustBackupValues[i], false, true);
                }
            }
            // After the per-channel writes, this restores last-received to a copy of the backup,
            // so a later save sends the reverted values.
            EffectAdjustLastRecieved = new List<short>(EffectAdjustBackupValues);
        }

        #endregion
        #region IWirelessDMX
        /// <summary>
        /// Both wireless DMX calls pass straight through to the helper. The nullable result of the
        /// get comes from that helper.
        /// </summary>
        public bool? GetWirelessDMXStatus()
        {
            return wirelessDMX.GetWirelessDMXStatus();
        }

        public bool SetWirelessDMXStatus(bool status)
        {
            return wirelessDMX.SetWirelessDMXStatus(status);
        }
        #endregion

        public void SetDefaultSettings()
        {
            // First() would throw if no personality were named "Standard", but DMXPersonalities
            // always contains one. UpdateDmxInfo runs after activation so the stored DMX info
            // reflects the newly active personality.
            DMXPersonalities.Where(o => o.Name.Equals("Standard")).First().ActivatePersonality();
            UpdateDmxInfo();
        }

        /// <summary>
        /// The burn-in start and stop methods have empty bodies, so calling them sends nothing to
        /// the device.
        /// </summary>
        public void StartBurnIn()
        {

        }
        public void StopBurnIn()
        {

        }
    }
}

/*
 * Models one moving-head fixture as a Device. Fixed channel numbers, ranges and option tables are
 * combined with shared helper objects and with RDM request and reply exchanges for ids, counters,
 * calibration and test modes. The constructor builds seven helpers, each handed this instance, and
 * the pan, tilt, dimmer, shutter, serial, error, CTC and color members forward to them. The
 * device-specific methods push a package onto the writer queue and then, in most cases, wait on
 * the reader for a reply of the same package type from this device's UID. When no reply comes,
 * most of them return null or zero, or leave state unchanged. Effect-adjust save and revert share
 * the backup and last-received lists, so one of them must be filled before either method is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvdeDor.Models;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using static EvdeDor.Structures.Enums;
using static RDMLib.RDMLib;
using RDMLib.Packages;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using System.Timers;
using ELVABEXModels;

namespace EvdeDor.Models.Products
{
    public class G_1_Wash : Device, IMovingHead, IDimmer, IShutter, IRGBDevice, ICTC, IResetStatus, ISerialNumber, IUniqueId, ISimpleErrors, IInternalDeviceCounters, IEffectAdjustValue, ISetAbsoluteSensorCapture, IDisplayTest, IColorCalibration, IPwmOutput
    {
        MovingHead movingHead;
        Dimmer dimmer;
        Shutter shutter;
        Serial serial;
        SimpleErrors simpleErrors;
        CTC ctc;
        RGBDevice rgbDevice;

        /// <summary>
        /// Hands the interfaces back this same object, so helper-facing code that asks for the
        /// Device gets the fixture itself.
        /// </summary>
        public Device Device { get { return this; } }

        public ChannelResolution PanResolution => ChannelResolution.bit16;
        /// <summary>
        /// Two channel numbers are listed because PanResolution is 16 bit; TiltChannel follows the
        /// same rule.
        /// </summary>
        public byte[] PanChannel => new byte[] { 8, 9 };
        public int[] PanRange => new int[] { 0, 540 };

        public ChannelResolution TiltResolution => ChannelResolution.bit16;
        public byte[] TiltChannel => new byte[] { 10, 11 };
        public int[] TiltRange => new int[] { 0, 240 };

        public ushort IntensityChannel => 2;

        public ushort ShutterChannel => 1;

        /// <summary>
        /// Expression-bodied list properties such as this one, CTCFunctions, ShutterOptions,
        /// EffectAdjustChannels, ColorCalibrationPixels and PwmChannels build a new list on every
        /// read, so changes made to one read are not seen by the next.
        /// </summary>
        public List<RGBPixel> RGBPixels => new List<RGBPixel> {
            new RGBPixel { RedChannel = 4, GreenChannel = 5, BlueChannel = 6 }
        };
        public ELVABEXModels.Color RGBColorValue { get { return rgbDevice.RGBColorValue; } set { rgbDevice.RGBColorValue = value; } }

        public ushort CTCChannel => 7;

        public object CTCValue { get { return ctc.CTCValue; } set { ctc.CTCValue = value; } }

        public (byte min, byte max) CTCRange => (5, 255);

        public List<CTCFunction> CTCFunctions => new List<CTCFunction>
        {
            new CTCFunction{Name = "5600K", Range = (0, 0) },
            new CTCFunction{Name = "Raw", Range = (1,4)},
        };

        /// <summary>
        /// The ranges are inclusive DMX byte values, contiguous from 0 to 255; "Shutter Open"
        /// appears twice, for 8–12 and for 229–255.
        /// </summary>
        public List<ChannelInterval> ShutterOptions
        {
            get
            {
                return new List<ChannelInterval>
                {
                    new ChannelInterval{ Name = "Shutter Blackout", Range = new byte[]{0 , 7 }},
                    new ChannelInterval{ Name = "Shutter Open", Range = new byte[]{ 8, 12} },
                    new ChannelInterval{ Name = "Shutter Open, Black Out on Gobo/Color Change", Range = new byte[]{ 13 ,17} },
                    new ChannelInterval{ Name = "Strobe, Fast -> Slow", Range = new byte[]{ 18, 88 } },
                    new ChannelInterval{ Name = "Random Pulse Open, Fast -> Slow", Range = new byte[]{ 89, 108} },
                    new ChannelInterval{ Name = "Random Pulse Close, Fast -> Slow", Range = new byte[]{ 109, 128} },
                    new ChannelInterval{ Name = "Random Strobe, Fast -> Slow", Range = new byte[]{ 129, 178} },
                    new ChannelInterval{ Name = "Random Lightning, Fast -> Slow", Range = new byte[]{ 179, 198} },
                    new ChannelInterval{ Name = "Random Double Strobe, Fast -> Slow", Range = new byte[]{ 199, 208} },
                    new ChannelInterval{ Name = "Random Trible Strobe, Fast -> Slow", Range = new byte[]{ 209, 218} },
                    new ChannelInterval{ Name = "White Noise, Fast -> Slow", Range = new byte[]{ 219 , 228} },
                    new ChannelInterval{ Name = "Shutter Open", Range = new byte[]{ 229 , 255} },
                };
            }
        }

        public ushort ZoomChannel => 65535;

        public ushort FocusChannel => 11;
      
        string[] _uniqueId;
        /// <summary>
        /// The first read blocks on the RDM exchange in GetUniqueId and caches the array. An empty
        /// array is still non-null, so a read that found no boards is not retried.
        /// </summary>
        public string[] UniqueId { get { if (_uniqueId == null) { _uniqueId = GetUniqueId(); } return _uniqueId; } }

        /// <summary>
        /// Each entry's Channel is the index of its value in the device's counter reply, and
        /// UpdateInternalDeviceCounters matches on it.
        /// </summary>
        public List<InternalDeviceCounter> _internalDeviceCounters = new List<InternalDeviceCounter>()
        {
            new InternalDeviceCounter{Name = "Wired DMX, value out of sequence counter", Channel = 0},
            new InternalDeviceCounter{Name = "Wired DMX, valid DMX packet countern", Channel = 1},
            new InternalDeviceCounter{Name = "Wireless DMX, value out of sequence counter", Channel = 2},
            new InternalDeviceCounter{Name = "Wireless DMX packet change counter", Channel = 3},
            new InternalDeviceCounter{Name = "Interlink command sent countern", Channel = 4},
            new InternalDeviceCounter{Name = "Interlink response received counter", Channel = 5},
            new InternalDeviceCounter{Name = "Pan Compensation", Channel = 6},
            new InternalDeviceCounter{Name = "Tilt Compensation", Channel = 7},
            new InternalDeviceCounter{Name = "Gobo Compensate Counter", Channel = 8},
            new InternalDeviceCounter{Name = "Color Compensate Counter", Channel = 9},
            new InternalDeviceCounter{Name = "Focus Compensate Counter", Channel = 10},
            new InternalDeviceCounter{Name = "Actual Light PWM", Channel = 11},
        };
        public List<InternalDeviceCounter> InternalDeviceCounters => _internalDeviceCounters;

        /// <summary>
        /// Both lists start null. EffectAdjustSave needs EffectAdjustLastRecieved set and
        /// EffectAdjustRevert needs EffectAdjustBackupValues set, because the list copy constructor
        /// throws on null.
        /// </summary>
        public List<short> EffectAdjustBackupValues { get; set; }
        public List<short> EffectAdjustLastRecieved { get; set; }

        public List<EffectAdjustChannel> EffectAdjustChannels => new List<EffectAdjustChannel>
        {
            new EffectAdjustChannel(this){ Name = "Pan", Channel = 0 },
            new EffectAdjustChannel(this){ Name = "Tilt", Channel = 1 }
        };

        /// <summary>
        /// Ten entries, all for pixel 0: dataset 0 and dataset 1 each carry colors 0 to 4.
        /// GetColorCalibrationForPixel sends these three numbers as bytes.
        /// </summary>
        public List<ColorCalibrationPixel> ColorCalibrationPixels => new List<ColorCalibrationPixel>
        {
            new ColorCalibrationPixel{Name = "Red_100", Dataset = 0, Pixel = 0, Color = 0},
            new ColorCalibrationPixel{Name = "Green_100", Dataset = 0, Pixel = 0, Color = 1},
            new ColorCalibrationPixel{Name = "Blue_100", Dataset = 0, Pixel = 0, Color = 2},
            new ColorCalibrationPixel{Name = "White1_100", Dataset = 0, Pixel = 0, Color = 3},
            new ColorCalibrationPixel{Name = "White2_100", Dataset = 0, Pixel = 0, Color = 4},
            new ColorCalibrationPixel{Name = "Red_10", Dataset = 1, Pixel = 0, Color = 0},
            new ColorCalibrationPixel{Name = "Green_10", Dataset = 1, Pixel = 0, Color = 1},
            new ColorCalibrationPixel{Name = "Blue_10", Dataset = 1, Pixel = 0, Color = 2},
            new ColorCalibrationPixel{Name = "White1_10", Dataset = 1, Pixel = 0, Color = 3},
            new ColorCalibrationPixel{Name = "White2_10", Dataset = 1, Pixel = 0, Color = 4},
        };

        /// <summary>
        /// Six anonymous entries; SetPwmChannel derives its count argument from this list's size.
        /// </summary>
        public List<object> PwmChannels => new List<object>
        {
            new { Index = 0, Name = "Off"},
            new { Index = 1, Name = "Red"},
            new { Index = 2, Name = "Gren"},
            new { Index = 3, Name = "Blue"},
            new { Index = 4, Name = "White 1"},
            new { Index = 5, Name = "White 2"},
        };
        /// <summary>
        /// The helpers are created here, so every forwarding property and event below relies on
        /// these fields being set before use.
        /// </summary>
        public G_1_Wash(RDMLib.Models.Device dev) : base(dev)
        {
            movingHead = new MovingHead(this);
            dimmer = new Dimmer(this);
            shutter = new Shutter(this);
            serial = new Serial(this);
            simpleErrors = new SimpleErrors(this);
            ctc = new CTC(this);
            rgbDevice = new RGBDevice(this);
        }

        public static G_1_Wash GetVirtualDevice()
        {
            // Builds an instance with no physical device behind it: a description, a DMX footprint
            // of 13, and IsVirtual set afterwards.
            var g1Wash = new G_1_Wash(new RDMLib.Models.Device {DeviceDescription = "Virtual G-1 Wash", DeviceInfo = new RDMLib.Models.DeviceInfo {DMXFootprint = 13}});
            g1Wash.IsVirtual = true;
            return g1Wash;
        }

        /// <summary>
        /// Rewraps another Device's underlying RDM device, so the new instance gets its own fresh
        /// helpers.
        /// </summary>
        public G_1_Wash(Device dev) : this(dev.RDMDevice)
        {

        }

        public ChannelInterval ShutterValue { get { return shutter.ShutterValue; } set { shutter.ShutterValue = value; } }
        public double Intensity { get { return dimmer.Intensity; } set { dimmer.Intensity = value; } }
        public double Pan { get { return movingHead.Pan; } set { movingHead.Pan = value; } }
        public double Tilt { get { return movingHead.Tilt; } set { movingHead.Tilt = value; } }
        public string SerialNumber { get { return serial.SerialNumber; } set { serial.SerialNumber = value; } }

        public Color GetColorForPixel(int pixel)
        {
            return rgbDevice.GetColorForPixel(pixel);
        }

        public void SetColorAllPixel(Color color)
        {
            // Passes -1 as the pixel index where SetColorForPixel passes a real index.
            rgbDevice.SetColor(color, -1);
        }

        public void SetColorForPixel(Color color, int pixel)
        {
            rgbDevice.SetColor(color, pixel);
        }

        public bool SerialNumberUpdate()
        {
            return serial.SerialNumberUpdate();
        }

        /// <summary>
        /// Handlers are attached directly to the SimpleErrors helper, so they fire on that helper's
        /// updates without passing through this class.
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

        public List<SimpleError> Errors => simpleErrors.Errors;

        public string[] GetUniqueId()
        {
            List<string> ids = new List<string>();
            // Board numbers are 1-based; the first request asks for board 1 only once.
            GetUniqueIdPackage request = new GetUniqueIdPackage(RDMDevice.UID, 1);
            RDMLib.RDMLib.Writer.PushToQueue(request);
            // Retries here only wait again and never resend, giving up to ten 500 ms waits. If all
            // of them time out, request is null, the while loop below is skipped and an empty
            // array is returned.
            for (int i = 0; i < 10; i++)
            {
                request = Reader.WaitForPackageOfTypeFrom<GetUniqueIdPackage>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
                if (request != null)
                {
                    ids.Add(request.UniqueId);
                    break;
                }
            }

            // Boards after the first are requested by 1-based index, ids.Count + 1, so each
            // success asks for the next board. If ten tries for a board all time out, request
            // stays null and the loop ends with only the ids gathered so far.
            while (request != null && ids.Count < request.TotalBoards)
            {
                // Unlike the first loop, each try here builds and sends a fresh request. For
                // example, with TotalBoards 3, the first reply gives one id, then boards 2 and 3
                // are asked for, and the loop stops at three ids.
                for (int i = 0; i < 10; i++)
                {
                    request = new GetUniqueIdPackage(RDMDevice.UID, ids.Count + 1);
                    RDMLib.RDMLib.Writer.PushToQueue(request);
                    request = Reader.WaitForPackageOfTypeFrom<GetUniqueIdPackage>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
                    if (request != null)
                    {
                        ids.Add(request.UniqueId);
                        break;
                    }
                }
            }

            return ids.ToArray();
        }

        public byte[] GetResetStatus()
        {
            GetDeviceResetStatus package = new GetDeviceResetStatus(RDMDevice.UID);
            RDMLib.RDMLib.Writer.PushToQueue(package);
            var response = Reader.WaitForPackageOfTypeFrom<GetDeviceResetStatus>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
            // A timeout of 500 ms yields null rather than an empty array.
            if (response == null) { return null; }
            return response.ResetBytes;
        }

        public void UpdateInternalDeviceCounters()
        {
            var p = new RDMLib.Packages.Get.GetInternalDeviceCountersPackage(RDMDevice.UID);
            p = Writer.SendAndRecievePackage<GetInternalDeviceCountersPackage>(p, 200, 10);
            // With no reply, every counter keeps its previous Value.
            if (p == null) { return; }
            // Reply index i is written to the entry whose Channel equals i. With the twelve
            // entries at channels 0–11, any reply values past index 11 are dropped.
            for (int i = 0; i < p.Counters.Count; i++)
            {
                var queryDevCount = InternalDeviceCounters.Where(o => o.Channel == i);
                if (queryDevCount.Count() != 0)
                {
                    queryDevCount.First().Value = p.Counters[i];
                }
            }
        }

        public void EffectAdjustSave()
        {
            // The backup is taken before sending, so a later revert restores the values being
            // saved even if the device never confirms them.
            EffectAdjustBackupValues = new List<short>(EffectAdjustLastRecieved);

            var p = new SetEffectAdjustPackage(RDMDevice.UID, EffectAdjustLastRecieved, true);
            RDMLib.RDMLib.Writer.PushToQueue(p);

            // Up to ten read-back attempts are made. After the tenth mismatch or timeout the
            // method ends without reporting failure.
            for(int x = 0; x < 10; x++)
            {
                var readBack = new GetEffectAdjustPackage(RDMDevice.UID, true);
                readBack = RDMLib.RDMLib.Writer.SendAndRecievePackage<GetEffectAdjustPackage>(readBack, 500, 10);
                if(readBack != null)
                {
                    var validSave = true;
                    // Compares position by position against EffectAdjustLastRecieved, so the
                    // read-back must not be longer than that list.
                    for(int i = 0; i < readBack.CalibrationData.Count; i++)
                    {
                        validSave &= readBack.CalibrationData[i] == EffectAdjustLastRecieved[i];
                    }
                    if(validSave)
                    {
                        break;
                    }
                }
                // Resends the same set package after a missing reply or a mismatch, before the
                // next read-back.
                RDMLib.RDMLib.Writer.PushToQueue(p);
            }
        }

        public void SetAbsoluteSensorCapture(ushort channel, ushort dmx)
        {
            var p = new SetAbsoluteSensorCapturePackage(RDMDevice.UID, channel, dmx);
            Writer.PushToQueue(p);
        }

        public void EffectAdjustRevert()
        {
            // Only backup indexes that match a channel entry are applied: 0 for Pan and 1 for
            // Tilt. Any later indexes are skipped, but all of them are still copied into
            // EffectAdjustLastRecieved below.
            for(int i = 0; i < EffectAdjustBackupValues.Count; i++)
            {
                if(EffectAdjustChannels.Where(o => o.Channel == i).Count() > 0)
                {
                    EffectAdjustChannels.Where(o => o.Channel == i).First().SetValue(EffectAdjustBackupValues[i], false, true);
                }
            }
            EffectAdjustLastRecieved = new List<short>(EffectAdjustBackupValues);
        }

        public ushort GetDisplayTest()
        {
            GetLedDisplayTest package = new GetLedDisplayTest(RDMDevice.UID);
            Writer.PushToQueue(package);
            var response = Reader.WaitForPackageOfTypeFrom<GetLedDisplayTest>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
            // A timeout returns 0, which a caller cannot tell apart from a device reply of 0.
            if(response == null) { return 0; }
            return response.DisplayTest;
        }

        public void SetDisplayTest(SetDisplay value)
        {
            // The SetDisplay enum value is sent as its numeric value cast to ushort.
            SetLedDisplayTest package = new SetLedDisplayTest(RDMDevice.UID, (ushort)value);
            Writer.PushToQueue(package);
        }

        public ColorCalibrationDataSet GetColorCalibrationForPixel(ColorCalibrationPixel pix)
        {
            var request = new GetColorCalibrationDataPackage(RDMDevice.UID, (byte)pix.Pixel, (byte)pix.Color, (byte)pix.Dataset);
            Writer.PushToQueue(request);
            // Waits 1000 ms, twice the timeout used by the other queries here, and returns null if
            // nothing arrives.
            var reply = Reader.WaitForPackageOfTypeFrom<GetColorCalibrationDataPackage>(RDMDevice.UID, TimeSpan.FromMilliseconds(1000));
            if (reply == null) { return null; }
            // The reply's X, Y, Z and Temp are joined with the identifying fields from the
            // requested pixel entry.
            return new ColorCalibrationDataSet
            {
                Name = pix.Name,
                Pixel = pix.Pixel,
                Dataset = pix.Dataset,
                Color = pix.Color,
                X = reply.X,
                Y = reply.Y,
                Z = reply.Z,
                Temp = reply.Temp,
            };
        }

        public void SetColorCalibration(ColorCalibrationDataSet dataset)
        {
            var p = new SetColorCalibrationDataPackage(RDMDevice.UID, (byte)dataset.Pixel, (byte)dataset.Color, (byte)dataset.Dataset, dataset.X, dataset.Y, dataset.Z, dataset.Temp);
            // Only queues the values; StoreColorCalibration is a separate package.
            Writer.PushToQueue(p);
        }

        public void StoreColorCalibration()
        {
            // The date is taken from the local clock at call time, with the year sent as a byte
            // offset from 2000.
            var p = new SetModuleCalibrationDataPackage(RDMDevice.UID,
                0,
                (byte)(DateTime.Now.Year-2000),(byte)DateTime.Now.Month,(byte)DateTime.Now.Day,
                8,
                "");
            Writer.PushToQueue(p);
        }

        public void SetPwmChannel(int channel, ushort value)
        {
            // PwmChannels has six entries including Off, so the count argument is always 5.
            var p = new SetPwmOutputArrayPackage(RDMDevice.UID, (PwmChannels.Count-1), channel, value);
            Writer.PushToQueue(p);
        }
    }
}

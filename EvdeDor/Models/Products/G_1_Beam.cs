/*
 * Models one moving-head fixture reached over RDM. It hard-codes the fixture's DMX channel layout,
 * shutter intervals, wheel segments, effect-adjust channels, counters and misc-control flags. Pan,
 * tilt, dimmer, shutter, focus, serial and error access is forwarded to helper objects that the
 * constructor builds around this same instance. Device-specific queries build a package addressed
 * to RDMDevice.UID and push it onto Writer's queue. Most then wait on Reader for a reply of the
 * same package type, with a timeout, while the counter and effect-adjust reads use
 * Writer.SendAndRecievePackage. Unique ids, the chosen misc control and the effect-adjust lists
 * are kept as state between calls.
 */
using RDMLib.Packages;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using static RDMLib.RDMLib;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using static EvdeDor.Structures.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using RDMDevice = RDMLib.Models.Device;

namespace EvdeDor.Models.Products
{
	public class G_1_Beam : Device, IMovingHead, IDimmer, IShutter, IZoomFocus, IWheels, IResetStatus, ISerialNumber, IUniqueId, ISimpleErrors, IInternalDeviceCounters, IEffectAdjustValue, ISetAbsoluteSensorCapture, IDisplayTest, IColorCalibration, IPwmOutput, IMiscControl
	{
		/// <summary>
		/// Helper objects that hold the real pan/tilt, dimmer, shutter, focus, serial and error
		/// logic. They are created in the constructor, so the forwarding properties below can only
		/// be used after construction.
		/// </summary>
		MovingHead movingHead;
		Dimmer dimmer;
		Shutter shutter;
		ZoomFocus zoomFocus;
		private Serial serial;
		/// <summary>
		/// Stays null until UniqueId is first read. Any result of GetUniqueId is cached after that,
		/// even an empty array, so the device is queried only once per instance.
		/// </summary>
		private string[] _uniqueId;
		private SimpleErrors simpleErrors;

		#region Properties
		public Device Device { get { return this; } }

		#region MovingHead
		public ChannelResolution PanResolution => ChannelResolution.bit16;
		/// <summary>
		/// Pan is 16-bit, so it spans the two DMX channels 4 and 5, with a 0 to 540 range. Each
		/// read allocates a new array, so a caller that edits the result does not change what later
		/// reads return.
		/// </summary>
		public byte[] PanChannel => new byte[]{ 4, 5 };
		public int[] PanRange => new int[] { 0, 540 };
		public ChannelResolution TiltResolution => ChannelResolution.bit16;
		public byte[] TiltChannel => new byte[]{ 6, 7 };
		public int[] TiltRange => new int[] { 0, 240 };
		#endregion

		#region Dimmer
		public ushort IntensityChannel => 2;
		#endregion

		#region Shutter
		public ushort ShutterChannel => 1;
		/// <summary>
		/// The options available for the shutter, differs from product to product
		/// </summary>
		public List<ChannelInterval> ShutterOptions {
			// A new list is built on every read. The intervals are contiguous and cover the whole
			// byte range 0 to 255. The name "Shutter Open" appears twice (8 to 12 and 229 to 255),
			// so the name cannot serve as a unique key.
			get {
				List<ChannelInterval> ret = new List<ChannelInterval>();

				ret.Add(new ChannelInterval() { Name = "Shutter Blackout", Range = new byte[] { 0, 7 } });
				ret.Add(new ChannelInterval() { Name = "Shutter Open", Range = new byte[] { 8, 12 } });
				ret.Add(new ChannelInterval() { Name = "Shutter Open, Black Out on Gobo/Color Change", Range = new byte[] { 13, 17 } });
				ret.Add(new ChannelInterval() { Name = "Strobe, Fast -> Slow", Range = new byte[] { 18, 88 } });
				ret.Add(new ChannelInterval() { Name = "Random Pulse Open, Fast -> Slow", Range = new byte[] { 89, 108 } });
				ret.Add(new ChannelInterval() { Name = "Random Pulse Close, Fast -> Slow", Range = new byte[] { 109, 128 } });
				ret.Add(new ChannelInterval() { Name = "Random Strobe, Fast -> Slow", Range = new byte[] { 129, 178 } });
				ret.Add(new ChannelInterval() { Name = "Random Lightning, Fast -> Slow", Range = new byte[] { 179, 198 } });
				ret.Add(new ChannelInterval() { Name = "Random Double Strobe, Fast -> Slow", Range = new byte[] { 199, 208 } });
				ret.Add(new ChannelInterval() { Name = "Random Trible Strobe, Fast -> Slow", Range = new byte[] { 209, 218 } });
				ret.Add(new ChannelInterval() { Name = "White Noise, Fast -> Slow", Range = new byte[] { 219, 228 } });
				ret.Add(new ChannelInterval() { Name = "Shutter Open", Range = new byte[] { 229, 255 } });

				return ret;
			}
		}
		#endregion

		#region ZoomFocus
		/// <summary>
		/// The zoom channel is marked unused. The Zoom property further down reads 0 and ignores
		/// writes to match.
		/// </summary>
		public ushort ZoomChannel => 65535; // unused
		public ushort FocusChannel => 11;

		#endregion

		#region UniqueId
		/// <summary>
		/// The first read blocks on the RDM exchange in GetUniqueId, which can take several seconds
		/// if the device is slow or absent. Later reads return the cached array.
		/// </summary>
		public string[] UniqueId {
			get {
				if(_uniqueId == null)
				{
					_uniqueId = GetUniqueId();
				}
				return _uniqueId;
			}
		}
		#endregion

		#region InternalDeviceCounters
		/// <summary>
		/// Returns the same field instance on every read, unlike Wheels or EffectAdjustChannels.
		/// Values written by UpdateInternalDeviceCounters are therefore visible to any holder of
		/// this list.
		/// </summary>
		public List<InternalDeviceCounter> InternalDeviceCounters => _internalDeviceCounters;
		#endregion

		#region Wheels
		/// <summary>
		/// A new set of Wheel objects is built on every read. Segment ranges are inclusive DMX
		/// values with gaps between them, such as 25 to 28 on the gobo wheel. Each color split
		/// entry covers a single value, for example (80, 80).
		/// </summary>
		public List<Wheel> Wheels => new List<Wheel>
		{
			new Wheel(this)
			{
				Channel = 9,
				Name = "Static Gobo",
				Segments = new List<WheelSegment>()
				{
					new WheelSegment() { Name = "Open", Range = (0, 4) },
					new WheelSegment() { Name = "Aperture 1", Range = (5, 8) },
					new WheelSegment() { Name = "Aperture 2", Range = (9, 12) },
					new WheelSegment() { Name = "Aperture 3", Range = (13, 16) },
					new WheelSegment() { Name = "Aperture 4", Range = (17, 20) },
					new WheelSegment() { Name = "Aperture 5", Range = (21, 24) },
					new WheelSegment() { Name = "Gobo 1", Range = (29, 32) },
					new WheelSegment() { Name = "Gobo 2", Range = (33, 36) },
					new WheelSegment() { Name = "Gobo 3", Range = (37, 40) },
					new WheelSegment() { Name = "Gobo 4", Range = (41, 44) },
					new WheelSegment() { Name = "Gobo 5", Range = (45, 48) },
					new WheelSegment() { Name = "Gobo 6", Range = (49, 52) },
					new WheelSegment() { Name = "Gobo 7", Range = (53, 56) },
					new WheelSegment() { Name = "Gobo 8", Range = (57, 60) },
					new WheelSegment() { Name = "Gobo 9", Range = (61, 64) },
					new WheelSegment() { Name = "Gobo 10", Range = (65, 68) },
					new WheelSegment() { Name = "Gobo 11", Range = (69, 72) },
					new WheelSegment() { Name = "Gobo 12", Range = (73, 76) },
					new WheelSegment() { Name = "Gobo 13", Range = (77, 80) },
					new WheelSegment() { Name = "Gobo 14", Range = (81, 84) },
					new WheelSegment() { Name = "Continuous wheel rotation", Range = (213, 233) }
				}
			},
			new Wheel(this)
			{
				Channel = 10,
				Name = "Color Wheel",
				Segments = new List<WheelSegment>()
				{
					new WheelSegment() { Name = "Open", Range = (0, 4) },
					new WheelSegment() { Name = "Color 1", Range = (5, 9) },
					new WheelSegment() { Name = "Color 2", Range = (10, 14) },
					new WheelSegment() { Name = "Color 3", Range = (15, 19) },
					new WheelSegment() { Name = "Color 4", Range = (20, 24) },
					new WheelSegment() { Name = "Color 5", Range = (25, 29) },
					new WheelSegment() { Name = "Color 6", Range = (30, 34) },
					new WheelSegment() { Name = "Color 7", Range = (35, 39) },
					new WheelSegment() { Name = "Color 8", Range = (40, 44) },
					new WheelSegment() { Name = "Color 9", Range = (45, 49) },
					new WheelSegment() { Name = "Color 10", Range = (50, 54) },
					new WheelSegment() { Name = "Color 11", Range = (55, 59) },
					new WheelSegment() { Name = "Color 12", Range = (60, 64) },
					new WheelSegment() { Name = "Color 13", Range = (65, 69) },
					new WheelSegment() { Name = "Color 14", Range = (70, 74) },
					new WheelSegment() { Name = "Split Open/Color 1", Range = (80, 80) },
					new WheelSegment() { Name = "Split Color 1/Color 2", Range = (90, 90) },
					new WheelSegment() { Name = "Split Color 2 / Color 3", Range = (100, 100) },
					new WheelSegment() { Name = "Split Color 3 / Color 4", Range = (110, 110) },
					new WheelSegment() { Name = "Split Color 4 / Color 5", Range = (120, 120) },
					new WheelSegment() { Name = "Split Color 5 / Color 6", Range = (130, 130) },
					new WheelSegment() { Name = "Split Color 6 / Color 7", Range = (140, 140) },
					new WheelSegment() { Name = "Split Color 7 / Color 8", Range = (150, 150) },
					new WheelSegment() { Name = "Split Color 8 / Color 9", Range = (160, 160) },
					new WheelSegment() { Name = "Split Color 9 / Color 10", Range = (170, 170) },
					new WheelSegment() { Name = "Split Color 10 / Color 11", Range = (180, 180) },
					new WheelSegment() { Name = "Split Color 11 / Color 12", Range = (190, 190) },
					new WheelSegment() { Name = "Split Color 12 / Color 13", Range = (200, 200) },
					new WheelSegment() { Name = "Split Color 13 / Color 14", Range = (210, 210) },
					new WheelSegment() { Name = "Split Color 14 / Open", Range = (220, 220) },
					new WheelSegment() { Name = "Color Wheel Spin", Range = (226, 238) }
				}
			}
		};
		#endregion

		#region EffectAdjustValue
		/// <summary>
		/// Neither list is given a value here, so both must be set before EffectAdjustSave or
		/// EffectAdjustRevert runs, because those methods copy them.
		/// </summary>
		public List<short> EffectAdjustBackupValues { get; set; }
		public List<short> EffectAdjustLastRecieved { get; set; }

		/// <summary>
		/// Each Channel number matches an index into EffectAdjustBackupValues, which is how
		/// EffectAdjustRevert pairs stored values with channels. The entries are new objects on
		/// every read.
		/// </summary>
		public List<EffectAdjustChannel> EffectAdjustChannels =>
			new List<EffectAdjustChannel> {
				new EffectAdjustChannel(this){Name = "Pan", Channel = 0 },
				new EffectAdjustChannel(this){Name = "Tilt", Channel = 1 },
				new EffectAdjustChannel(this){Name = "Focus", Channel = 2 },
				new EffectAdjustChannel(this){Name = "Gobo wheel", Channel = 3 },
				new EffectAdjustChannel(this){Name = "Color Split 1", Channel = 4 },
				new EffectAdjustChannel(this){Name = "Color Split 2", Channel = 5 },
				new EffectAdjustChannel(this){Name = "Color Split 3", Channel = 6 },
				new EffectAdjustChannel(this){Name = "Color Split 4", Channel = 7 },
				new EffectAdjustChannel(this){Name = "Color Split 5", Channel = 8 },
				new EffectAdjustChannel(this){Name = "Color Split 6", Channel = 9 },
				new EffectAdjustChannel(this){Name = "Color Split 7", Channel = 10 },
				new EffectAdjustChannel(this){Name = "Color Split 8", Channel = 11 },
				new EffectAdjustChannel(this){Name = "Color Split 9", Channel = 12 },
				new EffectAdjustChannel(this){Name = "Color Split 10", Channel = 13 },
				new EffectAdjustChannel(this){Name = "Color Split 11", Channel = 14 },
				new EffectAdjustChannel(this){Name = "Color Split 12", Channel = 15 },
				new EffectAdjustChannel(this){Name = "Color Split 13", Channel = 16 },
				new EffectAdjustChannel(this){Name = "Color Split 14", Channel = 17 },
				new EffectAdjustChannel(this){Name = "Color Split 15", Channel = 18 },
			};
		#endregion

		#region ColorCalibration
		/// <summary>
		/// The two entries differ only in Dataset (0 and 1). Both name pixel 0 and color 0.
		/// </summary>
		public List<ColorCalibrationPixel> ColorCalibrationPixels =>
			new List<ColorCalibrationPixel>()
			{
				new ColorCalibrationPixel() { Name="White_100", Dataset=0, Pixel=0, Color=0 },
				new ColorCalibrationPixel() { Name="White_10", Dataset=1, Pixel=0, Color=0 }
			};
		#endregion

		#region PwmOutput
		/// <summary>
		/// These are anonymous objects, so consumers can only reach Value and Title through
		/// reflection or binding. The count of 2 feeds the first argument of SetPwmChannel.
		/// </summary>
		public List<object> PwmChannels => new List<object>()
		{
			new { Value = 0, Title="Off" },
			new { Value = 1, Title="White" },
		};
		#endregion

		#region MiscControl
		public List<MiscControl> SupportedMiscControls { get { return _miscControls; } }
		/// <summary>
		/// The getter falls back to the first supported control ("None") without sending anything.
		/// The setter stores the value and then sends it to the device at once.
		/// </summary>
		public MiscControl CurrentMiscControl
		{
			get
			{
				if(_currentMiscControl == null)
				{
					_currentMiscControl = SupportedMiscControls[0];
				}
				return _currentMiscControl;
			}
			set
			{
				_currentMiscControl = value;
				// Setting the property always transmits, even when the value equals the current
				// one.
				SetMiscControl(value);
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Public backing list for InternalDeviceCounters. Each Channel is the index into the
		/// counter array that the device returns.
		/// </summary>
		public List<InternalDeviceCounter> _internalDeviceCounters = new List<InternalDeviceCounter>(){
				new InternalDeviceCounter(){ Name = "Wired DMX, value out of sequence counter", Channel = 0 },
				new InternalDeviceCounter(){ Name = "Wired DMX, valid DMX packet countern", Channel = 1 },
				new InternalDeviceCounter(){ Name = "Wireless DMX, value out of sequence counter", Channel = 2 },
				new InternalDeviceCounter(){ Name = "Wireless DMX packet change counter", Channel = 3 },
				new InternalDeviceCounter(){ Name = "Interlink command sent countern", Channel = 4 },
				new InternalDeviceCounter(){ Name = "Interlink response received counter", Channel = 5 },
				new InternalDeviceCounter(){ Name = "Pan Compensation", Channel = 6 },
				new InternalDeviceCounter(){ Name = "Tilt Compensation", Channel = 7 },
				new InternalDeviceCounter(){ Name = "Gobo Compensate Counter", Channel = 8 },
				new InternalDeviceCounter(){ Name = "Color Compensate Counter", Channel = 9 },
				new InternalDeviceCounter(){ Name = "Focus Compensate Counter", Channel = 10 },
				new InternalDeviceCounter(){ Name = "Actual Light PWM", Channel = 11 },
		};
		#region MiscControl

		public MiscControl _currentMiscControl;
		/// <summary>
		/// Each value is a single byte sent as the misc-control payload. Most entries set one bit.
		/// "Disable All" sets bits 2, 4, 5, 6 and 7 (4+16+32+64+128 = 244) and leaves bits 0, 1 and
		/// 3 clear.
		/// </summary>
		public List<MiscControl> _miscControls = new List<MiscControl>() {
				new MiscControl(){ Label = "None", Value = (0) },
				new MiscControl(){ Label = "Disable Pan Tilt", Value = (1 << 0) },
				new MiscControl(){ Label = "Unknown", Value=(1 << 1) },
				new MiscControl(){ Label = "Disable encoder control override (potmetre)", Value = (1 << 2) },
				new MiscControl(){ Label = "Disable Pan Tilt motor Power down", Value = (1 << 3) },
				new MiscControl(){ Label = "Disable Tilt Tracking", Value = (1 << 4) },
				new MiscControl(){ Label = "Disable Pan Tracking", Value = (1 << 5) },
				new MiscControl(){ Label = "Disable Tilt Compensation", Value = (1 << 6) },
				new MiscControl(){ Label = "Disable Pan Compensation", Value = (1 << 7) },
				new MiscControl(){ Label = "Disable All", Value = (0b11110100) },
		};
		#endregion

		/// <summary>
		/// The base constructor runs first. Each helper then receives this instance, so the helpers
		/// can reach the channel numbers and ranges declared above.
		/// </summary>
		public G_1_Beam(RDMDevice dev) : base(dev)
		{
			movingHead = new MovingHead(this);
			dimmer = new Dimmer(this);
			shutter = new Shutter(this);
			zoomFocus = new ZoomFocus(this);
			serial = new Serial(this);
			simpleErrors = new SimpleErrors(this);
		}

		/// <summary>
		/// Builds an offline instance with a 12-channel DMX footprint. IsVirtual is set by the
		/// object initializer after the constructor has already created the helpers.
		/// </summary>
		public static G_1_Beam GetVirtualDevice()
		{
			return new G_1_Beam(new RDMDevice()
			{
				DeviceDescription = "Virtual G-1 Beam",
				DeviceInfo = new RDMLib.Models.DeviceInfo()
				{
					DMXFootprint = 12,
				},
			})
			{
				IsVirtual = true,
			};
		}

		/// <summary>
		/// Re-wraps the RDMDevice held by another Device as this product type.
		/// </summary>
		public G_1_Beam(Device dev) : this(dev.RDMDevice)
		{ }

		#region Shutter
		public ChannelInterval ShutterValue { get => shutter.ShutterValue; set => shutter.ShutterValue = value; }
		#endregion

		#region Dimmer
		public double Intensity { get => dimmer.Intensity; set => dimmer.Intensity = value; }
		#endregion

		#region MovingHead
		public double Pan { get => movingHead.Pan; set => movingHead.Pan = value; }
		public double Tilt { get => movingHead.Tilt; set => movingHead.Tilt = value; }
		#endregion

		#region ZoomFocus
		/// <summary>
		/// 0.0 - 100.0 slider for focus
		/// </summary>
		public double Focus { get => zoomFocus.Focus; set => zoomFocus.Focus = value; }
		public double Zoom { get => 0; set { } }
		#endregion

		#region SerialNumber
		public string SerialNumber { get => serial.SerialNumber; set => serial.SerialNumber = value; }
		public bool SerialNumberUpdate()
		{
			return serial.SerialNumberUpdate();
		}
		#endregion

		#region SimpleErrors
		/// <summary>
		/// Subscriptions go straight to the helper's event, so handlers stay attached to
		/// simpleErrors rather than to this object.
		/// </summary>
		public event Action ErrorsUpdated { add { simpleErrors.ErrorsUpdated += value; } remove{ simpleErrors.ErrorsUpdated -= value; } }

		public List<SimpleError> Errors => simpleErrors.Errors;

		#endregion

		#region UniqueId
		public string[] GetUniqueId()
		{
			List<string> ids = new List<string>();

			// Board numbers start at 1. The first request asks for board 1 and learns TotalBoards
			// from the reply.
			GetUniqueIdPackage request = new GetUniqueIdPackage(RDMDevice.UID, 1);
			Writer.PushToQueue(request);

			// The request is pushed only once before this loop. Each later iteration just waits
			// another 500 ms for a reply, for at most 10 waits in total.
			for(int i=0; i<10; i++)
			{
				request = Reader.WaitForPackageOfTypeFrom<GetUniqueIdPackage>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
				if(request == null)
				{
					//retry
					continue;
				}
				ids.Add(request.UniqueId);
				//got one good response, break the retry loop
				break;
			}

			// Asks for board ids.Count + 1 until the count reaches the TotalBoards of the latest
			// reply. For example, with TotalBoards = 3 it fetches board 1, then 2, then 3, and
			// stops. If 10 tries for one board all time out, request is null, the loop ends and a
			// partial array is returned.
			while(request != null && ids.Count < request.TotalBoards)
			{
				for(int i=0; i<10; i++)
				{
					request = new GetUniqueIdPackage(RDMDevice.UID, ids.Count + 1);
					Writer.PushToQueue(request);
					request = Reader.WaitForPackageOfTypeFrom<GetUniqueIdPackage>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
					if(request == null)
						continue;
					ids.Add(request.UniqueId);
					break;
				}
			}

			return ids.ToArray();
		}
		#endregion

		#region ResetStatus
		public byte[] GetResetStatus()
		{
			GetDeviceResetStatus request = new GetDeviceResetStatus(RDMDevice.UID);

			Writer.PushToQueue(request);
			// Returns null when no reply arrives within 500 ms.
			GetDeviceResetStatus response = Reader.WaitForPackageOfTypeFrom<GetDeviceResetStatus>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
			if (response == null)
			{
				return null;
			}

			return response.ResetBytes;
		}
		#endregion

		#region InternalDeviceCounters
		public void UpdateInternalDeviceCounters()
		{
			var request = new GetInternalDeviceCountersPackage(RDMDevice.UID);
			// A null reply leaves every counter holding its previous value.
			var response = Writer.SendAndRecievePackage<GetInternalDeviceCountersPackage>(request, 200, 10);
			if (response == null)
			{
				//invalid response, so abort
				return;
			}
			// The counter at index i is copied to the entry whose Channel equals i. Indices with
			// no matching entry are skipped, so a reply of 14 counters drops indices 12 and 13.
			for(int i=0; i<response.Counters.Count; i++)
			{
				var IDC = InternalDeviceCounters.Where(o => o.Channel == i);
				if(IDC.Count() != 0) { IDC.First().Value = response.Counters[i]; }
			}
		}
		#endregion

		#region EffectAdjustValue
		public void EffectAdjustSave()
		{
			// Takes the backup before sending, so EffectAdjustRevert restores the values being
			// saved now.
			EffectAdjustBackupValues = new List<short>(EffectAdjustLastRecieved);

			SetEffectAdjustPackage setRequest = new SetEffectAdjustPackage(RDMDevice.UID, EffectAdjustLastRecieved, true);

			Writer.PushToQueue(setRequest);

			// Up to 10 rounds of reading the values back. Each round compares the returned
			// CalibrationData element by element with EffectAdjustLastRecieved and returns on the
			// first full match. After a mismatch or no reply the set package is pushed again. If
			// all 10 rounds fail, the method returns silently.
			for(int i = 0; i < 10; i++)
			{
				GetEffectAdjustPackage verifyRequest = new GetEffectAdjustPackage(RDMDevice.UID, true);
				verifyRequest = Writer.SendAndRecievePackage<GetEffectAdjustPackage>(verifyRequest, 500, 10);

				if(verifyRequest != null)
				{
					bool verify = true;
					// The comparison length comes from the reply's list, so the reply must not
					// hold more entries than EffectAdjustLastRecieved.
					for (int c = 0; c < verifyRequest.CalibrationData.Count; c++)
					{
						verify &= verifyRequest.CalibrationData[c] == EffectAdjustLastRecieved[c];
					}

					if(verify)
					{
						//validated
						return;
					}
				}
				Writer.PushToQueue(setRequest);
			}
		}
		public void EffectAdjustRevert()
		{
			// Walks the backup by index and pushes each value into the channel with the same
			// Channel number. Indices with no channel are skipped.
			for (int i = 0; i < EffectAdjustBackupValues.Count; i++)
			{
				var channels = EffectAdjustChannels.Where(o => o.Channel == i);
				if (channels.Count() > 0)
				{
					//sets the value but does not trigger an update packet
					channels.First().SetValue(EffectAdjustBackupValues[i], false, true);
				}
			}
			// The last-received list becomes a copy, not the backup itself, so a later save cannot
			// change the backup through a shared list.
			EffectAdjustLastRecieved = new List<short>(EffectAdjustBackupValues);
		}
		#endregion

		#region MiscControl
		public void SetMiscControl(MiscControl control)
		{
			// Sends the control's value as a one-byte payload. No reply is awaited.
			var request = new SetELVABEXMiscControlPackage(RDMDevice.UID, new List<byte>() { control.Value });
			Writer.PushToQueue(request);
		}
		#endregion

		#region SetAbsoluteSensorCapture
		public void SetAbsoluteSensorCapture(ushort channel, ushort dmx)
		{
			var request = new SetAbsoluteSensorCapturePackage(RDMDevice.UID, channel, dmx);
			Writer.PushToQueue(request);
		}
		#endregion

		#region DisplayTest
		/// <summary>
		/// Waits up to 500 ms for a reply.
		/// </summary>
		public ushort GetDisplayTest()
		{
			var request = new GetLedDisplayTest(RDMDevice.UID);
			Writer.PushToQueue(request);
			var response = Reader.WaitForPackageOfTypeFrom<GetLedDisplayTest>(RDMDevice.UID, TimeSpan.FromMilliseconds(500));
			if(response == null)
			{
				// A timeout returns 0, which cannot be told apart from a real reading of 0.
				return 0;
			}
			return response.DisplayTest;
		}
		public void SetDisplayTest(SetDisplay value)
		{
			// The SetDisplay enum value is sent as its numeric value, with no reply awaited.
			var request = new SetLedDisplayTest(RDMDevice.UID, (ushort)value);
			Writer.PushToQueue(request);
		}
		#endregion

		#region ColorCalibration
		public ColorCalibrationDataSet GetColorCalibrationForPixel(ColorCalibrationPixel pix)
		{
			// Pixel, color and dataset are narrowed to bytes, so values above 255 wrap.
			var request = new GetColorCalibrationDataPackage(RDMDevice.UID, (byte)pix.Pixel, (byte)pix.Color, (byte)pix.Dataset);
			Writer.PushToQueue(request);
			// This read waits 1000 ms, twice as long as the other queries here, and returns null
			// on timeout.
			var response = Reader.WaitForPackageOfTypeFrom<GetColorCalibrationDataPackage>(RDMDevice.UID, TimeSpan.FromMilliseconds(1000));
			if(response == null)
			{
				return null;
			}
			return new ColorCalibrationDataSet()
			{
				Name = pix.Name,
				Pixel = pix.Pixel,
				Dataset = pix.Dataset,
				Color = pix.Color,
				X = response.X,
				Y = response.Y,
				Z = response.Z,
				Temp = response.Temp,
			};
		}
		public void SetColorCalibration(ColorCalibrationDataSet dataset)
		{
			var request = new SetColorCalibrationDataPackage(RDMDevice.UID, (byte)dataset.Pixel, (byte)dataset.Color, (byte)dataset.Dataset, dataset.X, dataset.Y, dataset.Z, dataset.Temp);
			Writer.PushToQueue(request);
		}
		public void StoreColorCalibration()
		{
			// Stamps the request with today's date, with the year as an offset from 2000 in one
			// byte. The other arguments are fixed values.
			var request = new SetModuleCalibrationDataPackage(RDMDevice.UID, 0, (byte)(DateTime.Now.Year - 2000), (byte)(DateTime.Now.Month), (byte)(DateTime.Now.Day), 8, "");
			Writer.PushToQueue(request);
		}
		#endregion

		#region PwmOutput
		public void SetPwmChannel(int channel, ushort value)
		{
			// The first argument is PwmChannels.Count - 1, which is 1 for the two-entry table
			// above. It changes if entries are added to that table.
			var request = new SetPwmOutputArrayPackage(RDMDevice.UID, PwmChannels.Count - 1, channel, value);
			Writer.PushToQueue(request);
		}
		#endregion
	}
}

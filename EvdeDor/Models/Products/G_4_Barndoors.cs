/*
 * Models a G-4 wash fixture with four motorized barndoor blades and a rotatable barndoor assembly
 * on top of the G-4 base behaviour. Blade commands fan out over a freshly built list of Barndoor
 * objects, each bound to this fixture and its own channel. Rotation goes through one shared
 * Barndoor instance, and the shutter channel gets its own value map.
 */
using RDMLib.Models;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using EvdeDor.Structures;
using System.Collections.Generic;

namespace EvdeDor.Models.Products
{
    public class G_4_Barndoors : G_4, IBarndoor
    {
        /// <summary>
        /// Single Barndoor bound to this fixture with no channel set; it only backs the
        /// BarndoorRotation property.
        /// </summary>
        private Barndoor barndoor;

        /// <summary>
        /// A list of the four available barndoors
        /// </summary>
        public List<Barndoor> Barndoors => new List<Barndoor>()
        {
            new Barndoor(this){ Name = "Blade 1", Channel=18 },
            new Barndoor(this){ Name = "Blade 2", Channel=19 },
            new Barndoor(this){ Name = "Blade 3", Channel=20 },
            new Barndoor(this){ Name = "Blade 4", Channel=21 }
        };

        /// <summary>
        /// The rotation helper is created after the G-4 base constructor has run on the RDM device.
        /// </summary>
        public G_4_Barndoors(RDMLib.Models.Device dev) : base(dev)
        {
            barndoor = new Barndoor(this);
        }

        /// <summary>
        /// Unwraps the application-level device and chains to the RDM constructor.
        /// </summary>
        public G_4_Barndoors(global::EvdeDor.Models.Device dev) : this(dev.RDMDevice) { }

        public static G_4_Barndoors GetVirtualDevice()
        {
            // Builds an RDM device with only a description and a DMX footprint of 23, then flags
            // it as virtual.
            return new G_4_Barndoors(new RDMLib.Models.Device()
            {
                DeviceDescription = "Virtual G-4 Wash Motorized Barndoors",
                DeviceInfo = new RDMLib.Models.DeviceInfo() { DMXFootprint = 23 }
            }) { IsVirtual = true };
        }

        /// <summary>
        /// Barndoors builds new objects on each access, so each call drives fresh blades for
        /// channels 18 to 21.
        /// </summary>
        public void OpenBarndoors()
        {
            foreach(var barndoor in Barndoors)
                barndoor.OpenBarndoor();
        }

        public void CloseBarndoors()
        {
            foreach (var barndoor in Barndoors)
                barndoor.CloseBarndoor();
        }

        /// <summary>
        /// Covers 0 to 255 with contiguous, non-overlapping byte pairs, and "Shutter Open" appears
        /// twice (8 to 17 and 229 to 255).
        /// </summary>
        public override List<ChannelInterval> ShutterOptions => new List<ChannelInterval>()
        {
            new ChannelInterval(){ Name="Shutter Blackout", Range=new byte[]{  0, 7 }},
            new ChannelInterval(){ Name="Shutter Open", Range=new byte[]{  8, 17 }},
            new ChannelInterval(){ Name="Strobe, Fast -> Slow", Range=new byte[]{  18, 88 }},
            new ChannelInterval(){ Name="Pulse Open, Fast -> Slow", Range=new byte[]{  89, 108 }},
            new ChannelInterval(){ Name="Pulse Close, Fast -> Slow", Range=new byte[]{  109, 128 }},
            new ChannelInterval(){ Name="Random Strobe Fast -> Slow", Range=new byte[]{ 129, 178 }},
            new ChannelInterval(){ Name="Random Lightning, Fast -> Slow", Range=new byte[]{ 179, 198}},
            new ChannelInterval(){ Name="Random Double Strobe, Fast -> Slow", Range=new byte[]{ 199, 208}},
            new ChannelInterval(){ Name="Random Triple Strobe, Fast -> Slow", Range=new byte[]{ 209, 218}},
            new ChannelInterval(){ Name="White Noise, Fast -> Slow", Range=new byte[]{ 219, 228}},
            new ChannelInterval(){ Name="Shutter Open", Range=new byte[]{ 229, 255}}
        };

        #region IBarndoor

        /// <summary>
        /// Reads and writes go straight to the shared barndoor field.
        /// </summary>
        public double BarndoorRotation { get { return barndoor.BarndoorRotation; } set { barndoor.BarndoorRotation = value; } }

        public byte BarndoorRotationChannel => 22;

        public int[] BarndoorRotationRange => new[] { 0, 220 };

        #endregion
    }
}

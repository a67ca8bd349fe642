using System;
using System.Collections.Generic;
using EvdeDor.Models.Interfaces;
using RDMLib.Packages;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// One channel of the fixture's effect adjust table, which is shared on the parent device and
    /// must be sent whole.
    /// </summary>
    public class EffectAdjustChannel
    {
        public enum ByteType
        {
            Signed,
            Unsigned
        }

        Device parent;
        short? lastValue;

        public string Name { get; set; }
        public int Channel { get; set; }

        public short Value
        {
            get
            {
                if (lastValue == null)
                {
                    // Blocks until a reply comes; with a fixture that never answers this never
                    // returns.
                    while ((parent as IEffectAdjustValue).EffectAdjustLastRecieved == null)
                    {
                        GetEffectAdjust();
                    }

                    // The parent must implement IEffectAdjustValue, otherwise these casts yield
                    // null and throw.
                    Value = (parent as IEffectAdjustValue).EffectAdjustLastRecieved[Channel];
                }
                    return lastValue.Value;
            }
            internal set
            {
                lastValue = value;
            }
        }
        public ByteType ChannelType { get; set; }


        public EffectAdjustChannel(Device dev)
        {
            parent = dev;
        }

        /// <summary>
        /// Any set sends the full table with this channel changed, so the table must be loaded
        /// first.
        /// </summary>
        public void SetValue(short value, bool save, bool useCachedValues = true)
        {
            if ((parent as IEffectAdjustValue).EffectAdjustLastRecieved == null)
            {
                GetEffectAdjust();
            }

            // Without cached values the table is fetched again so other channels hold the
            // fixture's current values.
            if (!useCachedValues)
            {
                GetEffectAdjust();
            }

            (parent as IEffectAdjustValue).EffectAdjustLastRecieved[Channel] = value;
            RDMLib.Packages.SetEffectAdjustPackage package = new RDMLib.Packages.SetEffectAdjustPackage(parent.RDMDevice.UID, (parent as IEffectAdjustValue).EffectAdjustLastRecieved, save);
            RDMLib.RDMLib.Writer.PushToQueue(package);
            // lastValue is what GetLatest returns again only after a fresh fetch would reassign
            // it; GetLatest itself returns this cache.
            lastValue = value;

        }

        public short GetLatest()
        {
            GetEffectAdjust();
            return Value;
        }

        void GetEffectAdjust()
        {
            RDMLib.Packages.GetEffectAdjustPackage getPackage = new RDMLib.Packages.GetEffectAdjustPackage(parent.RDMDevice.UID, false);
            RDMLib.RDMLib.Writer.PushToQueue(getPackage);
            RDMLib.Packages.GetEffectAdjustPackage response = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<RDMLib.Packages.GetEffectAdjustPackage>(parent.RDMDevice.UID, TimeSpan.FromMilliseconds(1000));
            if (response == null)
            {
                // Retries recursively with no limit, so a silent fixture keeps recursing until the
                // stack overflows.
                GetEffectAdjust();
                return;
            }
            (parent as IEffectAdjustValue).EffectAdjustLastRecieved = response.CalibrationData;
            (parent as IEffectAdjustValue).EffectAdjustBackupValues = new List<short>(response.CalibrationData);
        }
    }
}

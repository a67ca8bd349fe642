/*
 * Keeps one channel of a fixture's effect-adjust table, a list of shorts shared by all channels
 * through the parent device's IEffectAdjustValue. Reads go through GetEffectAdjust, which fetches
 * the whole table and stores it on the device together with a separate backup copy; Value then
 * picks the entry at Channel. SetValue changes its own entry in that shared table and sends the
 * full table back, so each write also carries the other channels' current table values.
 */
using System;
using System.Collections.Generic;
using EvdeDor.Models.Interfaces;
using RDMLib.Packages;

namespace EvdeDor.Models.Groups
{
    public class EffectAdjustChannel
    {
        public enum ByteType
        {
            Signed,
            Unsigned
        }

        /// <summary>
        /// The parent must implement IEffectAdjustValue, because every access casts to it and uses
        /// the result directly.
        /// </summary>
        Device parent;
        /// <summary>
        /// Cached value of this channel; null means the next Value read takes it from the device
        /// table.
        /// </summary>
        short? lastValue;

        public string Name { get; set; }
        public int Channel { get; set; }

        public short Value
        {
            get
            {
                if (lastValue == null)
                {
                    // Asks up to ten times; a fixture that never answers gives 0, and the next
                    // read asks again.
                    if ((parent as IEffectAdjustValue).EffectAdjustLastRecieved == null)
                    {
                        GetEffectAdjust();
                    }
                    if ((parent as IEffectAdjustValue).EffectAdjustLastRecieved == null)
                    {
                        return 0;
                    }

                    // Goes through the internal setter, which fills lastValue, so later reads skip
                    // the table.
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
        /// With useCachedValues false the table is fetched first, so the sent table holds the
        /// fixture's current values for the other channels; the save flag is passed into the set
        /// package unchanged.
        /// </summary>
        public void SetValue(short value, bool save, bool useCachedValues = true)
        {
            if ((parent as IEffectAdjustValue).EffectAdjustLastRecieved == null)
            {
                GetEffectAdjust();
            }

            if (!useCachedValues)
            {
                GetEffectAdjust();
            }

            (parent as IEffectAdjustValue).EffectAdjustLastRecieved[Channel] = value;
            RDMLib.Packages.SetEffectAdjustPackage package = new RDMLib.Packages.SetEffectAdjustPackage(parent.RDMDevice.UID, (parent as IEffectAdjustValue).EffectAdjustLastRecieved, save);
            RDMLib.RDMLib.Writer.PushToQueue(package);
            lastValue = value;

        }

        /// <summary>
        /// If the fetch gets no answer, the table keeps its older contents and the value is read
        /// from there.
        /// </summary>
        public short GetLatest()
        {
            GetEffectAdjust();
            // The value is taken from the table just fetched, not from the cache.
            lastValue = null;
            return Value;
        }

        /// <summary>
        /// Each try waits up to 1000 ms for a reply, so a silent fixture holds the caller for about
        /// ten seconds.
        /// </summary>
        void GetEffectAdjust(int tries = 10)
        {
            RDMLib.Packages.GetEffectAdjustPackage getPackage = new RDMLib.Packages.GetEffectAdjustPackage(parent.RDMDevice.UID, false);
            RDMLib.RDMLib.Writer.PushToQueue(getPackage);
            RDMLib.Packages.GetEffectAdjustPackage response = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<RDMLib.Packages.GetEffectAdjustPackage>(parent.RDMDevice.UID, TimeSpan.FromMilliseconds(1000));
            if (response == null)
            {
                // Ten tries in all; after that the table stays as it was.
                if (tries > 1)
                {
                    GetEffectAdjust(tries - 1);
                }
                return;
            }
            (parent as IEffectAdjustValue).EffectAdjustLastRecieved = response.CalibrationData;
            (parent as IEffectAdjustValue).EffectAdjustBackupValues = new List<short>(response.CalibrationData);
        }
    }
}

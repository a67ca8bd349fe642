/*
 * Keeps a 512-byte DMX universe behind a lock. Once Start runs the timer, each tick queues a
 * snapshot of it on the shared writer, unless EnableDMX is false. SetChannel and GetChannel read
 * and write single slots, and each write raises ChannelUpdated after the lock is released.
 */
using ELVABEXModels.Helpers;
using System;
using System.Linq;

namespace RDMLib
{
    internal class DMX
    {
        public event Action<ushort> ChannelUpdated;

        public bool EnableDMX { get; set; } = true;

        private byte[] DMXDataArray = new byte[512];
        private object dataArrayLock = new object();

        private const Int32 DMXPublishRate = 20;

        internal DMX()
        {
            timer.Elapsed += Timer_Elapsed;
            // 1000 / 20 gives an interval of 50 between frames.
            timer.Interval = 1000.0f / DMXPublishRate;
        }

        public void Start()
        {
            timer.Start();
        }

        internal void ClearChannels()
        {
            // Goes through SetChannel, so ChannelUpdated fires once for each of the 512 channels,
            // not once for the whole clear.
            for (int i = 0; i < DMXDataArray.Count(); i++)
            {
                SetChannel(i, 0);
            }
        }

        ELVABEXModels.Helpers.HighResolutionTimer timer = new ELVABEXModels.Helpers.HighResolutionTimer();

        private void Timer_Elapsed(object sender, HighResolutionTimerElapsedEventArgs e)
        {
            if (EnableDMX)
            {
                RDMLib.Writer.PushToQueue(new Packages.DMXPackage(GetDMXData()));
            }
        }

        internal void SetChannel(int channel, byte value)
        {
            lock (dataArrayLock)
            {
                // Valid channels are 0 to 511; any other index throws IndexOutOfRangeException.
                DMXDataArray[channel] = value;
            }
            ChannelUpdated?.Invoke((UInt16)channel);
        }

        internal byte GetChannel(UInt16 channel)
        {
            lock (dataArrayLock)
            {
                return DMXDataArray[channel];
            }
        }

        internal byte[] GetDMXData()
        {
            // Returns a copy, so a queued frame keeps the values of the moment it was taken even
            // if channels change before it is sent.
            byte[] data = new byte[512];

            lock (dataArrayLock)
            {
                DMXDataArray.CopyTo(data, 0);
            }

            return data;
        }
    }
}

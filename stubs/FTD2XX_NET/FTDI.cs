// Stand-in for FTDI's D2XX managed driver wrapper (namespace FTD2XX_NET), which no registry here
// serves. It is a plain device stand-in with the members FTDI_Controller calls. With no adapter
// attached it lists no devices and opens nothing. A caller (a test) attaches adapters; each buffer
// written through an open handle goes to that adapter's line function, and the bytes it returns
// are what GetRxBytesAvailable and Read hand back. It decodes nothing itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS { FT_OK, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED }
        public enum FT_DATA_BITS { FT_DATA_BITS_7 = 7, FT_DATA_BITS_8 = 8 }
        public enum FT_STOP_BITS { FT_STOP_BITS_1 = 0, FT_STOP_BITS_2 = 2 }
        public enum FT_PARITY { FT_PARITY_NONE, FT_PARITY_ODD, FT_PARITY_EVEN }
        public enum FT_FLOW_CONTROL { FT_FLOW_NONE, FT_FLOW_RTS_CTS }

        public class FT_DEVICE_INFO_NODE
        {
            public uint Flags;
            public uint Type;
            public uint ID;
            public uint LocId;
            public string SerialNumber;
            public string Description;
            public IntPtr ftHandle;
        }

        /// <summary>An adapter on this machine as the stand-in plays it.</summary>
        class Adapter
        {
            public string SerialNumber;
            public string Description;
            public string COMPort;
            public Func<byte[], byte[]> Line;
            internal readonly List<byte> Rx = new List<byte>();
        }

        static readonly List<Adapter> adapters = new List<Adapter>();

        /// <summary>Plugs in an adapter; line receives each written buffer and returns the reply bytes.</summary>
        public static void Attach(string serialNumber, string description, string comPort, Func<byte[], byte[]> line)
        {
            var a = new Adapter { SerialNumber = serialNumber, Description = description, COMPort = comPort, Line = line };
            lock (adapters) adapters.Add(a);
        }

        Adapter open;

        public bool IsOpen => open != null;

        FT_STATUS OpenWhere(Func<Adapter, bool> match)
        {
            lock (adapters) open = adapters.FirstOrDefault(match);
            return open == null ? FT_STATUS.FT_DEVICE_NOT_FOUND : FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenByIndex(uint index)
        {
            lock (adapters) return index < adapters.Count ? OpenWhere(a => a == adapters[(int)index]) : FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        public FT_STATUS OpenBySerialNumber(string serialNumber) => OpenWhere(a => a.SerialNumber == serialNumber);

        public FT_STATUS Close()
        {
            open = null;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Rescan changes nothing in this stub, while the real driver re-enumerates the USB
        /// devices.
        /// </summary>
        public FT_STATUS Rescan() => FT_STATUS.FT_OK;

        public FT_STATUS ResetDevice() => IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;

        public FT_STATUS GetNumberOfDevices(ref uint count)
        {
            lock (adapters) count = (uint)adapters.Count;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] list)
        {
            lock (adapters)
            {
                for (int i = 0; i < list.Length && i < adapters.Count; i++)
                {
                    list[i] = new FT_DEVICE_INFO_NODE { ID = (uint)i, LocId = (uint)i, SerialNumber = adapters[i].SerialNumber, Description = adapters[i].Description };
                }
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetCOMPort(out string comPort)
        {
            comPort = open?.COMPort ?? "";
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        /// <summary>
        /// These setters ignore their arguments and only report whether an adapter is open, whereas
        /// the real driver applies each setting to the chip.
        /// </summary>
        public FT_STATUS SetBaudRate(uint baudRate) => Settled();
        public FT_STATUS SetLatency(byte latency) => Settled();
        public FT_STATUS SetDataCharacteristics(FT_DATA_BITS dataBits, FT_STOP_BITS stopBits, FT_PARITY parity) => Settled();
        public FT_STATUS SetFlowControl(FT_FLOW_CONTROL flowControl, byte xon, byte xoff) => Settled();
        public FT_STATUS SetRTS(bool enable) => Settled();
        public FT_STATUS SetDTR(bool enable) => Settled();
        public FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout) => Settled();

        FT_STATUS Settled() => IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;

        public FT_STATUS Write(byte[] buffer, int count, ref uint written)
        {
            var a = open;
            if (a == null)
            {
                written = 0;
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }
            var reply = a.Line?.Invoke(buffer.Take(count).ToArray());
            lock (a.Rx)
            {
                if (reply != null) a.Rx.AddRange(reply);
            }
            written = (uint)count;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint available)
        {
            var a = open;
            if (a == null)
            {
                available = 0;
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }
            lock (a.Rx) available = (uint)a.Rx.Count;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Read returns at once with up to count queued bytes, whereas the real D2XX read waits
        /// until count bytes arrive or the read timeout passes.
        /// </summary>
        public FT_STATUS Read(byte[] buffer, uint count, ref uint read)
        {
            var a = open;
            read = 0;
            if (a == null) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            lock (a.Rx)
            {
                read = (uint)Math.Min(count, a.Rx.Count);
                a.Rx.CopyTo(0, buffer, 0, (int)read);
                a.Rx.RemoveRange(0, (int)read);
            }
            return FT_STATUS.FT_OK;
        }

        /// <summary>Mask 1 clears what waits to be read.</summary>
        public FT_STATUS Purge(uint mask)
        {
            var a = open;
            if (a == null) return FT_STATUS.FT_DEVICE_NOT_OPENED;
            // Only the receive bit is honoured; a transmit purge (mask 2 in the real driver) is
            // ignored here.
            if ((mask & 1) != 0) lock (a.Rx) a.Rx.Clear();
            return FT_STATUS.FT_OK;
        }
    }
}

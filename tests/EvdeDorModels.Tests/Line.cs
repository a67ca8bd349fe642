using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using static RDMLib.RDMEnums;

namespace EvdeDorModels.Tests
{
    /// <summary>
    /// One fixture on the line: its UID, whether it answers, its discovery mute, the GET replies
    /// it gives and every request it took. A SET stores its data as the reply to the next GET of
    /// that parameter, as the fixtures do for their plain settings.
    /// </summary>
    internal class Fixture
    {
        public readonly ushort Manufacturer;
        public readonly uint DeviceId;
        public volatile bool Answers = true;
        public bool Muted;
        /// <summary>Reply to a GET that has none of its own; null leaves it unanswered.</summary>
        public byte[] Default;
        readonly Dictionary<string, byte[]> replies = new Dictionary<string, byte[]>();
        public readonly List<(byte Cc, RDM_PID Pid, byte[] Data)> Received = new List<(byte, RDM_PID, byte[])>();

        public Fixture(ushort manufacturer, uint deviceId)
        {
            Manufacturer = manufacturer;
            DeviceId = deviceId;
        }

        public ulong Uid48 => ((ulong)Manufacturer << 32) | DeviceId;

        /// <summary>The six UID bytes as they go on the wire, most significant first.</summary>
        public byte[] UidBytes => Enumerable.Range(0, 6).Select(i => (byte)(Uid48 >> (40 - 8 * i))).ToArray();

        /// <summary>The UID as RDMLib holds it (wire bytes read little-endian).</summary>
        public ulong Uid => BitConverter.ToUInt64(UidBytes.Concat(new byte[2]).ToArray(), 0);

        static string Key(RDM_PID pid, byte[] request) => $"{(ushort)pid:X4}:{Convert.ToHexString(request ?? new byte[0])}";

        public byte[] this[RDM_PID pid]
        {
            get { lock (replies) return replies.TryGetValue(Key(pid, null), out var d) ? d : null; }
            set { lock (replies) replies[Key(pid, null)] = value; }
        }

        /// <summary>Reply for a GET that carries request data, such as a sensor or index number.</summary>
        public void Reply(RDM_PID pid, byte[] request, byte[] data)
        {
            lock (replies) replies[Key(pid, request)] = data;
        }

        internal byte[] Answer(RDM_PID pid, byte[] request)
        {
            lock (replies)
            {
                return replies.TryGetValue(Key(pid, request), out var d) || replies.TryGetValue(Key(pid, null), out d) ? d : Default;
            }
        }

        public List<byte[]> SetsOf(RDM_PID pid)
        {
            lock (Received) return Received.Where(r => r.Cc == 0x30 && r.Pid == pid).Select(r => r.Data).ToList();
        }

        /// <summary>
        /// The 19-byte DEVICE_INFO reply: software version major.minor in its top bytes.
        /// </summary>
        public void DeviceInfo(ushort footprint, byte personality, byte personalities, ushort start, byte sensors = 0, byte major = 1, byte minor = 0)
        {
            this[RDM_PID.E120_DEVICE_INFO] = new byte[] { 1, 0, 0, 1, 0x05, 0x09, major, minor, 0, 0, (byte)(footprint >> 8), (byte)footprint, personality, personalities, (byte)(start >> 8), (byte)start, 0, 0, sensors };
            this[RDM_PID.E120_DMX_PERSONALITY] = new byte[] { personality, personalities };
        }

        /// <summary>
        /// Applies a SET the way a fixture keeps it: the start address and personality go into the
        /// device info, any other value becomes the reply to its GET.
        /// </summary>
        internal void Store(RDM_PID pid, byte[] data)
        {
            var info = this[RDM_PID.E120_DEVICE_INFO];
            switch (pid)
            {
                case RDM_PID.E120_DMX_START_ADDRESS when info != null && data.Length == 2:
                    info[14] = data[0];
                    info[15] = data[1];
                    break;
                case RDM_PID.E120_DMX_PERSONALITY when info != null && data.Length == 1:
                    info[12] = data[0];
                    this[pid] = new byte[] { data[0], info[13] };
                    break;
                case RDM_PID.E120_RESET_DEVICE:
                    Muted = false;
                    break;
                case RDM_PID.ELVABEX_INTERNAL_SET_SERIAL when data.Length > 16:
                    this[pid] = data.Skip(16).ToArray(); // the serial follows a 16-byte prefix
                    break;
                default:
                    this[pid] = data;
                    break;
            }
        }
    }

    /// <summary>
    /// Plays the RDM/DMX line behind the FTD2XX_NET stand-in: it is attached as adapter 0 before
    /// anything touches RDMLib, answers discovery, mute/unmute, GET and SET with correctly framed
    /// replies, and records the RDM requests and the DMX universe that the code sends.
    /// </summary>
    internal static class Line
    {
        public const string Port = "COM7";
        public const string OtherPort = "COM8";

        public static readonly List<Fixture> Fixtures = new List<Fixture>();
        public static readonly List<(ulong Dest, byte Cc, RDM_PID Pid, byte[] Data)> Requests = new List<(ulong, byte, RDM_PID, byte[])>();
        public static byte[] Dmx = new byte[512];
        public static int DmxFrames;
        public static int BadFrames;
        static uint nextId = 0x100;

        [ModuleInitializer]
        internal static void Attach()
        {
            // The send loop, the reader, the list updater and each model's error reader hold a
            // pool thread for long; without spare threads they would start only after the pool
            // grows, seconds later.
            ThreadPool.SetMinThreads(64, 64);
            FTD2XX_NET.FTDI.Attach("LN000001", "USB RDM A", Port, Play);
            FTD2XX_NET.FTDI.Attach("LN000002", "USB RDM B", OtherPort, _ => null);
        }

        /// <summary>Empties the line, starts the RDM engine and puts the given fixtures on it.</summary>
        public static void Reset(params Fixture[] fixtures)
        {
            lock (Fixtures)
            {
                Fixtures.Clear();
                Fixtures.AddRange(fixtures);
                Requests.Clear();
            }
            // A BackgroundWorker started under xunit's synchronisation context counts as an
            // operation of the test, and xunit would wait for its loop to end; the engine and the
            // models start theirs, so the test goes on without that context.
            SynchronizationContext.SetSynchronizationContext(null);
            EvdeDor.EvdeDor.Start();
        }

        /// <summary>Puts the fixtures on the line and lists them as the program's Discover does.</summary>
        public static EvdeDor.DeviceList Discover(params Fixture[] fixtures)
        {
            Reset(fixtures);
            var list = new EvdeDor.DeviceList();
            list.Update(true);
            return list;
        }

        /// <summary>
        /// A fixture of the given model that answers every GET it has no reply for with zeros.
        /// </summary>
        public static Fixture Product(string model, ushort manufacturer = 0x454C, ushort start = 1)
        {
            var f = new Fixture(manufacturer, nextId++) { Default = new byte[32] };
            f[RDM_PID.E120_DEVICE_MODEL_DESCRIPTION] = Ascii(model);
            f[RDM_PID.E120_MANUFACTURER_LABEL] = Ascii("Test Maker");
            f[RDM_PID.E120_SOFTWARE_VERSION_LABEL] = Ascii("1.4");
            f.DeviceInfo(20, 1, 1, start, major: 1, minor: 4);
            f[RDM_PID.ELVABEX_INTERNAL_SET_SERIAL] = Ascii("SN-" + model);
            return f;
        }

        /// <summary>
        /// An i-1 fixture with the replies the i-1 models ask for while they are built, zeros for
        /// any other GET. Its
        /// manufacturer id puts it in its own half of the UID range, so discovery splits once.
        /// </summary>
        public static Fixture I1(bool rgbw, ushort start = 1, string serial = "SN0001", ushort manufacturer = 0x454C)
        {
            var f = new Fixture(manufacturer, nextId++) { Default = new byte[32] };
            f[RDM_PID.E120_DEVICE_MODEL_DESCRIPTION] = Ascii(rgbw ? "i-1 L RGBW" : "i-1 L TW");
            f[RDM_PID.E120_MANUFACTURER_LABEL] = Ascii("Test Maker");
            f[RDM_PID.E120_SOFTWARE_VERSION_LABEL] = Ascii("2.3");
            // In the default personality the model activates: 6 Channel CTC (RGBW), 2 Channel CTC (TW).
            f.DeviceInfo(rgbw ? (ushort)6 : (ushort)2, rgbw ? (byte)3 : (byte)1, 6, start, major: 2, minor: 3);
            f[RDM_PID.ELVABEX_INTERNAL_SET_SERIAL] = Ascii(serial);
            f[RDM_PID.ELVABEX_INTERNAL_OVERRIDE_FIXTURETYPE] = new byte[] { rgbw ? (byte)2 : (byte)5 };
            f.Reply(RDM_PID.ELVABEX_POWER_LIMIT_INFO, new byte[] { 0 }, new byte[] { 1 }.Concat(Ascii("Off")).ToArray());
            f.Reply(RDM_PID.ELVABEX_POWER_LIMIT_INFO, new byte[] { 1 }, new byte[] { 1 }.Concat(Ascii("50 %")).ToArray());
            f[RDM_PID.ELVABEX_POWER_LIMIT] = new byte[] { 0 };
            f[RDM_PID.ELVABEX_DARK_BOOT] = new byte[] { 0 };
            f[RDM_PID.ELVABEX_INTERNAL_LEDENGINE_REFRESH_RATE] = new byte[] { 0x04, 0xB0 };
            f[RDM_PID.ELVABEX_FREQ_MODE] = new byte[] { 0 };
            f[RDM_PID.ELVABEX_BASE_WHITE] = new byte[] { 0, 0 };
            f[RDM_PID.ELVABEX_DMX_LOSS_FUNCTION] = new byte[] { 0 };
            f[RDM_PID.ELVABEX_DMX_STARTUP_FUNCTION] = new byte[] { 0 };
            // Saved quick colour: the colours (RGBW, or intensity and CTC), RGBW's calibration
            // mode, then the two mode bytes of a save.
            f[RDM_PID.ELVABEX_QUICK_COLOR] = rgbw ? new byte[] { 10, 20, 30, 40, 1, 0, 1 } : new byte[] { 50, 60, 0, 1 };
            return f;
        }

        public static byte[] Ascii(string s) => Encoding.ASCII.GetBytes(s);

        /// <summary>Waits until the condition holds, or fails after the timeout.</summary>
        public static void WaitFor(Func<bool> condition, int ms = 3000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("the line never showed what the test waited for");
                Thread.Sleep(5);
            }
        }

        static byte[] Play(byte[] b)
        {
            if (b.Length == 1 && b[0] == 0)
            {
                return null; // the break before a frame
            }
            if (b[0] == 0x00)
            {
                lock (Fixtures)
                {
                    Dmx = b.Skip(1).ToArray();
                    DmxFrames++;
                }
                return null;
            }
            if (b.Length < 26 || b[0] != 0xCC || b[1] != 0x01 || b[2] + 2 != b.Length)
            {
                return null;
            }
            if (b[2] != 24 + b[23])
            {
                BadFrames++; // a message length that disagrees with the data length
                return null;
            }
            int sum = b.Take(b.Length - 2).Sum(x => x);
            if ((ushort)sum != (ushort)(b[b.Length - 2] << 8 | b[b.Length - 1]))
            {
                BadFrames++;
                return null;
            }
            ulong dest = b.Skip(3).Take(6).Aggregate(0UL, (a, x) => a << 8 | x);
            byte cc = b[20];
            var pid = (RDM_PID)(b[21] << 8 | b[22]);
            byte[] data = b.Skip(24).Take(b[23]).ToArray();
            bool broadcast = dest == 0xFFFFFFFFFFFF;

            lock (Fixtures)
            {
                Requests.Add((dest, cc, pid, data));
                if (cc == 0x10 && pid == RDM_PID.E120_DISC_UNIQUE_BRANCH)
                {
                    ulong lower = data.Take(6).Aggregate(0UL, (a, x) => a << 8 | x);
                    ulong upper = data.Skip(6).Take(6).Aggregate(0UL, (a, x) => a << 8 | x);
                    var answers = Fixtures.Where(f => f.Answers && !f.Muted && f.Uid48 >= lower && f.Uid48 <= upper).Select(Branch).ToList();
                    // Several answers at once collide on the line: the bytes come out mixed.
                    return answers.Count == 0 ? null : answers.Aggregate((x, y) => x.Zip(y, (p, q) => (byte)(p & q)).ToArray());
                }

                var reply = new List<byte>();
                foreach (var f in Fixtures.Where(f => f.Answers && (broadcast || f.Uid48 == dest)))
                {
                    lock (f.Received) f.Received.Add((cc, pid, data));
                    byte[] answer = null;
                    byte replyCc = (byte)(cc + 1);
                    if (cc == 0x10 && (pid == RDM_PID.E120_DISC_MUTE || pid == RDM_PID.E120_DISC_UN_MUTE))
                    {
                        f.Muted = pid == RDM_PID.E120_DISC_MUTE;
                        answer = new byte[] { 0, 0 };
                        replyCc = 0x11;
                    }
                    else if (cc == 0x30)
                    {
                        f.Store(pid, data);
                        answer = new byte[0];
                    }
                    else if (cc == 0x20)
                    {
                        answer = f.Answer(pid, data);
                        if (answer == null)
                        {
                            Console.WriteLine($"Line: no reply for GET {pid} {Convert.ToHexString(data)}");
                        }
                    }
                    if (answer != null && !broadcast)
                    {
                        reply.AddRange(Frame(b, f, replyCc, pid, answer));
                    }
                }
                return reply.Count == 0 ? null : reply.ToArray();
            }
        }

        /// <summary>A response frame to the request, from the fixture, with its checksum.</summary>
        static byte[] Frame(byte[] request, Fixture f, byte cc, RDM_PID pid, byte[] data)
        {
            var r = new List<byte> { 0xCC, 0x01, 0 };
            r.AddRange(request.Skip(9).Take(6));
            r.AddRange(f.UidBytes);
            r.Add(request[15]);
            r.Add(0); // response type ACK
            r.Add(0);
            r.Add(request[18]);
            r.Add(request[19]);
            r.Add(cc);
            r.Add((byte)((ushort)pid >> 8));
            r.Add((byte)pid);
            r.Add((byte)data.Length);
            r.AddRange(data);
            r[2] = (byte)r.Count;
            int sum = r.Sum(x => x);
            r.Add((byte)(sum >> 8));
            r.Add((byte)sum);
            return r.ToArray();
        }

        /// <summary>
        /// The discovery answer: seven 0xFE, 0xAA, then each UID byte and the checksum sent
        /// twice, OR-ed with 0xAA and with 0x55.
        /// </summary>
        static byte[] Branch(Fixture f)
        {
            var euid = f.UidBytes.SelectMany(x => new[] { (byte)(x | 0xAA), (byte)(x | 0x55) }).ToArray();
            int sum = euid.Sum(x => x);
            var check = new[] { (byte)(sum >> 8), (byte)sum }.SelectMany(x => new[] { (byte)(x | 0xAA), (byte)(x | 0x55) });
            return Enumerable.Repeat((byte)0xFE, 7).Concat(new byte[] { 0xAA }).Concat(euid).Concat(check).ToArray();
        }
    }
}

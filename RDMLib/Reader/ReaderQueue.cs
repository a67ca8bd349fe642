/*
 * Buffers incoming RDM traffic and lets callers wait for replies. SpinRDM frames bytes from read()
 * in a buffer, parses each complete frame with the Reader methods and adds the typed result to a
 * locked queue. SpinDiscovery stores each burst of bytes raw in a separate queue.
 * WaitForPackageOfTypeFrom and WaitForDiscoveryPackage poll those queues until they find a match
 * or time out, removing what they return. After Start, a background worker drops queue entries
 * older than TimeToLive once a second until Dispose.
 */
using RDMLib.Packages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ComponentModel;

namespace RDMLib.Reader
{
    public class ReaderQueue : Reader, IDisposable
    {
        /// <summary>
        /// When PIDPackageFlag is set, a frame whose parameter ID equals PIDPackageExpected goes to
        /// ParsePIDPackage instead of ParsePackage.
        /// </summary>
        ushort PIDPackageExpected = 0;
        bool PIDPackageFlag = false;

        /// <summary>
        /// Raised with the sender's SourceUID each time a package is queued, on the thread running
        /// checkBufferForPackage while that thread holds _queueLock.
        /// </summary>
        public event Action<ulong> PackageRecieved;

        object _queueLock = new object();
        List<ReceivedPackage> _queue = null;
        object _discoveryQueueLock = new object();
        List<byte[]> _discoveryQueue = null;
        /// <summary>
        /// Bytes kept between SpinRDM calls so that a frame split across reads is completed later;
        /// it is used without a lock.
        /// </summary>
        List<byte> _inputBuffer = new List<byte>();

        /// <summary>
        /// Milliseconds, since both spin loops compare it with TotalMilliseconds.
        /// </summary>
        public int MaxReadTime { get; set; } = 20;
        
        bool _killThread = false;

        private BackgroundWorker _cleaningThread = new BackgroundWorker();

        internal ReaderQueue()
        {
            _queue = new List<ReceivedPackage>();
            _discoveryQueue = new List<byte[]>();
            _cleaningThread.DoWork += _cleaningThread_DoWork;
        }

        /// <summary>
        /// Loops until Dispose sets _killThread, pruning under _queueLock so it never runs while a
        /// waiter or an insert holds the lock.
        /// </summary>
        private void _cleaningThread_DoWork(object sender, DoWorkEventArgs e)
        {
            while(!(_killThread))
            {
                lock(_queueLock)
                {
                    _queue.RemoveAll(o => DateTime.Now - o.RecievedAt > TimeToLive);
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Static, so one setting applies to every ReaderQueue.
        /// </summary>
        public static TimeSpan TimeToLive { get; set; } = TimeSpan.FromSeconds(5);
        
        /// <summary>
        /// Without this call nothing prunes the queue; calling it again while the worker is still
        /// running makes BackgroundWorker throw.
        /// </summary>
        public void Start()
        {
            _cleaningThread.RunWorkerAsync();
        }

        /// <summary>
        /// Returns the oldest raw discovery burst, checking every millisecond, or null once waitFor
        /// has passed.
        /// </summary>
        public byte[] WaitForDiscoveryPackage(TimeSpan waitFor)
        {
            DateTime _started = DateTime.Now;
            while (DateTime.Now - _started < waitFor)
            {
                if (_discoveryQueue.Count > 0)
                {
                    byte[] record;

                    lock (_discoveryQueueLock)
                    {
                        record = _discoveryQueue[0];
                        _discoveryQueue.RemoveAt(0);                        
                    }
                    return record;

                }
                Thread.Sleep(1);
            }

            return null;
        }

        /// <summary>
        /// waits for a package to arrive from a specific node
        /// </summary>
        /// <typeparam name="T">type of package expected</typeparam>
        /// <param name="source">node we expect a package from</param>
        /// <param name="waitFor">timespan to wait before timeout</param>
        /// <returns></returns>
        public T WaitForPackageOfTypeFrom<T>(ulong source, TimeSpan waitFor)
        {
            
            DateTime _started = DateTime.Now;
            while (DateTime.Now - _started < waitFor)
            {

                lock (_queueLock)
                {
                    // Entries are in arrival order, so the oldest match for this type and source
                    // is taken.
                    var oftype = _queue.Where(o => o is T);
                    var specific = oftype.Where(o => o.SourceUID == source);
                    if (specific.Count() > 0)
                    {
                        var record = specific.First();
                        _queue.Remove(record);
                        // A matching NACK (a reply carries its response type where a request has
                        // its port id) is still removed from the queue, but the caller gets
                        // default(T) as if the wait had timed out.
                        if(record.PortID == (byte)RDMEnums.RDM_ResponseType.E120_RESPONSE_TYPE_NACK_REASON)
                        {
                            return default(T);
                        }
                            
                        return (T)Convert.ChangeType(record, typeof(T));

                    }

                }
                Thread.Sleep(1);
            }

            return default(T);
        }

        public bool SpinRDM()
        {
            DateTime _started = DateTime.Now;
 
            // Gives up with false after MaxReadTime ms if no complete frame has been queued.
            while ((DateTime.Now - _started).TotalMilliseconds < MaxReadTime)
            {
                byte[] data = read();
                if (data == null)
                {
                    Thread.Sleep(1);
                    continue;
                }
                else
                {
                    _inputBuffer.AddRange(data);

                    if(checkBufferForPackage())
                    {
                        // Further complete frames read with the first are queued too; the bytes
                        // of an unfinished one stay for the next read.
                        while (checkBufferForPackage()) { }
                        return true;
                    }
                    
                }
            }

            return false;
            
        }

        /// <summary>
        /// Gathers everything read within MaxReadTime ms, or until more than ten empty reads in a
        /// row, and queues it as one raw discovery entry if anything arrived.
        /// </summary>
        public bool SpinDiscovery()
        {
            List<byte> data = new List<byte>();

            DateTime _started = DateTime.Now;
            byte[] chunk;
            int noData = 0;

            while ((DateTime.Now - _started).TotalMilliseconds < MaxReadTime)
            {
                chunk = read();

                if (chunk == null)
                {
                    Thread.Sleep(1);
                    noData++;
                    if (noData > 10)
                    {
                        break;
                    }
                }
                else
                {
                    noData = 0;
                    data.AddRange(chunk);
                }
            }

            if(data.Count > 0)
            {
                // Added under the lock that WaitForDiscoveryPackage removes entries under.
                lock (_discoveryQueueLock)
                {
                    _discoveryQueue.Add(data.ToArray());
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Discards bytes until it finds the 0xCC 0x01 start and sub-start code, then takes byte 2
        /// plus two checksum bytes as the frame size (0x18 gives 26). It returns true after queuing
        /// one package. It returns false when no complete frame is left, or when a frame fails to
        /// parse or is a discovery reply.
        /// </summary>
        private bool checkBufferForPackage()
        {
            while (_inputBuffer.Count > 3)
            {
                if (_inputBuffer[0] == 0xCC && _inputBuffer[1] == 0x01)
                {
                    int expectedSize = _inputBuffer[2] + 2;
                    if (_inputBuffer.Count < expectedSize)
                    {
                        // The incomplete frame stays in place for the next read.
                        break;
                    }
                    else
                    {
                        byte[] data = _inputBuffer.Take(expectedSize).ToArray<byte>();

                        // The frame is removed before parsing, so one that fails its checksum is
                        // dropped rather than retried.
                        _inputBuffer.RemoveRange(0, expectedSize);

                        ReceivedPackage record = ParseBytes(data);

                        if (record == null)
                            return false;

                        ReceivedPackage p;

                        if(PIDPackageFlag && PIDPackageExpected == (ushort)record.MessageDataBlock.ParameterID)
                        {
                            p = ParsePIDPackage(record);
                        }
                        else
                            p = ParsePackage(record);

                        if (p == null)
                            break;

                        lock (_queueLock)
                        {
                            _queue.Add(p);
                            this.PackageRecieved?.Invoke(record.SourceUID);
                            return true;
                        }
                    }
                }
                else
                {
                    _inputBuffer.RemoveAt(0);
                }
            }
            return false;
        }

        /// <summary>
        /// The worker sees _killThread at its next loop check, which can be up to a second later
        /// because of its sleep.
        /// </summary>
        public void Dispose()
        {
            _killThread = true;
            _cleaningThread.Dispose();
        }

        /// <summary>
        /// While flag is true, every later frame with parameter ID p parses as a generic PID
        /// package.
        /// </summary>
        public void SetExpectedPIDPackage(ushort p, bool flag)
        {
            PIDPackageFlag = flag;
            PIDPackageExpected = p;
        }
    }
}

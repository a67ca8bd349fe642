/*
 * Serialises packages with a rolling transaction number and sends them through the shared
 * controller, one at a time, from a locked queue. Producers such as the DMX timer and the request
 * helpers call PushToQueue. The wire loop calls Spin, which waits out the rate limit, picks the
 * next package by discovery state and PrioritiseRDM, writes it, and reports its kind. A one-second
 * timer turns per-type send counts into the published rates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace RDMLib
{
    namespace Writer
    {
        public class Writer
        {
            /// <summary>
            /// Static, so all Writer instances share one counter; under C#'s default unchecked
            /// arithmetic the byte wraps from 255 back to 0.
            /// </summary>
            static Byte _transactionId = 0;

            internal void WritePackage(Packages.Package package)
            {
                // A number is taken for every package, DMX included, so a resent request gets a
                // new one on each attempt.
                var bytes = package.GetBytes(GetTransactionId());

                if (package is Packages.Set.SendDMXPackage)
                {
                    RDMLib.controller.SendDMXPackage(bytes);
                    return;
                }

                RDMLib.controller.SendPackage(bytes);
            }

            public static Byte GetTransactionId()
            {
                return _transactionId++;
            }
        }

        public class WriterQueue : Writer
        {
            /// <summary>
            /// Packages per second; Spin spaces sends by at least 1000 / MaxRate ms, which is 20 ms
            /// at the default 50.
            /// </summary>
            public Int32 MaxRate { get; set; } = 50;
            public event Action RatesUpdated;


            /// <summary>
            /// When set and no discovery is running, Spin drops DMX frames at the front of the
            /// queue to reach a waiting non-DMX package.
            /// </summary>
            public Boolean PrioritiseRDM { get; set; }

            List<Packages.Package> _queue = new List<Packages.Package>();
            object _queueLock = new object();
            private System.Timers.Timer packageStatTimer = new System.Timers.Timer();


            internal WriterQueue()
            {
                packageStatTimer.Interval = 1000.0;
                packageStatTimer.Elapsed += PackageStatTimer_Elapsed;
                packageStatTimer.Start();
                packageStatTimer.AutoReset = true;
            }

            float _dmxPackageRate;
            float _rdmPackageRate;
            public float DMXPackageRate
            {
                get
                {
                    return _dmxPackageRate;
                }
                set
                {
                    _dmxPackageRate = value;
                    RatesUpdated?.Invoke();
                }
            }
            public float RDMPackageRate
            {
                get { return _rdmPackageRate; }
                set
                {
                    _rdmPackageRate = value;
                    RatesUpdated?.Invoke();

                }
            }

            public int QueueSize
            {
                get
                {
                    return _queue.Count;
                }
            }

            int dmxPackageCount;
            int rdmPackageCount;
            
            /// <summary>
            /// Non-RDM packages return default(T) without being sent. Each attempt requeues the
            /// same package and waits up to TimeToWait ms for a reply of type T from its
            /// destination UID. With the defaults that is at most 10 × 200 ms, about 2 s. Zero or
            /// negative retries sends nothing.
            /// </summary>
            public T SendAndRecievePackage<T>(T Package, Int32 TimeToWait = 200, int retries = 10)
            {
                Packages.RDMPackage package = Package as Packages.RDMPackage;
                if (package == null)
                {
                    return default(T);
                }
                int attempts = 0;

                Packages.RDMPackage response = null;
                while (response == null && attempts < retries)
                {
                    RDMLib.Writer.PushToQueue(package);
                    response = RDMLib.Reader.WaitForPackageOfTypeFrom<T>(package.DestinationUID, TimeSpan.FromMilliseconds(TimeToWait)) as Packages.RDMPackage;
                    attempts++;
                }
                return (T)Convert.ChangeType(response, typeof(T));
            }

          
            public GetPIDPackage SendAndRecievePIDPackage<GetPIDPackage>(GetPIDPackage Package, Int32 TimeToWait = 200, int retries = 10)
            {
                Packages.RDMPackage package = Package as Packages.RDMPackage;
                if (package == null)
                {
                    return default(GetPIDPackage);
                }
                int attempts = 0;
                Packages.RDMPackage response = null;

                // Tells the reader which parameter ID the reply must carry for the whole retry
                // loop; it is cleared with 0 and false once the loop ends, answered or not.
                RDMLib.Reader.SetExpectedPIDPackage((UInt16)package.MessageDataBlock.ParameterID, true);

                while (response == null && attempts < retries)
                {
                    RDMLib.Writer.PushToQueue(package);
                    response = RDMLib.Reader.WaitForPackageOfTypeFrom<GetPIDPackage>(package.DestinationUID, TimeSpan.FromMilliseconds(TimeToWait)) as Packages.RDMPackage;
                    attempts++;
                }

                RDMLib.Reader.SetExpectedPIDPackage(0, false);

                return (GetPIDPackage)Convert.ChangeType(response, typeof(GetPIDPackage));
            }


            /// <summary>
            /// Runs once a second, so the counts read as packages per second; each setter raises
            /// RatesUpdated, giving listeners two calls per tick.
            /// </summary>
            private void PackageStatTimer_Elapsed(object sender, ElapsedEventArgs e)
            {
                // Read and reset in one step, so a send counted meanwhile is not lost.
                RDMPackageRate = System.Threading.Interlocked.Exchange(ref rdmPackageCount, 0);
                DMXPackageRate = System.Threading.Interlocked.Exchange(ref dmxPackageCount, 0);
            }

            public void PushToQueue(Packages.Package p)
            {
                lock (_queueLock)
                {
                    _queue.Add(p);
                }
            }

            DateTime lastSent = DateTime.Now;

            public RDMEnums.SendPackageType Spin()
            {
                // lastSent moves only when a package is written, so Spin does not sleep while the
                // queue stays empty or after any gap longer than the interval. At MaxRate 50, 5 ms
                // since the last send gives a 15 ms sleep.
                double timeSince = (DateTime.Now - lastSent).TotalMilliseconds;
                int sleepFor = (int)Math.Round((1000f / MaxRate) - timeSince);
                if (sleepFor > 0)
                {
                    System.Threading.Thread.Sleep(sleepFor);
                }

                Packages.Package package = null;
                lock (_queueLock)
                {
                    if (_queue.Count > 0)
                    {
                        // During discovery only discovery, unmute and mute packages are taken,
                        // oldest first, and everything else stays queued. If none is waiting,
                        // nothing is sent this spin. Taking one also drops all queued DMX frames;
                        // lock is re-entrant, so the nested ClearQueueForDMX does not block.
                        if (Discovery.Discovery.IsDiscovering)
                        {
                            var subQ = _queue.Where(o => typeof(Packages.DiscoveryPackage).IsAssignableFrom(o.GetType()) || typeof(Packages.DiscoveryUnmutePackage).IsAssignableFrom(o.GetType()) || typeof(Packages.SetDiscoveryMute).IsAssignableFrom(o.GetType()));
                            if (subQ.Count() > 0)
                            {
                                package = subQ.First();
                                _queue.Remove(package);
                                ClearQueueForDMX();
                            }
                        }
                        else if (PrioritiseRDM)
                        {
                            var rdmQ = _queue.Where(o => typeof(Packages.RDMPackage).IsAssignableFrom(o.GetType()));
                            if (rdmQ.Count() > 0)
                            {
                                // Pops from the front until a non-DMX package comes out,
                                // discarding the DMX frames ahead of it: [DMX, DMX, RDM] sends the
                                // RDM and leaves the queue empty.
                                while (package == null || typeof(Packages.DMXPackage).IsAssignableFrom(package.GetType()))
                                {
                                    package = _queue.ElementAt(0);
                                    _queue.RemoveAt(0);
                                }
                            }
                            else
                            {
                                package = _queue.ElementAt(0);
                                _queue.RemoveAt(0);
                            }
                        }
                        else
                        {
                            package = _queue.ElementAt(0);
                            _queue.RemoveAt(0);
                        }
                    }


                    // Past 500 waiting packages the whole backlog is thrown away, RDM requests
                    // included.
                    if (_queue.Count > 500)
                    {
                        _queue.Clear();
                    }
                }

                if (package != null)
                {
                    if (package is Packages.DMXPackage) { System.Threading.Interlocked.Increment(ref dmxPackageCount); }
                    if (package is Packages.RDMPackage) { System.Threading.Interlocked.Increment(ref rdmPackageCount); }
                    WritePackage(package);
                    lastSent = DateTime.Now;

                    // DMX frames queued behind the one just sent are removed, so the next frame
                    // comes from a later push.
                    if (package is Packages.DMXPackage)
                    {
                        ClearQueueForDMX();
                        return RDMEnums.SendPackageType.DMX;
                    }
                    else if (package is Packages.DiscoveryPackage)
                    {
                        // Only DiscoveryPackage instances report Discovery; any other non-DMX
                        // package reports RDM, so the wire loop reads its reply with SpinRDM.
                        return RDMEnums.SendPackageType.Discovery;
                    }
                    return RDMEnums.SendPackageType.RDM;
                }
                return RDMEnums.SendPackageType.None;
            }

            void ClearQueueForDMX()
            {
                lock (_queueLock)
                {
                    _queue.RemoveAll(o => typeof(Packages.DMXPackage).IsAssignableFrom(o.GetType()));
                }
            }

            public void Dispose()
            {
                packageStatTimer.Stop();
            }
        }

    }
}

/*
 * Runs a background loop that refreshes a DeviceList once per second while Rate is 1. An empty
 * list gets a forced discovery; otherwise a normal pass runs and, with AutoRemoveDead set, silent
 * devices are poked and then dropped. devList must be assigned before Start, since the loop
 * dereferences it.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace EvdeDor
{
    public static class DeviceListUpdater
    {
        static BackgroundWorker _bgw;

        public static DeviceList devList { private get; set; }

        static float Rate = 1;
        static TimeSpan MaxTTL = TimeSpan.FromSeconds(10);
        static bool _killThread = false;
        public static float PokeRateSeconds = 5;

        public static bool AutoRemoveDead { get; set; } = false;
        
        static DeviceListUpdater ()
        {
            _bgw = new BackgroundWorker();
            _bgw.DoWork += _bgw_DoWork;
        }

        public static void Start()
        {
            // Clearing the flag before the IsBusy check lets a worker that was told to stop, but
            // has not yet left its loop, carry on.
            _killThread = false;

            if (!_bgw.IsBusy)
            {
                _bgw.RunWorkerAsync();
            }
        }

        public static void Stop()
        {
            _killThread = true;
        }

        private static void _bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!_killThread)
            {
                if (devList.Count == 0)
                {
                    devList.Update(true);
                }
                else
                {
                    devList.Update();
                    if (AutoRemoveDead){
                        foreach (var i in devList)
                        {
                            if (DateTime.Now - i.LastPackageRecieved > TimeSpan.FromSeconds(PokeRateSeconds))
                            {
                                // poke 
                                i.DoPoke();
                            }
                            // With PokeRateSeconds 5 and MaxTTL 10 s, a device silent for 7 s is
                            // poked and one silent for 12 s is removed.
                            if (DateTime.Now - i.LastPackageRecieved > TimeSpan.FromSeconds(MaxTTL.TotalSeconds))
                            {
                                devList.RemoveDevice(i);
                                // Removing changes the list being enumerated, so at most one
                                // device is dropped per cycle.
                                break;
                            }
                        }
                    }
                }

                Thread.Sleep((int)(1000 / Rate));
            }
        }
    }
}

/*
 * Reads and caches the unique IDs of every board in a device over RDM. GetUniqueId asks for board
 * 1, learns the board count from that reply's TotalBoards, then asks for boards 2, 3 and so on in
 * order. Each board gets up to 10 tries of 500 ms each. UniqueIdValue runs GetUniqueId on first
 * access and keeps the array. A null result is not cached, so a failed read is retried on the next
 * access.
 */
using RDMLib.Packages;
using static RDMLib.RDMLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvdeDor.Models.Groups
{
    class UniqueId
    {
        private Device dev;

        private string[] _uniqueId;

        public string[] UniqueIdValue { 
            get
            {
                if(_uniqueId == null)
                {
                    _uniqueId = GetUniqueId();
                }

                return _uniqueId;
            }
             
        }

        public UniqueId(Interfaces.IUniqueId dev)
        {
            this.dev = dev.Device;
        }

        public string[] GetUniqueId()
        {
            List<string> uids = new List<string>();
            var request = new RDMLib.Packages.GetUniqueIdPackage(dev.RDMDevice.UID, 1);
             
            for(int i = 0; i<10; i++)
            {
                // After a wait with no reply, request is null and the request is made again.
                Writer.PushToQueue(request ?? new GetUniqueIdPackage(dev.RDMDevice.UID, 1));

                request = Reader.WaitForPackageOfTypeFrom<GetUniqueIdPackage>(dev.RDMDevice.UID, TimeSpan.FromMilliseconds(500));

                if(request != null)
                {
                    uids.Add(request.UniqueId);
                    break;
                }
            }

            // Board 1 gave no reply after 10 tries, about 5 seconds of waiting.
            if (request == null) return null;

            while (uids.Count < request.TotalBoards)
            {
                for(int i = 0; i<10; i++)
                {
                    // Boards are numbered from 1, so with three IDs read this requests board 4.
                    request = new GetUniqueIdPackage(dev.RDMDevice.UID, uids.Count + 1);

                    Writer.PushToQueue(request);

                    request = Reader.WaitForPackageOfTypeFrom<GetUniqueIdPackage>(dev.RDMDevice.UID, TimeSpan.FromMilliseconds(500));

                    if (request != null)
                    {
                        uids.Add(request.UniqueId);
                        break;
                    }
                }

                // Any later board failing all 10 tries discards the IDs already read.
                if (request == null) return null;
            }

            return uids.ToArray();
        }
    }
}

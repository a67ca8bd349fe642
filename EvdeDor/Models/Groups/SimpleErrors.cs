/*
 * Fetches a fixture's error messages on a BackgroundWorker that the constructor starts. Each pass
 * asks for the message count, then for each message by index, and replaces Errors with the new
 * list, which raises ErrorsUpdated. Dispose and the finalizer set KillWorker, which the loop
 * checks before each pass.
 */
using RDMLib.Packages.Get;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace EvdeDor.Models.Groups
{
    class SimpleErrors : IDisposable
    {
        Device dev;
        BackgroundWorker bgw = new BackgroundWorker();
        bool KillWorker = false;
        List<SimpleError> _errors = new List<SimpleError>();

        /// <summary>
        /// Raised on the worker's thread-pool thread, not on the thread that created the object.
        /// </summary>
        public event Action ErrorsUpdated;

        /// <summary>
        /// The worker replaces this list as a whole and never edits it in place, so a list a reader
        /// already holds does not change under it.
        /// </summary>
        public List<SimpleError> Errors { get => _errors; set { _errors = value; ErrorsUpdated?.Invoke(); } }

        public SimpleErrors(Device dev)
        {
            this.dev = dev;
            bgw.DoWork += Bgw_DoWork;
            bgw.RunWorkerAsync();
        }

        private void Bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!KillWorker)
            {
                GetSimpleErrorMessages get = new GetSimpleErrorMessages(dev.RDMDevice.UID);
                RDMLib.RDMLib.Writer.PushToQueue(get);
                GetSimpleErrorMessages response = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<GetSimpleErrorMessages>(dev.RDMDevice.UID,TimeSpan.FromMilliseconds(500));
                // Without a count reply, Errors keeps its old list and no event is raised.
                if (response != null)
                {
                    List<SimpleError> newErrors = new List<SimpleError>();
                    // Messages are fetched by index starting at 1; index 0 only returns the count.
                    // An int counter, so a count of 255 ends the loop too.
                    int errorCount = response.NumberOfMessages;
                    for (int i = 1; i <= errorCount; i++)
                    {
                        get = new GetSimpleErrorMessages(dev.RDMDevice.UID, (byte)i);
                        RDMLib.RDMLib.Writer.PushToQueue(get);
                        response = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<GetSimpleErrorMessages>(dev.RDMDevice.UID, TimeSpan.FromMilliseconds(500));
                        // Messages that get no reply are left out; Id comes from the reply's
                        // MessageIndex, not from the loop counter.
                        if (response != null)
                        {
                            newErrors.Add(new SimpleError { Id = response.MessageIndex, Message = response.Message });
                        }
                    }
                    Errors = newErrors;
                }
                KillWorker = true;
                Thread.Sleep(1000 * 10); // 10 seconds
            }
        }

        public void Dispose()
        {
            KillWorker = true;
        }

        ~SimpleErrors()
        {
            Dispose();
        }
    }

    public class SimpleError
    {
        public byte Id { get; set; }
        public string Message { get; set; }
    }
}

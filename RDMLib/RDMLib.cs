/*
 * Static entry point that builds one controller, writer queue, reader queue and DMX universe on
 * first use, and starts the reader straight away. Start launches a background loop in which the
 * writer sends one queued package per spin. Depending on what was sent, the reader then collects
 * an RDM or discovery reply. Start also starts the DMX frame timer. Channel changes are forwarded
 * through DMXChannelUpdated, and port changes made through ConnectToCOM or ReconnectFTDI raise
 * USBPortChanged afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RDMLib
{
    public static class RDMLib
    {
        internal static FTDI_Controller.Controller controller;
        public static Writer.WriterQueue Writer;
        public static Reader.ReaderQueue Reader;
        internal static DMX DMX;

        public static event Action<UInt16> DMXChannelUpdated;
        public static event Action USBPortChanged;

        public static Boolean IsControllerOpen { get { return controller.isFTDIOpen; } }

        public static String CurrentCOMPort { get { return controller.GetCOMPort(); } }

        public static Boolean EnableDMX { get { return DMX.EnableDMX; } set { DMX.EnableDMX = value; } }

        static BackgroundWorker wireWorker = new BackgroundWorker();
        static Boolean killThread = false;

        static RDMLib()
        {
            controller = new FTDI_Controller.Controller(FTDI_Controller.Controller.ControllerType.RDM);

            Writer = new Writer.WriterQueue();
            Reader = new Reader.ReaderQueue();
            DMX = new DMX();
            // Subscribed here so every channel write, from any caller, reaches the public
            // DMXChannelUpdated event.
            DMX.ChannelUpdated += DMX_ChannelUpdated;

            wireWorker.DoWork += WireWorker_DoWork;
            Reader.Start();
        }

        public static void ClearAllDMXChannels()
        {
            DMX.ClearChannels();
        }

        static void WireWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs until Stop sets killThread; DMX frames and empty spins go straight to the next
            // Spin because no reply is read for them.
            while (!killThread)
            {
                switch (Writer.Spin())
                {
                    case RDMEnums.SendPackageType.RDM:
                        Reader.SpinRDM();
                        break;
                    case RDMEnums.SendPackageType.Discovery:
                        Reader.SpinDiscovery();
                        break;
                    default:
                        break;
                }
            }
        }

        public static void Start()
        {
            killThread = false;
            // BackgroundWorker throws if RunWorkerAsync is called while the loop is still running,
            // so a repeated Start only restarts the DMX timer.
            if (!wireWorker.IsBusy)
            {
                wireWorker.RunWorkerAsync();
            }
            DMX.Start();
        }

        public static void Stop()
        {
            // The loop ends after its current Spin; the writer's Dispose stops only its rate
            // timer.
            killThread = true;
            Writer.Dispose();
            Reader.Dispose();
        }

        public static byte GetDmxChannel(UInt16 channel)
        {
            return DMX.GetChannel(channel);
        }

        public static void SetDmxChannel(UInt16 channel, byte value)
        {
            DMX.SetChannel(channel, value);
        }

        static void DMX_ChannelUpdated(UInt16 channel)
        {
            DMXChannelUpdated?.Invoke(channel);
        }

        public static List<string> GetFTDICOMPorts(bool refresh)
        {
            List<string> ftdiComPortList = new List<string>();
            // The device list is fetched once and reused unless refresh is true. Null comes back
            // when no device is found, but an empty list when devices exist and none has a COM
            // port name.
            if (!controller.FTDIFetched || refresh)
            {
                controller.FetchFTDI();
            }
            List<FTDI_Controller.FT_Device_EXT> allFTDI = controller.GetFTDI();
            if (allFTDI == null || allFTDI.Count == 0)
            {
                return null;
            }
            foreach (FTDI_Controller.FT_Device_EXT ftdi_ext in allFTDI)
            {
                if (ftdi_ext.COMPortName != "")
                {
                    ftdiComPortList.Add(ftdi_ext.COMPortName);
                }
            }
            return ftdiComPortList;
        }

        public static void ConnectToCOM(string com)
        {
            controller.ConnectFTDIWithCOMPortName(com);
            USBPortChanged?.Invoke();
        }

        public static void ReconnectFTDI()
        {
            controller.initFtdi();
            USBPortChanged?.Invoke();
        }
    }
}

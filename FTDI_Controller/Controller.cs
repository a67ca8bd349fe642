/*
 * Drives a serial device through the FTD2XX_NET library in one of two modes: InterLink at
 * 1,000,000 baud or RDM at 250,000 baud. The constructor opens device index 0 and configures it,
 * and ConnectFTDIWithCOMPortName can later reopen another device by COM port name. FetchFTDI opens
 * every listed device in turn to learn its COM port, caches the results, and then reconnects to
 * the port that was current. Sends briefly lower the baud rate so that a single zero byte holds
 * the line low longer, then restore the rate. ReciveData drains the receive queue until it stays
 * empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace FTDI_Controller
{
    public class Controller
    {
        private FTD2XX_NET.FTDI ftdi;
        public bool isFTDIOpen { get { return ftdi.IsOpen; } }
        /// <summary>
        /// Set by FetchFTDI from the open device, and by ConnectFTDIWithCOMPortName only after a
        /// port match opens a device.
        /// </summary>
        public string CurrentCOM;
        /// <summary>
        /// Cache of listed devices with their COM port names; a fresh list replaces it on each
        /// FetchFTDI that gets past its early return.
        /// </summary>
        private List<FT_Device_EXT> ftds = new List<FT_Device_EXT>();
        /// <summary>
        /// Stays false when FetchFTDI returns early, so later connects try to enumerate again.
        /// </summary>
        public bool FTDIFetched = false;
        ControllerType controllerType;
        public Controller(ControllerType type)
        {
            // Must be set before initFtdi, which picks the baud rate from it.
            controllerType = type;
            this.ftdi = new FTD2XX_NET.FTDI();

            initFtdi();
        }

        //This is to check if the application is launced from VS or if the assembely
        //Was launched from a build application or the executeable. 
        //(since we only want some functionailty when launched from build app or executeable)
        public bool IsLaunchedFromVS()
        {
            return System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Contains(".vshost");
        }



        /// <summary>
        /// Only the Rescan status reaches the console; the device list filled here is local and is
        /// not returned.
        /// </summary>
        public void GetInfo()
        {
            uint count = 0;
            FTD2XX_NET.FTDI.FT_STATUS stat = this.ftdi.Rescan();
            this.ftdi.ResetDevice();

            System.Console.WriteLine(stat);
            this.ftdi.GetNumberOfDevices(ref count);

            FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] devicelist = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[count];
            this.ftdi.GetDeviceList(devicelist);
        }

        /// <summary>
        /// Does nothing under the VS host; otherwise reopens index 0 with the same settings
        /// ConnectFTDIWithCOMPortName applies.
        /// </summary>
        public void initFtdi()
        {

            if (IsLaunchedFromVS())
            {
                return;
            }

            if (ftdi.IsOpen)
            {
                ftdi.Close();
            }
            this.ftdi.OpenByIndex(0);
            this.ftdi.SetLatency(1);
            switch(controllerType)
            {
                case ControllerType.InterLink:
                    this.ftdi.SetBaudRate(1000000);
                    break;
                case ControllerType.RDM:
                    this.ftdi.SetBaudRate(250000);
                    break;
            }
            this.ftdi.SetDataCharacteristics(FTD2XX_NET.FTDI.FT_DATA_BITS.FT_DATA_BITS_8, FTD2XX_NET.FTDI.FT_STOP_BITS.FT_STOP_BITS_2, FTD2XX_NET.FTDI.FT_PARITY.FT_PARITY_NONE);
            this.ftdi.SetFlowControl(FTD2XX_NET.FTDI.FT_FLOW_CONTROL.FT_FLOW_NONE, 0, 0);
            this.ftdi.SetRTS(false);
            this.ftdi.SetDTR(false);
            // Read timeout 50 ms, write timeout 0.
            this.ftdi.SetTimeouts(50, 0);


        }
        /// <summary>
        /// Packets are dropped without notice while no device is open.
        /// </summary>
        public void SendPackage(byte[] b)
        {
            if (!this.ftdi.IsOpen)
            {
                return;
            }
            switch (controllerType)
            {
                case ControllerType.InterLink:
                    SendPackageInterLink(b);
                    break;
                case ControllerType.RDM:
                    SendPackageRDM(b);
                    break;
            }
        }

        /// <summary>
        /// Does not check IsOpen, and leaves the rate at 250000 afterwards, even on an InterLink
        /// controller.
        /// </summary>
        public void SendDMXPackage(byte[] b)
        {
            System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
            uint bytesWritten = 0;
            // A one-byte buffer is sent as a slow start pulse only; any longer buffer is written
            // as data at 250000 baud. The rate goes back only once the pulse has left the wire.
            if (b.Length == 1)
            {
                this.ftdi.SetBaudRate(80000);
                this.ftdi.Write(b, 1, ref bytesWritten);
                s.Start();
                // A spin wait gives a finer delay than Thread.Sleep; at 80000 baud an 11-bit frame
                // takes about 137.5 µs, well within the 1 ms.
                do
                {
                } while (s.ElapsedMilliseconds < 1);
                this.ftdi.SetBaudRate(250000);
                return;
            }

            this.ftdi.SetBaudRate(250000);
            this.ftdi.Write(b, b.Length, ref bytesWritten);

        }

        /// <summary>
        /// When the device is closed, this packet is dropped and the port is reopened for the next
        /// call.
        /// </summary>
        public void SendPackageInterLink(byte[] b)
        {
            System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
            if (!this.ftdi.IsOpen)
            {
                initFtdi();
                return;
            }
            uint bytesWritten = 0;
            this.ftdi.Write(b, b.Count(), ref bytesWritten);
            s.Start();
            // Waits so the packet drains at 1,000,000 baud before the rate changes; at 11 µs per
            // 11-bit byte, 5 ms covers about 450 bytes.
            do
            {
            } while (s.ElapsedMilliseconds < 5);
            this.ftdi.SetBaudRate(700000);
            // A single zero byte sent at 700000 baud instead of 1000000 holds the line low longer
            // than a normal byte, which gives the receiver a frame boundary; the rate is restored
            // once it has left the wire, so the next packet goes out at full speed.
            this.ftdi.Write(new byte[1], 1, ref bytesWritten);
            s.Restart();
            do
            {
            } while (s.ElapsedMilliseconds < 1);
            this.ftdi.SetBaudRate(1000000);
        }

        /// <summary>
        /// Has no IsOpen check of its own; SendPackage supplies one.
        /// </summary>
        public void SendPackageRDM(byte[] b)
        {
            System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
            uint bytesWritten = 0;

            // The zero byte at 80000 baud stretches the low period into a start pulse longer than
            // a 250000-baud byte could make; once it has left the wire the packet itself is written
            // at 250000.
            this.ftdi.SetBaudRate(80000);
            // Start bit plus eight zero data bits keep the line low for 9/80000 s = 112.5 µs,
            // against 36 µs at 250000.
            this.ftdi.Write(new byte[1], 1, ref bytesWritten);
            s.Start();
            do
            {
            } while (s.ElapsedMilliseconds < 1);
            this.ftdi.SetBaudRate(250000);
            this.ftdi.Write(b, b.Count(), ref bytesWritten);
        }

        /// <summary>
        /// Returns null when nothing is waiting. Otherwise it reads all available bytes, sleeps 1
        /// ms and checks again, so it returns once the queue stays empty across a 1 ms pause.
        /// </summary>
        public byte[] ReciveData()
        {
            uint bytesAvailable = 0;
            ftdi.GetRxBytesAvailable(ref bytesAvailable);
            if (bytesAvailable == 0)
                return null;

            var final = new List<byte>();
            while (bytesAvailable != 0)
            {
                byte[] returnByte = new byte[bytesAvailable];
                uint bytesRead = 0;

                ftdi.Read(returnByte, bytesAvailable, ref bytesRead);

                final.AddRange(returnByte);

                System.Threading.Thread.Sleep(1);
                ftdi.GetRxBytesAvailable(ref bytesAvailable);
            }

            return final.ToArray();
        }

        public void ClearBuffers()
        {
            // In the D2XX purge mask, 1 selects the receive buffer only.
            this.ftdi.Purge(1);
        }

        /// <summary>
        /// Rescans and resets before counting, so the array matches the devices present now.
        /// </summary>
        public FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] GetDeviceListInfo()
        {
            uint count = 0;
            this.ftdi.Rescan();
            this.ftdi.ResetDevice();
            this.ftdi.GetNumberOfDevices(ref count);
            FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] ret = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[count];
            this.ftdi.GetDeviceList(ret);
            return ret;
        }

        /// <summary>
        /// Reports the COM port of whichever device the handle currently has open.
        /// </summary>
        public string GetCOMPort()
        {
            string ret;
            this.ftdi.GetCOMPort(out ret);
            return ret;
        }

        public void FetchFTDI()
        {
            this.CurrentCOM = GetCOMPort();
            var device = GetDeviceListInfo();
            // Exits before enumerating if no device is listed or the open device has no COM name.
            if (device.Length == 0 || this.CurrentCOM == "")
            {
                return;
            }
            ftds = new List<FT_Device_EXT>();
            foreach (var item in device)
            {
                // The single handle must be closed before the next device is opened; the last
                // device stays open until the reconnect below.
                ftdi.Close();
                this.ftdi.OpenBySerialNumber(item.SerialNumber);
                var deviceWithPort = new FT_Device_EXT(item);
                deviceWithPort.COMPortName = GetCOMPort();
                ftds.Add(deviceWithPort);
            }
            FTDIFetched = true;
            // FTDIFetched is already true here, so the nested connect does not enumerate again.
            ConnectFTDIWithCOMPortName(CurrentCOM);
        }

        /// <summary>
        /// Returns the cached list itself, not a copy.
        /// </summary>
        public List<FT_Device_EXT> GetFTDI()
        {
            return ftds;
        }

        public string GetCurrentCOM()
        {
            return this.CurrentCOM;
        }

        public void ConnectFTDIWithCOMPortName(string com)
        {

            // If enumeration exits early, the flag stays false and the search below runs against
            // the previous list.
            if (!FTDIFetched)
            {
                FetchFTDI();
            }

            if (IsLaunchedFromVS())
            {
                return;
            }

            if (ftdi.IsOpen)
            {
                ftdi.Close();
            }

            // Matches by exact string; if two devices report the same port, the first one wins.
            if (ftds.Any(d => d.COMPortName.Equals(com)))
            {
                ftdi.OpenBySerialNumber(ftds.Where(d => d.COMPortName.Equals(com)).First().SerialNumber);

                this.ftdi.SetLatency(1);
                switch (controllerType)
                {
                    case ControllerType.InterLink:
                        this.ftdi.SetBaudRate(1000000);
                        break;
                    case ControllerType.RDM:
                        this.ftdi.SetBaudRate(250000);
                        break;
                }
                this.ftdi.SetDataCharacteristics(FTD2XX_NET.FTDI.FT_DATA_BITS.FT_DATA_BITS_8, FTD2XX_NET.FTDI.FT_STOP_BITS.FT_STOP_BITS_2, FTD2XX_NET.FTDI.FT_PARITY.FT_PARITY_NONE);
                this.ftdi.SetFlowControl(FTD2XX_NET.FTDI.FT_FLOW_CONTROL.FT_FLOW_NONE, 0, 0);
                this.ftdi.SetRTS(false);
                this.ftdi.SetDTR(false);
                this.ftdi.SetTimeouts(50, 0);

                // On a failed match the handle stays closed and CurrentCOM keeps its old value.
                CurrentCOM = com;
                System.Console.WriteLine("Connecting to "+com);
            }
            else
            {
                System.Console.WriteLine("ERROR COM PORT DOES NOT EXIST");
            }
        }

        public enum ControllerType
        {
            InterLink,
            RDM,
        }
    }
}

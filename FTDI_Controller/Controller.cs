using System.Collections.Generic;
using System.Linq;

namespace FTDI_Controller
{
    public class Controller
    {
        private FTD2XX_NET.FTDI f;
        public bool isFTDIOpen { get { return f.IsOpen; } }
        public string CurrentCOM;
        private List<FT_Device_EXT> ftds = new List<FT_Device_EXT>();
        public bool FTDIFetched = false;
        ControllerType controllerType;
        public Controller(ControllerType type)
        {
            controllerType = type;
            this.f = new FTD2XX_NET.FTDI();

            initFtdi();
        }

        //This is to check if the application is launced from VS or if the assembely
        //Was launched from a build application or the executeable. 
        //(since we only want some functionailty when launched from build app or executeable)
        public bool IsLaunchedFromVS()
        {
            return System.Diagnostics.Process.GetCurrentProcess().MainModule.ModuleName.Contains(".vshost");
        }



        public void GetInfo()
        {
            uint count = 0;
            FTD2XX_NET.FTDI.FT_STATUS stat = 0;

            stat = this.f.Rescan();
            this.f.ResetDevice();

            System.Console.WriteLine(stat);
            stat = this.f.GetNumberOfDevices(ref count);

            FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] devicelist = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[count];
            stat = this.f.GetDeviceList(devicelist);
        }

        public void initFtdi()
        {

            // Under the debugger host no device is opened, so sends are skipped because IsOpen
            // stays false.
            if (IsLaunchedFromVS())
            {
                return;
            }

            if (f.IsOpen)
            {
                f.Close();
            }
            // Always takes the first adapter found; use ConnectFTDIWithCOMPortName to choose one
            // by port name.
            this.f.OpenByIndex(0);
            this.f.SetLatency(1);
            switch(controllerType)
            {
                case ControllerType.InterLink:
                    this.f.SetBaudRate(1000000);
                    break;
                case ControllerType.RDM:
                    this.f.SetBaudRate(250000);
                    break;
            }
            this.f.SetDataCharacteristics(FTD2XX_NET.FTDI.FT_DATA_BITS.FT_DATA_BITS_8, FTD2XX_NET.FTDI.FT_STOP_BITS.FT_STOP_BITS_2, FTD2XX_NET.FTDI.FT_PARITY.FT_PARITY_NONE);
            this.f.SetFlowControl(FTD2XX_NET.FTDI.FT_FLOW_CONTROL.FT_FLOW_NONE, 0, 0);
            this.f.SetRTS(false);
            this.f.SetDTR(false);
            this.f.SetTimeouts(50, 0);


        }
        public void SendPackage(byte[] b)
        {
            if (!this.f.IsOpen)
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

        public void SendDMXPackage(byte[] b)
        {
            System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
            uint num = 0;
            // A one-byte buffer is sent as a slow start pulse only; any longer buffer is written
            // as data at 250000 baud. The rate goes back only once the pulse has left the wire.
            if (b.Length == 1)
            {
                this.f.SetBaudRate(80000);
                this.f.Write(b, 1, ref num);
                s.Start();
                do
                {
                } while (s.ElapsedMilliseconds < 1);
                this.f.SetBaudRate(250000);
                return;
            }

            s.Start();
            this.f.SetBaudRate(250000);
            this.f.Write(b, (int)b.Length, ref num);

        }

        public void SendPackageInterLink(byte[] b)
        {
            System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
            if (!this.f.IsOpen)
            {
                initFtdi();
                return;
            }
            uint num1 = 0;
            this.f.Write(b, b.Count(), ref num1);
            s.Start();
            // Busy-waits about 5 ms after the packet is queued so it has left the wire before the
            // baud rate is lowered for the end marker.
            do
            {
            } while (s.ElapsedMilliseconds < 5);
            this.f.SetBaudRate(700000);
            // A single zero byte sent at 700000 baud instead of 1000000 holds the line low longer
            // than a normal byte, which gives the receiver a frame boundary; the rate is restored
            // once it has left the wire, so the next packet goes out at full speed.
            this.f.Write(new byte[1], 1, ref num1);
            s.Restart();
            do
            {
            } while (s.ElapsedMilliseconds < 1);
            this.f.SetBaudRate(1000000);
        }

        public void SendPackageRDM(byte[] b)
        {
            System.Diagnostics.Stopwatch s = new System.Diagnostics.Stopwatch();
            uint num1 = 0;

            var a = new byte[1];
            // The zero byte at 80000 baud stretches the low period into a start pulse longer than
            // a 250000-baud byte could make; once it has left the wire the packet itself is written
            // at 250000.
            this.f.SetBaudRate(80000);
            this.f.Write(a, 1, ref num1);
            s.Start();
            do
            {
            } while (s.ElapsedMilliseconds < 1);
            this.f.SetBaudRate(250000);
            this.f.Write(b, b.Count(), ref num1);
        }

        public byte[] ReciveData()
        {
            uint bytesAvailable = 0;
            var now = System.DateTime.Now;
            f.GetRxBytesAvailable(ref bytesAvailable);
            // Returns null rather than an empty array when nothing is waiting.
            if (bytesAvailable == 0)
                return null;

            var final = new List<byte>();
            // Keeps reading until the receive queue stays empty across a 1 ms pause, so a reply
            // arriving in several chunks is joined into one array.
            while (bytesAvailable != 0)
            {
                byte[] returnByte = new byte[bytesAvailable];
                uint bytesRead = 0;

                f.Read(returnByte, bytesAvailable, ref bytesRead);

                // The whole buffer is added even if fewer bytes than requested were read, so a
                // short read leaves trailing zeros.
                final.AddRange(returnByte);

                System.Threading.Thread.Sleep(1);
                f.GetRxBytesAvailable(ref bytesAvailable);
            }

            return final.ToArray();
        }

        /// <summary>
        /// Purge mask 1 clears only one of the two buffers.
        /// </summary>
        public void ClearBuffers()
        {
            this.f.Purge(1);
        }

        public FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] GetDeviceListInfo()
        {
            uint count = 0;
            this.f.Rescan();
            this.f.ResetDevice();
            this.f.GetNumberOfDevices(ref count);
            FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] ret = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[count];
            this.f.GetDeviceList(ret);
            return ret;
        }

        public string GetCOMPort()
        {
            string ret;
            this.f.GetCOMPort(out ret);
            return ret;
        }

        public void FetchFTDI()
        {
            this.CurrentCOM = GetCOMPort();
            var device = GetDeviceListInfo();
            // With no devices or no port name on the open handle, the stored list and the fetched
            // flag stay unchanged.
            if (device.Length == 0 || this.CurrentCOM == "")
            {
                return;
            }
            ftds = new List<FT_Device_EXT>();
            foreach (var item in device)
            {
                // Each device has to be opened to ask for its serial port name, so the loop closes
                // the current handle first; the device left open afterwards is the last one
                // listed, until the reconnect below picks the one by port name.
                f.Close();
                this.f.OpenBySerialNumber(item.SerialNumber);
                var a = new FT_Device_EXT(item);
                a.COMPortName = GetCOMPort();
                ftds.Add(a);
            }
            FTDIFetched = true;
            ConnectFTDIWithCOMPortName(CurrentCOM);
        }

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

            // The first connect fills the port-to-serial list; FetchFTDI itself calls back here
            // once FTDIFetched is set, so the two do not recurse endlessly.
            if (!FTDIFetched)
            {
                FetchFTDI();
            }

            if (IsLaunchedFromVS())
            {
                return;
            }

            if (f.IsOpen)
            {
                f.Close();
            }

            // The port name must match exactly; if it is unknown the handle stays closed and
            // CurrentCOM keeps its old value.
            if (ftds.Any(f => f.COMPortName.Equals(com)))
            {
                f.OpenBySerialNumber(ftds.Where(f => f.COMPortName.Equals(com)).First().SerialNumber);

                this.f.SetLatency(1);
                switch (controllerType)
                {
                    case ControllerType.InterLink:
                        this.f.SetBaudRate(1000000);
                        break;
                    case ControllerType.RDM:
                        this.f.SetBaudRate(250000);
                        break;
                }
                // 8 data bits, 2 stop bits and no parity, with no flow control and RTS/DTR held
                // low; the same settings are applied in initFtdi and must be kept in step.
                this.f.SetDataCharacteristics(FTD2XX_NET.FTDI.FT_DATA_BITS.FT_DATA_BITS_8, FTD2XX_NET.FTDI.FT_STOP_BITS.FT_STOP_BITS_2, FTD2XX_NET.FTDI.FT_PARITY.FT_PARITY_NONE);
                this.f.SetFlowControl(FTD2XX_NET.FTDI.FT_FLOW_CONTROL.FT_FLOW_NONE, 0, 0);
                this.f.SetRTS(false);
                this.f.SetDTR(false);
                this.f.SetTimeouts(50, 0);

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

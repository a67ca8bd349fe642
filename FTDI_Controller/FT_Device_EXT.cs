/*
 * Extends the library's device info node with a COM port name; the constructor copies seven node
 * fields so FetchFTDI can attach each device's port.
 */
namespace FTDI_Controller
{
    public class FT_Device_EXT : FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE
    {
        public string COMPortName { get; set; }
        public FT_Device_EXT(FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE ft)
        {
            this.Flags = ft.Flags;
            this.Type = ft.Type;
            this.ID = ft.ID;
            this.LocId = ft.LocId;
            this.SerialNumber = ft.SerialNumber;
            this.Description = ft.Description;
            this.ftHandle = ft.ftHandle;
        }
    }
}

/*
 * Gives zoom and focus each its own ushort channel number and a settable double value.
 */
using static EvdeDor.Structures.Enums;

namespace EvdeDor.Models.Interfaces
{
    public interface IZoomFocus
    {
        public Device Device {get; }
        public ushort ZoomChannel { get; }
        public double Zoom { get; set; }
        public ushort FocusChannel { get; }
        public double Focus { get; set; }


    }
}

/*
 * Exposes a device's zoom and focus channels as percentages, reading from or writing to the device
 * on every access.
 */
using ELVABEXModels.Extensions;
using Device = EvdeDor.Models.Device;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Zoom and focus, each scaled to 0..100 percent.
    /// </summary>
    class ZoomFocus
    {
        /// <summary>
        /// The field shares its name with the Device type alias, so this.Device.Device reaches the
        /// device that owns the channels.
        /// </summary>
        private global::EvdeDor.Models.Interfaces.IZoomFocus Device;

        internal ZoomFocus(Interfaces.IZoomFocus dev)
        {
            this.Device = dev;
        }

        internal double Zoom
        {
            get
            {
                // Example: a channel value of 128 reads as about 50.2.
                return ((double)this.Device.Device.GetChannel(this.Device.ZoomChannel)).Map(0, 255, 0, 100);
            }
            set
            {
                // The byte cast truncates, so 100 gives 255 and 50 gives 127.
                var val = value.Map(0, 100, 0, 255);

                this.Device.Device.SetChannel(this.Device.ZoomChannel, (byte)val);
            }
        }

        internal double Focus
        {
            get
            {
                return ((double)this.Device.Device.GetChannel(this.Device.FocusChannel)).Map(0, 255, 0, 100);
            }
            set
            {
                // Truncates like Zoom. Values outside 0..100 aren't clamped before the byte cast.
                var val = value.Map(0, 100, 0, 255);

                this.Device.Device.SetChannel(this.Device.FocusChannel, (byte)val);
            }
        }

    }
}

/*
 * Toggles a fixture's display inversion and keeps the state locally after a single read in the
 * constructor.
 */
using EvdeDor.Models.Interfaces;

namespace EvdeDor.Models.Groups
{
    public class FlipDisplay
    {
        Device dev;
        /// <summary>
        /// Stays false when the constructor's read gets no answer.
        /// </summary>
        bool _flip;
        public FlipDisplay(Device dev)
        {
            this.dev = dev;

            // The status is read from the fixture once.
            bool? status = FlipDisplayStatus();
            if (status != null)
            {
                _flip = status.Value;
            }
        }

        /// <summary>
        /// Sends the opposite of the local state and stores it without reading the fixture back.
        /// </summary>
        public void SetDisplayFlip()
        {
            bool value = !_flip;
            RDMLib.Packages.Set.SetDisplayInvert package = new RDMLib.Packages.Set.SetDisplayInvert(dev.RDMDevice.UID, value);
            RDMLib.RDMLib.Writer.PushToQueue(package);

            Flip = value;
        }

        private bool? FlipDisplayStatus()
        {
            RDMLib.Packages.Get.GetDisplayInvert package = new RDMLib.Packages.Get.GetDisplayInvert(dev.RDMDevice.UID);
            var response = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.Get.GetDisplayInvert>(package, 200, 10);
            if (response == null)
            {
                return null;
            }

            // A null result from this method means no reply arrived within the tries.
            return response.DisplayInvertedStatus;
        }

        /// <summary>
        /// The getter never returns null.
        /// </summary>
        public bool? Flip { get => _flip; set => _flip = value.Value; }
    }
}

/*
 * Wraps an RDM device as a product with only quick color control, forwarding each quick color call
 * to a single QuickColor group built over this object.
 */
using RDMLib.Models;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using System.Collections.Generic;

namespace EvdeDor.Models.Products
{
    class Q_2 : Device, IQuickColor
    {
        private QuickColor quickColor;

        /// <summary>
        /// Unwraps the given Device to its RDM device and chains to the other constructor, so both
        /// paths build the group.
        /// </summary>
        public Q_2(Device dev) : this(dev.RDMDevice)
        {}

        public Q_2(RDMLib.Models.Device dev) : base(dev)
        {
            //Initiaze Groups
            quickColor = new QuickColor(this);
        }

        /// <summary>
        /// Returns this same instance, typed as Device.
        /// </summary>
        public Device Device
        {
            get
            {
                return this;
            }
        }

        //************
        //Quick Color
        //************

        public int QuickColorSupportedColors => 4;

        public List<byte> GetQuickColor()
        {
            return quickColor.GetQuickColor();
        }

        public void SetQuickColor(List<byte> values)
        {
            quickColor.SetQuickColor(values);
        }

        public void SetAndUpdateQuickColorValues(List<byte> values) => quickColor.SetAndUpdateQuickColorValues(values);

        public List<byte> SavedQuickColorValues => quickColor.SavedQuickColorValues;
    }
}

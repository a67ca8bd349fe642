/*
 * Presents an RDM device as a product with quick-color support, forwarding each IQuickColor member
 * to a QuickColor group built with this device.
 */
using RDMLib.Models;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using System;
using System.Collections.Generic;

namespace EvdeDor.Models.Products
{
    class P_2 : Device, IQuickColor
    {

        QuickColor quickColor;

        public P_2(RDMLib.Models.Device dev) : base(dev)
        {
            this.quickColor = new Groups.QuickColor(this);
        }
        /// <summary>
        /// Unwraps an existing model to its RDMLib device, so a fresh QuickColor group is created
        /// instead of reusing the one in the passed model.
        /// </summary>
        public P_2(Device dev) : this(dev.RDMDevice) { }


        public Device Device => this;

        #region QuickColor
        /// <summary>
        /// A fixed count of 4, declared here rather than read from the group.
        /// </summary>
        public int QuickColorSupportedColors => 4;
        /// <summary>
        /// The saved values are read from the fixture on first access.
        /// </summary>
        public List<byte> SavedQuickColorValues => quickColor.SavedQuickColorValues;
        /// <summary>
        /// Each of these returns or takes the byte list exactly as given, with no checks in this
        /// class.
        /// </summary>
        public List<byte> GetQuickColor() => quickColor.GetQuickColor();
        public void SetAndUpdateQuickColorValues(List<byte> values) => quickColor.SetAndUpdateQuickColorValues(values);
        public void SetQuickColor(List<byte> values) => quickColor.SetQuickColor(values);
        #endregion

    }
}

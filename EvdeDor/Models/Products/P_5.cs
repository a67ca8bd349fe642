/*
 * Presents an RDM device as a product with quick-color and wireless DMX support. The constructor
 * builds one group per feature, giving each this device. Every interface member then forwards to
 * the matching group, so this class holds no feature state of its own.
 */
using RDMLib.Models;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using System;
using System.Collections.Generic;

namespace EvdeDor.Models.Products
{
    class P_5 : Device, IQuickColor, IWirelessDMX
    {

        QuickColor quickColor;
        WirelessDMX wirelessDMX;


        public P_5(RDMLib.Models.Device dev) : base(dev)
        {
            this.quickColor = new Groups.QuickColor(this);
            this.wirelessDMX = new Groups.WirelessDMX(this);
        }
        /// <summary>
        /// Unwraps an existing model to its RDMLib device, so new groups are built rather than
        /// shared.
        /// </summary>
        public P_5(Device dev) : this(dev.RDMDevice) { }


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
        public List<byte> GetQuickColor() => quickColor.GetQuickColor();
        public void SetAndUpdateQuickColorValues(List<byte> values) => quickColor.SetAndUpdateQuickColorValues(values);
        public void SetQuickColor(List<byte> values) => quickColor.SetQuickColor(values);
        #endregion
        #region WirelessDMX
        /// <summary>
        /// The nullable status from the group is returned unchanged, null included.
        /// </summary>
        public bool? GetWirelessDMXStatus() => wirelessDMX.GetWirelessDMXStatus();
        /// <summary>
        /// The group's bool result for the requested status is passed back as is.
        /// </summary>
        public bool SetWirelessDMXStatus(bool status) => wirelessDMX.SetWirelessDMXStatus(status);

        #endregion

    }
}

/*
 * Defines a fixture that offers only quick colour. It declares four supported colours and forwards
 * every quick-colour read and write to one QuickColor helper, which is built in the constructor
 * and given this instance.
 */
using RDMLib.Models;
using EvdeDor.Models.Groups;
using EvdeDor.Models.Interfaces;
using System;
using System.Collections.Generic;

namespace EvdeDor.Models.Products
{
    /// <summary>
    /// Fixture model with quick colour only.
    /// </summary>
    internal class I_2_RGBW : Device, IQuickColor
    {
        private QuickColor quickColor;

        public I_2_RGBW(RDMLib.Models.Device dev) : base(dev)
        {
            this.quickColor = new QuickColor(this);
        }

        /// <summary>
        /// Chains to the main constructor with the wrapped RDMDevice, so the helper is created
        /// whichever constructor is used.
        /// </summary>
        public I_2_RGBW(global::EvdeDor.Models.Device dev) : this(dev.RDMDevice) { }
        public Device Device => this;

        public int QuickColorSupportedColors => 4;
        public List<byte> SavedQuickColorValues => quickColor.SavedQuickColorValues;

        public List<byte> GetQuickColor()
        {
            return this.quickColor.GetQuickColor();
        }
        public void SetAndUpdateQuickColorValues(List<byte> values)
        {
            this.quickColor.SetAndUpdateQuickColorValues(values);
        }
        public void SetQuickColor(List<byte> values)
        {
            this.quickColor.SetQuickColor(values);
        }
    }
}

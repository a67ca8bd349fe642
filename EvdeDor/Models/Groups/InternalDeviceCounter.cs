/*
 * Holds a named counter for a channel; every assignment to Value raises ValueUpdated, even when
 * the number is unchanged.
 */
using RDMLib.Packages.Get;
using EvdeDor.Models.Interfaces;
using System;

namespace EvdeDor.Models.Groups
{
    public class InternalDeviceCounter
    {
        uint _value;
        public event Action ValueUpdated;
        public string Name { get; set; }
        public int Channel { get; set; }
        public uint Value { get => _value; set { this._value = value; ValueUpdated?.Invoke(); } }
    }
}

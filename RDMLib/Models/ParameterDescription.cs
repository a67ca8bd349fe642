/*
 * Plain holder for a decoded parameter description.
 * GetParameterDescriptionPackage.ParameterDescription copies each field it decodes into a new
 * instance of this class.
 */
using RDMLib.Packages.Get;
using System;

namespace RDMLib.Models
{
    public class ParameterDescription
    {
        public ushort PIDRequested { get; set; }
        public byte PDLSize { get; set; }
        public DataType DataType { get; set; }
        public byte CommandClass { get; set; }
        public byte Type { get; set; }
        public byte Unit { get; set; }
        public byte Prefix { get; set; }
        public uint MinValidValue{ get; set; }
        public uint MaxValidValue { get; set; }
        public uint DefaultValue { get; set; }
        public string Description { get; set; }
    }
}

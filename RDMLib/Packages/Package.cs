/*
 * Root of all packages. It records whether a package is RDM or DMX and leaves serialisation for a
 * given transaction ID to derived classes.
 */
using System;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public abstract class Package
    {
        internal enum PackageType
        {
            RDM,
            DMX
        }

        internal Package(PackageType t)
        {
            this.Type = t;
        }
        
        internal abstract byte[] GetBytes(byte transactionId);

        internal PackageType Type { get; set; }

    }
}

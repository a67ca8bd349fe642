/*
 * Base for request types that can also carry a parsed reply. Its own message block stays empty
 * unless a derived class overrides it.
 */
using System;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class ReceivedPackage : RDMPackage
    {
        /// <summary>
        /// Stamped with local time when the object is constructed.
        /// </summary>
        internal DateTime RecievedAt = DateTime.Now;
        internal override MessageDataBlock MessageDataBlock { get; } = new MessageDataBlock();

        internal ReceivedPackage()
        {

        }

        internal ReceivedPackage(ReceivedPackage p) : base(p) { }

        internal ReceivedPackage(ulong destination) : base(destination)
        {

        }
    }
}

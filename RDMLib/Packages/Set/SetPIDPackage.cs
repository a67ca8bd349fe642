using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RDMLib.Packages.Set
{
    /// <summary>
    /// Creates a package for setting a PID value
    /// </summary>
    public class SetPIDPackage : ReceivedPackage
    {
        /// <summary>
        /// Each constructor fills this block once; SET_COMMAND is fixed here so only the data,
        /// length and PID vary.
        /// </summary>
        MessageDataBlock _mb = new MessageDataBlock()
        { CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND};

        /// <summary>
        /// Creates a package for setting a PID value
        /// </summary>
        /// <param name="destination">Destination UID</param>
        /// <param name="function">byte data</param>
        /// <param name="PID">target PID</param>
        public SetPIDPackage(UInt64 destination, byte function, UInt16 PID) : base(destination)
        {
            // A single byte needs no byte-order handling, so the data is exactly one byte long.
            _mb.ParameterData.Add(function);
            // The length is taken from the list after adding, so it always matches the bytes
            // actually queued.
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;
            // Any 16-bit value is accepted and cast straight to the PID enum, so PIDs not named in
            // the enum can still be sent.
            _mb.ParameterID = (RDMEnums.RDM_PID)PID;
        }

        /// <summary>
        /// Creates a package for setting a PID value
        /// </summary>
        /// <param name="destination">Destination UID</param>
        /// <param name="function">ushort data</param>
        /// <param name="PID">target PID</param>
        public SetPIDPackage(UInt64 destination, UInt16 function, UInt16 PID) : base(destination)
        {
            // BitConverter gives host order, which is little-endian on Windows; reversing puts the
            // most significant byte first. Example: 0x1234 is sent as 0x12, 0x34.
            _mb.ParameterData.AddRange(BitConverter.GetBytes(function).Reverse());
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;
            _mb.ParameterID = (RDMEnums.RDM_PID)PID;
        }

        /// <summary>
        /// Creates a package for setting a PID value
        /// </summary>
        /// <param name="destination">Destination UID</param>
        /// <param name="function">int data</param>
        /// <param name="PID">target PID</param>
        public SetPIDPackage(UInt64 destination, Int32 function, UInt16 PID) : base(destination)
        {
            // Same reversal for a signed 32-bit value: -2 (0xFFFFFFFE) is sent as FF FF FF FE,
            // four bytes in all.
            _mb.ParameterData.AddRange(BitConverter.GetBytes(function).Reverse());
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;
            _mb.ParameterID = (RDMEnums.RDM_PID)PID;
        }

        /// <summary>
        /// Creates a package for setting a PID value
        /// </summary>
        /// <param name="destination">Destination UID</param>
        /// <param name="function">uint data</param>
        /// <param name="PID">target PID</param>
        public SetPIDPackage(UInt64 destination, UInt32 function, UInt16 PID) : base(destination)
        {
            // Unsigned 32-bit value sent most significant byte first, e.g. 0x01020304 goes out as
            // 01 02 03 04.
            _mb.ParameterData.AddRange(BitConverter.GetBytes(function).Reverse());
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;
            _mb.ParameterID = (RDMEnums.RDM_PID)PID;
        }

        /// <summary>
        /// Creates a package for setting a PID value
        /// </summary>
        /// <param name="p"></param>
        public SetPIDPackage(ReceivedPackage p) : base(p)
        {
            // Wraps a received package by adopting its block, so the field initialiser above is
            // discarded.
            _mb = p.MessageDataBlock;
        }

        /// <summary>
        /// Callers see whichever block the chosen constructor left in place.
        /// </summary>
        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}

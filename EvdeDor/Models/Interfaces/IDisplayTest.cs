/*
 * Reads a 16-bit display test value and sets one from a SetDisplay member.
 */
namespace EvdeDor.Models.Interfaces
{
    public interface IDisplayTest
    {
        public ushort GetDisplayTest();
        public void SetDisplayTest(SetDisplay value);
    }

    /// <summary>
    /// Each member is one bit, from bit1 as 0x0001 up to bit16 as 0x8000, which covers the 16 bits
    /// of the ushort that GetDisplayTest returns.
    /// </summary>
    public enum SetDisplay
    {
        bit1 = 0x0001,
        bit2 = 0x0002,
        bit3 = 0x0004,
        bit4 = 0x0008,
        bit5 = 0x0010,
        bit6 = 0x0020,
        bit7 = 0x0040,
        bit8 = 0x0080,
        bit9 = 0x0100,
        bit10 = 0x0200,
        bit11 = 0x0400,
        bit12 = 0x0800,
        bit13 = 0x1000,
        bit14 = 0x2000,
        bit15 = 0x4000,
        bit16 = 0x8000,
    }
}

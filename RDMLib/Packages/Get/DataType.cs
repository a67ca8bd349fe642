/*
 * Numbers the data types a value may have, from 0 for not defined up to signed 32-bit.
 */
namespace RDMLib.Packages.Get
{
    public enum DataType
    {
        E120_DS_NOT_DEFINED = 0x00,
        E120_DS_BIT_FIELD,
        E120_DS_ASCII,
        E120_DS_UNSIGNED_BYTE,
        E120_DS_SIGNED_BYTE,
        E120_DS_UNSIGNED_WORD,
        E120_DS_SIGNED_WORD,
        E120_DS_UNSIGNED_DWORD,
        E120_DS_SIGNED_DWORD,
    } 
}

/*
 * Names the kinds of package that can be sent, plus None.
 */
namespace RDMLib
{
    public static partial class RDMEnums
    {
        public enum SendPackageType
        {
            RDM,
            DMX,
            Discovery,
            None
        }
    }
}

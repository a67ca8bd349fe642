/*
 * Lists two operation modes: Legacy (0) and Standard (1).
 */
namespace EvdeDor.Models.Groups
{
    public enum OperationModes
    {
        Legacy,
        Standard,
    }
}

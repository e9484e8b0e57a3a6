/*
 * Numeric codes for two item kinds: a position and its copy.
 */
namespace BRASAREX.FileDataProvider
{
    internal enum ItemTypeCode
    {
        Position = 1001,
        PositionCopy = 1006
    }
}

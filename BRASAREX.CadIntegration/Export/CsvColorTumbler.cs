/*
 * Three CSV export modes, numbered from 1, so the default value zero matches none of them.
 */
namespace BRASAREX.CadIntegration.Export
{
    enum CsvColorTumbler
    {
        ByLayer = 1,
        ByBlock = 2,
        ByColor = 3
    }
}

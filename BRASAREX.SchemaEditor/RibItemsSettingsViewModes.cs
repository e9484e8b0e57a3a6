/*
 * Names the rib item settings view modes and the rib motion modes.
 */
namespace BRASAREX.SchemaEditor
{
    public enum RibItemsSettingsViewModes
    {
        Custom,
        All,
        GOST
    }

    public enum RibMotionModes
    {
        RibNode,
        Rib
    }
}

/*
 * Named options for node kinds, consumer kinds, sources of node resistance, pump modes and how
 * pipe resistance is set.
 */
namespace BRASAREX.PipeProperties
{
    public enum NodeTypes
    {
        PipeJoint,
        Tank,
        Consumer
    }

    public enum ConsumerTypes
    {
        FireValve,
        ConventionalSign
    }

    public enum NodeResistanceTypes
    {
        DesignData,
        ByHand
    }

    public enum PumpTypes
    {
        FixedPressure,
        PressureCurve,
        FixedQ
    }

    public enum PipeRTypes
    {
        CalculatedByD,
        UserDefined
    }
}

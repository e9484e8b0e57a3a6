namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Empty marks a rule with neither an error nor a warning.
    /// </summary>
    public enum CheckupType
    {
        Error,
        Warning,
        Empty,
        Default,
        GoodToHave,
        Performance,
        Calculation,
        Required,
        Recommended,
        Local
    }
}

namespace BRASAREX.WelmeRen.Common.Annotations
{
    /// <summary>
    /// <see cref="AssertModel"/>
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        /// Indicates that the marked parameter should be evaluated to true.<br />
        /// </summary>
        IS_TRUE = 0,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to false.<br />
        /// </summary>
        IS_FALSE = 1,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to null value.<br />
        /// </summary>
        IS_NULL = 2,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to not null value.<br />
        /// </summary>
        IS_NOT_NULL = 3,
    }
}

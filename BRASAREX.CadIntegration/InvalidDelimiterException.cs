using System;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Исключение, выбрасываемое в случае недопустимого разделителя.
    /// </summary>
    [Serializable]
    public sealed class InvalidDelimiterException : Exception
    {
        /// <summary>
        /// Thrown when the configured delimiter cannot be used.
        /// </summary>
        public InvalidDelimiterException()
        {
        }

        public InvalidDelimiterException(string message)
            : base(message)
        {
        }
    }
}

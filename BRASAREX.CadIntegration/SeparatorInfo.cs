/*
 * Holds a single separator string, routing every write, including the constructor's, through the
 * inherited SetProperty.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    public sealed class SeparatorInfo : NotifyObject
    {
        #region Данные

        private string _separatorString;

        #endregion
        #region Реализация

        public string SeparatorString
        {
            get { return _separatorString; }
            set
            {
                // Keep the literal in step with the property name if the property is renamed.
                SetProperty(ref _separatorString, value, "SeparatorString");
            }
        }

        public SeparatorInfo(string separator)
        {
            SeparatorString = separator;
        }

        #endregion
    }
}

/*
 * Describes a display mode that uses the ventilation mode color as the border color; unlike the
 * sibling modes it derives from VisualizationMineSectionDisplayMode and writes its names inline
 * rather than as constants.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class DisplayVentModeColorMode : VisualizationMineSectionDisplayMode
    {
        public static readonly Guid IdValue = new Guid("214da348-6eee-4e9a-94f9-84df6c2d5d84");

        #region IMineSectionDisplayMode

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override Guid ExclusiveTokenId
        {
            get { return new Guid("7168f09c-916f-43c1-ba00-b32472ee0d39"); }
        }

        public override string DisplayName
        {
            // The language is checked on each read, so the text follows IoC.LanguageIsEnglish at
            // call time.
            get { return IoC.LanguageIsEnglish ? "Ventilation mode color" : "Цвет режима проветривания"; }
        }

        public override string Description
        {
            get { return IoC.LanguageIsEnglish
                ? "Using a ventilation mode color as the border color."
                : "Использование цвета режима проветривания в качестве цвета рамки."; }
        }

        #endregion
    }
}

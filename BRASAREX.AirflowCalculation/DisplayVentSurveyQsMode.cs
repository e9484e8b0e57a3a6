/*
 * Defines a fan input data indicator mode that shows air quantities measured during a ventilation
 * survey. It overrides OrderIndex to 1.0 and supplies a default two-key shortcut, Q then D2, that
 * targets this mode's id. The name and description are localized by IoC.LanguageIsEnglish.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using System.Windows.Input;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayVentSurveyQsMode : FanInputDataCategoryDisplayMode
    {
        public override Guid Id
        {
            get { return ModeId; }
        }

        public override string DisplayName
        {
            get
            {
                // Every language other than English gets the Russian text.
                if (!IoC.LanguageIsEnglish)
                    return "Фактические расходы воздуха";
                else
                    return "Measured air quantities";
            }
        }

        public override double OrderIndex
        {
            // This is the only mode here that overrides OrderIndex. The others keep the base class
            // value.
            get { return 1.0; }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Отображение расходов воздуха в выработках на основе данных воздушно-депрессионной съемки.";
                else
                    return "Displays air quantities measured during a ventilation survey.";
            }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            // True marks this as an indicator under rib indicators.
            get { return true; }
        }

        /// <summary>
        /// An iterator that yields one shortcut. ShellCommandId equals ModeId, so the key pair is
        /// bound to this mode. D2 is the digit-2 key from the WPF Key enumeration.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut
            {
                ShellCommandId = ModeId,
                FirstKey = Key.Q,
                SecondKey = Key.D2,
            };
        }

        #region Constants

        public static readonly Guid ModeId = new Guid("ac4428f5-aae3-4205-9d6d-cdf99b4f5611");
        /// <summary>
        /// Neither value is shared with another mode here.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("f09c589a-ad3a-4180-bada-8a62829e9a2c");

        #endregion
    }
}

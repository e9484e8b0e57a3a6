/*
 * Defines a fan input data display mode that shows the measured pressure at airway end nodes as an
 * indicator. The name and description are chosen at each read by IoC.LanguageIsEnglish. Activating
 * this mode also enables the scene display mode identified by RibEndNodeModeId, so that mode comes
 * on together with this one.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayEndNodeMeasuredPressureMode : FanInputDataCategoryDisplayMode
    {
        public DisplayEndNodeMeasuredPressureMode()
        {
            // Registered once in the constructor, so every activation enables the end-node mode
            // again. No deactivation handler is attached, so nothing here turns that mode off.
            OnActivation += (s, e) => Scene.EnableDisplayMode(RibEndNodeModeId);
        }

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
                    return "Фактическое давление";
                else
                    return "Measured pressure";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Отображение фактического давления для каждого узла.";
                else
                    return "Displays the measured pressure at each airway end node.";
            }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            get { return true; }
        }

        #region Constants

        public static readonly Guid ModeId = new Guid("f1cb09ac-ed7c-4e45-9176-72efddb682d8");
        public static readonly Guid ModeExclusiveTokenId = new Guid("663b45fc-8914-423a-a072-83ef295309ac");

        /// <summary>
        /// The id of the other scene mode that is enabled on activation. It is not this class's own
        /// id.
        /// </summary>
        public static readonly Guid RibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        #endregion
    }
}

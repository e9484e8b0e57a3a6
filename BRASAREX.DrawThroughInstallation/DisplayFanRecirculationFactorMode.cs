#region

using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.DrawThroughInstallation
{
    /// <summary>
    ///     Режим отображения коэффициентов рециркуляции у рециркуляционных установок
    /// </summary>
    internal class DisplayFanRecirculationFactorMode : FanModelDataDisplayMode
    {
        /// <summary>
        /// Fixed identifier the indicator checks through the scene to decide whether to show the
        /// factor on every fan at once, so it must not change.
        /// </summary>
        public static readonly Guid ModeId = new Guid("116abd37-7a2d-457c-9e4a-9e8595b900ce");

        /// <summary>
        /// Exclusive token returned from ExclusiveTokenId; modes that share a token are meant to
        /// exclude one another, so a new value would change which modes can be on together.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("a08c39aa-1419-4563-a4ca-71d0925e6678");

        #region Public Properties

        /// <summary>
        ///     Идентификатор режима
        /// </summary>
        public override Guid Id => ModeId;

        /// <summary>
        ///     Отображаемое имя режима
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // The name matches the indicator's display name, so the mode and the indicator
                // read the same in both languages.
                if (IoC.LanguageIsEnglish)
                    return "Recirculation factor";
                return @"Коэффициент рециркуляции";
            }
        }

        /// <summary>
        ///     Описание режима отображения
        /// </summary>
        public override string Description
        {
            get
            {
                // Description follows the same language switch as DisplayName.
                if (IoC.LanguageIsEnglish)
                    return "Displays the recirculation factor.";
                return @"Отображение коэффициентов рециркуляции у рециркуляционных установок.";
            }
        }

        /// <summary>
        ///     Имя подкатегории
        /// </summary>
        public override string SubCategoryName => IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId);

        /// <summary>
        ///     Токен исключительности режима
        /// </summary>
        public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

        /// <summary>
        ///     Признак использования режима в качестве режима отображения индикатора
        /// </summary>
        public override bool IsForIndicator => true;

        #endregion
    }
}

/*
 * Declares an indicator mode that shows measured wall temperatures at airway end nodes. It
 * supplies its own id, exclusive token and English or Russian texts, reports IsForIndicator as
 * true and uses the end node indicators sub category. Activation also enables the scene display
 * mode identified by DisplayRibEndNodeModeId.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using BRASAREX;

namespace BRASAREX.Heat
{
    class DisplayRibEndNodeWallTemperatureMode : ThermalPhysicsInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("48d75da4-407d-4fd2-b2b9-00c04f243604");
        public static readonly Guid ModeExclusiveTokenId = new Guid("3d7d298a-757f-4feb-91b1-081f2a83c813");
        /// <summary>
        /// Has the same value as in the other end node modes, so every one of them enables one
        /// shared end node scene mode when activated.
        /// </summary>
        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Wall temperatures" : "Фактическая температура стенок выработок"; }
        }
        public override string Description
        {
            get
            {
                return IoC.LanguageIsEnglish ? 
                    "Displays the end nodes' measured wall temperatures." : 
                    "Отображение фактической температуры стенок в конечных узлах выработок.";
            }
        }
        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId); }
        }

        #endregion

        #region IModeService признаки

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }
        public override bool IsForIndicator
        {
            get { return true; }
        }

        #endregion

        public DisplayRibEndNodeWallTemperatureMode()
        {
            OnActivation += (o, e) =>
                SceneDisplayModeBase.Scene.EnableDisplayMode(
                   DisplayRibEndNodeModeId);
        }
    }
}

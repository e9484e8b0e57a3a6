/*
 * Declares an indicator mode that shows the relative humidity measured at the end nodes of
 * airways. It is a thermal physics input data mode with its own id, exclusive token and English or
 * Russian texts chosen by IoC.LanguageIsEnglish. IsForIndicator is true, and the sub category text
 * is looked up for RibEndNodeIndicatorsId. Activating it also enables the scene display mode
 * identified by DisplayRibEndNodeModeId.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using BRASAREX;

namespace BRASAREX.Heat
{
    class DisplayRibEndNodeAirHumidityMode : ThermalPhysicsInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("78da640e-a9ad-4fd3-a6e9-e5c659e9b9ae");
        public static readonly Guid ModeExclusiveTokenId = new Guid("651c30f6-7133-4939-8598-ca13ecf53b96");
        /// <summary>
        /// Identifies the end node scene display mode that activation turns on. The measured air
        /// temperature, wall temperature and wrong air temperature end node modes hold the same
        /// value.
        /// </summary>
        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Relative humidity" : "Относительная влажность воздуха"; }
        }
        public override string Description
        {
            get
            {
                return IoC.LanguageIsEnglish ? 
                    "Displays the end nodes' relative humidity measured during a temperature survey." : 
                    "Отображение фактической относительной влажности воздуха в узлах выработок.";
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

        public DisplayRibEndNodeAirHumidityMode()
        {
            OnActivation += (o, e) =>
               SceneDisplayModeBase.Scene.EnableDisplayMode(
                  DisplayRibEndNodeModeId);
        }
    }
}

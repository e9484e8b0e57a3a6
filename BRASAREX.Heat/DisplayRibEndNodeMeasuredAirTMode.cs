/*
 * Declares an indicator mode that shows the air temperatures measured at airway end nodes during a
 * temperature survey. It gives its own id, exclusive token and English or Russian name and
 * description, sets IsForIndicator to true and groups itself under the end node indicators sub
 * category. Activation also enables the scene display mode identified by DisplayRibEndNodeModeId.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using BRASAREX;

namespace BRASAREX.Heat
{
    class DisplayRibEndNodeMeasuredAirTMode : ThermalPhysicsInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("b9e07687-bcc7-4847-9e21-301ad230b631");
        public static readonly Guid ModeExclusiveTokenId = new Guid("d8ee03b6-a4d3-439a-acdc-0b91a8cea1cd");
        /// <summary>
        /// Has the same value as in the humidity, wall temperature and wrong air temperature end
        /// node modes, so all of them switch on one shared end node scene mode.
        /// </summary>
        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Measured air temperatures" : "Фактическая температура воздуха"; }
        }
        public override string Description
        {
            get
            {
                return IoC.LanguageIsEnglish ? 
                    "Displays the end nodes' air temperatures measured during a temperature survey." : 
                    "Отображение фактической температуры воздуха в узлах выработок, замеренной в ходе проведения температурной съемки.";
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

        public DisplayRibEndNodeMeasuredAirTMode()
        {
            OnActivation += (o, e) =>
                SceneDisplayModeBase.Scene.EnableDisplayMode(
                   DisplayRibEndNodeModeId);
        }
    }
}

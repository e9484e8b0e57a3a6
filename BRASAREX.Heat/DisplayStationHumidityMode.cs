/*
 * Declares an indicator mode that shows air humidity measured at measuring stations. Unlike the
 * other modes here, it derives from FanInputDataCategoryDisplayMode instead of the thermal physics
 * input data base. It supplies its own id, exclusive token, English or Russian texts and the rib
 * item indicators sub category. Activation also enables the scene display mode identified by
 * StationModeId, through IoC.Scene rather than SceneDisplayModeBase.Scene.
 */
using BRASAREX.WelmeRen.Common;
using System;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    class DisplayStationHumidityMode : FanInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("aec41b1b-3344-4713-a0bd-bb1f89201567");
        public static readonly Guid ModeExclusiveTokenId = new Guid("3b8ed09e-ee08-475a-a38f-4afb6be42641");

        /// <summary>
        /// Id of the station scene display mode that this mode switches on. It plays the same part
        /// that DisplayRibEndNodeModeId plays for the end node modes.
        /// </summary>
        public static readonly Guid StationModeId = new Guid("1388c305-323e-42cb-b0a7-8f5bead06b80");
        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Air humidity at stations";
                }
                else
                {
                    return "Влажность на замерных станциях";
                }
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Displays air humidity measured at stations.";
                }
                else
                {
                    return "Отображение фактической влажности воздуха в выработках по данным на замерных станциях.";
                }
            }
        }
        public override string SubCategoryName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId);
            }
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

        public DisplayStationHumidityMode()
        {
            // Enables the station scene mode whenever this mode is activated. No handler is added
            // for deactivation.
            OnActivation += (o, e) =>
                IoC.Scene.EnableDisplayMode(
                    StationModeId);
        }
    }
}

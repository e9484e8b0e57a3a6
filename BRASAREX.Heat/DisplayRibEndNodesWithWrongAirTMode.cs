/*
 * Declares a highlight mode for end nodes whose air temperature does not agree with the airflows
 * entering the node. Unlike the end node indicator modes, IsForIndicator is false and the sub
 * category text comes from RibEndNodesId rather than RibEndNodeIndicatorsId. Activation still
 * enables the shared end node scene display mode identified by DisplayRibEndNodeModeId.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using BRASAREX;

namespace BRASAREX.Heat
{
    class DisplayRibEndNodesWithWrongAirTMode : ThermalPhysicsInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("d823a525-bf18-4d27-b67c-e45640a98223");
        public static readonly Guid ModeExclusiveTokenId = new Guid("753dbdc0-6cc5-4433-9ee2-98ae293814f3");
        /// <summary>
        /// Has the same value as in the humidity, measured temperature and wall temperature end
        /// node modes.
        /// </summary>
        public static readonly Guid DisplayRibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Wrong air temperatures" : "Неверная температура воздуха"; }
        }
        public override string Description
        {
            get
            {
                return IoC.LanguageIsEnglish ? 
                    "Highlights those end nodes that have the air temperature that is not equal to the one that can be calculated from the temperature of input airflow." : 
                    "Подсветка конечных вершин выработок, у которых температура воздуха не согласуется с температурой входящих в узел воздушных потоков.";
            }
        }
        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibEndNodesId); }
        }

        #endregion

        #region IModeService признаки

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }
        public override bool IsForIndicator
        {
            // Returns false, so this mode reports itself as a highlight mode and not an indicator.
            // The end node indicator modes return true.
            get { return false; }
        }

        #endregion

        public DisplayRibEndNodesWithWrongAirTMode()
        {
            OnActivation += (o, e) =>
                SceneDisplayModeBase.Scene.EnableDisplayMode(
                   DisplayRibEndNodeModeId);
        }
    }
}

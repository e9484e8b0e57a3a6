/*
 * Declares a highlight mode for airways whose measured air temperature change cannot be reached
 * given the virgin rock temperature nearby. It is a thermal physics input data mode with its own
 * id and exclusive token. It gives English or Russian texts by IoC.LanguageIsEnglish and uses the
 * rib sub category RibsId. IsForIndicator is false, and no event handlers or panels are attached.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Выработки, у которых приращение температуры воздуха противоречит температуре нетронутой породы
    /// </summary>
    #region class DisplayRibsWithWrongAirTDeltaMode

    class DisplayRibsWithWrongAirTDeltaMode : ThermalPhysicsInputDataCategoryDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("fed70311-3b64-4cbb-af20-3b117fb61243");
        /// <summary>
        /// No other mode in these classes uses this token value.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("59e6658d-40a8-441a-a129-fe3a99810ad6");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Wrong temperature deltas" : "Неверное приращение T воздуха"; }
        }
        public override string Description
        {
            get {
                return IoC.LanguageIsEnglish  ?
                    "Highlights those airways that have the air temperature delta that cannot be achieved given the corresponding virgin rock temperature nearby." : 
                    "Подсветка выработок, у которых приращение температуры воздуха противоречит температуре нетронутой породы.";
            }
        }
        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibsId); }
        } 

        #endregion

        #region IModeService признаки

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }
        /// <summary>
        /// Returns false, marking a highlight mode. The rib indicator modes in the same category
        /// return true.
        /// </summary>
        public override bool IsForIndicator
        {
            get { return false; }
        }

        #endregion
    }
   
    #endregion
}

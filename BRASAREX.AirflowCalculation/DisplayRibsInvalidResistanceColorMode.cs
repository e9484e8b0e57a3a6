/*
 * Colour display mode for ribs whose resistance is out of range, placed in the fan input data
 * category under the ribs subcategory. The class supplies only identity and texts. The thresholds
 * appear only in its description text: red for a roughness coefficient above 10 kg/m3 and blue for
 * one below 0.001 kg/m3.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Display mode for ribs with incorrect resistance
    /// where red is for too large value and blue for too small one.
    /// </summary>
    internal class DisplayRibsInvalidResistanceColorMode : FanInputDataCategoryDisplayMode
    {
        #region Nested types, Constants and Fields

        public static readonly Guid ModeId = new Guid("A99DF106-0F93-4c61-BD40-77312C96F2D0");
        /// <summary>
        /// Same value as ModeExclusiveTokenId in DisplayRibGuaranteedQColorMode; both colouring
        /// modes return this token.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("117E56EE-D26F-4436-9CF5-45D852A12B87");

        #endregion

        #region Properties

        public override Guid Id { get { return ModeId; } }
        public override string DisplayName
        {
            get
            {
                return
                    !IoC.LanguageIsEnglish
                    ? "Выработки с некорректным сопротивлением"
                    : "Ribs with incorrect resistance";
            }
        }
        public override string Description
        {
            get
            {
                // Each language variant joins two literals, and the numeric limits must be kept in
                // step between the Russian and English texts.
                return
                    !IoC.LanguageIsEnglish
                    ? "Отображение выработок с некорректным сопротивлением, где красный цвет указывает, что коэффициент шероховатости " +
                    "превышает 10 кг/м3, а синий - коэффициент шероховатости ниже минимального 0.001 кг/м3."
                    : "Displaying workings with incorrect resistance, where red indicates that the roughness coefficient exceeds 10 kg/m3,"+
                    " and blue - the roughness coefficient is below the minimum 0.001 kg/m3.";
            }
        }

        /// <summary>
        /// Gets display mode subcategory name.
        /// </summary>
        public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibsId); } }
        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
        /// <summary>
        /// False, as for the other colouring mode in these files.
        /// </summary>
        public override bool IsForIndicator { get { return false; } }

        #endregion
    }
}

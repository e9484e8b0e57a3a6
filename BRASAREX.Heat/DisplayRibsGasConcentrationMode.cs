/*
 * Declares a mode that paints airways in colours by gas concentration and implements
 * ISceneGradientDisplayMode. Besides the id, exclusive token, English or Russian texts and rib sub
 * category, it reports gradient bounds, a colour schema and a unit string. These values are read
 * from RibHeatGradientOptions.Default and IoC unit helpers on every property get, not stored in
 * the mode. Activation adds GasConcentrationPanel.Default to the shell panel container, and
 * deactivation removes it by Id.
 */
using System;
using BRASAREX;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using System.ComponentModel;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Режим отображения "Распределение концентраций газов" - параметры "..." (GasConcentration...)
    /// </summary>
    class DisplayRibsGasConcentrationMode : ThermalPhysicsInputDataCategoryDisplayMode, ISceneGradientDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("437ab0b4-b27c-42bc-ad25-c9a445494108");
        /// <summary>
        /// Holds the same value as DisplayRibsFrostbiteRisksMode.ModeExclusiveTokenId.
        /// </summary>
        public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

        public override Guid Id { get { return ModeId; } }

        #endregion

        #region Переведеные строки: Title, Description, Sub Category

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)                
                    return "Distribution of gas concentrations";                
                else                
                    return "Распределение концентраций газов";
            }
        }

        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Displaying the concentrations of gas in the airways by painting them in the appropriate colors.";
                }
                else
                {
                    return "Отображение концентраций газов в выработках путем их закраски в соответствующие цвета.";
                }
            }
        }
        public override string SubCategoryName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.RibsId);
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
            get
            {
                return false;
            }
        }

        #endregion

        // 30.10.2017 не ставим устанавливаемые пользователем параметры отображения в режимы (а-ля FIlterExportService)
        // т.к. мы получим зашумленное лишними параметрами пространство имен (А также, возможно, апдейты на эти параметры не будут обрабатываться при уже включенном режиме)

        #region ISceneGradientDisplayMode
        public double? GradiantMaxValue
        {
            // Converts the stored maximum gas concentration into the display unit of
            // GasConcentrationQuantity, with rounding, each time the property is read. Later edits
            // to RibHeatGradientOptions.Default therefore show up on the next read.
            get { return IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, RibHeatGradientOptions.Default.MaxGasConcentration, roundValue: true); }
        }
        public double? GradiantMinValue
        {
            // Same conversion as the maximum, applied to MinGasConcentration, so both bounds are
            // in the same display unit.
            get { return IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, RibHeatGradientOptions.Default.MinGasConcentration, roundValue: true); }
        }
        public int GradientColorSchema
        {
            // Passes through the integer schema held in the options, unlike
            // DisplayRibsFrostbiteRisksMode, which fixes it to Custom.
            get { return RibHeatGradientOptions.Default.GasConcentrationColorSchema; }
        }
        public string UnitOfMeasure
        {
            // Unit text for GasConcentrationQuantity, matching the unit the two bounds are
            // converted into.
            get { return IoC.UnitStr(GasConcentrationQuantity.IdValue); }
        }
        #endregion        
        /// <summary>
        /// Priority is 1, the same as in DisplayRibsFrostbiteRisksMode.
        /// </summary>
        public double Priority { get { return 1; } }

        public DisplayRibsGasConcentrationMode()
        {
            // The panel is added on activation and removed by its Id on deactivation. It is not
            // made current here.
            OnActivation += (o, e) => IoC.Shell.PanelContainer.AddPanel(GasConcentrationPanel.Default);
            OnDeactivation += (o, e) => IoC.Shell.PanelContainer.RemovePanel(GasConcentrationPanel.Default.Id);
        }  
    }
}

/*
 * Declares a mode that paints airways in colours for frostbite risk. It implements
 * ISceneCustomGradientDisplayMode, so besides the usual id, token, texts and sub category it
 * reports gradient data. The colour schema is Custom and the colour bands come from
 * HeatPhysicsHelper.FrostbiteRisks through ColorIndications. Activation adds
 * FrostbiteRisksPanel.Default to the shell panel container, and deactivation removes it by Id.
 */
using System;
using System.Collections.Generic;
using BRASAREX;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using System.ComponentModel;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Режим отображения "Риски обморожения" - параметр "Frostbite index" (ИПУОО)
    /// </summary>
    class DisplayRibsFrostbiteRisksMode : ThermalPhysicsInputDataCategoryDisplayMode, ISceneCustomGradientDisplayMode
    {
        #region ID

        public static readonly Guid ModeId = new Guid("686e24f5-57f3-45ed-aa62-307dfbb937c3");
        /// <summary>
        /// Holds the same value as DisplayRibsGasConcentrationMode.ModeExclusiveTokenId, so both
        /// colour-fill rib modes report one exclusive token.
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
                {
                    return "Frostbite risks";
                }
                else
                {
                    return "Риски обморожения";
                }
            }
        }
        public override string Description
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Paints airways in such colors that denote the corresponding index of frostbite.";
                }
                else
                {
                    return "Отображение интегрального показателя условий охлаждения (обморожения) (ИПУОО) в выработках в виде цветной заливки.";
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
        /// <summary>
        /// Returns false: this mode fills airways with colour instead of showing an indicator
        /// value.
        /// </summary>
        public override bool IsForIndicator
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region ISceneGradientDisplayMode

        /// <summary>
        /// Both bounds return 0. The colours for this mode are instead given as a list of bands in
        /// ColorIndications under the Custom schema.
        /// </summary>
        public double? GradiantMaxValue
        {
            get { return 0; }
        }
        public double? GradiantMinValue
        {
            get { return 0; }
        }
        public int GradientColorSchema
        {
            // Casts the Custom member of GradientColorSchema to int, because the interface exposes
            // the schema as an integer.
            get { return (int)WelmeRen.Common.GradientColorSchema.Custom; }
        }
        public string UnitOfMeasure
        {
            get { return null; }
        }

        #endregion

        #region ISceneCustomGradientDisplayMode

        /// <summary>
        /// Returns the band list held by HeatPhysicsHelper.FrostbiteRisks each time it is read.
        /// </summary>
        public IEnumerable<ColorIndication> ColorIndications { get { return HeatPhysicsHelper.FrostbiteRisks; } }

        #endregion

        /// <summary>
        /// Priority is 1, the same as in DisplayRibsGasConcentrationMode.
        /// </summary>
        public double Priority { get { return 1; } }

        public DisplayRibsFrostbiteRisksMode()
        {
            // The panel is only added here and is not made current, unlike the panels of the air
            // gradient modes.
            OnActivation += (o, e) => IoC.Shell.PanelContainer.AddPanel(FrostbiteRisksPanel.Default);
            OnDeactivation += (o, e) => IoC.Shell.PanelContainer.RemovePanel(FrostbiteRisksPanel.Default.Id);
        }        
    }
}

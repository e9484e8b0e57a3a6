/*
 * Colours ribs by gas concentration by supplying a gradient template with the gas display mode id,
 * a colour schema and bounds taken from the shared gradient options, and each end node's
 * concentration as the value to colour.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Heat
{
    class RibGasConcentrationTemplate : WelmeRen.Common.RibGradientTemplate
    {
        protected override Guid DisplayModeId
        {
            get { return DisplayRibsGasConcentrationMode.ModeId; }
        }

        /// <summary>
        /// These bounds and the schema are read from the shared options on every access, so edits
        /// to those options apply without creating a new template.
        /// </summary>
        protected override double MaxValue
        {
            get { return RibHeatGradientOptions.Default.MaxGasConcentration; }
        }

        protected override double MinValue
        {
            get { return RibHeatGradientOptions.Default.MinGasConcentration; }
        }

        protected override int ColorSchema
        {
            get { return RibHeatGradientOptions.Default.GasConcentrationColorSchema; }
        }

        /// <summary>
        /// The colour comes from end-node concentrations, scaled between the configured minimum and
        /// maximum.
        /// </summary>
        protected override double DisplayedValue(IRibEndNode ribEndNode)
        {
            return RibEndNodeHeatProperties.GasConcentration(ribEndNode);
        }
    }
}

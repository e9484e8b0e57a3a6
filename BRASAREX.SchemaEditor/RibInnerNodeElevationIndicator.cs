/*
 * Indicator that shows an inner rib node's elevation under the short name "Z" in the ventilation
 * input data group. QuantityId reports that the value is an elevation.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{

    class RibInnerNodeElevationIndicator : RibInnerNodeQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("4AE00375-EB1D-4E46-B172-86B5E0676A0D");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override Guid QuantityId
        {
            get { return ElevationQuantity.IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Elevation Z" : "Высотная отметка Z";}
        }

        public override string GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.VentilationInputDataId); }
        }

        /// <summary>
        /// Group 1 with order 1 inside it, whereas the end node elevation indicator sits in group
        /// 0.
        /// </summary>
        public override double GroupIndex
        {
            get { return 1; }
        }

        public override double OrderIndex
        {
            get { return 1; }
        }

        public override string ShortDisplayName
        {
            get { return "Z"; }
        }

        public override bool IsDisplayed(IRibInnerNode ribInnerNode)
        {
            if (ribInnerNode == null) throw new ArgumentNullException("ribInnerNode");

            // The mode checked is the end node elevation mode, so switching it on also shows
            // elevations on inner nodes. Otherwise only nodes carrying this indicator's Id show
            // it.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodeElevationMode.ModeId))
                return true;
            return ribInnerNode.HasIndicator(IdValue);
        }

        public override object Value(IRibInnerNode ribInnerNode)
        {
            if (ribInnerNode == null) throw new ArgumentNullException("ribInnerNode");

            // Returns the inner node's Elevation unconverted, boxed as object.
            return ribInnerNode.Elevation;
        }
    }

}

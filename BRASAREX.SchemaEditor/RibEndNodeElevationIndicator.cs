/*
 * Indicator that shows an end node's elevation under the short name "Z" in the common group.
 * QuantityId tells the quantity base class that the value is an elevation.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{

    class RibEndNodeElevationIndicator : RibEndNodeQuantityIndicator
    {
        public readonly Guid IdValue = new Guid("981F3E3D-3B8B-430C-A328-85BD26471EF0");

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
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        /// <summary>
        /// Ordering value 3 sits beside -1 for the number indicator and 1 for the X,Y indicator,
        /// which share group 0.
        /// </summary>
        public override double GroupIndex
        {
            get { return 0; }
        }

        public override double OrderIndex
        {
            get { return 3; }
        }

        public override string ShortDisplayName
        {
            get { return "Z"; }
        }

        public override bool IsDisplayed(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");

            // When the scene-wide elevation display mode is on, every end node shows it; otherwise
            // only nodes carrying this indicator's Id do.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodeElevationMode.ModeId))
                return true;
            return ribEndNode.HasIndicator(IdValue);
        }

        public override object Value(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");

            // Returns the node's Elevation unconverted, boxed as object.
            return ribEndNode.Elevation;
        }
    }

}

/*
 * Marks the point where an air duct connects to the water supply, drawn as a red filled triangle.
 * A static constructor builds the geometry that all instances share. When rib properties are
 * checked, OnRender shifts the triangle along y by the rib item's water pipe offset. Creation and
 * visibility both follow DisplayPipesMode.ModeId, and segment alignment is an enabled property.
 */
using System;
using System.Windows;
using System.Windows.Media;    
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.FireProtection
{
    internal class TransitionLocation : RibItemTemplateBase
    {
        private static readonly StreamGeometry Geometry;

        public override int Code { get { return 73; } }


        public override bool GOST
        {
            get
            {
                return true;
            }
        }

        static TransitionLocation()
        {
            Geometry = new StreamGeometry();
            using (StreamGeometryContext gc = Geometry.Open())
            {
                // The figure is a closed, filled triangle with corners (-5,-7.5), (5,0) and
                // (-5,7.5), pointing toward +x. Its segments are not stroked and OnRender passes
                // no pen, so only the red fill shows.
                gc.BeginFigure(new Point(-5, -7.5), true, true);
                
                gc.LineTo(new Point(5, 0), false, false);
                gc.LineTo(new Point(-5, 7.5), false, false);
            }
        }

        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Место подключения воздухопровода на подачу воды";
                return "Pipe to air duct connector";
            }
        }

        public override string CategoryName
        {
            get
            {
                return IoC.Language.Text(FireProtectionText.FireProtectionId);
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/duct_connector_16.png", UriKind.RelativeOrAbsolute);
            }
        }

        public override Guid? CreationModeId
        {
            get
            {
                return DisplayPipesMode.ModeId;
            }
        }

        public override bool IsVisible
        {
            get
            {
                // The symbol is hidden whenever the water pipes display mode is off, whatever the
                // base class reports.
                return IoC.Scene.HasDisplayModeEnabled(DisplayPipesMode.ModeId) && base.IsVisible;
            }
        }

        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled template reports every property as off. Otherwise
            // IsAlignedAlongSegmentProperty is on and any other name goes to the base class.
            if (IsDisabled)
                return false;

            if (propertyName == IsAlignedAlongSegmentProperty)
            {
                return true;
            }

            return base.HasPropertyEnabled(propertyName);
        }

        public override void OnRender(DrawingContext ctx)
        {
            // The offset stays 0 unless CheckRibProperties is set and both RibItem and its Rib
            // exist. An item without a rib is drawn unshifted at the origin and RibProperties is
            // never asked.
            var offsetting = 0d;
            if (CheckRibProperties && RibItem != null && RibItem.Rib != null)
                offsetting = RibProperties.WaterPipeObjectOffset(RibItem);

            var translate = new TranslateTransform(0d, offsetting);
            translate.Freeze();
            ctx.PushTransform(translate);
            ctx.DrawGeometry(Brushes.Red, null, Geometry);
            // Pop removes the shift so that it does not apply to later drawing in the same
            // context.
            ctx.Pop();
        }

        public override IRibItemTemplate Copy()
        {
            return new TransitionLocation();
        }
    }
}

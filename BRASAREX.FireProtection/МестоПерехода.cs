/*
 * Template for the point where an air duct is connected to the water supply. It is visible only
 * while the pipes-and-ducts display mode is enabled and is created in that mode. OnRender draws a
 * small red triangle pointing along +x, shifted vertically by the water-pipe offset from
 * RibProperties. The drawing happens inside a pushed transform that is popped afterwards.
 * Alignment along a segment is enabled.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.FireProtection
{
    /// <summary>
    /// Место подключения воздухопровода на подачу воды. ЭЛ13э, пункт 2,73.
    /// </summary>
    class МестоПерехода : RibItemTemplateBase
    {
        #region CreateIcon

        static readonly StreamGeometry Geometry;

        public override int Code => 73;

        static МестоПерехода()
        {
            Geometry = new StreamGeometry();
            using (var context = Geometry.Open())
            {
                // Filled, closed triangle 10 wide and 15 tall with its tip at (5,0). Its segments
                // are not stroked and OnRender passes no pen, so it appears as fill only.
                context.BeginFigure(new Point(-5, -7.5), true, true);
                context.LineTo(new Point(5, 0), false, false);
                context.LineTo(new Point(-5, +7.5), false, false);
            }
        }

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Pipe to air duct connector" : "Место подключения воздухопровода на подачу воды";

        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/duct_connector_16.png", UriKind.RelativeOrAbsolute);

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsAlignedAlongSegmentProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override Guid? CreationModeId => DisplayPipesAndDuctsMode.ModeId;

        public override bool IsVisible
        {
            get
            {
                if (!IoC.Scene.HasDisplayModeEnabled(DisplayPipesAndDuctsMode.ModeId))
                    return false;
                return base.IsVisible;
            }
        }

        public override double Scale => 1.512;

        public override void OnRender(DrawingContext ctx)
        {
            // If rib properties are not checked, or RibItem or Rib is missing, the offset stays 0
            // and the triangle is drawn centred on the anchor.
            double heightTranslation = 0;
            if (CheckRibProperties && RibItem != null && RibItem.Rib != null)
            {
                heightTranslation = RibProperties.WaterPipeObjectOffset(RibItem);
            }

            var translate = new TranslateTransform(0, heightTranslation);
            translate.Freeze();
            ctx.PushTransform(translate);
            ctx.DrawGeometry(Brushes.Red, null, Geometry);
            ctx.Pop();
        }
        #endregion

        public override IRibItemTemplate Copy()
        {
            return new МестоПерехода();
        }
    }
}

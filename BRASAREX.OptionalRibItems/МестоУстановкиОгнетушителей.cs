/*
 * Defines a symbol template for an item placed on a segment: it draws a red circle mark, reports
 * fixed identity values such as code 3 and its category, and adds the general-purpose flag to the
 * properties the base allows. Every member returns a constant, so instances carry no state of
 * their own.
 */
using System;
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.OptionalRibItems
{
    class МестоУстановкиОгнетушителей : RibItemTemplateBase
    {
        public override double OrderIndex
        {
            get
            {
                return 2018;
            }
        }

        public override double Scale
        {
            get
            {
                // Same scale as the other small radius-10 symbols in this plug-in; the pithead
                // symbols use twice this.
                return 1.512;
            }
        }

        /// <summary>
        /// Red circle of radius 10 with an unfilled inner ellipse of radii 3 and 4, both centred on
        /// the origin.
        /// </summary>
        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red, 1));
            ctx.DrawEllipse(Brushes.White, pen, new Point(), 10, 10);
            // Drawn second with no fill, so it sits on top of the outer circle's white fill and
            // only its red outline shows.
            ctx.DrawEllipse(null, pen, new Point(), 3, 4);

        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            // Only the general-purpose flag is added.
            if (propertyName == IsGeneralPurposeProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }

        public override IRibItemTemplate Copy()
        {
            // A new instance is enough because the class has no per-instance state to copy.
            return new МестоУстановкиОгнетушителей();
        }

        public override int Code
        {
            get
            {
                return 3;
            }
        }

        public override string OriginalDisplayName
        {
            get
            {
                return "Место установки огнетушителей";
            }
        }

        public override string CategoryName
        {
            get { return Language.Text(CommonUITextModule.CommonId); }
        }

        public override Guid? CreationModeId
        {
            get { return GeneralObjectDisplayModeId; }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a3.png", UriKind.RelativeOrAbsolute);
            }
        }

    }
}

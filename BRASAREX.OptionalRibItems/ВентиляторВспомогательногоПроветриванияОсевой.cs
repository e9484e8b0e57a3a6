/*
 * Describes a fan item type drawn as a white circle of radius 10 with a black disc of radius 7 at
 * its centre. It is listed in the fans category, is created in the fan display mode and has a
 * fixed packaged icon. On top of the base set, it enables the fan property and the property for
 * aligning the item along a segment.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
    class ВентиляторВспомогательногоПроветриванияОсевой : RibItemTemplateBase
    {
        public override double OrderIndex
        {
            get
            {
                return 4;
            }
        }

        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }

        public override int Code
        {
            get
            {
                return 17;
            }
        }

        public override string OriginalDisplayName
        {
            get
            {
                return "Вентилятор стационарный осевой";
            }
        }

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1));
            ctx.DrawEllipse(Brushes.White, pen, new Point(), 10, 10);
            // The inner disc has a null pen, so it has no outline. It is drawn second so that it
            // covers the centre of the white circle.
            ctx.DrawEllipse(Brushes.Black, null, new Point(), 7, 7);
        }

        public override Rect Perimeter()
        {
            // The 20 by 20 box centred on the origin matches the outer circle's radius of 10.
            return new Rect(-10, -10, 20, 20);
        }

        public override IRibItemTemplate Copy()
        {
            return new ВентиляторВспомогательногоПроветриванияОсевой();
        }

        public override string CategoryName
        {
            get { return Language.Text(CommonUITextModule.FansId); }
        }

        public override Guid? CreationModeId
        {
            get { return FanDisplayModeId; }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a17.png", UriKind.RelativeOrAbsolute);
            }
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            // Either of these two names enables the property; every other name is decided by the
            // base class.
            if (propertyName == IsFanProperty)
                return true;
            if (propertyName == IsAlignedAlongSegmentProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }
    }
}

/*
 * Draws a red-outlined white circle of radius 10 with a red plus sign inside it. The English
 * display name is "Aid post". It shares the scale, general-purpose property, category and creation
 * mode of the other circle symbols here.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems {
    class Медпункт : RibItemTemplateBase {
        public override double OrderIndex { get { return 2014; } }

        public override double Scale { get { return 1.512 /* == 3.024/2 */; } }

        public override void OnRender(DrawingContext ctx) {
            var contourPen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Red, 1), 1);
            ctx.DrawEllipse(Brushes.White, contourPen, new Point(), 10d, 10d);

            // The arms reach ±8, which leaves a 2-unit gap inside the radius-10 circle.
            ctx.DrawLine(contourPen, new Point(0, -8), new Point(0, +8));
            ctx.DrawLine(contourPen, new Point(-8, 0), new Point(+8, 0));
        }

        public override bool HasPropertyEnabled(string propertyName) {
            if (propertyName == IsGeneralPurposeProperty) return true;
            return base.HasPropertyEnabled(propertyName);
        }

        /// <summary>
        /// Copy returns a new instance and keeps no state, because the drawing depends only on
        /// constants.
        /// </summary>
        public override IRibItemTemplate Copy() { return new Медпункт(); }

        public override int Code { get { return 28; } }

        public override string OriginalDisplayName {
            get { return IoC.LanguageIsEnglish ? "Aid post" : "Медицинский пункт"; }
        }

        public override string CategoryName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }

        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }

        public override ImageSource IconSource {
            get {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a28.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}

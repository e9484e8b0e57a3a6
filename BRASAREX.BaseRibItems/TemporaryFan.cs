/*
 * Auxiliary fan template drawn from a single frozen drawing group. The static constructor builds
 * that group once from four brush-and-path pairs. The template reports itself as a fan that aligns
 * along its segment, answers a fixed air component type id through Value, and makes its icon from
 * its own rendering.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    internal class TemporaryFan : RibItemTemplateBase
    {
        private static DrawingGroup _drawingGroup = new DrawingGroup();
        public static Guid AirComponentTypeId = new Guid("5b6ce776-7c8c-4636-8afe-b8dbe0ecc281");
        static TemporaryFan()
        {
            // Each entry pairs a fill brush with path markup for one part of the symbol.
            var pictures = new List<(SolidColorBrush brush, string data)>
            {
                (Brushes.White, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12Z"),
                (Brushes.Black, "M11.4001 24V0H12.6001V24H11.4001Z"),
                (Brushes.Black, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12ZM1.20067 12C1.20067 17.9643 6.0357 22.7993 12 22.7993C17.9643 22.7993 22.7993 17.9643 22.7993 12C22.7993 6.0357 17.9643 1.20067 12 1.20067C6.0357 1.20067 1.20067 6.0357 1.20067 12Z"),
                (Brushes.Black, "M24 12.6001H0V11.4001H24V12.6001Z")
            };
            var drawingGroup = CreateDrawingGroup(pictures, -12 , -12 , 0.87,0.87);
            _drawingGroup.Children.Add(drawingGroup);
            // The group is frozen only after its child is added, because a frozen WPF group can no
            // longer be modified.
            _drawingGroup.Freeze();
        }
        public override double OrderIndex => 2;

        public override double Scale => 1.512;

        public override void OnRender(DrawingContext ctx)
        {
            // A null context is rejected up front instead of reaching DrawDrawing.
            if (ctx == null) throw new ArgumentNullException("ctx");
            ctx.DrawDrawing(_drawingGroup);
        }

        public override IRibItemTemplate Copy() => new TemporaryFan();

        public override int Code => 16;

        public override bool GOST => true;

        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Вентилятор местного проветривания, временный";
                return "Auxiliary fan";
            }
        }

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.FansId);

        public override Guid? CreationModeId => FanDisplayModeId;

        public override Rect Perimeter()
        {
            // A 15 by 15 box from (-7.5,-5.5) to (7.5,9.5), so it is not centred vertically on the
            // origin.
            return new Rect(-7.5, -5.5, 15, 15);
        }

        public override ImageSource IconSource => CreateIconFromRendering();

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (IsDisabled) return false;
            if (propertyName == IsFanProperty) return true;
            if (propertyName == IsAlignedAlongSegmentProperty) return true;
            return base.HasPropertyEnabled(propertyName);
        }


        public override object Value(string propertyName)
        {
            // Only the air component type property is answered here; every other name is passed to
            // the base.
            if (propertyName == AirComponentTypeProperty)
            {
                return AirComponentTypeId;
            }
            return base.Value(propertyName);
        }
    }
}

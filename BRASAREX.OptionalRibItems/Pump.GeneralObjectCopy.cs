/*
 * Defines the pump template: a white circle of radius 10 with an inner circle of radius 2 and
 * three curved vanes between them. The geometry is built once in the static constructor, frozen,
 * and shared by every instance. The rest supplies the property flags, code, names, category and
 * icon.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptionalRibItems
{
    class Pump : RibItemTemplateBase
    { 
        public const double Radius = 10; 
        public const double CentralPointRadius = 2; 

        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }

        /// <summary>
        /// Static and frozen, so every Pump draws the same read-only geometry.
        /// </summary>
        private static readonly StreamGeometry Geometry;

        private static readonly Pen Pen;

        static Pump()
        {
            Geometry = new StreamGeometry();
            Pen = new Pen
            {
                Brush = new SolidColorBrush(Colors.Black),
                Thickness = 1,
            };

            using (var ctx = Geometry.Open())
            {
                // Outer circle as two half-circle arcs, from (0, 10) to (0, −10) and back; the
                // figure is filled and closed, so the white brush fills it.
                ctx.BeginFigure(new Point(0, Radius), true, true);
                ctx.ArcTo(new Point(0, -Radius), new Size(Radius, Radius), 0, true, SweepDirection.Clockwise, true, true);
                ctx.ArcTo(new Point(0, Radius), new Size(Radius, Radius), 0, true, SweepDirection.Clockwise, true, true);
                
                
                // Inner circle, built the same way but not filled, so only its outline is drawn.
                ctx.BeginFigure(new Point(0, CentralPointRadius), false, true);
                ctx.ArcTo(new Point(0, -CentralPointRadius), new Size(CentralPointRadius, CentralPointRadius), 0, true, SweepDirection.Clockwise, true, true);
                ctx.ArcTo(new Point(0, CentralPointRadius), new Size(CentralPointRadius, CentralPointRadius), 0, true, SweepDirection.Clockwise, true, true);

                const int Count = 3;
                // Each vane's arc radius is (10 − 2) / 2 = 4.
                var sectorLength = (Radius - CentralPointRadius)/2;
                for (var i = 0; i < Count; i++)
                {
                    // Angles step by 2π/3 from 3π/2. For i = 0, sin is −1 and cos is 0, so the
                    // vane runs from (−2, 0) to (−10, 0); the other two are turned by 120°. Vanes
                    // are open and unfilled, so they show as strokes only.
                    ctx.BeginFigure(new Point(Math.Sin(i*Math.PI*2/Count + Math.PI * 3 / 2)*CentralPointRadius, Math.Cos(i*Math.PI*2/Count + Math.PI * 3 / 2) * CentralPointRadius), false, false);
                    // The chord is 8 long and the radius 4, so each vane is exactly a half circle.
                    ctx.ArcTo(new Point(Math.Sin(i * Math.PI * 2 / Count + Math.PI * 3 / 2) * Radius, Math.Cos(i * Math.PI * 2 / Count + Math.PI * 3 / 2) * Radius), new Size(sectorLength, sectorLength), 0, true, SweepDirection.Clockwise, true, true);
                }
            }
            // Freezing makes both shared static objects read-only, so renders can use them without
            // copies.
            Geometry.Freeze();

            Pen.Freeze();
        }

        public override void OnRender(DrawingContext ctx)
        {
            ctx.DrawGeometry(Brushes.White, Pen, Geometry);
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsPumpProperty)
                return true;

            if (propertyName == IsGeneralPurposeProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }

        /// <summary>
        /// A fresh Pump carries no instance state, since geometry and pen are static.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new Pump();
        }

        public override int Code
        {
            get
            {
                return 69;
            }
        }

        public override string OriginalDisplayName
        {
            get
            {
                if (Language.LanguageIsEnglish)
                {
                    return "Pump";
                }
                else
                {
                    return "Насос";
                }
            }
        }

        public override Guid? CreationModeId
        {
            get { return GeneralObjectDisplayModeId; }
        }

        public override string CategoryName
        {
            get { return Language.Text(CommonUITextModule.WaterPipesId); }
        }

        public override double OrderIndex
        {
            get
            {
                return 10001;
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/pump_16.png", UriKind.RelativeOrAbsolute);
            }
        }
    }
}

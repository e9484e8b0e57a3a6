/*
 * Stationary main fan template. It renders a white triangle over a circle of radius 10 with a
 * small circle at the centre, and reports itself as a fan through HasPropertyEnabled. It offers an
 * A, F shortcut for the command that adds it. The missing-thrust-source checkup rule adds an
 * instance of this template as its fix.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    public class StationaryFan : RibItemTemplateBase
    {
        /// <summary>
        /// Built once in the static constructor and frozen, so every instance shares one read-only
        /// geometry.
        /// </summary>
        private static readonly StreamGeometry ArrowGeometry;

        static StationaryFan()
        {
            ArrowGeometry = new StreamGeometry();
            using (var ctx = ArrowGeometry.Open())
            {
                // Filled, closed triangle through (0,-10), (14,-10) and (8.8,4.4). Its point at x
                // 14 sets the right edge of Perimeter.
                ctx.BeginFigure(new Point(0, -10), true, true);
                ctx.LineTo(new Point(14, -10), true, false);
                ctx.LineTo(new Point(8.8, 4.4), true, false);
            }

            ArrowGeometry.Freeze();
        }

        public override double OrderIndex => 1;

        public override double Scale => 3.024;

        public override void OnRender(DrawingContext ctx)
        {
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black), 0.5);
            ctx.DrawGeometry(Brushes.White, pen, ArrowGeometry);
            ctx.DrawEllipse(Brushes.White, pen, new Point(0, 0), 10, 10);
            ctx.DrawEllipse(Brushes.White, pen, new Point(0, 0), 2.5, 2.5);
        }

        public override Rect Perimeter()
        {
            // Spans from the circle's left edge at -10 to the triangle's point at 14, giving a
            // width of 24. The height of 20 runs from -10 to 10; the triangle's lowest point at
            // 4.4 stays inside it.
            return new Rect(-10, -10, 24, 20);
        }

        public override IRibItemTemplate Copy() => new StationaryFan();

        public override int Code => 18;    

        public override bool GOST => true;

        public override string OriginalDisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Вентилятор стационарный";
                return "Main fan";
            }
        }

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.FansId);

        public override Guid? CreationModeId => FanDisplayModeId;

        public override ImageSource IconSource =>
            UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a18.png");

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (IsDisabled) return false;
            if (propertyName == IsFanProperty) return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // The command id is derived from Code, so this shortcut targets the add command for
            // code 18.
            yield return new KeyboardShortcut
            {
                ShellCommandId = AddRibItemShellCommand.CommandId(Code),
                FirstKey = Key.A,
                SecondKey = Key.F
            };
        }

    }
}

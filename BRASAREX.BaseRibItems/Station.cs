/*
 * Draws a measuring-station rib item as two parallel lines, 30.24 units long, lying just inside
 * the rib's inner edges. Each item has its own colour, stored as an ARGB integer string in the
 * custom field metering_station_color, with red as the default. StationColor and SetStationColor
 * read and write that field for any item, and the private Color property reads it for this
 * template's own item. Visibility follows a scene display mode.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.BaseRibItems
{
    /// <summary>
    /// Замерная станция.
    /// </summary>
    internal class Station : RibItemTemplateBase
    {
        public override double OrderIndex => 101;

        public const int CodeValue = 20;
        public override int Code => CodeValue;

        public override bool GOST => true;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Measuring station" : "Станция замера количества воздуха";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.AirflowId);

        public const string ColorPropertyName = "metering_station_color";
        public const double HalfStationSize = 15.12;
        public const double DefaultPenThickness = 3.8;

        /// <summary>
        /// This is the same GUID as DisplayStationMode.ModeId; both IsVisible and CreationModeId
        /// rely on it.
        /// </summary>
        public static readonly Guid DisplayStationModeValue = Guid.Parse("1388c305-323e-42cb-b0a7-8f5bead06b80");
        public override Guid? CreationModeId => DisplayStationModeValue;

        public override ImageSource IconSource => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a20.png", UriKind.RelativeOrAbsolute);

        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled template reports no property at all; otherwise alignment along the
            // segment and the station flag are always on, and anything else defers to the base.
            if (IsDisabled) return false;
            if (propertyName == RibItemTemplateBase.IsAlignedAlongSegmentProperty) return true;
            if (propertyName == RibItemTemplateBase.IsStationProperty) return true;
            return base.HasPropertyEnabled(propertyName);
        }

        /// <summary>
        /// int.Parse throws a FormatException if the stored field text is not an integer.
        /// </summary>
        private Color Color => RibItem != null && RibItem.CustomFields.HasField(ColorPropertyName)
                    ? ColorExtensions.FromArgb(int.Parse(this.RibItem.CustomFields[ColorPropertyName]))
                    : Colors.Red;

        public override IRibItemTemplate Copy() => new Station();

        public override bool IsVisible => this.Scene.HasDisplayModeEnabled(DisplayStationModeValue);

        public override void OnRender(DrawingContext ctx)
        {
            double ribInnerThickness = base.RibInnerThickness();
            Pen linePen;
            // Thin ribs get a pen half the inner thickness; from 4.75 upward the pen is fixed at
            // 3.8. Each line is inset by half the pen so its outer edge reaches ±inner thickness.
            // Inner 4 gives pen 2 and lines at y = ±3, while inner 6 gives pen 3.8 and lines at y
            // = ±4.1.
            if (ribInnerThickness < 4.75) linePen = RenderCache.Pen(RenderCache.SolidColorBrush(Color), ribInnerThickness / 2);
            else linePen = RenderCache.Pen(RenderCache.SolidColorBrush(Color), DefaultPenThickness);
            ctx.DrawLine(linePen, new Point(-HalfStationSize, ribInnerThickness-linePen.Thickness/2), new Point(HalfStationSize, ribInnerThickness - linePen.Thickness / 2));
            ctx.DrawLine(linePen, new Point(-HalfStationSize, -ribInnerThickness + linePen.Thickness / 2), new Point(HalfStationSize, -ribInnerThickness + linePen.Thickness / 2));
        }


        /// <summary>
        /// The bounds span ±HalfStationSize across and ±rib thickness vertically, so thickness 5
        /// gives Rect(-15.12, -5, 30.24, 10). Without an item or a rib, the base bounds are used.
        /// </summary>
        public override Rect Perimeter()
        {
            if (RibItem == null || RibItem.Rib == null)
            {
                return base.Perimeter();
            }
            double thickness = RibItem.Rib.Thickness;
            return new Rect(x: -HalfStationSize, y: -thickness, width: 2 * HalfStationSize, height: 2 * thickness);
        }
        #region Public interface

        public static Color StationColor(IRibItem station)
        {
            if (station == null) throw new ArgumentNullException(nameof(station));
            return station.CustomFields.HasField(Station.ColorPropertyName)
                ? ColorExtensions.FromArgb(int.Parse(station.CustomFields[Station.ColorPropertyName]))
                : Colors.Red;
        }

        public static void SetStationColor(IRibItem station, Color stationColor)
        {
            if (station == null) throw new ArgumentNullException(nameof(station));
            // The value is written with the invariant culture so the digits do not depend on the
            // user's locale.
            station.CustomFields[Station.ColorPropertyName] = stationColor.ToArgb().ToString(CultureInfo.InvariantCulture);
        }

        #endregion
        /// <summary>
        /// The default shortcut A then M runs the add-rib-item command for this template's code,
        /// 20.
        /// </summary>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield return new KeyboardShortcut()
            {
                ShellCommandId = AddRibItemShellCommand.CommandId(Code),
                FirstKey = System.Windows.Input.Key.A,
                SecondKey = System.Windows.Input.Key.M
            };
        }
    }
}

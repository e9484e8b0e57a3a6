/*
 * Defines the fire-location template with code 217 and allows at most one such item among the
 * scene's visible items. Its picture is a white circle with a black outline and five path layers
 * on top. The static constructor builds it once into a frozen group that OnRender replays. CanAdd
 * enforces the single-item rule before it defers to the base checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan {
    internal class FireLocation : EmergencyModelSource {
        /// <summary>
        /// The display mode that every CanAdd call switches on.
        /// </summary>
        private static readonly Guid DisplayEmergencyModeId = new Guid("ae402996-a4e3-4e23-8f7f-d63a57a0cf1e");
        private static readonly DrawingGroup _drawingGroup;
        public override Double Scale => 3.024;

        static FireLocation() {

            _drawingGroup = new DrawingGroup();

            GeometryDrawing circle = new GeometryDrawing() {
                Brush = Brushes.White,
                Pen = IoC.RenderCache.Pen(Brushes.Black, 0.5),
                Geometry = new EllipseGeometry() {
                    Center = new Point(0, 0),
                    RadiusX = 10,
                    RadiusY = 10
                }
            };
            // Frozen and added first, so the five path layers added after it paint on top.
            circle.Freeze();

            _drawingGroup.Children.Add(circle);
            DrawingGroup ribItemTemplate = CreateDrawingGroup(new List<(SolidColorBrush, String)> {
                (CommonUtils.HexColorToSolidColorBrush("#586264"), @"M17.5 17.0981C18.0719 16.7679 18.5189 16.2582 18.7716 15.648C19.0244 15.0379 19.0687 14.3614 18.8978 13.7235C18.7269 13.0856 18.3502 12.522 17.8263 12.1199C17.3024 11.7179 16.6604 11.5 16 11.5C15.3396 11.5 14.6976 11.7179 14.1737 12.1199C13.6498 12.522 13.2731 13.0856 13.1022 13.7235C12.9313 14.3614 12.9756 15.0379 13.2284 15.648C13.4811 16.2582 13.9281 16.7679 14.5 17.0981L16 14.5L17.5 17.0981Z"),
                (Brushes.White, @"M16 16.5C17.1046 16.5 18 15.6046 18 14.5C18 13.3954 17.1046 12.5 16 12.5C14.8954 12.5 14 13.3954 14 14.5C14 15.6046 14.8954 16.5 16 16.5Z"),
                (CommonUtils.HexColorToSolidColorBrush("#586264"), @"M17.1647 13.8466C18.2192 13.5641 19.1351 12.9078 19.7416 12C20.3481 11.0923 20.604 9.99502 20.4615 8.91262C20.319 7.83023 19.7879 6.83655 18.967 6.11672C18.1462 5.39689 17.0917 5 16 5C14.9083 5 13.8538 5.39689 13.033 6.11672C12.2121 6.83655 11.681 7.83023 11.5385 8.91262C11.396 9.99502 11.6519 11.0923 12.2584 12C12.8649 12.9078 13.7808 13.5641 14.8353 13.8466L16 9.49999L17.1647 13.8466Z"),
                (Brushes.White, @"M16 13C17.933 13 19.5 11.433 19.5 9.5C19.5 7.567 17.933 6 16 6C14.067 6 12.5 7.567 12.5 9.5C12.5 11.433 14.067 13 16 13Z"),
                (CommonUtils.HexColorToSolidColorBrush("#D24628"), @"M14 22V18L8 24H22V18L18 22V18L14 22Z")
            }
            , -16, -15, 0.7, 0.7);
            _drawingGroup.Children.Add(ribItemTemplate);
            _drawingGroup.Freeze();
        }

        public override void OnRender(DrawingContext ctx) {
            if (ctx is null) { throw new ArgumentNullException(nameof(ctx)); }
            ctx.DrawDrawing(_drawingGroup);
        }

        public override IRibItemTemplate Copy() {
            return new FireLocation();
        }

        public override Int32 Code => 217;

        public override Boolean CanAdd(Boolean showReason = false) {
            // This runs before the count, so the mode stays enabled even when adding is refused.
            IoC.Scene.EnableDisplayMode(DisplayEmergencyModeId);
            // Counts only those items returned by VisibleRibItems whose template code is 217; an
            // item outside that sequence does not block another.
            Int32 eventCount = IoC.Scene.VisibleRibItems().Count(r => r.Template.Code == this.Code);
            // Any match refuses the add. With one fire location already present the count is 1,
            // and the method returns false without calling base.CanAdd.
            if (eventCount > 0) {
                // The message appears only when the caller asks for a reason; the result is false
                // either way.
                if (showReason) {
                    String reason = IoC.LanguageIsEnglish ? "You cannot add more than one object «" + this.OriginalDisplayName + "»." : "Нельзя добавить больше одного объекта «" + this.OriginalDisplayName + "».";
                    IoC.MessageBox.ShowMessage(reason);
                }
                return false;
            }
            // With no match the base class decides, so its own rules still apply.
            return base.CanAdd(showReason);
        }

        public override String OriginalDisplayName => IoC.LanguageIsEnglish ? "Fire location" : "Место пожара";

        public override Rect Perimeter() {
            return new Rect(-7.5, -5.5, 15, 15);
        }
    }
}

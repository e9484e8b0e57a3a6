/*
 * Defines a scheme item whose static icon is assembled once from filled path layers and shared by
 * every instance. The icon is a white 24×24 square with a black frame and fifteen red dots.
 * OnRender replays that drawing; the interface icon comes from CreateIconFromRendering. Visibility
 * depends on the coal fire-protection display mode, and while enabled the item adds segment
 * alignment to the base-allowed properties. No IsDisabledByDefault override appears here, so the
 * inherited default applies.
 */
namespace BRASAREX.FireProtection
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;

    internal class SandBox : RibItemTemplateBase
    {
        // Иконка пункта хранения противопожарных материалов и оборудования
        // из СИ рисункок SI_15_0_5
        private static DrawingGroup _drawingGroup;

        /// <summary>
        /// The static constructor runs once per type, so every instance shares one frozen drawing.
        /// </summary>
        static SandBox()
        {
            // CreateDrawingGroup используется для рисования статичной иконки
            // В случае, когда в иконке большое количество Drawing - рекомендуется заменить на Path
            _drawingGroup = new DrawingGroup();
            // Layers are listed back to front as (fill, path) pairs. All paths lie within 0..24 on
            // both axes, so the -12, -12 arguments equal half that extent; 0.87 and 0.87 are
            // passed alongside them.
            var group = CreateDrawingGroup(new List<(SolidColorBrush color, string geometry)>()
            {
                (Brushes.White,
                 "M0 0H24V24H0V0Z"),
                (Brushes.Black,
                 "M22.8 1.2H1.2V22.8H22.8V1.2ZM0 0V24H24V0H0Z"),
                (Brushes.Red,
                 "M4.19993 3.00029C4.19993 3.66303 3.66267 4.20029 2.99993 4.20029C2.33718 4.20029 1.79993 3.66303 1.79993 3.00029C1.79993 2.33755 2.33718 1.80029 2.99993 1.80029C3.66267 1.80029 4.19993 2.33755 4.19993 3.00029Z"),
                (Brushes.Red,
                 "M4.19993 10.2C4.19993 10.8627 3.66267 11.4 2.99993 11.4C2.33718 11.4 1.79993 10.8627 1.79993 10.2C1.79993 9.53726 2.33718 9 2.99993 9C3.66267 9 4.19993 9.53726 4.19993 10.2Z"),
                (Brushes.Red,
                 "M4.19993 17.3997C4.19993 18.0624 3.66267 18.5997 2.99993 18.5997C2.33718 18.5997 1.79993 18.0624 1.79993 17.3997C1.79993 16.737 2.33718 16.1997 2.99993 16.1997C3.66267 16.1997 4.19993 16.737 4.19993 17.3997Z"),
                (Brushes.Red,
                 "M8.4 6.60015C8.4 7.26289 7.86274 7.80015 7.2 7.80015C6.53726 7.80015 6 7.26289 6 6.60015C6 5.9374 6.53726 5.40015 7.2 5.40015C7.86274 5.40015 8.4 5.9374 8.4 6.60015Z"),
                (Brushes.Red,
                 "M8.4 13.7999C8.4 14.4626 7.86274 14.9999 7.2 14.9999C6.53726 14.9999 6 14.4626 6 13.7999C6 13.1371 6.53726 12.5999 7.2 12.5999C7.86274 12.5999 8.4 13.1371 8.4 13.7999Z"),
                (Brushes.Red,
                 "M8.4 21.0003C8.4 21.663 7.86274 22.2003 7.2 22.2003C6.53726 22.2003 6 21.663 6 21.0003C6 20.3376 6.53726 19.8003 7.2 19.8003C7.86274 19.8003 8.4 20.3376 8.4 21.0003Z"),
                (Brushes.Red,
                 "M17.4 6.60015C17.4 7.26289 16.8627 7.80015 16.2 7.80015C15.5373 7.80015 15 7.26289 15 6.60015C15 5.9374 15.5373 5.40015 16.2 5.40015C16.8627 5.40015 17.4 5.9374 17.4 6.60015Z"),
                (Brushes.Red,
                 "M17.4 13.7999C17.4 14.4626 16.8627 14.9999 16.2 14.9999C15.5373 14.9999 15 14.4626 15 13.7999C15 13.1371 15.5373 12.5999 16.2 12.5999C16.8627 12.5999 17.4 13.1371 17.4 13.7999Z"),
                (Brushes.Red,
                 "M18 21.0003C18 21.663 17.4628 22.2003 16.8 22.2003C16.1373 22.2003 15.6 21.663 15.6 21.0003C15.6 20.3376 16.1373 19.8003 16.8 19.8003C17.4628 19.8003 18 20.3376 18 21.0003Z"),
                (Brushes.Red,
                 "M13.1999 3.00029C13.1999 3.66303 12.6627 4.20029 11.9999 4.20029C11.3372 4.20029 10.7999 3.66303 10.7999 3.00029C10.7999 2.33755 11.3372 1.80029 11.9999 1.80029C12.6627 1.80029 13.1999 2.33755 13.1999 3.00029Z"),
                (Brushes.Red,
                 "M13.1999 10.2C13.1999 10.8627 12.6627 11.4 11.9999 11.4C11.3372 11.4 10.7999 10.8627 10.7999 10.2C10.7999 9.53726 11.3372 9 11.9999 9C12.6627 9 13.1999 9.53726 13.1999 10.2Z"),
                (Brushes.Red,
                 "M13.1999 17.3997C13.1999 18.0624 12.6627 18.5997 11.9999 18.5997C11.3372 18.5997 10.7999 18.0624 10.7999 17.3997C10.7999 16.737 11.3372 16.1997 11.9999 16.1997C12.6627 16.1997 13.1999 16.737 13.1999 17.3997Z"),
                (Brushes.Red,
                 "M22.1999 3.00029C22.1999 3.66303 21.6627 4.20029 20.9999 4.20029C20.3372 4.20029 19.7999 3.66303 19.7999 3.00029C19.7999 2.33755 20.3372 1.80029 20.9999 1.80029C21.6627 1.80029 22.1999 2.33755 22.1999 3.00029Z"),
                (Brushes.Red,
                 "M22.1999 10.2C22.1999 10.8627 21.6627 11.4 20.9999 11.4C20.3372 11.4 19.7999 10.8627 19.7999 10.2C19.7999 9.53726 20.3372 9 20.9999 9C21.6627 9 22.1999 9.53726 22.1999 10.2Z"),
                (Brushes.Red,
                 "M22.1999 17.3997C22.1999 18.0624 21.6627 18.5997 20.9999 18.5997C20.3372 18.5997 19.7999 18.0624 19.7999 17.3997C19.7999 16.737 20.3372 16.1997 20.9999 16.1997C21.6627 16.1997 22.1999 16.737 22.1999 17.3997Z")
            }, -12, -12, 0.87, 0.87);
            // The outer group holds the assembled group and is frozen so the shared static drawing
            // cannot be changed after construction.
            _drawingGroup.Children.Add(group);
            _drawingGroup.Freeze();
        }

        // Масштабирование объекта: объект не уменьшается и не увеличивается при изменении масштаба первого плана
        public override double Scale => 1.512;

        // Копирование для библиотеки (LibraryManager)
        public override IRibItemTemplate Copy() => new SandBox();

        // Порядковый номер объекта из СИ, StrataFlag
        public override int Code => 155;

        public override bool GOST => true;

        // Стандартное название объекта, используется, если в локализации объекта нет
        public override string OriginalDisplayName =>
            IoC.LanguageIsEnglish ?
            "Fire sandbox" :
            "Пункт хранения противопожарных материалов и оборудования";

        // Название категории, к которой относится объект
        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        // Режим рисования, извлекаемого элемента для библиотек 
        public override Guid? CreationModeId => DisplayCoalFireProtectionMode.ModeId;

        // Иконка для отображения в интерфейсе 
        public override ImageSource IconSource => CreateIconFromRendering();


        /// <summary>
        /// The display-mode check is evaluated first; base.IsVisible is consulted only when the
        /// coal fire-protection mode is on.
        /// </summary>
        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;

        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled item reports every property as unavailable, whatever the base class would
            // allow.
            if (IsDisabled) { return false; }

            return propertyName == IsAlignedAlongSegmentProperty ||
                   base.HasPropertyEnabled(propertyName);
        }


        // Отрисовка иконки
        public override void OnRender(DrawingContext ctx)
        {
            // A null context is rejected; otherwise only the shared drawing is drawn. Perimeter
            // spans -11..11 by -12..10 in the same local coordinates.
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));
            ctx.DrawDrawing(_drawingGroup);
        }

        // Размеры объекта на схеме, само изображение в иконке может выходить за границы
        public override Rect Perimeter() => new Rect(-11, -12, 22, 22);
    }
}

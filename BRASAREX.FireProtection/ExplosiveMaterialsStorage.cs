/*
 * Defines a scheme item whose icon is built once in the static constructor and then shared,
 * frozen, by every instance. The icon has three layers: a white 120×40 box, a red outline and a
 * red filled path. The group is moved and scaled so that it centres on the item's origin. OnRender
 * only replays that drawing. Visibility also depends on the coal fire-protection display mode. The
 * item starts disabled, and while enabled it adds the segment-alignment property to the properties
 * the base class allows.
 */
namespace BRASAREX.FireProtection
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Windows;
    using System.Windows.Media;

    internal class ExplosiveMaterialsStorage : RibItemTemplateBase
    {
        // Иконка хранения СИ
        private static readonly DrawingGroup _drawingGroup;

        /// <summary>
        /// A static constructor runs once per type before first use, so all instances draw the same
        /// DrawingGroup and no per-instance drawing work is done.
        /// </summary>
        static ExplosiveMaterialsStorage()
        {
            _drawingGroup = new DrawingGroup();
            // Children are painted in the order they are added, so each later layer covers the
            // earlier ones: white background first, then outline, then filling.
            DrawingGroup group = new DrawingGroup();

            // Белый прямоугольник
            GeometryDrawing whiteRectangle = new GeometryDrawing
            {
                Brush = Brushes.White,
                Geometry = Geometry.Parse("M120 0H0V40H120V0Z")
            };
            // A frozen Freezable is read-only and can be used from any thread, which matters
            // because this static drawing is shared by every instance.
            whiteRectangle.Freeze();
            group.Children.Add(whiteRectangle);

            // Обводка прямоугольника
            GeometryDrawing bordersRectangle = new GeometryDrawing
            {
                Pen = new Pen(
                    brush: RenderCache.SolidColorBrush(color: Color.FromRgb(251, 0, 0), opacity: 1),
                    thickness: 2),
                Geometry = Geometry.Parse("M119 1H1V39H119V1Z")
            };
            // The 2-pixel stroke is centred on a path inset by 1 on every side, so it covers
            // exactly 0..120 by 0..40 and stays inside the white rectangle.
            bordersRectangle.Freeze();
            group.Children.Add(bordersRectangle);

            // Наполнение
            GeometryDrawing filling = new GeometryDrawing
            {
                Brush = RenderCache.SolidColorBrush(color: Color.FromRgb(251, 0, 0), opacity: 1),
                Geometry = Geometry.Parse("M18.1172 10.8203H20.4141L26.0156 21.3438L30.9141 10.8203H33.1758L26.7305 24.1797C25.9258 25.8516 25.2656 26.9453 24.75 27.4609C24.2344 27.9766 23.4961 28.2344 22.5352 28.2344C21.9492 28.2344 21.2305 28.0977 20.3789 27.8242V25.8789C20.9883 26.2305 21.6328 26.4062 22.3125 26.4062C22.8672 26.4062 23.3438 26.2305 23.7422 25.8789C24.1484 25.5195 24.5938 24.707 25.0781 23.4414L18.1172 10.8203ZM35.1328 10.8203H48.6445V28H46.3594V12.8477H37.4062V28H35.1328V10.8203ZM50.6133 28L57.2578 19.0469L51.3984 10.8203H54.1055L57.2227 15.2266C57.8711 16.1406 58.332 16.8438 58.6055 17.3359C58.9883 16.7109 59.4414 16.0586 59.9648 15.3789L63.4219 10.8203H65.8945L59.8594 18.918L66.3633 28H63.5508L59.2266 21.8711C58.9844 21.5195 58.7344 21.1367 58.4766 20.7227C58.0938 21.3477 57.8203 21.7773 57.6562 22.0117L53.3438 28H50.6133ZM68.2734 28V10.8203H74.7188C76.0312 10.8203 77.082 10.9961 77.8711 11.3477C78.668 11.6914 79.2891 12.2266 79.7344 12.9531C80.1875 13.6719 80.4141 14.4258 80.4141 15.2148C80.4141 15.9492 80.2148 16.6406 79.8164 17.2891C79.418 17.9375 78.8164 18.4609 78.0117 18.8594C79.0508 19.1641 79.8477 19.6836 80.4023 20.418C80.9648 21.1523 81.2461 22.0195 81.2461 23.0195C81.2461 23.8242 81.0742 24.5742 80.7305 25.2695C80.3945 25.957 79.9766 26.4883 79.4766 26.8633C78.9766 27.2383 78.3477 27.5234 77.5898 27.7188C76.8398 27.9062 75.918 28 74.8242 28H68.2734ZM70.5469 18.0391H74.2617C75.2695 18.0391 75.9922 17.9727 76.4297 17.8398C77.0078 17.668 77.4414 17.3828 77.7305 16.9844C78.0273 16.5859 78.1758 16.0859 78.1758 15.4844C78.1758 14.9141 78.0391 14.4141 77.7656 13.9844C77.4922 13.5469 77.1016 13.25 76.5938 13.0938C76.0859 12.9297 75.2148 12.8477 73.9805 12.8477H70.5469V18.0391ZM70.5469 25.9727H74.8242C75.5586 25.9727 76.0742 25.9453 76.3711 25.8906C76.8945 25.7969 77.332 25.6406 77.6836 25.4219C78.0352 25.2031 78.3242 24.8867 78.5508 24.4727C78.7773 24.0508 78.8906 23.5664 78.8906 23.0195C78.8906 22.3789 78.7266 21.8242 78.3984 21.3555C78.0703 20.8789 77.6133 20.5469 77.0273 20.3594C76.4492 20.1641 75.6133 20.0664 74.5195 20.0664H70.5469V25.9727ZM84.3047 28V10.8203H87.7266L91.793 22.9844C92.168 24.1172 92.4414 24.9648 92.6133 25.5273C92.8086 24.9023 93.1133 23.9844 93.5273 22.7734L97.6406 10.8203H100.699V28H98.5078V13.6211L93.5156 28H91.4648L86.4961 13.375V28H84.3047Z")
            };
            filling.Freeze();
            group.Children.Add(filling);

            // Matrix.Translate and then Matrix.Scale append their steps, so points are shifted
            // first and scaled second. The box centre (60, 20) lands on the origin, and the 120×40
            // box becomes 62.4×20.8, spanning -31.2..31.2 by -10.4..10.4.
            var transform = new Matrix();
            transform.Translate(-60, -20);
            transform.Scale(0.52, 0.52);

            group.Transform = new MatrixTransform(transform);
            group.Freeze();

            // The outer group carries no transform, so OnRender draws the icon in the item's local
            // coordinates. Perimeter's rectangle spans -30..32 by -52..10, so its width roughly
            // matches the 62.4 of the drawing.
            _drawingGroup.Children.Add(group);
            _drawingGroup.Freeze();
        }

        // Масштабирование объекта: объект не уменьшается и не увеличивается при изменении масштаба первого плана
        public override double Scale => 1.512;

        // Копирование для библиотеки (LibraryManager)
        public override IRibItemTemplate Copy() => new ExplosiveMaterialsStorage();

        // Порядковый номер объекта из СИ, StrataFlag
        public override int Code => 214;

        public override bool GOST => false;

        // Стандартное название объекта, используется, если в локализации объекта нет
        public override string OriginalDisplayName =>
            IoC.LanguageIsEnglish ?
            "Local storage facility for explosive materials" :
            "Участковый пункт хранения взрывчатых материалов";

        // Название категории, к которой относится объект
        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        // Режим рисования, извлекаемого элемента для библиотек 
        public override Guid? CreationModeId => DisplayCoalFireProtectionMode.ModeId;

        // Иконка для отображения в интерфейсе 
        public override ImageSource IconSource => UIHelpers.CreateImageSource(
                "pack://application:,,,/BRASAREX;component/Images/uphvm.png", UriKind.RelativeOrAbsolute);


        /// <summary>
        /// The display-mode check comes first; base.IsVisible is consulted only when the coal
        /// fire-protection mode is on.
        /// </summary>
        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;

        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled item reports every property as unavailable, including those the base
            // class would allow.
            if (IsDisabled) { return false; }

            return propertyName == IsAlignedAlongSegmentProperty ||
                   base.HasPropertyEnabled(propertyName);
        }


        // Отрисовка иконки
        public override void OnRender(DrawingContext ctx)
        {
            // A null context is rejected before any drawing; otherwise the shared group is drawn
            // unchanged, since the item has no per-instance icon state.
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));
            ctx.DrawDrawing(_drawingGroup);
        }

        // Объект по-умолчанию отключен
        public override bool IsDisabledByDefault => true;

        // Размеры объекта на схеме, само изображение в иконке может выходить за границы
        public override Rect Perimeter() => new Rect(-30, -52, 62, 62);
    }
}

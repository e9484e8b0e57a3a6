/*
 * Subclass of ДверьВентиляционнаяРешетчатая that supplies only a fill brush, sort index, code,
 * copy, display name and icon. Because it overrides nothing else, its drawing and behaviour come
 * from the base class.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AdvancedRibItems
{
    internal class ДверьВентиляционнаяРешетчатаяМеталлическая
        : ДверьВентиляционнаяРешетчатая
    {
        /// <summary>
        /// Returns the cached static brush, so every access yields the same object.
        /// </summary>
        protected override System.Windows.Media.Brush MaterialBrush
        {
            get
            {
                return MaterialBrushValue;
            }
        }

        /// <summary>
        /// Static, so the brush is created once per type and shared by every instance. Its colour
        /// matches ПеремычкаСПроемомМеталлическая.
        /// </summary>
        private static readonly SolidColorBrush MaterialBrushValue
            = RibItemTemplateBase.RenderCache.SolidColorBrush(
                Color.FromRgb(219, 168, 234),
                1);

        public override double OrderIndex
        {
            get
            {
                return 1304;
            }
        }

        public override int Code
        {
            get
            {
                return 110;
            }
        }

        public override IRibItemTemplate Copy()
        {
            return new ДверьВентиляционнаяРешетчатаяМеталлическая();
        }

        public override string OriginalDisplayName
        {
            get
            {
                return "Дверь вентиляционная решетчатая (металлическая)";
            }
        }


        public override ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource(
                    "pack://application:,,,/BRASAREX;"
                        + "component/Images/grating_metal.png",
                    UriKind.RelativeOrAbsolute);
            }
        }
    }
}

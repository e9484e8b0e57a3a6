using System;
using System.Globalization;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Предоставляет методы доступа и управления свойствами слоя.
    /// </summary>
    internal static class LayerProperties
    {
        #region Получение свойств

        /// <summary>
        /// Возвращает минимальную высоту вершин схемы.
        /// </summary>
        /// <param name="layer">Слой.</param>
        /// <returns>Минимальная высота вершин схемы.</returns>
        /// <exception cref="ArgumentNullException">
        /// Заданный слой не указан (<c>null</c>).
        /// </exception>
        public static double MinElevation(this ILayer layer)
        {
            if (layer == null)
            {
                throw new ArgumentNullException("layer");
            }

            // Stored as text in the layer's custom fields under a fixed key, written in invariant
            // culture by SetMinElevation.
            var raw = layer.CustomFields["Cad.MinElevation"];
            if (!String.IsNullOrEmpty(raw))
            {
                // Invariant culture keeps "1.5" readable on machines whose culture uses a comma
                // separator; malformed text throws FormatException.
                return Double.Parse(raw, CultureInfo.InvariantCulture);
            }

            // A missing or empty field reads as elevation 0.
            return 0;
        }

        #endregion

        #region Задание свойств

        /// <summary>
        /// Задает высоту вершин схемы.
        /// </summary>
        /// <param name="layer">Слой.</param>
        /// <param name="minElevation">Минимальная высота вершин схемы.</param>
        /// <exception cref="ArgumentNullException">
        /// Заданный слой не указан (<c>null</c>).
        /// </exception>
        public static void SetMinElevation(this ILayer layer, double minElevation)
        {
            if (layer == null)
            {
                throw new ArgumentNullException("layer");
            }

            // Invariant culture so that MinElevation can parse the value back on any machine
            // culture.
            layer.CustomFields["Cad.MinElevation"] = minElevation.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}

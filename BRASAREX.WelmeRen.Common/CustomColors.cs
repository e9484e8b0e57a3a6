/*
 * Builds the list of named WPF colors, sorted by hue and exposed read-only.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Reflection;

namespace BRASAREX.WelmeRen.Common
{
    class CustomColors
    {
        private readonly List<Color> _selectableColors = new List<Color>();
        public IEnumerable<Color> SelectableColors => this._selectableColors.AsReadOnly();

        /// <summary>
        /// Custom colors
        /// </summary>
        public CustomColors()
        {
            // Reflects over each public property of Colors, converts its name back to a Color and
            // orders the results by System.Drawing hue. Grays have hue 0 and sort with the reds at
            // the start, and OrderBy keeps reflection order among ties.
            var colors = typeof(Colors).GetProperties()
                .Select(p => (Color)ColorConverter.ConvertFromString(p.Name))
                .OrderBy(c => System.Drawing.Color.FromArgb(c.R, c.G, c.B).GetHue());

            this._selectableColors.AddRange(colors);
        }
    }
}

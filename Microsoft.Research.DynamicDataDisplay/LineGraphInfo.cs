/*
 * Wraps a required, non-null line graph with editable X and Y column names and a point count.
 */
using System;
using System.Linq;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay
{
    public class LineGraphInfo
    {
        public LineGraphInfo(LineGraph line)
        {
            if (line == null)
                throw new ArgumentNullException("line");

            Line = line;
        }

        public LineGraph Line { get; private set; }

        /// <summary>
        /// Recounts the line's points on every read; nothing is cached.
        /// </summary>
        public int PointCount => Line.GetPoints().Count();

        public string XColumnName { get; set; }

        public string YColumnName { get; set; }
    }
}

/*
 * Converts a rib's end-to-end elevation difference over its real length into a tilt angle in
 * degrees via arcsine.
 */
using ClosedXML.Excel;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;
using System;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay
{
    public class ExportUtilities
    {
        /// <summary>
        /// 计算巷道角度
        /// </summary>
        public static double CalculateTiltAngle(IRib rib)
        {
            if (rib == null)
            {
                return 0;
            }
            double fromEl = rib.FirstSegment.FromNode.Elevation;
            double toEl = rib.LastSegment.ToNode.Elevation;
            double length = rib.RealLength();
            // Null ribs and lengths under 1e-5 return 0, which avoids dividing by a near-zero
            // length.
            if (Math.Abs(length) < 1e-5)
            {
                return 0;
            }
            double ratio = Math.Abs(fromEl - toEl) / length;
            // A ratio of 0.5 gives 30 degrees.
            return Math.Asin(ratio) * 180 / Math.PI;
        }
    }
}

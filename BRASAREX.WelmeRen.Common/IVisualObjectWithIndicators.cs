/*
 * Visual objects that carry indicators alongside custom fields. The IndicatorLocations enum names
 * Top and Bottom, and IndicatorLocationModes names Auto and Relative. An implementing object
 * exposes its displayed indicators, its current, automatic and reference-mark indicator locations,
 * and selection flags for the indicators and their mark. It also offers geometry helpers for the
 * reference line and for coercing the mark while moving.
 */
using System.Collections.Generic;
using System.Windows;


namespace BRASAREX.WelmeRen.Common
{
    public enum IndicatorLocations
    {
        Top,
        Bottom,
    }

    public enum IndicatorLocationModes
    {
        Auto,
        Relative,
    }

    public interface IVisualObjectWithIndicators : IObjectWithCustomFields, IVisualObject
    {
        IEnumerable<IObjectIndicator> DisplayedIndicators();

        Point IndicatorsRelativeZero();
        Point CoerceRefMarMarkLocationWhenMoving(Point refMarkLocation);
        IndicatorLocationModes IndicatorsLocationMode { get; }
        bool HasIndicators();
        Point IndicatorsLocation();
        /// <summary>
        /// Nullable, so an object may report no reference mark location.
        /// </summary>
        Point? IndicatorsRefMarkLocation();
        Point IndicatorsAutoLocation();
        bool IndicatorsAreSelected { get; set; }
        bool IndicatorsRefMarkIsSelected { get; set; }
        Point IndicatorsRefMarkAutoLocation();
        Point RefLineAttachmentPoint(Point refMark, Point baseLineCenter, double textWidth);
        void RefreshIndicatorsLocation();
    }
}

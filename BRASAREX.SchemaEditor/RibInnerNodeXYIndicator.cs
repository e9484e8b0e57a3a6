/*
 * Indicator that shows an inner rib node's physical X,Y coordinates in the common group. It uses
 * the same geolocation conversion and semicolon formatting as the end node X,Y indicator, but has
 * its own Id.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{

    class RibInnerNodeXYIndicator : IRibInnerNodeIndicator
    {
        public readonly Guid IdValue = new Guid("9CCDDDDC-095A-482A-99ED-34A0833646FC");

        public Guid Id
        {
            get { return IdValue; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Physical coordinates X,Y" : "Физические координаты X,Y"; }
        }

        public string GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public double GroupIndex
        {
            get { return 0; }
        }

        public double OrderIndex
        {
            get { return 1; }
        }

        public string UnitOfMeasure
        {
            // Both coordinates use the unit of the elevation quantity.
            get { return IoC.UnitStr(ElevationQuantity.IdValue); }
        }

        public string ShortDisplayName
        {
            get { return "X,Y"; }
        }

        public bool IsDisplayed(IRibInnerNode ribInnerNode)
        {
            if (ribInnerNode == null) throw new ArgumentNullException("ribInnerNode");

            // Driven by the end node X,Y display mode, so that one mode shows coordinates on both
            // end and inner nodes. Otherwise only nodes carrying this indicator's Id show them.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodeXYMode.ModeId))
                return true;
            return ribInnerNode.HasIndicator(IdValue);
        }

        public bool IsSearchVisible
        {
            get { return false; }
        }

        public object Value(IRibInnerNode ribInnerNode)
        {
            if (ribInnerNode == null) throw new ArgumentNullException("ribInnerNode");

            var geolocation = IoC.Geolocation;
            // Falls back to (0,0) when no geolocation is available; otherwise converts Location
            // together with Elevation.
            return geolocation == null ? new System.Windows.Point() : geolocation.NorthEast(ribInnerNode.Location, ribInnerNode.Elevation);
        }

        public string ValueStr(IObjectWithCustomFields ribInnerNode)
        {
            if (ribInnerNode == null) throw new ArgumentNullException("ribInnerNode");

            // A non-IRibInnerNode argument throws InvalidCastException at this cast. The result is
            // the two unit-formatted coordinates joined by a semicolon.
            var p = (System.Windows.Point) Value((IRibInnerNode) ribInnerNode);
            return String.Format("{0};{1}", IoC.UnitDisplayValueStr(ElevationQuantity.IdValue, p.X),
                IoC.UnitDisplayValueStr(ElevationQuantity.IdValue, p.Y));
        }

    }

}

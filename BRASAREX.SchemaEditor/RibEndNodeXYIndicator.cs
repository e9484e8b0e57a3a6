/*
 * Indicator that shows an end node's physical X,Y coordinates. Value converts the node's scene
 * location and elevation through the geolocation service, and ValueStr formats the resulting point
 * in the units of the elevation quantity. It is shown on all end nodes when the X,Y display mode
 * is on, and otherwise only where the node carries this indicator's Id.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{

    class RibEndNodeXYIndicator : IRibEndNodeIndicator
    {
        public readonly Guid IdValue = new Guid("A106D0D7-10B2-4099-8195-BB46FD558A8C");

        public Guid Id
        {
            get { return IdValue; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Physical coordinates X,Y" : "Физические координаты X,Y";}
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
            // X and Y are both reported in the unit chosen for the elevation quantity.
            get { return IoC.UnitStr(ElevationQuantity.IdValue); }
        }

        public string ShortDisplayName
        {
            get { return "X,Y"; }
        }

        public bool IsDisplayed(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");

            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodeXYMode.ModeId))
                return true;
            return ribEndNode.HasIndicator(IdValue);
        }

        public bool IsSearchVisible
        {
            get { return false; }
        }

        public object Value(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");

            var geolocation = IoC.Geolocation;
            // Without a geolocation the point is (0,0); otherwise NorthEast receives both Location
            // and Elevation.
            return geolocation == null ? new System.Windows.Point() : geolocation.NorthEast(ribEndNode.Location, ribEndNode.Elevation);
        }

        public string ValueStr(IObjectWithCustomFields ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException("ribEndNode");

            // Goes through Value, so the same (0,0) fallback applies. A point with X 12 and Y 34
            // yields the unit text of 12, a semicolon, then the unit text of 34.
            var p = (System.Windows.Point) Value((IRibEndNode) ribEndNode);
            return String.Format("{0};{1}", IoC.UnitDisplayValueStr(ElevationQuantity.IdValue, p.X),
                IoC.UnitDisplayValueStr(ElevationQuantity.IdValue, p.Y));
        }

    }

}

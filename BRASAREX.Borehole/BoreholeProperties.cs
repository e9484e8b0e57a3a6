/*
 * Extension methods that keep borehole display settings as strings in a node's CustomFields under
 * "BoreHole."-prefixed keys, each getter supplying a default when its field is absent. Every
 * accessor throws ArgumentNullException for a null node. Getters and setters come in pairs sharing
 * one key, and setters write numbers and booleans in invariant culture so the matching getter
 * parses them back the same way on any machine.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.Borehole {
    internal static class BoreholeProperties {
        public static bool HasPillar( this INode node ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            // A missing field counts as "True", so boreholes show a pillar by default;
            // bool.ToString writes "True" or "False", and any other stored text reads as false.
            return ( node.CustomFields[ "BoreHole.HasPillar" ] ?? "True" ) == "True";
        }

        public static void HasPillar( this INode node, bool value ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            node.CustomFields[ "BoreHole.HasPillar" ] = value.ToString( CultureInfo.InvariantCulture );
        }



        public static double PillarRadius( this INode node ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            // The radius is stored in pixels. Null or empty falls back to 13 mm converted to
            // pixels; text that is not a number makes Double.Parse throw FormatException.
            string radius = node.CustomFields[ "BoreHole.PillarRadius" ];
            if( !string.IsNullOrEmpty( radius ) ) {
                return Double.Parse( radius, CultureInfo.InvariantCulture );
            }
            return Conversions.FromMmToPixel( 13.0 );
        }

        public static void SetPillarRadius( this INode node, double value ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            // Callers pass pixels; the properties section converts from millimetres before calling
            // this.
            node.CustomFields[ "BoreHole.PillarRadius" ] = value.ToString( CultureInfo.InvariantCulture );
        }

        public static Color Foreground( this INode node ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            // The colour is kept as one ARGB integer, as written by SetForeground; a missing field
            // parses as "0".
            int function = int.Parse( node.CustomFields[ "BoreHole.Foreground" ] ?? "0" );
            return ColorExtensions.FromArgb( function );
        }

        public static void SetForeground( this INode node, Color value ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            node.CustomFields[ "BoreHole.Foreground" ] = value.ToArgb().ToString( CultureInfo.InvariantCulture );
        }

        public static string Text( this INode node ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            // A missing field yields an empty string, never null.
            return node.CustomFields[ "BoreHole.Text" ] ?? string.Empty;
        }

        public static void SetText( this INode node, string value ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            node.CustomFields[ "BoreHole.Text" ] = value;
        }


        public static double FontSize( this INode node ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            // Checks HasField instead of relying on a null read; with no field the size is 8.0.
            return node.CustomFields.HasField( "BoreHole.FontSize" ) ? Double.Parse( node.CustomFields[ "BoreHole.FontSize" ], CultureInfo.InvariantCulture ) : 8.0;
        }

        public static void SetFontSize( this INode node, double value ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            // For example 8.5 is stored as "8.5" whatever the current culture's decimal separator.
            node.CustomFields[ "BoreHole.FontSize" ] = value.ToString( CultureInfo.InvariantCulture );
        }


        public static string FontFamily( this INode node ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            // Family used when none has been stored.
            return node.CustomFields[ "BoreHole.FontFamily" ] ?? "GOST type A";
        }

        public static void SetFontFamily( this INode node, string value ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            node.CustomFields[ "BoreHole.FontFamily" ] = value;
        }


        public static bool HasBoldFont( this INode node ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            // Unlike HasPillar, a missing field reads as false, so bold stays off until
            // SetHasBoldFont(true) stores "True".
            return node.CustomFields[ "BoreHole.HasBoldFont" ] == "True";
        }

        public static void SetHasBoldFont( this INode node, bool value ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            node.CustomFields[ "BoreHole.HasBoldFont" ] = value.ToString( CultureInfo.InvariantCulture );
        }


        public static bool HasItalicFont( this INode node ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            // Same rule as bold: only the exact text "True" turns italic on.
            return node.CustomFields[ "BoreHole.HasItalicFont" ] == "True";
        }

        public static void SetHasItalicFont( this INode node, bool value ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            node.CustomFields[ "BoreHole.HasItalicFont" ] = value.ToString( CultureInfo.InvariantCulture );
        }

        public static Color TextColor( this INode node ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            // Stored in the same ARGB integer form as Foreground; missing, the text is opaque black.
            int function = int.Parse( node.CustomFields[ "BoreHole.TextColor" ] ?? Colors.Black.ToArgb().ToString( CultureInfo.InvariantCulture ) );
            return ColorExtensions.FromArgb( function );
        }

        public static void SetTextColor( this INode node, Color value ) {
            if( node == null )
                throw new ArgumentNullException( "node" );
            node.CustomFields[ "BoreHole.TextColor" ] = value.ToArgb().ToString( CultureInfo.InvariantCulture );
        }
    }

}

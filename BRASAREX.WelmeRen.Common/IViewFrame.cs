/*
 * Named, Guid-identified view rectangle with settable top-left corner, width and height, plus
 * projection settings: an int projection type, ground rotation, OY and overhead angles, and OY and
 * OZ distortion.
 */
using System;
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    public interface IViewFrame
    {
        Guid Id { get; set; }
        string Name { get; set; }
        /// <summary>
        /// Frame is read-only here, unlike the settable TopLeftX, TopLeftY, Width and Height.
        /// </summary>
        Rect Frame { get; }
        double TopLeftX { get; set; }
        double TopLeftY { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        int ProjectionType { get; set; }
        double GroundRotationAngle { get; set; }
        double OYAngle { get; set; }
        double OYDistortion { get; set; }
        double OverheadAngle { get; set; }
        double OZDistortion { get; set; }
    }
}

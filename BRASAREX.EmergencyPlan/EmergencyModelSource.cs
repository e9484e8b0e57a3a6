/*
 * Base for emergency-plan markers: it sets a default Scale and a 30 by 30 perimeter around the
 * origin, and builds each icon from the subclass's own rendering. It also files every marker under
 * the emergencies category and ties both creation and visibility to one display-mode id.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal abstract class EmergencyModelSource : RibItemTemplateBase
    {
        public override double Scale => 1.512;

        public override Rect Perimeter()
        {
            return new Rect(-15, -15, 30, 30);
        }

        /// <summary>
        /// Expression body: every read renders a new icon.
        /// </summary>
        public override ImageSource IconSource => CreateIconFromRendering();

        public override Guid? CreationModeId => DisplayEmergencyModeId;
        
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergenciesId);

        /// <summary>
        /// &amp;&amp; short-circuits, so base.IsVisible is only read while the emergency display
        /// mode is on.
        /// </summary>
        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayEmergencyModeId) && base.IsVisible;

        private static readonly Guid DisplayEmergencyModeId = new Guid("ae402996-a4e3-4e23-8f7f-d63a57a0cf1e");
    }
}

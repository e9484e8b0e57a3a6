using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    /// <summary>
    /// Plain circle, code 188; КомандирОтделения adds a horizontal diameter to the same circle.
    /// </summary>
    internal class КомандирВзвода : RibItemTemplateBase
    {
        public override double Scale { get { return 1.512; } }

        public override IRibItemTemplate Copy() { return new КомандирВзвода(); }

        public override int Code { get { return 188; } }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Platoon commander" : "Командир взвода"; }
        }

        public override string CategoryName { get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); } }

        /// <summary>
        /// Used to force the RenderMode to be GeneralObjects
        /// </summary>
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }

        public override ImageSource IconSource { get { return CreateIconFromRendering(); } }

        /// <returns true if the property is enabled, false otherwise.</returns>
        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty) { return true; }

            return base.HasPropertyEnabled(propertyName);
        }

        /// <returns>The perimeter of the item, used for choosing which item to select when clicking.</returns>
        public override Rect Perimeter() { return new Rect(-15.0, -15.0, 30.0, 30.0); }

        /// <summary>
        /// The radius-10 circle leaves 5 units to each edge of the 30 by 30 perimeter.
        /// </summary>
        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new System.ArgumentNullException("ctx"); }

            // White fill hides map lines behind the symbol.
            ctx.DrawEllipse(Brushes.White, Pen, new Point(0, 0), 10, 10);
        }

        /// <summary>
        /// Black, 1 wide, shared by all instances.
        /// </summary>
        static Pen Pen = IoC.RenderCache.Pen(Brushes.Black, 1);
    }
}

/*
 * Marks where fire extinguishers are placed. A static constructor assembles one layered drawing
 * from three brush-and-path pairs, freezes it, and shares it across instances, and OnRender draws
 * it at the origin. The template keeps the base visibility, enables the general-purpose property,
 * is created in the general object display mode, and has only a Russian display name.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.FireProtection
{
    internal class FireExtinguishersLocation : RibItemTemplateBase
    {
        /// <summary>
        /// This field is built once in the static constructor and is not reassigned anywhere in
        /// this class.
        /// </summary>
        private static DrawingGroup _drawingGroup;

        static FireExtinguishersLocation()
        {
            _drawingGroup = new DrawingGroup();
            // The three layers go to the base helper CreateDrawingGroup together with -12, -12,
            // 0.87 and 0.87, and the group it returns becomes the only child here.
            _drawingGroup.Children.Add(CreateDrawingGroup(new List<(SolidColorBrush brush, string path)>
            {
                (Brushes.White, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12Z" ),
                (Brushes.Red, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12ZM1.20067 12C1.20067 17.9643 6.0357 22.7993 12 22.7993C17.9643 22.7993 22.7993 17.9643 22.7993 12C22.7993 6.0357 17.9643 1.20067 12 1.20067C6.0357 1.20067 1.20067 6.0357 1.20067 12Z" ),
                (Brushes.Black, "M6.2742 12.1433C6.2742 10.1472 6.81014 8.58584 7.88201 7.45928C8.95389 6.32725 10.3375 5.76123 12.0328 5.76123C13.143 5.76123 14.1437 6.02646 15.0351 6.55693C15.9265 7.0874 16.6047 7.82842 17.0695 8.77998C17.5398 9.72607 17.775 10.8007 17.775 12.0038C17.775 13.2233 17.5289 14.3144 17.0367 15.2769C16.5445 16.2394 15.8472 16.9694 14.9449 17.4671C14.0426 17.9593 13.0691 18.2054 12.0246 18.2054C10.8926 18.2054 9.88084 17.9319 8.98943 17.3851C8.09803 16.8382 7.42264 16.0917 6.96326 15.1456C6.50389 14.1995 6.2742 13.1987 6.2742 12.1433ZM7.91483 12.1679C7.91483 13.6171 8.30311 14.7601 9.07967 15.5968C9.8617 16.428 10.8406 16.8437 12.0164 16.8437C13.214 16.8437 14.1984 16.4226 14.9695 15.5804C15.7461 14.7382 16.1344 13.5433 16.1344 11.9956C16.1344 11.0167 15.9676 10.1636 15.634 9.43623C15.3058 8.70342 14.8219 8.1374 14.182 7.73818C13.5476 7.3335 12.834 7.13115 12.041 7.13115C10.9144 7.13115 9.94373 7.51943 9.12889 8.296C8.31951 9.06709 7.91483 10.3577 7.91483 12.1679Z")
            }, -12, -12, 0.87, 0.87));
            // Freeze comes after the child is added, because a frozen DrawingGroup can no longer
            // have its Children changed.
            _drawingGroup.Freeze();
        }

        public override double OrderIndex => 2018;

        public override double Scale => 1.512;

        public override void OnRender(DrawingContext ctx)
        {
            // A null context is rejected with ArgumentNullException before anything is drawn.
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            ctx.DrawDrawing(_drawingGroup);
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled template reports every property as off. Otherwise
            // IsGeneralPurposeProperty is enabled and any other name goes to the base class.
            if (IsDisabled)
                return false;

            if (propertyName == IsGeneralPurposeProperty)
            {
                return true;
            }

            return base.HasPropertyEnabled(propertyName);
        }

        public override IRibItemTemplate Copy()
        {
            return new FireExtinguishersLocation();
        }

        public override int Code => 3;


        public override bool GOST => true;

        /// <summary>
        /// The bounds run from x -7.5 to 7.5 and from y -5.5 to 9.5, a 15 by 15 box.
        /// </summary>
        public override Rect Perimeter()
        {
            return new Rect(-7.5, -5.5, 15, 15);
        }

        /// <summary>
        /// Returns the same Russian text regardless of IoC.LanguageIsEnglish.
        /// </summary>
        public override string OriginalDisplayName => "Место установки огнетушителей";

        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);

        public override Guid? CreationModeId
        {
            get
            {
                return GeneralObjectDisplayModeId;
            }
        }

        public override ImageSource IconSource
        {
            get
            {
                return CreateIconFromRendering();
            }
        }
    }
}

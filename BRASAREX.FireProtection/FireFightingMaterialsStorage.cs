/*
 * Marks a storage chamber for fire-fighting materials and is built the same way as
 * FireExtinguishersLocation. A static constructor wraps a three-layer drawing from
 * CreateDrawingGroup in a frozen DrawingGroup shared by all instances, and OnRender draws it at
 * the origin. The two templates differ in their layers, code, order index and name.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.FireProtection
{
    internal class FireFightingMaterialsStorage : RibItemTemplateBase
    {
        private static DrawingGroup _drawingGroup;

        static FireFightingMaterialsStorage()
        {
            _drawingGroup = new DrawingGroup();
            // The helper receives the same four numbers as in FireExtinguishersLocation, and the
            // first two path strings are identical there as well. Only the brush of the second
            // layer and the third path differ.
            _drawingGroup.Children.Add(CreateDrawingGroup(new List<(SolidColorBrush brush, string path)>
            {
                (Brushes.White, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12Z" ),
                (Brushes.Black, "M24 12C24 18.6274 18.6274 24 12 24C5.37258 24 0 18.6274 0 12C0 5.37258 5.37258 0 12 0C18.6274 0 24 5.37258 24 12ZM1.20067 12C1.20067 17.9643 6.0357 22.7993 12 22.7993C17.9643 22.7993 22.7993 17.9643 22.7993 12C22.7993 6.0357 17.9643 1.20067 12 1.20067C6.0357 1.20067 1.20067 6.0357 1.20067 12Z" ),
                (Brushes.Red, "M6.97499 5.97437H16.4332V18.0001H14.8336V7.39351H8.5664V18.0001H6.97499V5.97437Z") 
            }, -12, -12, 0.87, 0.87));
            // The group is frozen only after the child is in place, since a frozen group cannot
            // take new children.
            _drawingGroup.Freeze();
        }

        public override double OrderIndex => 2015;

        public override double Scale => 1.512;

        /// <summary>
        /// These are the same 15 by 15 bounds as the extinguisher template: x -7.5 to 7.5, y -5.5
        /// to 9.5.
        /// </summary>
        public override Rect Perimeter()
        {
            return new Rect(-7.5, -5.5, 15, 15);
        }

        public override void OnRender(DrawingContext ctx)
        {
            // Throws ArgumentNullException for a null context.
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
            return new FireFightingMaterialsStorage();
        }

        public override int Code => 2;


        public override bool GOST => true;

        /// <summary>
        /// Returns the same Russian text regardless of interface language.
        /// </summary>
        public override string OriginalDisplayName => "Камера хранения противопожарных материалов";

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

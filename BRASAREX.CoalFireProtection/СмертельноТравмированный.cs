/*
 * Defines two casualty-location symbols that draw the same shape: a white circle of radius 10
 * divided by a vertical and a horizontal diameter. They differ only in pen colour, code and
 * display names, with red for a mortally wounded casualty and blue for a wounded one. Each class
 * creates its pen once through a static field initializer and shares it across its instances.
 * Neither class enables any extra property beyond the general-purpose flag.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    /// <summary>
    /// Red-pen variant with code 181; apart from colour, code and names, it matches Травмированный
    /// below member for member.
    /// </summary>
    internal class СмертельноТравмированный : RibItemTemplateBase
    {
        /// <summary>
        /// Static initializer: one red pen per class, created before the class is first used.
        /// </summary>
        static Pen Pen = IoC.RenderCache.Pen(Brushes.Red, 1);
        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }

        public override IRibItemTemplate Copy()
        {
            return new СмертельноТравмированный();
        }
        public override int Code
        {
            get { return 181; }
        }


        public override string OriginalDisplayName
        {
            get
            {
                // The language flag is read on every access, so the returned name follows a
                // language change without recreating the symbol.
                return IoC.LanguageIsEnglish ? "Сasualty location (mortally wounded)" : "Местонахождение пострадавшего (смертельно травмированного)";
            }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); }
        }

        public override Guid? CreationModeId
        {
            get { return GeneralObjectDisplayModeId; }
        }

        public override ImageSource IconSource
        {
            get
            {
                return CreateIconFromRendering();
            }
        }

        
        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            // A 30 by 30 box around the origin, 5 units beyond the circle's radius on every side.
            return new Rect(-15, -15, 30, 30);
        }


        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            // The circle goes first so its white fill lies beneath the two diameters drawn next.
            ctx.DrawEllipse(Brushes.White, Pen, new Point(), 10, 10);
            ctx.DrawLine(Pen, new Point(0, -10), new Point(0, 10));
            // Horizontal diameter; together with the vertical one above it, it divides the circle
            // into quarters.
            ctx.DrawLine(Pen, new Point(-10, 0), new Point(10, 0));
        }
    }
    /// <summary>
    /// Blue-pen counterpart of СмертельноТравмированный, with code 182 and the names for a wounded
    /// casualty.
    /// </summary>
    internal class Травмированный : RibItemTemplateBase
    {
        /// <summary>
        /// Blue pen created once by the static initializer and used by every instance.
        /// </summary>
        static Pen Pen = IoC.RenderCache.Pen(Brushes.Blue, 1);

        public override double Scale
        {
            get
            {
                return 1.512;
            }
        }


        public override IRibItemTemplate Copy()
        {
            return new Травмированный();
        }
        public override int Code
        {
            get { return 182; }
        }

        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Сasualty location (wounded)" : "Местонахождение пострадавшего (травмированного)";
            }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); }
        }

        public override Guid? CreationModeId
        {
            get { return GeneralObjectDisplayModeId; }
        }

        public override ImageSource IconSource
        {
            get
            {
                return CreateIconFromRendering();
            }
        }


        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            return new Rect(-15, -15, 30, 30);
        }


        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            // Same drawing order as the red variant: filled circle first, then the two diameters
            // over it.
            ctx.DrawEllipse(Brushes.White, Pen, new Point(), 10, 10);
            ctx.DrawLine(Pen, new Point(0, -10), new Point(0, 10));
            ctx.DrawLine(Pen, new Point(-10, 0), new Point(10, 0));
        }
    }
}

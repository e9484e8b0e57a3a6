/*
 * Defines the red map symbol for a portable nozzle: a stem with an end tick, a solid arrowhead at
 * its right end, and a short mark hanging below the stem. The static constructor builds the
 * arrowhead geometry and freezes it with the pen once, and OnRender draws every part from those
 * shared objects. The other members supply the code, bilingual name, category, creation mode and
 * icon, with Scale 3.024 like the other nozzles.
 */
using System;
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    class СтволПожарныйПереносной : RibItemTemplateBase
    {
        #region Private Constant Fields
        /// <summary>
        /// Closed, filled triangle: base on x = 6 from y -2.5 to 2.5, tip at (10, 0).
        /// </summary>
        static StreamGeometry ArrowGeometry;
        #endregion
        #region Constructors
        static Pen Pen;
        static СтволПожарныйПереносной()
        {
            ArrowGeometry = new StreamGeometry();
            Pen = IoC.RenderCache.Pen(Brushes.Red, 1);
            using (var ctx = ArrowGeometry.Open())
            {
                ctx.BeginFigure(new Point(6, -2.5), true, true);
                ctx.LineTo(new Point(10, 0), true, false);
                ctx.LineTo(new Point(6, 2.5), true, false);
            }
            ArrowGeometry.Freeze();

            Pen.Freeze();
        }
        #endregion

        #region Public Methods

        #region SnapLineProvider Overrides
        public override double Scale
        {
            get
            {
                return 3.024;
            }
        }
        #endregion
        #region RibItemTemplateBase Overrides
        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new СтволПожарныйПереносной();
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override int Code
        {
            get { return 169; }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override string OriginalDisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Portable nozzle" : "Ствол пожарный переносной";
            }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override string CategoryName
        {
            get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override Guid? CreationModeId
        {
            get { return GeneralObjectDisplayModeId; }
        }

        /// <summary>
        /// См. описание базового свойства
        /// </summary>
        public override ImageSource IconSource
        {
            get
            {
                return CreateIconFromRendering();
            }
        }

        /// <summary>
        /// См. описание базового метода
        /// </summary>
        public override bool HasPropertyEnabled(string propertyName)
        {
            // Only the general-purpose flag is enabled here; other names go to the base rule.
            if (propertyName == IsGeneralPurposeProperty)
                return true;
            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            // Spans x -15..15 and y -10..10 around a drawing that reaches from the tick at -10 to
            // the tip at 10.
            return new Rect(-15, -10, 30, 20);
        }


        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");
            // The stem runs to x = 8, past the arrowhead base at 6. The filled head drawn next
            // covers that overlap, so the stem and head meet without a gap.
            ctx.DrawLine(Pen, new Point(-10, 0), new Point(8, 0));//stem
            // End tick, 4 units tall, at the stem's left end.
            ctx.DrawLine(Pen, new Point(-10, 2), new Point(-10, -2));

            ctx.DrawGeometry(Brushes.Red, null, ArrowGeometry);
            // A mark from y = 0 to 2; with y growing downward, it hangs below the stem, left of
            // centre at x = -1.5.
            ctx.DrawLine(Pen, new Point(-1.5, 0), new Point(-1.5, 2));
        }
        #endregion
        #endregion
    }
}

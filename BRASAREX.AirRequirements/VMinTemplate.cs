/*
 * Builds one vector icon for the VMin component template and replays it for every instance. A
 * static constructor builds the icon once from a white outlined back layer and several black
 * filled layers, frozen into a shared DrawingGroup. Value reports VMin.IdValue as the component
 * type and passes any other property to the base template.
 */
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Unlike SO2EmissionTemplate, this class name is not in any list of templates that AirService
    /// asks to hide on a calculation method change, so it stays available under every method.
    /// </summary>
    class VMinTemplate : AirComponentTemplate
    {
        #region Constructors

        /// <summary>
        /// Runs once per type before first use, so the path strings are parsed once and the result
        /// is shared by all instances.
        /// </summary>
        static VMinTemplate()
        {
            // The group must stay unfrozen until all five layers are added, because a frozen
            // DrawingGroup rejects changes.
            _drawing = new DrawingGroup();

            // Added first so it draws beneath the black layers, which follow in Children order.
            GeometryDrawing gd = new GeometryDrawing
            { 
                Brush = Brushes.White,
                Pen = RenderCache.Pen(Brushes.Black, 0.5),
                Geometry = Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z")                 
            };
            // Each layer is frozen before being added, so its contents can no longer change.
            gd.Freeze();
            _drawing.Children.Add(gd);

            // The black layers have a fill and no pen, so only the back layer is outlined.
            gd = new GeometryDrawing
            {
                Brush = Brushes.Black,
                Geometry = Geometry.Parse("F1 M -0.433421,-4.1561L -2.71251,4.23944C -2.7639,4.43527 -2.86806,4.53318 -3.025,4.53318C -3.18055,4.53318 -3.28471,4.43527 -3.33749,4.23944L -5.61658,-4.1561L -5.62908,-4.25402C -5.62908,-4.33179 -5.59644,-4.40332 -5.53116,-4.46859C -5.46589,-4.53387 -5.38811,-4.56651 -5.29784,-4.56651C -5.24506,-4.56651 -5.19506,-4.54914 -5.14784,-4.51442C -5.0909,-4.48803 -5.03882,-4.42484 -4.9916,-4.32485L -3.025,2.93324L -1.0584,-4.32485C -1.0459,-4.38179 -1.01326,-4.43596 -0.960487,-4.48734C -0.909099,-4.52761 -0.839657,-4.554 -0.75216,-4.56651C -0.666052,-4.56651 -0.589319,-4.53734 -0.52196,-4.47901C -0.454601,-4.42068 -0.420922,-4.34359 -0.420922,-4.24776L -0.433421,-4.1561 Z" )
            };
            gd.Freeze();
            _drawing.Children.Add(gd);

            gd = new GeometryDrawing
            {
                Brush = Brushes.Black,
                Geometry = Geometry.Parse("F1 M 1.28225,1.48L 0.0822479,1.48L 0.0822479,4.805C 0.0822479,4.8675 0.0634979,4.91667 0.025998,4.9525C -0.0115021,4.98417 -0.0594188,5 -0.117752,5C -0.141919,5 -0.188585,4.98417 -0.257752,4.9525C -0.297752,4.92167 -0.317752,4.87208 -0.317752,4.80375L -0.317752,1.27625C -0.317752,1.14542 -0.251085,1.08 -0.117752,1.08L 2.48225,1.08C 2.70391,1.08 2.89266,1.15521 3.0485,1.30563C 3.20433,1.45604 3.28225,1.64208 3.28225,1.86375L 3.28225,4.80375C 3.28225,4.86625 3.2635,4.91583 3.226,4.9525C 3.1885,4.98417 3.14058,5 3.08225,5C 3.05808,5 3.01141,4.98417 2.94225,4.9525C 2.90225,4.92167 2.88225,4.8725 2.88225,4.805L 2.88225,1.87125C 2.88225,1.76125 2.8435,1.66854 2.766,1.59312C 2.6885,1.51771 2.59391,1.48 2.48225,1.48L 1.68225,1.48L 1.68225,4.805C 1.68225,4.8675 1.6635,4.91667 1.626,4.9525C 1.5885,4.98417 1.54058,5 1.48225,5C 1.45808,5 1.41141,4.98417 1.34225,4.9525C 1.30225,4.92167 1.28225,4.8725 1.28225,4.805L 1.28225,1.48 Z" )
            };
            gd.Freeze();
            _drawing.Children.Add(gd);

            gd = new GeometryDrawing
            {
                Brush = Brushes.Black,
                Geometry = Geometry.Parse("F1 M 4.19975,-0.460001C 4.24058,-0.460001 4.28454,-0.440416 4.33162,-0.401251C 4.37871,-0.362083 4.40225,-0.314165 4.40225,-0.2575C 4.40225,-0.209167 4.38537,-0.164167 4.35162,-0.122499C 4.31787,-0.0808334 4.26725,-0.0599995 4.19975,-0.0599995C 4.13558,-0.0599995 4.08662,-0.0789585 4.05287,-0.116875C 4.01912,-0.154793 4.00225,-0.201668 4.00225,-0.2575L 4.05287,-0.38125C 4.08662,-0.433752 4.13558,-0.460001 4.19975,-0.460001 Z M 4.40225,1.33L 4.40225,4.82625C 4.40225,4.86708 4.38225,4.915 4.34225,4.97C 4.29891,5.00333 4.25308,5.02 4.20475,5.02C 4.18058,5.02 4.13308,5.00458 4.06225,4.97375C 4.02225,4.94292 4.00225,4.89375 4.00225,4.82625L 4.00225,1.33L 4.06287,1.21C 4.10329,1.16333 4.15058,1.14 4.20475,1.14C 4.25308,1.14 4.29808,1.15625 4.33975,1.18875C 4.38141,1.22125 4.40225,1.26833 4.40225,1.33 Z" )
            };
            gd.Freeze();
            _drawing.Children.Add(gd);

            gd = new GeometryDrawing
            {
                Brush = Brushes.Black,
                Geometry = Geometry.Parse("F1 M 7.52225,4.80375C 7.52225,4.86625 7.5035,4.91583 7.466,4.9525C 7.4285,4.98417 7.38058,5 7.32225,5C 7.29808,5 7.25141,4.98417 7.18225,4.9525C 7.14225,4.92167 7.12225,4.8725 7.12225,4.805L 7.12225,1.87125C 7.12225,1.76125 7.08558,1.66854 7.01225,1.59312C 6.93891,1.51771 6.84891,1.48 6.74225,1.48L 5.60225,1.48L 5.60225,4.805C 5.60225,4.8675 5.5835,4.91667 5.546,4.9525C 5.5085,4.98417 5.46058,5 5.40225,5C 5.37808,5 5.33141,4.98417 5.26225,4.9525C 5.22225,4.92167 5.20225,4.87208 5.20225,4.80375L 5.20225,1.27625C 5.20225,1.14542 5.26683,1.08 5.396,1.08L 6.7485,1.08C 6.96266,1.08 7.14516,1.15521 7.296,1.30563C 7.44683,1.45604 7.52225,1.64208 7.52225,1.86375L 7.52225,4.80375 Z" )
            };
            gd.Freeze();
            _drawing.Children.Add(gd);
            // Freezing the group last locks its child list; a new layer has to be added before
            // this line.
            _drawing.Freeze();
        }

        #endregion

        #region IRibItemTemplate Members

        /// <summary>
        /// The copy is a new object but draws the same shared static icon.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new VMinTemplate();
        }

        /// <summary>
        /// Fixed code that differs from SO2EmissionTemplate's 133.
        /// </summary>
        public override int Code
        {
            get { return 134; }
        }

        /// <summary>
        /// Each render replays the prebuilt frozen group, with no parsing or allocation per call.
        /// </summary>
        public override void OnRender(DrawingContext ctx)
        {
            ctx.DrawDrawing(_drawing);
        }

        /// <summary>
        /// Answers the component type property itself; any other name, including null, goes to the
        /// base template.
        /// </summary>
        public override object Value(string propertyName)
        {
            switch (propertyName)
            {
                case AirComponentTypeProperty:
                    // Links items placed from this template to the VMin component type.
                    return VMin.IdValue;

                default:
                    return base.Value(propertyName);
            }
        }

        #endregion

        /// <summary>
        /// Set once by the static constructor and never replaced.
        /// </summary>
        private static DrawingGroup _drawing;
    }
}

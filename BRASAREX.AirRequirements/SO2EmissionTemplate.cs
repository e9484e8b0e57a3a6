/*
 * Builds one vector icon for the SO2 emission component template and replays it for every
 * instance. The icon is made once, in a static constructor, from layered geometries frozen into a
 * shared DrawingGroup. Value links the template's component type property to the SO2Emission type
 * id and passes other properties to the base template.
 */
using System.Windows;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// AirService adds this class name, via nameof, to the templates it asks to hide when the
    /// calculation method changes, both for the Dalnora method and for the methods that use
    /// GalravexMethodsHideTemplates.
    /// </summary>
    class SO2EmissionTemplate : AirComponentTemplate
    {
        #region Constructors

        /// <summary>
        /// Runs once, before the type is first used, so the path markup is parsed a single time and
        /// every instance shares the result.
        /// </summary>
        static SO2EmissionTemplate()
        {
            // Children are added while the group is still mutable, and the group is frozen only at
            // the end.
            _drawing = new DrawingGroup();

            // The white back layer with a thin black outline is added first, because children draw
            // in list order and the black layers must land on top of it.
            GeometryDrawing gd = new GeometryDrawing
            { 
                Brush = Brushes.White,
                Pen = RenderCache.Pen(Brushes.Black, 0.5),
                Geometry = Geometry.Parse("F1 M -8.00635e-007,-10C 5.52285,-10 10,-5.52285 10,1.90735e-006C 10,5.52285 5.52285,10 -8.00635e-007,10C -5.52285,10 -10,5.52285 -10,1.90735e-006C -10,-5.52285 -5.52285,-10 -8.00635e-007,-10 Z")                 
            };
            // Freezing makes each drawing immutable, so the static copy can be shared without
            // change tracking and read from any thread.
            gd.Freeze();
            _drawing.Children.Add(gd);

            // Reusing gd is harmless because the previous drawing is already held by the group.
            gd = new GeometryDrawing
            {
                Brush = Brushes.Black,
                Geometry = Geometry.Parse("F1 M -2.36978,-3.98632C -2.34409,-3.94674 -2.32013,-3.8825 -2.29791,-3.79362C -2.29791,-3.71167 -2.33332,-3.63494 -2.40415,-3.56342C -2.47498,-3.49189 -2.55207,-3.45613 -2.6354,-3.45613L -2.81664,-3.51446C -3.15135,-3.74917 -3.52703,-3.86653 -3.94368,-3.86653L -4.8999,-3.86653C -5.27628,-3.86653 -5.58703,-3.73841 -5.83216,-3.48217C -6.07729,-3.22593 -6.19986,-2.92351 -6.19986,-2.57491L -6.18111,-2.31659L -6.15402,-2.19367L -6.10819,-2.07701C -6.05125,-1.96451 -5.95125,-1.82424 -5.8082,-1.65619L -2.90622,1.23121C -2.71595,1.41593 -2.5729,1.62703 -2.47707,1.86452L -2.42499,2.01243L -2.3604,2.25826L -2.33332,2.40825L -2.33332,2.59575C -2.33332,3.11656 -2.51109,3.56238 -2.86664,3.9332C -3.2444,4.33319 -3.71939,4.53318 -4.29159,4.53318L -5.24156,4.53318C -5.79154,4.53318 -6.28527,4.37763 -6.72276,4.06653L -6.83317,3.94778L -6.8665,3.80196C -6.8665,3.73668 -6.8349,3.66446 -6.77171,3.5853C -6.70852,3.50613 -6.63665,3.46655 -6.55609,3.46655L -6.3686,3.52488C -6.02695,3.75265 -5.65474,3.86654 -5.25197,3.86654L -4.30409,3.86654C -3.9541,3.86654 -3.64925,3.73737 -3.38954,3.47905C -3.12982,3.22073 -2.99997,2.91726 -2.99997,2.56866L -3.09163,2.11451C -3.13885,1.96868 -3.23607,1.81591 -3.38329,1.6562L -6.28735,-1.23121C -6.44013,-1.38259 -6.58734,-1.59369 -6.72901,-1.86452C -6.82067,-2.09784 -6.8665,-2.34158 -6.8665,-2.59574C -6.8665,-3.11656 -6.68803,-3.56237 -6.3311,-3.9332C -5.95334,-4.33318 -5.47696,-4.53318 -4.90198,-4.53318L -3.9416,-4.53318C -3.72077,-4.53318 -3.47113,-4.49324 -3.19267,-4.41339C -2.91421,-4.33353 -2.66595,-4.21791 -2.4479,-4.06652 Z" )
            };
            gd.Freeze();
            _drawing.Children.Add(gd);

            gd = new GeometryDrawing
            {
                Brush = Brushes.Black,
                Geometry = Geometry.Parse("F1 M 3.53314,2.5895C 3.53314,3.12142 3.34357,3.57835 2.96441,3.96028C 2.58526,4.34221 2.12625,4.53318 1.58738,4.53318L 0.939482,4.53318C 0.443666,4.53318 -0.00354139,4.34534 -0.402139,3.96966C -0.800736,3.59398 -1.00003,3.13392 -1.00003,2.5895L -1.00003,-2.58949C -1.00003,-3.10753 -0.812541,-3.56099 -0.437554,-3.94986C -0.0625672,-4.33874 0.396445,-4.53318 0.939482,-4.53318L 1.58738,-4.53318C 2.11652,-4.53318 2.57311,-4.3443 2.95712,-3.96653C 3.34114,-3.58876 3.53314,-3.12975 3.53314,-2.58949L 3.53314,2.5895 Z M 2.8665,2.577L 2.8665,-2.57699C 2.8665,-2.92976 2.74081,-3.23287 2.48943,-3.48634C 2.23805,-3.7398 1.93598,-3.86653 1.58321,-3.86653L 0.943648,-3.86653C 0.590883,-3.86653 0.289851,-3.74084 0.0405544,-3.48946C -0.208743,-3.23808 -0.333391,-2.93393 -0.333391,-2.57699L -0.333391,2.577C -0.333391,2.9256 -0.204576,3.22767 0.0530539,3.48322C 0.310684,3.73876 0.607549,3.86654 0.943648,3.86654L 1.58321,3.86654C 1.92764,3.86654 2.22763,3.74397 2.48318,3.49884C 2.73873,3.25371 2.8665,2.94643 2.8665,2.577 Z")
            };
            gd.Freeze();
            _drawing.Children.Add(gd);

            gd = new GeometryDrawing
            {
                Brush = Brushes.Black,
                Geometry = Geometry.Parse("F1 M 6.9225,6L 4.58625,6C 4.53958,6 4.49417,5.97917 4.45,5.9375C 4.41333,5.89417 4.395,5.845 4.4225,5.6975L 6.535,2.47375L 6.61625,2.32125L 6.67375,2.18625C 6.70458,2.09292 6.72,1.99708 6.72,1.89875C 6.72,1.63792 6.615,1.41667 6.405,1.235C 6.3125,1.1525 6.20333,1.08604 6.0775,1.03562C 5.95167,0.985209 5.82458,0.959999 5.69625,0.959999C 5.51958,0.959999 5.35479,1.00792 5.20188,1.10375C 5.04896,1.19958 4.92542,1.36333 4.765,1.685L 4.6575,1.71875C 4.60333,1.71875 4.55646,1.70167 4.51687,1.6675C 4.47729,1.63333 4.4575,1.58833 4.4575,1.5325L 4.46875,1.46375C 4.57708,1.15542 4.74542,0.92375 4.97375,0.768751C 5.17708,0.629583 5.41208,0.559999 5.67875,0.559999C 6.04625,0.559999 6.375,0.686666 6.665,0.940001C 6.96833,1.20583 7.12,1.52333 7.12,1.8925C 7.12,2.01917 7.10083,2.14313 7.0625,2.26437C 7.02417,2.38563 6.9575,2.525 6.8625,2.6825L 4.95375,5.6L 6.9225,5.6C 6.96917,5.6 7.01333,5.62125 7.055,5.66375C 7.09667,5.70625 7.1175,5.75167 7.1175,5.8C 7.1175,5.84833 7.10063,5.89375 7.06688,5.93625C 7.03313,5.97875 6.985,6 6.9225,6 Z")
            };
            gd.Freeze();
            _drawing.Children.Add(gd);

            // After this call no layer can be added or changed, so any new layer must be added
            // before it.
            _drawing.Freeze();
        }

        #endregion

        #region IRibItemTemplate Members

        /// <summary>
        /// Returns a fresh instance, which renders the same icon because the drawing is static.
        /// </summary>
        public override IRibItemTemplate Copy()
        {
            return new SO2EmissionTemplate();
        }

        /// <summary>
        /// Fixed code for this template; VMinTemplate returns 134, so the two templates differ.
        /// </summary>
        public override int Code
        {
            get { return 133; }
        }

        public override void OnRender(DrawingContext ctx)
        {
            ctx.DrawDrawing(_drawing);
        }

        /// <summary>
        /// Only the component type property is answered here; a null or unknown name falls to
        /// default.
        /// </summary>
        public override object Value(string propertyName)
        {
            switch (propertyName)
            {
                // Being a case label, AirComponentTypeProperty must be a constant; the returned id
                // ties items from this template to the SO2Emission type.
                case AirComponentTypeProperty:
                    return SO2Emission.IdValue;

                default:
                    return base.Value(propertyName);
            }
        }

        #endregion

        /// <summary>
        /// Assigned only in the static constructor, so all instances read the same frozen drawing.
        /// </summary>
        private static DrawingGroup _drawing;
    }
}

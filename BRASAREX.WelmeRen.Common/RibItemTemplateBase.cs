using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Base of the templates of equipment placed on airways (rib items): the names of the
    /// properties a template can have, the display modes it is created in, its user settings
    /// (name, disabling, costs) and helpers for drawing it.
    /// </summary>
    public abstract class RibItemTemplateBase : IRibItemTemplate
    {
        #region Properties a template may have enabled (HasPropertyEnabled) or give a value for (Value)

        public const string IsGeneralPurposeProperty = "IsGeneralPurpose";
        public const string IsAlignedAlongSegmentProperty = "IsAlignedAlongSegment";
        public const string IsAirflowArrowProperty = "IsAirflowArrow";
        public const string IsStationProperty = "IsStation";
        public const string IsFanProperty = "IsFan";
        public const string IsBoosterFanProperty = "IsBoosterFan";
        public const string IsBulkheadProperty = "IsBulkhead";
        public const string IsSealProperty = "IsSeal";
        public const string IsNotPassableProperty = "NotPassable";
        public const string IsAutomaticDoorProperty = "IsAutomaticDoor";
        public const string IsAdjustableDoorProperty = "IsAdjustableVentDoor";
        public const string IsOpenVentDoorProperty = "IsOpenVentDoor";
        public const string IsLatticeVentDoorProperty = "IsLatticeVentDoor";
        public const string IsBlockageProperty = "IsBlockage";
        public const string IsRibRuptureProperty = "IsRibRupture";
        public const string IsHeaterProperty = "IsHeater";
        public const string IsHeatAndGasReleaseProperty = "IsHeatAndGasRelease";
        public const string IsPumpProperty = "IsPump";
        public const string IsValveProperty = "IsValve";
        public const string IsWaterReducerProperty = "IsWaterReducer";
        public const string AirComponentTypeProperty = "AirComponentType";
        public const string AirPermeabilityProperty = "AirPermeability";
        public const string BulkheadEnergyOfDestructionProperty = "BulkheadEnergyOfDestruction";
        public const string DurabilityProperty = "Durability";

        #endregion

        #region Display modes the templates are created in

        public static readonly Guid GeneralObjectDisplayModeId = new Guid("dc80c305-c36e-44b1-a926-9d4b77010fef");
        public static readonly Guid BulkheadDisplayModeId = new Guid("db656f0b-153b-4bda-b5d3-43d8640f3a69");
        public static readonly Guid FanDisplayModeId = new Guid("0d23fa1c-dbcb-412b-b5e4-573459e656fa");
        public static readonly Guid HeatAndGasReleaseDisplayModeId = new Guid("94fc460a-9def-4cea-ab24-416cd27598d9");
        public static readonly Guid PipesDisplayModeId = new Guid("95e3c4c8-9f7b-4242-9859-03e6a8c055bf");

        #endregion

        private ImageSource _icon;

        protected static IRenderCacheService RenderCache => IoC.RenderCache;

        public IRibItem RibItem { get; set; }

        public abstract int Code { get; }

        public virtual double OrderIndex => 0;

        /// <summary>
        /// The name the user gave the template, else its original name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                var name = IoC.Default.TryGet<IRibItemDisplayNameService>()?.DisplayName(Code);
                return string.IsNullOrEmpty(name) ? OriginalDisplayName : name;
            }
        }

        public virtual bool IsDisabledByDefault => false;

        /// <summary>
        /// As the user set it, else as by default.
        /// </summary>
        public bool IsDisabled
        {
            get
            {
                var service = IoC.Default.TryGet<IRibItemDisplayNameService>();
                return service != null && service.IsExistsDisabled(Code) ? service.IsDisabled(Code) : IsDisabledByDefault;
            }
        }

        public bool ObjectIsHidden { get; set; }

        public virtual bool GOST => false;

        public virtual Point SelectionAreaOffset() => new Point();

        public abstract string OriginalDisplayName { get; }

        public abstract string CategoryName { get; }

        public abstract Guid? CreationModeId { get; }

        public abstract ImageSource IconSource { get; }

        public virtual Rect Perimeter() => new Rect(-10, -10, 20, 20);

        public virtual bool HasPropertyEnabled(string propertyName) => false;

        public virtual double Scale => 1;

        public virtual bool IsVisible => true;

        /// <summary>
        /// Off only while an item is drawn outside the scheme, e.g. in a legend.
        /// </summary>
        public bool CheckRibProperties { get; set; } = true;

        public double? CapitalCosts => RibItemEconomicCostsTemplateService.Default.GetTemplate(Code)?.CapitalCosts;

        public double? OperatingCosts => RibItemEconomicCostsTemplateService.Default.GetTemplate(Code)?.OperatingCosts;

        public virtual bool CanAdd(bool showReason = false) => true;

        public abstract void OnRender(DrawingContext ctx);

        public abstract IRibItemTemplate Copy();

        public virtual IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            yield break;
        }

        public virtual object Value(string propertyName) => null;

        /// <summary>
        /// Thickness of the airway in the template's drawing units; that of a default airway while
        /// the template is not on one.
        /// </summary>
        protected double RibThickness()
        {
            var rib = RibItem?.Rib;
            return rib != null ? rib.Thickness / (Scale * RibItem.Scale) : RibOptions.Default.DefaultThickness / Scale;
        }

        /// <summary>
        /// Half the width of the airway inside its borders, in the template's drawing units.
        /// </summary>
        protected double RibInnerThickness()
        {
            var rib = RibItem?.Rib;
            return rib != null
                ? (rib.Thickness - 2 * rib.BorderThickness) / 2 / (Scale * RibItem.Scale)
                : (RibOptions.Default.DefaultThickness - 2 * RibOptions.Default.DefaultBorderThickness) / 2 / Scale;
        }

        /// <summary>
        /// The template drawn as its own icon; made once.
        /// </summary>
        protected ImageSource CreateIconFromRendering()
        {
            if (_icon != null)
                return _icon;

            var drawing = new DrawingGroup();
            using (var ctx = drawing.Open())
                OnRender(ctx);
            var icon = new DrawingImage(drawing);
            icon.Freeze();
            return _icon = icon;
        }

        /// <summary>
        /// Drawing of SVG-like path data filled with the brushes, in list order: shifted by
        /// (xBase, yBase), then scaled by (origenX, origenY).
        /// </summary>
        protected static DrawingGroup CreateDrawingGroup(List<(SolidColorBrush brush, string path)> paths,
            double xBase, double yBase, double origenX, double origenY)
        {
            var group = new DrawingGroup();
            foreach (var (brush, path) in paths)
                group.Children.Add(new GeometryDrawing(brush, null, Geometry.Parse(path)));

            var transform = new TransformGroup();
            transform.Children.Add(new TranslateTransform(xBase, yBase));
            transform.Children.Add(new ScaleTransform(origenX, origenY));
            group.Transform = transform;
            return group;
        }

        protected IScene Scene => IoC.Scene;
    }
}

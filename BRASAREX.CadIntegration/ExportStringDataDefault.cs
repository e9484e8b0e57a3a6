/*
 * Adds the default format's vertex and rib-identifier column flags to the shared export options.
 * It calls RecalculateOrderIndex on its two layout-order objects after every property change.
 */
namespace BRASAREX.CadIntegration
{
    public sealed class ExportStringDataDefault : ExportStringDataBase
    {
        public ExportCsvDefaultLayoutOrder LayoutOrder { get; }
        public ExportCsvDefaultVertexLayoutOrder VertexLayoutOrder { get; }
        public bool HasVertexId
        {
            get => _hasVertexId;
            set => SetProperty(ref _hasVertexId, value);
        }

        public bool HasXCoordinate
        {
            get => _hasXCoordinate;
            set => SetProperty(ref _hasXCoordinate, value);
        }

        public bool HasYCoordinate
        {
            get => _hasYCoordinate;
            set => SetProperty(ref _hasYCoordinate, value);
        }

        public bool HasZCoordinate
        {
            get => _hasZCoordinate;
            set => SetProperty(ref _hasZCoordinate, value);
        }

        public bool HasRibIdForRib
        {
            get => _hasRibIdForRib;
            set => SetProperty(ref _hasRibIdForRib, value);
        }

        public bool HasStartVertexId
        {
            get => _hasStartVertexId;
            set => SetProperty(ref _hasStartVertexId, value);
        }

        public bool HasEndVertexId
        {
            get => _hasEndVertexId;
            set => SetProperty(ref _hasEndVertexId, value);
        }

        /// <summary>
        /// Runs for every property, not only the column flags, and passes this object to both
        /// layout orders. The null-conditional calls are needed because base-class setters raise
        /// notifications during the base constructor, before LayoutOrder and VertexLayoutOrder are
        /// assigned.
        /// </summary>
        public override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            LayoutOrder?.RecalculateOrderIndex(this);
            VertexLayoutOrder?.RecalculateOrderIndex(this);
        }

        public ExportStringDataDefault()
        {
            // Created before any flag is set, so every flag assignment below already triggers a
            // recalculation.
            LayoutOrder = new ExportCsvDefaultLayoutOrder();
            VertexLayoutOrder = new ExportCsvDefaultVertexLayoutOrder();
            HasVertexId = true;
            HasXCoordinate = true;
            HasYCoordinate = true;
            HasZCoordinate = true;
            HasRibIdForRib = true;
            HasStartVertexId = true;
            HasEndVertexId = true;
            // Unlike the base defaults, this format writes the position id and, through the master
            // flag, all eight position-property columns.
            HasPositionId = true;
            ConsiderPositionProperties = true;
        }

        private bool _hasVertexId;
        private bool _hasXCoordinate;
        private bool _hasYCoordinate;
        private bool _hasZCoordinate;
        private bool _hasRibIdForRib;
        private bool _hasStartVertexId;
        private bool _hasEndVertexId ;
    }
}

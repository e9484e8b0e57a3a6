/*
 * Column positions for a Ventsim text export are derived from on/off flags. ExportTxtDataVentsim
 * holds the flags and owns an ExportTxtVentsimLayoutOrder. Whenever OnPropertyChanged runs on the
 * data object, it asks the layout to renumber itself from the current flags. RecalculateOrderIndex
 * walks the flags in one fixed sequence and gives each enabled column the next number. So a
 * column's position depends only on that sequence and on which flags are on, not on the order in
 * which they were set.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration.UI.Export.Data.Ventsim
{
	/// <summary>
	/// Holds the 1-based position of each exported column. The positions are counted again every
	/// time a flag on the data changes.
	/// </summary>
	public sealed class ExportTxtVentsimLayoutOrder : ExportCsvLayoutOrderBase
	{
		/// <summary>
		/// A value of 0 means this column has not been enabled since the layout object was created,
		/// because RecalculateOrderIndex only ever assigns numbers from 1 upward.
		/// </summary>
		private int _ribIdIndex;
		public int RibIdIndex
		{
			get { return _ribIdIndex; }
			set { SetProperty(ref _ribIdIndex, value); }
		}

		private int _startXCoordinateIndex;
		public int StartXCoordinateIndex
		{
			get { return _startXCoordinateIndex; }
			set { SetProperty(ref _startXCoordinateIndex, value); }
		}

		private int _startYCoordinateIndex;
		public int StartYCoordinateIndex
		{
			get { return _startYCoordinateIndex; }
			set { SetProperty(ref _startYCoordinateIndex, value); }
		}

		private int _startZCoordinateIndex;
		public int StartZCoordinateIndex
		{
			get { return _startZCoordinateIndex; }
			set { SetProperty(ref _startZCoordinateIndex, value); }
		}

		private int _startX2CoordinateIndex;
		public int StartX2CoordinateIndex
		{
			get { return _startX2CoordinateIndex; }
			set { SetProperty(ref _startX2CoordinateIndex, value); }
		}

		private int _startY2CoordinateIndex;
		public int StartY2CoordinateIndex
		{
			get { return _startY2CoordinateIndex; }
			set { SetProperty(ref _startY2CoordinateIndex, value); }
		}

		private int _startZ2CoordinateIndex;
		public int StartZ2CoordinateIndex
		{
			get { return _startZ2CoordinateIndex; }
			set { SetProperty(ref _startZ2CoordinateIndex, value); }
		}

		private int _nameIndex;
		public int NameIndex
		{
			get { return _nameIndex; }
			set { SetProperty(ref _nameIndex, value); }
		}

		private int _lengthIndex;
		public int LengthIndex
		{
			get { return _lengthIndex; }
			set { SetProperty(ref _lengthIndex, value); }
		}

		private int _typeIndex;
		public int TypeIndex
		{
			get { return _typeIndex; }
			set { SetProperty(ref _typeIndex, value); }
		}

		private int _crossAreaIndex;
		public int CrossAreaIndex
		{
			get { return _crossAreaIndex; }
			set { SetProperty(ref _crossAreaIndex, value); }
		}

		private int _perimeterIndex;
		public int PerimeterIndex
		{
			get { return _perimeterIndex; }
			set { SetProperty(ref _perimeterIndex, value); }
		}

		private int _qIndex;
		public int QIndex
		{
			get { return _qIndex; }
			set { SetProperty(ref _qIndex, value); }
		}

		private int _resistanceIndex;
		public int ResistanceIndex
		{
			get { return _resistanceIndex; }
			set { SetProperty(ref _resistanceIndex, value); }
		}

		private int _ribWidthIndex;
		public int RibWidthIndex
		{
			get { return _ribWidthIndex; }
			set { SetProperty(ref _ribWidthIndex, value); }
		}

		private int _ribHeightIndex;
		public int RibHeightIndex
		{
			get { return _ribHeightIndex; }
			set { SetProperty(ref _ribHeightIndex, value); }
		}

		private int _kFactorIndex;
		public int KFactorIndex
		{
			get { return _kFactorIndex; }
			set { SetProperty(ref _kFactorIndex, value); }
		}

		private int _fanIndex;
		public int FanIndex
		{
			get { return _fanIndex; }
			set { SetProperty(ref _fanIndex, value); }
		}

		private int _atmosphereIndex;
		public int AtmosphereIndex
		{
			get { return _atmosphereIndex; }
			set { SetProperty(ref _atmosphereIndex, value); }
		}

		private int _layersIndex;
		public int LayersIndex
		{
			get { return _layersIndex; }
			set { SetProperty(ref _layersIndex, value); }
		}

		/// <summary>
		/// Columns are numbered from 1 in a fixed order, skipping those that are switched off. For
		/// example, with only RibId, StartX and Name enabled, they get 1, 2 and 3. The index of a
		/// column that is switched off is not reset and keeps its old value.
		/// </summary>
		public void RecalculateOrderIndex(ExportTxtDataVentsim data)
		{
			// The counter starts at 0 and goes up just before each assignment, so the first
			// enabled column gets 1. When the method finishes, the counter equals the number of
			// enabled columns.
			int counter = 0;
			if (data.HasRibId)
			{
				counter++;
				RibIdIndex = counter;
			}

			if (data.HasStartXCoordinate)
			{
				counter++;
				StartXCoordinateIndex = counter;
			}

			if (data.HasStartYCoordinate)
			{
				counter++;
				StartYCoordinateIndex = counter;
			}

			if (data.HasStartZCoordinate)
			{
				counter++;
				StartZCoordinateIndex = counter;
			}

			if (data.HasStartX2Coordinate)
			{
				counter++;
				StartX2CoordinateIndex = counter;
			}

			if (data.HasStartY2Coordinate)
			{
				counter++;
				StartY2CoordinateIndex = counter;
			}

			if (data.HasStartZ2Coordinate)
			{
				counter++;
				StartZ2CoordinateIndex = counter;
			}

			// Name comes after the six coordinate columns. With RibId and all six coordinates on,
			// for example, NameIndex is 8.
			if (data.HasRibName)
			{
				counter++;
				NameIndex = counter;
			}

			if (data.HasRibLength)
			{
				counter++;
				LengthIndex = counter;
			}

			if (data.HasRibCrossArea)
			{
				counter++;
				CrossAreaIndex = counter;
			}

			if (data.HasRibPerimeter)
			{
				counter++;
				PerimeterIndex = counter;
			}

			if (data.HasRibQ)
			{
				counter++;
				QIndex = counter;
			}

			if (data.HasRibResistance)
			{
				counter++;
				ResistanceIndex = counter;
			}

			// Width is numbered before Height here, even though the constructor sets HasRibHeight
			// first. The positions follow this sequence, not the order in which the flags were
			// set.
			if (data.HasRibWidth)
			{
				counter++;
				RibWidthIndex = counter;
			}

			if (data.HasRibHeight)
			{
				counter++;
				RibHeightIndex = counter;
			}

			if (data.HasKFactor)
			{
				counter++;
				KFactorIndex = counter;
			}

			if (data.HasFan)
			{
				counter++;
				FanIndex = counter;
			}

			if (data.HasAtmosphere)
			{
				counter++;
				AtmosphereIndex = counter;
			}

			// Layers is last in the sequence, so when it is enabled its index is the highest and
			// equals the total count of enabled columns.
			if (data.HasRibLayer)
			{
				counter++;
				LayersIndex = counter;
			}
		}
	}

	/// <summary>
	/// Adds Ventsim-specific column flags to the shared flags, such as HasRibName and HasRibLength,
	/// that RecalculateOrderIndex also reads. It keeps LayoutOrder in step with all of them.
	/// </summary>
	public sealed class ExportTxtDataVentsim : ExportStringDataBase
	{
		/// <summary>
		/// Every flag here is stored through SetProperty, so changing one goes through the
		/// OnPropertyChanged override and renumbers the columns.
		/// </summary>
		private bool _hasRibId;
		public bool HasRibId
		{
			get { return _hasRibId; }
			set { SetProperty(ref _hasRibId, value); }
		}

		private bool _hasStartXCoordinate;
		public bool HasStartXCoordinate
		{
			get { return _hasStartXCoordinate; }
			set { SetProperty(ref _hasStartXCoordinate, value); }
		}

		private bool _hasStartYCoordinate;
		public bool HasStartYCoordinate
		{
			get { return _hasStartYCoordinate; }
			set { SetProperty(ref _hasStartYCoordinate, value); }
		}

		private bool _hasStartZCoordinate;
		public bool HasStartZCoordinate
		{
			get { return _hasStartZCoordinate; }
			set { SetProperty(ref _hasStartZCoordinate, value); }
		}

		private bool _hasStartX2Coordinate;
		public bool HasStartX2Coordinate
		{
			get { return _hasStartX2Coordinate; }
			set { SetProperty(ref _hasStartX2Coordinate, value); }
		}

		private bool _hasStartY2Coordinate;
		public bool HasStartY2Coordinate
		{
			get { return _hasStartY2Coordinate; }
			set { SetProperty(ref _hasStartY2Coordinate, value); }
		}

		private bool _hasStartZ2Coordinate;
		public bool HasStartZ2Coordinate
		{
			get { return _hasStartZ2Coordinate; }
			set { SetProperty(ref _hasStartZ2Coordinate, value); }
		}

		private bool _hasRibWidth;
		public bool HasRibWidth
		{
			get { return _hasRibWidth; }
			set { SetProperty(ref _hasRibWidth, value); }
		}

		private bool _hasRibHeight;
		public bool HasRibHeight
		{
			get { return _hasRibHeight; }
			set { SetProperty(ref _hasRibHeight, value); }
		}

		private bool _hasKFactor;
		public bool HasKFactor
		{
			get { return _hasKFactor; }
			set { SetProperty(ref _hasKFactor, value); }
		}

		private bool _hasFan;
		public bool HasFan
		{
			get { return _hasFan; }
			set { SetProperty(ref _hasFan, value); }
		}

		private bool _hasAtmosphere;
		public bool HasAtmosphere
		{
			get { return _hasAtmosphere; }
			set { SetProperty(ref _hasAtmosphere, value); }
		}

		/// <summary>
		/// A replacement layout object gets its positions only when RecalculateOrderIndex next runs
		/// for this data. Until then, its indexes keep their initial values.
		/// </summary>
		private ExportTxtVentsimLayoutOrder _layoutOrder;

		public ExportTxtVentsimLayoutOrder LayoutOrder
		{
			get { return _layoutOrder; }
			set { SetProperty(ref _layoutOrder, value); }
		}

		/// <summary>
		/// Recalculates the layout on any property change and then calls the base method, so
		/// ExportTxtDataVentsim raises its change notifications as usual.
		/// </summary>
		public override void OnPropertyChanged(string propertyName)
		{
			// The null check is needed because the base constructor or earlier setters can trigger
			// this before LayoutOrder is assigned.
			LayoutOrder?.RecalculateOrderIndex(this);
			// The base call comes after the renumbering, so anything notified of this change
			// already sees the updated positions.
			base.OnPropertyChanged(propertyName);
		}

		public ExportTxtDataVentsim()
		{
			// LayoutOrder is created first, so each flag set below updates the indexes as it goes.
			LayoutOrder = new ExportTxtVentsimLayoutOrder();
			// Turning on a flag renumbers every enabled column after it in the sequence. Once
			// HasRibId and HasStartXCoordinate are set, RibIdIndex is 1 and StartXCoordinateIndex
			// is 2, whatever the other flags are, because these two come first.
			HasRibId = true;
			HasStartXCoordinate = true;
			HasStartYCoordinate = true;
			HasStartZCoordinate = true;
			HasStartX2Coordinate = true;
			HasStartY2Coordinate = true;
			HasStartZ2Coordinate = true;
			// ConsiderJumpers and ConsiderTractionSource have no column in RecalculateOrderIndex,
			// so setting them to false removes no position.
			ConsiderJumpers = false;
			ConsiderTractionSource = false;
			// If every other flag were off, these settings would give RibWidth 8, RibHeight 9,
			// KFactor 10, Fan 11, Atmosphere 12 and Layers 13, following the seven identifier and
			// coordinate columns.
			HasRibHeight = true;
			HasRibWidth = true;
			HasKFactor = true;
			HasFan = true;
			HasAtmosphere = true;
			// Turning this flag on during construction leaves LayersIndex equal to the number of
			// columns enabled once construction ends.
			HasRibLayer = true;
			// Resistance is exported by default in the AirResistanceNS2M8Unit unit.
			RibResistanceUnit = new AirResistanceNS2M8Unit();
		}
	}
}

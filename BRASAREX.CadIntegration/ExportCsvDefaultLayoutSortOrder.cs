/*
 * Two layout objects turn the column switches of an ExportStringDataDefault into 1-based CSV
 * column positions, one for vertex rows and one for rib rows. Each RecalculateOrderIndex walks the
 * switches in a fixed order and counts up only for enabled columns, so the positions stay dense
 * and follow that order. Neither class resets the index of a disabled column, so a consumer must
 * check the matching switch on the data before trusting an index. Position property columns get
 * their own counter only while their group flag is set, and jumper and traction source columns get
 * constant positions under their flags.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Gives each enabled vertex column a 1-based position in a fixed order; disabled columns keep
    /// their last index.
    /// </summary>
    public sealed class ExportCsvDefaultVertexLayoutOrder : NotifyObject
    {
        /// <summary>
        /// Position of the vertex id column; it stays 0 until a recalculation sees the column
        /// enabled, because the backing field starts at 0 and nothing else assigns it here.
        /// </summary>
        public int VertexIdIndex
        {
            get => _vertexIdIndex;
            set => SetProperty(ref _vertexIdIndex, value);
        }

        public int XCoordinateIndex
        {
            get => _xCoordinateIndex;
            set => SetProperty(ref _xCoordinateIndex, value);
        }

        public int YCoordinateIndex
        {
            get => _yCoordinateIndex;
            set => SetProperty(ref _yCoordinateIndex, value);
        }

        public int ZCoordinateIndex
        {
            get => _zCoordinateIndex;
            set => SetProperty(ref _zCoordinateIndex, value);
        }

        public int AtmosphereIndex
        {
            get => _atmosphereIndex;
            set => SetProperty(ref _atmosphereIndex, value);
        }

        /// <summary>
        /// Example: with vertex id off and X, Y, Z and atmosphere on, X is 1, Y 2, Z 3, atmosphere
        /// 4, and VertexIdIndex keeps whatever it held before.
        /// </summary>
        public void RecalculateOrderIndex(ExportStringDataDefault data)
        {
            // Starts at 0 and increments before assignment, so the first enabled column gets 1.
            var index = 0;
            // Each check increments only when its column is on, so the positions stay dense: with
            // all five on they run 1 to 5, and with none on no property is written and every index
            // keeps its old value.
            if (data.HasVertexId)
            {
                index++;
                VertexIdIndex = index;
            }

            if (data.HasXCoordinate)
            {
                index++;
                XCoordinateIndex = index;
            }

            if (data.HasYCoordinate)
            {
                index++;
                YCoordinateIndex = index;
            }

            if (data.HasZCoordinate)
            {
                index++;
                ZCoordinateIndex = index;
            }

            // Atmosphere is checked last, so whenever it is on its index equals the number of
            // enabled vertex columns.
            if (data.HasAtmosphere)
            {
                index++;
                AtmosphereIndex = index;
            }
        }

        /// <summary>
        /// Backing fields start at 0, a value no recalculation assigns, so 0 marks a column that
        /// has never been numbered since construction.
        /// </summary>
        private int _vertexIdIndex;
        private int _xCoordinateIndex;
        private int _yCoordinateIndex;
        private int _zCoordinateIndex;
        private int _atmosphereIndex;
    }

    /// <summary>
    /// Gives each enabled rib column a 1-based position in the fixed order below; indexes of
    /// switched-off columns are left stale, not cleared.
    /// </summary>
    public sealed class ExportCsvDefaultLayoutOrder : ExportCsvLayoutOrderBase
    {
        /// <summary>
        /// RecalculateOrderIndex below does not write the X, Y, Z or join indexes; they hold only
        /// what callers set, 0 by default.
        /// </summary>
        public int XCoordinateIndex
        {
            get => _xCoordinateIndex;
            set => SetProperty(ref _xCoordinateIndex, value);
        }

        public int YCoordinateIndex
        {
            get => _yCoordinateIndex;
            set => SetProperty(ref _yCoordinateIndex, value);
        }

        public int ZCoordinateIndex
        {
            get => _zCoordinateIndex;
            set => SetProperty(ref _zCoordinateIndex, value);
        }

        public int JoinIndex
        {
            get => _joinIndex;
            set => SetProperty(ref _joinIndex, value);
        }

        public int NameIndex
        {
            get => _nameIndex;
            set => SetProperty(ref _nameIndex, value);
        }

        public int LengthIndex
        {
            get => _lengthIndex;
            set => SetProperty(ref _lengthIndex, value);
        }

        public int TypeIndex
        {
            get => _typeIndex;
            set => SetProperty(ref _typeIndex, value);
        }

        public int CrossAreaIndex
        {
            get => _crossAreaIndex;
            set => SetProperty(ref _crossAreaIndex, value);
        }

        public int PerimeterIndex
        {
            get => _perimeterIndex;
            set => SetProperty(ref _perimeterIndex, value);
        }

        /// <summary>
        /// Rib id is checked first in RecalculateOrderIndex, so whenever it is on it always gets
        /// position 1.
        /// </summary>
        public int RibIdForRibIndex
        {
            get => _ribIdForRibIndex;
            set => SetProperty(ref _ribIdForRibIndex, value);
        }

        public int ResistanceIndex
        {
            get => _resistanceIndex;
            set => SetProperty(ref _resistanceIndex, value);
        }

        public int LayerIndex
        {
            get => _layerIndex;
            set => SetProperty(ref _layerIndex, value);
        }

        /// <summary>
        /// Part of the rib sequence, unlike the PositionProps and later position columns, which
        /// RefreshPositionPropertiesIndexes numbers in their own sequence.
        /// </summary>
        public int PositionIdIndex
        {
            get => _positionIdIndex;
            set => SetProperty(ref _positionIdIndex, value);
        }

        /// <summary>
        /// Numbered first in the position sequence, so it gets 1 whenever it is on.
        /// </summary>
        public int PositionPropsIdIndex
        {
            get => _positionPropsIdIndex;
            set => SetProperty(ref _positionPropsIdIndex, value);
        }
        
        public int PositionPropsCoordXIndex
        {
            get => _positionPropsCoordXIndex;
            set => SetProperty(ref _positionPropsCoordXIndex, value);
        }
        
        public int PositionPropsCoordYIndex
        {
            get => _positionPropsCoordYIndex;
            set => SetProperty(ref _positionPropsCoordYIndex, value);
        }
        
        public int PositionPropsCoordZIndex
        {
            get => _positionPropsCoordZIndex;
            set => SetProperty(ref _positionPropsCoordZIndex, value);
        }

        public int PositionNumberIndex
        {
            get => _positionNumberIndex;
            set => SetProperty(ref _positionNumberIndex, value);
        }
        
        public int PositionNameIndex
        {
            get => _positionNameIndex;
            set => SetProperty(ref _positionNameIndex, value);
        }
        
        public int PositionTypeIndex
        {
            get => _positionTypeIndex;
            set => SetProperty(ref _positionTypeIndex, value);
        }

        public int PositionBorderColorIndex
        {
            get => _positionBorderColorIndex;
            set => SetProperty(ref _positionBorderColorIndex, value);
        }

        public int StartVertexIdIndex
        {
            get => _startVertexIdIndex;
            set => SetProperty(ref _startVertexIdIndex, value);
        }

        public int EndVertexIdIndex
        {
            get => _endVertexIdIndex;
            set => SetProperty(ref _endVertexIdIndex, value);
        }

        /// <summary>
        /// Declared last but numbered between perimeter and resistance, so the declaration order
        /// here does not match the column order.
        /// </summary>
        public int QIndex
        {
            get => _qIndex;
            set => SetProperty(ref _qIndex, value);
        }
        
        /// <summary>
        /// Position columns are numbered in their own sequence from 1, separate from the rib
        /// columns.
        /// </summary>
        private void RefreshPositionPropertiesIndexes(ExportStringDataDefault data)
        {
            // Example: with CoordX and Name off and the other six on, Id gets 1, CoordY 2, CoordZ
            // 3, Number 4, Type 5 and BorderColor 6.
            var index = 0;
            if (data.HasPositionPropsId)
            {
                // Pre-increment: the first enabled column receives 1, the next 2, and so on.
                PositionPropsIdIndex = ++index;
            }

            if (data.HasPositionPropsCoordX)
            {
                PositionPropsCoordXIndex = ++index;
            }

            if (data.HasPositionPropsCoordY)
            {
                PositionPropsCoordYIndex = ++index;
            }

            if (data.HasPositionPropsCoordZ)
            {
                PositionPropsCoordZIndex = ++index;
            }

            if (data.HasPositionNumber)
            {
                PositionNumberIndex = ++index;
            }

            if (data.HasPositionName)
            {
                PositionNameIndex = ++index;
            }

            if (data.HasPositionType)
            {
                PositionTypeIndex = ++index;
            }

            // Border colour is checked last, so when it is on its index equals the count of
            // enabled position columns, at most 8.
            if (data.HasPositionBorderColor)
            {
                PositionBorderColorIndex = ++index;
            }
        }

        /// <summary>
        /// Example: with start vertex id and name off and every other rib column on, rib id is 1,
        /// end vertex id 2, length 3, type 4, and so on.
        /// </summary>
        public void RecalculateOrderIndex(ExportStringDataDefault data)
        {
            // The counter is local, so each call restarts at 1 and repeated calls with the same
            // switches produce the same indexes.
            var index = 0;
            if (data.HasRibIdForRib)
            {
                RibIdForRibIndex = ++index;
            }

            if (data.HasStartVertexId)
            {
                StartVertexIdIndex = ++index;
            }

            if (data.HasEndVertexId)
            {
                EndVertexIdIndex = ++index;
            }

            if (data.HasRibName)
            {
                NameIndex = ++index;
            }

            if (data.HasRibLength)
            {
                LengthIndex = ++index;
            }

            if (data.HasRibType)
            {
                TypeIndex = ++index;
            }

            if (data.HasRibCrossArea)
            {
                CrossAreaIndex = ++index;
            }

            if (data.HasRibPerimeter)
            {
                PerimeterIndex = ++index;
            }

            if (data.HasRibQ)
            {
                QIndex = ++index;
            }

            if (data.HasRibResistance)
            {
                ResistanceIndex = ++index;
            }

            if (data.HasRibLayer)
            {
                LayerIndex = ++index;
            }

            // Position id closes the rib sequence: with all twelve rib switches on it gets 12.
            if (data.HasPositionId)
            {
                PositionIdIndex = ++index;
            }

            // Position columns are numbered only while the group is on; otherwise their old
            // indexes stay.
            if (data.ConsiderPositionProperties)
            {
                // Runs after the rib numbering but starts its own counter at 1, so position
                // indexes overlap rib indexes; a reader must know which sequence an index belongs
                // to.
                RefreshPositionPropertiesIndexes(data);
            }

            if (data.ConsiderJumpers)
            {
                // Jumper and traction source columns use fixed positions independent of the other
                // switches.
                ConsiderJumpersRibIdIndex = 1;
                // These are constants, so repeated calls rewrite the same numbers; with
                // ConsiderJumpers off the four indexes are left as they were.
                ConsiderJumpersOffsetIndex = 2;
                ConsiderJumpersTypeIndex = 3;
                ConsiderJumpersResistanceIndex = 4;
            }

            if (data.ConsiderTractionSource)
            {
                // Like the jumper block, this block writes fixed values 1 to 3 and touches nothing
                // when ConsiderTractionSource is false, so these positions also overlap the rib
                // sequence.
                ConsiderTractionSourceIndex = 1;
                ConsiderTractionSourceOffsetIndex = 2;
                ConsiderTractionSourcePressureIndex = 3;
            }
        }

        /// <summary>
        /// All index fields start at 0; only the indexes that a recalculation numbers ever move off
        /// 0 unless a caller sets them.
        /// </summary>
        private int _xCoordinateIndex;
        private int _yCoordinateIndex;
        private int _zCoordinateIndex;
        private int _joinIndex;
        private int _nameIndex;
        private int _lengthIndex;
        private int _typeIndex;
        private int _crossAreaIndex;
        private int _perimeterIndex;
        private int _ribIdForRibIndex;
        private int _resistanceIndex;
        private int _layerIndex;
        private int _positionIdIndex;
        private int _positionPropsIdIndex;
        private int _positionPropsCoordXIndex;
        private int _positionPropsCoordYIndex;
        private int _positionPropsCoordZIndex;
        private int _positionNumberIndex;
        private int _positionNameIndex;
        private int _positionTypeIndex;
        private int _positionBorderColorIndex;
        private int _startVertexIdIndex;
        private int _endVertexIdIndex;
        private int _qIndex;
    }
}

/*
 * View model that presents a position node with its name, description and border and background
 * brushes. The description is cached at construction and replaced only through RefreshDescription,
 * which raises a change notification. The name and brushes are recomputed from the node on every
 * read. The outer border and its white background appear only for positions whose ventilation type
 * is Reversed.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;

namespace BRASAREX.EmergencyPlan
{
    public class PositionWithNameVM : ViewModelBase
    {
        private string _description;

        public PositionWithNameVM(INode position)
        {
            Position = position ?? throw new ArgumentNullException(nameof(position));
            _description = PositionProperties.Description(Position);
        }

        public INode Position { get; }

        public Guid Id => Position.Id;

        public string DisplayName => PositionProperties.Name(Position);
        public string Description => _description;

        /// <summary>
        /// Transparent unless the position is reversed. Otherwise the template's RefLinesColor is
        /// turned into a string and parsed by BrushConverter, giving a new brush on each read.
        /// </summary>
        public Brush OuterBorderBrush
        {
            get
            {
                if (PositionProperties.VentType(Position) != VentTypes.Reversed)
                {
                    return Brushes.Transparent;
                }
                var outerBrushColor = Position.Template.RefLinesColor.ToString();
                return new BrushConverter().ConvertFrom(outerBrushColor) as Brush;           
            }
        }
        public Brush InnerBorderBrush
        {
            get
            {
                var innerBrushColor = Position.Template.RefLinesColor.ToString();
                return new BrushConverter().ConvertFrom(innerBrushColor) as Brush;
            }
        }
        public Brush InnerBrushBackground
        {
            get
            {
                var brushColor = PositionProperties.Background(Position).ToString();
                return new BrushConverter().ConvertFrom(brushColor) as Brush;
            }
        }
	    /// <summary>
	    /// The comparison is by reference, which holds because OuterBorderBrush returns the
	    /// Brushes.Transparent instance itself for non-reversed positions; reversed positions get
	    /// white.
	    /// </summary>
	    public Brush OuterBorderBackground
	    {
		    get
		    {
				var brushColor = Brushes.White;
				if (OuterBorderBrush == Brushes.Transparent)
				{
					brushColor = Brushes.Transparent;
				}
			   return new BrushConverter().ConvertFrom(brushColor.ToString()) as Brush;
		    }
	    }

		/// <summary>
		/// Replaces the cached text and raises PropertyChanged so that bindings read Description
		/// again.
		/// </summary>
		public void RefreshDescription(string description)
        {
            _description = description;
            RaisePropertyChanged(nameof(Description));
        }
	}
}

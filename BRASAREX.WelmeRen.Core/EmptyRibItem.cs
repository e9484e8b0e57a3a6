/*
 * Defines a rib item template that draws nothing and has no icon, whose boolean flags decide which
 * property queries report as enabled. HasPropertyEnabled and Value answer for the flags and the
 * air component type id themselves, and pass every other property name on to the base template.
 * The fixed code, category, empty render and fixed perimeter give the item a placeholder shape on
 * the canvas.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
	public class EmptyRibItem : RibItemTemplateBase
	{
		private string _displayName = "Пустой символ";

		public bool IsAlignedAlongSegment { get; set; }

		public bool IsBulkhead { get; set; }

		public bool IsSeal { get; set; }

		public bool IsNotPassable { get; set; }

		public bool IsFan { get; set; }

		public bool IsPump { get; set; }

		public bool IsValve { get; set; }

		public bool IsDrawThroughInstallation { get; set; }

		public bool IsAutomaticDoor { get; set; }

		public bool IsStation { get; set; }

		public Guid? AirComponentTypeId { get; set; }

		/// <summary>
		/// A disabled item reports every property as disabled. Otherwise a match needs both the
		/// property name and its flag: IsFanProperty with IsFan false does not return false here
		/// but falls through to the base check.
		/// </summary>
		public override bool HasPropertyEnabled(string propertyName)
		{
			if (IsDisabled)
			{
				return false;
			}

			if (propertyName == IsBulkheadProperty && IsBulkhead)
			{
				return true;
			}

			if (propertyName == IsSealProperty && IsSeal)
			{
				return true;
			}

			if (propertyName == IsFanProperty && IsFan)
			{
				return true;
			}

			if (propertyName == IsPumpProperty && IsPump)
			{
				return true;
			}

			if (propertyName == IsValveProperty && IsValve)
			{
				return true;
			}

			// The booster fan property name is answered by the IsDrawThroughInstallation flag, not
			// by a flag of its own.
			if (propertyName == IsBoosterFanProperty && IsDrawThroughInstallation)
			{
				return true;
			}

			if (propertyName == IsAlignedAlongSegmentProperty && IsAlignedAlongSegment)
			{
				return true;
			}

			if (propertyName == IsAutomaticDoorProperty && IsAutomaticDoor)
			{
				return true;
			}

			if (propertyName == IsStationProperty && IsStation)
			{
				return true;
			}

			if (propertyName == IsNotPassableProperty && IsNotPassable)
			{
				return true;
			}

			return base.HasPropertyEnabled(propertyName);
		}

		public override object Value(string propertyName)
		{
			// The nullable id is returned as it is, so callers may receive null for this property.
			if (propertyName == AirComponentTypeProperty)
			{
				return AirComponentTypeId;
			}

			return base.Value(propertyName);
		}

		public override int Code => 0;
		public override string OriginalDisplayName => _displayName;
		/// <summary>
		/// Null is rejected, so OriginalDisplayName cannot become null through this method.
		/// </summary>
		public void SetOriginalDisplayName(string displayName)
		{
			if (displayName == null)
			{
				throw new ArgumentNullException(nameof(displayName));
			}

			_displayName = displayName;
		}
		public override string CategoryName => "Нет";
		public override ImageSource IconSource => null;
		public override void OnRender(DrawingContext ctx){}
		public override Guid? CreationModeId => null;
		public override IRibItemTemplate Copy()
		{
			return new EmptyRibItem();
		}
		
		/// <summary>
		/// A 20 by 20 box centred on the origin, from -10 to 10 on each axis, gives bounds and hit
		/// testing an area even though OnRender draws nothing.
		/// </summary>
		public override Rect Perimeter()
		{
			return new Rect(-10, -10, 20, 20);
		}

		public override bool IsVisible => true;

	}
}

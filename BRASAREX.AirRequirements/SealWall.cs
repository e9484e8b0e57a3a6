/*
 * Holds the editable data of a seal wall under a new random Id. Setters silently ignore null names
 * and non-positive pressure or flow, so DeltaP keeps its default of 50 Pa in mm of water column
 * and Q keeps 1 until a positive value arrives.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	class SealWall
	{
		private string _displayName = "";
		private double _deltaP = Conversions.FromPascalToMmWaterColumn(50);
		private double _q = 1;

		public SealWall()
		{
			Id = Guid.NewGuid();
		}

		public Guid Id { get; set; }

		public string DisplayName
		{
			get { return _displayName ?? ""; }
			set
			{
				if (value == null) return;
				// Replaces '#', ';', '^' and '*' with spaces and then trims, so " A#1 " becomes "A
				// 1".
				_displayName = value.Replace('#', ' ').Replace(';', ' ').Replace('^', ' ').Replace('*', ' ').Trim();
			}
		}

		public SealWallTypes WallType { get; set; }

		public double DeltaP
		{
			get { return _deltaP; }
			set
			{
				// Zero or negative input leaves the previous pressure in place rather than
				// throwing.
				if (value <= 0) return;
				_deltaP = value;
			}
		}

		public double Q
		{
			get { return _q; }
			set
			{
				if (value <= 0) return;
				_q = value;
			}
		}

		public SealWallSurfaces Surface { get; set; }
	}
}

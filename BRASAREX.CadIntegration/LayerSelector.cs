/*
 * Maps an elevation to a layer id using a minimum elevation stored per layer. The pairs are kept
 * in a list sorted by elevation from highest to lowest. Layer returns the first layer whose
 * minimum is at or below the elevation, and otherwise the lowest one. The pairs can be saved to
 * and loaded from a string of "elevation#id" entries separated by ';'.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BRASAREX.CadIntegration
{
	internal class LayerSelector
	{
		public IEnumerable<Tuple<double, Guid>> LayerMinElevations
		{
			get { return _layerMinElevations; }
		}

		public void Clear()
		{
			_layerMinElevations.Clear();
			_layers.Clear();
		}

		public void SetLayerMinElevation(Guid layerId, double minElevation)
		{
			if (!_layers.ContainsKey(layerId))
			{
				_layers.Add(layerId, minElevation);
			}
			else
			{
				_layers[layerId] = minElevation;
			}

			// The sorted list is rebuilt after every change so that Layer can scan it from the top
			// down.
			_layerMinElevations = _layers
				.Select(p => Tuple.Create(p.Value, p.Key))
				.OrderByDescending(t => t.Item1)
				.ToList();
		}

		public Guid? Layer(double elevation)
		{
			if (_layerMinElevations.Count == 0)
			{
				return null;
			}

			// With one layer, that layer is returned for any elevation.
			if (_layerMinElevations.Count == 1)
			{
				return _layerMinElevations[0].Item2;
			}

			// Example: minimums B=50 and A=0. An elevation of 60 returns B and 20 returns A. An
			// elevation of -5 matches neither and falls through to the last entry, A.
			for (var index = 0; index < _layerMinElevations.Count; index++)
			{
				if (elevation >= _layerMinElevations[index].Item1)
				{
					return _layerMinElevations[index].Item2;
				}
			}
			return _layerMinElevations.Last().Item2;
		}

		public string ConvertToString()
		{
			var sb = new StringBuilder();
			for (var index = 0; index < _layerMinElevations.Count; index++)
			{
				if (index > 0)
				{
					sb.Append(';');
				}

				var val = _layerMinElevations[index];
				// The invariant culture keeps '.' as the decimal mark, so LoadFromString can parse
				// the value back on any locale.
				sb.Append(val.Item1.ToString(CultureInfo.InvariantCulture));
				sb.Append('#');
				sb.Append(val.Item2);
			}
			return sb.ToString();
		}

		public void LoadFromString(string valueStr)
		{
			if (valueStr == null) throw new ArgumentNullException("valueStr");
			// The old contents are dropped before loading. Entries with fewer than two parts are
			// skipped, but an unparsable number or id throws.
			Clear();
			var levels = valueStr.Split(';');
			foreach (var level in levels)
			{
				var minElevationAndId = level.Split('#');
				if (minElevationAndId.Length >= 2)
				{
					var elevation = double.Parse(minElevationAndId[0], CultureInfo.InvariantCulture);
					var id = Guid.Parse(minElevationAndId[1]);
					SetLayerMinElevation(id, elevation);
				}
			}
		}

		private List<Tuple<double, Guid>> _layerMinElevations = new List<Tuple<double, Guid>>();
		private Dictionary<Guid, double> _layers = new Dictionary<Guid, double>();
	}
}

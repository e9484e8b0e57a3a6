using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Piecewise linear interpolation over a table of (key, value) pairs that is kept sorted by
	/// key.
	/// </summary>
	class ValueInterpolator
	{
		public ValueInterpolator(params Tuple<double, double>[] keyValues)
		{
			if (keyValues != null)
			{
				// For a duplicate key the first pair wins and later pairs with the same key are
				// ignored. A null array leaves the table empty.
				foreach (var tuple in keyValues)
				{
					if (!_keyValues.ContainsKey(tuple.Item1))
					{
						_keyValues.Add(tuple.Item1, tuple.Item2);
					}
				}
			}
		}

		readonly SortedDictionary<double, double> _keyValues = new SortedDictionary<double, double>();

		/// <summary>
		/// Вернуть максимальное значение, если рассчитываемое значения окажется больше максимального доступного
		/// </summary>
		public bool ReturnMaxValue { get; set; }

		/// <summary>
		/// Вернуть минимальное значение, если рассчитываемое значения окажется меньше минимального доступного
		/// </summary>
		public bool ReturnMinValue { get; set; }

		/// <summary>
		/// Максимальное значение
		/// </summary>
		public double MaxValue { get; set; }

		/// <summary>
		/// Минимальное значение
		/// </summary>
		public double MinValue { get; set; }

		/// <summary>
		/// Вычислить значение по переданным значениям
		/// </summary>
		/// <param name="key">Ключ, для которого требуется вычислить значение</param>
		public double Value(double key)
		{
			// An empty table always gives 0, whatever the clamping settings.
			if (!_keyValues.Any()) return 0.0;

			var firstKey = _keyValues.Keys.First();
			var lastKey = _keyValues.Keys.Last();
			// Keys outside the table clamp to the edge values, unless the matching Return flag
			// substitutes MinValue or MaxValue instead.
			if (key < firstKey) return ReturnMinValue ? MinValue : _keyValues.Values.First();
			if (key > lastKey) return ReturnMaxValue ? MaxValue : _keyValues.Values.Last();
			// A single key is matched exactly here, because the loop below needs at least two
			// keys.
			if (_keyValues.Count == 1) return _keyValues.Values.First();

			var from = 0.0;
			var to = 0.0;
			var dist1 = 0.0;
			var dist2 = 0.0;
			var keyValues = _keyValues.ToList();
			for (var i = 1; i < keyValues.Count; i++)
			{
				// This finds the first key at or above the requested key, which is the right end
				// of the bracketing pair. Example: with keys 0→10 and 4→30, key 1 gives
				// (10*3+30*1)/4 = 15.
				if (keyValues[i].Key >= key)
				{
					from = keyValues[i - 1].Value;
					to = keyValues[i].Value;
					dist2 = key - keyValues[i - 1].Key;
					dist1 = keyValues[i].Key - key;
					break;
				}
			}

			// The total distance can only be zero when adjacent keys are equal, and the dictionary
			// rules that out. In that case the result would be 0.
			return dist2 + dist1 > 0.0 ? ((from * dist1) + (to * dist2)) / (dist2 + dist1) : 0.0;
		}
	} // ValueInterpolator
} // BRASAREX.AirRequirements

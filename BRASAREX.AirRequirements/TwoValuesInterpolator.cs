using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Класс возвращает интерполированное значение из двух значений на основании координат требуемого значения
	/// </summary>
	/// <remarks>
	/// На указанной координате вычисляется значение, после чего так же вычисляется значение для другой координаты.
	/// Получившиеся два значения интерполируются в зависимости от того, какому из них ближе координата, на которой вычислялось значение в результате работы класса возвращается интерполированное значения.
	/// </remarks>
	class TwoValuesInterpolator
	{
	    /// <summary>
	    /// The constructor replaces this list with a sorted copy, so the initializer only matters
	    /// when nothing else is assigned.
	    /// </summary>
	    readonly List<Tuple<Point, Point, double>> _lines = new List<Tuple<Point, Point, double>>();

		/// <param name="largeKeysAbove">Большие значения над переданными парами координат</param>
		/// <param name="keys">Координаты, которым соответствует интерполируемое значение</param>
		public TwoValuesInterpolator(bool largeKeysAbove, params Tuple<Point, Point, double>[] keys)
		{
			// A null array is rejected, but an empty one is accepted; with no lines, Value always
			// returns 0.
			if (keys == null) throw new ArgumentNullException(nameof(keys));

		    // The sort direction controls the walk in Value. When large values lie above, lines go
		    // from the smallest value to the largest, and the first line the point is not above is
		    // taken as its upper bound. Keys with equal values keep their given order.
		    _lines = largeKeysAbove ? keys.OrderBy(p => p.Item3).ToList() : keys.OrderByDescending(p => p.Item3).ToList();
		}

		public double Value(double x, double y)
		{
		    var p = new Point(x, y);
		    for (var i = 0; i < _lines.Count; i++)
		    {
		        var line = _lines[i];
		        var p1 = line.Item1;
		        var p2 = line.Item2;
		        var v = line.Item3;

		        // The point is not interpolated while it lies above the current line. The walk
		        // moves on to the next line in the sorted order.
		        var above = p.PointIsAboveLine(p1, p2);
		        if(above) continue;

                // между тампонами в разные стороны - нужно вычислить
		        if (i <= 0) return v;

		        // Interpolation is weighted by inverse distance. The distance a to the current
		        // line weights the previous value, and the distance b to the previous line weights
		        // the current value. Example: with v_1=10, v=20, a=1 and b=3, the result is
		        // (10*1+20*3)/4 = 17.5, closer to v because the point is nearer the current line.
		        var pp0 = GeometryExtensions.ClosestPointToLine(p1, p2, p);
		        var a = p.DistanceTo(pp0);

		        var p1_1 = _lines[i - 1].Item1;
		        var p2_1 = _lines[i - 1].Item2;
		        var v_1 = _lines[i - 1].Item3;

		        var pp1 = GeometryExtensions.ClosestPointToLine(p1_1, p2_1, p);
		        var b = p.DistanceTo(pp1);

		        return b + a > 0.0 ? ((v_1 * a) + (v * b)) / (b + a) : v;
            }

		    // A point above every line gets the last value in the sorted order. An empty list
		    // gives 0.
		    return _lines.Count > 0 ? _lines[_lines.Count - 1].Item3 : 0.0;
		}
	} // TwoValuesInterpolator
} // BRASAREX.AirRequirements

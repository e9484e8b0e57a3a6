using System.Collections.Generic;
using System.Windows;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Участок, на котором КПД вентилятора постоянен
    /// </summary>
    class FanEfficiencyLine
    {
        /// <summary>
        /// Setter ignores values outside 0..1, so a rejected value leaves the previous efficiency,
        /// 0 on a new line.
        /// </summary>
        private double _efficiency;
        /// <summary>
        /// Points where the curve crosses this level going one way; the finder fills this list when
        /// efficiency falls below the level.
        /// </summary>
        private List<Point> _ascendingPoints = new List<Point>();
        /// <summary>
        /// Filled by the finder when efficiency rises above the level.
        /// </summary>
        private List<Point> _descendingPoints = new List<Point>();

        /// <summary>
        /// КПД постоянен на этом участке
        /// </summary>
        public double Efficiency
        {
            get => _efficiency;
            set
            {
                // Out-of-range values are dropped silently rather than throwing, so callers must
                // not rely on the assignment taking effect.
                if (value < 0 || value > 1) return;
                _efficiency = value;
            }
        }

        /// <summary>
        /// Список точек с возрастающим КПД
        /// </summary>
        public IEnumerable<Point> AscendingPoints { get => _ascendingPoints.AsReadOnly(); }

        /// <summary>
        /// Список точек с убывающим КПД
        /// </summary>
        public IEnumerable<Point> DescendingPoints { get => _descendingPoints.AsReadOnly(); }

        /// <summary>
        /// Общее количество точек на этом участке (по возрастающему и убывающему КПД)
        /// </summary>
        public int TotalPointCount
        {
            get => _ascendingPoints.Count + _descendingPoints.Count;
        }

        /// <summary>
        /// Регистрация точки с возрастающим КПД
        /// </summary>
        /// <param name="point">точка</param>
        public void AddAscendingPoint(Point point)
        {
            _ascendingPoints.Add(point);
        }

        /// <summary>
        /// Регистрация точки с убывающим КПД
        /// </summary>
        /// <param name="point">точка</param>
        public void AddDescendingPoint(Point point)
        {
            _descendingPoints.Add(point);
        }

        /// <summary>
        /// Удаление всех данных о точках
        /// </summary>
        public void Clear()
        {
            _ascendingPoints.Clear();
            _descendingPoints.Clear();
        }

        /// <summary>
        /// Строковое представление класса
        /// </summary>
        /// <returns>строка</returns>
        public override string ToString()
        {
            // The labels low and high count the ascending and descending lists respectively.
            return $"{Efficiency}: low = {_ascendingPoints.Count}, high = {_descendingPoints.Count}";
        }
    }
}

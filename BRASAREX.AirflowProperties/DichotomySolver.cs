using System;

namespace BRASAREX.AirflowProperties
{

    /// <summary>
    /// Класс, способный решать системы уравнений для конфузоров с нелинейным законом сопротивления
    /// </summary>
    public class DichotomySolver
    {
        public DichotomySolver()
        {
            MaxError = MinError;
        }

        /// <summary>
        /// Also the default tolerance set by the constructor.
        /// </summary>
        public const double MinError = 0.00001;

        private double _maxError;

        /// <summary>
        /// Необходимая точность вычислений. Не может быть меньше <see cref="MinError"/>
        /// </summary>
        public double MaxError
        {
            get
            {
                // The getter reports at least MinError, and Solve compares against this value.
                if (_maxError < MinError)
                {
                    return MinError;
                }
                return _maxError;
            }
            set
            {
                _maxError = value;
            }
        }
 
        /// <summary>
        /// Корень, найденный при решении
        /// </summary>
        public double Root
        {
            get;
            set;
        }

        /// <summary>
        /// Решает алгебраическую задачу f(x) = 0 методом половинного деления
        /// </summary>
        /// <param name="function">алгебраическая функция, вычисляющая значения в точке. Во-первых, она должена иметь корни. Во-вторых, она может не иметь корни в данном диапазоне аргументов</param>
        /// <param name="minValue">минимальное вычисляемое значение</param>
        /// <param name="maxValue">максимальное вычисляемое значение</param>
        /// <returns>true - решения найдены или можно пренебречь случаем вхождения корня в указанный интервал, false - могут быть ложные ответы</returns>
        public bool Solve(Func<double, double> function, double minValue, double maxValue)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }
            var q1 = minValue;
            var q2 = maxValue;

            double f1 = 0;
            double f2 = 0;
            // Stops when the function values at the two ends differ by no more than the tolerance,
            // not when the interval is narrow.
            do
            {
                f1 = function(q1);
                f2 = function(q2);
                double q0 = (q1 + q2) / 2.0;
                var f0 = function(q0);
                // Keeps the half with a sign change, checking the left half first; with no sign
                // change on either side it returns false and Root keeps its previous value.
                if (f1 * f0 <= 0)
                {
                    q2 = q0;
                }
                else if (f2 * f0 < 0)
                {
                    q1 = q0;
                }
                else
                {
                    return false;
                }

            } while (Math.Abs(f1 - f2) > MaxError);
            // Root is the midpoint of the final bracket.
            Root = (q1 + q2) / 2.0;
            return true;
        }
    }
}

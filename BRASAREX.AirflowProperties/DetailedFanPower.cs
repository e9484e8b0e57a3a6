using System;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Класс, описывающий механическую мощность шахтного вентилятора
    /// </summary>
    public abstract class FanPower
    {
        /// <summary>
        /// Признак того, что расчетное направление струи не совпадает с входным в вентилятор
        /// </summary>
        public bool IsReversed;

        /// <summary>
        /// Минимально возможное значение расхода воздуха в мощностном измерении
        /// </summary>
        public abstract double MinQ { get; }

        /// <summary>
        /// Максимально возможное количество воздуха, при котором можно вычислить мощность
        /// </summary>
        public abstract double MaxQ { get; }

        /// <summary>
        /// Внутренний метод вычисления мощности
        /// </summary>
        /// <param name="q">Расход воздуха - должен быть всегда больше либо равен 0</param>
        protected abstract double PowerInternal(double q);

        /// <summary>
        /// Вычисляет мощность центробежного вентилятора 
        /// </summary>
        /// <param name="q">расход воздуха</param>
        public double Power(double q)
        {
            // When the fan is mounted against the calculated flow direction the flow sign is
            // flipped before evaluating the curve.
            var direction = IsReversed ? -1 : 1;
            return PowerInternal(direction * q);
        }

        /// <summary>
        /// Вычисляет мощность центробежного вентилятора без учета изменения направления воздуха
        /// </summary>
        /// <param name="q">расход воздуха</param>
        public double PowerWithoutDirection(double q)
        {
            return PowerInternal(q);
        }
    }

    /// <summary>
    /// Мощность шахтного вентилятора - вычисляется по параболе
    /// </summary>
    public class DetailedFanPower : FanPower
    {
        private readonly ParabollaFunction _function;
        private readonly double _speed;
        private readonly double _minQ;
        private readonly double _maxQ;

        /// <summary>
        /// Число оборотов вентилятора, при которых вычисляется мощность
        /// </summary>
        public double Speed
        {
            get
            {
                return _speed;
            }
        }

        public override double MinQ
        {
            get { return _minQ < _maxQ ? _minQ : _maxQ; }
        }

        public override double MaxQ
        {
            get { return _maxQ > _minQ ? _maxQ : _minQ; }
        }

        public DetailedFanPower(ParabollaFunction function, double speed, double minQ, double maxQ)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }
            _function = function;
            _speed = speed;
            _minQ = minQ;
            _maxQ = maxQ;
        }

        protected override double PowerInternal(double q)
        {
            // Outside [minQ, maxQ] the power is held at the edge value; inside, negative curve
            // values are clamped to 0.
            if (q < _minQ) return _function.Calculate(_minQ);
            if (q > _maxQ) return _function.Calculate(_maxQ);

            var calculateResult = _function.Calculate(q);
            return calculateResult > 0 ? calculateResult : 0;
        }
    }
}

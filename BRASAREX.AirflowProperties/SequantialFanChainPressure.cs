using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Класс, описывающий давление цепочки последовательно расположенных завихрителей
    /// </summary>
    /// <remarks>
    /// Данный класс не выставляет себя наружу - АРП цепочки завихрителей эквивалентна одному завихрителю
    /// </remarks>
    public class SequantialFanChainPressure : FanPressure
    {
        private readonly List<FanPressure> _fans = new List<FanPressure>();

        public SequantialFanChainPressure(Guid ribId)
            : base(ribId)
        {
        }

        /// <summary>
        /// Минимально допустимое значение расхода воздуха при заданном числе оборотов
        /// </summary>
        /// <remarks>
        /// Т.к. данный класс описывает только те ветви, в которых завихрители расположены последовательно, значит, что расход воздуха может лежать в диапазоне
        /// MinQ > Max{MinQ} .. MaxQ < Min{MaxQ}
        /// </remarks>
        public override double MinQ
        {
            get
            {
                // In series every fan carries the same flow, so the working range is the
                // intersection of the ranges; Max and Min throw on an empty chain.
                return _fans.Max(f => f.MinQ);
            }
        }

        /// <see cref="MinQ"/>
        public override double MaxQ
        {
            get
            {
                return _fans.Min(f => f.MaxQ);
            }
        }

        /// <summary>
        /// Перечисление, указывающее завихрители, составляющие цепочку
        /// </summary>
        public IEnumerable<FanPressure> Fans
        {
            get
            {
                return _fans.AsReadOnly();
            }
        }
        
        /// <summary>
        /// Включить в цепочку указанный завихритель
        /// </summary>
        /// <param name="pressure"></param>
        public void AddFan(FanPressure pressure)
        {
            if (pressure == null)
            {
                throw new ArgumentNullException("pressure");
            }
            // Duplicates are ignored, so a fan contributes its pressure only once.
            if (!_fans.Contains(pressure))
            {
                _fans.Add(pressure);
            }
        }

        /// <summary>
        /// Удаляет все завихрители из цепочки
        /// </summary>
        public void ClearAll()
        {
            _fans.Clear();
        }

        /// <summary>
        /// Идентификатор цепочки завихрителей
        /// </summary>
        /// <remarks>
        /// Т.к. данный класс не выставляет себя наружу, используется идентификатор первого по порядку завихрителя
        /// </remarks>
        public override Guid FanId()
        {
            // An empty chain reports Guid.Empty.
            return _fans.Count > 0 ? _fans[0].FanId() : Guid.Empty;
        }

        /// <summary>
        /// Вычисляет результирующее давление цепочки последовательно расположенных вентиляторных установок
        /// </summary>
        /// <param name="airQ">расход воздуха</param>
        /// <param name="deltaP"></param>
        /// <returns></returns>
        protected override double PressureInternal(double airQ, double deltaP = 0)
        {
            // Fans in series add their pressures at the common flow; an empty chain gives 0.
            return _fans.Sum(f => f.Pressure(airQ, deltaP));
        }

        protected override double PressureDerivativeInternal(double airQ)
        {
            return _fans.Sum(f => f.PressureDerivative(airQ));
        }

        /// <summary>
        /// Расход воздуха, идущий через завихритель с конфузором
        /// </summary>
        /// <param name="ribQ">Расход воздуха в ветви</param>
        /// <remarks>
        /// За данную ветвь может отвечать только цепочка завихрителей с конфузором
        /// </remarks>
        public override double FanQ(double ribQ)
        {
            // Only the first fan's split is used, so a confuser fan must be added first for its
            // fan flow to be reported.
            return _fans.Count > 0 ? _fans[0].FanQ(ribQ) : ribQ;
        }
        
        /// <summary>
        /// Свойство, показывающее имеется ли остановка
        /// </summary>
        public override bool IsStopped
        {
            get
            {
                if (!_fans.Any())
                {
                    return false;
                }
                // The chain counts as stopped only when every fan is stopped; an empty chain is
                // not stopped.
                return _fans.All(f => f.IsStopped);
            }
        }
    }
}

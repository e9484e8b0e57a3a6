using System;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Аэродинамическая выработка.
    /// </summary>
    public class AiredRib : Rib<AiredNode>
    {
        /// <summary>
        /// Ускорение свободного падения, м/с2
        /// </summary>
        public const double G = 9.81;

        /// <summary>
        /// Коэффициент местных сопротивлений
        /// </summary>
        public double ResistanceCoefficient;

        /// <summary>
        /// Координаты направления в узле начальной выработки.
        /// Направление выработки в узле - вычисляется как
        /// вектор от центра узла до координат выработки без комментарных точек.
        /// </summary>
        public Vector3D FromNodeDirection;

        /// <summary>
        /// Координаты направления в узле конечной выработки.
        /// </summary>
        public Vector3D ToNodeDirection;

        /// <summary>
        /// Функция расчета дополнительного сопротивления выработки
        /// </summary>
        public Func<AiredRib, double> ExtraResistance;

        /// <summary>
        /// "Жесткое" сопротивление выработки, без учета ExtraResistance
        /// (т.е. реально задаваемая пользователем сопротивление).
        /// </summary>
        public double FixedResistance;

        /// <summary>
        /// Плошадь сечения выработки, м2
        /// </summary>
        public double CrossArea;

        /// <summary>
        /// Периметр выработки, м
        /// </summary>
        public double Perimeter;

        /// <summary>
        /// Длина выработки
        /// </summary>
        public double Length;

        /// <summary>
        /// Аэродинамическая выработка исключена из состава
        /// тупиковой сети 3-го типа.
        /// </summary>
        public bool ExcludedFromModeling;

        /// <summary>
        /// Добавочная (к основной) депрессия выработки, Па.
        /// </summary>
        public double AdditionalPressureDelta;

        /// <summary>
        /// Температура очага пожара, если очаг пожара находится в данной выработке.
        /// </summary>
        public double? FireTemperature;

        /// <summary>
        /// Инициализация экземпляра.
        /// </summary>
        public AiredRib()
        {
            // A small positive default keeps the resistance above zero for a rib the user has not
            // set.
            FixedResistance = 1e-9;
            Q = 0.0;
        }

        /// <summary>
        /// Температура возддуха в данной выработке. ProphyInteractive не использует это свойство,
        /// оно может использоваться для кеширования вычисленного результата (для
        /// того чтобы исключить необходимсть повторного расчета).
        /// </summary>
        public double CalculatedTemperature { get; set; }

        #region Методы управления содержимым

        /// <summary>
        /// Скопировать информацию об этой выработке в другую выработку.
        /// </summary>
        /// <param name="ribCopy">Выработка-приемник копируемой информации.</param>
        public override void CopyTo(RibBase ribCopy)
        {
            if (ribCopy == null)
            {
                throw new ArgumentNullException("ribCopy");
            }

            // копируем данные базового класса:
            base.CopyTo(ribCopy);

            if (ribCopy is AiredRib)
            {
                AiredRib rib = (AiredRib)ribCopy;

                // FireTemperature and CalculatedTemperature are not copied. ExtraResistance is
                // shared as the same delegate, so it still acts on whichever rib it is called
                // with.
                rib.FixedResistance = FixedResistance;
                rib.ExtraResistance = ExtraResistance;
                rib.FanPressure = FanPressure;
                rib.Q = Q;
                rib.CrossArea = CrossArea;
                rib.Perimeter = Perimeter;
                rib.Length = Length;
                rib.ExcludedFromModeling = ExcludedFromModeling;
                rib.AdditionalPressureDelta = AdditionalPressureDelta;
                rib.ResistanceCoefficient = ResistanceCoefficient;
                rib.FromNodeDirection = FromNodeDirection;
                rib.ToNodeDirection = ToNodeDirection;
            }
        }

        /// <summary>
        /// Вычислить сопротивление выработки с учетом функции нормативного
        /// сопротивления
        /// </summary>
        /// <returns>Значение фактического сопротивления выработки</returns>
        public double Resistance()
        {
            // ExtraResistance is evaluated on every call, so its result can follow the rib's
            // current state such as Q.
            return FixedResistance + (ExtraResistance != null ? ExtraResistance(this) : 0.0);
        }

        /// <summary>
        /// Депрессия вентилятора (если в текущей выработке находится вентилятор)
        /// </summary>
        public FanPressure FanPressure { get; set; }

        /// <summary>
        /// Расход воздуха по выработке
        /// </summary>
        public double Q { get; set; }
        #endregion

        #region Вычисление местного аэродинамического сопротивления

        /// <summary>
        /// Вектор в 3D.
        /// </summary>
        public struct Vector3D
        {
            public double X;

            public double Y;

            public double Z;
        }

        /// <summary>
        /// Вычислить угол между направлениями в узле выработок.
        /// </summary>
        /// <param name="v1">первый вектор (декартовы координаты)</param>
        /// <param name="v2">второй вектор (декартовы координаты)</param>
        /// <returns>Угол в радианах</returns>
        public double CalculateAngle(Vector3D v1, Vector3D v2)
        {
            double sp = v1.X * v2.X + v1.Y * v2.Y + v1.Z * v2.Z;
            double lv1 = v1.X * v1.X + v1.Y * v1.Y + v1.Z * v1.Z;
            double lv2 = v2.X * v2.X + v2.Y * v2.Y + v2.Z * v2.Z;
            lv1 = Math.Sqrt(lv1);
            lv2 = Math.Sqrt(lv2);

            // A zero-length direction has no angle; 0 is returned instead of dividing by zero.
            if (Math.Abs(lv1) < 1e-6)
            {
                return 0.0;
            }

            if (Math.Abs(lv2) < 1e-6)
            {
                return 0.0;
            }

            double a = sp / lv1 / lv2;

            // Cosines within 0.01 of ±1 snap to 0 or about π, avoiding Acos on values pushed
            // outside [-1, 1] by rounding. Example: a = 0.995 gives 0.
            if (Math.Abs(a) < 0.99)
            {
                return Math.Acos(a);
            }

            if (a < 0)
            {
                return 3.1415;
            }
            return 0.0;
        }

        /// <summary>
        /// Вычислить местные аэродинамические потери для выработки
        /// </summary>
        /// <param name="q">Расход воздуха в аэродинамической выработке</param>
        /// <param name="airDensity">Плотность воздуха</param>
        /// <returns>Местные аэродинамические потери</returns>
        public double CalculateLocalAirResistanceDeltaP(double q, double airDensity)
        {
            // Gated on the rib's own Q, not the q argument, so a zero stored flow returns 0 even
            // when q is non-zero.
            if (Math.Abs(Q) < 0.001)
            {
                return 0;
            }

            if (CrossArea < 0.001)
            {
                return 0;
            }

            // w is the mean velocity in this rib. Example: q = 20 m3/s and CrossArea = 10 m2 give
            // w = 2 m/s.
            double modQ = Math.Abs(q);
            double w = modQ / CrossArea;
            double iA, iB;
            iA = 0.0;
            iB = 0.0;
            double iTemp1 = 0.0;
            double iTemp2 = modQ;

            // For positive q the junction is FromNode and for negative q it is ToNode. Ribs whose
            // flow enters that junction add to iA and iB and to iTemp1, the merged inflow. The
            // others only add to iTemp2, which is not used in the result.
            if (q > 0)
            {
                // Выработка имеет направление "наружу" из данного узла

                foreach (AiredRib rib in FromNode.InputRibs)
                {
                    if (rib.Id == this.Id)
                    {
                        continue; //Не нужно обрабатывать данную выработку в цикле
                    }
                    if (rib.CrossArea < 0.001)
                    {
                        continue;
                    }
                    if (rib.Q > 0)
                    {
                        double q1 = Math.Abs(rib.Q);
                        double w1 = w - q1 / rib.CrossArea;
                        iA = iA - modQ * q1 * w1 * w1;
                        double angle = CalculateAngle(FromNodeDirection, rib.ToNodeDirection);
                        iB = iB - q1 * w * q1 / rib.CrossArea * Math.Pow(Math.Sin(0.5 * angle), 2);
                        iTemp1 = iTemp1 + q1;
                    }
                    else
                    {
                        iTemp2 = iTemp2 + Math.Abs(rib.Q);
                    }
                }

                foreach (AiredRib rib in FromNode.OutputRibs)
                {
                    if (rib.Id == this.Id)
                    {
                        continue;
                    }
                    if (rib.CrossArea < 0.001)
                    {
                        continue;
                    }
                    if (rib.Q < 0)
                    {
                        double q1 = Math.Abs(rib.Q);
                        double w1 = w - q1 / rib.CrossArea;
                        iA = iA - modQ * q1 * w1 * w1;
                        double angle = CalculateAngle(FromNodeDirection, rib.FromNodeDirection);
                        // 1.57075 is about π/2, so sin²(π/2 − θ/2) equals cos²(θ/2); which form is
                        // used depends on whether both direction vectors point the same way at the
                        // node.
                        iB = iB - q1 * w * q1 / rib.CrossArea * Math.Pow(Math.Sin(1.57075 - 0.5 * (angle)), 2);
                        iTemp1 = iTemp1 + q1;
                    }
                    else
                    {
                        iTemp2 = iTemp2 + Math.Abs(rib.Q);
                    }
                }
            }
            else if (q < 0)
            {
                // Выработка имеет обратное направление: рассматривается конечный узел
                foreach (AiredRib rib in ToNode.InputRibs)
                {
                    if (rib.Id == this.Id)
                    {
                        continue;
                    }
                    if (rib.CrossArea < 0.001)
                    {
                        continue;
                    }
                    if (rib.Q > 0)
                    {
                        double q1 = Math.Abs(rib.Q);
                        double w1 = w - q1 / rib.CrossArea;
                        iA = iA - modQ * q1 * w1 * w1;
                        double angle = CalculateAngle(ToNodeDirection, rib.ToNodeDirection);
                        iB = iB - q1 * w * q1 / rib.CrossArea * Math.Pow(Math.Sin(1.57075 - 0.5 * (angle)), 2);
                        iTemp1 = iTemp1 + q1;
                    }
                    else
                    {
                        iTemp2 = iTemp2 + Math.Abs(rib.Q);
                    }
                }

                foreach (AiredRib rib in ToNode.OutputRibs)
                {
                    if (rib.Id == this.Id)
                    {
                        continue;
                    }
                    if (rib.CrossArea < 0.001)
                    {
                        continue;
                    }
                    if (rib.Q < 0)
                    {
                        double q1 = Math.Abs(rib.Q);
                        double w1 = w - q1 / rib.CrossArea;
                        iA = iA - modQ * q1 * w1 * w1;
                        double angle = CalculateAngle(ToNodeDirection, rib.FromNodeDirection);
                        iB = iB - q1 * w * q1 / rib.CrossArea * Math.Pow(Math.Sin(0.5 * angle), 2);
                        iTemp1 = iTemp1 + q1;
                    }
                    else
                    {
                        iTemp2 = iTemp2 + Math.Abs(rib.Q);
                    }
                }
            }

            // With no merging inflow the loss is zero, which also avoids dividing by zero.
            if (iTemp1 < 0.00001)
            {
                return 0;
            }
            // 19.62 equals 2·G.
            return airDensity * iA / (19.62 * iTemp1 * iTemp1) + 2 * airDensity * iB / iTemp1 / G;
        }

        /// <summary>
        /// Вычислить местные аэродинамические потери для данной выработки
        /// </summary>
        /// <param name="airDensity">Плотность воздуха</param>
        /// <returns>Местные аэродинамические потери</returns>
        public double CalculateLocalAirResistanceDeltaP(double airDensity)
        {
            return CalculateLocalAirResistanceDeltaP(Q, airDensity);
        }

        /// <summary>
        /// Вычислить производную местных аэродинамических потерь по расходу для данной выработки
        /// </summary>
        /// <param name="airDensity">Плотность воздуха</param>
        /// <returns>Производная местных аэродинамических потерь</returns>
        public double CalculateLocalAirResistanceDeltaPDerivative(double airDensity)
        {
            if (Math.Abs(Q) < 0.001)
            {
                return 0;
            }

            // Forward difference with a 1% step in Q. Example: Q = 10 changes by 0.1, and the
            // divisor is 0.01·Q = 0.1.
            double deltaPAtStep = CalculateLocalAirResistanceDeltaP(Q * 1.01, airDensity);
            double deltaPAtQ = CalculateLocalAirResistanceDeltaP(Q, airDensity);
            return (deltaPAtStep - deltaPAtQ) / (0.01 * Q);
        }

        #endregion

        public override string ToString()
        {
            if (FanPressure != null)
            {
                return String.Format("{0} | {1} (r = {2}, q = {3}, вентилятор)", FromNode, ToNode, Resistance(), Q);
            }

            return string.Format("{0} | {1} (r = {2}, q = {3})", FromNode, ToNode, Resistance(), Q);
        }
    }
}

using System;

using MathNet.Numerics.LinearAlgebra.Double;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Содержит методы и данные для расчета переноса теплоты между горными породами и воздухом в выработке.
    /// </summary>
    public class RockLayerHeatCalculation
    {
        /// <summary>
        /// This is the thickness, in metres, of the innermost rock layer next to the working. Every
        /// later layer is this thickness times a growing power of the ratio found below.
        /// </summary>
        public const double DefaultFirstPartRadiusDelta = 0.0006;

        #region Fields
        private double _untouchedRockTemperature;
        private double[] _partRadiusDeltas;
        private double[] _partInnerAreas;
        private double[] _partVolumes;

        // Основные данные
        private double[] _previousPartTemperatures;
        private double[] _nextPartTemperatures;
        private double _previousAirTemperature;
        private double _nextAirTemperature;

        // Матрица СЛАУ: Ax = B
        private double[,] _matrixA;
        private double[] _vectorB;

        // Исходные физические величины
        private double _ribRadius;
        private double _heatLevelingJacketRadius;
        private double _partRadiusDeltaFactor;
        private double _airDensity = 1.220;
        private double _rockHeatCapacity = 895.0;
        private double _rockDensity = 2100.0;
        private double _rockHeatConductivity = 3.5;
        private double _partLength;
        private double _heatEmissionFactor = 5.0;
        private double _timeDelta = 1.0;
        #endregion

        #region Static methods
        /// <summary>
        /// Вычисляет радиусы-приращения для одной выработки по указанным параметрам.
        /// </summary>
        /// <param name="partCount">Количество слоёв, каждый из которых описывается своим элементом
        /// возвращаемого массива. Слои нумеруются от 1 до значения этого параметра.</param>
        /// <param name="ribRadius">Радиус выработки, м.</param>
        /// <param name="heatLevelingJacketRadius">Радиус теплового фронта, м.</param>
        /// <returns>Массив радиусов-приращений между каждым из слоёв от радиуса выработки до радиуса породного
        /// теплового фронта. Нижний индекс первого элемента - 0, так как это массив.</returns>
        public static double[] CreatePartRadiusDeltas(int partCount, double ribRadius,
            double heatLevelingJacketRadius)
        {
            if (ribRadius <= 0)
            {
                throw new ArgumentOutOfRangeException("ribRadius");
            }
            if (heatLevelingJacketRadius <= ribRadius)
            {
                // The jacket radius has to exceed the rib radius, otherwise there is no rock ring
                // left to split into layers.
                throw new ArgumentOutOfRangeException("ribRadius");
            }
            var result = new double[partCount];
            // A single layer covers the whole ring. For example, a radius of 1.5 and a jacket of
            // 20 give one delta of 18.5.
            if (partCount == 1)
            {
                result[0] = heatLevelingJacketRadius - ribRadius;
                return result;
            }

            //  Так как D = d * ( 1 - k ^ n ) / ( 1 - k ), D - const,
            //  то: D = d * ( 1 - k ^ n ) / ( 1 - k ) = d * divisor, где divisor = ( 1 - k ^ n ) / ( 1 - k )

            var dichotomySolver = new DichotomySolver();
            // This is the upper bound of the search for the ratio k. With the default jacket of 20
            // m it is (20 - 0.0006) / 0.0006, about 33332.
            double kMax = (heatLevelingJacketRadius - DefaultFirstPartRadiusDelta) /
                          DefaultFirstPartRadiusDelta;
            // The function finds k in the range [1, kMax] such that the geometric series 0.0006 *
            // (1 + k + ... + k^(n-1)) equals the ring thickness.
            bool hasSolved = dichotomySolver.Solve(k =>
            {
                double sum = 0.0, o = DefaultFirstPartRadiusDelta;
                for (int i = 0; i < partCount; i++)
                {
                    sum += o;
                    o *= k;
                }
                return sum - heatLevelingJacketRadius + ribRadius;
            }, 1.0, kMax);
            // If no ratio is found the method returns null, not an empty array, so callers must
            // check for null before calling Initialize.
            if (!hasSolved)
            {
                return null;
            }
            double r = dichotomySolver.Root;

            // Заполнение радиусов-приращений
            result[0] = DefaultFirstPartRadiusDelta;
            for (int i = 1; i < partCount; i++)
            {
                result[i] = result[i - 1] * r;
            }
            return result;
        }

        /// <summary>
        /// Создает и заполняет начальными температурами горной породы массив.
        /// </summary>
        /// <param name="partCount">Длина возвращаемого массива</param>
        /// <param name="untouchedRockTemperature">Температура горной породы на незатронутых работами глубинах</param>
        /// <returns>Массив температур горных пород в пределах одной выработки с учетом слоискости</returns>
        public static double[] CreatePartTemperatures(int partCount, double untouchedRockTemperature)
        {
            var result = new double[partCount];
            for (int i = 0; i < partCount; i++)
            {
                result[i] = untouchedRockTemperature;
            }
            return result;
        }
        #endregion

        #region Initialization method
        public void Initialize(double partLength,
            double ribRadius, double[] partRadiusDeltas, double[] previousPartTemperatures)
        {
            if (partLength <= 0)
            {
                throw new ArgumentOutOfRangeException("partLength");
            }
            if (partRadiusDeltas == null)
            {
                throw new ArgumentNullException("partRadiusDeltas");
            }
            if (previousPartTemperatures == null)
            {
                throw new ArgumentNullException("previousPartTemperatures");
            }
            // There must be exactly one temperature per layer. The linear system is square and has
            // one unknown per layer.
            if (partRadiusDeltas.Length != previousPartTemperatures.Length)
            {
                throw new ArgumentException(@"Количество радиусов участков не соответствует количеству температур.");
            }
            _partLength = partLength;
            _ribRadius = ribRadius;
            _partRadiusDeltas = partRadiusDeltas;
            _previousPartTemperatures = previousPartTemperatures;

            int partCount = partRadiusDeltas.Length;
            _partInnerAreas = new double[partCount];
            _partVolumes = new double[partCount];
            double radius = ribRadius;
            for (int i = 0; i < partCount; i++)
            {
                // Площадь внутренней поверхности цилиндра
                _partInnerAreas[i] = 2.0 * Math.PI * radius * partLength;
                // Объем цилиндра
                double oldRadius = Math.PI * radius * radius * partLength;
                radius += partRadiusDeltas[i];
                double newRadius = Math.PI * radius * radius * partLength;
                _partVolumes[i] = newRadius - oldRadius;
            }
            // The jacket radius is taken again from the sum of the deltas, so it reflects the
            // layers actually passed in rather than any configured value.
            _heatLevelingJacketRadius = radius;

            if (partCount > 1)
            {
                // The ratio of the last two deltas. For deltas produced by CreatePartRadiusDeltas
                // this equals the geometric ratio k.
                _partRadiusDeltaFactor = partRadiusDeltas[partRadiusDeltas.Length - 1] /
                                         partRadiusDeltas[partRadiusDeltas.Length - 2];
            }
            else
            {
                _partRadiusDeltaFactor = 1.0;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Получает и устанавливает температуру горных пород на незатронутых выработкой глубинах,
        /// градусы Цельсия.
        /// </summary>
        public double UntouchedRockTemperature
        {
            get { return _untouchedRockTemperature; }
            set { _untouchedRockTemperature = value; }
        }
        
        /// <summary>
        /// Получает коэффициент, на который нужно домножить минимальный радиус-приращение
        /// для получения максимального радиуса-приращения.
        /// </summary>
        public double PartRadiusDeltaFactor
        {
            get { return _partRadiusDeltaFactor; }
        }

        /// <summary>
        /// Получает радиус выработки, м.
        /// </summary>
        public double RibRadius
        {
            get { return _ribRadius; }
        }

        /// <summary>
        /// Получает радиус зоны породного теплового фронта, м.
        /// </summary>
        public double HeatLevelingJacketRadius
        {
            get { return _heatLevelingJacketRadius; }
        }

        /// <summary>
        /// Получает длину участка выработки, м.
        /// </summary>
        public double PartLength
        {
            get { return _partLength; }
        }

        /// <summary>
        /// Получает массив радиусов-приращений. Элемент массива описывает расстояние между
        /// предыдущим более тонким внутренним слоем и более толстым наружным слоем.
        /// В частности PartRadiusDeltas[0] описывает расстояние от радиуса выработки до первого слоя.
        /// PartRadiusDeltas[1] - расстояние от первого до второго слоя. и так далее.
        /// Последний слой должен иметь температуру близкую к незатронутой работами выработкой.
        /// </summary>
        public double[] PartRadiusDeltas
        {
            get { return _partRadiusDeltas; }
        }

        /// <summary>
        /// Получает массив площадей внутренних поверхностей цилиндров горных пород.
        /// Нижний индекс первого элемента - 0, так как это массив.
        /// </summary>
        public double[] PartInnerAreas
        {
            get { return _partInnerAreas; }
        }

        public double[] PartVolumes
        {
            get { return _partVolumes; }
        }

        /// <summary>
        /// Получает массив температур участков горных пород в предыдущий момент времени, градусы Цельсия.
        /// Нижний индекс первого элемента - 0, так как это массив.
        /// </summary>
        public double[] PreviousPartTemperatures
        {
            get { return _previousPartTemperatures; }
        }

        /// <summary>
        /// Получает массив температур участков горных пород в текущий момент времени, градусы Цельсия.
        /// Нижний индекс первого элемента - 0, так как это массив.
        /// </summary>
        public double[] NextPartTemperatures
        {
            get { return _nextPartTemperatures; }
        }

        /// <summary>
        /// Получает и устанавливает температуру воздуха за предыдущий (доцикловой) момент времени, градусы Цельсия.
        /// </summary>
        public double PreviousAirTemperature
        {
            get { return _previousAirTemperature; }
            set { _previousAirTemperature = value; }
        }

        /// <summary>
        /// Получает и устанавливает температуру воздуха в текущий момент времени, градусы Цельсия.
        /// </summary>
        public double NextAirTemperature
        {
            get { return _nextAirTemperature; }
            set { _nextAirTemperature = value; }
        }

        /// <summary>
        /// Получает и устанавливает промежуток времени между предыдущим и текущим расчетами, секунды.
        /// </summary>
        public double TimeDelta
        {
            get { return _timeDelta; }
            set { _timeDelta = value; }
        }

        /// <summary>
        /// Получает и устанавливает безразмерный коэффициент теплопередачи.
        /// </summary>
        public double HeatEmissionFactor
        {
            get { return _heatEmissionFactor; }
            set { _heatEmissionFactor = value; }
        }

        /// <summary>
        /// Получает и устанавливает плотность воздуха.
        /// По умолчанию равен 1.22 кг/куб.м.
        /// </summary>
        public double AirDensity
        {
            get { return _airDensity; }
            set { _airDensity = value; }
        }

        /// <summary>
        /// Получает и устанавливает удельную теплоемкость породы.
        /// По умолчанию = 895 Дж/кг*К.
        /// </summary>
        public double RockReatCapacity
        {
            get { return _rockHeatCapacity; }
            set { _rockHeatCapacity = value; }
        }

        /// <summary>
        /// Получает и устанавливает плотность горной породы. По умолчанию = 2100 кг/куб.м.
        /// </summary>
        public double RockDensity
        {
            get { return _rockDensity; }
            set { _rockDensity = value; }
        }

        /// <summary>
        /// Получает и устанавливает коэффициент теплопроводности горной породы. По умолчанию = 3.5 Вт/м*К.
        /// </summary>
        public double RockHeatConductivity
        {
            get { return _rockHeatConductivity; }
            set { _rockHeatConductivity = value; }
        }

        /// <summary>
        /// Получает сообщение об ошибке, если, например, попытка решить СЛАУ завершилась ошибкой.
        /// </summary>
        public string ErrorMessage { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Запускает расчет и заполняет значения температуры текущего момента времени.
        /// </summary>
        /// <returns>True, если расчет был успешным, иначе - false.</returns>
        public bool Run()
        {
            try
            {
                PopulateMatrixAAndVectorB();

                var matrixA = DenseMatrix.OfArray(_matrixA);
                var vectorB = new DenseVector(_vectorB);
                // The result array is created once per layer count and then reused. Solve writes into vectorX,
                // which wraps this array, so the solution lands directly in _nextPartTemperatures.
                if (_nextPartTemperatures == null || _nextPartTemperatures.Length != _partRadiusDeltas.Length)
                {
                    _nextPartTemperatures = new double[_partRadiusDeltas.Length];
                }
                var vectorX = new DenseVector(_nextPartTemperatures);

                matrixA.LU().Solve(vectorB, vectorX);

                // A NaN in the right-hand side is taken as a sign that the system could not be
                // solved.
                if (double.IsNaN(_vectorB[0]))
                {
                    ErrorMessage = IoC.LanguageIsEnglish
                        ? "Cannot solve the set of equations"
                        : "Не удалось решить систему уравнений";
                    return false;
                }

                // Air is updated from the previous surface temperature,
                // _previousPartTemperatures[0], and not from the new one, so the air lags the rock
                // by one step.
                RecalculateAirTemperature();
            }
            catch (InvalidOperationException ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }
            return true;
        }

        private void PopulateMatrixAAndVectorB()
        {
            int partCount = _partRadiusDeltas.Length;
            // The matrix and vector are allocated again whenever the layer count changes. Every entry
            // written below is assigned fresh on each run, so nothing builds up between runs.
            if (_matrixA == null || _matrixA.GetLength(0) != partCount)
            {
                _matrixA = new double[partCount, partCount];
            }
            if (_vectorB == null || _vectorB.Length != partCount)
            {
                _vectorB = new double[partCount];
            }
            for (int i = 0; i < partCount; i++)
            {
                // Each layer keeps the heat stored in its own volume, rho * c * V. The equation
                // for each row is written with its signs negated.
                _matrixA[i, i] = -_rockHeatCapacity * _rockDensity * _partVolumes[i];
                _vectorB[i] = -_rockHeatCapacity * _rockDensity * _partVolumes[i] * _previousPartTemperatures[i];
                if (i > 0)
                {
                    double deltaMean = (_partRadiusDeltas[i] + _partRadiusDeltas[i - 1]) / 2.0;
                    // Conduction between neighbouring layers uses the shared inner area divided by
                    // the mean of the two layer thicknesses.
                    double factor = _rockHeatConductivity * _partInnerAreas[i] * _timeDelta / deltaMean;
                    _matrixA[i, i - 1] = factor;
                    _matrixA[i, i] -= factor;
                }
                else
                {
                    // The first layer exchanges heat with the air through the working surface,
                    // using the air temperature from the previous step.
                    double innerArea = 2.0 * Math.PI * _ribRadius * _partLength;
                    _matrixA[i, i] -= _heatEmissionFactor * _timeDelta * innerArea;
                    _vectorB[i] -= _heatEmissionFactor * _previousAirTemperature * innerArea * _timeDelta;
                }
                if (i < partCount - 1)
                {
                    double deltaMean = (_partRadiusDeltas[i] + _partRadiusDeltas[i + 1]) / 2.0;
                    double factor = _rockHeatConductivity * _partInnerAreas[i + 1] * _timeDelta / deltaMean;
                    _matrixA[i, i + 1] = factor;
                    _matrixA[i, i] -= factor;
                }
                else
                {
                    // The outer boundary is held at the untouched rock temperature, a half-layer
                    // away from the centre of the last layer.
                    double innerArea = 2.0 * Math.PI * _heatLevelingJacketRadius * _partLength;
                    double delta = _partRadiusDeltas[i] / 2.0;
                    _matrixA[i, i] -= _rockHeatConductivity * innerArea * _timeDelta / delta;
                    _vectorB[i] -= _rockHeatConductivity * _untouchedRockTemperature
                                   * innerArea * _timeDelta / delta;
                }
            }
        }

        private void RecalculateAirTemperature()
        {
            _nextAirTemperature = RecalculateAirTemperature(_previousAirTemperature, _previousPartTemperatures[0],
                2.0 * Math.PI * _ribRadius * _partLength, Math.PI * _ribRadius * _ribRadius * _partLength,
                _heatEmissionFactor, _airDensity, _timeDelta);
        }

        /// <summary>
        /// Пересчитывает теплосодержание воздуха в выработке за указанный интервал времени
        /// под воздействием горных пород, выделяющих тепло.
        /// </summary>
        /// <param name="previousAirT">Температура воздуха за предыдущий интервал времени, C.</param>
        /// <param name="surfaceT">Температура поверхности горной породы вблизи выработки, C.</param>
        /// <param name="surfaceArea">Площадь поверхности выработки, кв.м.</param>
        /// <param name="airVolume">Объем воздуха, находящегося в поле влияния горной породы, куб.м.</param>
        /// <param name="emissionFactor">Коэффициент теплоотдачи от породы к воздуху, безразмерный.</param>
        /// <param name="airDensity">Плотность воздуха, кг/куб.м.</param>
        /// <param name="timeDelta">Интервал времени, сек.</param>
        /// <returns>Расчетная температура воздуха за текущий интервал времени, C.</returns>
        public static double RecalculateAirTemperature(double previousAirT, double surfaceT, double surfaceArea, double airVolume,
            double emissionFactor, double airDensity, double timeDelta)
        {
            if (surfaceArea <= 0)
            {
                return previousAirT;
            }
            if (airVolume <= 0)
            {
                return previousAirT;
            }
            // 1005 is the air heat capacity, the same value as
            // RockHeatModel.DefaultAirHeatCapacity. The new temperature is a weighted average of
            // the air and the surface temperatures.
            double qPreviousAir = airDensity * airVolume * HeatPhysicsHelper.AirC;
            double rockT = emissionFactor * surfaceArea * timeDelta;
            double temperature = qPreviousAir * previousAirT + rockT * surfaceT;
            double divider = qPreviousAir + rockT;
            // This guards against a near-zero or negative denominator, which negative inputs could
            // produce. In that case the air temperature is left unchanged.
            if (divider < 0.00001)
            {
                return previousAirT;
            }
            temperature /= divider;
            return temperature;
        }

        /// <summary>
        /// Сохраняет данные рассчета в предыдущие свойства-атрибуты. Используется для цикличного
        /// рассчета характера передачи теплоты в последующие моменты времени.
        /// </summary>
        public void SaveNextDataAsPrevious()
        {
            if (_nextPartTemperatures == null)
            {
                return;
            }
            // Values are copied into the existing previous array, not swapped, because that array
            // may be shared with the caller who passed it to Initialize.
            for (int i = 0; i < _nextPartTemperatures.Length; i++)
            {
                _previousPartTemperatures[i] = _nextPartTemperatures[i];
            }
            _previousAirTemperature = _nextAirTemperature;
        }
        #endregion
    }
}

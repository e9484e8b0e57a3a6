using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Свойства расчета отклонений в расходах из-за невязок в потерях давлений.
    /// </summary>
    public class QDeviationCalculationProperties
    {
        private int _maxPassesCount;

        static QDeviationCalculationProperties()
        {
            // Settings are reset to defaults only for a newly created scheme. A loaded scheme
            // keeps the current values.
            IoC.Scene.SceneReloaded += (o, e) =>
            {
                // временное решение: создаём новый дефолтный экземпляр
                if (e.IsCreated) {
                    _default = new QDeviationCalculationProperties();
                }
            };
        }

        public QDeviationCalculationProperties()
        {
            SetDefaults();
        }

        private void SetDefaults()
        {
            // Default limit: 28 balancing passes.
            MaxPassesCount = 28;
        }

        private static QDeviationCalculationProperties _default;

        /// <summary>
        /// Синглтон по умолчанию.
        /// </summary>
        public static QDeviationCalculationProperties Default
        {
            get
            {
                // Created lazily on first access.
                return _default ?? (_default = new QDeviationCalculationProperties());
            }
        }

        /// <summary>
        /// Максимальное количество проходов при уравнивании контуров.
        /// </summary>
        public int MaxPassesCount
        {
            get
            {
                return _maxPassesCount;
            }

            set
            {
                // Zero is accepted. Negative values throw.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                _maxPassesCount = value;
            }
        }
    }
}

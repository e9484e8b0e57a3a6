using System;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Представляет настройки модуля интеграции с CAD.
    /// </summary>
    internal class CadOptions
    {
        private double _scaleFactor;

        private static CadOptions _default;
        /// <summary>
        /// Lazily created shared instance; the creation is not guarded against concurrent first
        /// access.
        /// </summary>
        public static CadOptions Default
        {
            get { return _default ?? (_default = new CadOptions()); }
        }

        private CadOptions()
        {
            // Goes through the setter; 1 means no scaling.
            ScaleFactor = 1;
            UnitOfLengthId = BRASAREX.WelmeRen.Common.RibLengthMeterUnit.IdValue;
        }

        /// <summary>
        /// Возвращает или задает коэффициент масштабирования.
        /// </summary>
        public double ScaleFactor
        {
            get { return _scaleFactor; }
            set
            {
                // Zero and negative factors are ignored silently, keeping the previous value, so
                // the factor stays positive.
                if (value <= 0)
                {
                    return;
                }

                _scaleFactor = value;
            }
        }

        /// <summary>
        /// Возвращает или задает <see cref="Guid"/> единицы измерения длины.
        /// </summary>
        public Guid UnitOfLengthId
        {
            get;
            set;
        }
    }
}

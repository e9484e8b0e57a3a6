/*
 * Holds the settings of the air quantity distribution and of its measured-quantity correction,
 * with one lazily created shared Default instance. Most setters ignore out-of-range values and
 * keep the old value, while IterationCount throws.
 */
namespace BRASAREX.AirflowProperties
{
    public class QDistributionProperties
    {
        static QDistributionProperties _default;

        public static QDistributionProperties Default => _default ?? (_default = new QDistributionProperties());

        double _maxError;
        int _iterationCount;
        double _qCorrectionMaxError;
        int _qCorrectionMaxIterationCount;

        public QDistributionProperties()
        {
            MaxError = 0.001;
            IterationCount = 2000;
            UseVisibleRibsOnly = false;
            SkipPreciseQs = true;
            PreserveQDirections = true;
            SaveAsMeasuredQs = true;
            QCorrectionMaxError = 0.01;
            QCorrectionMaxIterationCount = 1000;
        }

        public double MaxError
        {
            get => _maxError;
            set
            {
                // Zero or negative tolerances are ignored.
                if (value <= 0)
                    return;

                _maxError = value;
            }
        }

        public int IterationCount
        {
            get => _iterationCount;
            set
            {
                // Unlike the other setters, a negative count throws ArgumentException whose
                // message is the parameter name.
                if (value < 0)
                    throw new System.ArgumentException(nameof(value));

                _iterationCount = value;
            }
        }

        public bool UseVisibleRibsOnly { get; set; }

        /// <summary>
        /// When true, QDistributionTask also stores the computed Q as the rib's surveyed quantity
        /// when saving.
        /// </summary>
        public bool SaveAsMeasuredQs { get; set; }

        public double QCorrectionMaxError
        {
            get => _qCorrectionMaxError;
            set
            {
                // Zero or negative tolerances are ignored.
                if (value <= 0)
                    return;

                _qCorrectionMaxError = value;
            }
        }

        public int QCorrectionMaxIterationCount
        {
            get => _qCorrectionMaxIterationCount;
            set
            {
                // Negative values are ignored; zero is accepted.
                if (value < 0)
                    return;

                _qCorrectionMaxIterationCount = value;
            }
        }

        public bool PreserveQDirections { get; set; }

        public bool SkipPreciseQs { get; set; }
    }
}

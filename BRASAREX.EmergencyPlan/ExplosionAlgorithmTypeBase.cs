/*
 * Defines selectable explosion algorithm kinds, each with a Russian and an English display name;
 * Name picks between them on every read according to IoC.LanguageIsEnglish. The percussion-wave
 * kind also drives a step-by-step setup. Assigning SetupExplosionStatus moves from the
 * beginning-of-track step to the end-of-track step and rewrites ExplosionSetupText with the
 * matching prompt, which is cleared once setup is complete or off. That kind also holds four lists
 * of double-to-double tables, and Reset returns the status to None and empties the pressure list.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.EmergencyPlan
{
    public abstract class ExplosionAlgorithmTypeBase : NotifyObject
    {
        private readonly string _rusName;
        private readonly string _engName;

        /// <summary>
        /// Evaluated on each read, so a language change shows on the next read without rebuilding
        /// the object.
        /// </summary>
        public string Name => IoC.LanguageIsEnglish ? _engName : _rusName;

        protected ExplosionAlgorithmTypeBase([NotNull] string rusName, [NotNull] string engName)
        {
            // Both names are required; null for either throws ArgumentNullException during
            // construction.
            _rusName = rusName ?? throw new ArgumentNullException(nameof(rusName));
            _engName = engName ?? throw new ArgumentNullException(nameof(engName));
        }
    }

    public sealed class PercussionWaveExplosionAlgorithmType : ExplosionAlgorithmTypeBase
    {
        private string _explosionSetupText;
        public string ExplosionSetupText
        {
            get => _explosionSetupText;
            set => SetProperty(ref _explosionSetupText, value);
        }

        private SetupExplosionStatus _setupExplosionStatus;
        public SetupExplosionStatus SetupExplosionStatus
        {
            get => _setupExplosionStatus;
            set
            {
                _setupExplosionStatus = value;
                // Each step maps to a prompt in the current language. For example, SetupEndOfTrack
                // gives "Install the end of the path" when English is on, while Complete and None
                // both set the prompt to null.
                switch (value)
                {
                    case SetupExplosionStatus.SetupBeginOfTrack:
                        ExplosionSetupText = IoC.LanguageIsEnglish
                            ? "Set the beginning of the path (explosion location)"
                            : "Установите начало тракта (расположение взрыва)";
                        break;

                    case SetupExplosionStatus.SetupEndOfTrack:
                        ExplosionSetupText = IoC.LanguageIsEnglish ? "Install the end of the path" : "Установите конец тракта";
                        break;

                    case SetupExplosionStatus.Complete:
                    case SetupExplosionStatus.None:
                        ExplosionSetupText = null;
                        break;

                    default:
                        // Any status outside the four handled values throws
                        // ArgumentOutOfRangeException.
                        throw new ArgumentOutOfRangeException(nameof(value), value, null);
                }
            }
        }

        public PercussionWaveExplosionAlgorithmType() : base("Калькулятор ударной волны", "Percussion wave calculation")
        {
        }

        /// <summary>
        /// Each list entry is a table keyed by a length value; the three lists below have the same
        /// shape and are replaceable through their public setters.
        /// </summary>
        public System.Collections.Generic.IList<System.Collections.Generic.IDictionary<double, double>> PressuresByLengthValues { get; set; } = new System.Collections.Generic.List<System.Collections.Generic.IDictionary<double, double>>();

        public System.Collections.Generic.IList<System.Collections.Generic.IDictionary<double, double>> CoalDustConcentrationByLengthValues { get; set; } = new System.Collections.Generic.List<System.Collections.Generic.IDictionary<double, double>>();

        public System.Collections.Generic.IList<System.Collections.Generic.IDictionary<double, double>> PercussionWaveVelocityByLengthValues { get; set; } = new System.Collections.Generic.List<System.Collections.Generic.IDictionary<double, double>>();

        public System.Collections.Generic.IList<System.Collections.Generic.IDictionary<double, double>> FireVelocityByLengthValues { get; set; } = new System.Collections.Generic.List<System.Collections.Generic.IDictionary<double, double>>();

        public void Reset()
        {
            SetupExplosionStatus = SetupExplosionStatus.None;

            // The null-conditional call avoids a throw if the list was replaced with null through
            // the setter. Only this list is emptied here.
            PressuresByLengthValues?.Clear();
        }
    }

    public sealed class StandartExplosionAlgorithmType : ExplosionAlgorithmTypeBase
    {
        public StandartExplosionAlgorithmType() : base("Стандартный", "Standart")
        {
        }
    }
}

/*
 * Holds the required air intensity for each factor, keyed by factor Guid, and combines these
 * values into new instances for different ventilation layouts. Each new instance starts with a
 * zero entry for every factor that AirService.Default.Factors lists. SetFactorQ clamps negative
 * input to zero, so stored values are never negative. The combining methods write only to a
 * freshly created AirConsumption, which they fill from this instance's keys and return. MaxQ gives
 * the largest per-factor value. The tooltip and ToString methods render the values sorted by the
 * factor's OrderIndex, together with the engine time limits held in MaxT.
 */
namespace BRASAREX.AirRequirements
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using BRASAREX.WelmeRen.Common;

    internal class AirConsumption
    {
        /// <summary>
        /// Required intensity for each factor id. SetFactorQ is the only writer, and it keeps every
        /// value at zero or above.
        /// </summary>
        private readonly Dictionary<Guid, double> _factorQs = new Dictionary<Guid, double>();

        /// <summary>
        /// Read only by TTooltip and QTooltip. The combining methods do not copy it into the
        /// instances they return, so those start with it null.
        /// </summary>
        public EngineWorkMaxTime MaxT { get; set; }

        /// <summary>
        /// QTooltip appends a Tmax section for engine components only while
        /// IoC.MethodCalculatingAmountAir is one of these ids.
        /// </summary>
        private readonly List<Guid> _availableCalculationMethods = new List<Guid> { TalnahskoeMethod.IdValue, OctyabrskoeMethod.IdValue, Galravex1Method.IdValue, GorozubovskoeMethod.IdValue, KalargonskoeMethod.IdValue };

        public AirConsumption()
        {
            PopulateFactorQs();
        }

        private void PopulateFactorQs()
        {
            // Clearing first means a repeated call resets the map. Every factor then gets an
            // explicit zero, so iterating FactorQs covers all known factors even before any value
            // is set.
            _factorQs.Clear();

            var factors = AirService.Default.Factors.ToList();
            for (int i = 0; i < factors.Count; i++)
            {
                SetFactorQ(factors[i].Id, 0);
            }
        }

        /// <summary>
        /// Максимальная требуемая интенсивность подачи воздуха для разжидения всех загрязнений (всех агентов и опасных факторов)
        /// </summary>
        public double MaxQ
        {
            // The Any guard is needed because Max throws on an empty sequence. For example, values
            // {A: 2, B: 5} give 5, and an empty map gives 0.
            get { return _factorQs.Any() ? _factorQs.Values.Max() : 0; }
        }

        /// <summary>
        /// Интенсивности подачи воздуха по каждому фактору
        /// </summary>
        public IEnumerable<KeyValuePair<Guid, double>> FactorQs
        {
            // Exposes the live dictionary, so its order is dictionary order. The display methods
            // sort by OrderIndex themselves.
            get { return _factorQs; }
        }

        public double FactorQ(Guid factorId)
        {
            // An unknown id reads as 0, so combining with an instance that lacks a factor treats
            // that factor as having no requirement.
            return _factorQs.ContainsKey(factorId) ? _factorQs[factorId] : 0;
        }

        public int NonZeroFactorCount
        {
            // Counts only strictly positive entries, so the zero entries created at construction
            // are not counted.
            get { return _factorQs.Count(f => f.Value > 0); }
        }

        public void SetFactorQ(Guid factorId, double q)
        {
            // Negative input becomes 0, for example -3 is stored as 0. NaN also becomes 0, because
            // the comparison is false for NaN. This clamp is what floors the subtracting methods
            // below at zero.
            q = q >= 0 ? q : 0;
            if (!_factorQs.ContainsKey(factorId))
            {
                _factorQs.Add(factorId, q);
            }
            else
            {
                _factorQs[factorId] = q;
            }
        }

        public void SetAllFactorQs(double q)
        {
            // The keys are copied to a list first, so the writes in SetFactorQ never run while the
            // dictionary's own key collection is being enumerated. A negative q sets every factor
            // to 0.
            var factorIds = _factorQs.Keys.ToList();
            for (int i = 0; i < factorIds.Count; i++)
            {
                SetFactorQ(factorIds[i], q);
            }
        }

        /// <summary>
        /// Потоки А и В объединяются без варианта смешивания, участки вентилируются последовательно
        /// </summary>
        /// <param name="extraConsumption"></param>
        /// <returns></returns>
        public AirConsumption SequantialVentilation(AirConsumption extraConsumption)
        {
            if (extraConsumption == null)
            {
                throw new ArgumentNullException(nameof(extraConsumption));
            }

            var consumption = new AirConsumption();
            foreach (var fq in FactorQs)
            {
                var factorId = fq.Key;
                // Each factor takes the larger of the two values, for example 3 and 5 give 5. Only
                // keys of this instance and of the freshly populated result are covered, so a
                // factor held only by the argument beyond those is not copied.
                consumption.SetFactorQ(factorId, Math.Max(FactorQ(factorId), extraConsumption.FactorQ(factorId)));
            }
            return consumption;
        }

        /// <summary>
        /// Потоки А и В объединяются c вариантом смешивания, участки вентилируются параллельно
        /// </summary>
        public AirConsumption ParallelVentilation(AirConsumption extraConsumption)
        {
            if (extraConsumption == null)
            {
                throw new ArgumentNullException(nameof(extraConsumption));
            }

            var consumption = new AirConsumption();

            // Both overall maxima are read before the loop, from the unchanged inputs.
            var usedMaxQ = MaxQ;
            var usedMaxRecQ = 0d;

            var extraMaxQ = extraConsumption.MaxQ;
            var extraMaxRecQ = 0d;

            foreach (var fq in FactorQs)
            {
                var factorId = fq.Key;
                var factor = AirService.Default.Factor(factorId);

                var usedFactorQ = fq.Value;
                var extraFactorQ = extraConsumption.FactorQ(factorId);
                // Each factor gets the sum of both sides, for example 3 and 5 give 8.
                var totalFactorQ = usedFactorQ + extraFactorQ;
                consumption.SetFactorQ(factorId, totalFactorQ);

                // Only factors that do not allow recirculation contribute to the two recirculation
                // maxima.
                if (!factor.AllowsRecirculation)
                {
                    usedMaxRecQ = Math.Max(usedFactorQ, usedMaxRecQ);
                    extraMaxRecQ = Math.Max(extraFactorQ, extraMaxRecQ);
                }
            }

            // Written after the loop, so these two entries overwrite whatever the loop set for the
            // same ids. The separation factor gets the sum of the overall maxima, for example MaxQ
            // 6 and 4 give 10. The recirculation separation factor sums only the maxima over
            // non-recirculating factors.
            consumption.SetFactorQ(SeparationFactor.IdValue, usedMaxQ + extraMaxQ);
            consumption.SetFactorQ(RecSeparationFactor.IdValue, usedMaxRecQ + extraMaxRecQ);

            return consumption;
        }

        public AirConsumption AddFreshAir(double freshQ)
        {
            var consumption = new AirConsumption();
            foreach (var fq in FactorQs)
            {
                var factorId = fq.Key;
                // freshQ is subtracted from each factor and the result is floored at 0 by
                // SetFactorQ, for example 5 - 7 gives 0. A negative freshQ is not clamped, so it
                // raises every value.
                consumption.SetFactorQ(factorId, FactorQ(factorId) - freshQ);
            }
            return consumption;
        }

        public AirConsumption RemoveFreshAir(AirConsumption extraConsumption)
        {
            if (extraConsumption == null)
            {
                throw new ArgumentNullException(nameof(extraConsumption));
            }

            var consumption = new AirConsumption();
            foreach (var fq in FactorQs)
            {
                var factorId = fq.Key;
                // Adds the argument's value onto each factor of this instance.
                consumption.SetFactorQ(factorId, FactorQ(factorId) + extraConsumption.FactorQ(factorId));
            }
            return consumption;
        }

        public AirConsumption AddUsedAir(AirConsumption usedAir)
        {
            var consumption = new AirConsumption();
            var usedMaxQ = usedAir.MaxQ;

            foreach (var fq in FactorQs)
            {
                var factorId = fq.Key;
                // Each factor is lowered by how far usedAir's value for it falls below usedAir's
                // MaxQ, then floored at 0. For example, with usedAir MaxQ 10 and its factor value
                // 4, a factor at 8 drops by 6 to 2. The factor that sets usedAir's maximum stays
                // unchanged.
                consumption.SetFactorQ(factorId, FactorQ(factorId) - (usedMaxQ - usedAir.FactorQ(factorId)));
            }
            return consumption;
        }

        public AirConsumption Fraction(double qFraction)
        {
            // A negative fraction becomes 0 and zeroes all factors. There is no upper bound, so
            // 1.5 scales every value up by half.
            qFraction = qFraction >= 0 ? qFraction : 0;

            var consumption = new AirConsumption();
            foreach (var fq in FactorQs)
            {
                var factorId = fq.Key;
                consumption.SetFactorQ(factorId, FactorQ(factorId) * qFraction);
            }
            return consumption;
        }

        public AirConsumption Recirculation(double reusedFraction)
        {
            // The fraction is clamped to [0, 1] before it scales MaxQ. For example, MaxQ 10 and
            // 0.3 pass 3 to RecirculationQ.
            reusedFraction = reusedFraction >= 0 ? reusedFraction : 0;
            reusedFraction = reusedFraction <= 1 ? reusedFraction : 1;
            return RecirculationQ(MaxQ * reusedFraction);
        }
        public AirConsumption RecirculationAllFactors(double reusedFraction)
        {
            reusedFraction = reusedFraction >= 0 ? reusedFraction : 0;
            reusedFraction = reusedFraction <= 1 ? reusedFraction : 1;

            // Same clamping and scaling as Recirculation, but it reduces every factor, not only
            // recirculation-allowing ones.
            return RecirculationAllFactorsQ(MaxQ * reusedFraction);
        }


        public AirConsumption RecirculationQ(double reusedQ)
        {
            if (reusedQ < 0)
            {
                reusedQ = 0;
            }

            var consumption = new AirConsumption();
            foreach (var fq in FactorQs)
            {
                var factorId = fq.Key;
                var factor = AirService.Default.Factor(factorId);
                // A factor the service does not know counts as not allowing recirculation, so its
                // value is copied unchanged. Allowed factors drop by reusedQ, floored at 0: 5 - 3
                // gives 2, and 2 - 3 gives 0.
                if (factor?.AllowsRecirculation ?? false)
                {
                    consumption.SetFactorQ(factorId, Math.Max(FactorQ(factorId) - reusedQ, 0));
                }
                else
                {
                    consumption.SetFactorQ(factorId, FactorQ(factorId));
                }
            }
            return consumption;
        }

        public AirConsumption RecirculationAllFactorsQ(double reusedQ)
        {
            if (reusedQ < 0)
            {
                reusedQ = 0;
            }

            var consumption = new AirConsumption();
            foreach (var fq in FactorQs)
            {
                var factorId = fq.Key;
                // Every factor drops by reusedQ, floored at 0, whatever its recirculation setting.
                consumption.SetFactorQ(factorId, Math.Max(FactorQ(factorId) - reusedQ, 0));
            }
            return consumption;
        }

        /// <summary>
        /// QTooltip appends this text after a blank line whenever it is not null or empty.
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Gives "Tmax = ???" without MaxT, and the unlimited text when MinValue is positive
        /// infinity. Otherwise it builds a CO line and a NOx line, each formatted in the
        /// EngineStayTimeQuantity display unit or shown as unlimited when that gas time is null.
        /// </summary>
        public string TTooltip()
        {
            if (MaxT == null)
            {
                return "Tmax = ???";
            }

            if (MaxT.MinValue != null)
            {
                if (double.IsPositiveInfinity(MaxT.MinValue.Value))
                {
                    return BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Tmax unlimited" : "Tmax неограниченно";
                }
            }
            var sb = new StringBuilder();
            if (MaxT.CoMaxTime != null)
            {
                var maxCo = BRASAREX.WelmeRen.Common.IoC.UnitDisplayValueStr(EngineStayTimeQuantity.IdValue, MaxT.CoMaxTime.Value) + " " + BRASAREX.WelmeRen.Common.IoC.UnitStr(EngineStayTimeQuantity.IdValue);
                var maxCoText = BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Tmax for gas CO: " + maxCo : "Tmax для газа CO: " + maxCo;
                sb.Append(maxCoText);
                // The newline goes only between the CO and NOx lines, so the text has no trailing
                // line break.
                sb.Append(Environment.NewLine);
            }
            else
            {
                var maxCoText = BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Tmax for gas CO: unlimited" : "Tmax для газа CO: неограничено";
                sb.Append(maxCoText);
                sb.Append(Environment.NewLine);
            }

            if (MaxT.NoxMaxTime != null)
            {
                var maxNox = BRASAREX.WelmeRen.Common.IoC.UnitDisplayValueStr(EngineStayTimeQuantity.IdValue, MaxT.NoxMaxTime.Value) + " " + BRASAREX.WelmeRen.Common.IoC.UnitStr(EngineStayTimeQuantity.IdValue);
                var maxNoxText = BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Tmax for gas NOx: " + maxNox : "Tmax для газа NOx: " + maxNox;
                sb.Append(maxNoxText);
            }
            else
            {
                var maxNoxText = BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Tmax for gas NOx: unlimited" : "Tmax для газа NOx: неограничено";
                sb.Append(maxNoxText);
            }

            return sb.ToString();
        }

        public string QTooltip(IAirComponent component)
        {
            var sb = new StringBuilder();
            // Factors are sorted by the service's OrderIndex, so the tooltip order does not depend
            // on dictionary order.
            var orderedFactorQs = FactorQs.OrderBy(p => AirService.Default.Factor(p.Key).OrderIndex).ToList();
            var unitStr = BRASAREX.WelmeRen.Common.IoC.UnitStr(AirQQuantity.IdValue);
            for (var i = 0; i < orderedFactorQs.Count; i++)
            {
                var fq = orderedFactorQs[i];
                var factorName = AirService.Default.Factor(fq.Key).Name;
                var qDisplayValueStr = BRASAREX.WelmeRen.Common.IoC.UnitDisplayValueStr(AirQQuantity.IdValue, fq.Value);
                // Zero-valued factors are left out. The separator is written only once something
                // is already in the builder, so the list never starts with a newline.
                if (fq.Value > 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(Environment.NewLine);
                    }
                    sb.Append(factorName);
                    sb.Append(": ");
                    sb.Append(qDisplayValueStr);
                    sb.Append(" ");
                    sb.Append(unitStr);
                }
            }

            // The Tmax section is added only for engine components under the listed methods. Its
            // two newlines are written even when no factor line was added, so the text can then
            // start with blank lines.
            if ((Engine.IdValue == component.TypeId) && _availableCalculationMethods.Contains(BRASAREX.WelmeRen.Common.IoC.MethodCalculatingAmountAir))
            {
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
                if ((MaxT != null) && (MaxT.MinValue != null))
                {
                    // Infinity means EngineWorkMaxTime had no gas limit, or a limit that was
                    // itself infinite, so the text shows unlimited instead of a number.
                    if (double.IsPositiveInfinity(MaxT.MinValue.Value))
                    {
                        var unlimited = BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "unlimited" : "неограниченно";
                        var text = "Tmax " + unlimited;
                        sb.Append(text);
                    }
                    else
                    {
                        sb.Append("Tmax = " + BRASAREX.WelmeRen.Common.IoC.UnitDisplayValueStr(EngineStayTimeQuantity.IdValue, MaxT.MinValue.Value) + " " + BRASAREX.WelmeRen.Common.IoC.UnitStr(EngineStayTimeQuantity.IdValue));
                    }
                }
                else
                {
                    sb.Append("Tmax = ???");
                }
            }


            if (!string.IsNullOrEmpty(Notes))
            {
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);

                sb.Append(Notes);
            }

            return sb.ToString();
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            // Entries are joined with "; " and values are rounded to 4 decimals, for example "A:
            // 1.2346; B: 0". The ShortName lookup uses ?., so an unknown factor prints an empty
            // name.
            foreach (var factorQ in FactorQs.OrderBy(fq => AirService.Default.Factor(fq.Key).OrderIndex))
            {
                if (sb.Length > 0)
                {
                    sb.Append("; ");
                }
                var factorName = AirService.Default.Factor(factorQ.Key)?.ShortName;
                sb.Append(string.Format("{0}: {1}", factorName, Math.Round(factorQ.Value, 4)));
            }

            return sb.ToString();
        }
    }
}

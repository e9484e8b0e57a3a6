/*
 * An error-level check that finds ribs which duplicate another rib. It snapshots the end
 * coordinates of every rib and compares each pair once. A pair counts as a duplicate when its end
 * points and its segment middle points match within tolerances. Every rib in such a pair is
 * reported once. Its action moves the view to the rib and selects it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.SchemaEditor
{
    public class RepetitiveRibsRule : SchemeBuildingRule
    {
        private int _repeatingRibsCount;

        /// <summary>
        /// Setting the count rebuilds ErrorText. The Russian wording switches form only for a count
        /// of exactly 1.
        /// </summary>
        private int RepeatingRibsCount
        {
            get => _repeatingRibsCount;

            set
            {
                SetProperty(ref _repeatingRibsCount, value);
                var layerStr = value == 1 ? "повторяющуюся выработку" : "повторяющихся выработки";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"The model contains ({_repeatingRibsCount}) repetitive ribs."
                    : $"Модель содержит ({_repeatingRibsCount}) {layerStr}";
            }
        }

        public RepetitiveRibsRule()
        {
            // Unlike the recommendation rules, this one is an error and is marked as an auto rule.
            CheckupType = CheckupType.Error;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish
                ? "For correct calculations, it is necessary to remove repetitive ribs."
                : "Для корректности расчетов необходимо удалить повторяющиеся выработки.";
            ParentRuleType = nameof(SchemeAvailabilityRule);
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish
                ? "The model contains repetitive ribs"
                : "Модель содержит повторяющиеся выработки";
        }

        protected override async Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var ribs = IoC.Scene.Ribs().ToList();
            // Item1 is the rib Id; Items 2–4 are the From node X, Y and elevation; Items 5–7 are
            // the same for the To node.
            var ribCoords = ribs.Select(
                rib => Tuple.Create(rib.Id,
                    rib.FromNode.Location.X, rib.FromNode.Location.Y, rib.FromNode.Elevation,
                    rib.ToNode.Location.X, rib.ToNode.Location.Y, rib.ToNode.Elevation)
                ).ToList();

            var repeatingRibIds = new List<Guid>();
            // The inner loop starts at i + 1, so each unordered pair is compared once and a rib is
            // never compared with itself.
            for (var i = 0; i < ribCoords.Count; i++)
            {
                var first = ribCoords[i];
                for (var j = i + 1; j < ribCoords.Count; j++)
                {
                    var second = ribCoords[j];
                    // Each coordinate must differ by less than 0.01. From is compared with From
                    // and To with To, so a rib running B→A does not match one running A→B.
                    if (Math.Abs(first.Item2 - second.Item2) < 0.01 &&
                        Math.Abs(first.Item3 - second.Item3) < 0.01 &&
                        Math.Abs(first.Item4 - second.Item4) < 0.01 &&
                        Math.Abs(first.Item5 - second.Item5) < 0.01 &&
                        Math.Abs(first.Item6 - second.Item6) < 0.01 &&
                        Math.Abs(first.Item7 - second.Item7) < 0.01)
                    {
                        var firstRib = ribs.FirstOrDefault(f => f.Id == first.Item1);
                        var secondRib = ribs.FirstOrDefault(f => f.Id == second.Item1);
                        // Ribs with different segment counts are never treated as duplicates, even
                        // when their end points match.
                        if (firstRib != null && secondRib != null && firstRib.Segments.Count == secondRib.Segments.Count)
                        {
                            var allSegmentsIsSame = true;
                            for (var k = 0; k < firstRib.Segments.Count; k++)
                            {
                                var firstSegment = firstRib.Segments[k];
                                var secondSegment = secondRib.Segments[k];
                                // Segments are paired by index. Their middle points must be within
                                // 1.5 in both X and Y; elevation is not compared here.
                                if (Math.Abs(firstSegment.MiddlePoint.X - secondSegment.MiddlePoint.X) < 1.5 &&
                                    Math.Abs(firstSegment.MiddlePoint.Y - secondSegment.MiddlePoint.Y) < 1.5)
                                {
                                    continue;
                                }

                                allSegmentsIsSame = false;
                                break;
                            }

                            if (allSegmentsIsSame)
                            {
                                repeatingRibIds.Add(first.Item1);
                                repeatingRibIds.Add(second.Item1);
                            }
                        }
                    }
                }
            }

            // A rib that duplicates several others is added once per pair. For three identical
            // ribs A, B and C, the pairs AB, AC and BC add six Ids, which Distinct reduces to
            // three.
            repeatingRibIds = repeatingRibIds.Distinct().ToList();
            if (!repeatingRibIds.Any()) return null;

            // The count is the number of ribs involved, not the number of pairs.
            RepeatingRibsCount = repeatingRibIds.Count;
            var errors = new List<VerificationItem>();
            foreach (var ribId in repeatingRibIds)
            {
                // First cannot miss here, because every Id came from this same ribs list.
                var rib = ribs.First(r => r.Id == ribId);
                var error = new VerificationItem("Выработка " + rib.DisplayName, null, rib.Id, () =>
                {
                    IoC.Scene.MoveToLocation(rib.SearchableLocation());
                    var command = new SetSelectedObjectCommand(rib);
                    command.Execute();
                });
                errors.Add(error);
            }

            return new Verifications(errors.ToArray());
        }
    }
}

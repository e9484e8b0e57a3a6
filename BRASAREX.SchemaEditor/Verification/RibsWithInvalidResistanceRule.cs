/*
 * Reports visible ribs that RibProperties.AlphaIsInvalid rejects. The tooltip quotes a range of
 * 0.001–10 kg/m^3, but the actual test is inside AlphaIsInvalid. Each rejected rib becomes a
 * VerificationItem that selects the rib and moves the view to it. RibsCount then sets ErrorText
 * and HighlightMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.SchemaEditor.Verification
{
    public class RibsWithInvalidResistanceRule : SchemeBuildingRule
    {
        private int _ribsCount;
        private int RibsCount
        {
            set
            {
                // The count is stored through SetProperty, and the Russian text uses "выработки"
                // only for exactly 1.
                SetProperty(ref _ribsCount, value);
                var ribQty = _ribsCount == 1 ? "выработки" : "выработок";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"({_ribsCount}) of the ribs has incorrect resistance"
                    : $"У ({_ribsCount}) {ribQty} некорректное сопротивление";
                // Every assignment of the count also sets HighlightMode to the fixed
                // _highlightModeId, including when the count is zero.
                HighlightMode = _highlightModeId;
            }
        }

        /// <summary>
        /// This is a static readonly identifier, so it is the same value for every instance of the
        /// rule.
        /// </summary>
        private static readonly Guid _highlightModeId = new Guid("a99df106-0f93-4c61-bd40-77312c96f2d0");

        public RibsWithInvalidResistanceRule() : base()
        {
            // The rule is mandatory but has IsAutoRule off.
            CheckupType = CheckupType.Mandatory;
            IsAutoRule = false;
            // InvariantCulture keeps the decimal point as "." whatever the UI culture, so the
            // tooltip shows "0.001" and not "0,001".
            var minAlphaS = 0.001.ToString(System.Globalization.CultureInfo.InvariantCulture);
            var maxAlphaS = 10d.ToString(System.Globalization.CultureInfo.InvariantCulture);

            TooltipText = IoC.LanguageIsEnglish ? $"The rib resistance is outside the range of {minAlphaS} - {maxAlphaS} kg/m^3." :
                    $"Сопротивление выработки находится вне диапазона {minAlphaS} - {maxAlphaS} кг/м^3.";
            ParentRuleType = nameof(SchemeAvailabilityRule);
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "Incorrect resistance of ribs" :
                "Некорректное сопротивление выработок";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            List<VerificationItem> vItems = new List<VerificationItem>();
            // The filter result is materialised into an array, so AlphaIsInvalid runs once per
            // rib.
            var items = IoC.Scene.VisibleRibs().ToArray().Where(item => RibProperties.AlphaIsInvalid(item)).ToArray();

            for (int i = 0; i < items.Length; i++)
            {
                var rib = items[i];
                var item = new VerificationItem((IoC.LanguageIsEnglish ? "Rib " : "Выработка ") + rib.DisplayName, null, rib.Id,
                    () =>
                    {
                        // The action clears the selection, adds the rib, runs
                        // SetSelectedObjectCommand, refreshes the scene, and then moves the view
                        // to the rib's FromNode location.
                        IoC.Scene.ClearSelection();
                        IoC.Scene.AddSelectedObject(rib);
                        SetSelectedObjectCommand command = new SetSelectedObjectCommand(rib);
                        command.Execute();
                        IoC.Scene.Refresh();
                        IoC.Scene.MoveToLocation(rib.FromNode.Location);
                    });
                vItems.Add(item);
            }
            // This is assigned before the empty check, so ErrorText and HighlightMode are updated
            // even when no rib is flagged.
            RibsCount = vItems.Count;

            if (vItems.Count > 0)
            {
                return Task.FromResult(new Verifications(vItems.ToArray()));
            }

            return Task.FromResult((Verifications)null);
        }
    }
}

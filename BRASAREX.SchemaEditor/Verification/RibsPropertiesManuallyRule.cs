/*
 * Lists visible ribs whose length, cross-section area or resistance calculation type is
 * user-defined. VerifyInternalAsync runs three passes over one snapshot, and each pass skips ribs
 * already reported by an earlier pass, so a rib appears once even if several of its properties are
 * manual. PrepareVerificationItems turns each pass's ribs into VerificationItems whose action
 * selects the rib and moves the view to its FromNode. RibsCount is set from the total before the
 * result, or null, is returned.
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
    public class RibsPropertiesManuallyRule : SchemeBuildingRule
    {
        private int _ribsCount;
        /// <summary>
        /// Stores the value through SetProperty and then rebuilds ErrorText; the Russian text uses
        /// "выработки" only when the count is exactly 1.
        /// </summary>
        private int RibsCount
        {
            set
            {
                SetProperty(ref _ribsCount, value);
                var ribQty = _ribsCount == 1 ? "выработки" : "выработок";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"The properties of ({_ribsCount}) ribs are set manually"
                    : $"Свойства у ({_ribsCount}) {ribQty} заданы вручную";
            }
        }

        public RibsPropertiesManuallyRule() : base()
        {
            CheckupType = CheckupType.Optional;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish
                    ? "When setting the properties of workings manually, there is a possibility of incorrect calculations."
                    : "При задании свойств выработок вручную есть вероятность некорректных расчетов.";
            ParentRuleType = nameof(SchemeAvailabilityRule);
        }

        public override void SetupPendingErrorName()
        {
            // Count-free text; RibsCount overwrites it on every run.
            ErrorText = IoC.LanguageIsEnglish ? "Production properties are set manually" : "Свойства выработки заданы вручную";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            // The visible ribs are taken into an array once, so all three passes work on the same
            // set.
            var items = IoC.Scene.VisibleRibs().ToArray();

            var errorItems = new List<VerificationItem>();

            IList<IRib> curValues = items.Where(item => item.LengthIsUserDefined).ToArray();
            errorItems.AddRange(PrepareVerificationItems(curValues));

            // Ribs already reported are excluded by Id. Example: a rib with both a manual length
            // and a manual area is reported only by the length pass.
            var provenRibs = errorItems.Select(s => s.ObjectId).ToArray();
            curValues = items.Where(w => !provenRibs.Contains(w.Id)).Where(item => RibProperties.CrossSectionAreaIsUserDefined(item)).ToArray();
            errorItems.AddRange(PrepareVerificationItems(curValues));

            provenRibs = errorItems.Select(s => s.ObjectId).ToArray();
            curValues = items.Where(w => !provenRibs.Contains(w.Id)).Where(item => RibProperties.RType(item) == AirRCalculationTypes.UserDefined).ToArray();

            errorItems.AddRange(PrepareVerificationItems(curValues));

            // This is assigned even when the count is 0, so after a clean run ErrorText states a
            // count of zero.
            RibsCount = errorItems.Count;
            if (errorItems.Count > 0)
            {
                return Task.FromResult(new Verifications(errorItems.ToArray()));
            }

            return Task.FromResult((Verifications)null);
        }

        /// <summary>
        /// Each entry is labelled with a language-dependent prefix plus the rib's DisplayName.
        /// </summary>
        private List<VerificationItem> PrepareVerificationItems(IList<IRib> values)
        {
            List<VerificationItem> errorItems = new List<VerificationItem>();
            foreach (var rib in values)
            {
                var item = new VerificationItem((IoC.LanguageIsEnglish ? "Rib " : "Выработка ") + rib.DisplayName, null, rib.Id,
                    () =>
                    {
                        // The action clears the selection, adds the rib, runs
                        // SetSelectedObjectCommand on it, refreshes the scene, and then moves the
                        // view to the rib's FromNode location.
                        IoC.Scene.ClearSelection();
                        IoC.Scene.AddSelectedObject(rib);
                        SetSelectedObjectCommand command = new SetSelectedObjectCommand(rib);
                        command.Execute();
                        IoC.Scene.Refresh();
                        IoC.Scene.MoveToLocation(rib.FromNode.Location);
                    });
                errorItems.Add(item);
            }
            return errorItems;
        }
    }
}

/*
 * An automatic error check that finds thrust sources (fans and booster fans) whose parameters for
 * their fan type are unset, and reports one navigable verification item per such fan.
 * VerifyInternalAsync filters scene rib items by template flags, tests each one by its fan type,
 * and sets FanWithoutParametersCount, whose setter rewrites ErrorText with the count in the
 * current language. SetupPendingErrorName sets a text without a count instead.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX
{
    public sealed class NotSetupFanParametersRule : ModelingRule
    {
        private int _fanWithoutParametersCount = 0;
        private int FanWithoutParametersCount
        {
            get => _fanWithoutParametersCount;
            // Raises the change notification through SetProperty and then rebuilds ErrorText, so
            // the message carries the last assigned count.
            set
            {
                SetProperty(ref _fanWithoutParametersCount, value);
                ErrorText = IoC.LanguageIsEnglish
                    ? $"Parameters of ({value}) sources of thrust are not specified"
                    : $"Не заданы параметры ({value}) источников тяги";
            }
        }

        public NotSetupFanParametersRule()
        {
            CheckupType = CheckupType.Error;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish
                ? "A fan installation with unspecified parameters will affect the correctness of the simulation."
                : "Вентиляторная установка с не заданными параметрами повлияет на корректность моделирования";

            // Stored by type name, so renaming NoFanOnSchema breaks the link to the parent
            // rule.
            base.ParentRuleType = nameof(BaseRibItems.NoFanOnSchema);
        }

        public override void SetupPendingErrorName() => ErrorText = IoC.LanguageIsEnglish
            ? "Parameters of sources of thrust are not specified"
            : "Не заданы параметры источников тяги";

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            // The null-conditional operators leave fans null when the scene returns no rib items,
            // and that null passes through to the final null result.
            var fans = IoC.Scene.RibItems()?.Where(i => i.Template?.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty) == true
                || i.Template?.HasPropertyEnabled(RibItemTemplateBase.IsBoosterFanProperty) == true)?.ToArray();

            // FixedPressure and FixedQ fail at zero or below. PressureCurve fails when no template
            // id is set or when the service has no template for that id. Any other fan type throws
            // instead of being reported.
            var wrongFans = fans?.Where(fan => fan.FanType() switch
            {
                FanTypes.FixedPressure => fan.FanFixedPressure() <= 0,
                FanTypes.PressureCurve => !(fan.FanTemplateId() is Guid templateId) || FanTemplateService.Default.FanTemplate(templateId) is null,
                FanTypes.FixedQ => fan.FanFixedQ() <= 0,
                _ => throw new ArgumentOutOfRangeException()
            })?.ToArray();

            if (wrongFans?.Length > 0)
            {
                FanWithoutParametersCount = wrongFans.Length;
                var verifications = new List<VerificationItem>();
                var i = 1;
                foreach (var fan in wrongFans)
                {
                    // The counter advances for every listed fan, so an unnamed fan in third place
                    // gets the number 3 even when the fans before it have names.
                    var name = string.IsNullOrWhiteSpace(fan.DisplayName) ? "Вентилятор " + i : fan.DisplayName;
                    i++;
                    // The callback clears the selection, selects the fan, makes it the selected
                    // object, refreshes the scene and moves the view to the fan's location.
                    var verification = new VerificationItem(name,
                        null,
                        fan.Id, () =>
                        {
                            IoC.Scene.ClearSelection();
                            IoC.Scene.AddSelectedObject(fan);
                            new SetSelectedObjectCommand(fan).Execute();
                            IoC.Scene.Refresh();
                            IoC.Scene.MoveToLocation(fan.Location);
                        });
                    verifications.Add(verification);
                }

                return Task.FromResult(new Verifications(verifications.ToArray()));
            }

            return Task.FromResult<Verifications>(null);
        }
    }
}

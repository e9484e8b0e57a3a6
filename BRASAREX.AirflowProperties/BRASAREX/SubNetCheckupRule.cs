/*
 * An automatic error check that builds the airflow network from the scene, splits it into fully
 * connected subnets and reports one item per subnet when there is more than one. The SubNetCount
 * setter rewrites ErrorText with the count. Each item's callback refreshes a specific display mode
 * and then navigates to a rib from that subnet.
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
    public sealed class SubNetCheckupRule : ModelBuildingRule
    {
        private int _subNetCount = 0;
        private int SubNetCount
        {
            get => _subNetCount;
            set
            {
                SetProperty(ref _subNetCount, value);
                ErrorText = IoC.LanguageIsEnglish
                    ? $"Model contains ({value}) subnets"
                    : $"Модель содержит ({value}) подсети";
            }
        }

        public SubNetCheckupRule()
        {
            CheckupType = CheckupType.Error;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish
                ? "For some calculations it is required that the model does not contain subnets. It is necessary to remove subnets or merge them into one network."
                : "Для проведение некоторых расчетов требуется, чтобы модель не содержала подсетей. Необходимо удалить подсети или объединить их в одну сеть.";

            base.ParentRuleType = "SchemeAvailabilityRule";
        }

        public override void SetupPendingErrorName() => ErrorText = IoC.LanguageIsEnglish
            ? "Model contains subnets"
            : "Модель содержит подсети";

        protected override async Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            // An empty scene returns no verifications without building the network.
            if (IoC.Scene.Ribs().ToList().Count == 0) { return null; }

            var nets = AirflowCalculationTask.BuildNet<AiredRib, AiredNode>(true).FullyConnectedSubnets().ToList();
            var subnetCount = nets.Count;
            if (subnetCount > 1)
            {
                SubNetCount = subnetCount;
                var verifications = new List<VerificationItem>();
                var i = 1;
                foreach (var net in nets)
                {
                    // Each subnet is represented by its first rib. First throws if the subnet has
                    // no ribs or if the scene has no rib with that id.
                    var firstAiredRib = net.Ribs.First();
                    var rib = IoC.Scene.Ribs().First(w => w.Id == firstAiredRib.Id);
                    // The item carries Guid.Empty rather than an object id, and navigation relies
                    // on the rib captured in the callback.
                    var verification = new VerificationItem((IoC.LanguageIsEnglish ? "Subnet" : "Подсеть") + $" {i}", null, Guid.Empty, () =>
                    {
                        var modeId = new Guid("c013ec86-4e33-4afb-afe9-997f6c3d2830");
                        var currentMode = IoC.Scene.DisplayModes.FirstOrDefault(w => w.Id == modeId);
                        if (currentMode != null)
                        {
                            // The mode is switched off and then on, with a full re-render after
                            // each step, before the view moves to the rib and selects it. If the
                            // scene has no such mode, the callback does nothing.
                            currentMode.IsEnabled = false;
                            IoC.Scene.Ribs().ToList().ForEach(f => f.Render());
                            currentMode.IsEnabled = true;
                            IoC.Scene.Ribs().ToList().ForEach(f => f.Render());
                            IoC.Scene.MoveToLocation(rib.SearchableLocation());
                            new SetSelectedObjectCommand(rib).Execute();
                        }
                    });
                    verifications.Add(verification);
                    i++;
                }

                return new Verifications(verifications.ToArray());
            }

            return null;
        }
    }
}

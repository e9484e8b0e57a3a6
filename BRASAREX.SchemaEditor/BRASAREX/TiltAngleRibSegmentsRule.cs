/*
 * Reports visible ribs that have any segment whose Dip falls strictly between 35 and 85 degrees,
 * upward or downward. It is not an auto rule. VerifyInternalAsync walks the ribs and adds one item
 * per offending rib. It always sets RibsCount afterwards, so ErrorText is rebuilt even when the
 * count is 0, and it returns null when the list is empty. Each item's action resets the selection
 * to the rib, runs a selection command and refreshes. It then moves the scene to the rib's start
 * node.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX
{
    public class TiltAngleRibSegmentsRule : SchemeBuildingRule
    {
        private int _ribsCount;

        public TiltAngleRibSegmentsRule()
        {
            CheckupType = CheckupType.IdealScheme;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish
                ? $"The angle of inclination of the working ribs is in the range of 35 - 85 degrees."
                : $"Угол наклона сегментов выработки в интервале 35 - 85 градусов.";
            ParentRuleType = typeof(SchemeAvailabilityRule).Name;
        }

        /// <summary>
        /// SetProperty stores the count first. The Russian message uses «выработки» only when the
        /// count is exactly 1.
        /// </summary>
        int RibsCount
        {
            set
            {
                SetProperty(ref _ribsCount, value);
                var wordLast = _ribsCount == 1 ? "выработки" : "выработок";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"Critical segment inclination angle at ({_ribsCount}) ribs"
                    : $"Критический угол наклона сегментов у ({_ribsCount}) {wordLast}";
            }
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? $"Critical angle of tilt segments ribs" : "Критический угол наклона сегментов выработок";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = new())
        {
            var ribsArray = IoC.Scene.VisibleRibs().ToArray();
            var result = new List<VerificationItem>();

            foreach (var rib in ribsArray)
            {
                // The pattern reads as (>35 and <85) or (<-35 and >-85), because and binds tighter
                // than or. Dip 40 or -50 flags the rib, while 35, 85, -90 or 10 do not. Any stops
                // at the first matching segment.
                if (rib.Segments.Any(item => item.Dip is > 35 and < 85 or < -35 and > -85))
                {
                    var verificationItem = new VerificationItem(
                        (IoC.LanguageIsEnglish ? "Rib " : "Выработка ") + rib.DisplayName,
                        null,
                        rib.Id,
                        () =>
                        {
                            IoC.Scene.ClearSelection();
                            IoC.Scene.AddSelectedObject(rib);
                            SceneCommandBase command = new SetSelectedObjectCommand(rib);
                            command.Execute();
                            IoC.Scene.Refresh();
                            IoC.Scene.MoveToLocation(rib.FromNode.Location);
                        });
                    result.Add(verificationItem);
                }
            }

            RibsCount = result.Count;
            if (result.Count > 0)
                return Task.FromResult(new Verifications(result.ToArray()));

            return Task.FromResult<Verifications>(null);
        }
    }
}

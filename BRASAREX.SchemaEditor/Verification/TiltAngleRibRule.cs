/*
 * Manual scheme check that flags visible ribs whose tilt angle lies strictly between 15 and 85
 * degrees, upward or downward. The verification builds one item per flagged rib, each with an
 * action that selects the rib and moves the view to its start node. It then sets RibsCount, whose
 * setter rewrites ErrorText with the count in the current language. When nothing is flagged it
 * returns a null result rather than an empty Verifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;
using BRASAREX.AirflowProperties;

namespace BRASAREX.SchemaEditor.Verification
{
    public class TiltAngleRibRule : SchemeBuildingRule
    {
        #region Fields
        /// <summary>
        /// Backing field, written only through RibsCount.
        /// </summary>
        int _ribsCount;
        #endregion // Fields

        #region Properties
        /// <summary>
        /// Write-only, and setting it also rebuilds ErrorText. The Russian text uses one noun form
        /// for a count of exactly 1 and another for any other count.
        /// </summary>
        int RibsCount
        {
            set
            {
                SetProperty(ref _ribsCount, value);
                string rib = _ribsCount == 1 ? "выработки" : "выработок";
                ErrorText = IoC.LanguageIsEnglish
                    ? String.Format("Critical angle of tilt for ({0}) ribs", _ribsCount)
                    : String.Format("Критический угол наклона у ({0}) {1}", _ribsCount, rib);
            }
        }
        #endregion // Properties

        #region Constructors
        public TiltAngleRibRule()
        {
            CheckupType = CheckupType.ObjectCreating;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish
                ? "The angle of tilt rib in the interval 15 - 85 degrees."
                : "Угол наклона выработки в интервале 15 - 85 градусов.";
            ParentRuleType = nameof(SchemeAvailabilityRule);
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Count-free error text for use before a run; RibsCount replaces it once a verification
        /// finishes.
        /// </summary>
        public override void               SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish
                ? "Critical angle of tilt ribs"
                : "Критический угол наклона выработок";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            IRib[] ribs = IoC.Scene.VisibleRibs().ToArray();
            var verificationItems = new List<VerificationItem>();
            // && binds tighter than ||, so this tests two open ranges. Angles of 30 or -40 are
            // flagged, while 10, 15, 85 and 90 are not.
            IRib[] wrongRibs = ribs.Where(item =>
            {
                double alpha = RibProperties.CalculateTiltAngle(item);
                return alpha > 15 && alpha < 85 || alpha < -15 && alpha > -85;
            }).ToArray();

            for (var i = 0; i < wrongRibs.Length; i++)
            {
                IRib rib = wrongRibs[i];
                // The lambda captures this iteration's rib local, so each item acts on its own
                // rib.
                var verificationItem = new VerificationItem((IoC.LanguageIsEnglish ? "Rib " : "Выработка ")
                    + rib.DisplayName, null, rib.Id,
                
                    () =>
                    {
                        // Clearing the selection first leaves only this rib selected before the
                        // command, refresh and move to its FromNode location.
                        IoC.Scene.ClearSelection();
                        IoC.Scene.AddSelectedObject(rib);

                        var setSelectedObjectCommand = new SetSelectedObjectCommand(rib);
                        setSelectedObjectCommand.Execute();

                        IoC.Scene.Refresh();
                        IoC.Scene.MoveToLocation(rib.FromNode.Location);
                    });

                verificationItems.Add(verificationItem);
            }

            // Set even for zero, so ErrorText always reflects the latest run.
            RibsCount = verificationItems.Count;

            // A null result means no rib failed the check.
            if (verificationItems.Count <= 0)
                return Task.FromResult((Verifications)null);

            var verification = new Verifications(verificationItems.ToArray());
            return Task.FromResult(verification);
        }
        #endregion // Methods
    }
}

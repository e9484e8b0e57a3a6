/*
 * Finds visible scene items whose template has the station property enabled and whose air flow
 * StationWithWrongQTemplate.StationHasWrongQ flags, and reports each as a verification item. When
 * any are found, the count setter rewrites ErrorText before the items are built. Each item carries
 * an action that selects the station, moves the view to it and switches on the wrong-flow display
 * mode. With no such stations the task completes with null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.VentSurvey.Verifications
{
    public sealed class MeteringStationWithoutRequiredAirFlowRule : ModelingRule
    {
        /// <summary>
        /// Write-only: setting it only rebuilds ErrorText and stores nothing.
        /// </summary>
        private int MeteringStationWithoutRequiredAirFlowCount
        {
            set
            {
                // Russian wording is singular only for exactly 1; 3 gives "Расход на (3) замерных
                // станциях …", while English always says "stations".
                string stationCountText = value == 1 ? "замерной станции" : "замерных станциях";
                ErrorText = IoC.LanguageIsEnglish ? $"Consumption at ({value}) metering stations does not match the measured" :
                                                    $"Расход на ({value}) {stationCountText} не соответствует замеренному";
            }
        }


        public MeteringStationWithoutRequiredAirFlowRule() 
        {
            CheckupType = CheckupType.MaintenanceChecks;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish ? "Deviation of model costs in the places of measurements, may be a sign of incorrectly set model parameters." : "Отклонение модельных расходов в местах замеров, может быть признаком некорректно заданных параметров модели.";
            // Links this rule to its parent by type name string.
            ParentRuleType = "NotSetupFanParametersRule";            
        }        

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "Consumption at metering stations does not match the measured" : "Расход на замерной станции не соответствует замеренному";
        }

        protected override Task<BRASAREX.WelmeRen.Common.Verifications> VerifyInternalAsync(CancellationToken token = new CancellationToken())
        {
            // ToArray materializes once, so the Length check and loop don't re-run the query.
            var stationsWithWrongQ = IoC.Scene.VisibleRibItems()
                                               .Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty))
                                               .Where(StationWithWrongQTemplate.StationHasWrongQ)
                                               .ToArray();
            if (stationsWithWrongQ.Length != 0)
            {
                MeteringStationWithoutRequiredAirFlowCount = stationsWithWrongQ.Length;
                var items = new List<VerificationItem>();
                // Counts every station, named or not, so an unnamed third station becomes
                // "Metering station 3".
                int count = 1;
                foreach (var station in stationsWithWrongQ)
                {
                    string stationName = string.IsNullOrWhiteSpace(station.DisplayName) ? (IoC.LanguageIsEnglish ? "Metering station " + count : "Замерная станция " + count) : station.DisplayName;
                    count++;
                    var item = new VerificationItem(stationName, null, station.Id, () =>
                    {
                        // Clearing first leaves this station as the only selection.
                        IoC.Scene.ClearSelection();
                        IoC.Scene.AddSelectedObject(station);
                        new SetSelectedObjectCommand(station).Execute();
                        
                        IoC.Scene.Refresh();
                        IoC.Scene.MoveToLocation(station.Location);
                        IoC.Scene.EnableDisplayMode(DisplayStationsWithWrongQMode.ModeId);
                    });
                    items.Add(item);
                }
                var result = new BRASAREX.WelmeRen.Common.Verifications(items.ToArray());
                return Task.FromResult(result);
            }
            
            // Null, not an empty Verifications, signals no findings.
            return Task.FromResult<BRASAREX.WelmeRen.Common.Verifications>(null);
        }       
    }
}

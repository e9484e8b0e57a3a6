/*
 * Reports an error for the first scene end node whose AirT equals 20, with an action that moves
 * the view to that node and selects it. Verify is an iterator, so the scene is read only when its
 * results are enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class AirTRule : IVerificationRule
    {
        public bool IsNewVerification { get { return false; } }
        public System.Guid RuleId { get {return new System.Guid("ee337390-576c-4aab-a9c7-9a2e1f2523fc"); } } 
        public VerificationRuleTypes? RuleType { get { return null; } }
        public VerificationRuleGroups? RuleGroup { get { return null; } }

        public IEnumerable<VerificationResult> Verify()
        {
            var nodes = IoC.Scene.RibEndNodes().ToList();
            for (int i = 0; i < nodes.Count; i++)
            {
                var endNode = nodes[i];
                
                if (RibEndNodeProperties.AirT(endNode) == 20)
                {
                    // endNode is declared inside the loop, so the lambda keeps this particular
                    // node; the navigation runs only when the result's action is invoked.
                    yield return new VerificationResult(() =>
                                                            {
                                                                IoC.Scene.MoveToLocation(endNode.Location);
                                                                new SetSelectedObjectCommand(endNode).Execute().Register();
                                                            })
                    {
                        CanShowOnSchema = true,
                        Severity = ErrorSeverities.Error,
                        ErrorMessage = IoC.LanguageIsEnglish ? "Air temperature is not set" : "Не задана температура воздуха в узле"
                    };
                    // Stops at the first match, so at most one result comes out however many nodes
                    // fail.
                    yield break;
                }
            }
        }

        public void ExecuteCommand(object args = null)
        {
        }
    }
}

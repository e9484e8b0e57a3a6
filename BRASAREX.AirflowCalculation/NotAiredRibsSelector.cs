/*
 * Offers a similar-object selection for ribs whose air quantity Q is near zero. IsApplicable
 * accepts a rib only when it passes the zero test, and SelectSimilarObjects replaces the current
 * selection with every visible rib that passes it, whichever object was clicked.
 */
using System;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class NotAiredRibsSelector : ISimilarObjectsSelector
    {
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Выработки с нулевыми расходами";
                }
                return "Airways with zero air quantities";
            }
        }

        public double Priority
        {
            get { return 5.0; }
        }

        /// <summary>
        /// Treats |Q| below 0.1 as zero, so Q = -0.05 counts and Q = 0.1 does not; IsApplicable and
        /// the selection share this one test.
        /// </summary>
        private bool RibHasZeroQ(IRib rib)
        {
            return Math.Abs(rib.Q) < 0.1;
        }


        public bool IsApplicable(IVisualObject visualObject)
        {
            var rib = visualObject as IRib;
            if (rib == null)
            {
                return false;
            }
            return RibHasZeroQ(rib);
        }

        public void SelectSimilarObjects(IVisualObject visualObject)
        {
            IoC.Scene.PostponeSelectedObjectChanged(() =>
                                                    {
                                                        // The rib list is gathered inside the callback, and
                                                        // clearing and adding run in one ContainerCommand,
                                                        // which executes and registers them as a single
                                                        // named step.
                                                        var NotAiredNet = IoC.Scene.VisibleRibs().Where(r => RibHasZeroQ(r)).ToArray();
                                                        string commandName = (IoC.LanguageIsEnglish) ? "Selecting airways with zero airflow" : "Выделение непроветриваемых выработок";
                                                        new ContainerCommand(commandName, new ClearSelectionCommand(), new AddSelectedObjectsCommand(NotAiredNet)).Execute().Register();
                                                    });

        }
    }
}

using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Default properties setter to be used when a rib is created.
    /// </summary>
    internal class RibDefaultPropsHandler : IDefaultPropsHandler
    {
        #region Methods

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRib;
        }

        public void SetDefaultProps(IVisualObject visualObject)
        {
            IRib rib = visualObject as IRib;
            if (rib == null)
                return;

            // A new rib starts with its cross-section area not user defined, so the area is not
            // treated as entered by hand.
            RibProperties.SetCrossSectionAreaIsUserDefined(rib, false);
        }

        #endregion
    }
}

/*
 * Holds one rib item template's code and its capital and operating costs.
 */
namespace BRASAREX.WelmeRen.Common
{
    public class RibItemEconomicCostsTemplate
    {
        public int Code { get; set; }

        public double CapitalCosts { get; set; }

        public double OperatingCosts { get; set; }
    }
}

/*
 * Holds a single shared set of node temperature distribution settings. Its defaults are 1000
 * relaxation passes, 15 rib delta passes, heat factor 0.5, all nodes rather than visible ones, and
 * auto compression on.
 */
namespace BRASAREX.Heat
{
    internal class NodeTemperatureDistributionOptions
    {
        /// <summary>
        /// The private constructor makes this the only instance; settings handlers write into it,
        /// and each new DistributeNodeTemperatureTask copies it.
        /// </summary>
        public static NodeTemperatureDistributionOptions Default { get; private set; }
        
        static NodeTemperatureDistributionOptions()
        {
            Default = new NodeTemperatureDistributionOptions();
        }

        private NodeTemperatureDistributionOptions()
        {
            NodeTIterationCount = 1000;
            RibDeltaTIterationCount = 15;
            HeatTransferFactor = 0.5;
            UseVisibleNodesOnly = false;
            UseAutoCompression = true;
        }

        public int NodeTIterationCount { get; set; }
        public int RibDeltaTIterationCount { get; set; }
        public double HeatTransferFactor { get; set; }
        public bool UseVisibleNodesOnly { get; set; }
        public bool UseAutoCompression { get; set; }
    }
}

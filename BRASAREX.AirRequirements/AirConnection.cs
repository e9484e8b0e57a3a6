using System;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Connection point between sections that transfers an entity between them
    /// </summary>
    internal class AirConnection
    {
        /// <summary>
        /// Only changed through QShare, so it always stays within zero and one.
        /// </summary>
        private double _qShare;

        /// <summary>
        /// Source section ID
        /// </summary>
        public Guid SourceSectionId { get; set; }

        /// <summary>
        /// Target section ID
        /// </summary>
        public Guid TargetSectionId { get; set; }

        /// <summary>
        /// Entity type
        /// </summary>
        public AirTypes AirType { get; set; }

        /// <summary>
        /// Flow share
        /// </summary>
        public double QShare 
        { 
            get => _qShare; 
            set 
            {
                // Clamps the share into the range zero to one instead of rejecting it, so -0.2 is
                // stored as 0 and 1.5 as 1.
                value = value >= 0d ? value : 0d;
                value = value <= 1d ? value : 1d;

                _qShare = value;
            }
        }
    }
}

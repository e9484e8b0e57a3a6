using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Base class for mine section indicators
    /// </summary>
    public abstract class MineSectionIndicatorBase : IMineSectionIndicator
    {
        /// <summary>
        /// Static cache shared by all indicators, keyed by indicator Id and then section, holding
        /// the token and result of the last recalculation. Entries are overwritten but never
        /// removed, so sections stay referenced.
        /// </summary>
        private static Dictionary<Guid, Dictionary<MineSection, Tuple<Guid, double>>> _lastCalculations = new Dictionary<Guid, Dictionary<MineSection, Tuple<Guid, double>>>();

        public virtual IEnumerable<Guid> RecalculationEventIds { get { yield break; } }

        public abstract Guid Id { get; }
        public abstract string DisplayName { get; }
        public abstract string ColumnHeader { get; }
        public abstract double OrderIndex { get; }
        public abstract bool IsApplicable { get; }
        protected abstract double? Value(MineSection mineSection);
        public abstract string ValueStr(MineSection mineSection);

        /// <summary>
        /// Gets the foreground color of specified item
        /// </summary>
        /// <param name="mineSection">Mine section to calculate the foreground color</param>
        public virtual Color Foreground(MineSection mineSection)
        {
            return Colors.Black;
        }

        /// <summary>
        /// Forces this indicator to recalculate for the specified mine section and returns the calculated value
        /// </summary>
        /// <param name="mineSection">The mine section to be recalculated</param>
        /// <param name="tokenId">Unique token which identifies the stack of recalculations. It is possible that during the recalculation process, another recalculation request is made, which wasn't caused by some other indicator but rather by IoC. When the new token value is specified, the cached value from the previous calculations with different token won't be used, hence causing the recalculation.</param>
        public double Recalculate(MineSection mineSection, Guid? tokenId = null)
        {
            // Cached value is reused only when the caller passes the same token as the stored
            // entry; a null token always recalculates.
            if (tokenId != null && _lastCalculations.ContainsKey(Id) && _lastCalculations[Id].ContainsKey(mineSection))
            {
                //requested recalculation stack is same as previous one (same token). Result cached, returning cached result
                if (_lastCalculations[Id][mineSection].Item1 == tokenId.Value)
                    return _lastCalculations[Id][mineSection].Item2;
            }
            
            // Without a token a fresh one is passed down, and the result is not cached.
            var result = RecalculateInternal(mineSection, tokenId ?? Guid.NewGuid());
            if (tokenId != null)
            {
                if (!_lastCalculations.ContainsKey(Id))
                    _lastCalculations.Add(Id, new Dictionary<MineSection, Tuple<Guid, double>>());
                if (_lastCalculations[Id].ContainsKey(mineSection))
                    _lastCalculations[Id][mineSection] = Tuple.Create(tokenId.Value, result);
                else
                    _lastCalculations[Id].Add(mineSection, Tuple.Create(tokenId.Value, result));
            }
            // Raised only after an actual recalculation, not when the cached value is returned.
            Recalculated?.Invoke(this, EventArgs.Empty);
            return result;
        }

        /// <summary>
        /// Raised after the indicator has been recalculated
        /// </summary>
        public event EventHandler Recalculated;

        /// <summary>
        /// Override to provide specific recaluation logic
        /// </summary>
        protected virtual double RecalculateInternal(MineSection mineSection, Guid tokenId)
        {
            // Default result is 0 for indicators that do not override the calculation.
            return 0;
        }
    }
}

/*
 * View models for a table of mine-section indicators: a column header built from one indicator,
 * and a cell that pairs one indicator with one mine section. Cell text and colour are computed by
 * the indicator on every read. Recalculate asks the indicator to recompute for the section, then
 * raises change notifications so the grid rereads both values.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using System;


    internal class MineSectionColumnHeaderVM : ViewModelBase
    {
        public MineSectionColumnHeaderVM(IMineSectionIndicator indicator)
        {
            if (indicator == null)
                throw new ArgumentNullException(nameof(indicator));

            Indicator = indicator;
        }


        public IMineSectionIndicator Indicator { get; private set; }


        public string Header => Indicator.ColumnHeader;
        public string Description => Indicator.DisplayName;
    }


    internal class MineSectionColumnValueVM : ViewModelBase
    {
        public MineSectionColumnValueVM(BRASAREX.WelmeRen.Common.MineSection mineSection, IMineSectionIndicator indicator)
        {
            if (mineSection == null)
                throw new ArgumentNullException(nameof(mineSection));
            if (indicator == null)
                throw new ArgumentNullException(nameof(indicator));

            MineSection = mineSection;
            Indicator = indicator;
        }



        public IMineSectionIndicator Indicator { get; private set; }
        public BRASAREX.WelmeRen.Common.MineSection MineSection { get; private set; }


        public string ValueStr => Indicator.ValueStr(MineSection);
        public System.Windows.Media.Color Foreground => Indicator.Foreground(MineSection);


        /// <summary>
        /// The token id is passed to the indicator unchanged.
        /// </summary>
        internal void Recalculate(Guid tokenId)
        {
            Indicator.Recalculate(MineSection, tokenId);

            Refresh();
        }


        /// <summary>
        /// Raises notifications without recomputing, for when the indicator's values were updated
        /// by other means.
        /// </summary>
        internal void Refresh()
        {
            RaisePropertyChanged(nameof(ValueStr));
            RaisePropertyChanged(nameof(Foreground));
        }
    }
}

/*
 * Defines a fan input data highlight mode that marks airways with two or more measuring stations.
 * Each activation also enables the scene mode identified by StationModeId, so the stations
 * themselves come on with the highlight. No deactivation handler is attached, so that station mode
 * is left on.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    internal class DisplayRibsWithTwoStationsMode : FanInputDataCategoryDisplayMode
    {
        public DisplayRibsWithTwoStationsMode()
        {
            // The scene is reached through IoC.Scene here. Registering in the constructor makes
            // the call run on every activation.
            OnActivation += (s, e) => IoC.Scene.EnableDisplayMode(StationModeId);
        }

        public override Guid Id
        {
            get { return ModeId; }
        }

        public override string DisplayName
        {
            get
            {
                // Every language other than English gets the Russian text.
                if (!IoC.LanguageIsEnglish)
                    return "Две и более замерных станций";
                else
                    return "Two or more measuring stations";
            }
        }

        public override string Description
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Подсветка тех выработок, на которых размещены две и более замерные станции.";
                else
                    return "Highlights those airways that have two or more measuring stations.";
            }
        }

        public override string SubCategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.RibsId); }
        }

        public override Guid ExclusiveTokenId
        {
            get { return ModeExclusiveTokenId; }
        }

        public override bool IsForIndicator
        {
            // False marks a highlight under ribs, not an indicator.
            get { return false; }
        }

        #region Constants

        public static readonly Guid ModeId = new Guid("3bd7ee94-8215-4fc2-a334-ddde8581263d");
        public static readonly Guid ModeExclusiveTokenId = new Guid("30834ba8-ccda-4a56-adc2-0a4a63e62829");

        /// <summary>
        /// The id of the other scene mode enabled on activation. It is not this mode's own id.
        /// </summary>
        public static readonly Guid StationModeId = new Guid("1388c305-323e-42cb-b0a7-8f5bead06b80");

        #endregion
    }
}

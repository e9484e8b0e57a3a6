/*
 * Defines a hidden display mode that temporarily replaces the current scene algorithm with one
 * that shows the selected mine section. Activation saves the active algorithm and installs a new
 * ShowSelectedMineSectionAlgorithm. Deactivation clears the shown section and puts the saved
 * algorithm back. A scene reload disables the mode. The saved algorithm field is shared state
 * between these handlers, so activation and deactivation are expected to alternate.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
    public class ShowSelectedMineSectionMode : SceneDisplayModeBase
    {
        public override void Initialize()
        {
            // Returning early when the showing algorithm is already current stops a repeated
            // activation from overwriting the saved algorithm with the showing algorithm itself.
            OnActivation += (o, e) =>
            {
                if (IoC.Algorithm.Current is ShowSelectedMineSectionAlgorithm)
                    return;

                _prevAlgorithm = IoC.Algorithm.Current;
                IoC.Algorithm.Current = new ShowSelectedMineSectionAlgorithm();
            };
            OnDeactivation += (o, e) =>
            {
                // The shown section is cleared before the previous algorithm is restored.
                IoC.Scene.MineSectionShown = null;
                IoC.Algorithm.Current = _prevAlgorithm;
            };
            IoC.Scene.SceneReloaded += (o, e) =>
            {
                IoC.Scene.DisableDisplayMode(ModeId);
            };
        }

        public override Guid Id
        {
            get { return ModeId; }
        }
        public override string DisplayName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }
        public override string Description
        {
            get { return string.Empty; }
        }
        public override string GroupName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.CommonId);
            }
        }
        public override double GroupIndex
        {
            get { return 1; }
        }

        public override System.Windows.Media.ImageSource GroupIcon
        {
            get { return null; }
        }
        /// <summary>
        /// A fixed category identifier is parsed from text on every read. The result is the same
        /// value each time.
        /// </summary>
        public override Guid CategoryId
        {
            get { return Guid.Parse("6311b78b-c3f7-42a9-a799-6508d913ecd1"); }
        }
        /// <summary>
        /// Because this returns false, the mode is not offered among the visible display-mode
        /// controls.
        /// </summary>
        public override bool IsUIVisible
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// The category name is a fixed Russian string. It does not go through IoC.Language like
        /// the group name does.
        /// </summary>
        public override string CategoryName
        {
            get { return "Режимы работы"; }
        }
        public override double CategoryIndex
        {
            get { return 0; }
        }

        public override System.Windows.Media.ImageSource LargeCategoryIcon
        {
            get { return null; }
        }
        public override string SubCategoryName
        {
            get
            {
                return string.Empty;
            }
        }
        public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
        public override bool IsForIndicator { get { return false; } }

        public static readonly Guid ModeId = new Guid("a36c96db-7b29-4c96-b9de-6bb2087623e3");
        public static readonly Guid ModeExclusiveTokenId = new Guid("9cb7a5bd-5de9-4117-b67b-256f09a44dfa");

        /// <summary>
        /// The field is set when the instance is created. If the mode is deactivated without having
        /// been activated first, the algorithm that was current at creation is restored.
        /// </summary>
        private IAlgorithm _prevAlgorithm = IoC.Algorithm.Current;
    }
}

/*
 * A scene display mode that, while active, makes a CompareAlgorithm the scene's current algorithm
 * and restores the earlier algorithm when it is deactivated. Initialize wires three handlers.
 * Activation swaps the algorithm in, deactivation puts the saved one back, and a scene reload
 * turns the mode off through IoC.Scene.DisableDisplayMode. The remaining members return fixed
 * identity, group and category values, and IsUIVisible is false.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    public class CompareSchemesMode : SceneDisplayModeBase, IDefaultSceneDisplayMode, INotifyPropertyChanged
    {
        #region Fields
        public static readonly Guid ModeId = new Guid("e06e73ba-d16b-4816-847c-13f3cd261de8");
        public static readonly Guid ModeExclusiveTokenId = new Guid("9cb7a5bd-5de9-4117-b67b-256f09a44dfa");
        /// <summary>
        /// Starts as the algorithm that was current when the mode object was built, so a
        /// deactivation before any activation restores that one.
        /// </summary>
        private IAlgorithm _prevAlgorithm = IoC.Algorithm.Current;
        #endregion

        public override void Initialize()
        {
            OnActivation += (o, e) =>
            {
                // If a CompareAlgorithm is already current, the saved algorithm is left untouched.
                // Overwriting it here would make deactivation restore a CompareAlgorithm instead
                // of the earlier algorithm.
                if (IoC.Algorithm.Current is CompareAlgorithm)
                    return;

                _prevAlgorithm = IoC.Algorithm.Current;
                IoC.Algorithm.Current = new CompareAlgorithm();
            };
            OnDeactivation += (o, e) => { IoC.Algorithm.Current = _prevAlgorithm; };
            // Any scene reload switches this mode off by its ModeId.
            IoC.Scene.SceneReloaded += (o, e) =>
            {
                IoC.Scene.DisableDisplayMode(ModeId);
            };
        }

        #region Реализация ISceneDisplayMode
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
            get { return ""; }
        }

        public override string GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public override double GroupIndex
        {
            get { return 1; }
        }

        public override ImageSource GroupIcon
        {
            get { return null; }
        }

        public override Guid CategoryId
        {
            // Builds a new Guid on each read, with the same value as the CategoryId of
            // DisplayEditMode and ViewMilestoneMode.
            get { return new Guid("6311b78b-c3f7-42a9-a799-6508d913ecd1"); }
        }

        public override bool IsUIVisible
        {
            get { return false; }
        }

        public override string CategoryName
        {
            get { return "Режимы работы"; }
        }

        public override double CategoryIndex
        {
            get { return 0; }
        }

        public override ImageSource LargeCategoryIcon
        {
            get { return null; }
        }

        public override string SubCategoryName
        {
            get { return ""; }
        }

        public override Guid ExclusiveTokenId
        {
            // Same token value as DisplayEditMode.ModeExclusiveTokenId.
            get { return ModeExclusiveTokenId; }
        }

        #endregion

        #region Реализация IDefaultSceneDisplayMode

        /// <summary>
        /// Указывает, можно ли редактировать схему при включенном режиме.
        /// </summary>
        public bool IsSchemaEditingMode
        {
            // Schema editing stays allowed while comparing.
            get { return true; }
        }

        /// <summary>
        /// Индекс приоритета, используемый для активизации режимов по умолчанию на вкладках схем на Production-уровне.
        /// </summary>
        public double PriorityIndex
        {
            get { return 1; }
        }

        #endregion

        #region Overrides of SceneDisplayModeBase

        public override bool IsForIndicator
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
}

/*
 * A scene display mode for viewing a milestone. Activation saves the current algorithm and
 * installs a new EditAlgorithm, and deactivation restores the saved one. A scene reload clears the
 * current milestone and turns the mode off. The handlers are attached in Initialize, and the other
 * members return fixed values, with PriorityIndex 0 where the other schema modes here use 1.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    public class ViewMilestoneMode : SceneDisplayModeBase, IDefaultSceneDisplayMode, INotifyPropertyChanged
    {
        #region Fields
        public static readonly Guid ModeId = new Guid("df881a70-aac5-4362-8e63-0e0eeddf8638");
        public static readonly Guid ModeExclusiveTokenId = new Guid("2a035ecb-138d-446f-9791-df3e07db1f89");
        /// <summary>
        /// Set at construction to the algorithm current at that moment, then overwritten on each
        /// activation.
        /// </summary>
        private IAlgorithm _prevAlgorithm = IoC.Algorithm.Current;
        #endregion

        public override void Initialize()
        {
            OnActivation += (o, e) =>
            {
                // Unlike CompareSchemesMode there is no type check. An activation while an
                // EditAlgorithm is already current saves that EditAlgorithm, and a new one
                // replaces it anyway.
                _prevAlgorithm = IoC.Algorithm.Current;
                IoC.Algorithm.Current = new EditAlgorithm();
            };
            OnDeactivation += (o, e) => { IoC.Algorithm.Current = _prevAlgorithm; };
            IoC.Scene.SceneReloaded += (o, e) =>
            {
                // The milestone is cleared before the mode is disabled, so a reloaded scene keeps
                // no milestone selection.
                IoC.Scene.SetCurrentMilestone (null);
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
            // Same category value as CompareSchemesMode and DisplayEditMode, built anew on each
            // read.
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
            // This token differs from those of the editing and compare modes.
            get { return ModeExclusiveTokenId; }
        }

        #endregion

        #region Реализация IDefaultSceneDisplayMode

        /// <summary>
        /// Указывает, можно ли редактировать схему при включенном режиме.
        /// </summary>
        public bool IsSchemaEditingMode
        {
            get { return true; }
        }

        /// <summary>
        /// Индекс приоритета, используемый для активизации режимов по умолчанию на вкладках схем на Production-уровне.
        /// </summary>
        public double PriorityIndex
        {
            // The lowest priority value among the modes in this document.
            get { return 0; }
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

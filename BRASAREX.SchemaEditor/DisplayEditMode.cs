/*
 * The editing mode. Activation makes an EditAlgorithm current and resumes shell autosaving, and
 * deactivation suspends autosaving again. Unlike CompareSchemesMode and ViewMilestoneMode, it
 * saves no previous algorithm, so after deactivation the EditAlgorithm stays current until another
 * mode replaces it. The handlers are attached in Initialize, and the other members return fixed
 * identity and category values.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    public class DisplayEditMode : SceneDisplayModeBase, IDefaultSceneDisplayMode, INotifyPropertyChanged
    {
        #region Fields
        public static readonly Guid ModeId = new Guid("f605b07f-66ac-43fc-81cd-b15f0b183cc7");
        public static readonly Guid ModeExclusiveTokenId = new Guid("9cb7a5bd-5de9-4117-b67b-256f09a44dfa");
        #endregion

        public override void Initialize()
        {
            OnActivation += (o, e) =>
            {
                // A new EditAlgorithm is created only when the current algorithm is of another
                // type, so re-activation keeps the existing EditAlgorithm instance.
                if (!(IoC.Algorithm.Current is EditAlgorithm))
                    IoC.Algorithm.Current = new EditAlgorithm();

                // Autosaving is resumed on every activation, including when the algorithm was
                // already an EditAlgorithm.
                IoC.Shell.ResumeAutoSaving();
            };
            OnDeactivation += (o, e) =>
            {
                // Paired with the resume on activation, so these handlers keep autosaving running
                // only while this mode is active.
                IoC.Shell.SuspendAutoSaving();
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
            // Loads the drawing resource anew on every read. The other modes in this document that
            // override GroupIcon return null.
            get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/tgd_group_16.xaml"); }
        }

        public override Guid CategoryId
        {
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
            // Shares its token value with CompareSchemesMode.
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

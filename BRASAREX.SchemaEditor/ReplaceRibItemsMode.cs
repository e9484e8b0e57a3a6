/*
 * A scene display mode made only of fixed values. It overrides no Initialize, so it attaches no
 * activation or deactivation handlers and does not change the current algorithm. Its category id
 * and exclusive token differ from those of CompareSchemesMode, DisplayEditMode and
 * ViewMilestoneMode, while its display name, group and category name match theirs.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    public class ReplaceRibItemsMode : SceneDisplayModeBase, IDefaultSceneDisplayMode, INotifyPropertyChanged
    {
        #region Fields
        public static readonly Guid ModeId = new Guid("c8d7e06d-4631-42a4-83ef-e655320c4de5");
        public static readonly Guid ModeExclusiveTokenId = new Guid("df210ae4-cbf6-485b-a495-b907f6c40f41");
        #endregion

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
            get { return null;}
        }

        public override Guid CategoryId
        {
            // Builds a new Guid on each read. This value differs from the CategoryId of the other
            // schema modes in this document.
            get { return new Guid("1e714126-f7c5-40eb-b984-74e1e78b4a57"); }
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
            // This token is not shared with any other mode in this document.
            get { return ModeExclusiveTokenId; }
        }

        #endregion

        #region Реализация IDefaultSceneDisplayMode

        /// <summary>
        /// Указывает, можно ли редактировать схему при включенном режиме.
        /// </summary>
        public bool IsSchemaEditingMode
        {
            // Schema editing stays allowed while this mode is on.
            get { return true; }
        }

        /// <summary>
        /// Индекс приоритета, используемый для активизации режимов по умолчанию на вкладках схем на Production-уровне.
        /// </summary>
        public double PriorityIndex
        {
            // Same priority 1 as CompareSchemesMode and DisplayEditMode; ViewMilestoneMode uses 0.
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

namespace BRASAREX.Table
{
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Базовый класс для ShellCommand'ов, связанных с таблицами.
    /// </summary>
    internal abstract class TableShellCommand : ShellCommandBase
    {
        #region IShellCommand Members

        /// <summary>
        /// Категория команды.
        /// </summary>
        public override string CategoryName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.TablesId);
            }
        }

        #endregion

        /// <summary>
        /// Выбранная таблица в сцене.
        /// </summary>
        protected INode SelectedTable
        {
            get
            {
                // Only the first selected node with this item code counts; other selected objects
                // are ignored, and with several such nodes the first in selection order wins.
                return IoC.Scene.SelectedObjects.OfType<INode>()
                    .FirstOrDefault(n => n.ItemCode == SceneTable.CodeValue);
            }
        }

        /// <summary>
        /// Выбранный сервис таблицы в сцене.
        /// </summary>
        protected SceneTable SelectedTableTemplate
        {
            get
            {
                var selectedTable = this.SelectedTable;

                if (selectedTable == null)
                {
                    return null;
                }

                // A node whose template is not a SceneTable yields null, the same as having no
                // table selected.
                return selectedTable.Template as SceneTable;
            }
        }

        /// <summary>
        /// Указывает, доступна ли команда для пользователя.
        /// </summary>
        /// <param name="args">Аргументы команды.</param>
        /// <returns>
        /// <b>true</b>, если команда доступна, иначе <b>false</b>.
        /// </returns>
        public override bool CanExecute(object args)
        {
            // Every table command is unavailable until a table is selected; the base checks run
            // only after this one passes.
            if(this.SelectedTableTemplate == null)
            {
                return false;
            }

            return base.CanExecute(args);
        }
    }
}

/*
 * Undoable command that deletes one column from a table node; Apply passes the table held by
 * TableCommandBase and the stored index to EditOperations.RemoveColumn.
 */
namespace BRASAREX.Table
{
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Удаление столбца таблицы.
    /// </summary>
    internal class RemoveColumnFromTableCommand : TableCommandBase
    {
        private readonly int _index;

        public RemoveColumnFromTableCommand(INode table, int index)
            : base(table)
        {
            _index = index;
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Deleting a table column" : "Удаление столбца таблицы"; }
        }

        protected override void Apply()
        {
            EditOperations.RemoveColumn(this.Table, _index);
        }
    }
}

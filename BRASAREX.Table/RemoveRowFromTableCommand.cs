/*
 * Undoable command that deletes one row from a table node; Apply passes the table held by
 * TableCommandBase and the stored index to EditOperations.RemoveRow.
 */
namespace BRASAREX.Table
{
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Удаление строки таблицы.
    /// </summary>
    internal class RemoveRowFromTableCommand : TableCommandBase
    {
        private readonly int _index;

        public RemoveRowFromTableCommand(INode table, int index)
            : base(table)
        {
            _index = index;
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Deleting a table row" : "Удаление строки таблицы"; }
        }

        protected override void Apply()
        {
            EditOperations.RemoveRow(this.Table, _index);
        }
    }
}

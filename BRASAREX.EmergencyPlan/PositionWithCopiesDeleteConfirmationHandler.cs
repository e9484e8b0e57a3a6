using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	/// <summary>
	/// Обработчик диалога подтверждения удаления позиции.
	/// </summary>
	internal class PositionWithCopiesDeleteConfirmationHandler : IDeleteConfirmationHandler
	{
		/// <summary>
		/// Возвращает или задает значения, показывающие, нужно ли показывать диалог для указанных удаляемых объектов.
		/// </summary>
		/// <param name="deletedObjects">Объекты, которые удаляются.</param>
		/// <returns>true, если можно показывать диалог, иначе - false.</returns>
		public bool IsApplicableFor(params IVisualObject[] deletedObjects)
		{
            // ToDictionary throws if two objects share an Id.
            var deletedVisualObjects = deletedObjects.ToDictionary(o => o.Id);
            // 1001 is the node item code these files use for positions; the same code is passed to
            // Scene.Nodes in DeleteRescuePartyCommand.
            foreach (INode position in deletedVisualObjects.Values.Where(o => o is INode).Cast<INode>().Where(n => n.ItemCode == Position.CodeValue))
            {
                // A position with a selected ref mark is skipped; no warning is raised for it.
                if (position.RefMarks.Any(m => m.IsSelected)) continue;
                foreach (INode positionCopy in PositionProperties.Copies(position))
                {
                    // Ask only when some copy would be deleted without being in the user's
                    // selection.
                    if (!deletedVisualObjects.ContainsKey(positionCopy.Id))
                        return true;
                }
            }
            return false;
		}

		/// <summary>
		/// Возвращает или задает значения, показывающие согласие пользователя на удаление.
		/// </summary>

		/// <returns><c>true</c> если пользователь согласен, иначе, <c>false</c>.</returns>
		public bool ConfirmDeletion()
		{
            var question = IoC.LanguageIsEnglish
                ? "Some of the selected hazards have copies on the schema, which will also be deleted. Proceed and delete these copies too?"
                : "Среди выделенных объектов есть позиции, имеющие дубли. Однако вместе с самими позициями будут удалены и все их дубли, даже те которые не попали в текущее выделение. Продолжить?";
            var result = IoC.MessageBox.ShowAskMessage(question, false);
			// Any answer other than Yes cancels the deletion.
			return result == System.Windows.MessageBoxResult.Yes;
		}
	}
}

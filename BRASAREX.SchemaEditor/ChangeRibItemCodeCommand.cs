/*
 * Changes the item code of one rib item as an undoable command. Execute stores the current code
 * and applies the new one. Undo puts the stored code back through the same SetRibItemCode path.
 * That path re-renders the item and notifies the scene.
 */
using System;
using Common = BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class ChangeRibItemCodeCommand : Common.SceneCommandBase
    {
        #region Localization        

        public override string DisplayName => Common.IoC.LanguageIsEnglish ?
            "Changing the type of the equipment" :
            "Изменение типа объектов на выработке";
        
        #endregion

        #region Ctor

        public ChangeRibItemCodeCommand(Common.IRibItem ribItem, int newItemCode)
        {
            if (ribItem == null) throw new ArgumentNullException("ribItem");

            RibItem = ribItem;
            NewItemCode = newItemCode;
        }

        #endregion

        #region Properties

        public Common.IRibItem RibItem { get; private set; }
        public int NewItemCode { get; private set; }
        public int OldItemCode { get; private set; }

        #endregion

        #region Methods

        protected override bool ExecuteInternal()
        {
            // The old code is read again on each execute, so undo restores whatever the code was
            // just before this run.
            OldItemCode = RibItem.ItemCode;

            // If the new code equals the current one, nothing is touched and the command reports
            // that no change happened.
            if (OldItemCode == NewItemCode)
                return false;

            SetRibItemCode(NewItemCode);

            return true;
        }

        private void SetRibItemCode(int itemCode)
        {
            RibItem.ItemCode = itemCode;        //<=====   СНАЧАЛА УСТАНАВЛИВАЕМ НОВЫЙ ТИП ОБЪЕКТА   ====================<
            RibItem.RefreshTemplate();          //<=====   И ТОЛЬКО ПОТОМ ВЫЗЫВАЕМ ПЕРЕЗАГРУЗКУ ЭТОГО ОБЪЕКТА   ===========<
            RibItem.Render(false);

            // The null-conditional skips the change notification when no scene is set. The item is
            // still updated and re-rendered.
            Common.IoC.Scene?.RaiseVisualObjectChanged(RibItem);
        }

        protected override void UndoInternal()
        {
            SetRibItemCode(OldItemCode);
        }

        #endregion
    }
}

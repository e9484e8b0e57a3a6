/*
 * Replaces one item code with another on a chosen set of rib items. TargetRibItems picks the items
 * according to RibItemCategory. Replace wraps one ChangeRibItemCodeCommand per item in a
 * ContainerCommand, executes it, and exposes it through the ContainerCommand property.
 */
using System.Collections.Generic;
using System.Linq;
using Common = BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class ReplaceRibItemsTask
    {
        #region Properties

        private Common.ObjectCategories _ribItemCategory;
        public Common.ObjectCategories RibItemCategory
        {
            get { return _ribItemCategory; }
            set { _ribItemCategory = value; }
        }
        public Common.ContainerCommand ContainerCommand { get; private set; }

        #endregion

        #region Methods

        
        private IEnumerable<Common.IRibItem> TargetRibItems(int itemCode)
        {
            switch(RibItemCategory)
            {
                case Common.ObjectCategories.All:
                    // All uses every item with the code, and VisibleOnly filters those down to
                    // visible ones. SelectedOnly starts from the selection instead, keeping only
                    // rib items whose code matches.
                    return Common.IoC.Scene.RibItems(itemCode);

                case Common.ObjectCategories.VisibleOnly:
                    return Common.IoC.Scene.RibItems(itemCode).Where(i => i.IsVisible);

                case Common.ObjectCategories.SelectedOnly:
                    return Common.IoC.Scene.SelectedObjects.OfType<Common.IRibItem>().Where(i => i.ItemCode == itemCode);

                default:
                    // Any other category value matches nothing, so Replace then executes an empty
                    // container and returns 0.
                    return new List<Common.IRibItem>();
            }            
        }


        public int Replace(int fromItemCode, int toItemCode)
        {
            var containerCommand = ContainerCommand = new Common.ContainerCommand((string)null);
            // The list is materialised before any command is built, so changing codes cannot alter
            // the sequence being iterated.
            var ribItems = TargetRibItems(fromItemCode).ToList();

            for (int i = 0; i < ribItems.Count; i++)
            {
                var command = new ChangeRibItemCodeCommand(ribItems[i], toItemCode);   // смена itemCode РИ со старого на новый                
                containerCommand.Add(command);
            } 

            ContainerCommand.Execute();
            // The count is of matched items. Items whose code already equals toItemCode are
            // included, even though their commands change nothing.
            return ribItems.Count;
        }

        #endregion
    }
}

/*
 * Detaches the selected airways from a mine section and from all of its descendants as one
 * undoable step. Execution collects the section and its children breadth-first through a queue,
 * creating one RemoveRibsFromMineSectionCommand per section. The commands are run together inside
 * a ContainerCommand, which is also undone as a whole. Each child command works on the current
 * selection independently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class RemoveRibsFromMineSectionWithChildrenCommand : SceneCommandBase
    {
        public RemoveRibsFromMineSectionWithChildrenCommand(MineSection section)
        {
            if (section == null)
                throw new ArgumentNullException("section");

            Section = section;
        }

        public MineSection Section { get; private set; }
        public override string DisplayName
        {
            get
            {
				if (IoC.LanguageIsEnglish)
				{
					return @"Detaching airways from a mine section and all its children";
				}
				else
				{
					return @"Отсоединение выделенных выработок (с потомками)";
				}
            }
        }
        /// <summary>
        /// Reports the largest count among the child commands, not the total. For example, if the
        /// section loses 2 ribs and a child section loses 3, the result is 3.
        /// </summary>
        public int DetachedRibsCount
        {
            get
            {
                if (_containerCommand?.Commands.Any() == true)
                    return _containerCommand.Commands.OfType<RemoveRibsFromMineSectionCommand>().Max(c => c.DetachedRibsCount);

                return 0;
            }
        }

        protected override bool ExecuteInternal()
        {
            // The queue gives breadth-first order: the given section first, then its children,
            // then their children. The container therefore holds the commands in that order.
            var sectionsQueue = new Queue<MineSection>();
            sectionsQueue.Enqueue(Section);
            _containerCommand = new ContainerCommand();

            while (sectionsQueue.Any())
            {
                var section = sectionsQueue.Dequeue();
                var cmd = new RemoveRibsFromMineSectionCommand(section);
                _containerCommand.Add(cmd);

                foreach (var childSection in section.ChildSections)
                {
                    sectionsQueue.Enqueue(childSection);
                }
            }

            _containerCommand.Execute();
            // The container is rebuilt on each run, so undo only reverses the latest execution.
            // Before the first run the field is null, and undo does nothing.
            return _containerCommand.IsExecuted;
        }
        protected override void UndoInternal()
        {
            _containerCommand?.Undo();
        }

        private ContainerCommand _containerCommand;
    }
}

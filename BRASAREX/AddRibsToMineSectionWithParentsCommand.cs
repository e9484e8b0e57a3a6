/*
 * Attaches the selected airways to a mine section and to each of its ancestors as one undoable
 * step. Execution builds a ContainerCommand holding one AddRibsToMineSectionCommand per section,
 * starting with the given section and following Parent() links until there is no parent. The
 * container is then run as a whole, and undo reverses it as a whole.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class AddRibsToMineSectionWithParentsCommand : SceneCommandBase
    {
        public AddRibsToMineSectionWithParentsCommand(MineSection section)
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
					return @"Attaching airways to a mine section and all its parents";
				}
				else
				{
					return @"Привязка выделенных выработок (с родителями)";
				}
            }
        }
        /// <summary>
        /// Takes the largest count reported by any per-section child command, not their sum. It is
        /// 0 before the first execution, when the container is still null.
        /// </summary>
        public int AttachedRibsCount
        {
            get
            {
                // The Any() guard keeps Max from being called on an empty sequence, which would
                // throw.
                if (_containerCommand?.Commands.Any() == true)
                    return _containerCommand.Commands.OfType<AddRibsToMineSectionCommand>().Max(c => c.AttachedRibsCount);

                return 0;
            }
        }

        /// <summary>
        /// A new container is built on each execution, so undo always reverses the most recent run.
        /// If every child command does nothing, IsExecuted reports that result.
        /// </summary>
        protected override bool ExecuteInternal()
        {
            _containerCommand = new ContainerCommand();

            var section = Section;
            while (section != null)
            {
                var cmd = new AddRibsToMineSectionCommand(section);
                _containerCommand.Add(cmd);
                // The walk stops when Parent() returns null. A section with no parent therefore
                // produces exactly one child command.
                section = section.Parent();
            }

            _containerCommand.Execute();
            return _containerCommand.IsExecuted;
        }
        protected override void UndoInternal()
        {
            _containerCommand?.Undo();
        }

        private ContainerCommand _containerCommand;
    }
}

/*
 * Renumbers emergency positions so their names form an increasing numeric sequence. Every rename
 * becomes a SetPositionNumberCommand inside one ContainerCommand, which is executed and then
 * registered as a single unit. The first position keeps its leading number. Each later position
 * keeps its number if it is larger than the previous one; otherwise it gets the previous number
 * plus one.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Перенумерация позиций в соответствии с нумерацией ветвей.
    /// </summary>
    internal class RenumberPositionsCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("3f9ca121-56e7-4094-91b7-b02b927add83");

        public override Guid Id => IdValue;

        public override string DisplayName => !IoC.LanguageIsEnglish
            ? "Перенумерация позиций"
            : "Renumbering positions";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        /// <summary>
        /// Created again on each Execute; AddRenumberCommand adds to whichever container is
        /// current.
        /// </summary>
        private ContainerCommand ContainerCommand { get; set; }

        public override bool CanExecute(object args)
        {
            bool nodeIsEmergencyPosition(INode n) => n.IsEmergencyPosition();
            
            if (!IoC.Scene.VisibleNodes().Any(nodeIsEmergencyPosition)) return IoC.Scene.InvisibleNodes().Any(nodeIsEmergencyPosition);
            return true;
        }

        public override void Execute(object args)
        {
            ContainerCommand = new ContainerCommand();
            char[] numbers = "0123456789".ToCharArray();

            // The sort key is the index of the last digit, so names without digits (-1) come first
            // and shorter numbers come before longer ones. For example, "10", "2", "3" sort as
            // "2", "3", "10".
            var allPositions = IoC.Scene.AllNodes()
                .Where(n => n.IsEmergencyPosition())
                .OrderBy(n => PositionProperties.Name(n).LastIndexOfAny(numbers))
                .ThenBy(c => PositionProperties.Name(c))
                .ToList();

            // -1 means nothing has been handled yet. GetPositionNumber never returns a negative
            // value, so this marker cannot come back later.
            var lastPositionNumber = -1;
            foreach (var position in allPositions)
            {
                if (lastPositionNumber == -1)
                {
                    lastPositionNumber = RenamePositionIfNeeded(position);
                    continue;
                }

                int currentPositionNumber = GetPositionNumber(PositionProperties.Name(position));

                // Worked example: names "1", "1", "5" give last=1, then the second "1" is not
                // greater, so last becomes 2 and it is renamed "2"; "5" is greater than 2 and
                // stays.
                if (currentPositionNumber > lastPositionNumber)
                {
                    RenamePositionIfNeeded(position);
                    lastPositionNumber = currentPositionNumber;
                }
                else
                {
                    lastPositionNumber++;
                    AddRenumberCommand(position, lastPositionNumber.ToString());
                }
            }

            // The collected renames are executed together, and the container is then registered as
            // one command.
            ContainerCommand.Execute();
            ContainerCommand.Register();
            
            base.Execute(args);
        }

        /// <summary>
        /// Returns the leading number of the name and queues a rename only when the name differs
        /// from that number's text. For example, "07" and "7b" become "7", while "7" stays as it
        /// is.
        /// </summary>
        private int RenamePositionIfNeeded(INode position)
        {
            int currentPositionNumber = GetPositionNumber(PositionProperties.Name(position));
            string currentPositionString = currentPositionNumber.ToString();

            if (currentPositionString != PositionProperties.Name(position))
                AddRenumberCommand(position, currentPositionString);

            return currentPositionNumber;
        }

        /// <summary>
        /// A name without leading digits yields 1, for example "A3" gives 1. A digit run too long
        /// for int makes TryParse fail and yields 0.
        /// </summary>
        private static int GetPositionNumber(string value)
        {
            Match match = Regex.Match(value, @"^\d+");
            int.TryParse(!string.IsNullOrEmpty(match.Value) ? match.Value : @"1", out int currentPositionNumber);
            return currentPositionNumber;
        }

        /// <summary>
        /// Queues the rename in the current container instead of applying it at once.
        /// </summary>
        private void AddRenumberCommand(INode position, string number)
        {
            var renumbering = new SetPositionNumberCommand(position, number);
            ContainerCommand.Add(renumbering);
        }

        public override bool CanBeAutoRepeated => false;
    }
}

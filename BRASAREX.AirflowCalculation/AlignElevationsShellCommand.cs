using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Выравнивание высотных отметок у внутренних вершин выработок.
    /// </summary>
    public class AlignElevationsShellCommand : ShellCommandBase
    {
        /// <summary>
        /// Id команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("769be6b5-d33f-4a03-9b70-a0575af837b1");

        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Видимое имя команды.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Align vertex elevations";
                }
                else
                {
                    return "Выравнивание высотных отметок у внутренних вершин";
                }
            }
        }

        /// <summary>
        /// Категория команды.
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

        /// <summary>
        /// Получить выбранные выработки.
        /// </summary>
        private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();

        /// <summary>
        /// Проверка возможности выполнения команды.
        /// </summary>
        /// <param name="args">Аргументы комманды.</param>
        /// <returns>True - команду можно выполнить, False - команду нельзя выполнить.</returns>
        public override bool CanExecute(object args)
        {
            // Enabled only when at least one airway is among the selected objects; other selected
            // object kinds are ignored.
            return SelectedRibs.Any();
        }

        /// <summary>
        /// Выполнить команду.
        /// </summary>
        /// <param name="args">Аргументы команды.</param>
        public override void Execute(object args)
        {
            // The check is repeated because Execute can be called directly, without the shell
            // calling CanExecute first.
            if (!CanExecute(args))
            {
                return;
            }

            // The selection is copied to a list first, because running the commands can change the
            // scene selection that SelectedRibs reads each time.
            var selectedRibs = SelectedRibs.ToList();

            // All alignments go into one container, so undo reverts every selected airway in one
            // step. For three selected airways the container holds three commands.
            var containerCommand = new ContainerCommand();
            for (int i = 0; i < selectedRibs.Count; i++)
            {
                containerCommand.Add(new AlignElevationsCommand(selectedRibs[i]));
            }

            // Register runs after Execute, so only a command that has already been applied goes
            // into the undo history.
            containerCommand.Execute().Register();

            string notificationTextCaption;
            string notificationTextMessage;

            if (IoC.LanguageIsEnglish)
            {
                notificationTextCaption = "Aligning elevations";
                notificationTextMessage = "Vertex elevations have been aligned successfully.";
            }
            else
            {
                notificationTextCaption = "Выравнивание высоты";
                notificationTextMessage = "Высотные отметки внутренних вершин выровнены успешно.";
            }


            // The notification is shown once for the whole batch, not once per airway.
            IoC.Notification.Notify(
                notificationTextCaption,
                notificationTextMessage);

            // The base call comes last, after the changes and the notification.
            base.Execute(args);
        }

        /// <summary>
        /// Можно ли автоматически вызывать данную команду путём удержания основной клавиши сочетания клавиш.
        /// </summary>
        /// <remarks>
        /// Например, автоповорот вокруг оси.
        /// </remarks>
        public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Горячие клавиши по умолчанию.
        /// </summary>
        /// <returns>Перечисление горячих клавиш.</returns>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // A two-key chord: V, then A.
            yield return new KeyboardShortcut()
            {
                ShellCommandId = Id,
                FirstKey = Key.V,
                SecondKey = Key.A
            };
        }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using Fluent;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Класс команды оболочки, выполняющей поиск рециркуляций.
	/// </summary>
	/// <inheritdoc />
	internal class FindRecirculationShellCommand: ShellCommandBase
	{
        /// <summary>
        /// Количество запусков команды для текущей схемы.
        /// 0 - при случае первого запуска.
        /// </summary>
        public static int NumberOfExecutions;

        /// <summary>
        /// Уникальный ID команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("b52d7098-5629-412c-bb7f-c2d033161611");
        /// <summary>
        /// Уникальный ID подсцены, в которой производится поиск контуров с рециркуляцией.
        /// </summary>
        public static readonly Guid RecirculationModeId = new Guid("57a1334c-93d4-441c-8de4-5b8083c605f5");

        /// <summary>
        /// Уникальный ID команды.
        /// </summary>
        public override Guid Id
        {
	        get
	        {
		        return IdValue;
	        }
        }

        /// <summary>
        /// Отображаемое имя команды.
        /// </summary>
        public override string DisplayName
        {
            get { return (IoC.LanguageIsEnglish ? "Find recirculation pathways" : "Поиск контуров с рециркуляцией"); }
        }

        /// <summary>
        /// Имя категории команды.
        /// </summary>
        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.VentilationId); }
        }

        /// <summary>
        /// Runs once, on first use of the type. IoC.Scene must already exist by then, or the
        /// subscription fails.
        /// </summary>
        static FindRecirculationShellCommand()
        {
            IoC.Scene.SceneReloaded += SceneOnSceneReloaded;
        }

        private static void SceneOnSceneReloaded(object sender, SceneReloadedArgs e)
        {
            // A newly loaded scheme counts as not yet searched.
            NumberOfExecutions = 0;
        }

        /// <summary>
        /// Выполняет логику команды.
        /// </summary>
        ///
        /// <param name="args">
        /// Экземпляр типа System.Object.
        /// </param>
        public override void Execute(object args)
        {
            try
            {
                var task = new FindRecirculationTask();
                var resultPopup = new TimeConsumingProcess
                {
                    OperationName = IoC.LanguageIsEnglish ? "Searching" : "Поиск контуров с рециркуляцией"
                };
                var pathwayCount = 0;
                // The search runs on the UI thread under a progress popup. The count comes out
                // through the captured variable.
                resultPopup.ExecuteOnUIThread(() => { pathwayCount = task.Run(); }, IoC.Shell.OwnerForDialogs);
                UIHelpers.UpdateUI();


                // The display-mode switch is deferred into the scene's postponed refresh. Zero
                // loops turns the mode off, so stale highlighting disappears.
                IoC.Scene.PostponeRefresh(() =>
                {
                    if (pathwayCount > 0)
                    {
                        IoC.Scene.EnableDisplayMode(RecirculationModeId);
                    }
                    else
                    {
                        IoC.Scene.DisableDisplayMode(RecirculationModeId);
                    }
                }
                );

                var messageText = IoC.LanguageIsEnglish
                    ? "{0} pathways with recirculation were found."
                    : "Найдено {0} контуров с рециркуляцией.";
                // The count is reported even when it is zero.
                IoC.MessageBox.ShowMessage(String.Format(messageText, pathwayCount));
                base.Execute(args);
            }
            finally
            {
                // Incremented in finally, so an interrupted run is still counted for this scheme.
                NumberOfExecutions++;
            }
        }

        /// <summary>
        /// Получает или задает признак того что команда может быть повторена автоматически
        /// </summary>
        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }

        /// <summary>
		/// Доступ к назначаемым по умолчанию клавиатурным комбинациям.
		/// </summary>
		///
		/// <returns>
		/// IEnumerable&lt;KeyboardShortcut&gt;
		/// </returns>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			// Two-key chord: C followed by X.
			yield return new KeyboardShortcut
				{ 
					ShellCommandId = IdValue,
					FirstKey = Key.C,
					SecondKey = Key.X
				};
		}
	}
}

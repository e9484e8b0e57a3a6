/*
 * Shell command that asks the user for a rock heat models file through an open-file dialog and
 * passes the chosen path to the rock heat model service to load. The filter labels follow the
 * interface language. Cancelling the dialog returns before loading and before the base Execute.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using Microsoft.Win32;

namespace BRASAREX.Heat
{
    class LoadRockHeatModelsCommand : ShellCommandBase
    {
        /// <summary>
        /// Gets command's id
        /// </summary>
        public static readonly Guid IdValue = new Guid("618f6ad1-0b7f-4a03-bc01-48afd699dd71");

        /// <summary>
        /// Gets command's id
        /// </summary>
        public override Guid Id { get { return IdValue; } }

        /// <summary>
        /// Gets display name
        /// </summary>
        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Load rock heat models from a file" : "Загрузка моделей теплообмена с породой из файла"; }
        }


        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HeatId); }
        }


        public override void Execute(object args)
        {
            var filter = IoC.LanguageIsEnglish
                ? "Rock heat models|*.rockmodels|All files|*.*"
                : "Модели теплораспределения|*.rockmodels|Все файлы|*.*";

            // DefaultExt is given without a dot. The filter lists the .rockmodels pattern first,
            // so it is the initial selection.
            var openDialog = new OpenFileDialog { DefaultExt = "rockmodels", Filter = filter };
            if (openDialog.ShowDialog() != true)
                return;

            RockHeatModelService.Default.LoadFromFile(openDialog.FileName);

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
    }
}

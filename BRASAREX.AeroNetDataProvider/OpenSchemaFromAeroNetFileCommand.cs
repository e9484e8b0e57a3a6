/*
 * Shell command that opens a schema through a new DataProvider. The menu item creates and runs it.
 * CategoryName takes its localized text from the common UI text module.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal class OpenSchemaFromAeroNetFileCommand : ShellCommandBase
    {
        /// <summary>
        /// Id returns this fixed value, so every instance reports the same identity.
        /// </summary>
        public static readonly Guid IdValue = new Guid("0c2c88bb-98bb-4ec4-8daa-172e2f48a5c8");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return "Открытие схемы из файла (aero_net)"; }
        }

        public override string CategoryName
        {
            get
            {
                return
                    IoC.Language.Text(
                        CommonUITextModule.
                            CommonId);
            }
        }

        public override void Execute(object args)
        {
            // A fresh DataProvider is created for each run, before the base step executes.
            IoC.Shell.OpenSchema(new DataProvider(), false);

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            // Returning false excludes this command from automatic repetition.
            get { return false; }
        }
    }
}

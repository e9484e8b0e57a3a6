/*
 * Loads a dropped .rockmodels file into the rock heat model service, then confirms success in a
 * message box in the interface language.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Heat
{
    class RockHeatModelFileDropHandler : IFileDropHandler
    {
        public string FileExtension
        {
            get { return ".rockmodels"; }
        }

        public void Handle(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            RockHeatModelService.Default.LoadFromFile(fileName);

            var message = IoC.LanguageIsEnglish ? "The dictionary with the rock heat distribution was successfully loaded." : "Справочник моделей теплораспределения внутри породы успешно загружен.";
            // Shown only after LoadFromFile returns, so an exception during loading skips the
            // message.
            IoC.MessageBox.ShowMessage(message);
        }
    }
}

/*
 * Waits for a left click on the schema. It then imports the file as a background document through
 * the shell's data provider, places a new background image at the corrected click point and
 * enables the background display mode. The algorithm finishes after the first left click, whether
 * or not the imported document is found.
 */
using System;
using System.Linq;
using System.Windows.Input;

using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
    /// <summary>
    /// Добавление фонового изображения: файл становится документом схемы, картинка ставится в точку щелчка
    /// </summary>
    internal class AddBackgroundAlgorithm : ActionAlgorithm
    {
        public static readonly Guid IdValue = new Guid("b6f0c2d4-3e1a-4f7b-8c95-2d4e6a1f0b37");

        private readonly string _path;

        public AddBackgroundAlgorithm(string path)
        {
            _path = path ?? throw new ArgumentNullException(nameof(path));
        }

        public override Guid Id => IdValue;

        public override string Name => IoC.LanguageIsEnglish ? "Adding a background image" : "Добавление фонового изображения";

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Clicks with other buttons leave the algorithm running.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            var dataProvider = IoC.Shell.DataProvider;
            var documentId = dataProvider.ImportDocument(_path, Document.DocumentTypes.Background);
            // The import returns only an id, so the document is looked up in the provider's list.
            // If it is not found, no image is added.
            var document = dataProvider.Documents().FirstOrDefault(d => d.Id == documentId);
            if (document != null)
            {
                var image = IoC.Default.Get<IBackgroundImage>();
                image.Initialize(document);
                image.Location = CorrectedMouseLocation;
                IoC.Scene.AddVisualObject(image);
                // Turns the background display mode on as soon as the image has been added to the
                // scene.
                IoC.Scene.EnableDisplayMode(DisplayBackgroundMode.ModeId);
            }
            Finish();
        }
    }
}

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Перетащенная на окно картинка добавляется фоновым изображением
    /// </summary>
    internal class BackgroundDropHandler : IFileDropHandler
    {
        public string FileExtension => ".jpg";

        public void Handle(string fileName)
        {
            new AddBackgroundCommand().Execute(fileName);
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace BRASAREX.WelmeRen.Common
{
    using Image = System.Windows.Controls.Image;

    /// <summary>
    /// Предоставляет статические методы для работы с UI элементами, включая проверку состояния окон,
    /// создание изображений, загрузку графических ресурсов и выполнение действий в контексте UI потока.
    /// Основные функции: проверка открытых окон, создание Image и ImageSource объектов, 
    /// загрузка DrawingImage из XAML файлов, синхронизация и планирование действий на UI потоке.
    /// </summary>
    public static class UIHelpers
    {
        /// <summary>
        /// Проверяет, существует ли открытое окно указанного типа с опциональным фильтром по имени.
        /// </summary>
        /// <typeparam name="T">Тип окна для проверки</typeparam>
        /// <param name="name">Опциональное имя окна для более точного поиска</param>
        /// <returns>True, если найдено открытое окно указанного типа и имени, иначе false</returns>
        public static bool IsWindowOpen<T>(string name = "") where T : Window
        {
            // An empty or null name matches any window of type T; a given name is compared
            // ordinally and case-sensitively with Window.Name.
            return string.IsNullOrEmpty(name) ? Application.Current.Windows.OfType<T>().Any() :
                                          Application.Current.Windows.OfType<T>().Any(w => w.Name.Equals(name));
        }

        /// <summary>
        /// Создает элемент Image с указанным URI иконки и размерами, автоматически настраивая 
        /// вертикальное и горизонтальное выравнивание для корректного отображения.
        /// </summary>
        /// <param name="iconUri">URI к файлу иконки, не может быть null</param>
        /// <param name="uriKind">Тип URI (абсолютный, относительный и т.д.), по умолчанию Relative</param>
        /// <param name="imageWidth">Ширина изображения в пикселях, по умолчанию 16</param>
        /// <param name="imageHeight">Высота изображения в пикселях, по умолчанию 16</param>
        /// <returns>Настроенный объект Image с загруженным изображением</returns>
        /// <exception cref="ArgumentNullException">Выбрасывается, если iconUri равен null</exception>
        /// <exception cref="ArgumentNullException">Выбрасывается, если imageWidth или imageHeight отрицательны</exception>
        public static Image CreateImage(string iconUri, UriKind uriKind = UriKind.Relative, double imageWidth = 16.0, double imageHeight = 16.0)
        {
            if (iconUri == null)
                throw new ArgumentNullException(nameof(iconUri));

            if (imageWidth < 0)
                throw new ArgumentNullException(nameof(imageWidth));

            if (imageHeight < 0)
                throw new ArgumentNullException(nameof(imageHeight));

            var innerImage = new Image()
            {
                Width = imageWidth,
                Height = imageHeight,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center
            };

            // Unlike CreateImageSource, this defaults to UriKind.Relative, so an absolute path
            // needs UriKind.Absolute or RelativeOrAbsolute passed in.
            BitmapImage imageSource = CreateImageSource(iconUri, uriKind);
            innerImage.Source = imageSource;
            return innerImage;
        }

        /// <summary>
        /// Создает объект BitmapImage из файла по указанному URI с возможностью указания типа URI.
        /// </summary>
        /// <param name="iconUri">URI к файлу изображения</param>
        /// <param name="uriKind">Тип URI (абсолютный, относительный или RelativeOrAbsolute), по умолчанию RelativeOrAbsolute</param>
        /// <returns>Загруженный BitmapImage готовый к использованию</returns>
        public static BitmapImage CreateImageSource(string iconUri, UriKind uriKind = UriKind.RelativeOrAbsolute)
        {
            var imageSource = new BitmapImage();
            // UriSource may only be set between BeginInit and EndInit; new Uri throws
            // UriFormatException when the string does not fit uriKind.
            imageSource.BeginInit();
            imageSource.UriSource = new Uri(iconUri, uriKind);
            imageSource.EndInit();
            return imageSource;
        }

        /// <summary>
        /// Загружает векторную графику из XAML файла и преобразует её в DrawingImage для использования в UI.
        /// </summary>
        /// <param name="fileUri">URI к XAML файлу с векторной графикой</param>
        /// <returns>Замороженный DrawingImage готовый к использованию</returns>
        /// <exception cref="ArgumentNullException">Выбрасывается, если fileUri равен null</exception>
        public static DrawingImage LoadDrawing(string fileUri)
        {
            if (fileUri == null)
                throw new ArgumentNullException(nameof(fileUri));

            var streamInfo = Application.GetResourceStream(new Uri(fileUri, UriKind.RelativeOrAbsolute));
            var image = new DrawingImage();
            // Disposing the stream here is fine because XamlReader.Load has fully built the
            // drawing before returning.
            using (var xaml = streamInfo.Stream)
            {
                // The XAML root must be a Drawing; any other root type fails this cast with
                // InvalidCastException.
                Drawing drawing = (Drawing)XamlReader.Load(xaml);
                // Freezing makes the drawing read-only and usable from other threads; a
                // DrawingImage can be frozen only if its Drawing can, so both are frozen.
                drawing.Freeze();
                image.Drawing = drawing;
            }

            image.Freeze();
            return image;
        }

        /// <summary>
        /// Принудительно обновляет пользовательский интерфейс приложения с помощью диспетчера
        /// для предотвращения блокировки UI потока во время выполнения.
        /// </summary>
        public static void UpdateUI()
        {
            // Invoke at Background priority returns only after the dispatcher has run all queued
            // work of higher priority, such as layout and rendering; called from another thread it
            // blocks that thread until then. Without an application there is no dispatcher, so
            // this returns at once.
            if (Application.Current == null)
                return;

            // Force updating the UI and avoid thread blocking
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));
        }

        /// <summary>
        /// Выполняет указанное действие на UI потоке, используя диспетчер приложения.
        /// Если приложение недоступно, выполняет действие синхронно. В противном случае
        /// выполняет асинхронно через диспетчер.
        /// </summary>
        /// <param name="action">Действие для выполнения, не может быть null</param>
        /// <exception cref="ArgumentNullException">Выбрасывается, если action равен null</exception>
        public static void InvokeOnUiThread(Action action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            // BeginInvoke queues the action and returns at once, even on the UI thread, so the
            // caller must not rely on it having run. With no application it runs synchronously on
            // the calling thread instead.
            if (Application.Current == null)
                action();
            else
                Application.Current.Dispatcher.BeginInvoke(new Action(() => action()), DispatcherPriority.Normal);
        }

        /// <summary>
        /// Планирует выполнение действия во время простоя UI потока с помощью диспетчера приложения.
        /// Если приложение недоступно, выполняет действие синхронно.
        /// В противном случае выполняет асинхронно с приоритетом ContextIdle.
        /// </summary>
        /// <param name="action">Действие для выполнения во время простоя, не может быть null</param>
        /// <exception cref="ArgumentNullException">Выбрасывается, если action равен null</exception>
        public static void InvokeOnIdle(Action action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            // ContextIdle is below Background, so the action runs only after pending layout,
            // rendering and background work have been processed.
            if (Application.Current == null)
                action();
            else
                Application.Current.Dispatcher.BeginInvoke(new Action(() => action()), DispatcherPriority.ContextIdle);
        }
    }
}

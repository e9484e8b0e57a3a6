namespace BRASAREX.WelmeRen.Common
{
	using System;
    using System.Collections.Generic;
	using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Xml.Serialization;
    using BRASAREX;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.WelmeRen.Common.Properties;

    /// <summary>
    /// Окно для отображения словаря.
    /// </summary>
    public partial class ElementDictionaryForm : Window
    {
        #region Конструктор и методы
        
        /// <summary>
        /// Private so callers go through the static helpers, which check the connection result
        /// before showing the window. A null license key throws here rather than deep inside the
        /// view model.
        /// </summary>
        private ElementDictionaryForm(Guid dictionaryId, string licenseKeyStr, bool canSelectMultipleElements = true, bool displayElementValues = false,
            IDictionaryElementValueFormatter formatter = null)
        {
            if (licenseKeyStr == null)
            {
                throw new ArgumentNullException("licenseKeyStr");
            }

            // Saved size is applied before InitializeComponent; if reading settings fails, the
            // XAML defaults stay in effect.
            ErrorHandler.TryReadSettings(() =>
            {
                var sett = Settings.Default;
                this.Width = sett.ElementDictionaryFormWidth;
                this.Height = sett.ElementDictionaryFormHeight;
            });

            this.InitializeComponent();
            
            // The view model becomes the DataContext, so every binding in the XAML resolves
            // against it from here on.
            this.ViewModel = new ElementDictionaryFormVM(dictionaryId, licenseKeyStr, canSelectMultipleElements, displayElementValues, formatter);
            // Assumed true and cleared only when the first load fails, including when no
            // dictionary service is registered.
            this.ServerConnectionIsEstablished = true;
            // The first load also requests categories so the category tree can be built.
            if (!this.ViewModel.PopulateElements(true))
            {
                this.ServerConnectionIsEstablished = false;
            }
                        
            this._tbFilterValue.Focus();

            // Когда выбираются какие-либо элементы, то эта форма закрывается.
            this.ViewModel.ElementsWereSelected += (o, e) =>
            {
                // Setting DialogResult closes a modal window; the handler is attached after
                // loading, so selection can only close the dialog once it is shown.
                this.DialogResult = true;
            };
        }

        //-------------------------------------------------------------------------
        
        /// <summary>
        /// Показать форму со словарем, содержащим элементы типа <paramref name="dictionaryId"/>.
        /// </summary>
        /// <param name="dictionaryTitle">Название словаря.</param>
        /// <param name="dictionaryId">Id словаря.</param>
        /// <param name="licenseKey">Текстовый ключ лицензии.</param>
        /// <param name="canSelectMultipleElements">Значение True, если допустим выбор нескольких элементов.</param>
        /// <param name="displayElementValues">Если значение True, то в форме рядом с наименованием элемента будет отображаться его значение.</param>
        /// <param name="formatter">Форматер для вывода значений элементов.</param>
        public static IEnumerable<DictionaryElementDto> Elements(string dictionaryTitle, Guid dictionaryId, string licenseKey, bool canSelectMultipleElements = true, 
            bool displayElementValues = false, IDictionaryElementValueFormatter formatter = null)
        {
            if (dictionaryTitle == null)
            {
                throw new ArgumentNullException("dictionaryTitle");
            }

            // Construction loads the dictionary synchronously, before the window is shown.
            var window = new ElementDictionaryForm(dictionaryId, licenseKey, canSelectMultipleElements, displayElementValues, formatter)
                {Title = dictionaryTitle, Owner = IoC.Shell.OwnerForDialogs};

            // If the first load failed the dialog is never shown and the sequence is empty.
            if (!window.ServerConnectionIsEstablished)
            {
                yield break;
            }

            // Cancel or closing the window gives false or null, so nothing is yielded.
            if (window.ShowDialog() == true)
            {
                if (!window.SelectedElements.Any())
                {
                    yield break;
                }

                foreach (var elem in window.SelectedElements)
                {
                    // Elements with a null or empty Value are dropped even when they were checked.
                    if (!String.IsNullOrEmpty(elem.Value))
                    {
                        yield return elem;
                    }
                }
            }
        }
        
        //-------------------------------------------------------------------------
        
        /// <summary>
        /// Показать окно со словарем, содержащим элементы типа <paramref name="dictionaryId"/>.
        /// После выбора одного элемента окно закрывается.
        /// </summary>
        /// <returns>Строковое значение выбранного элемента.</returns>
        /// <param name="dictionaryTitle">Название словаря.</param>
        /// <param name="dictionaryId">Id словаря.</param>
        /// <param name="licenseKey">Текстовый ключ лицензии.</param>
        /// <param name="displayElementValues"> Если значение True, то в форме рядом с наименованием элемента будет отображаться его значение.
        /// В данной версии всегда нужно передавать значение False.</param>
        /// <param name="formatter">Форматер для вывода значений элементов.</param>
        public static string StringValue(string dictionaryTitle, Guid dictionaryId, string licenseKey, 
            bool displayElementValues, IDictionaryElementValueFormatter formatter = null)
        {
            // Single-selection mode, so at most one element comes back.
            var res = Elements(dictionaryTitle, dictionaryId, licenseKey, false, displayElementValues, formatter).FirstOrDefault();
            return res == null ? null : res.Value;
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// Показать окно со словарем, содержащим элементы типа <paramref name="dictionaryId"/>.
        /// После выбора одного элемента окно закрывается.
        /// </summary>
        /// <returns>Значение double выбранного элемента.</returns>
        /// <param name="dictionaryTitle">Название словаря.</param>
        /// <param name="dictionaryId">Id словаря.</param>
        /// <param name="licenseKey">Текстовый ключ лицензии.</param>
        /// <param name="formatter">Форматер для вывода значений элементов.</param>
        public static double? DoubleValue(string dictionaryTitle, Guid dictionaryId, string licenseKey,
            IDictionaryElementValueFormatter formatter = null)
        {
            // Values are shown next to names here, unlike in StringValue callers.
            var strVal = StringValue(dictionaryTitle, dictionaryId, licenseKey, true, formatter);
            if (String.IsNullOrEmpty(strVal))
            {
                return null;
            }

            double val = 0.0;
            // Parsed with the invariant culture, so "1.5" works and "1,5" does not parse as one
            // and a half; a value that does not parse gives null, the same as a cancel.
            if (Double.TryParse(strVal, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val))
            {
                return val;
            }

            return null;
        }

        //-------------------------------------------------------------------------
        
        /// <summary>
        /// Показать форму со словарем, содержащим xml-сериализованные классы типа <typeparamref name="T"/>.
        /// </summary>
        /// <param name="dictionaryTitle">Название словаря.</param>
        /// <param name="dictionaryId">Id словаря.</param>
        /// <param name="licenseKey">Текстовый ключ лицензии.</param>
        /// <param name="canSelectMultipleElements">Значение True, если допустим выбор нескольких элементов.</param>
        /// <param name="formatter">Форматер для вывода значений элементов.</param>
        public static IEnumerable<T> Objects<T>(string dictionaryTitle, Guid dictionaryId, string licenseKey, bool canSelectMultipleElements = true, 
            IDictionaryElementValueFormatter formatter = null) where T : IXmlSerializable, new()
        {
            // The Value of each element is read as the XML of a T; elements that fail to parse are
            // skipped without error.
            foreach (var elem in Elements(dictionaryTitle, dictionaryId, licenseKey, canSelectMultipleElements, false, formatter))
            {
                var newObj = new T();
                if (XmlHelper.TryToReadFromString(newObj, elem.Value))
                {
                    yield return newObj;
                }
            }
        }

        //-------------------------------------------------------------------------
        
        /// <summary>
        /// Показать форму со словарем, содержащим xml-сериализованные классы типа <typeparamref name="T"/>.
        /// Окно закрывается, после первого выбора элемента словаря.
        /// </summary>
        /// <returns>Объект, представленный в виде xml-сериализованного текста.</returns>
        /// <param name="dictionaryTitle">Название словаря.</param>
        /// <param name="dictionaryId">Id словаря.</param>
        /// <param name="licenseKey">Текстовый ключ лицензии.</param>
        /// <param name="formatter">Форматер для вывода значений элементов.</param>
        public static T Object<T>(string dictionaryTitle, Guid dictionaryId, string licenseKey, 
            IDictionaryElementValueFormatter formatter = null) where T : IXmlSerializable, new()
        {
            return Objects<T>(dictionaryTitle, dictionaryId, licenseKey, false, formatter).FirstOrDefault();
        }
        #endregion

        #region Свойства
        
        /// <summary>
        /// True, если установили соединение с сервером.
        /// В данной версии должен всегда быть установлен в True.
        /// </summary>
        public bool ServerConnectionIsEstablished { get; private set; }
        
        //-------------------------------------------------------------------------

        /// <summary>
        /// ViewModel для данной формы.
        /// </summary>
        private ElementDictionaryFormVM ViewModel
        {
            // Returns null until the constructor sets the view model.
            get { return this.DataContext as ElementDictionaryFormVM; }
            set { this.DataContext = value; }
        }
        
        //-------------------------------------------------------------------------
        
        /// <summary>
        /// Выбранные в форме элементы.
        /// </summary>
        public IEnumerable<DictionaryElementDto> SelectedElements
        {
            get { return this.ViewModel.SelectedElements; }
        }

        //-------------------------------------------------------------------------
        #endregion

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // Runs on every close, whether by selection or cancel, so the last size is kept.
            ErrorHandler.TrySaveSettings(() =>
            {
                var sett = Settings.Default;
                sett.ElementDictionaryFormWidth = this.Width;
                sett.ElementDictionaryFormHeight = this.Height;
                sett.Save();
            });
        }
    }
}
